/*
 * There is one event, eCheckDialogueStep at 0, so eDialogueSystemEventMax is 1, the event count.
 */
namespace Welvavex.Logic.DialogueSystem.Def
{
    public enum DialogueSystemEventID
    {
        eCheckDialogueStep = 0, //!< 检查剧情播放到哪步了
        eDialogueSystemEventMax
    }
}

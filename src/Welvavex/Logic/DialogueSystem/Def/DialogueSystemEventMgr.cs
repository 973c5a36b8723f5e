
/*
 * Holds shared static dialogue callbacks: one for battle-end dialogue, one for assistant-dialogue
 * end, and a one-slot funcs array that DialogueSystemEventID values index.
 */
namespace Welvavex.Logic.DialogueSystem.Def
{
    public class DialogueSystemEventMgr
    {
        public delegate void DialogueSystemEvent();
        public delegate void BattleEndDialogueCB();
        public delegate void AssistantDialogueEndCB();

        public static BattleEndDialogueCB onBattleEndDialogueCB;  //战斗结束前的对白
        public static AssistantDialogueEndCB onAssistantDialogueEndCB;
        public static DialogueSystemEvent[] funcs = new DialogueSystemEvent[1];
    }
}

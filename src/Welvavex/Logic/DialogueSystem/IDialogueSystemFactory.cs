/*
 * Exposes the DialogueSystemMgr singleton through the IDialogueSystem interface for callers.
 */
using Welvavex.Logic.Stage;
using Welvavex.Logic.DialogueSystem;

namespace Welvavex.Logic.DialogueSystem
{
    public class IDialogueSystemFactory
    {
        static public IDialogueSystem GetInstance()
        {
            return DialogueSystemMgr.GetInstance();
        }
    }
}

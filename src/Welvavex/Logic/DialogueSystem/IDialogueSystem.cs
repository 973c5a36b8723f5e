/*
 * Declares a dialogue player: BeginDialogue starts a session by int id, and CheckDialogue checks
 * its progress.
 */
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.DialogueSystem
{
    /// <summary>
    /// 剧情系统接口，用于播放过场剧情动画。
    /// 之指主界面模式选择关内/关外/BOSS后，进入战场之前、战场过程中、战斗结束后播放的一系列过程动画。
    /// </summary>
    public interface IDialogueSystem
    {
        void BeginDialogue(int session_id);
        void CheckDialogue();
    }
}

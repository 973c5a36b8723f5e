/*
 * Asks the flag brain once for an assist team. On success the state becomes eDone and the next
 * Update fires the completion handler. On failure it becomes eFail, whose branch does nothing, so
 * the completion handler does not fire while the state stays there.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 搜寻
    /// </summary>
    public class ActionFlagSearchAssist : ActionBase
    {

        BrainFlagBase brain;

        public ActionFlagSearchAssist()
            :
            base()
        { }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                // The cast throws if the brain is not a BrainFlagBase.
                brain = (BrainFlagBase)roleCommonObj.brain;

                state = EActionState.eReady;
            }
            else
            {
                state = EActionState.eDone;
            }

            base.OnEnable(flag);
        }

        public override void Update()
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (state)
            {
                case EActionState.eReady:
                    // Runs on the first Update after enabling and decides between eDone and eFail
                    // in that single call.
                    bool target = brain.SearchAssistTeam();
                    if (target)
                    {
                        state = EActionState.eDone;
                    }
                    else
                    {
                        state = EActionState.eFail;
                    }
                    break;
                case EActionState.eRunning:
                    // Issues "Fight" through ExecCmd on each Update while the state is eRunning.
                    brain.ExecCmd("Fight", null, true);
                    break;
                // eFail has no cleanup and never calls the completion handler.
                case EActionState.eFail:
                    break;
                case EActionState.eDone:
                case EActionState.eStop:
                    InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }
    }
}

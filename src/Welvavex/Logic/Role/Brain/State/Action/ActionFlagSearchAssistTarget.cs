/*
 * Finds a target for a team that asked for help. eReady clears the role's attack position and
 * moves to eRunning. Each eRunning tick fetches the team centre flag asking for help: a missing or
 * dead flag switches to eFail, and otherwise the brain's assist target becomes
 * roleCommonObj.targetFlag and the action completes on the next tick. If no live target is found,
 * eRunning simply polls again on the next Update. eFail issues "Fight" on each tick and does not
 * call the completion handler.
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
    public class ActionFlagSearchAssistTarget : ActionBase
    {

        BrainFlagBase brain;

        public ActionFlagSearchAssistTarget()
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
            bool result = false;
            switch (state)
            {
                case EActionState.eReady:
                    
                    state = EActionState.eRunning;
                    // Clears the previously held attack position before the search starts.
                    roleCommonObj.thisActor.ClearOnAttackPosition();

                    break;
                case EActionState.eRunning:
                    ITargetFlag teamCenterFlag = brain.GetHelpMeTeamCenterFlag();
                    if(teamCenterFlag == null || !teamCenterFlag.IsAlive())
                    {
                        state = EActionState.eFail;
                    }
                    else
                    {
                        ITargetFlag target = brain.GetAssistTargetTeam(teamCenterFlag);
                        // A null or dead assist target leaves the state at eRunning, so the search
                        // repeats on the next Update.
                        if (target != null && target.IsAlive())
                        {
                            // The found flag is written into the shared roleCommonObj, where
                            // movement actions read targetFlag.
                            roleCommonObj.targetFlag = target;
                            state = EActionState.eDone;
                        }
                    }
                    
                    break;
                case EActionState.eFail:
                    // Runs on each Update while in eFail and never moves to another state.
                    brain.ExecCmd("Fight", null, true);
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

/*
 * Casts the role's skill once at the role's list of target actors and stays running while any of
 * them is still alive. When all are dead, or the list is empty or missing, it plays idle and
 * reports completion.
 */
using UnityEngine;
using Welvavex.Logic.Role.CoDef;
using System.Collections.Generic;
using Welvavex.Logic.Role.Anim;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionAttackWithSkill : ActionBase
    {
        private List<ITargetActor> targetActorList;
        private int attackCount;

        public ActionAttackWithSkill()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag == true)
            {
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
            }
            switch (state)
            {
                case EActionState.eReady:
                    attackCount = 0;
                    // The list reference is taken from roleCommonObj at the start, so later ticks
                    // check the same list object.
                    targetActorList = targetActorList = roleCommonObj.targetActorList;
                    if (targetActorList == null || targetActorList.Count <= 0)
                    {
                        state = EActionState.eDone;
                    }
                    else if (IsAnyAlive(targetActorList) == true)
                    {
                        // The skill is used only once, on entry. The running state merely waits
                        // for the targets to die.
                        roleCommonObj.brain.UseSkill(targetActorList);
                        SendMessage(EPlayAnimType.eStartAttack);
                        state = EActionState.eRunning;
                        // Frequency 5 slows the alive check while waiting; it is set back to 1
                        // before finishing.
                        SetUpdateFreq(5);
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eRunning:
                    if (IsAnyAlive(targetActorList) == false)
                    {
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    else
                    {
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // There is no replay branch here, so the completion handler is always invoked.
                    SendMessage(EPlayAnimType.eIdle);
                    InvokeActionCompleteHandler();
                    break;
            }
        }

        /// <summary>
        /// Null entries are skipped. A null or empty list counts as having no living target.
        /// </summary>
        private bool IsAnyAlive(List<ITargetActor> aTargetActorList)
        {
            if (aTargetActorList == null)
            {
                return false;
            }
            if (aTargetActorList.Count <= 0)
            {
                return false;
            }
            foreach (ITargetActor temp in aTargetActorList)
            {
                if (temp != null && temp.IsAlive() == true)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

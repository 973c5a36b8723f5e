/*
 * Holds a unit idle and polls its brain for a defense target until one turns up. It plays the idle
 * animation once, then checks at update frequency 5, and returns to frequency 1 and finishes when
 * the brain reports an actor or a flag.
 */
using System;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionDefense : ActionBase
    {
        public ActionDefense()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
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
            switch (state)
            {
                case EActionState.eReady:
                    // Runs once, on the single ready tick.
                    SendMessage(EPlayAnimType.eIdle);
                    state = EActionState.eRunning;
                    SetUpdateFreq(5);
                    break;
                case EActionState.eRunning:
                    ITargetActor targetActor = null;
                    ITargetFlag targetFlag = null;
                    // The out values are not used here; RequireDefenseTarget already stores any
                    // hit in roleCommonObj.
                    if (RequireDefenseTarget(out targetActor, out targetFlag))
                    {
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Succeeds when either result is non-null and stores both, so one of them may be null. On
        /// a miss, unlike the other target helpers, the existing targets in roleCommonObj are left
        /// as they were.
        /// </summary>
        public bool RequireDefenseTarget(out ITargetActor targetActor, out ITargetFlag targetFlag)
        {
            bool retValue = false;

            roleCommonObj.brain.RequireDefenseTarget(out targetActor, out targetFlag);
            if (targetActor != null || targetFlag != null)
            {
                roleCommonObj.targetActor = targetActor;
                roleCommonObj.targetFlag = targetFlag;
                retValue = true;
            }

            return retValue;
        }
    }    
}

/*
 * Keeps a unit steering at its current target flag while that flag is alive. It stops when the
 * flag dies or disappears, or when the brain offers a different live team flag while this actor's
 * target team is at full HP. While running it polls with update frequency 50 and sets it back to 1
 * when it finishes. The navigation destination is re-issued only when the flag has actually moved,
 * and only if the unit is outside the flag's radius.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionCheckTargetIsOk : ActionBase
    {
        /// <summary>
        /// Cached from roleCommonObj on enable.
        /// </summary>
        BrainBase brain;
        /// <summary>
        /// Starts at zero, so the first running tick with a target away from the origin always sets
        /// a destination.
        /// </summary>
        Vector3 lastTargetPos = Vector3.zero;
        public ActionCheckTargetIsOk()
        {

        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                brain = roleCommonObj.brain;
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
            ITargetFlag targetFlag = roleCommonObj.targetFlag;

               switch (state)
            {
                case EActionState.eReady:
                    // A missing or dead flag at start finishes at once, without entering the
                    // polling frequency.
                    if (targetFlag == null || !targetFlag.IsAlive ())
                    {
                        state = EActionState.eDone;
                    }
                    else
                    {
                        SetUpdateFreq(50);
                        state = EActionState.eRunning;
                    }
                    break;
                case EActionState.eRunning:  
                    bool bfind = RequireTargetTeam();
                    // A better target found by RequireTargetTeam ends this action just as a lost
                    // target does, handing control back so another action can pick the new flag.
                    if ( bfind||targetFlag == null || !targetFlag.IsAlive ())
                    {
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    else if(lastTargetPos !=targetFlag.GetPosition ())
                    {
                        //当目标变化时，才会重新调整目标点
                        lastTargetPos = targetFlag.GetPosition ();
                        SetTarget(targetFlag.GetPosition());
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                case EActionState.eBreak:
                    InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }   
        /// <summary>
        /// Returns true only when all of these hold: a flag is held, this actor's target team
        /// reports full HP, and the brain returns a different flag that is alive.
        /// roleCommonObj.targetFlag is left unchanged; the caller only learns that a switch is
        /// available.
        /// </summary>
        private bool RequireTargetTeam()
        {
            bool retValue = false;
            //有战斗
            if (roleCommonObj.targetFlag != null && roleCommonObj.thisActor.GetTargetTeam().IsHPFull())
            {
              //为了避免当目标模型消失之后，SearchTarget中判定出上一目标为返回值 false 与startwait 进行调整         
                    ITargetFlag pTargetFlag = null;

                    roleCommonObj.brain.RequireTargetTeam(out pTargetFlag);
                    if (pTargetFlag != null && pTargetFlag != roleCommonObj.targetFlag&& pTargetFlag.IsAlive())
                    {
                        retValue = true;
                    }
                    
            }

            return retValue;
        }
        /// <summary>
        /// Does nothing without a nav agent. Update has already checked targetFlag for null before
        /// calling this. Example: flag radius 3 and distance 2.5 leave the agent's current
        /// destination as it is; distance 4 re-targets the flag's centre.
        /// </summary>
        void SetTarget(Vector3 targetPos)
        {
            if (null == roleCommonObj.navAgent)
            { return; }

            Vector3 thisPos = roleCommonObj.thisActor.GetPosition();
            float selfToTargetDis = Vector3.Distance(targetPos, thisPos);

            //部队的目标点是部队中心点，别到部队中心后就不动划
            if (selfToTargetDis > roleCommonObj.targetFlag.GetRadius())
            {
            //设定导航目标
                roleCommonObj.SetNavDestination(targetPos);
                roleCommonObj.navAgent.stoppingDistance = 0;
            }
        }
    }
}

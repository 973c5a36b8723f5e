/*
 * Moves a flag-brain role toward roleCommonParam.targetPos while yielding to teammates. eReady
 * faces the point, sets the destination and dispatches "FollowFlagOnlyPos". eRunning finishes once
 * the agent's remaining distance is within max_attack_scope. Before that, a SearchCollisionTeam
 * result of 2 pauses the agent with idle and a slower update frequency, and any other result
 * resumes it with the move-start animation. Cleanup sends idle if moving, resets the brain's
 * centre-flag stop state, stops the agent and then completes or detaches in replay.
 */
using System;
using Welvavex.Base.Db;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using Welvavex.Base.Util;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 向特定目标点移动,
    /// </summary>
    public class ActionFlagMoveToBarrage : ActionBase
    {
        BrainFlagBase brain;

        float catchupRadiusMin;
        float catchupRadiusMax;

        Vector3 targetPos = MathUtil.Vector3zero;
        Vector3 lastTargetPos = MathUtil.Vector3zero;
        Vector3 tempTargetPos = MathUtil.Vector3zero;

        bool isMoving = false;

        public ActionFlagMoveToBarrage()
            :
            base()
        { }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                // The cast throws if the brain is not a BrainFlagBase. Every later step calls
                // methods on this field.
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

                    

                    Vector3 endPos = roleCommonParam.targetPos;
                    // Stored so eRunning resets the destination only when
                    // roleCommonParam.targetPos changes.
                    lastTargetPos = endPos;
                    roleCommonObj.thisActor.SetTurnAround(endPos - roleCommonObj.go.transform.position);

                    SetTargetPos(endPos);

                    brain.DispatchCmd("FollowFlagOnlyPos");
                    state = EActionState.eRunning;

                    SetUpdateFreq(5);
                    break;
                case EActionState.eRunning:

                    // Arrival threshold: the agent's remaining path distance compared with the
                    // attack scope. Example: a scope of 3 with 2.5 remaining finishes the move.
                    double stopDistance = roleCommonParam.property.max_attack_scope;

                    if (roleCommonObj.navAgent.remainingDistance <= stopDistance)
                    {
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    else
                    {
                        // A result of 2 is the only value handled specially. Every other value
                        // counts as a clear path.
                        int collisionResult = brain.SearchCollisionTeam();
                        if (collisionResult == 2) //self teammate and is in my range to move ,stop move
                        {
                            if (isMoving)
                            {
                                // isMoving is cleared and idle is sent, so the move-start
                                // animation fires again when the unit resumes.
                                isMoving = false;
                                SendMessage(EPlayAnimType.eIdle);
                            }
                            roleCommonObj.navAgent.Stop();
                            // While blocked, the action is updated at frequency 20 instead of 5.
                            SetUpdateFreq(20);
                        }
                        else
                        {
                            SetUpdateFreq(5);
                            // Resumes the stopped agent and sends eMoveStart again if the block
                            // had cleared isMoving.
                            roleCommonObj.navAgent.Resume();
                            if (!isMoving)
                            {
                                isMoving = true;
                                SendMessage(EPlayAnimType.eMoveStart);
                            }
                           
                            endPos = roleCommonParam.targetPos;
                            // The destination is reapplied only when the target point has changed.
                            if(lastTargetPos!= endPos)
                            {
                                lastTargetPos = endPos;
                                SetTargetPos(endPos);

                            }

                        }
                        
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    if (isMoving)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eIdle);
                    }

                    // Clears the brain's centre-flag stop state before the agent is stopped.
                    brain.ResetCenterFlagBStopMove();
                    roleCommonObj.navAgent.Stop();
                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    break;
                default:
                    break;
            }
        }

        private void SetTargetPos(Vector3 targetPos)
        {
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;

            // stoppingDistance 0 means the agent does not stop early by itself. The eRunning
            // remaining-distance check ends the move.
            roleCommonObj.SetNavDestination(targetPos);

            // 预防在临边点上移动抖动现象
            roleCommonObj.navAgent.stoppingDistance = 0;

            if (!isMoving)
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }
    }
}

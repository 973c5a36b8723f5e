/*
 * Walks the role to a remembered attack-formation position near its target and keeps that position
 * moving along with the target. Update runs a small state machine, and OnEnable(true) must come
 * first to put it in eReady. On the first tick it finds a target flag and sends the nav agent
 * toward the remembered position. While running it ends on arrival or on a partial path, and
 * otherwise shifts the destination by however far the target has moved. The done, fail and stop
 * states halt the agent and return to idle if movement had started. They then either detach from
 * the update loop in replay or report completion.
 */
using UnityEngine;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Base.Util;
namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionAroundTraceMove : ActionBase
    {
        private Vector3 offset = MathUtil.Vector3zero;
        private float catchupRadiusMin;
        private float catchupRadiusMax;
        private bool isMoving = false;
        private Vector3 lastTargetPos = MathUtil.Vector3zero;
        private ITargetFlag targetFlag;
        private Vector3 targetPosRec = MathUtil.Vector3zero;
        private Vector3 onAttackPosTargetPos = MathUtil.Vector3zero;

        public ActionAroundTraceMove()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag == true)
            {
                state = EActionState.eReady;
                catchupRadiusMax = roleCommonParam.property.max_attack_scope;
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
                    state = EActionState.eRunning;
                    // Frequency 1 is the finest update rate; ActionBase turns it into a time value
                    // of 1 * 33.
                    SetUpdateFreq(1);
                    

                    // The role's own center flag is asked first; the target actor's center flag is
                    // used only when that gives null.
                    targetFlag = roleCommonObj.centerFlag.GetTargetFlag();
                    if(targetFlag == null)
                    {
                        if(roleCommonObj.targetActor != null)
                        {
                            targetFlag = roleCommonObj.targetActor.GetCenterFlag();
                        }
                        
                    }
                    
                    // A missing or dead target ends the action on the next tick without any
                    // movement.
                    if (targetFlag != null && targetFlag.IsAlive() == true)
                    {
                        
                        // Both catch-up radii are widened by the target's radius, so they measure
                        // from the target's edge rather than its center.
                        catchupRadiusMax += targetFlag.GetRadius();
                        catchupRadiusMin += targetFlag.GetRadius() ;

                        // targetPosRec holds the target position last seen, which the running
                        // state compares against to detect target movement.
                        this.targetPosRec = targetFlag.GetPosition();
                        this.onAttackPosTargetPos = roleCommonObj.centerFlag.GetMemCurTargetPos(roleCommonParam.teamNumber, ETeamFormType.eAttack);
                        
                        // A remembered position equal to Vector3.up is treated as no usable
                        // position, and the role's own current position is used instead.
                        if(Vector3.up == onAttackPosTargetPos)
                        {
                            onAttackPosTargetPos = roleCommonObj.thisActor.GetPosition();
                        }
                         
                        lastTargetPos = onAttackPosTargetPos;
                        SetTargetPos(onAttackPosTargetPos);
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eRunning:
                    if (targetFlag != null && targetFlag.IsAlive() == true)
                    {
                        
                        // SetTargetPos forces stoppingDistance to 0, so arrival means coming
                        // within 0.1 of the exact destination.
                        if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete 
                            && roleCommonObj.navAgent.remainingDistance <= 0.1f)
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else if(roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathPartial)
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            ////判断寻路目标位置是否改变
                            Vector3 atkerPos = targetFlag.GetPosition();
                            // The destination is shifted by the target's movement, keeping the
                            // same offset from it. For example, a target moving from (0,0,0) to
                            // (2,0,1) moves the destination by (2,0,1).
                            if (atkerPos != targetPosRec)
                            {
          
                                this.onAttackPosTargetPos += (atkerPos - targetPosRec);
                                SetTargetPos(this.onAttackPosTargetPos);
                                targetPosRec = atkerPos;
                            }
                            
                        }
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // Idle is sent only if SetTargetPos actually started the move animation.
                    if (isMoving == true)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eOnlyIdle);
                    }
                    roleCommonObj.navAgent.Stop();
                    // In replay the action unhooks its own Update instead of raising the
                    // completion callback.
                    if (is_replay == true)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    break;
            }
        }

        private void IsMoveOver()
        {
            Vector3 curPos = roleCommonObj.go.transform.position;
            Vector3 offsetPos = MathUtil.Vector3zero;
            float catchupRadius = 0f;
        }

        /// <summary>
        /// Sets speed and destination and clears the stopping distance, but does nothing once the
        /// state is eDone. The move-start animation is sent only on the first call of a movement
        /// run, tracked by isMoving.
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
            if (state == EActionState.eDone)
            {
                return;
            }
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            roleCommonObj.SetNavDestination(targetPos);
            roleCommonObj.navAgent.stoppingDistance = 0.0f;
            if (isMoving == false)
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }
    }
}

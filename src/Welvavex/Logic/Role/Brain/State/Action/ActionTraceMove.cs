/*
 * Chases the role's current target actor to an attack position. It stops when it arrives, when the
 * path can only be partly completed, when the target dies, or, for the long-range type, when it is
 * in range. Enabling takes the catch-up radii from the role's attack scopes. The first Update
 * widens them by the target's radius, records the target position and asks the target for an
 * attack position to move to. Running Updates shift that position by how far the target has moved
 * since it was recorded. The finishing branch plays idle, stops the agent, and reports completion
 * or detaches in replay.
 */
using System;
using Welvavex.Logic.BattleTeam;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionTraceMoveParam : ActionParameterBase
    {
        public enum EType
        {
            eNone,
            eVolunteer,
            ePassive,
            eLongRang,
        }
        public EType traceAttackType = EType.eNone;
    }

    public class ActionTraceMove : ActionBase
    {
        public ActionTraceMove()
            : base()
        {

        }

        public override void SetParameter(ActionParameterBase param)
        {
            // The explicit cast throws on another parameter type. traceAttackType is read in the
            // first Update.
            this.param = (ActionTraceMoveParam)param;
        }

        public override void OnEnable(bool flag)
        {
           
            if (flag)
            {
                state = EActionState.eReady;
                // Both radii are reset from the role's property on each enable, so the target
                // radius added in eReady does not build up across runs.
                catchupRadiusMin = roleCommonParam.property.min_attack_scope;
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
                    targetActor = roleCommonObj.targetActor;
                    if (null != targetActor && targetActor.IsAlive())
                    {
                        // Example: max_attack_scope 3 and a target radius of 0.5 give
                        // catchupRadiusMax 3.5. A long-range role 3.2 away then finishes at once.
                        catchupRadiusMax += targetActor.GetRadius();
                        catchupRadiusMin += targetActor.GetRadius();
                        
                        targetPosRec = targetActor.GetPosition();


                        if (param.traceAttackType == ActionTraceMoveParam.EType.eLongRang)
                        {
                            float dis = Vector3.Distance(targetPosRec, roleCommonObj.thisActor.GetPosition());
                            if (catchupRadiusMax >=  dis)
                            {
                                state = EActionState.eDone;
                                SetUpdateFreq(1);
                                break;
                            }
                        }
                        
                        // The distance passed to GetOnAttackPosition is normally the max attack
                        // scope. The passive type passes the smaller of that scope and the current
                        // distance. Example: scope 4 and distance 2.5 give 2.5.
                        float targetPosToActorDistance = roleCommonParam.property.max_attack_scope;
                        float thisActorPosToEnemyDistance = Vector3.Distance(roleCommonObj.thisActor.GetPosition(), targetPosRec);
                        if (param.traceAttackType == ActionTraceMoveParam.EType.ePassive )
                        {
                            targetPosToActorDistance = roleCommonParam.property.max_attack_scope < thisActorPosToEnemyDistance ? roleCommonParam.property.max_attack_scope : thisActorPosToEnemyDistance;
                        }

                        onAttackPosTargetPos = targetActor.GetOnAttackPosition(roleCommonObj.thisActor, roleCommonObj.centerFlag, roleCommonObj.thisActor.GetPosition(), targetPosToActorDistance, roleCommonParam.radius, thisActorPosToEnemyDistance) + offset;

                        lastTargetPos = onAttackPosTargetPos;
                       
                        SetTargetPos(onAttackPosTargetPos);
                        
                        state = EActionState.eRunning;
                        SetUpdateFreq(5);
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eRunning:
                    if ( null != targetActor && targetActor.IsAlive() )
                    {
                        // Arrival needs a complete path and no more than 0.1 units left. A partial
                        // path means the destination cannot be fully reached, so the chase ends
                        // there too.
                        if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete  && (roleCommonObj.navAgent.remainingDistance <= 0.1f))
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathPartial)
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            Vector3 targetPos = targetActor.GetPosition();
                            // targetPosRec is not updated, so the shift is always measured from
                            // the first recorded position and applied to the first attack
                            // position. Example: attack position (5,0,5) recorded with the target
                            // at (6,0,6), and the target now at (7,0,6), gives a new destination
                            // of (6,0,5).
                            if (targetPosRec != targetPos)
                            {
                                lastTargetPos = onAttackPosTargetPos + targetPos - targetPosRec;
                            
                                SetTargetPos(lastTargetPos);
                            }

                            // The long-range check uses the target's live position against the
                            // widened maximum radius, so it can end the chase before arrival.
                            if (param.traceAttackType == ActionTraceMoveParam.EType.eLongRang)
                            {
                                float dis = Vector3.Distance(targetPos, roleCommonObj.thisActor.GetPosition());
                                if (catchupRadiusMax >= dis)
                                {
                                    state = EActionState.eDone;
                                    SetUpdateFreq(1);
                                }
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
                    if (isMoving)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eOnlyIdle);
                    }

                    roleCommonObj.navAgent.Stop();

                    if (is_replay)
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    else
                        InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }

        private void SetTargetPos(Vector3 targetPos)
        {
            Vector3 thisActorPos = roleCommonObj.go.transform.position;
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            
            float forwardLength = Vector3.Distance(targetPos, thisActorPos);
            // The destination is flattened to the actor's current height before it is handed to
            // the nav agent.
            if (targetPos.y != thisActorPos.y)
            {
                targetPos.y = thisActorPos.y;
            }

            roleCommonObj.SetNavDestination(targetPos);
            roleCommonObj.navAgent.stoppingDistance = 0;

            // The move-start animation message is sent only on the first move of a run. isMoving
            // is cleared again when the finishing branch plays idle.
            if (!isMoving)
            {
                isMoving = true;

                SendMessage(EPlayAnimType.eMoveStart);
            }
        }

        private void SetNavAgentSpeed()
        {
        }

        private ITargetActor targetActor;
        private float catchupRadiusMin = 0;
        private float catchupRadiusMax = 0;
        private bool isMoving = false;//在跑动过
        private Vector3 offset = MathUtil.Vector3zero;
        private Vector3 lastTargetPos = MathUtil.Vector3zero;
        private Vector3 targetPosRec = MathUtil.Vector3zero;
        private Vector3 onAttackPosTargetPos = MathUtil.Vector3zero;
        private ActionTraceMoveParam param;
        
    }
}

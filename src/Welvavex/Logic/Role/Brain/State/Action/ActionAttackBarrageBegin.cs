/*
 * Moves the role to a surround position at maximum attack range around the center flag's target
 * position, and on arrival turns it to face that position. The eReady tick computes the spot with
 * GetSurroundPos using the role's radius, starts nav movement and lowers the update rate to 5. The
 * running tick polls the nav agent's path status. The done, fail and stop states halt the agent,
 * play idle if it had moved, and then report completion or detach in replay.
 */
using UnityEngine;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using System;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 火力全开开始移动动作
    /// </summary>
    public class ActionAttackBarrageBegin : ActionBase
    {
        private Vector3 offset = Vector3.zero;
        /// <summary>
        /// The center position is kept so the arrival branch can turn the role toward it, rather
        /// than toward the surround point it walked to.
        /// </summary>
        private Vector3 targetPos = Vector3.zero;
        private Vector3 onAttackPosTargetPos = Vector3.zero;
        private float catchupRadiusMin;
        private float catchupRadiusMax;
        private bool isMoving = false;

        public ActionAttackBarrageBegin()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag == true)
            {
                state = EActionState.eReady;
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
                    targetPos = roleCommonObj.centerFlag.GetTargetPosition();
                    float maxAttackDis = roleCommonParam.property.max_attack_scope;
                    // The surround point is chosen at max_attack_scope from the target position,
                    // taking the role's own radius into account.
                    onAttackPosTargetPos = roleCommonObj.centerFlag.GetSurroundPos(targetPos, maxAttackDis, roleCommonParam.radius);
                    SetTargetPos(onAttackPosTargetPos);
                    state = EActionState.eRunning;
                    // Frequency 5 gives ActionBase a time value of 5 * 33 = 165, so arrival is
                    // checked less often while walking. Both exit branches set it back to 1.
                    SetUpdateFreq(5);
                    break;
                case EActionState.eRunning:
                    // Arrival needs the remaining distance to be within 0.1 of the stopping distance,
                    // and only then does the unit face the target. A partial path ends without turning.
                    if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && roleCommonObj.navAgent.remainingDistance <= roleCommonObj.navAgent.stoppingDistance + 0.1f)
                    {
                        roleCommonObj.thisActor.GetGameObject().transform.LookAt(targetPos);
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    else if(roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathPartial)
                    {
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    if (isMoving == true)
                    {
                        isMoving = false;
                        // The idle animation is sent only if SetTargetPos had started the move
                        // animation.
                        SendMessage(EPlayAnimType.eIdle);
                    }
                    roleCommonObj.navAgent.Stop();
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

        /// <summary>
        /// Unlike the trace move, this leaves the agent's stoppingDistance as it is. The arrival
        /// check in Update therefore adds its 0.1 margin to that existing value.
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            roleCommonObj.SetNavDestination(targetPos);
            if (isMoving == false)
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }
    }
}

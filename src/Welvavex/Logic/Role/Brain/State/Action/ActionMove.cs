/*
 * Moves a role to one point on the nav mesh and finishes once it is close. The eReady step picks
 * the point by parameter type: the role's stored target position, a random spot within half a unit
 * of the current position, or a random spot in a cone ahead of the center flag's facing. In replay
 * it moves only when a target actor is set. eRunning waits until the agent's remaining distance
 * drops below 0.2. The finishing branch then plays the idle or static animation, clears the path,
 * and reports completion or detaches.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionMoveParam : ActionParameterBase
    {
        public enum EType
        {
            eMoveTo,
            eRandomMove,
            eReadyToFight
        }
        public EType type = EType.eMoveTo;
    }

    public class ActionMove : ActionBase
    {
        public ActionMove()
            : base()
        {

        }

        public override void SetParameter(ActionParameterBase param)
        {
            // The explicit cast throws on another parameter type. param.type is read in the first
            // Update.
            this.param = (ActionMoveParam)param;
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


        private bool isMoving = false;
        /// <summary>
        /// This is assigned only when the eReady branch reaches the ready-to-fight test. It makes
        /// the finishing branch play the static animation instead of idle.
        /// </summary>
        private bool isReadyToFight = false;
        public override void Update()
        {
            switch (state)
            {
                case EActionState.eReady:
                    isMoving = false;
                    state = EActionState.eRunning;

                    // Replay ignores the parameter type and uses the stored target position, and
                    // only when a target actor exists. Without one, no destination is set and the
                    // state still moves to eRunning.
                    if (is_replay)
                    {
                        if (roleCommonObj.targetActor != null)
                        {
                            SetTargetPos(roleCommonParam.targetPos);
                        }
                    }
                    else
                    {
                        if(ActionMoveParam.EType.eMoveTo == param.type)
                        {
                            SetTargetPos(roleCommonParam.targetPos);
                        }
                        else if(param.type == ActionMoveParam.EType.eRandomMove)
                        {
                            Vector3 targetPos = new Vector3();
                            // Only x and z are randomised, and y stays 0 before the actor's
                            // position is added. Example: offsets (0.3, -0.1) from an actor at
                            // (4,0,7) give (4.3,0,6.9).
                            targetPos.x = UnityEngine.Random.Range(-0.5f, 0.5f);
                            targetPos.z = UnityEngine.Random.Range(-0.5f, 0.5f);
                            targetPos += roleCommonObj.thisActor.GetPosition();
                            SetTargetPos(targetPos);
                        }
                        else if (isReadyToFight = (ActionMoveParam.EType.eReadyToFight == param.type))
                        {
                            // The direction is the center flag's facing, turned up to 60 degrees
                            // either way about the vertical axis and scaled by a random 0 to 3
                            // units. Example: angle 30 and distance 2 put the point 2 units away,
                            // 30 degrees off the facing.
                            Vector3 turnAround = roleCommonObj.centerFlag.GetTurnAround().normalized;
                            float angle = UnityEngine.Random.Range(-60.0f, 60.0f);
                            float distagle = UnityEngine.Random.Range(0.0f, 3);

                            MathUtil.RotateAroundLocal(ref turnAround, Vector3.up, angle);
                            Vector3 targetPos = turnAround * distagle + roleCommonObj.thisActor.GetPosition();
                            
                            SetTargetPos(targetPos);
                        }
                    }

                    SetUpdateFreq(5);
                    break;
                case EActionState.eRunning:
                    // Arrival counts as a remaining distance under 0.2 units. Movement speed is
                    // then switched from moveSpeed to the default speed scaled by the game clock's
                    // balance time scale.
                    if (roleCommonObj.navAgent.remainingDistance < 0.2f)
                    {
                        state = EActionState.eDone;
                        roleCommonObj.navAgent.speed = roleCommonParam.property.defaultMoveSpeed * GameClock.GetInstance().GetSysBalanceTimeScale();
                    }

                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // A normal move plays idle only if it was moving. A ready-to-fight move always
                    // plays the static animation, even if it never started moving.
                    if (isMoving && !isReadyToFight)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eIdle);
                    }
                    else if (isReadyToFight)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eBeStatic);
                    }

                    roleCommonObj.navAgent.Stop();
                    // ResetPath clears the destination, so the agent does not resume the old path
                    // when it is moved again.
                    roleCommonObj.navAgent.ResetPath();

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
            // The role's moveSpeed applies while travelling, and eRunning swaps in the default
            // speed on arrival.
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            roleCommonObj.SetNavDestination(targetPos);
            roleCommonObj.navAgent.stoppingDistance = 0;

            if (!isMoving)
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }

        private ActionMoveParam param;
    }
}

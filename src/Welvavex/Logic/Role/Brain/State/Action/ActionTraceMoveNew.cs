/*
 * Moves a role by NavMeshAgent to a point from which it can attack its current target, and shifts
 * that point as the target moves. OnEnable resets the catch-up radii from the role's attack
 * scopes; the ready pass widens them by the target's radius, asks the target for an attack
 * position and starts the move. The running pass finishes on a complete path almost reached, on a
 * partial path, or, for long-range tracing, once the target is within reach. The finishing pass
 * stops the agent, falls back to idle and reports completion, or detaches its Update during
 * replay.
 */
using UnityEngine;

using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Imple;

using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionTraceMoveNew : ActionBase
    {
		/*复合运动最小距离*/
		private float catchupRadiusMin;
		/// <summary>
		/// Reach for long-range tracing: max_attack_scope plus the target's radius, reset on each
		/// OnEnable(true) so the radius is added once per activation.
		/// </summary>
		private float catchupRadiusMax;
        /// <summary>
        /// Records whether MoveStart was sent, so the finishing pass sends OnlyIdle only after a
        /// move began.
        /// </summary>
        private bool isMoving;

        private Vector3 offset = MathUtil.Vector3zero;

        private Vector3 lastTargetPos = MathUtil.Vector3zero;
        /// <summary>
        /// Target position taken in the ready pass; it is not updated while running, so drift is
        /// measured from there.
        /// </summary>
        private Vector3 targetPosRec = MathUtil.Vector3zero;
		private Vector3 onAttackPosTargetPos = MathUtil.Vector3zero;
        private ITargetActor targetActor;

        private ActionTraceMoveParam param;

		public ActionTraceMoveNew(){
		}

		public override void SetParameter (ActionParameterBase param)
		{
			this.param = param as ActionTraceMoveParam;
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
                    targetActor = roleCommonObj.targetActor;

                    if (targetActor != null && targetActor.IsAlive())
					{
                        catchupRadiusMax += targetActor.GetRadius();
                        catchupRadiusMin += targetActor.GetRadius();
                        targetPosRec = targetActor.GetPosition();

                        // A long-range role already within reach finishes without moving: max
                        // scope 8 plus target radius 1 gives 9, so a target 7 away ends the action
                        // here.
                        if (param.traceAttackType == ActionTraceMoveParam.EType.eLongRang &&
                            catchupRadiusMax >= Vector3.Distance(targetPosRec, roleCommonObj.thisActor.GetPosition()))
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                            break;
                        }
						
						/** 目标被攻击的范围 */
						float attackScope =  roleCommonParam.property.max_attack_scope;
						float dis = Vector3.Distance(roleCommonObj.thisActor.GetPosition(), targetPosRec);

						if (param.traceAttackType == ActionTraceMoveParam.EType.ePassive)
						{
							// A passive trace never asks for more than the current distance: max
							// scope 5 with the target 3 away uses 3.
							attackScope = roleCommonParam.property.max_attack_scope < dis ? roleCommonParam.property.max_attack_scope : dis;
						}

                        onAttackPosTargetPos = targetActor.GetOnAttackPosition(roleCommonObj.thisActor, roleCommonObj.centerFlag, roleCommonObj.thisActor.GetPosition(), attackScope, roleCommonParam.radius, dis) + offset;
						lastTargetPos = onAttackPosTargetPos;

                        SetTargetPos(onAttackPosTargetPos);

						state = EActionState.eRunning;
						SetUpdateFreq (5);
					}
					else
					{
						state = EActionState.eDone;
					}
					break;
				case EActionState.eRunning:
                    if (targetActor != null && targetActor.IsAlive())
                    {
                        // Arrival means a complete path with at most 0.1 left; a partial path,
                        // whose end does not reach the destination, also ends the action.
                        if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && roleCommonObj.navAgent.remainingDistance <= 0.1f)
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
                            Vector3 newTargetPos = targetActor.GetPosition();
                            if (targetPosRec != newTargetPos)
                            {
								// The destination shifts by the target's total drift since the
								// ready pass: attack point (10, 0, 0), recorded target (12, 0, 0)
								// and target now at (13, 0, 1) give (11, 0, 1). It is resent on
								// every running pass while the target is away from its recorded
								// position.
								lastTargetPos = onAttackPosTargetPos + newTargetPos - targetPosRec;
								SetTargetPos(lastTargetPos);
                            }
							if(param.traceAttackType == ActionTraceMoveParam.EType.eLongRang &&
								catchupRadiusMax >= Vector3.Distance(newTargetPos, roleCommonObj.thisActor.GetPosition()))
							{
								state = EActionState.eDone;
								SetUpdateFreq(1);
							}
                        }
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;

				case EActionState.eFail:
		        case EActionState.eDone:
		        case EActionState.eStop:
		            if (isMoving)
		            {
		                isMoving = false;
		                SendMessage(EPlayAnimType.eOnlyIdle);
		            }
		            // The agent is stopped on every finishing pass, whether it moved or not.
		            roleCommonObj.navAgent.Stop();

                    // During replay the action unhooks its own Update instead of reporting
                    // completion.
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
            Vector3 currPos = roleCommonObj.go.transform.position;

            float distance = Vector3.Distance(targetPos, currPos);
            // The destination is flattened to the role's current height before it goes to the
            // agent.
            if (targetPos.y != currPos.y)
            {
                targetPos.y = currPos.y;
            }

            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            roleCommonObj.SetNavDestination(targetPos);
            // A stopping distance of 0 leaves arrival to the 0.1 remaining-distance check in the
            // running pass.
            roleCommonObj.navAgent.stoppingDistance = 0;

            if (!isMoving)
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }

        private void SetNavAgentSpeed()
        {

        }
    }
}

/*
 * Moves a role by NavMeshAgent to its slot in a formation and follows that slot as its anchor
 * moves. The anchor is the role's legion when the parameter type is eLegion, with the team's
 * RelaInLegion as offset, and the role's center flag otherwise, with relaPosInForm. The action
 * finishes once the agent has 0.1 or less remaining; the finishing pass stops the agent, switches
 * to idle if it moved, and reports completion or, during replay, detaches Update.
 */
using UnityEngine;

using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Imple;
using Welvavex.Base.Db;

using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionUnite : ActionBase
	{
		private bool isMoving;

		private Vector3 lastTargetPos = Vector3.zero;
        private Vector3 relaInForm = Vector3.zero;

        private ActionFlagTypeParam param;
		public ActionUnite()
		{
		}

		public override void SetParameter (ActionParameterBase param)
		{
			this.param = param as ActionFlagTypeParam;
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
                Logger.LogMsg("#-ActionUnite.Update() state: " + state.ToString() + " / remainingDistance: " + roleCommonObj.navAgent.remainingDistance.ToString());
            }
			switch (state)
            {
				case EActionState.eReady:
                    Vector3 targetVec = Vector3.zero;
                    if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                    {
                        relaInForm = roleCommonObj.brain.GetOurTeam().RelaInLegion;
                        targetVec = roleCommonObj.brain.OurLegion.GetPosition() + relaInForm;
                    }
                    else
                    {
                        relaInForm = roleCommonParam.relaPosInForm;
                        targetVec = roleCommonObj.centerFlag.GetPosition() + relaInForm;
                    }
                    // Clearing isMoving first makes SetTargetPos send MoveStart for this
                    // activation.
                    isMoving = false;
                    SetTargetPos(targetVec);
                    state = EActionState.eRunning;
					SetUpdateFreq(5);
					break;
				case EActionState.eRunning:
                    // Only remaining distance decides arrival here; path status is not checked.
                    if (roleCommonObj.navAgent.remainingDistance <= 0.1f)
                    {
                        state = EActionState.eDone;
                        break;
                    }
                    // The slot is recomputed each running pass and sent only when it changed;
                    // lastTargetPos is not set in the ready pass, so the first running pass
                    // compares with zero and normally resends the same destination.
                    Vector3 newTargetPos = roleCommonObj.centerFlag.GetPosition() + relaInForm;
                    if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                    {
                        newTargetPos = roleCommonObj.brain.OurLegion.GetPosition() + relaInForm;
                    }
                    if (lastTargetPos != newTargetPos)
                    {
                        lastTargetPos = newTargetPos;
                        SetTargetPos(newTargetPos);
                    }

					break;
				case EActionState.eFail:
				case EActionState.eDone:
				case EActionState.eStop:
					if(isMoving)
					{
						isMoving = false;
                        SendMessage(EPlayAnimType.eOnlyIdle);
					}

					roleCommonObj.navAgent.Stop();

					if(is_replay)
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
            // Height is taken from the actor's current position, so only x and z steer the agent.
            if (targetPos.y != roleCommonObj.thisActor.GetPosition().y)
            {
                targetPos.y = roleCommonObj.thisActor.GetPosition().y;
            }

            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            roleCommonObj.SetNavDestination(targetPos);
			roleCommonObj.navAgent.stoppingDistance = 0;

			if(!isMoving)
			{
				isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
			}
		}
	}
}

/*
 * Sends a role back to defense or attack, or waits for its team to be in position, depending on
 * the ActionWaitParam type. The ready pass only moves to running. The running pass issues
 * BackToDefense or BackToAttack for the three back types, with eBackTo choosing by the team's
 * fight state, and only eNone ends the action, once IsTeamOnPosition is true.
 */
using UnityEngine;

using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;

using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionWaitParam : ActionParameterBase
	{
		public enum EType
		{
			eNone,
			eBackTo,
			eBackToDefense,
			eBackToFight,
		}

		/// <summary>
		/// Defaults to eBackTo, which follows the team's current fight state.
		/// </summary>
		public EType waitType = EType.eBackTo;
	}

	public class ActionWaitTeamUnite : ActionBase
	{
		private ActionWaitParam param;

		public ActionWaitTeamUnite()
		{
		}

		public override void SetParameter (ActionParameterBase param)
		{
			this.param = param as ActionWaitParam;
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
			bool isPositioned = false;
		    switch (state)
            {
                case EActionState.eReady:
                    state = EActionState.eRunning;
                    break;
                case EActionState.eRunning:
					// The command branches leave state unchanged here; only the eNone branch below
					// sets eDone.
					if (param.waitType == ActionWaitParam.EType.eBackToDefense)
					{
						roleCommonObj.brain.ExecCmd("BackToDefense");
					}
					else if (param.waitType == ActionWaitParam.EType.eBackToFight)
					{
						roleCommonObj.brain.ExecCmd("BackToAttack");
					}
					else if (param.waitType == ActionWaitParam.EType.eBackTo)
					{
						// eDefense sends BackToDefense; every other fight state sends
						// BackToAttack.
						if (roleCommonObj.brain.GetOurTeam().TeamFightState == EFightState.eDefense)
						{
							roleCommonObj.brain.ExecCmd("BackToDefense");
						}
						else
						{
							roleCommonObj.brain.ExecCmd("BackToAttack");
						}
					}
					else
					{
			            if (roleCommonObj.brain.IsTeamOnPosition())
			            {
			                state = EActionState.eDone;
			            }
					}
		            break;
				case EActionState.eFail:
                case EActionState.eDone:
                case EActionState.eStop:
                    InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }

		
	}
}

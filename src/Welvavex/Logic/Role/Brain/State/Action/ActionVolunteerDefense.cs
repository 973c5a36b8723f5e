/*
 * Plays idle, then looks for something to defend: a defense target from the brain or, failing
 * that, an ordinary target. Whatever is found is stored on the role, and a flag whose team differs
 * from the team of the role's own center flag triggers a NewTargetTeam command with that team. The
 * action finishes after one search pass whether or not anything was found.
 */
using UnityEngine;

using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Anim;

using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionVolunteerDefense : ActionBase
	{
		private int searchFailedId = -1;

		public ActionVolunteerDefense()
		{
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
		    switch (state)
		    {
		        case EActionState.eReady:
                    SendMessage(EPlayAnimType.eIdle);
		            state = EActionState.eRunning;
                    SetUpdateFreq(5);
		            break;
		        case EActionState.eRunning:
		            ITargetActor targetActor;
		            ITargetFlag tagetFlag;
		            roleCommonObj.brain.RequireDefenseTarget(out targetActor, out tagetFlag);
                    // With no defense target, the brain's general target is stored, possibly null;
                    // if it returned anything, the next block stores it again and runs the team
                    // check on it.
                    if (targetActor == null && tagetFlag == null)
                    {
                        roleCommonObj.brain.RequireTarget(out targetActor, out tagetFlag);
                        roleCommonObj.targetActor = targetActor;
                        roleCommonObj.targetFlag = tagetFlag;
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    if (targetActor != null || tagetFlag != null)
		            {
                        roleCommonObj.targetActor = targetActor;
                        roleCommonObj.targetFlag = tagetFlag;
                        // tagetFlag may be null when only an actor is set, so the team is compared
                        // only when a flag is present.
                        if (tagetFlag != null && tagetFlag.GetTargetTeam() != roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam())
                        {
                            // 队友是敌方
                            BrainCmdParameter param = new BrainCmdParameter();
                            param.TargetParamTeam = tagetFlag.GetTargetTeam();
                            roleCommonObj.brain.ExecCmd("NewTargetTeam", param);
                        }
                        state = EActionState.eDone;
						SetUpdateFreq(1);
		            }
		            break;
                case EActionState.eDone:
				case EActionState.eFail:
		        case EActionState.eStop:
		            // Completion is reported on every finishing pass; this action has no replay
		            // branch.
		            InvokeActionCompleteHandler();
		            break;
		    }
		}        
	}
}

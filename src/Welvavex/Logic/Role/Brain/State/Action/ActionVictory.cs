/*
 * Stops the role and plays its victory animation once: OnEnable(true) starts in the running state,
 * one running pass stops the agent if there is one and sends eVictory, and the next pass reports
 * completion, or detaches Update during replay.
 */
using UnityEngine;

using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Imple;

using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionVictory : ActionBase
	{
		public ActionVictory()
		{
		}

		void Start()
		{
		}

        public override void OnEnable(bool flag)
        {
            if (flag == true)
            {
                state = EActionState.eRunning;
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
				// OnEnable(true) sets eRunning directly, so this case only forwards to it.
				case EActionState.eReady:
					state = EActionState.eRunning;
					break;
				case EActionState.eRunning:
					if (null != roleCommonObj.navAgent)
					{
						roleCommonObj.navAgent.Stop();
					}

                    SendMessage(EPlayAnimType.eVictory);
					state = EActionState.eDone;
					break;
				case EActionState.eFail:
				case EActionState.eDone:
				case EActionState.eStop:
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
	}
}

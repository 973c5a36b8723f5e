/*
 * Waits a random while before finishing: OnEnable(true) starts in the running state, the running
 * pass marks the action done and sets a random update frequency, and the next pass, made under
 * that setting, reports completion.
 */
using UnityEngine;

using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Anim;

using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// ActionWaitRandomTime 随机等待时间动作
    /// </summary>
	public class ActionWaitRandomTime : ActionBase
	{
		public ActionWaitRandomTime()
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
                case EActionState.eReady:
                    state = EActionState.eRunning;
                    break;
                case EActionState.eRunning:
                    state = EActionState.eDone;
                    WaitRandomPeriod();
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

        /// <summary>
        /// 等待随机时间
        /// </summary>
        private void WaitRandomPeriod()
        {
            // The int Random.Range excludes its upper bound, so the value is 20 to 299.
            int randTime = Random.Range(20, 300);
            SetUpdateFreq(randTime);
        }
	}
}

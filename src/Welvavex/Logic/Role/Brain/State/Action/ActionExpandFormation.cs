/*
 * An action that does no work while ready or running. Enabling sets it to eReady and disabling
 * sets it to eDone. Within this class the state only reaches done through OnEnable(false), so that
 * is the only way shown here for it to report completion.
 */
using System;
using Welvavex.Base.Util;
namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionExpandFormation : ActionBase
    {
        private bool isDeadAlready = false;
        private UnityEngine.Vector3 targetPos = new UnityEngine.Vector3(28.6f, 9.4f, 0);
        public ActionExpandFormation()
        {
        }

        /// <summary>
        /// A flag of true starts the action in eReady. A flag of false forces eDone, so the next
        /// Update goes straight to the completion branch.
        /// </summary>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady;
            }
            else
            {
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
            }

            base.OnEnable(flag);
        }


        public override void Update()
        {
            switch (state)
            {
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady:
                    {
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning:
                    {
                        break;
                    }
                // Done, fail and stop share one branch that calls the completion handler. That
                // call repeats on every Update while the state stays terminal.
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eFail:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eStop:
                    {
                        this.InvokeActionCompleteHandler();
                        break;
                    }
            }
        }
    }
}

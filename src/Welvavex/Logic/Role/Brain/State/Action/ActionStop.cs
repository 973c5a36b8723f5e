/*
 * Halts a role at once: enabling stops the animation manager and the nav agent, each if present,
 * and marks the action done. The first Update then reports completion. Otherwise Update moves the
 * state on one step per call, from ready to running to done.
 */
using Welvavex.Logic.BattleTeam;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionStop : ActionBase
    {
        public ActionStop()
            : base()
        {

        }

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionFlagTypeParam)param;
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                if (null != roleCommonObj.animMgr)
                {
                    roleCommonObj.animMgr.Stop();
                }

                if (null != roleCommonObj.navAgent)
                {
                    roleCommonObj.navAgent.Stop();
                }  
                // Setting eDone here skips the ready and running steps. Disabling leaves the state
                // as it was.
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
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // This branch is reached on the first Update after enabling and reports
                    // completion on every call while the state stays here.
                    InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }

        private ActionFlagTypeParam param;
    }
}

/*
 * Keeps the role in place until its brain reports that the team is on position, then issues a hold
 * command and tells the team. eReady only advances to eRunning. Each running Update checks
 * IsTeamOnPosition and, when it is true, dispatches FixedPos to a legion brain or OnlyIdle to a
 * flag brain before finishing. The terminal branch calls the completion handler and then reports
 * FixedPosSelf through the actor's team callback.
 */
using System;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;

using Welvavex.Base.Time;
using Welvavex.Logic.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFlagFixedPosSelf : ActionBase
    {

        private ActionFlagTypeParam param;

        public ActionFlagFixedPosSelf()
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
            bool isOnMyPoint = false;
            switch (state)
            {
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady:
                    {
                        state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning;
                        break;
                    }
                    //等待达成指定阵型，处于原地状态
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning:
                    {
                        // Until the team is on position nothing changes, and this class sets no
                        // time limit, so the action keeps polling for as long as it is updated.
                        if (roleCommonObj.brain.IsTeamOnPosition())
                        {
                            // eLegion picks the legion command; any other flagType, eNone
                            // included, casts the brain to BrainFlagBase.
                            if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                            {
                                BrainLegionBase brain = (BrainLegionBase)roleCommonObj.brain;
                                brain.DispatchCmd("FixedPos", null);
                            }
                            else
                            {
                                BrainFlagBase brain = (BrainFlagBase)roleCommonObj.brain;
                                brain.DispatchCmd("OnlyIdle", null);
                            }
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                        }
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eFail:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eStop:
                    {
                        InvokeActionCompleteHandler();
                        // Runs after the completion handler on every Update spent in a terminal
                        // state, but only when both the actor and its callback exist.
                        if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.callBackToTeamCb != null)
                        {
                            roleCommonObj.thisActor.callBackToTeamCb("FixedPosSelf", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
                        }
                        break;
                    }
            }
        }

    }
}

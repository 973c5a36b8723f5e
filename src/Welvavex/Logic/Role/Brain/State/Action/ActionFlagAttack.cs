/*
 * Starts a fight against the role's current target flag in a single pass. One Update moves eReady
 * to eRunning. The running branch checks that roleCommonObj and its target flag exist and that the
 * flag is alive; if so, it dispatches Fight to a legion brain or Attack to a flag brain, depending
 * on flagType, runs the matching start-to-fight helper, faces the target and finishes. If the
 * check fails, it simply finishes. The legion helper also reports StartAttack through the actor's
 * team callback and starts a timer (1000) whose callback raises Event_LegionRealFight.
 */
using System;
using Welvavex.Base.Util;

using Welvavex.Base.Time;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFlagAttack : ActionBase
    {

        /// <summary>
        /// Must be set through SetParameter before the running branch reaches a live target,
        /// because flagType is read there.
        /// </summary>
        private ActionFlagTypeParam param;

        public ActionFlagAttack()
        {
        }

        public override void SetParameter(ActionParameterBase param)
        {
            // A direct cast, so any parameter type other than ActionFlagTypeParam throws
            // InvalidCastException.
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

            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (state)
            {
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady:
                    {
                        // Ready only advances the state, so the fight check happens on the
                        // following Update.
                        this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning;
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning:
                    {
                        if (roleCommonObj != null && roleCommonObj.targetFlag != null && roleCommonObj.targetFlag.IsAlive())
                        {
                            // Only eLegion takes the legion path; eTeam and eNone both cast the
                            // brain to BrainFlagBase and dispatch Attack.
                            if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                            {
                                BrainLegionBase brain = (BrainLegionBase)roleCommonObj.brain;

                                brain.DispatchCmd("Fight", null);

                                this.OnLegionStartToFight();
                            }
                            else
                            {
                                BrainFlagBase brain = (BrainFlagBase)roleCommonObj.brain;

                                brain.DispatchCmd("Attack", null);

                                this.OnTeamStartToFight();
                            }
                            // Faces the role toward the target's game object after the command.
                            // When its guard passes, OnTeamStartToFight has already turned the
                            // role the same way.
                            roleCommonObj.thisActor.GetGameObject().transform.LookAt(roleCommonObj.targetFlag.GetGameObject().transform);
                            // The action finishes after one running pass whether or not a command
                            // was dispatched, and the completion handler runs on the next Update.
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                        }
                        else
                        {
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                        }
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eFail:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eStop:
                    {
                        InvokeActionCompleteHandler();
                        break;
                    }
            }
        }

        private void OnTeamStartToFight()
        {
            // Acts only when a brain and a target flag exist and the actor is alive.
            if (this.roleCommonObj.brain != null && roleCommonObj.targetFlag != null && this.roleCommonObj.thisActor.IsAlive())
            {
                roleCommonObj.thisActor.GetGameObject().transform.LookAt(roleCommonObj.targetFlag.GetGameObject().transform);
                if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                {
                    //leader上调brain.OnBrainStartAttack
                    roleCommonObj.brain.OnBrainStartAttack(roleCommonObj.brain.TargetLegion);
                }
            }
        }

        /// <summary>
        /// Timer callback that sends a new Event_LegionRealFight through the event factory. The
        /// event carries no data from this action.
        /// </summary>
        private void OnLegionRealFight()
        {
            Event_LegionRealFight evt = new Event_LegionRealFight();
            IEventFactory.GetInstance().SendEvent(evt);
        }

        private void OnLegionStartToFight()
        {
            if (this.roleCommonObj.brain != null && roleCommonObj.targetFlag != null && this.roleCommonObj.thisActor.IsAlive())
            {
                // The team callback is optional. When it is present, it receives StartAttack
                // together with the actor and the actor's ID.
                if (roleCommonObj.thisActor.callBackToTeamCb != null)
                {
                    roleCommonObj.thisActor.callBackToTeamCb("StartAttack", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
                }

                int timerId = -1;
                TimerFactory.GetInstance().CreateAndStart(1000, OnLegionRealFight, out timerId, false, false, true);

                // This helper is called only from the eLegion branch of Update, so from there this
                // condition is always true and the brain is told to start attacking its
                // TargetLegion.
                if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                {
                    //leader上调brain.OnBrainStartAttack
                    roleCommonObj.brain.OnBrainStartAttack(roleCommonObj.brain.TargetLegion);
                }
            }
        }
    }
}

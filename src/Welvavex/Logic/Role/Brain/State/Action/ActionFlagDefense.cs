/*
 * Keeps the role idle while it searches for an enemy to engage, and finishes once a target is
 * found or one is already set. eReady sends the idle animation, switches to eRunning and sets the
 * update frequency to 5. Each running poll asks either a legion brain for a target legion or a
 * flag brain for a hated team, depending on flagType. It keeps polling while the search finds
 * nothing and no target is set yet. A successful search also sets the frequency back to 1.
 */
using System;
using Welvavex.Base.Util;

using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFlagDefense : ActionBase
    {
        /// <summary>
        /// Only the team branch assigns this, and it casts again on every running poll.
        /// </summary>
        private BrainFlagBase brain;


        /// <summary>
        /// Supplied by SetParameter and read on every running poll.
        /// </summary>
        private ActionFlagTypeParam param;

        private int searchHateFailedId = -1;
        public ActionFlagDefense()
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
            switch (this.state)
            {
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady:
                    {
                        // Idle is sent once, because the ready branch runs a single time before
                        // switching to eRunning.
                        this.SendMessage(EPlayAnimType.eIdle);
                        this.state = EActionState.eRunning;
                        this.SetUpdateFreq(5);
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning:
                    {
                        //search
                        ITargetFlag flag = null;
                        // eLegion uses the legion brain; eTeam and eNone both use the flag brain.
                        if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                        {
                            BrainLegionBase _brain = (BrainLegionBase)roleCommonObj.brain;
                            _brain.RequireTargetLegion(out flag);
                            // A returned flag ends the search with frequency 1. If no flag comes
                            // back but the brain already has a TargetLegion, the action still
                            // ends, but the frequency stays at 5.
                            if (flag != null)
                            {
                                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                                this.SetUpdateFreq(1);
                            }
                            else if (_brain.TargetLegion != null)
                            {
                                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                            }
                        }
                        else
                        {
                            brain = (BrainFlagBase)roleCommonObj.brain;
                            Welvavex.Logic.BattleTeam.Imple.Team hateTeam = null;
                            // Teams follow the same pattern. Success from RequireHateTargetTeam
                            // ends the action with frequency 1, an existing target team ends it
                            // without changing the frequency, and otherwise the action keeps
                            // polling.
                            bool find = brain.RequireHateTargetTeam(out hateTeam);
                            if (find)
                            {
                                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                                this.SetUpdateFreq(1);
                            }
                            else if(brain.GetTargetTeam() != null)
                            {
                                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                            }
                        }
                        break;
                    }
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

/*
 * Turns the team to face the battle centre once it is in place, then reports FlagReached upward.
 * Enabling starts this action directly in eRunning. A legion brain turns toward
 * BattleTeamUtil.BattleCenter at once, while a flag brain waits until IsTeamOnPosition is true.
 * With no brain, the state becomes eBreak and a warning is logged. In a terminal state, replay
 * mode detaches Update from the role's mono handler instead of calling the completion handler.
 */
using System;
using Welvavex.Base.Util;

using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFlagLookForward : ActionBase
    {
        private ActionFlagTypeParam param;

        public ActionFlagLookForward()
        {
        }
        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionFlagTypeParam)param;
        }

        void Start()
        {

        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                // Skips eReady, so the very first Update already checks the brain and tries to
                // turn.
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning;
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
                // Reached only if something else sets eReady; it just moves the state on to
                // running.
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady:
                    {
                        state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning;
                        break;
                    }
                    //等待达成指定阵型，处于原地状态
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning:
                    {
                        if(roleCommonObj.brain != null)
                        {
                            // A legion finishes on its first running poll, while a team keeps
                            // polling until it is on position.
                            if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                            {
                                BrainLegionBase brain = (BrainLegionBase)roleCommonObj.brain;
                                brain.LookForward(BattleTeamUtil.BattleCenter);
                                state = EActionState.eDone;
                            }
                            else
                            {
                                BrainFlagBase brain = (BrainFlagBase)roleCommonObj.brain;
                                if (brain.IsTeamOnPosition())
                                {
                                    brain.LookForward(BattleTeamUtil.BattleCenter);
                                    state = EActionState.eDone;
                                }
                            }
                        }
                        else
                        {
                            // A missing brain ends the running branch with eBreak and a logged
                            // warning instead of a completion.
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eBreak;
                            Logger.LogWarning("LookForward break  !!!");
                        }
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eFail:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eStop:
                    {
                        // In replay the action removes its own Update from the handler, so it
                        // stops ticking and never calls the completion handler. In live play it
                        // calls the handler instead.
                        if (is_replay)
                        {
                            roleCommonObj.roleMonoHandler.DetachUpdate(this.Update);
                        }
                        else
                        {
                            InvokeActionCompleteHandler();
                        }
                        //将队伍到位信息传送到队伍上层，方便SC对队伍移动静止进行管理
                        if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.callBackToTeamCb != null)
                        {
                            // This runs in replay too, after the detach, so the team still hears
                            // FlagReached once. In live play it repeats on every terminal Update.
                            Logger.LogMsg("eDone:::FlagReached:::eDone");
                            roleCommonObj.thisActor.callBackToTeamCb("FlagReached", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
                        }
                        break;
                    }
            }
        }
    }
}

/*
 * Shared command handling for soldier brains. ExecCmd_Real maps a command string to one of the
 * virtual BuildActionChain* builders, each of which fills a list of ActionBase steps from
 * actionChainMgr.BuildAction and a needLoop flag, then hands both to
 * actionChainMgr.StartActionChain. Commands this class does not recognize go to BrainBase.
 * Subclasses change behavior by overriding individual builders. Target lookups go through the
 * role's center flag, whose target team and flag are copied into this brain before the base target
 * logic runs. FightTogether chooses between the fight-together and defense chains from the current
 * target's state.
 */
using Welvavex.Logic.Util;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Brain
{
    public abstract class BrainSoldierBase : BrainBase
    {
        private int curHateIndex = 0;

        private static Dictionary<string ,int> mc;

        protected BrainSoldierBase()
        {
        }

        /// <summary>
        /// actionList starts as null and ProcessCmdSucc as true. Any matched case leaves
        /// ProcessCmdSucc true, even if it builds no list. Only the default case clears it, and
        /// that defers to the base implementation instead of starting a chain.
        /// </summary>
        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;
            bool ProcessCmdSucc = true;

            // Only the role whose DebugID equals RoleMonoHandler.MatchDebugID logs its commands.
            // This lets a single role be traced without logging from every soldier.
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                Welvavex.Base.Util.Logger.LogMsg("#" + ToString() + cmd);
            }

            switch (cmd)
            {
                case "FollowFlagOnlyPos":
                    BuildActionChainFollowFlagOnlyPos(out actionList, out needLoop);
                    break;
                case "FollowFlag":
                    BuildActionChainFollowFlag(out actionList, out needLoop);
                    break;
                case "RandomIdle":
                    BuildActionChainIdle(out actionList, out needLoop);
                    break;
                case "AttackBarrage":
                    BuildActionChainAttackBarrage(out actionList, out needLoop);
                    break;
                // "AvengeOver" and "Attack" share a case and both use
                // BuildActionChainSoldierAttack, not BuildActionChainAttack.
                case "AvengeOver":
                case "Attack":
                    BuildActionChainSoldierAttack(out actionList, out needLoop);
                    break;
                case "AttackImme":
                    BuildActionChainAttackImmediately(out actionList, out needLoop);
                    break;
                case "OnlyIdle":
                    BuildActionChainOnlyIdle(out actionList, out needLoop);
                    break;
                // "Defense" builds the same idle chain as "RandomIdle". BuildActionChainDefense is
                // reached only through FightTogether.
                case "Defense":
                    BuildActionChainIdle(out actionList, out needLoop);
                    break;
                case "Unite":
                    BuildActionChainUnite(out actionList, out needLoop);
                    break;
                case "Enter":
                    BuildActionChainEnter(out actionList, out needLoop);
                    break;
                case "Victory":
                    BuildActionChainVictory(out actionList, out needLoop);
                    break;
                case "SkillFight":
                    BuildActionChainSkillFight(out actionList, out needLoop);
                    break;
                // FightTogether takes param and picks its chain from the target state. Either
                // branch yields a non-null list, so a chain always starts.
                case "FightTogether":
                    FightTogether(out actionList, out needLoop, param);
                    break;
                // ChangeTargetTeam is called and actionList stays null. The null check below
                // therefore starts nothing, and this method does not replace the running chain.
                case "NewTargetTeam":
                    ChangeTargetTeam(param);
                    break;
                default:
                    ProcessCmdSucc = false;
                    break;
            }

            if (ProcessCmdSucc == true)
            {
                // This skips StartActionChain for handled commands that build no list, as with
                // "NewTargetTeam".
                if (null != actionList)
                {
                    actionChainMgr.StartActionChain(actionList, needLoop);
                }
            }
            else
            {
                base.ExecCmd_Real(cmd, param);
            }
        }

        /// <summary>
        /// Every soldier brain reports the eSoldier flag type unless a subclass overrides this.
        /// </summary>
        public override EFlagType IsFlag()
        {
            return EFlagType.eSoldier;
        }

        /// <summary>
        /// Two steps, begin then fire. With needLoop false, the chain does not repeat.
        /// </summary>
        protected virtual void BuildActionChainAttackBarrage(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttackBarrageBegin, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttackBarrageFire, 0));

            needLoop = false;
        }

        /// <summary>
        /// Four idle behaviors (eIdle, eMove 1, eVictory, eUnite 2) each follow with
        /// eWaitRandomTime. The chain loops, so the role keeps cycling through them until another
        /// command replaces the chain.
        /// </summary>
        protected override void BuildActionChainIdle(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eVictory, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));

            needLoop = true; 
        }

        /// <summary>
        /// A single eIdle step that is not looped.
        /// </summary>
        protected virtual void BuildActionChainOnlyIdle(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));

            needLoop = false;
        }

        /// <summary>
        /// A lone eTeamMove, looped. Unlike BuildActionChainFollowFlag, it never searches for a
        /// target.
        /// </summary>
        protected virtual void BuildActionChainFollowFlagOnlyPos(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTeamMove, 0));
            needLoop = true;
        }

        /// <summary>
        /// eSearchTarget 3 runs once before moving with the team, and the chain does not loop.
        /// </summary>
        protected virtual void BuildActionChainFollowFlag(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTeamMove, 0));
            needLoop = false;
        }

        /// <summary>
        /// eAroundTraceMove runs once at the start. The search, trace, attack and down-check group
        /// appears once before eJumpLabel 0 and again between labels 0 and 1. needLoop is true.
        /// Subclasses such as BrainArcher, BrainSniper and BrainWarrior replace this layout.
        /// </summary>
        protected virtual void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            needLoop = true;
        }

        /// <summary>
        /// This is the chain used for "Attack" and "AvengeOver". After eAroundTraceMove comes the
        /// label 0, search, attack 3, down-check, label 1 sequence. No eTraceMove step is included,
        /// and the chain is looped.
        /// </summary>
        protected virtual void BuildActionChainSoldierAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            needLoop = true;
        }

        /// <summary>
        /// The first group uses eVolunteerDefense where the second uses eSearchTarget. The list
        /// ends with eUnite, and needLoop is false, so once the steps finish the chain is not
        /// restarted by this flag.
        /// </summary>
        protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eVolunteerDefense, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 0));
            needLoop = false;
        }

        /// <summary>
        /// There is no search before the first trace and attack, so the opening group acts on
        /// whatever target the role already holds. Only the group between labels 0 and 1 searches
        /// again. Both down-checks pass 2 here, where other chains pass 0.
        /// </summary>
        protected virtual void BuildActionChainAttackImmediately(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 2));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));


            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 2));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));


            needLoop = true;
        }

        /// <summary>
        /// eUnite 3 comes first. Between labels 0 and 1 sits the same four-part idle cycle as
        /// BuildActionChainIdle, each part followed by eWaitRandomTime. needLoop is false.
        /// </summary>
        protected virtual void BuildActionChainUnite(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 3));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));


            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));


            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eVictory, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));


            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            needLoop = false;
        }

        /// <summary>
        /// eEnter runs, then eTeamMove, once.
        /// </summary>
        protected virtual void BuildActionChainEnter(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eEnter, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTeamMove, 0));

            needLoop = false;
        }

        /// <summary>
        /// A single eVictory step, not looped.
        /// </summary>
        protected virtual void BuildActionChainVictory(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eVictory, 0));
            needLoop = false;
        }

        /// <summary>
        /// This matches the looped attack pattern, but an initial eSearchTarget 3 and eTeamMove
        /// come before label 0, and the attack step is eAttackWithSkill. A final eUnite follows
        /// label 1.
        /// </summary>
        public virtual void BuildActionChainSkillFight(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTeamMove, 0));
            
            //寻找了target team 后再进入战斗状态
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttackWithSkill, 0));
            
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 0));

            needLoop = true;
        }

        /// <summary>
        /// A single eMove with argument 2, not looped.
        /// </summary>
        public virtual void BuildActionChainRandomMove(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eMove, 2));

            needLoop = false;
        }

        /// <summary>
        /// eSearchTarget 3 and eAroundTraceMove run once, then the search, trace 3, attack and
        /// down-check group sits between labels 0 and 1. The chain is looped. This is the base
        /// version that FightTogether below calls.
        /// </summary>
        public virtual void BuildActionChainFightTogether(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            needLoop = true;
        }

        /// <summary>
        /// Both outputs are cleared first, so a missing actor or center flag yields a null
        /// targetFlag and a null target team. Otherwise both come from the center flag.
        /// </summary>
        public override void RequireTargetTeam(out ITargetFlag targetFlag)
        {
            targetFlag = null;
            SetTargetTeam(null);
            
            if (null != roleCommonObj.thisActor && null != roleCommonObj.thisActor.GetCenterFlag())
            {
                targetFlag = roleCommonObj.thisActor.GetCenterFlag().GetTargetFlag();
                SetTargetTeam(roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam());
            }
        }

        /// <summary>
        /// When the actor or its center flag is missing, this returns with both outputs null and
        /// does not call the base. Otherwise the center flag's target team is stored in targetTeam
        /// before the base fills the outputs.
        /// </summary>
        public override void RequireTarget(out List<ITargetActor> aTargetActor, out ITargetFlag aTargetFlag)
        {
            aTargetActor = null;
            aTargetFlag = null;

            if (null == roleCommonObj.thisActor || null == roleCommonObj.thisActor.GetCenterFlag())
            {
                return;
            }
            //找到最后决定的目标方阵.
            targetTeam = roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam();
            
            base.RequireTarget(out aTargetActor, out aTargetFlag);
        }

        /// <summary>
        /// Defense targeting uses the same center-flag lookup as RequireTargetTeam.
        /// </summary>
        public override void RequireDefenseTargetTeam(out ITargetFlag targetFlag)
        {
            RequireTargetTeam(out targetFlag);
        }

        /// <summary>
        /// The hate list is never reordered or changed here. An "OnAttack" report goes to the flag
        /// only when param carries a target actor whose TargetParamTeam is not already in hateList.
        /// A team already present, or a null actor, produces no report.
        /// </summary>
        protected override void SortHate(BrainCmdParameter param)
        {
            if(null != param.targetActor 
                && -1 == hateList.IndexOf(param.TargetParamTeam))
            {
                ReportToFlag("OnAttack", param);
            }

            return;
        }

        /// <summary>
        /// Outputs start as null and false, but each path below assigns both.
        /// </summary>
        protected override void FightTogether(out List<ActionBase> actionList, out bool needLoop, BrainCmdParameter param)
        {
            actionList = null;
            needLoop = false;

            if (null == roleCommonObj.targetActor
                || false == roleCommonObj.targetActor.IsAlive()
                )
            {
                // The fight-together chain is used only when there is no living target and
                // HasEnableEngageList returns false. A dead target with an enabled engage list
                // falls through to defense.
                if(false == HasEnableEngageList())
                {
                    BuildActionChainFightTogether(out actionList, out needLoop);
                    return;
                }
            }

            // This is reached when the current target is alive, or when it is missing or dead but
            // HasEnableEngageList is true.
            BuildActionChainDefense(out actionList, out needLoop);
        }
    }
}

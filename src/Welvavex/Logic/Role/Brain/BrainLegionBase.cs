/*
 * Runs the AI of a legion's center flag. It turns brain commands into action chains, which are
 * lists of ActionBase built by actionChainMgr and run once or in a loop, and it decides which
 * enemy legion the whole legion goes after. ExecCmd_Real maps each command string to a chain
 * builder. The fight-style commands go through Start and UpdateActionState, which choose a
 * defense, offense or raid chain from the flag's ActionState. The target searches (career
 * priority, nearest, building-first in raid, passive search weighing attackList) all end in
 * SetTargetLegion, which stores the target, points roleCommonObj.targetFlag at its center flag and
 * hands the target to every living sub-team. attackList is an ordered queue that NewTarget and
 * SetTargetToTop fill and SearchTargetPassive reads from the front.
 */
namespace Welvavex.Logic.Role.Brain
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    using Welvavex.Base.Util;
    using Welvavex.Base.Db;
    using Welvavex.Logic.Role.CoDef;
    using Welvavex.Logic.Role.Imple;
    using Welvavex.Logic.Role.Brain.State;
    using Welvavex.Logic.Role.Brain.State.Action;
    using Welvavex.Logic.BattleTeam;
    using Welvavex.Logic.BattleTeam.Imple;
    using Welvavex.Logic.CoDef;

    /// <summary>
    /// Legion-level brain: it works on whole Legion objects and their Teams rather than on single
    /// actors, and any command it does not handle goes on to BrainBase.
    /// </summary>
    public class BrainLegionBase : BrainBase
    {
        List<ActionBase> offenseActionChain = new List<ActionBase>();

        List<ActionBase> defenseActionChain = new List<ActionBase>();
        List<ActionBase> raidActionChain = new List<ActionBase>();

        static Dictionary<string, int> ma;

        /// <summary>
        /// Vector3.up serves as the "not yet computed" marker for the cached point returned by
        /// GetTargetPosFromRole, and BackToBrithPos returns the same value when it has no actor.
        /// </summary>
        Vector3 lastTargetPosFromRole = Vector3.up;

        /// <summary>
        /// End points of the blue line that OnDrawGizmos draws in the Unity editor.
        /// </summary>
        Vector3 gizmos_1 = Vector3.zero;
        Vector3 gizmos_2 = Vector3.zero;

        /// <summary>
        /// Priority queue of enemy legions: the front entry is the one SearchTargetPassive weighs
        /// first. NewTarget and SetTargetToTop never let a legion appear twice, and Defense empties
        /// the whole queue.
        /// </summary>
        LinkedList<Legion> attackList = new LinkedList<Legion>();

        public BrainLegionBase()
            : base()
        {
        }

        /// <summary>
        /// Picks a chain builder for cmd and starts the chain it returns. Commands listed here but
        /// producing no chain (FightTogether, OnAttack, OnlyIdle) leave the chain that is running
        /// untouched, except OnlyIdle, which resets it.
        /// </summary>
        override public void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> aActionChain = null;
            bool abNeedLoop = false;
            // Set to false only in the default branch, so handled commands are never passed on to
            // the base class as well.
            bool isHitCmd = true;
            switch (cmd)
            {
                case CoBrain.CmdType.BackToAttack:
                case CoBrain.CmdType.Fight:
                case CoBrain.CmdType.BackToDefense:
                case CoBrain.CmdType.Defense:
                case CoBrain.CmdType.Raid:
                    // All five fight-style commands share one path: Start ignores which command
                    // arrived and builds the chain from the flag's current ActionState.
                    Start(out aActionChain, out abNeedLoop);
                    break;
                case CoBrain.CmdType.FixedPos:
                    BuildActionChainFixedPos(out aActionChain, out abNeedLoop);
                    break;
                case CoBrain.CmdType.NewTarget:
                    BuildActionChainAttack(out aActionChain, out abNeedLoop);
                    break;
                case CoBrain.CmdType.Victory:
                    BuildActionChainVictory(out aActionChain, out abNeedLoop);
                    break;
                case CoBrain.CmdType.Move:
                    // The destination carried by the command is copied into the shared role
                    // parameters before the move chain is built.
                    this.roleCommonParam.targetPos = param.targetPos;
                    BuildActionChainMove(out aActionChain, out abNeedLoop);
                    break;
                case CoBrain.CmdType.FixedPosSelf:
                    BuildActionChainFixedPosSelf(out aActionChain, out abNeedLoop);
                    break;
                case CoBrain.CmdType.FightTogether:
                    break;
                case CoBrain.CmdType.OnAttack:
                    // Only the hate list changes here; aActionChain stays null, so the current
                    // chain keeps running.
                    SortHate(param);
                    break;
                case CoBrain.CmdType.DefenseImmediately:
                    BuildActionChainDefenseImme(out aActionChain, out abNeedLoop);
                    break;
                case CoBrain.CmdType.ReinForce:
                    BuildActionChainReinforce(out aActionChain, out abNeedLoop);
                    break;
                case CoBrain.CmdType.OnlyIdle:
                    // Clears the running chain without starting another, which leaves the flag
                    // with no chain.
                    actionChainMgr.Reset();
                    break;
                case CoBrain.CmdType.ReSetTarget:
                    BuildActionChainLegionMoveToStart(out aActionChain, out abNeedLoop);
                    break;
                default:
                    isHitCmd = false;
                    break;
            }

            if (isHitCmd)
            {
                // A null chain means the command only changed state, so StartActionChain is
                // skipped.
                if (null != aActionChain)
                {
                    actionChainMgr.StartActionChain(aActionChain, abNeedLoop);
                }
            }
            else
            {
                // Unrecognised commands fall through to BrainBase.
                base.ExecCmd_Real(cmd, param);
            }
        }

        public override EFlagType IsFlag()
        {
            return EFlagType.eLegion;
        }

        /// <summary>
        /// Forwards a command to the center flag of every living sub-team of our legion, so one
        /// legion order reaches each team's own brain. Null or dead teams are skipped.
        /// </summary>
        public virtual void DispatchCmd(string cmd, BrainCmdParameter param = null, bool needActorIsAlive = false)
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }
            foreach (Team subTeam in ourLegion.Teams)
            {
                if (subTeam != null && subTeam.IsAlive())
                {
                    subTeam.GetCenterFlag().ExeCmd(cmd, param, needActorIsAlive);
                }
            }
        }

        /// <summary>
        /// Single non-looping victory action.
        /// </summary>
        public virtual void BuildActionChainVictory(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eVictory, 0));
            needLoop = false;
        }

        /// <summary>
        /// Looping chain: search for a target, move to it, attack, check whether the target legion
        /// is down, idle, then start again with a new search.
        /// </summary>
        public virtual void BuildActionChainLegionTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eSearchTarget, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eIdle, 1));
            needLoop = true;
        }

        /// <summary>
        /// Started by the ReSetTarget command after ReSetTarget has already stored the new target,
        /// so it has no search step. It moves to the target, attacks, checks the legion is down and
        /// waits for the teams to regroup, running once.
        /// </summary>
        public virtual void BuildActionChainLegionMoveToStart(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eWaitTeamUnite, 2));
            needLoop = false;
        }
        /// <summary>
        /// Runs once: move to roleCommonParam.targetPos, turn around, then face forward.
        /// </summary>
        protected virtual void BuildActionChainMove(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMoveOnlyPos, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMoveTurnAround, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagLookForward, 1));
            needLoop = false;
        }

        /// <summary>
        /// One fixed-position action, not looped.
        /// </summary>
        protected virtual void BuildActionChainFixedPos(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFixedPos, 1));
            needLoop = false;
        }
        /// <summary>
        /// One self fixed-position action, not looped.
        /// </summary>
        protected virtual void BuildActionChainFixedPosSelf(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagFixedPosSelf, 1));
            needLoop = false;
        }
        /// <summary>
        /// Waits for the teams to unite first, then loops through search, move, attack and a
        /// team-down check (per team rather than per legion), ending with another move.
        /// </summary>
        protected virtual void BuildActionChainReinforce(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eWaitTeamUnite, 0));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 1));
            needLoop = true;
        }

        /// <summary>
        /// Looping chain whose body sits between two eJumpLabel actions, with values 0 and 1.
        /// Between them it searches, moves, attacks, moves again and checks whether the target
        /// legion is down.
        /// </summary>
        protected virtual void BuildActionChainTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eSearchTarget, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        /// <summary>
        /// Same label-bracketed loop as BuildActionChainTrace, but the search is built with 7 and
        /// there is no second move.
        /// </summary>
        protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eSearchTarget, 7));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        /// <summary>
        /// Defense chain used by Start. It has two search blocks split by an eJumpLabel with 0: the
        /// first searches with 8 and uses plain moves, the second searches with 1 and uses
        /// move-and-search. The chain ends with an eJumpLabel with 1. Start always marks this chain
        /// to loop.
        /// </summary>
        protected virtual List<ActionBase> GetDefenseActionChain()
        {
            List<ActionBase> actionList = new List<ActionBase>(){
				actionChainMgr.BuildAction(CoDef.ERoleAction.eSearchTarget, 8),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eJumpLabel, 0),

				actionChainMgr.BuildAction(CoDef.ERoleAction.eSearchTarget, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMoveAndSearch, 4),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eJumpLabel,1)
		};

            return actionList;
        }

        /// <summary>
        /// Offense chain: search, move while still searching, attack, check the legion is down,
        /// idle. Start marks it to loop.
        /// </summary>
        protected virtual List<ActionBase> GetOffenseActionChain()
        {
            return new List<ActionBase>() {
				actionChainMgr.BuildAction(CoDef.ERoleAction.eSearchTarget, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMoveAndSearch, 4),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eIdle, 1)
		};
        }

        /// <summary>
        /// Raid chain has no search step: it moves straight to whatever target is already set,
        /// attacks, checks the legion is down and waits for the teams.
        /// </summary>
        protected virtual List<ActionBase> GetRaidActionChain()
        {
            return new List<ActionBase>() {
				actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 1),
				actionChainMgr.BuildAction(CoDef.ERoleAction.eWaitTeamUnite, 3),
		};
        }

        /// <summary>
        /// Runs once: an immediate defense action, then move, attack, a per-team down check and a
        /// wait for the teams to unite.
        /// </summary>
        protected virtual void BuildActionChainDefenseImme(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagDefense, 0));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eWaitTeamUnite, 1));
            needLoop = false;
        }

        /// <summary>
        /// Started by the NewTarget command. It has no search because the target is already chosen,
        /// so it moves, attacks and checks the legion is down once.
        /// </summary>
        protected virtual void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(CoDef.ERoleAction.eCheckTargetLegionDown, 2));
            needLoop = false;
        }

        //=====================================================================================
        //目标筛选
        //=====================================================================================
        override public void RequireTargetTeam(out ITargetFlag targetFlag)
        {
            targetFlag = null;
        }

        /// <summary>
        /// Picks the legion's target flag in three stages. In raid state a targetable building wins
        /// outright. Otherwise RequireTargetLegionByColor chooses by career priority and
        /// engagement. Only when that finds nothing does a nearest-legion search measured from the
        /// actor run here.
        /// </summary>
        override public void RequireTargetLegion(out ITargetFlag targetFlag)
        {
            SetTargetLegion(null);
            targetFlag = null;
            if (OurLegion.LegionFightState == EFightState.eRaid && RequireTargetBuilding(out targetFlag))
            {
                return;
            }
            if (!RequireTargetLegionByColor(out targetFlag))
            {
                // Legions 9999 or more units away are never chosen by this fallback.
                float distFromMe = 9999f;
                Vector3 pos = roleCommonObj.thisActor.GetPosition();
                SetTargetLegion(null);
                Legion nearestLegion = null;
                Legion buildingLegion = null;
                foreach (Legion aLegion in targetLegionList)
                {
                    if (aLegion != null && aLegion.CanBeTarget())
                    {
                        // Buildings are kept apart from the distance race; when several are
                        // targetable, the last one in the list is kept.
                        if (aLegion.mKind == ETeamType.eBuilding)
                        {
                            buildingLegion = aLegion;
                        }
                        else
                        {
                            Vector3 otherPos = aLegion.GetPosition();
                            float dist = Vector3.Distance(pos, otherPos);
                            if (dist < distFromMe)
                            {
                                distFromMe = dist;
                                nearestLegion = aLegion;
                            }
                        }
                    }
                }
                // A building is used only when no targetable non-building legion was found.
                if (nearestLegion == null && buildingLegion != null)
                {
                    nearestLegion = buildingLegion;
                }
                // Any missing piece leaves both the target legion and the out flag null.
                if (nearestLegion == null || roleCommonParam == null || roleCommonParam.property == null
                    || nearestLegion.GetCenterFlag() == null || !nearestLegion.CanBeTarget())
                {
                    return;
                }
                SetTargetLegion(nearestLegion);
                targetFlag = nearestLegion.GetCenterFlag();
            }
        }

        /// <summary>
        /// Chooses a target by career matchup. Among targetable non-building legions, "free" ones
        /// are those whose center flag has an engage list that is non-null and empty. For each free
        /// legion within 999 units, when we have a career, its priority is looked up in
        /// CAttackPriority, or -1 if the enemy has no career. The smallest key in the SortedList
        /// wins, then the nearest free legion, then the nearest legion at all, and a building only
        /// if nothing else is found. Example: free X with no career at 50 and free Y with priority
        /// 2 at 20 give keys -1 and 2, so X is picked even though Y is nearer.
        /// </summary>
        protected virtual bool RequireTargetLegionByColor(out ITargetFlag aTargetFlag)
        {
            aTargetFlag = null;
            float distToNearest = 9999f;
            float distToFree = 9999f;
            Vector3 ourPos = ourLegion.GetPosition();
            SortedList priorityList = new SortedList();
            Legion nearestLegion = null;
            Legion nearestFreeLegion = null;
            Legion buildingLegion = null;
            SetTargetLegion(null);
            foreach (Legion aLegion in targetLegionList)
            {
                if (aLegion == null || !aLegion.CanBeTarget())
                {
                    continue;
                }
                if (aLegion.mKind == ETeamType.eBuilding)
                {
                    buildingLegion = aLegion;
                    continue;
                }
                Vector3 otherPos = aLegion.GetPosition();
                float dist = Vector3.Distance(ourPos, otherPos);
                if (dist < distToNearest)
                {
                    distToNearest = dist;
                    nearestLegion = aLegion;
                }
                // Only legions that nobody has engaged enter the priority list or the free-nearest
                // race; engaged ones can still win as plain nearest.
                if (aLegion.GetCenterFlag().GetEngageList() != null && 0 >= aLegion.GetCenterFlag().GetEngageList().Count)
                {
                    float priorityRange = 999f;
                    if (dist <= priorityRange && roleCommonParam.soldierCarceer != ESoldierCarceer.eNone)
                    {
                        ESoldierCarceer enemyCarceer = aLegion.GetSoldierCarceer();
                        if (enemyCarceer == ESoldierCarceer.eNone)
                        {
                            // When two candidates share a key, the first one found keeps the slot.
                            if (!priorityList.ContainsKey(-1))
                            {
                                priorityList.Add(-1, aLegion);
                            }
                        }
                        else
                        {
                            int priority = CAttackPriority.priority[roleCommonParam.soldierCarceer][enemyCarceer];
                            if (!priorityList.ContainsKey(priority))
                            {
                                priorityList.Add(priority, aLegion);
                            }
                        }
                    }
                    if (dist < distToFree)
                    {
                        distToFree = dist;
                        nearestFreeLegion = aLegion;
                    }
                }
            }
            // SortedList orders keys ascending, so index 0 holds the lowest priority value.
            if (0 < priorityList.Count)
            {
                SetTargetLegion((Legion)priorityList.GetByIndex(0));
            }
            else if (nearestFreeLegion != null)
            {
                SetTargetLegion(nearestFreeLegion);
            }
            else if (nearestLegion != null)
            {
                SetTargetLegion(nearestLegion);
            }
            if (targetLegion == null)
            {
                if (buildingLegion != null)
                {
                    targetLegion = buildingLegion;
                    SetTargetLegion(buildingLegion);
                    aTargetFlag = targetLegion.GetCenterFlag();
                    return true;
                }
                return false;
            }
            SetTargetLegion(targetLegion);
            // Registering this actor in the target's engage list makes that legion no longer free
            // for later callers of this method.
            targetLegion.GetCenterFlag().AddEngageList(roleCommonObj.thisActor);
            aTargetFlag = targetLegion.GetCenterFlag();
            return true;
        }

        /// <summary>
        /// Returns the center flag of the nearest targetable legion from the actor's position,
        /// buildings included. Nothing is added to any engage list, and targetLegion is left
        /// cleared, since SetTargetLegion is only ever called here with null.
        /// </summary>
        public virtual void RequireTargetLegionWithoutAddEngage(out ITargetFlag aTargetFlag)
        {
            float distFromMe = 9999f;
            Vector3 pos = roleCommonObj.thisActor.GetPosition();
            SetTargetLegion(null);
            aTargetFlag = null;
            foreach (Legion aLegion in targetLegionList)
            {
                if (aLegion != null && aLegion.CanBeTarget())
                {
                    Vector3 otherPos = aLegion.GetPosition();
                    float dist = Vector3.Distance(pos, otherPos);
                    if (dist < distFromMe)
                    {
                        distFromMe = dist;
                        aTargetFlag = aLegion.GetCenterFlag();
                    }
                }
            }
        }

        /// <summary>
        /// Defense target: the nearest living legion by edge-to-edge gap, which is center distance
        /// minus both radii. It is accepted only if that gap is below our radius plus max attack
        /// scope plus its radius. Example: centers 20 apart, radii 2 and 3, scope 5 give a gap of
        /// 15 and a range of 10, so the legion is rejected. Otherwise the first living hate-list
        /// legion that passes IsEnableToAttack is taken.
        /// </summary>
        override public void RequireDefenseTargetLegion(out ITargetFlag targetFlag)
        {
            float distFromMe = 9999f;
            Vector3 pos = roleCommonObj.thisActor.GetPosition();
            float radius = roleCommonParam.radius;
            Legion theTarget = null;
            SetTargetLegion(null);
            targetFlag = null;
            foreach (Legion aLegion in targetLegionList)
            {
                // No targetability check here; CanBeTarget is checked only on the winner.
                if (aLegion.IsAlive())
                {
                    Vector3 otherPos = aLegion.GetPosition();
                    float otherRadius = aLegion.GetCenterFlag().GetRadius();
                    float dist = (Vector3.Distance(pos, otherPos) - otherRadius - radius);
                    if (dist < distFromMe)
                    {
                        distFromMe = dist;
                        theTarget = aLegion;
                    }
                }
            }
            if (theTarget != null && theTarget.CanBeTarget())
            {
                float enageLegionRange = roleCommonParam.radius + roleCommonParam.property.max_attack_scope +
                    theTarget.GetCenterFlag().GetRadius();
                if (distFromMe < enageLegionRange)
                {
                    SetTargetLegion(theTarget);
                    targetFlag = targetLegion.GetCenterFlag();
                    return;
                }
            }

            // Hate entries are tried in list order, so the earliest living attacker is preferred.
            if (targetFlag == null && hateList != null && hateList.Count > 0)
            {
                foreach (BrainCmdParameter param in hateList)
                {
                    if (null == param ||
                        null == param.TargetLegion ||
                        false == param.TargetLegion.IsAlive())
                    {
                        continue;
                    }
                    if(IsEnableToAttack(param.TargetLegion))
                    {
                        SetTargetLegion(param.TargetLegion);
                        targetFlag = TargetLegion.GetCenterFlag();
                        return;
                    }
                    else
                    {
                        continue;
                    }

                }
            }
            if (targetFlag != null)
            {
                return;
            }
        }

        /// <summary>
        /// Hook for subclasses to veto hate targets; here every legion is allowed.
        /// </summary>
        protected virtual bool IsEnableToAttack(Legion le)
        {
            return true;
        }

        /// <summary>
        /// Returns true with the current target's flag if the current target is already a building.
        /// Otherwise it clears the target and scans for targetable buildings, returning the flag of
        /// the last one found. It does not make that building the target legion. A legion that is
        /// itself a building never looks for one.
        /// </summary>
        public virtual bool RequireTargetBuilding(out ITargetFlag aTargetLegionFlag)
        {
            if (TargetLegion != null && TargetLegion.mKind == ETeamType.eBuilding)
            {
                aTargetLegionFlag = TargetLegion.GetCenterFlag();
                return true;
            }

            bool bResult = false;
            SetTargetLegion(null);
            aTargetLegionFlag = null;
            if (OurLegion.mKind == ETeamType.eBuilding)
            {
                return bResult;
            }

            if (TargetLegionlist != null && roleCommonObj != null)
            {
                Vector3 myPos = roleCommonObj.thisActor.GetPosition();
                foreach (Legion legion in TargetLegionlist)
                {
                    if (legion != null && legion.mKind == ETeamType.eBuilding && legion.CanBeTarget())
                    {
                        aTargetLegionFlag = legion.GetCenterFlag();
                        bResult = true;
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Like RequireTargetBuilding, but it returns the first targetable building Legion instead
        /// of a flag, and it never clears the current target.
        /// </summary>
        public virtual Legion RequireTragetBuildingLegion()
        {
            if (TargetLegion != null && TargetLegion.mKind == ETeamType.eBuilding)
            {
                return TargetLegion;
            }

            Legion result = null;
            if (OurLegion.mKind == ETeamType.eBuilding)
            {
                return result;
            }

            if (TargetLegionlist != null && roleCommonObj != null)
            {
                Vector3 myPos = roleCommonObj.thisActor.GetPosition();
                foreach (Legion legion in TargetLegionlist)
                {
                    if (legion != null && legion.mKind == ETeamType.eBuilding && legion.CanBeTarget())
                    {
                        result = legion;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Stores the new target even if it cannot be targeted, but only a targetable one updates
        /// roleCommonObj.targetFlag, records TargetBasePos as its position at this moment and is
        /// passed to each living sub-team. Null or an untargetable legion only clears targetFlag;
        /// the sub-teams keep whatever target they had.
        /// </summary>
        override public void SetTargetLegion(Legion newTargetLegion)
        {
            targetLegion = newTargetLegion;
            if (targetLegion != null && targetLegion.CanBeTarget())
            {
                roleCommonObj.targetFlag = targetLegion.GetCenterFlag();
                TargetBasePos = roleCommonObj.targetFlag.GetPosition();

                Team[] ourTeams = OurLegion.Teams;
                if (ourTeams != null)
                {
                    foreach (Team subTeam in ourTeams)
                    {
                        if (subTeam != null && subTeam.IsAlive())
                        {
                            subTeam.SetTargetLegion(targetLegion);
                        }
                    }
                }
            }
            else
            {
                roleCommonObj.targetFlag = null;
            }

        }


        /// <summary>
        /// After the base behaviour, moves the current targetable target to the front of
        /// attackList, inserting it if needed, so the next passive search weighs it first.
        /// </summary>
        public override void SetTargetToTop()
        {
            base.SetTargetToTop();
            if (TargetLegion == null || !TargetLegion.CanBeTarget())
            {
                return;
            }
            if (!attackList.Contains(TargetLegion))
            {
                attackList.AddFirst(TargetLegion);
            }
            else
            {
                attackList.Remove(TargetLegion);
                attackList.AddFirst(TargetLegion);
            }
        }

        /// <summary>
        /// Overrides the base version with nothing, so legions do nothing when this is called.
        /// </summary>
        public override void MoveAwayOthers()
        {
        }

        //看看子模块目标
        public void LookForward(Vector3 v3)
        {
            if (ourTeam != null)
            {
                Team[] ourTeams = OurLegion.Teams;
                foreach (Team subTeam in ourTeams)
                {
                    if (subTeam != null && subTeam.IsAlive())
                    {
                        subTeam.LookForward(v3);
                    }
                }
            }
        }

        /// <summary>
        /// Heals each team that is not at full HP by the whole cureX as a user-skill heal; the
        /// amount is not split between teams. Without a legion or team array nothing happens.
        /// </summary>
        public virtual void CureLegion(float cureX)
        {
            if (ourLegion == null)
            {
                return;
            }
            if (ourLegion.Teams == null)
            {
                return;
            }
            Soldier whoNeedCure = null;
            float fMaxCureX = cureX;
            float _val = 0;

            foreach (Team curTeam in ourLegion.Teams)
            {
                if (null == curTeam || curTeam.IsHPFull())
                {
                    continue;
                }
                curTeam.OnHeal(cureX, EAttackType.eUserSkill);
            }
        }

        /// <summary>
        /// Checks other living teams of ourTeamList for one in the way and returns on the first
        /// match. If targetPos lies inside a team's radius, the result is eIn and outPos is pushed
        /// away from that team's center, starting from the actor's position. If the actor already
        /// overlaps a team (distance at most the sum of both radii), the result is eThrough and
        /// outPos sits beside the team, perpendicular to the path. Example: team radius 4 and actor
        /// radius 2 give a limit of 6, so outPos lies 9 units out.
        /// </summary>
        public virtual ETargetAndTeam SearchIsTeamOnTheWay(out Vector3 outPos, Vector3 targetPos, Actor thisActor)
        {
            outPos = Vector3.zero;
            // A quaternion with y and w both near sin 45° and cos 45° is roughly a 90° turn about
            // the Y axis; it turns the path direction sideways.
            Quaternion q = new Quaternion(0, 0.707f, 0, 0.707f);
            foreach (Team tm in ourTeamList)
            {
                if (tm != null && tm.IsAlive() && tm != ourTeam)
                {
                    Vector3 tmPos = tm.GetCenterFlag().GetPosition();
                    float tmRadius = tm.GetCenterFlag().GetRadius();
                    float otherRadius = thisActor.GetRadius();
                    float thisTeam2CountLimit = tmRadius + otherRadius;

                    //Advance Search for inner collider
                    if (Vector3.Distance(tmPos, targetPos) <= tmRadius)
                    {
                        Vector3 dir = (thisActor.GetPosition() - tmPos);

                        outPos = dir.normalized * thisTeam2CountLimit * 1.5f + thisActor.GetPosition();
                        return ETargetAndTeam.eIn;
                    }

                    Vector3 myPosition = thisActor.GetPosition();
                    float distance = Vector3.Distance(tmPos, myPosition);
                    if (thisTeam2CountLimit >= distance)
                    {
                        Vector3 forward = (targetPos - thisActor.GetPosition()).normalized; //Model 的前方方向
                        forward = q * forward;

                        Vector3 toCenter = (tmPos - thisActor.GetPosition()).normalized;
                        float cosBetweenFandT = Vector3.Dot(forward, toCenter);

                        // A positive dot product means the sideways vector points toward the
                        // team's center, so it is flipped to point away from it.
                        if (cosBetweenFandT > 0)
                        {

                            forward = -forward;
                        }
                        outPos = forward * thisTeam2CountLimit * 1.5f + tmPos;
                        return ETargetAndTeam.eThrough;
                    }
                }

            }
            return ETargetAndTeam.eNone;
        }
        /// <summary>
        /// Takes the first hate-list entry whose team is alive, makes it the target team and points
        /// roleCommonObj.targetFlag at that team's center flag. It returns false if no entry
        /// qualifies.
        /// </summary>
        public virtual bool RequireHateTargetTeam(out Team aTargetTeam)
        {
            aTargetTeam = null;
            if (hateList.Count > 0)
            {
                foreach (BrainCmdParameter param in hateList)
                {
                    if (null == param ||
                        null == param.TargetParamTeam ||
                        false == param.TargetParamTeam.IsAlive())
                    {
                        continue;
                    }
                    aTargetTeam = param.TargetParamTeam;
                    SetTargetTeam(param.TargetParamTeam);
                    roleCommonObj.targetFlag = targetTeam.GetCenterFlag();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Records an attacker. Raid and defense legions ignore attacks. If we have no living
        /// target, the attacker becomes the target through ReSetTarget and the hate list is reset
        /// to that single entry. Otherwise invalid entries are pruned and the attacker is appended;
        /// the same attacker can appear more than once.
        /// </summary>
        override protected void SortHate(BrainCmdParameter param)
        {
            if (ourLegion.LegionFightState == EFightState.eRaid ||
                ourLegion.LegionFightState == EFightState.eDefense)
            {
                return;
            }

            if (param == null || param.TargetLegion == null)
            {
                return;
            }
            if (targetLegion == null || !targetLegion.IsAlive())
            {
                ReSetTarget(param.TargetLegion);
                hateList.Clear();
                hateList.Add(param);
                return;
            }
            for (int i = 0; i < hateList.Count; i++)
            {
                BrainCmdParameter beHateParam = hateList[i];
                if (null == beHateParam ||
                    null == beHateParam.TargetLegion ||
                    false == beHateParam.TargetLegion.CanBeTarget())
                {
                    hateList.RemoveAt(i);
                    // Stepping back after RemoveAt keeps the element that slid into slot i from
                    // being skipped.
                    i--;
                    continue;
                }
            }

            hateList.Add(param);
            return;
        }

        /// <summary>
        /// Returns -1 when there are no building teams, when our team is one of them, or when the
        /// legion is at full HP. Otherwise it returns the summed HP recovery of the cure-capable
        /// buildings (eCure or eAll) whose zone contains the legion, which is 0 when it is inside
        /// none. Example: inside two cure buildings recovering 5 and 3 gives 8.
        /// </summary>
        public virtual float IsAtHome()
        {
            float hpAdd = -1.0f;
            if (null == BuildingTeamList || 0 >= BuildingTeamList.Count || BuildingTeamList.Contains(ourTeam) || OurLegion.IsFullHp())
            {
                return -1;
            }
            hpAdd = 0;
            foreach (Team BuildingTeam in BuildingTeamList)
            {
                if (null == BuildingTeam || !BuildingTeam.IsInMyZone(OurLegion.GetPosition()))
                {
                    continue;
                }
                if (BuildingTeam.GetBuildingFunction() == EBuildingFunction.eAll ||
                    BuildingTeam.GetBuildingFunction() == EBuildingFunction.eCure)
                {
                    hpAdd += BuildingTeam.GetCenterFlag().GetProperty().GetBuildingHpRecover();
                }
            }
            return hpAdd;
        }

        /// <summary>
        /// Birth position with the current height, so the return target keeps the actor's present
        /// y. Without an actor it returns Vector3.up.
        /// </summary>
        public Vector3 BackToBrithPos()
        {
            if (null != roleCommonObj && null != roleCommonObj.thisActor)
            {
                Vector3 resultpos = roleCommonObj.thisActor.GetBirthPosition();
                resultpos.y = roleCommonObj.thisActor.GetPosition().y;
                return resultpos;
            }
            return Vector3.up;
        }

        /// <summary>
        /// Clears and then sets the new target, so targetFlag and the sub-teams are refreshed, then
        /// runs the ReSetTarget command, which starts the move-to-target chain.
        /// </summary>
        override public void ReSetTarget(Legion newTargetLegion)
        {
            Logger.LogMsg("Legion ReSetTarge!!");
            SetTargetLegion(null);
            SetTargetLegion(newTargetLegion);
            ExecCmd(CoBrain.CmdType.ReSetTarget, null, true);
        }

        protected override void BreakCurActionChain()
        {
            actionChainMgr.Reset();
        }

        public void EnableTeamCollisionDetection(bool b)
        {
            ourTeam.GetCenterFlag().EnableCollisionDetection(b);
        }

        /// <summary>
        /// Returns a point at the average offset of the living members of ourTeam from the target
        /// flag, added back to the target position, which is the members' centroid. Example:
        /// members at (2,0,0) and (4,0,0) around a target at the origin give (3,0,0). The cached
        /// result is replaced only on first use, or when the distance between the cache and the new
        /// average offset is more than roleCommonParam.radius. Without a team or member list it
        /// returns Vector3.zero.
        /// </summary>
        public Vector3 GetTargetPosFromRole()
        {
            if (null != ourTeam && null != ourTeam.GetMemberList())
            {
                Vector3 targetPos = roleCommonObj.targetFlag.GetPosition();
                Vector3 dirAvg = Vector3.zero;
                float count = 0;
                foreach (Actor memberActor in ourTeam.GetMemberList())
                {
                    if (null == memberActor || false == memberActor.IsAlive())
                    {
                        continue;
                    }
                    dirAvg += (memberActor.GetPosition() - targetPos);
                    ++count;
                }

                dirAvg = dirAvg * (1 / count);

                if (Vector3.up == lastTargetPosFromRole)
                {
                    lastTargetPosFromRole = dirAvg + targetPos;
                }
                else
                {
                    if (Vector3.Distance(lastTargetPosFromRole, dirAvg) > roleCommonParam.radius)
                    {
                        lastTargetPosFromRole = dirAvg + targetPos;
                    }
                }
                return lastTargetPosFromRole;
            }
            else
            {
                return Vector3.zero;
            }


        }

        /// <summary>
        /// Registers the gizmo callback, then returns true when a different target is within our
        /// max attack scope of where it is heading this frame. That point comes from its move speed
        /// times deltaTime times its vector to its own target. Example: a step of length 2 along x
        /// with our projected offset of 5 uses the full step end point.
        /// </summary>
        virtual public bool EnablePlayTogether(ITargetFlag _target)
        {
            if (null != roleCommonObj.roleMonoHandler)
            {
                roleCommonObj.roleMonoHandler.AttachOnDrawGizmos(OnDrawGizmos);
            }
            if (null != targetTeam && null != _target && null != _target.GetTargetFlag()
                && roleCommonObj.centerFlag != _target.GetTargetFlag())
            {
                Vector3 distStep = _target.GetProperty().moveSpeed * Time.deltaTime * (_target.GetTargetFlag().GetPosition() - _target.GetPosition());
                float distStepLen = distStep.magnitude;
                Vector3 distStepDir = distStep.normalized;
                Vector3 distance = roleCommonObj.thisActor.GetPosition() - _target.GetPosition();
                Vector3 realDist = Vector3.Dot(distance, distStepDir) * distStepDir;

                // Our offset is projected onto the target's path and clamped to this frame's step.
                // The check below uses the distance from our actor to that point.
                Vector3 nearestPos = realDist.magnitude > distStepLen ? distStep + _target.GetPosition() : realDist + _target.GetPosition();
                float maxAttackScope = roleCommonParam.property.max_attack_scope;
                if ((nearestPos - roleCommonObj.thisActor.GetPosition()).magnitude <= maxAttackScope)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Draws in the Unity editor only, through the callback attached in EnablePlayTogether.
        /// </summary>
        void OnDrawGizmos()
        {

            Gizmos.color = Color.blue;
            Gizmos.DrawLine(gizmos_1, gizmos_2);
        }

        /// <summary>
        /// 在路上遇到同一阵营的部队
        /// </summary>
        /// <param name="_target"></param>
        override public void PlayWithMe(ITargetFlag _target)
        {
            // Asks a living friendly flag met on the road to retarget onto our team.
            if (null != _target && _target.IsAlive())
            {
                _target.ReSetTarget(GetOurTeam());
            }
        }

        /// <summary>
        /// Hook for subclasses; legions never look for a team to assist here.
        /// </summary>
        public virtual bool SearchAssistTeam()
        {
            return false;
        }

        /// <summary>
        /// After the base refresh, issues Fight so a fresh chain is built from the current
        /// ActionState.
        /// </summary>
        override public void Fresh()
        {
            base.Fresh();
            ExecCmd(CoBrain.CmdType.Fight, null, true);
        }

        /// <summary>
        /// Writes the absolute defense position into rePos and returns true only when that position
        /// is set (non-zero) and more than 1 unit away, since sqrMagnitude &gt; 1 means distance
        /// &gt; 1. Example: 0.8 units away returns false and leaves rePos unchanged.
        /// </summary>
        public virtual bool BackToDefensePos(ref Vector3 rePos)
        {
            bool res = false;
            Vector3 curPos = roleCommonObj.thisActor.GetPosition();
            if ((roleCommonParam.absoluteDefensePos - curPos).sqrMagnitude > 1f
                && roleCommonParam.absoluteDefensePos != Vector3.zero)
            {
                res = true;
                rePos = roleCommonParam.absoluteDefensePos;
            }
            return res;
        }

        /// <summary>
        /// Keeps the target while it is within defense search distance plus abandonTargetDis.
        /// Example: radius 3 + search 10 + abandon 5 gives 18, so a target 20 away is dropped.
        /// Offense and defense flags then clear the target and restart Fight. Any case past the
        /// distance check returns true, including the asserting ones.
        /// </summary>
        override public bool AbandonHate(Vector3 targetPos)
        {
            float curDist = (targetPos - roleCommonObj.thisActor.GetPosition()).magnitude;
            float abandonHateDist = GetSearchDis(EFlagActionState.eDefense) + roleCommonParam.property.abandonTargetDis;
            if (curDist <= abandonHateDist)
            {
                return false;
            }
            switch (((Flag)roleCommonObj.thisActor).ActionState)
            {
                case EFlagActionState.eOffense:
                case BattleTeam.Imple.EFlagActionState.eDefense:
                    SetTargetLegion(null);
                    ExecCmd(CoBrain.CmdType.Fight, null, true);
                    break;
                case EFlagActionState.eRaid:
                    Logger.Assert(false, "Tower has moved?");
                    break;
                default:
                    Logger.Assert(false, "eNone AbandonHate");
                    break;
            }
            return true;
        }
        /// <summary>
        /// Builds the chain for the current ActionState; needLoop is always true on return,
        /// whatever UpdateActionState reported.
        /// </summary>
        public virtual void Start(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = null;
            needLoop = UpdateActionState(out actionList);
            needLoop = true;
        }

        public virtual void LegionFlagStartAttack()
        {
            if (TargetLegion == null || TargetLegion.CanBeTarget())
                return;
        }

        public virtual void ClearCurAttackList()
        {
            attackList.Clear();
        }

        /// <summary>
        /// Puts a legion at the front (setToTop) or the back of attackList, moving it if it is
        /// already queued so it never appears twice. Null is ignored.
        /// </summary>
        override public void NewTarget(Legion aTargetLegion, bool setToTop)
        {
            if (aTargetLegion == null) { return; }
            if (setToTop)
            {
                if (!attackList.Contains(aTargetLegion))
                {
                    attackList.AddFirst(aTargetLegion);
                }
                else if (attackList.First.Value != aTargetLegion)
                {
                    attackList.Remove(aTargetLegion);
                    attackList.AddFirst(aTargetLegion);
                }
            }
            else
            {
                if (!attackList.Contains(aTargetLegion))
                {
                    attackList.AddLast(aTargetLegion);
                }
                else if (attackList.Last.Value != aTargetLegion)
                {
                    attackList.Remove(aTargetLegion);
                    attackList.AddLast(aTargetLegion);
                }
            }
        }

        /// <summary>
        /// Re-runs the passive search while moving and switches targets only when the result
        /// differs from the current one, returning true only on a switch.
        /// </summary>
        public virtual bool SearchTargetOnMove()
        {
            if (roleCommonObj == null || roleCommonObj.thisActor == null || !roleCommonObj.thisActor.IsAlive()) { return false; }
            ITargetFlag searchTargetObj = null;
            EFlagActionState actionState = ((Flag)roleCommonObj.thisActor).ActionState;
            float searchDis = GetSearchDis(actionState);

            Legion bestLegion = SearchTargetPassive(searchDis);
            if (bestLegion != null && bestLegion != TargetLegion)
            {
                SetTargetLegion(bestLegion);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Search radius per state: own radius plus search_scope in defense, 999 in offense and
        /// raid. Any other state asserts and returns -1, and with -1 GetNearstLegionList skips
        /// every legion.
        /// </summary>
        public virtual float GetSearchDis(EFlagActionState curState)
        {
            float searchDis = -1.0f;
            switch (curState)
            {
                case BattleTeam.Imple.EFlagActionState.eDefense:
                    searchDis = roleCommonObj.thisActor.GetRadius() + roleCommonParam.property.search_scope;
                    break;
                case EFlagActionState.eOffense:
                    searchDis = 999f;
                    break;
                case EFlagActionState.eRaid:
                    searchDis = 999f;
                    break;
                default:
                    Logger.Assert(false, "eNone EFlagActionState");
                    break;
            }
            return searchDis;
        }

        /// <summary>
        /// Clears the target, then searches by state: passive in defense, nearest in offense,
        /// building-first in raid. A found targetable legion is set again so its flag reaches the
        /// sub-teams. In raid the out flag comes from RequireTargetBuilding.
        /// </summary>
        public virtual void SearchTarget(out ITargetFlag aTargetFlag)
        {
            aTargetFlag = null;
            SetTargetLegion(null);
            bool res = false;
            if (null != roleCommonObj && roleCommonObj.thisActor.IsAlive())
            {
                EFlagActionState actionState = ((Flag)roleCommonObj.thisActor).ActionState;
                switch (actionState)
                {
                    case EFlagActionState.eDefense:
                        TargetLegion = SearchTargetPassive(GetSearchDis(EFlagActionState.eDefense));
                        break;
                    case EFlagActionState.eOffense:
                        TargetLegion = SearchTargetActive(GetSearchDis(EFlagActionState.eOffense));
                        break;
                    case EFlagActionState.eRaid:
                        if (false == RequireTargetBuilding(out aTargetFlag))
                        {
                        }
                        break;
                    default:
                        Logger.Assert(false, "eNone EFlagActionState");
                        break;
                }
                if (null != TargetLegion && TargetLegion.CanBeTarget())
                {
                    aTargetFlag = TargetLegion.GetCenterFlag();
                    SetTargetLegion(TargetLegion);
                }
            }
            return;
        }

        /// <summary>
        /// Always clears the target and returns a null flag.
        /// </summary>
        public virtual void SearchTargetByBuilding(out ITargetFlag aTargetFlag)
        {
            aTargetFlag = null;
            SetTargetLegion(null);
            return;
        }

        /// <summary>
        /// Returns true whenever the actor is alive, even if an unknown state asserts and leaves
        /// actionList null. It returns false with a null list when the brain has no actor or the
        /// actor is dead.
        /// </summary>
        public bool UpdateActionState(out List<ActionBase> actionList)
        {
            actionList = null;
            if (null != roleCommonObj && roleCommonObj.thisActor.IsAlive())
            {
                EFlagActionState actionState = ((Flag)roleCommonObj.thisActor).ActionState;
                switch (actionState)
                {
                    case EFlagActionState.eDefense:
                        actionList = Defense();
                        break;
                    case EFlagActionState.eOffense:
                        actionList = Offense();
                        break;
                    case EFlagActionState.eRaid:
                        actionList = Raid();
                        break;
                    default:
                        Logger.Assert(false, "eNone EFlagActionState");
                        break;
                }
                return true;
            }
            return false;
        }

        public List<ActionBase> Defense()
        {
            // Entering defense forgets every queued attacker before the chain is built.
            ClearCurAttackList();
            return GetDefenseActionChain();
        }
        public List<ActionBase> Offense()
        {
            return GetOffenseActionChain();
        }
        public List<ActionBase> Raid()
        {
            return GetRaidActionChain();
        }

        /// <summary>
        /// Active mode takes the nearest legion in range; passive mode also weighs the head of
        /// attackList. It returns true only when a target was set.
        /// </summary>
        bool SearchTargetLegion(bool active, float searchDis)
        {
            bool res = false;
            Legion bestLegion = null;
            if (active)
            {
                bestLegion = SearchTargetActive(searchDis);
            }
            else
            {
                bestLegion = SearchTargetPassive(searchDis);
            }

            if (null != bestLegion)
            {
                SetTargetLegion(bestLegion);
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Uses the first building team of our group and picks the enemy nearest to that building
        /// within its max attack scope plus radius. It returns false if any link in that chain is
        /// missing or nothing is in range.
        /// </summary>
        bool SearchTargetByBuilding()
        {
            Legion nearstLegion = null;
            if (OurLegion == null || OurLegion.OurGroup == null || !OurLegion.OurGroup.HasBuilding)
            {
                return false;
            }
            BattleTeam.Imple.Team building = OurLegion.OurGroup.BuildingTeamList[0];
            if (building == null)
            {
                return false;
            }
            Legion legion = building.OurLegion;
            if (legion == null)
            {
                return false;
            }

            nearstLegion = GetNearstLegionList(legion.GetPosition(), legion.GetCenterFlag().GetProperty().max_attack_scope + legion.GetCenterFlag().GetRadius());
            if (nearstLegion != null)
            {
                SetTargetLegion(nearstLegion);
                return true;
            }

            return false;
        }

        Legion SearchTargetActive(float searchDis)
        {
            return GetNearstTarget(searchDis);
        }

        /// <summary>
        /// Weighs the first live entry of attackList against the nearest legion in range, with an
        /// 8-unit bias toward the queued one. Example: queued at 20 and nearest at 14 gives 12
        /// &lt;= 14, so the queued legion wins; nearest at 10 instead wins. With an empty queue,
        /// 991 is compared, so the nearest in range is returned, or null when none is in range.
        /// </summary>
        Legion SearchTargetPassive(float searchDis)
        {
            Legion bestLegion = null;
            Legion nearestLegionInQueue = null;
            float distToLegionInQueue = 999f;
            float distToWaterLegion = 999f;
            float enableRadius = 8f;
            Vector3 realSelfPos = roleCommonObj.thisActor.GetPosition();
            // Drops dead or untargetable entries from the front until a usable one is found;
            // entries further back stay untouched.
            while (0 < attackList.Count)
            {
                nearestLegionInQueue = attackList.First.Value;
                if (null != nearestLegionInQueue && nearestLegionInQueue.CanBeTarget())
                {
                    distToLegionInQueue = Vector3.Distance(nearestLegionInQueue.GetPosition(), realSelfPos);
                    break;
                }
                else
                {
                    attackList.RemoveFirst();
                }
            }
            bestLegion = GetNearstTarget(searchDis);
            if (null != bestLegion && bestLegion.CanBeTarget())
            {
                distToWaterLegion = Vector3.Distance(bestLegion.GetPosition(), realSelfPos);
            }
            if ((distToLegionInQueue - enableRadius) <= distToWaterLegion)
            {
                return nearestLegionInQueue;
            }
            else
            {
                return bestLegion;
            }
        }

        public Legion GetNearstTarget(float searchDis)
        {
            return GetNearstLegionList(roleCommonObj.thisActor.GetPosition(), searchDis);
        }

        /// <summary>
        /// Returns the targetable legion nearest to centerPos within searchDis, or null. In raid
        /// state a targetable building is returned first. The SortedList is keyed by distance, so
        /// index 0 is the nearest.
        /// </summary>
        Legion GetNearstLegionList(Vector3 centerPos, float searchDis)
        {
            Legion bestLegion = null;
            float radius_threshold = 15f;
            if (null != TargetLegionlist && 0 < TargetLegionlist.Count)
            {

                if (OurLegion.LegionFightState == EFightState.eRaid)
                {
                    bestLegion = RequireTragetBuildingLegion();
                    if (bestLegion != null)
                    {
                        return bestLegion;
                    }
                }
                int count = -1;
                SortedList sortedList = new SortedList();
                Legion enermyLegion = null;
                for (int i = 0, imax = targetLegionList.Count; i < imax; ++i)
                {
                    enermyLegion = targetLegionList[i];
                    if (null == enermyLegion || false == enermyLegion.CanBeTarget())
                    {
                        continue;
                    }
                    float dis = (enermyLegion.GetPosition() - centerPos).magnitude;
                    if (dis > searchDis)
                    {
                        continue;
                    }
                    // Big legions are ranked as if at the edge of the range, so any smaller legion
                    // inside it wins. Example: small at 12 and big at 5 with searchDis 20 give
                    // keys 12 and 20, so the small one wins.
                    if (enermyLegion.IsBigLegion())
                    {
                        dis = searchDis;
                    }

                    // Equal distances keep the first legion found.
                    if (false == sortedList.ContainsKey(dis))
                    {
                        sortedList.Add(dis, enermyLegion);
                    }
                }
                if (0 >= sortedList.Count)
                {
                    return null;
                }
                bestLegion = (Legion)sortedList.GetByIndex(0);
            }

            return bestLegion;
        }
    }
}

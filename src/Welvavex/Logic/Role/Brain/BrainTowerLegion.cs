/*
 * Legion-level brain for a tower. It maps commands to one looping search, attack and legion-down
 * chain, and it picks the nearest living non-building enemy legion as its target. It never targets
 * by color or targets buildings. When attacked, it keeps a hate list and asks each living
 * non-building friendly legion for help. InitProperty derives stats from the building tables and
 * scales starting health by the side's tower status.
 */
namespace Welvavex.Logic.Role.Brain
{
    using Welvavex.Logic.BattleTeam;
    using Welvavex.Logic.BattleTeam.Imple;
    using Welvavex.Logic.Formation;
    using Welvavex.Logic.Role.Brain.State.Action;
    using Welvavex.Logic.Role.CoDef;
    using Welvavex.Logic.UData;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class BrainTowerLegion : BrainLegionBase
    {
        /// <summary>
        /// Attack and defense commands both start the defense chain. Recognised no-op commands are
        /// swallowed, and unmatched ones go to BrainLegionBase.
        /// </summary>
        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;
            bool execActionList = true;
            switch (cmd)
            {
                // A legion tower has no separate trace chain, so fight commands reuse the defense
                // loop.
                case "BackToAttack":
                case "Fight":
                    this.BuildActionChainDefense(out actionList, out needLoop);
                    break;

                case "BackToDefense":
                case "Defense":
                    this.BuildActionChainDefense(out actionList, out needLoop);
                    break;

                case "FixedPos":
                case "NewTarget":
                case "Move":
                case "FixedPosSelf":
                case "FightTogether":
                case "DefenseImmediately":
                case "ReinForce":
                    break;

                // Victory, idle-only and death all stop the current chain without starting a new
                // one.
                case "Victory":
                case "OnlyIdle":
                case "Dead":
                    base.actionChainMgr.Reset();
                    break;

                // Updates the hate list and may call friendly legions to help, without changing
                // the running chain.
                case "OnAttack":
                    this.BuildingOnAttack(param);
                    break;

                default:
                    execActionList = false;
                    break;
            }
            if (execActionList)
            {
                if (actionList != null)
                {
                    base.actionChainMgr.StartActionChain(actionList, needLoop);
                }
            }
            else
            {
                base.ExecCmd_Real(cmd, param);
            }
        }

        /// <summary>
        /// Marks this brain as legion level, matching the factory case that creates it.
        /// </summary>
        public override EFlagType IsFlag()
        {
            return EFlagType.eLegion;
        }

        /// <summary>
        /// Builds a jump-labelled loop of target search, flag attack and a check that the target
        /// legion is down. needLoop is true, so the manager is asked to repeat it.
        /// </summary>
        protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 7));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 1));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown, 3));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        /// <summary>
        /// Picks the nearest living enemy legion that is not a building and sets it as the target.
        /// The out flag is its center flag. When nothing qualifies, both the target legion and
        /// targetFlag stay null.
        /// </summary>
        public override void RequireTargetLegion(out ITargetFlag targetFlag)
        {
            base.SetTargetLegion(null);
            targetFlag = null;
            // Acts as the starting best distance, so any legion 9999 or more units away is never
            // picked.
            float tempDis = 9999f;
            Vector3 pos = base.roleCommonObj.thisActor.GetPosition();
            base.SetTargetLegion(null);
            Welvavex.Logic.BattleTeam.Legion tempLe = null;
            foreach (Welvavex.Logic.BattleTeam.Legion le in base.targetLegionList)
            {
                if ((le != null) && le.IsAlive())
                {
                    // Building legions are skipped; a tower only shoots at mobile legions.
                    if (le.mKind != ETeamType.eBuilding)
                    {
                        Vector3 targetPos = le.GetPosition();
                        float dis = Vector3.Distance(pos, targetPos);
                        if (dis < tempDis)
                        {
                            tempDis = dis;
                            tempLe = le;
                        }
                    }
                }
            }
            // The chosen legion also needs roleCommonParam, a property and a center flag, or no
            // target is set.
            if ((((tempLe != null) && (base.roleCommonParam != null)) && ((base.roleCommonParam.property != null) && (tempLe.GetCenterFlag() != null))) && tempLe.IsAlive())
            {
                // Uses the same 9999 limit as the search, so a legion found by the loop always
                // passes this distance test.
                float searchTargetDis = 9999f;
                if (tempDis <= searchTargetDis)
                {
                    base.SetTargetLegion(tempLe);
                    targetFlag = tempLe.GetCenterFlag();
                }
            }
        }

        /// <summary>
        /// Tests range with squared distances to avoid a square root. The limit is own radius plus
        /// max attack scope plus the target flag's radius. For example, 1 + 4 + 0.5 = 5.5 gives a
        /// limit of 30.25, so a legion 5 units away (25) is in range.
        /// </summary>
        protected override bool IsEnableToAttack(Welvavex.Logic.BattleTeam.Legion le)
        {
            float tempDisLimit = (base.roleCommonParam.radius + base.roleCommonParam.property.max_attack_scope) + le.GetCenterFlag().GetRadius();
            float tempDis = (le.GetPosition() - base.roleCommonObj.thisActor.GetPosition()).sqrMagnitude;
            return (tempDis <= (tempDisLimit * tempDisLimit));
        }

        /// <summary>
        /// The legion tower never selects targets by color. It clears the target legion and reports
        /// failure.
        /// </summary>
        protected override bool RequireTargetLegionByColor(out ITargetFlag aTargetFlag)
        {
            aTargetFlag = null;
            base.SetTargetLegion(null);
            return false;
        }

        /// <summary>
        /// Building targets are never chosen. Both targetLegion and the set target are cleared
        /// before returning false.
        /// </summary>
        public override bool RequireTargetBuilding(out ITargetFlag targetLegionFlag)
        {
            targetLegionFlag = null;
            base.targetLegion = null;
            base.SetTargetLegion(null);
            return false;
        }

        /// <summary>
        /// First tries the nearest living non-building enemy legion, kept only if it is closer than
        /// the defense search distance. Failing that, it takes the first hate-list attacker in
        /// attack range. When neither applies, targetFlag and the target legion stay null.
        /// </summary>
        public override void RequireDefenseTargetLegion(out ITargetFlag targetFlag)
        {
            float itfdis = 9999f;
            Vector3 pos = base.roleCommonObj.thisActor.GetPosition();
            float _radius = base.roleCommonParam.radius;
            Welvavex.Logic.BattleTeam.Legion tempLe = null;
            float dis = 0f;
            base.SetTargetLegion(null);
            targetFlag = null;
            foreach (Welvavex.Logic.BattleTeam.Legion le in base.targetLegionList)
            {
                if ((le != null) && le.IsAlive())
                {
                    if (le.mKind != ETeamType.eBuilding)
                    {
                        Vector3 targetPos = le.GetPosition();
                        float searchTargetRr = le.GetCenterFlag().GetRadius();
                        float tmpdis = Vector3.Distance(pos, targetPos);
                        if (tmpdis < itfdis)
                        {
                            itfdis = tmpdis;
                            tempLe = le;
                        }
                    }
                }
            }
            if ((tempLe != null) && tempLe.IsAlive())
            {
                // The defense search distance comes from the base brain; the comparison is strict,
                // so a legion exactly at that distance is rejected.
                float flagItfDis = base.GetSearchDis(EFlagActionState.eDefense);
                if (itfdis < flagItfDis)
                {
                    base.SetTargetLegion(tempLe);
                    targetFlag = base.targetLegion.GetCenterFlag();
                    return;
                }
            }
            // The hate list is a fallback used only when the nearest legion is out of defense
            // range or none was found.
            if (((targetFlag == null) && (base.hateList != null)) && (base.hateList.Count > 0))
            {
                foreach (BrainCmdParameter p in base.hateList)
                {
                    if (((p != null) && (p.TargetLegion != null)) && (p.TargetLegion.IsAlive() && this.IsEnableToAttack(p.TargetLegion)))
                    {
                        // Repeats the range test after IsEnableToAttack but measures from
                        // OurLegion's position instead of this actor's, so both positions must be
                        // within range.
                        itfdis = (base.roleCommonParam.radius + base.roleCommonParam.property.max_attack_scope) + p.TargetLegion.GetCenterFlag().GetRadius();
                        itfdis *= itfdis;
                        dis = (p.TargetLegion.GetPosition() - base.OurLegion.GetPosition()).sqrMagnitude;
                        if (dis <= itfdis)
                        {
                            base.SetTargetLegion(p.TargetLegion);
                            targetFlag = base.TargetLegion.GetCenterFlag();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds an attacker to hateList and asks friendly legions to help, unless an earlier entry
        /// is still alive and targeting our team. A null targetActor or a null hateList skips all
        /// of this.
        /// </summary>
        protected virtual void BuildingOnAttack(BrainCmdParameter param)
        {
            if ((param.targetActor != null) && (base.hateList != null))
            {
                int index = base.hateList.IndexOf(param.TargetParamTeam);
                if (index == -1)
                {
                    if (0 >= base.hateList.Count)
                    {
                        base.hateList.Add(param);
                        this.HelpBuilding(base.hateList[0]);
                    }
                    else
                    {
                        bool bchange = true;
                        int idx = 0;
                        // The index stays 0 while stale entries are removed from the front. The
                        // loop ends at the first entry whose team is alive and targeting us, which
                        // also blocks the new attacker. If every entry is removed, the new
                        // attacker becomes hateList[0].
                        while (idx < base.hateList.Count)
                        {
                            BrainCmdParameter p = base.hateList[idx];
                            if ((((p != null) && (p.TargetParamTeam != null)) && p.TargetParamTeam.IsAlive()) && (p.TargetParamTeam.GetCenterFlag().GetTargetTeam() == this.GetOurTeam()))
                            {
                                bchange = false;
                                break;
                            }
                            base.hateList.RemoveAt(idx);
                        }
                        if (bchange)
                        {
                            base.hateList.Add(param);
                            this.HelpBuilding(base.hateList[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the attacker's TargetLegion to each friendly legion's HelpBuilding. The count is
        /// read once before the loop, so the list must not change size during the calls.
        /// </summary>
        protected virtual void HelpBuilding(BrainCmdParameter param)
        {
            if (base.OurLegionList != null)
            {
                int e = 0;
                int count = base.OurLegionList.Count;
                while (e < count)
                {
                    Welvavex.Logic.BattleTeam.Legion le = base.OurLegionList[e];
                    // Null, dead and building legions are skipped, since they cannot come to help.
                    if (((le != null) && le.IsAlive()) && (le.mKind != ETeamType.eBuilding))
                    {
                        le.HelpBuilding(param.TargetLegion);
                    }
                    e++;
                }
            }
        }

        /// <summary>
        /// Fills the tower stats from the static row and the level result for roleType and level.
        /// It creates a Property when none exists, and it does nothing without roleCommonParam.
        /// </summary>
        protected override void InitProperty(CalPropertyParam cParam)
        {
            if (base.roleCommonParam != null)
            {
                Welvavex.Base.Db.building_info.building_info_data towerInfo = Formula_cs.GetBuildingInfo(cParam.roleType);
                Welvavex.Base.Db.building_info.building_info_data towerResultData = Formula_cs.GetBuildingPropertyResult(cParam.roleType, cParam.level);
                if (base.roleCommonParam.property == null)
                {
                    base.roleCommonParam.property = new Property();
                }
                float factorHp = 1f;
                float factorDamage = 1f;
                float factorDefense = 1f;
                // This value is computed and, like the team-level brain, applied to the starting
                // health below.
                GroupBattleStatus ourTeamBattleStatus = IFormationFactory.GetFormationInstance().GetCardBattleStatus(0, base.roleCommonParam.playerSide);
                if (ourTeamBattleStatus != null)
                {
                    // A status hp of 50 gives factorHp 0.5. With table health times factorHealth
                    // at 1000, the tower starts at 500 health. No int cast is applied, so any
                    // fraction is kept.
                    factorHp = ((float) ourTeamBattleStatus.towerStatus.hp) * 0.01f;
                }
                // Only the current health is scaled; maxHp stays the table health, so the tower can
                // start damaged.
                base.roleCommonParam.property.mHealth = towerResultData.health * Property.factorHealth * factorHp;
                base.roleCommonParam.property.maxHp = towerResultData.health * Property.factorHealth;
                base.roleCommonParam.property.attack = towerResultData.attack * Property.factorAttack;
                base.roleCommonParam.property.damage_radius = towerInfo.damage_radius * Property.factorDamageRadius;
                base.roleCommonParam.property.defense = towerResultData.defense * Property.factorDefense;
                base.roleCommonParam.property.attackSpeed = towerInfo.attack_speed * Property.factorAttackSpeed;
                base.roleCommonParam.property.min_attack_scope = towerInfo.min_attack_scope * Property.factorAttackScope;
                base.roleCommonParam.property.max_attack_scope = towerInfo.max_attack_scope * Property.factorAttackScope;
                // A tower never moves, so the current and the default move speed are both zero.
                base.roleCommonParam.property.moveSpeed = 0f;
                base.roleCommonParam.property.defaultMoveSpeed = base.roleCommonParam.property.moveSpeed;
                base.roleCommonParam.property.space = towerInfo.space * Property.factorSpace;
                base.roleCommonParam.property.search_scope = towerInfo.search_scope;
                base.roleCommonParam.property.hit_rate = towerInfo.hit_rate;
                base.roleCommonParam.property.magic = towerInfo.magic;
                base.roleCommonParam.property.dodge = towerInfo.dodge;
                base.roleCommonParam.property.crit = towerInfo.crit;
                // Base damage is built from the attack set above, so it must come after the attack
                // assignment.
                base.roleCommonParam.property.CommonDamage_Base = new ActorAttack(EAttackBaseType.eTower, base.roleCommonParam.property.attack);
            }
        }
    }
}

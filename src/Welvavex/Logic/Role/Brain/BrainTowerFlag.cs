/*
 * Team-level brain for a tower building. It turns commands into looping search-and-attack chains
 * over actionChainMgr. When it is attacked, it keeps a hate list of attacker teams and calls every
 * team in ourTeamList to help. InitProperty computes its stats from the building tables and scales
 * its starting health by the side's tower battle status.
 */
namespace Welvavex.Logic.Role.Brain
{
    using Welvavex.Logic.BattleTeam.Imple;
    using Welvavex.Logic.Formation;
    using Welvavex.Logic.Role.Brain.State.Action;
    using Welvavex.Logic.Role.CoDef;
    using Welvavex.Logic.UData;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class BrainTowerFlag : BrainFlagBase
    {
        /// <summary>
        /// Defaults to eAll until a caller sets it through BuildingFunciton.
        /// </summary>
        private EBuildingFunction buildingFunciton = EBuildingFunction.eAll;

        public EBuildingFunction BuildingFunciton
        {
            get
            {
                return this.buildingFunciton;
            }
            set
            {
                this.buildingFunciton = value;
            }
        }

        /// <summary>
        /// Recognised commands either start a chain, reset the chain or do nothing. Only commands
        /// matched by no case are passed to BrainFlagBase.ExecCmd_Real.
        /// </summary>
        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;
            bool execActionList = true;
            switch (cmd)
            {
                // Attack and defense commands build chains with the same steps, so the tower
                // behaves alike in both modes.
                case "BackToAttack":
                case "Fight":
                    this.BuildActionChainTrace(out actionList, out needLoop);
                    break;

                case "BackToDefense":
                case "Defense":
                    this.BuildActionChainDefense(out actionList, out needLoop);
                    break;

                // These commands are swallowed: no chain is started and the base handler is not
                // reached.
                case "FixedPos":
                case "NewTarget":
                case "Move":
                case "FixedPosSelf":
                case "FightTogether":
                case "DefenseImmediately":
                case "ReinForce":
                    break;

                // Victory and death both stop the current chain without starting another.
                case "Victory":
                case "Dead":
                    base.actionChainMgr.Reset();
                    break;

                // Handled directly. No chain is built, so actionList stays null and the running
                // chain continues.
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
        /// Loops a jump-labelled cycle of target search, flag attack and a target-team-down check.
        /// Looping is requested through needLoop.
        /// </summary>
        protected virtual void BuildActionChainTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        protected override void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        /// <summary>
        /// Returns an empty, non-looping chain.
        /// </summary>
        protected virtual void BuildActionChainVictory(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            needLoop = false;
        }

        /// <summary>
        /// Records an attacker in hateList and asks the team's units to help, but only when no
        /// attacker still worth fighting is already listed. A null targetActor or a null hateList
        /// makes the call do nothing.
        /// </summary>
        protected virtual void BuildingOnAttack(BrainCmdParameter param)
        {
            Welvavex.Base.Util.Logger.LogMsg("TowerFlag HelpBuilding!");
            if ((param.targetActor != null) && (base.hateList != null))
            {
                int index = base.hateList.IndexOf(param.TargetParamTeam);
                // Only attackers not already found in hateList go on to the checks below.
                if (index == -1)
                {
                    // With an empty hate list, the attacker is added and help is requested for it
                    // at once.
                    if (0 >= base.hateList.Count)
                    {
                        base.hateList.Add(param);
                        this.HelpBuilding(base.hateList[0]);
                    }
                    else
                    {
                        bool bchange = true;
                        int idx = 0;
                        // idx never advances. Each stale entry is removed at index 0, and the next
                        // entry shifts into that slot. The loop stops at the first entry whose
                        // team is alive and is targeting our team. For example, [dead A, B
                        // attacking us] drops A and keeps B, so the new attacker is ignored. [dead
                        // A] drops A, and the empty list then takes the new attacker.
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
                        // bchange stays true only when every old entry was removed, so the new
                        // attacker becomes hateList[0], and that entry is the one passed to
                        // HelpBuilding.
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
        /// Calls HelpBuilding on every team in ourTeamList with the attacker's team, whatever state
        /// each team is in.
        /// </summary>
        protected virtual void HelpBuilding(BrainCmdParameter param)
        {
            if (base.ourTeamList != null)
            {
                for (int i = 0; i < base.ourTeamList.Count; i++)
                {
                    Welvavex.Logic.BattleTeam.Imple.Team team = base.ourTeamList[i];
                    team.HelpBuilding(param.TargetParamTeam);
                }
            }
        }

        /// <summary>
        /// Sets the fixed tower radius. When a navigation agent exists, its radius is set to match,
        /// so avoidance uses the same size.
        /// </summary>
        public override void initTower()
        {
            base.roleCommonObj.thisActor.SetRadius(5.5f);
            if (null != base.roleCommonObj.navAgent)
            {
                base.roleCommonObj.navAgent.radius = base.roleCommonObj.thisActor.GetRadius();
            }
        }

        /// <summary>
        /// Builds tower stats from the static building row and the level result. The starting
        /// health is reduced by the side's tower status. Without roleCommonParam, nothing is set.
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
                base.roleCommonParam.property.isHero = false;
                float factorHp = 1f;
                float factorDamage = 1f;
                float factorDefense = 1f;
                // Reads the battle status for this tower's player side; the side comes from
                // roleCommonParam.playerSide.
                GroupBattleStatus ourTeamBattleStatus = IFormationFactory.GetFormationInstance().GetCardBattleStatus(0, base.roleCommonParam.playerSide);
                if (ourTeamBattleStatus != null)
                {
                    // The status hp is read as a percentage. For example, hp 60 gives factorHp
                    // 0.6. With no status, factorHp stays 1 and the tower starts at full health.
                    factorHp = ((float) ourTeamBattleStatus.towerStatus.hp) * 0.01f;
                }
                // Only the current health is scaled, and the int cast drops the fraction. If table
                // health times factorHealth is 1000 and factorHp is 0.6, mHealth becomes 600 while
                // maxHp stays 1000.
                base.roleCommonParam.property.mHealth = (int) ((towerResultData.health * Property.factorHealth) * factorHp);
                base.roleCommonParam.property.maxHp = towerResultData.health * Property.factorHealth;
                // factorDamage and factorDefense are never changed from 1, so attack and defense
                // equal their table values times the global factors.
                base.roleCommonParam.property.attack = (towerResultData.attack * Property.factorAttack) * factorDamage;
                base.roleCommonParam.property.damage_radius = towerInfo.damage_radius * Property.factorDamageRadius;
                base.roleCommonParam.property.defense = (towerResultData.defense * Property.factorDefense) * factorDefense;
                base.roleCommonParam.property.attackSpeed = towerInfo.attack_speed * Property.factorAttackSpeed;
                base.roleCommonParam.property.min_attack_scope = towerInfo.min_attack_scope * Property.factorAttackScope;
                base.roleCommonParam.property.max_attack_scope = towerInfo.max_attack_scope * Property.factorAttackScope;
                base.roleCommonParam.property.moveSpeed = 0f;
                base.roleCommonParam.property.defaultMoveSpeed = base.roleCommonParam.property.moveSpeed;
                base.roleCommonParam.property.space = towerInfo.space * Property.factorSpace;
                base.roleCommonParam.property.search_scope = towerInfo.search_scope;
                base.roleCommonParam.property.hit_rate = towerInfo.hit_rate;
                base.roleCommonParam.property.magic = towerInfo.magic;
                base.roleCommonParam.property.dodge = towerInfo.dodge;
                base.roleCommonParam.property.crit = towerInfo.crit;
                // Unlike the other two tower brains, this one also sets health recovery and
                // health_up from the static row.
                base.roleCommonParam.property.HpRecover = towerInfo.hp_recover;
                base.roleCommonParam.property.Health_up = towerInfo.health_up;
                base.roleCommonParam.property.CommonDamage_Base = new ActorAttack(EAttackBaseType.eTower, base.roleCommonParam.property.attack);
            }
        }
    }
}

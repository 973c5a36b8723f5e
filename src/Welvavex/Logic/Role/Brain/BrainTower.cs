/*
 * Soldier-level brain for a tower, a building that never moves. ExecCmd_Real turns incoming
 * commands into looping action chains that search for a target and attack it, and it hands unknown
 * commands to BrainBase. Targets come from the actor's center flag. RequireTargetTeam and
 * RequireTarget read the flag's chosen team, and SortHate reports attacks up to the flag instead
 * of ranking them here. InitProperty either builds stats from the center flag's property or
 * computes them from the building tables.
 */
namespace Welvavex.Logic.Role.Brain
{
    using Welvavex.Logic.BattleTeam;
    using Welvavex.Logic.BattleTeam.Imple;
    using Welvavex.Logic.Formation;
    using Welvavex.Logic.Role.Brain.State.Action;
    using Welvavex.Logic.Role.CoDef;
    using Welvavex.Logic.UData;
    using System.Collections.Generic;
    using UnityEngine;

    public class BrainTower : BrainBase
    {
        /// <summary>
        /// Defaults to eAll until a caller sets it through TowerFunciton.
        /// </summary>
        private EBuildingFunction towerFunciton = EBuildingFunction.eAll;

        public EBuildingFunction TowerFunciton
        {
            get
            {
                return this.towerFunciton;
            }
            set
            {
                this.towerFunciton = value;
            }
        }

        /// <summary>
        /// Reports this brain as soldier level, the same level the factory uses to create it.
        /// </summary>
        public override EFlagType IsFlag()
        {
            return EFlagType.eSoldier;
        }

        /// <summary>
        /// Commands that set an action list start it on actionChainMgr. Commands that are
        /// recognised but set no list leave the running chain alone. Only commands outside every
        /// case reach BrainBase.ExecCmd_Real.
        /// </summary>
        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;
            bool execActionList = true;
            switch (cmd)
            {
                case "Defense":
                    break;

                // All three commands start the same looping search-and-attack chain.
                case "FollowFlagOnlyPos":
                case "DefenseAttack":
                case "Attack":
                    this.BuildActionChainTowerTrace(out actionList, out needLoop);
                    break;

                // Listing these commands makes the tower ignore them, because execActionList stays
                // true and actionList stays null, so the base handler never sees them.
                case "AttackImme":
                case "FollowFlag":
                case "Enter":
                case "Unite":
                case "Idle":
                case "BackToAttack":
                case "FightTogether":
                case "Fight":
                case "BackToDefense":
                case "FixedPos":
                case "NewTarget":
                case "Move":
                case "FixedPosSelf":
                case "OnAttack":
                case "DefenseImmediately":
                case "ReinForce":
                    break;

                // Clears the running chain and starts nothing, which leaves the tower idle.
                case "Victory":
                case "OnlyIdle":
                    base.actionChainMgr.Reset();
                    break;

                // BuildActionChainDie comes from the base brain; its list starts like any other
                // chain.
                case "Dead":
                    this.BuildActionChainDie(out actionList, out needLoop);
                    break;

                // Only commands outside every case above fall through to the base brain.
                default:
                    execActionList = false;
                    break;
            }
            // A null actionList together with a true execActionList means the command was handled
            // without starting a new chain.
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

        protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eAttack, 1));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        /// <summary>
        /// Builds a chain that starts and ends with jump labels around search, attack and a check
        /// of the target team. needLoop is true, so the manager is asked to repeat the chain.
        /// </summary>
        protected virtual void BuildActionChainTowerTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eAttack, 1));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

        protected virtual void BuildActionChainVictory(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(base.actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
            needLoop = false;
        }

        /// <summary>
        /// The target team is cleared before the lookup. Without an actor or a center flag, both
        /// the out flag and the stored team end up null.
        /// </summary>
        public override void RequireTargetTeam(out ITargetFlag targetFlag)
        {
            targetFlag = null;
            base.SetTargetTeam(null);
            if ((base.roleCommonObj.thisActor != null) && (base.roleCommonObj.thisActor.GetCenterFlag() != null))
            {
                // The tower does no target search of its own; it takes the flag and the team its
                // center flag has chosen.
                targetFlag = base.roleCommonObj.thisActor.GetCenterFlag().GetTargetFlag();
                base.SetTargetTeam(base.roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam());
            }
        }

        /// <summary>
        /// Attacks on the tower are sent to the flag as "OnAttack" rather than ranked in a hate
        /// list here.
        /// </summary>
        protected override void SortHate(BrainCmdParameter param)
        {
            this.ReportToFlag("OnAttack", param);
        }

        protected override void ReportToFlag(string cmd, BrainCmdParameter param)
        {
            base.ReportToFlag(cmd, param);
        }

        /// <summary>
        /// Copies the center flag's target team into targetTeam before the base lookup runs, so the
        /// base chooses among that team's actors. Without an actor or a center flag, both outputs
        /// stay null and the base method is not called.
        /// </summary>
        public override void RequireTarget(out List<ITargetActor> aTargetActor, out ITargetFlag aTargetFlag)
        {
            aTargetActor = null;
            aTargetFlag = null;
            if ((base.roleCommonObj.thisActor != null) && (base.roleCommonObj.thisActor.GetCenterFlag() != null))
            {
                base.targetTeam = base.roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam();
                base.RequireTarget(out aTargetActor, out aTargetFlag);
            }
        }

        /// <summary>
        /// Gives every tower actor a fixed radius of 5.5.
        /// </summary>
        public override void initTower()
        {
            base.roleCommonObj.thisActor.SetRadius(5.5f);
        }

        /// <summary>
        /// Fills roleCommonParam.property in one of two ways. A soldier-level actor builds a new
        /// Property from its team center flag's property. Any other actor takes stats from the
        /// building tables for cParam.roleType and cParam.level.
        /// </summary>
        protected override void InitProperty(CalPropertyParam cParam)
        {
            // Without roleCommonParam, no property is set; the method asserts and returns.
            if (base.roleCommonParam == null)
            {
                Welvavex.Base.Util.Logger.Assert(false, " Tower roleCommonParam null!!!");
            }
            else if (base.roleCommonObj.thisActor.IsFlag() == EFlagType.eSoldier)
            {
                // Needs ourTeam and its center flag to exist; the soldier's stats follow the
                // flag's stats instead of the tables.
                Property bProperty = base.ourTeam.GetCenterFlag().GetProperty();
                base.roleCommonParam.property = new Property(bProperty);
            }
            else
            {
                // The static row gives ranges, speeds and rates. The level-dependent result gives
                // health, attack and defense.
                Welvavex.Base.Db.building_info.building_info_data buildingInfo = Formula_cs.GetBuildingInfo(cParam.roleType);
                Welvavex.Base.Db.building_info.building_info_data buildingPropertyResult = Formula_cs.GetBuildingPropertyResult(cParam.roleType, cParam.level);
                if (base.roleCommonParam.property == null)
                {
                    base.roleCommonParam.property = new Property();
                }
                base.roleCommonParam.property.mHealth = buildingPropertyResult.health * Property.factorHealth;
                base.roleCommonParam.property.maxHp = base.roleCommonParam.property.mHealth;
                base.roleCommonParam.property.attack = buildingPropertyResult.attack * Property.factorAttack;
                base.roleCommonParam.property.damage_radius = buildingInfo.damage_radius * Property.factorDamageRadius;
                base.roleCommonParam.property.defense = buildingPropertyResult.defense * Property.factorDefense;
                base.roleCommonParam.property.attackSpeed = buildingInfo.attack_speed * Property.factorAttackSpeed;
                base.roleCommonParam.property.min_attack_scope = buildingInfo.min_attack_scope * Property.factorAttackScope;
                base.roleCommonParam.property.max_attack_scope = buildingInfo.max_attack_scope * Property.factorAttackScope;
                // Towers never move, so both the current and the default move speed are zero.
                base.roleCommonParam.property.moveSpeed = 0f;
                base.roleCommonParam.property.defaultMoveSpeed = base.roleCommonParam.property.moveSpeed;
                base.roleCommonParam.property.space = buildingInfo.space * Property.factorSpace;
                base.roleCommonParam.property.search_scope = buildingInfo.search_scope;
                base.roleCommonParam.property.hit_rate = buildingInfo.hit_rate;
                base.roleCommonParam.property.magic = buildingInfo.magic;
                base.roleCommonParam.property.dodge = buildingInfo.dodge;
                base.roleCommonParam.property.crit = buildingInfo.crit;
                // The base damage is built from the attack value computed above, so attack must be
                // set before this line.
                base.roleCommonParam.property.CommonDamage_Base = new ActorAttack(EAttackBaseType.eTower, base.roleCommonParam.property.attack);
            }
        }
    }
}

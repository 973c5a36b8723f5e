/*
 * Abstract per-role battle AI that works out a role's combat numbers, picks what it attacks, turns
 * string commands into action chains and spreads soldiers around their target. Init must run
 * before Run. Init stores the team and legion and fills the role's Property. Run wires the command
 * callback, creates the action chain and skill managers and hooks Update into the role's per-frame
 * handler. Choosing a target team stores it and recomputes curRealDamage from base damage, a
 * surprise multiplier and a career modifier; FreshTargetProperty redoes that when the target's
 * defenses, facing or alive count change. A team flag's brain assigns each soldier an angular slot
 * around the target, which the soldiers read back in GetAttackPos, and the nested Knock class
 * works out push-away offsets for overlapping legions.
 */
namespace Welvavex.Logic.Role.Brain
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    using Base.Util;
    using Logic.Role.Brain.State.Action;
    using Logic.Formation;
    using Logic.BattleTeam;
    using Logic.BattleTeam.Imple;
    using Logic.Role.Brain.RoleSkill;
    using Logic.UData;
    using Logic.Role.Imple;
    using Role;
    using Brain;
    using Logic.Role.CoDef;
    using Logic.Util;
    using Base.Event;
    using Base.Db;

    /// <summary>
    /// Subclasses must implement RequireTargetTeam. Most other virtual hooks here are empty or
    /// return null, false or a single-action chain, so a subclass supplies the real behaviour by
    /// overriding them.
    /// </summary>
    public abstract class BrainBase : RoleComponentBase, IBrain
    {
        #region constructor

        protected BrainBase()
        {

        }
        ~BrainBase()
        {

        }

        public virtual void Init(BattleTeam.Imple.Team aOurTeam)
        {
            currentState = EBrainState.eInit;

            // ourTeam has to be set before InitProperty below. InitPropertyByFlag reads the team's
            // center flag, and assignProperty reads the team's MemCount.
            ourTeam = aOurTeam;
            OurLegion = aOurTeam.OurLegion;

            // Packs the team's level, grade, quality, star, card id, role type, legion id and team
            // id. assignProperty later reads these back by field name.
            InitProperty(new CalPropertyParam(aOurTeam.GetCardLevel(),aOurTeam.Grade,aOurTeam.Quality,aOurTeam.Star, aOurTeam.GetCardId(),aOurTeam.GetTeamRoleType(),aOurTeam.LegionId,aOurTeam.GetTeamId()));
        
			InitHate();
        }
        
		public void Run()
        {
            // Every state-change command from the shared callback goes through ExecCmd with
            // needActorIsAlive left true, so commands that reach a dead actor are dropped.
            roleCommonCb.AttachChangeStateCb(delegate(string cmd, BrainCmdParameter param) { ExecCmd(cmd, param); });

            // The action chain manager must exist before Update is attached, because Update
            // dereferences it with no null check.
            actionChainMgr = new ActionChainMgr(this);
            actionChainMgr.Init();

            actorSkillMgr = new ActorSkillMgr();
            actorSkillMgr.Init(roleCommonObj.thisActor);

            // Destroy detaches a newly built UpdateFunc over the same method and instance; C#
            // delegates with the same target and method compare equal.
            roleCommonObj.roleMonoHandler.AttachUpdate(new RoleMonoHandler.UpdateFunc(this.Update));

            initTower();
        }

        /// <summary>
        /// The default is a plain soldier. OnSetTargetTeam computes damage only when an override
        /// reports eTeam, and ReportToFlag skips forwarding when it reports eLegion.
        /// </summary>
        public virtual EFlagType IsFlag()
        {
            return EFlagType.eSoldier;
        }

        public virtual void initTower()
        {
            
        }

        /// <summary>
        /// The null check lets ReSet and Destroy run safely before Run has created the manager.
        /// </summary>
        public void ReSet()
        {
            if (null != actionChainMgr)
            {
                actionChainMgr.Reset();
            }
        }

        public void Destroy()
        {
            // The current chain is reset first, then the per-frame hook is removed, and only then
            // does the base component tear down.
            ReSet();

            if (null != roleCommonObj.roleMonoHandler)
            {
                roleCommonObj.roleMonoHandler.DetachUpdate(new RoleMonoHandler.UpdateFunc(this.Update));
            }

            base.Destroy();
        }
        
		public void SetTargetTeamList(List<global::Welvavex.Logic.BattleTeam.Imple.Team> teamList)
		{
			// Stores the caller's list reference, not a copy, so later edits the caller makes to
			// that list are visible through this brain.
			this.targetTeamList = teamList;
		}
		
		public List<global::Welvavex.Logic.BattleTeam.Imple.Team> GetTargetTeamList()
		{
			return this.targetTeamList;
		}
		
		public void SetOurTeamList(List<global::Welvavex.Logic.BattleTeam.Imple.Team> teamList)
		{
			this.ourTeamList = teamList;
		}
		
		public List<global::Welvavex.Logic.BattleTeam.Imple.Team> GetOurTeamList()
		{
			return this.ourTeamList;
		}
		
		public void SetOurTeam(global::Welvavex.Logic.BattleTeam.Imple.Team team)
		{
			this.ourTeam = team;
		}
		
		public global::Welvavex.Logic.BattleTeam.Imple.Team GetOurTeam()
		{
            return this.ourTeam;
		}
        
        public global::Welvavex.Logic.BattleTeam.Imple.Team GetTargetTeam()
        {
            return this.targetTeam;
        }
        
		public void Stop()
		{
			// StopAll goes through ExecCmd, so it is ignored when the actor is no longer alive.
			// The chain is reset in both cases.
			this.ExecCmd("StopAll", null);
            this.ReSet();
		}

		protected void SetTargetTeam(global::Welvavex.Logic.BattleTeam.Imple.Team aTargetTeam)
		{
            this.targetTeam = aTargetTeam;
            // Any previously reserved attack position on our actor is cleared before the new
            // target takes effect.
            roleCommonObj.thisActor.ClearOnAttackPosition(); 

            if (null != targetTeam)
            {
                OnSetTargetTeam(targetTeam);
            }
            else
            {
                // A value of -1 marks "no defenses cached". The next FreshTargetProperty therefore
                // treats any target as changed and recomputes damage.
                curTargetMgDef = -1f;
                curTargetPhDef = -1f;
                // 1 is the neutral surprise multiplier; GetSupriseAttackBuff only ever returns 1
                // or 2.
                surpriseAtk = 1;
                targetTeamFoward = Vector3.zero;
            }
		}
        protected void OnSetTargetTeam(Team aTargetTeam)
        {
            // Only team flags compute curRealDamage here. Soldiers and legion flags leave it
            // untouched.
            if (this.IsFlag() == EFlagType.eTeam)
            {
                if (this.GetOurTeam().GetKind() == (int)ETeamType.eBuilding)
                {
                    // Building teams skip the formula: their damage is just their raw attack
                    // value.
                    roleCommonParam.property.curRealDamage = roleCommonParam.property.attack;
                    return;
                }

                // isInTeam is true when our team and the target share the same kind value.
                // PropertyUtil.GetRealDamage receives it as a flag.
                bool isInTeam = this.GetOurTeam().GetKind() == aTargetTeam.GetKind();
                Property property = aTargetTeam.GetCenterFlag().GetProperty();
                float teamMemCount = 1;
                // Against a hero of a different kind, damage is scaled by our alive member count.
                // With no survivors the method returns early and keeps the previous curRealDamage.
                if (!isInTeam && property.isHero)
                {
                    teamMemCount = this.GetOurTeam().GetCurAliveMemQuantity();

                    if (0 >= teamMemCount)
                    {
                        return;
                    }
                }

                // Worked example: base 100, surprise 2 and a career factor of 1.5 give 100 × 2 ×
                // 1.5 = 300 stored in curRealDamage.
                float ret = PropertyUtil.GetRealDamage(roleCommonParam.property, aTargetTeam.GetCenterFlag().GetProperty(), isInTeam, teamMemCount);
                //奇袭攻击
                this.surpriseAtk = GetSupriseAttackBuff();
             
                ret *= this.surpriseAtk;

                //克制关系
                if (null != aTargetTeam && null != roleCommonParam)
                {
                    // Reads the targetTeam field rather than aTargetTeam. Both callers in this
                    // class pass that field, so the two agree.
                    roleCommonObj.targetFlag = targetTeam.GetCenterFlag();

                    // The career modifier applies only when both careers are set. If either is
                    // eCareer_None, the damage keeps only the base and surprise factors.
                    if ((ESoldierCarceer.eCareer_None != roleCommonParam.soldierCarceer) &&
                        (ESoldierCarceer.eCareer_None != targetTeam.soldierCarceer))
                    {
                        ESoldierCarceer selfCareer = roleCommonParam.soldierCarceer;
                        ESoldierCarceer enemyCareer = aTargetTeam.soldierCarceer;

                        float carceerFactor = Formula_cs.GetAtkBuffByCareer(selfCareer, enemyCareer);
                        if (null != roleCommonParam && null != roleCommonParam.property)
                        {
                            ret *= carceerFactor;
                        }
                    }
                }

                roleCommonParam.property.curRealDamage = ret;
                // Writes the damage as text into the mono handler's tempStr, which
                // HasEnableEngageList also overwrites.
                roleCommonObj.roleMonoHandler.tempStr = ret.ToString();
            }
        }
        public void FreshTargetProperty(Property targetPro)
        {
            // A missing property or target team is logged as an error. A dead or object-less
            // target is only a warning and is handled separately below.
            if (null == targetPro || null== this.GetTargetTeam())
            {
                Logger.LogError(" targetProperty is Null! ");
                return;
            }

            if (null == GetTargetTeam() || false == GetTargetTeam().IsAlive() ||
                null == GetTargetTeam().GetGameObject())
            {
                Logger.LogWarning(" TargetTeam is Null or  targetTeam is already dead! ");
                return;
            }

            bool needResetCalSkillPointTime = false;

            // Refresh when nothing is cached yet (negative values), or when either defense, the
            // target's facing or its alive member count differs from the cached value.
            if (curTargetMgDef < 0 || curTargetPhDef < 0
                ||curTargetMgDef  != targetPro.mMgDef||curTargetPhDef != targetPro.mPhDef
                || targetTeamFoward != GetTargetTeam().GetGameObject().transform.forward
                || GetTargetTeam().GetCurAliveMemQuantity() != curTeamMemberCount)
            {
                this.curTargetMgDef = targetPro.mMgDef;
                this.curTargetPhDef = targetPro.mPhDef;
                this.curTeamMemberCount = GetTargetTeam().GetCurAliveMemQuantity();
                needResetCalSkillPointTime = true;
            }

            // GetSupriseAttackBuff recomputes surpriseAtk and, as a side effect, stores the
            // forward vector it measured into targetTeamFoward.
            if (targetTeamFoward != GetTargetTeam().GetGameObject().transform.forward)
            {
                this.surpriseAtk = GetSupriseAttackBuff();
                needResetCalSkillPointTime = true;
            }

            // The surprise-attack event and label fire on every call while the cached multiplier
            // is above 1, not only when it first rises.
            if (1f < this.surpriseAtk)
            {
                Event_SurpriseAttack eve = Event_SurpriseAttack.GetInstance(this.OurLegion.GetCenterFlag());
                eve.legionFlag = this.OurLegion.GetCenterFlag();
                eve.playerSide = roleCommonParam.playerSide;
                eve.ShowLabel();
                IEventFactory.GetInstance().SendEvent(eve);
            }

            if (!needResetCalSkillPointTime)
            {
                return;
            }

            // Damage is recomputed only after a detected change. Otherwise the earlier return
            // keeps the last curRealDamage.
            this.OnSetTargetTeam(this.targetTeam);
        }

        public virtual void SetTargetToTop()
        {
        }
        
		public virtual void SetTargetLegion(Legion newTargetLegion)
		{
			this.targetLegion = newTargetLegion;
            if (OurLegion != null)
            {
                // Mirrors the new target onto our legion so that Knock.CheckKnock, which reads
                // OurLegion.TargetLegion, stops pushing away from the legion being attacked.
                OurLegion.TargetLegion = this.TargetLegion;
            }
            // roleCommonObj.targetFlag is updated only for a living target; with a null or dead
            // legion the old flag stays in place.
            if (null != targetLegion && targetLegion.IsAlive())
            {
                roleCommonObj.targetFlag = targetLegion.GetCenterFlag();
            }
		}

        public virtual void OnBrainStartAttack(Legion aTargetLegion)
        {
            // Only the hero team of a legion, whose team id equals the legion's HeroId, announces
            // the attack. That gives one pair of events per legion instead of one per team.
            if (ourTeam != null && ourTeam.OurLegion != null && ourTeam.GetTeamId() == ourTeam.OurLegion.HeroId)
            {
                // First event: attack start, carrying both legions' center-flag objects and
                // positions.
                Welvavex.Logic.Util.Event_LegionAttackStart eve = new Welvavex.Logic.Util.Event_LegionAttackStart();
                eve.iconGoA = OurLegion.GetCenterFlag().GetGameObject();
                eve.iconGoB = aTargetLegion.GetCenterFlag().GetGameObject();
                eve.posA = OurLegion.GetPosition(); ;
                eve.posB = aTargetLegion.GetPosition();
                IEventFactory.GetInstance().SendEvent(eve);

                // Second event: marks only the attacked legion, with its flag object and position.
                Welvavex.Logic.Util.Event_LegionAttacked eve2 = new Welvavex.Logic.Util.Event_LegionAttacked();
                eve2.iconGo = aTargetLegion.GetCenterFlag().GetGameObject();
                eve2.pos = aTargetLegion.GetPosition();
                IEventFactory.GetInstance().SendEvent(eve2);
            }
        }
        
		protected virtual void InitProperty(CalPropertyParam cParam)
		{
			// Soldiers copy their Property from the team's center flag, so the flag must have been
			// initialised first. Every other role computes its own from cParam.
			if (this.roleCommonObj.thisActor.IsFlag() == EFlagType.eSoldier)
			{
				this.InitPropertyByFlag();
			}
			else
			{
				assignProperty(cParam);
			}
		}
        
		protected virtual void assignProperty(CalPropertyParam cParam)
		{
			// Row data from the role table, looked up by role type. It supplies the hero test, the
			// damage ratios and the speed, scope and rate fields below.
			role_info.role_info_data roleData = Formula_cs.GetRoleInfo(cParam.roleType);
			
			// Two rows indexed by EBattlePropertyKind. Row 0 holds the origin values and row 1 the
			// final values scaled by the Property factors below.
			int[,] propertyResult = new int[2, (int)EBattlePropertyKind.eNum];


            // Without roleCommonParam nothing is assigned. A missing Property is created here, so
            // later lines can write into it.
            if (null == roleCommonParam)
            {
                return;
            }
            if (null == roleCommonParam.property)
            {
                roleCommonParam.property = new Property();
            }


			// The table's role_type is one lower than ERoleType, which is why 1 is added before
			// comparing with eRoleType_Hero.
			roleCommonParam.property.isHero = ((int)Formula_cs.ERoleType.eRoleType_Hero == (roleData.role_type + 1));
            // The stored battle status for this legion and side may be null. The health block
            // below handles both cases.
            GroupBattleStatus groupBattleStatus = IFormationFactory.GetFormationInstance().GetCardBattleStatus(cParam.legionId, roleCommonParam.playerSide);

            // 计算数值部分======================================================
            if (Welvavex.Logic.CoDef.EPlayerSide.eMe == roleCommonParam.playerSide)
            {
                // Our side asks first for server-provided values. If none exist, or for any
                // non-hero, it computes locally and combines that array with itself into the
                // two-row form.
                propertyResult = Formula_cs.GetRolePropertyResultByServer(cParam.card_id, cParam.legionId, cParam.roleType);
                if (null == propertyResult || !roleCommonParam.property.isHero)
                {
                    int[] tempResult = Formula_cs.GetRolePropertyResult(cParam.card_id, cParam.roleType, cParam.level, cParam.quality, cParam.grade, cParam.star, true);
                    propertyResult = Formula_cs.CombainIntegerArray(tempResult, tempResult);
                }
            }
            else
            {
                // Enemies always compute locally. A null result is logged and replaced by an
                // all-zero array before BattleData applies its per-legion and hero adjustment.
                int[] temp = Formula_cs.GetRolePropertyResult(cParam.card_id, cParam.roleType, cParam.level, cParam.quality, cParam.grade, cParam.star, false);
                if (null == temp)
                {
                    Logger.LogError(" enemy baseResultArray is Null! enemy property is all zero! ");
                    temp = new int[(int)EBattlePropertyKind.eNum];
                }
                propertyResult =   BattleData.GetInstance().GetEnemyPropertyPro(cParam.legionId, this.roleCommonParam.property.isHero, temp);
                if (null == propertyResult)
                {
                    // If the enemy adjustment fails, the method returns after only isHero has been
                    // set, leaving every other stat at its previous value.
                    Logger.Assert(false, "enemy property calculate failed!cParam.ToString:" + cParam.ToString());
                    return;
                }
            }

            float percent = 1f;
            // Final-row max HP. It is used unscaled for non-hero health, while heroes multiply it
            // by factorHealth below.
            float maxHpValue = propertyResult[1, (int)EBattlePropertyKind.eMaxHp];
            if (null == groupBattleStatus)
            {
                percent = 1.0f;
                // With no stored status the role starts at full health.
                roleCommonParam.property.mHealth = maxHpValue;
            }
            else
            {
                // hero_hp is a percentage: 60 becomes 0.6.
                percent = groupBattleStatus.formStatus.hero_hp*0.01f;
                // Non-hero health is maxHp × am_hp / am_num; the 0.01 factors and MemCount appear
                // on both sides and cancel when non-zero. Example: am_hp 150, am_num 200, maxHp
                // 1000 gives 750. A zero am_hp or am_num gives 0 and avoids the division.
                roleCommonParam.property.mHealth = ((groupBattleStatus.formStatus.am_hp == 0 || groupBattleStatus.formStatus.am_num == 0) ? 0 : ((groupBattleStatus.formStatus.am_hp *0.01f * maxHpValue * ourTeam.MemCount) / ((float)groupBattleStatus.formStatus.am_num*0.01f * ourTeam.MemCount)));
            }
			
            // Heroes replace that with maxHp × factorHealth × percent. With no status, percent
            // stays 1.
            roleCommonParam.property.mHealth = roleCommonParam.property.isHero? (maxHpValue * Property.factorHealth * percent) : roleCommonParam.property.mHealth;

            //原始值记录
            roleCommonParam.property.originHp = propertyResult[0, (int)EBattlePropertyKind.eMaxHp];
            roleCommonParam.property.originPhy_atk = propertyResult[0, (int)EBattlePropertyKind.ePhyAtk];
            roleCommonParam.property.originPhy_def = propertyResult[0, (int)EBattlePropertyKind.ePhyDef];
            roleCommonParam.property.originMg_atk = propertyResult[0, (int)EBattlePropertyKind.eMagAtk];
            roleCommonParam.property.originMg_def = propertyResult[0, (int)EBattlePropertyKind.eMagDef];

            roleCommonParam.property.level = cParam.level;

			//最终值计算
			roleCommonParam.property.maxHp 				= propertyResult[1, (int)EBattlePropertyKind.eMaxHp] * Property.factorHealth;
            // Each *_default field snapshots the freshly scaled value, so later buffs can be
            // measured against, or reset to, this base.
            roleCommonParam.property.mPhAtk 			= propertyResult[1, (int)EBattlePropertyKind.ePhyAtk] * Property.factorPhAtk;
            roleCommonParam.property.ph_atk_default     = roleCommonParam.property.mPhAtk;
            roleCommonParam.property.mPhDef 			= propertyResult[1, (int)EBattlePropertyKind.ePhyDef] * Property.factorPhDef;
            roleCommonParam.property.ph_def_default     = roleCommonParam.property.mPhDef;
            roleCommonParam.property.mMgAtk 			= propertyResult[1, (int)EBattlePropertyKind.eMagAtk] * Property.factorMgAtk;
            roleCommonParam.property.mg_atk_default    = roleCommonParam.property.mMgAtk;
            roleCommonParam.property.mMgDef = propertyResult[1, (int)EBattlePropertyKind.eMagDef] * Property.factorMgDef;
            roleCommonParam.property.mg_def_default = roleCommonParam.property.mMgDef;

            Logger.LogMsg("property print:" + roleCommonParam.playerSide + "  param:" + cParam.ToString());
            PropertyUtil.PrintProperty(roleCommonParam.property);

			// The ratios are percentages. Example: physical 80 and magic 20, with PhAtk 100 and
			// MgAtk 50, give 0.8 × 100 + 0.2 × 50 = 90.
			float baseValue = (roleData.common_atk_ph_ratio * 0.01f) * roleCommonParam.property.mPhAtk + (roleData.common_atk_mg_ratio * 0.01f) * roleCommonParam.property.mMgAtk;
			roleCommonParam.property.CommonDamage_Base = new ActorAttack((EAttackBaseType)roleData.common_atk_type, baseValue);
			
			// Skill damage uses the same formula with the skill ratios and the skill attack type.
			float baseValue_0 = roleData.skill_atk_ph_ratio * 0.01f * roleCommonParam.property.mPhAtk + roleData.skill_atk_mg_ratio  * 0.01f* roleCommonParam.property.mMgAtk;
            roleCommonParam.property.SkillDamage_Base = new ActorAttack((EAttackBaseType)roleData.skill_atk_type, baseValue_0);
            roleCommonParam.property.common_atk_phy_ratio = roleData.common_atk_ph_ratio;
            roleCommonParam.property.common_atk_mg_ratio = roleData.common_atk_mg_ratio;
            roleCommonParam.property.skill_atk_phy_ratio = roleData.skill_atk_ph_ratio;
            roleCommonParam.property.skill_atk_mg_ratio = roleData.skill_atk_mg_ratio;
            roleCommonParam.property.damage_radius = roleData.damage_radius * Property.factorDamageRadius;
            // Copies whatever defense the Property already holds; this method never assigns
            // defense itself.
            roleCommonParam.property.defense_base 	= roleCommonParam.property.defense;
			roleCommonParam.property.attackSpeed 	= roleData.attack_speed * Property.factorAttackSpeed;
            roleCommonParam.property.attackSpeed_default= roleCommonParam.property.attackSpeed;
            roleCommonParam.property.min_attack_scope 	= roleData.min_attack_scope * Property.factorAttackScope;
			roleCommonParam.property.max_attack_scope 	= roleData.max_attack_scope * Property.factorAttackScope;
			roleCommonParam.property.moveSpeed 		= roleData.move_speed * Property.factorMoveSpeed;
			roleCommonParam.property.defaultMoveSpeed = roleCommonParam.property.moveSpeed;
            roleCommonParam.property.defaultMoveSpeed_default = roleCommonParam.property.moveSpeed;
			roleCommonParam.property.space 			= roleData.space * Property.factorSpace;
			// These five stats are copied from the table as they are, with no scaling factor.
			roleCommonParam.property.search_scope 	= roleData.search_scope;
			roleCommonParam.property.hit_rate 		= roleData.hit_rate;
			roleCommonParam.property.magic 			= roleData.magic;
			roleCommonParam.property.dodge 			= roleData.dodge;
			roleCommonParam.property.crit 			= roleData.crit;

            // 设置武将战斗力
            if (roleCommonParam.property.isHero)
            {
                // Heroes report their combat power so BattleData can track the strongest role on
                // each side.
                BattleData.GetInstance().SetMaxCombatRoleId(roleCommonParam.playerSide, Formula_cs.GetCombatPower(roleCommonParam.property), cParam.roleType);
            }

            
		}
        
		private void InitPropertyByFlag()
		{
            Property flagProperty = ourTeam.GetCenterFlag().GetProperty();
            // Builds a new Property from the center flag's, so the soldier holds its own object
            // rather than the flag's reference.
            roleCommonParam.property = new Property(flagProperty);
        }
        

        public virtual bool CanExecCmd()
        {
            return roleCommonObj != null && roleCommonObj.thisActor != null && roleCommonObj.thisActor.IsAlive();
        }
        //执行指令入口
        public virtual void ExecCmd(string cmd, BrainCmdParameter param = null, bool needActorIsAlive = true)
        {
            // Callers may pass needActorIsAlive false to push a command, for example on death,
            // past the alive check.
            if (needActorIsAlive && !CanExecCmd())
            {
                return;
            }

            ExecCmd_Real(cmd, param);
        }
        public virtual bool AbandonHate(Vector3 desPos)
        {
            return false;
        }

        public virtual void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;

            switch (cmd)
            {
                case "Idle":
                    // Each builder returns one action. The chain replaces whatever actionChainMgr
                    // is running.
                    BuildActionChainIdle(out actionList, out needLoop);
                    break;
                case "Move":
                    // Move dereferences param, so a Move command must carry a non-null parameter
                    // with targetPos set.
                    roleCommonParam.targetPos = param.targetPos;
                    BuildActionChainMove(out actionList, out needLoop);
                    break;
                case "Dead":
                    BuildActionChainDie(out actionList, out needLoop);
                    break;
                case "Hate":
                    // Hate only re-sorts threat through the SortHate hook; no chain is built, so
                    // the current action keeps running.
                    SortHate(param);
                    break;
                // Victory is accepted but starts nothing.
                case "Victory":
                    break;
                case "StopAll":
                    BuildActionChainStop(out actionList, out needLoop);
                    break;
                default:
                    Logger.LogError("Brain.ExecCmd: " + cmd + " is not found!");
                    break;
            }

            // A null list means the command started no chain, as with Hate, Victory or an unknown
            // name.
            if (null != actionList)
            {
                actionChainMgr.StartActionChain(actionList, needLoop);
            }
        }
        protected virtual void Update()
        {
            // Runs each frame once Run has attached it to the RoleMonoHandler.
            actionChainMgr.Update();
        }
        
		protected virtual void SortHate(BrainCmdParameter param)
        {
		}
		
		protected virtual bool HasEnableHate()
		{
			// Scans in order, removing null entries, entries without a team and entries whose team
			// is dead. It stops at the first living entry, and the decrement keeps the index on
			// the element that moved into the removed slot.
			if (null != this.hateList)
			{
				for (int i = 0; i < hateList.Count; i++)
				{
					if (null != hateList[i] && null != hateList[i].TargetParamTeam && hateList[i].TargetParamTeam.IsAlive())
					{
						return true;
					}
					else
					{
                        this.hateList.RemoveAt(i);
                        --i;
					}
				}
			}
			
			return false;
		}
		
		protected virtual bool EnableToAttack(ERoleType type)
		{
			return true;
		}
		
		protected virtual void ChangeTargetTeam(BrainCmdParameter param)
		{
		}
		
		protected virtual void FightTogether(out List<ActionBase> actionList, out bool needLoop, BrainCmdParameter param)
		{
			actionList = null;
			needLoop = false;
		}
		

		
		
		public BrainCmdParamList					GetHateList()
        {
            return this.hateList;
        }
		public List<ITargetActor>       GetEngageList()
		{
            return this.engageList;
		}
		protected virtual bool HasEnableEngageList()
		{
            // Writes the list size into the mono handler's tempStr, replacing the damage text
            // OnSetTargetTeam put there.
            this.roleCommonObj.roleMonoHandler.tempStr = "engageListCount>>" + engageList.Count.ToString();
            if (null != this.engageList)
			{
                // Same pruning as HasEnableHate: dead or null engagers are removed up to the first
                // living one, which returns true.
                for (int i =0; i < engageList.Count;i++ )
				{
					if (null != engageList[i] && engageList[i].IsAlive())
					{
						return true;
					}
					else
					{
                        this.engageList.RemoveAt(i);
						--i;
					}
				}
			}
			
			return false;
        }
        public void AddEngageList(ITargetActor actor)
        {
            // Any engager switches this brain into defense. Nothing prevents the same actor from
            // being added more than once.
            if (this.currentState != EBrainState.eDefense)
            {
                this.currentState = EBrainState.eDefense;
            }
            this.engageList.Add(actor);
        }
        public virtual void RequireTarget(out List<ITargetActor> aTargetActor, out ITargetFlag aTargetFlag)
        {
            aTargetActor = new List<ITargetActor>();
            aTargetFlag = null;

            // Asks the skill manager for a usable skill before choosing targets, so UseSkill can
            // fire on the returned list.
            if (!this.actorSkillMgr.IsCurrentSkillAvailable())
            {
                this.actorSkillMgr.RequireAvailableSkill();
            }

            ITargetActor actor = null;
            // Delegates to the single-target overload and wraps its result. The list is empty when
            // no actor was found.
            RequireTarget(out actor, out aTargetFlag);
            if (null != actor)
            {
                aTargetActor.Add(actor);
            }

			// The state becomes offense even when no target was found.
			this.currentState = EBrainState.eOffense;
        }
        public virtual void RequireTarget(out ITargetActor targetActor, out ITargetFlag targetFlag)
        {
            int neededTargetLength = -1;
            targetActor = null;
            targetFlag = null;

            ITargetActor subSoldier = null;
			// A missing or dead target team is re-chosen through RequireTargetTeam. Selection
			// below then runs only if that call left a living targetTeam.
			if(null == targetTeam || false == targetTeam.IsAlive())
			{
				RequireTargetTeam(out targetFlag);
			}
			
            if (null != targetTeam && targetTeam.IsAlive())
            {
                int idx = UnityEngine.Random.Range(1, targetTeam.GetMemberList().Count);
                float dis = 999999f;
                ITargetActor nullEngagelistActor = null;
				// Picks the first living member that still has engagement room, or the first
				// living member at all when this role is a hero. The nearest member by squared
				// distance among those seen is kept only as a fallback. Example: A is full at
				// distance 10, B is free at 50, so B is picked; if every member is full, the
				// nearest wins.
				foreach (Soldier mem in targetTeam.GetMemberList())
				{
					if(false == mem.IsAlive())
					{
						continue;
					}

					int enableEngageCount = mem.GetEngageList().Count;
					float temp = (mem.GetPosition() - this.roleCommonObj.thisActor.GetPosition()).sqrMagnitude;
					if (temp < dis)
					{
						targetActor = mem;
						dis = temp;
					}
					if (roleCommonParam.property.isHero || enableEngageCount < mem.GetMaxEngage())
					{
						nullEngagelistActor = mem;
						break;
					}
				}
				if(null != nullEngagelistActor)
				{
					targetActor = nullEngagelistActor;
				}

                if (null != targetActor)
                {
					// Registers our actor in the chosen member's engagement list, which is what
					// later fills up its GetMaxEngage capacity.
					targetActor.AddEngageList(this.roleCommonObj.thisActor);
					targetFlag = targetActor.GetCenterFlag();
					this.currentState = EBrainState.eOffense;
                }
                else if (null != subSoldier)
                {
                    targetActor = subSoldier;
					targetActor.AddEngageList(this.roleCommonObj.thisActor);
					targetFlag = targetActor.GetCenterFlag();
					this.currentState = EBrainState.eOffense;
                }
            }
        }

        public abstract void RequireTargetTeam(out ITargetFlag targetFlag);

		public virtual void RequireTargetLegion(out ITargetFlag targetFlag)
		{
			targetFlag = null;
		}


		public virtual void RequireTargetTeamWithoutAddEngage(out ITargetFlag targetFlag)
		{
			targetFlag = null;
		}

		public virtual void RequireDefenseTargetTeam(out ITargetFlag targetFlag)
		{
			targetFlag = null;
		}

		public virtual void RequireDefenseTargetLegion(out ITargetFlag targetFlag)
		{
			targetFlag = null;
		}

        public virtual void RequireDefenseTarget(out ITargetActor targetActor, out ITargetFlag targetFlag)
        {
            targetActor = null;
            targetFlag = null;

            // Returns the first hate entry whose actor is alive, removing dead or empty entries
            // before it. Entries themselves must be non-null, since reqHate is dereferenced.
            if (this.hateList.Count > 0)
            {
                for (int i = 0; i < this.hateList.Count; ++i)
                {
                    BrainCmdParameter reqHate = this.hateList[i];
                    if (null != reqHate.targetActor && reqHate.targetActor.IsAlive())
                    {
                        targetActor = reqHate.targetActor;
                        targetFlag = reqHate.targetActor.GetCenterFlag();
                        break;
                    }
                    else
                    {
                        this.hateList.RemoveAt(i);
                        --i;
                    }
                }
            }
        }

        public virtual void FixSoldierAttackPos(Vector3 targetFlagPos, Vector3 thisFlagPos, float targetFlagRadius, float thisFlagRadius, float attackScope)
        {
            // Runs on a team flag's brain. GetAttackPos reads this dictionary from the team center
            // flag's brain, so members get slots only after this has run there.
            if (null != ourTeam && null != ourTeam.GetMemberList() && 0 < ourTeam.GetMemberList().Count)
            {
                // Both tables are rebuilt from scratch on each call, which lets
                // CalculateOnAttackPos add its keys without clashing with old ones.
                recVector3Dic.Clear();
                soldierAttackPosDic.Clear();

                // With no target team, 99 stands in as the enemy count passed to the crowd
                // helpers.
                enemyCount = null == targetTeam ? 99 : targetTeam.GetMemberList().Count;
                int i = 0;

 
                // The reference direction runs from the target flag to our flag. Slot angles are
                // measured relative to it.
                Vector3 thisStandRad = (thisFlagPos - targetFlagPos).normalized;
                List<Soldier> list = ourTeam.GetMemberList();
                ourAttackScopeReci = 1f/ourTeam.GetCenterFlag().GetProperty().max_attack_scope;
                float rectRatio = 0f;
                for (int iMem = list.Count; i < iMem; ++i)
                {
                    Soldier soldier = list[i];
                    if (null != soldier && soldier.IsAlive())
                    {
                        //位置计算
                        if (0 >= soldierAttackPosDic.Count)
                        {
                            //尺子
                            CalculateOnAttackPos(thisFlagPos, targetFlagPos, thisFlagRadius, attackScope, soldier, enemyCount);
                            // rectRatio converts degrees to a slot count. Example: perDeg 10 gives
                            // 0.1 slots per degree.
                            rectRatio = 1f / perDeg;
                        }

                        Vector3 memPos = soldier.GetPosition();
                        Vector3 standRad =(memPos - targetFlagPos).normalized;
                        Quaternion standRot = Quaternion.FromToRotation(thisStandRad,standRad);
                        // eulerAngles.y lies in 0 to 360. Values above 180 are folded so left and
                        // right of the reference direction get opposite signs.
                        float relAngle = standRot.eulerAngles.y;
                        if (relAngle > 180f)
                        {
                            relAngle -= 360f;
                        }
                        float offsetRatio = relAngle * rectRatio;
                        int offsetRatioInt = 0;
                        // Offsets within one slot snap to the centre slot; larger ones are
                        // truncated toward zero. Example with perDeg 10: 25° gives 2.5, then 2 and
                        // a 20° slot; -8° gives -0.8, then slot 0.
                        if (1 < Mathf.Abs(offsetRatio))
                        {
                            offsetRatioInt = (int)offsetRatio;
                        }
                        else
                        {
                            offsetRatioInt = 0;
                        }
                        float slotAngle = offsetRatioInt * perDeg;
                        Quaternion tempOnAttackPos = GetMemPos(slotAngle, soldier.GetPosition(), thisStandRad, targetFlagPos, targetFlagRadius + soldier.GetRadius());
                        // Dictionary.Add throws if the same soldier appears twice in the member
                        // list.
                        soldierAttackPosDic.Add(soldier, tempOnAttackPos);

                    }
                }
            }
                
        }

        

        public virtual Vector3 GetAttackPos()
        {
            if (null != this.GetOurTeam()
                && null != this.GetOurTeam().GetCenterFlag()
                && null != OurLegion && null != OurLegion.GetCenterFlag()
                && null != TargetLegion && null != TargetLegion.GetCenterFlag())
            {
                // Heroes do not take a slot; they attack from where they stand.
                if (roleCommonParam.property.isHero)
                {
                    return roleCommonObj.thisActor.GetPosition();
                }

                enemyCount = null == targetTeam ? 99 : targetTeam.GetMemberList().Count;
                Vector3 ourPos = OurLegion.GetCenterFlag().GetPosition();
                Vector3 destPos = TargetLegion.GetCenterFlag().GetPosition();
                float mother =  OurLegion.GetCenterFlag().GetRadius();
                //最大攻击范围
                float ourAttackScope = OurLegion.GetCenterFlag().GetProperty().max_attack_scope;
                
                // The slot rotations live on the team center flag's brain, which
                // FixSoldierAttackPos filled. The indexer throws if this actor was given no slot
                // there.
                BrainBase actor = this.ourTeam.GetCenterFlag().roleCommonObj.brain;
                if (null != actor.soldierAttackPosDic && 0 < actor.soldierAttackPosDic.Count)
                {
					float radius = this.TargetLegion.GetCenterFlag().GetRadius();
					// Stand-off distance is the target legion's radius plus our own max attack
					// scope.
					float currentMaxAttackScope = radius + this.roleCommonParam.property.max_attack_scope;
                    // The unit vector from the target legion toward ours is rotated by this
                    // actor's slot, scaled by the stand-off distance plus a random amount between
                    // -1 and the crowd level, then placed relative to the target center. Example:
                    // radius 5 and scope 3 give about 8 units out, before jitter.
                    return actor.soldierAttackPosDic[roleCommonObj.thisActor]
                        * ((ourPos - destPos).normalized * (currentMaxAttackScope + (roleCommonParam.property.isHero ? -1f : UnityEngine.Random.Range(-1f, Welvavex.Logic.BattleTeam.BattleTeamUtil.GetCrowdLevel(ourAttackScope, enemyCount))))) + destPos;
                }

				
            }

            // Without the needed flags or a slot table, the actor falls back to its own position,
            // or to zero with no actor.
            if (null != this.roleCommonObj.thisActor)
            {
                return this.roleCommonObj.thisActor.GetPosition();
            }
            return MathUtil.Vector3zero;
        }

        private Quaternion GetMemPos(float y, Vector3 memPos, Vector3 dFlagPos, Vector3 targetFlagPos, float radius)
        {
            // Sets the snapping tolerance to one slot width, so any angle within perDeg of a key
            // of the same sign counts as that key.
            recVector3Dic.mDisError = perDeg;

            float rotY = 0f;
            // A known free slot goes to the direct branch. An unknown angle or a taken slot starts
            // the search.
            bool isPos =  recVector3Dic.ContainsFloatKey(ref y) ? recVector3Dic[y] : true;

            if (isPos)
            {
                int count = recVector3Dic.Count;
                float offset = perDeg;
                float befRadian = y;
                int iIterator = 0;
                // Tries y+perDeg, y-perDeg, y+2·perDeg, y-2·perDeg and so on. Example with perDeg
                // 10 and y 10 taken: the order is 20, 0, 30, -10. ContainsFloatKey snaps each
                // candidate to its stored key, and the first free one is claimed.
                while (recVector3Dic.ContainsFloatKey(ref befRadian))
                {
                    if (!recVector3Dic[befRadian])
                    {
                        recVector3Dic[befRadian] = true;
                        rotY = befRadian;
                        break;
                    }
                    else
                    {
                        if ((iIterator % 2) == 0)
                        {
                            befRadian = y + offset;
                        }
                        else
                        {
                            befRadian = y - offset;
                            offset += perDeg;
                        }
                    }
                    ++iIterator;
                }

                // If the search steps past every known key, or y was never a key, that angle is
                // added as a new taken slot.
                if (!recVector3Dic.ContainsFloatKey(ref befRadian))
                {
                    rotY = befRadian;
                    recVector3Dic.Add(befRadian, true);
                }
            }
            else
            {
                rotY = y;
                recVector3Dic[y] = true;
            }

            Quaternion rot = Quaternion.identity;
            rot.eulerAngles = new Vector3(0, rotY, 0);
			return rot;
        }



        private int CalculateOnAttackPos(Vector3 thisFlagPos,Vector3 targetFlagPos ,float thisRadius ,float maxAttackScope, TeamMember mem,int enemyCount)
        {
            float fixedValue = 3;

            // radiusA is a member's radius plus a crowd offset. radiusC is the squared distance
            // between the two flags, not a radius.
            float radiusA = mem.GetRadius()+ Welvavex.Logic.BattleTeam.BattleTeamUtil.GetCrowdRadiusOffset(maxAttackScope, enemyCount);
            float radiusC = (thisFlagPos - targetFlagPos).sqrMagnitude;
            // Law of cosines for a chord of length 2·radiusA on a circle of radius d: cos θ = 1 -
            // 2r²/d². Example: d 10, r 1 gives 0.98, so θ is about 0.200 rad or 11.5°, one
            // member's width seen from the target.
            float ratio = (2 * radiusC - 4 * radiusA * radiusA)/(2 * radiusC);
            perRad = MathUtil.ACos(ratio);
            perDeg = perRad * 180 / Mathf.PI;
            // Enough slots to span 3π radians. Example: 3π / 0.200 = 47.05, truncated to 47, plus
            // 1 gives 48 slots.
            int maxRectangle = (int)((fixedValue * Mathf.PI) / perRad) + 1;

            float increase = 0;
            float decrease = 0;
            // Slot 0 sits on the line between the flags. The dictionary must not already hold 0,
            // which FixSoldierAttackPos ensures by clearing it.
            recVector3Dic.Add(0, false);
            int iOdd = 0;//奇数
            for (int i = 1; i < maxRectangle; i++)
            {
                if ((i % 2) != 0)//扩大
                {
                    iOdd += 1;
                }
                
                // Alternates sign so keys go -perDeg, +perDeg, -2·perDeg, +2·perDeg and so on,
                // each added as free (false).
                float cur = Mathf.Pow(-1, i) * perDeg;
				float target = 0;
				if (0 > cur)
				{
					decrease += cur;
					target = decrease;
				}
				else
				{
					increase += cur;
					target = increase;
				}
				recVector3Dic.Add(target, false);
            }

            return maxRectangle;
        }

        public virtual bool IsTeamOnPosition()
        {
            bool ret = true;
            // Dead members are skipped. Each living one refreshes its parameters before reporting,
            // and the first member off position makes the result false. An empty or all-dead team
            // counts as on position.
            foreach (ITargetActor mem in ourTeam.GetMemberList())
            {
				if (false == mem.IsAlive())
				{
					continue;
				}
				mem.initParam();
                if (false == mem.IsOnPosition())
				{
					ret = false;
					break;
				}
            }
            
            return ret;
        }

		/// <summary>
		/// 将其他兄弟队友的站位让开
		/// </summary>
		public virtual void MoveAwayOthers()
		{
		}
		
		public void UseSkill(List<ITargetActor> aTargetActors)
		{
            // Skill use is silently skipped when the current skill is not available; RequireTarget
            // tries to make one available beforehand.
            if (this.actorSkillMgr.IsCurrentSkillAvailable())
            {
                this.actorSkillMgr.UseSkill(aTargetActors);
            }		
		}
		
		public void ChangeCurrentSkill(int skillId)
		{
            this.actorSkillMgr.ChangeSkill(skillId);
        }
        public bool RequireAvailableSkill()
        {
            return this.actorSkillMgr.RequireAvailableSkill();
        }

		protected virtual void BuildActionChainDie(out List<ActionBase> actionList, out bool needLoop)
		{
			// The default builders make one-action, non-looping chains; overrides may return
			// longer or looping chains.
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eDead, 0));
			needLoop = false;
		}
		
		protected virtual void BuildActionChainStop(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eStop, 0));
			needLoop = false;
		}
		
		protected virtual void BuildActionChainIdle(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
			needLoop = false;
		}
		
		protected virtual void BuildActionChainMove(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eMove, 0));
			needLoop = false;
		}
		
		public virtual bool EnablePlayTogether(ITargetFlag _target)
		{
			return false;
		}
		
		public virtual void PlayWithMe(ITargetFlag _target)
		{	
		}
		
		public virtual void ReSetTarget(Team _targetTeam)
        {
        }
		public virtual void ReSetTarget(Legion _targetLegion)
        {
        }
        public virtual void Fresh()
        {
        }

        public virtual void NewTarget(Legion newTargetLegion, bool setToTop)
        {
        }

        public virtual void NewCorrectTargetPos(Vector3 targetPos)
        { 
            // Passes our legion and both legion lists to the Knock helper. That helper steers the
            // target position through its callbacks instead of moving the legion directly.
            this.knock.NewCorrectTargetPos(this.OurLegion, this.OurLegionList,this.TargetLegionlist, targetPos);
        }

        public virtual void CorrectTargetPos(ref Vector3 targetPos)//重叠纠正
        {
            if (null != OurLegion && OurLegion.IsAlive())
            {
                Vector3 originPos = OurLegion.GetPosition();
                Vector3 ourPosOffset = Vector3.zero;
                Vector3 alienPosOffset = Vector3.zero;
                float firLen = OurLegion.GetCenterFlag().GetRadius();


                // Friendly overlaps are checked first. Either pass may also rewrite targetPos and
                // stop early when the target lands inside another legion.
                CorrectTargetPos(out ourPosOffset, ref targetPos, firLen, originPos, OurLegionList);
                CorrectTargetPos(out alienPosOffset, ref targetPos, firLen, originPos, TargetLegionlist);

                Vector3 result = ourPosOffset + alienPosOffset;
                if (Vector3.zero != result)
                {
                    // The legion's center flag transform is moved directly by the summed push, and
                    // only when some overlap produced one.
                    OurLegion.GetCenterFlag().GetGameObject().transform.position = originPos + result;
                }
            }
        }


        public virtual void CorrectTargetPos(out Vector3 firstPos, ref Vector3 targetPos, float aOurRadius, Vector3 ourPos, List<Legion> legionList)//重叠纠正
        {
            firstPos = Vector3.zero;
            if (null != legionList)
            {
                foreach (Legion legion in legionList)
                {
                    if (null != legion && legion.IsAlive())
                    {
                        // Our own legion is skipped so it never pushes against itself.
                        if (legion == OurLegion)
                        {
                            continue;
                        }

                        float bRadius = legion.GetCenterFlag().GetRadius();
                        float radiusSum = aOurRadius + bRadius;
                        Vector3 bPos = legion.GetPosition();
                        float distanceSqr1 = (bPos - ourPos).sqrMagnitude;//两军团圆心的距离
                        float radiusSqr = radiusSum * radiusSum + 0.1f;
                        // The legions overlap when the squared center distance is below the
                        // squared radius sum. The extra 0.1 counts near-touching pairs as
                        // overlapping too.
                        if (distanceSqr1 < radiusSqr)
                        {
                            float distanceSqr2 = (bPos - targetPos).sqrMagnitude;//目标重合的距离2
                            float modSqr = bRadius * bRadius;//目标的半径
                            if (distanceSqr2 < modSqr)//目标点重合
                            {
                                // A target point inside the other legion is moved to that legion's
                                // edge along its direction toward us, at the full radius sum, and
                                // scanning stops there.
                                targetPos = (ourPos - bPos).normalized * radiusSum + bPos;//修正目标在
                                return;
                            }

                            // pushVec moves us from where we are to exactly the touching distance.
                            // Example: our radius 2, theirs 3, us at the origin and them at
                            // (3,0,0) gives (-2,0,0), which leaves the centers 5 apart.
                            Vector3 pushVec = (ourPos - bPos).normalized * radiusSum - ourPos + bPos;
                            // The push is rotated by MathUtil.RightAngleQua and flipped if needed
                            // so that it leans toward the side where targetPos lies.
                            Vector3 sidePush = MathUtil.RightAngleQua * pushVec;


                            Vector3 targetFromB = targetPos - bPos;
                            float sideDot = Vector3.Dot(sidePush, targetFromB);
                            if (sideDot < 0)
                            {
                                sidePush = -sidePush;
                            }


                            Vector3 vecNarrow = sidePush + pushVec;

                            // Offsets from every overlapping legion add up, so several neighbours
                            // combine into one push.
                            firstPos = firstPos + vecNarrow;
                        }
                    }
                }
            }
        }


        protected virtual void BreakCurActionChain()
        { 
        }
  
        protected virtual void InitHate()
        {
			if(null != hateLevel)
			{
			}
		}

        #region internal function

        public float GetSupriseAttackBuff()
        {
            float ret = 1f;

            Legion eneLegion = this.TargetLegion;

            // Without a living target legion, or when either legion is a building, the multiplier
            // stays 1.
            if (null == eneLegion || null == eneLegion.GetCenterFlag() || false == eneLegion.IsAlive())
            {
                return ret;
            }


            if (ETeamType.eBuilding == eneLegion.mKind || ETeamType.eBuilding == OurLegion.mKind)
            {
                return ret;
            }

			if (null == roleCommonObj || !roleCommonObj.thisActor.IsAlive())
            {
                return ret;
            }

            GameObject ourObj = this.OurLegion.GetGameObject();
            GameObject targetObj = eneLegion.GetGameObject();

            if (null != ourObj && null != targetObj)
            {
                Vector3 fron = ourObj.transform.forward;
                 targetTeamFoward = targetObj.transform.forward;

                // A positive dot product means both legions face the same general way, so we are
                // striking from behind. Example: both facing +z gives a dot of 1 and a multiplier
                // of 2; perpendicular facings give 0 and 1.
                if (0f < Vector3.Dot(fron,targetTeamFoward))
                {
                    ret = 2f;// 奇袭buff系数
                }
            }

            return ret;
        }

        protected virtual void ReportToFlag(string cmd, BrainCmdParameter param)
		{
			// Commands are forwarded to the legion's center flag unless this brain is itself a
			// legion flag, which would otherwise send the command back to itself.
			if (null != OurLegion && null != OurLegion.GetCenterFlag() && this.IsFlag() != EFlagType.eLegion)
			{
				// param must be non-null. Its TargetLegion is filled from the target team's legion
				// only while that team is alive.
				if(null != param.TargetParamTeam && param.TargetParamTeam.IsAlive())
				{
					param.TargetLegion = param.TargetParamTeam.OurLegion;
				}
				OurLegion.GetCenterFlag().ExeCmd(cmd, param);
			}
		}
		
        private bool CheckNextState(EBrainState nextState)
        {
            bool ret = false;

            // Transition table. From init and destroy nothing is allowed. Idle, offense and
            // defense may move anywhere except init and destroy. Dead and victory may only move to
            // destroy. eAttack falls to the default and allows nothing.
            switch (currentState)
            {
                case EBrainState.eInit:
                    break;
                case EBrainState.eIdle:
				case EBrainState.eOffense:
				case EBrainState.eDefense:
                    if (EBrainState.eInit != nextState && EBrainState.eDestroy != nextState)
                    {
                        ret = true;
                    }
                    break;
                case EBrainState.eDead:
                case EBrainState.eVictory:
                    if (EBrainState.eDestroy == nextState)
                    {
                        ret = true;
                    }
                    break;
                case EBrainState.eDestroy:
                    break;
                default:
                    break;
            }

            return ret;
        }

        public ERoleAction GetActionType()
        { 
            return this.actionChainMgr.GetActionType(); 
        }
        #endregion

        #endregion

        protected ActionChainMgr actionChainMgr;
        protected ActorSkillMgr actorSkillMgr;
        protected global::Welvavex.Logic.BattleTeam.Imple.Team targetTeam;
        protected global::Welvavex.Logic.BattleTeam.Imple.Team ourTeam;
        protected Legion targetLegion;
        protected Legion ourLegion;
        /// <summary>
        /// Set to eInit by Init, to eOffense by target selection and to eDefense by AddEngageList.
        /// </summary>
        protected EBrainState currentState;
        private EBrainState nextState;
        /// <summary>
        /// Alive member count of the target team at the last refresh. A different count triggers a
        /// damage recompute.
        /// </summary>
        private int curTeamMemberCount;
        private float perRad;
        /// <summary>
        /// Slot width in degrees (perRad in radians), set by CalculateOnAttackPos and read by
        /// FixSoldierAttackPos and GetMemPos.
        /// </summary>
        private float perDeg;
        private float ourAttackScopeReci;
        /// <summary>
        /// Target team size, or 99 with no target, passed to the crowd-radius and crowd-level
        /// helpers.
        /// </summary>
        private int enemyCount;
        private Vector3 debugTargetPos = Vector3.zero;

        protected Dictionary< int,int > hateLevel = new Dictionary<int, int>();
        /// <summary>
        /// Threat entries. They are pruned lazily by HasEnableHate and RequireDefenseTarget, and
        /// consumed first-alive-first.
        /// </summary>
        protected BrainCmdParamList hateList = new BrainCmdParamList();
        /// <summary>
        /// Actors currently engaging this one. Others add to it through AddEngageList when they
        /// pick this actor in RequireTarget.
        /// </summary>
        protected List<ITargetActor> engageList = new List<ITargetActor>();

        private Vector3 mTargetBasePos = MathUtil.Vector3zero;
        public Vector3 TargetBasePos
        {
            get { return mTargetBasePos; }
            set { mTargetBasePos = value; }
        }


        private Vector3 mDefensePos =  MathUtil.Vector3zero;
        public Vector3 DefensePos
        {
            get { return mDefensePos; }
            set { mDefensePos = value; }
        }

        protected List<Team> targetTeamList = new List<Team>();
		protected List<Legion> targetLegionList = new List<Legion>();
        protected List<Team> ourTeamList = new List<Team>();
		private List<Legion> ourLegionList = new List<Legion>();

		/// <summary>
		/// The enemy legion list that CorrectTargetPos and NewCorrectTargetPos avoid.
		/// </summary>
		public List<Legion> TargetLegionlist
        {
            get {return this.targetLegionList;}
            set {this.targetLegionList = value;}
        }

        /// <summary>
        /// The friendly legion list scanned for overlaps, including building legions in the Knock
        /// building check.
        /// </summary>
        public List<Legion> OurLegionList
        {
            get {return this.ourLegionList;}
            set {this.ourLegionList = value;}
        }
        protected List<Team> buildingTeamlist = new List<Team>();
        public List<Team> BuildingTeamList
        {
            get {return this.buildingTeamlist;}
            set {this.buildingTeamlist = value;}
        }
        protected List<Team> targetBuildingTeamList = new List<Team>();
        public List<Team> TargetBuildingTeamList
        {
            get { return this.targetBuildingTeamList; }
            set { this.targetBuildingTeamList = value; }
        }

        public Legion TargetLegion
        {
            get { return this.targetLegion; }
            set { this.targetLegion = value; }
        }

        public Legion OurLegion
        {
            get { return this.ourLegion; }
            set { this.ourLegion = value; }
        }

		/// <summary>
		/// A value of -1 means no target defense has been cached; see SetTargetTeam and
		/// FreshTargetProperty.
		/// </summary>
		private float curTargetMgDef = -1;
		private float curTargetPhDef = -1;
        private float surpriseAtk = 1;
        /// <summary>
        /// The forward vector last measured by GetSupriseAttackBuff, compared each refresh to spot
        /// a turn.
        /// </summary>
        private Vector3 targetTeamFoward = Vector3.zero;
        /// <summary>
        /// Filled on a team flag's brain by FixSoldierAttackPos, keyed by soldier. It is public so
        /// member brains can read their slot rotation in GetAttackPos.
        /// </summary>
        public Dictionary<Actor, Quaternion> soldierAttackPosDic = new Dictionary<Actor, Quaternion>();

        /// <summary>
        /// Maps a slot angle in degrees to whether a soldier has taken it. Lookups tolerate
        /// mDisError so nearby angles match.
        /// </summary>
        public class PosDictionary : Dictionary<float, bool>
        {
            private float disError;
            public PosDictionary() : base()
            {
            }
            public float mDisError
            {
                get { return disError; }
                set { disError = value; }
            }
            /// <summary>
            /// Looks for an exact key first, then the first key in enumeration order within
            /// disError that is not of the opposite sign; zero pairs with either sign. A match
            /// rewrites key to the stored one. Example with disError 10 and keys 0 and 10: 14 snaps
            /// to 10, -3 snaps to 0, and 3 never matches a key of -5.
            /// </summary>
            public bool ContainsFloatKey(ref float key)
            {
                if (this.ContainsKey(key))
                {
                    return true;
                }

                float dis =  0f;
                foreach (float temp in this.Keys)
                {
                    if (temp * key < 0)
                    {
                        continue;
                    }
                    dis = key - temp;
                    if (dis < 0)
                    {
                        dis *= -1;
                    }
                    if (dis <= disError)
                    {
                        key = temp;
                        return true;
                    }
                }

                return false;
            }
		}
        /// <summary>
        /// The slot table, rebuilt on each FixSoldierAttackPos call and marked as GetMemPos hands
        /// out slots.
        /// </summary>
        private PosDictionary recVector3Dic = new PosDictionary();

        public Knock knock = new Knock();


        /// <summary>
        /// Keeps the state of the overlap-avoidance steering. Owners attach onKnockUpdate to apply
        /// a push and say whether another step follows, and onKnockEnd to learn when avoidance
        /// stops.
        /// </summary>
        public class Knock
        {
            public const float StepRatio = 3f;

            /// <summary>
            /// Holds EKnockType flags, combined bitwise and tested with Attention.
            /// </summary>
            public int knockType; //试探避让类型

            /// <summary>
            /// Holds the squared length of the largest push found during one CheckKnock scan; it is
            /// set back to 0 after each scan.
            /// </summary>
            public float maxKnockLen;  //试探后最大避让方向矢量长度 但是叠加到试探方向量初始值
            public Vector3 knockForward = MathUtil.Vector3zero;//避让方向
            /// <summary>
            /// Vector3.up is the sentinel for "no side chosen yet" in CalPosAfterOffser.
            /// </summary>
            Vector3 forwardOffset;//避让方方向偏置

            public Knock()
            {
                ReSet();
            }

            public bool isActive { get; set; }

            public OnKnockEnd onKnockEnd { get; set; }

            public OnKnockUpdate onKnockUpdate { get; set; }

            /// <summary>
            /// Only offset and knockRadius reach the callback. Without a callback the result is
            /// false, which ends any active avoidance.
            /// </summary>
            public bool UpdateTarget(Vector3 offset, float knockRadius, Vector3 aTargetPos, Vector3 ourPos)
            {
                if (null != onKnockUpdate)
                {
                    return onKnockUpdate(offset, knockRadius);
                }
                return false;
            }
     
            public void End()
            {
                // The push record is cleared before the end callback runs.
                ClearKnockRec();

                if (null != onKnockEnd)
                {
                    onKnockEnd(); 
                }
            }


            public void ReSet()
            {
                knockType = (int)EKnockType.eNone;
                ClearForwardRecord();
                this.isActive = false;
                ClearKnockRec();
                // ReSet also drops both callbacks, so an owner must attach them again after a
                // reset.
                onKnockUpdate = null;
                onKnockEnd = null;
            }

            public void ClearKnockRec()
            {
                knockForward = MathUtil.Vector3zero;
                maxKnockLen = 0;
            }
            public void ClearForwardRecord()
            {
                forwardOffset = UnityEngine.Vector3.up;
            }

            public void NewCorrectTargetPos(Legion aOurLegion,List<Legion> aOurLegionList, List<Legion> aTargetLegionList, Vector3 targetPos)
            {
                bool needCorrectTargetPos = true;

                Vector3 onlyOurPosOffset = MathUtil.Vector3zero;
                Vector3 onlyAlienPosOffset = MathUtil.Vector3zero;
                Vector3 allPosOffset = MathUtil.Vector3zero;
                Vector3 newTargetOffset = MathUtil.Vector3zero;
                float knockRadius = 0f;

                // eNone turns avoidance off: any running avoidance ends below.
                if (this.knockType == (int)EKnockType.eNone)
                {
                    needCorrectTargetPos = false;
                }
                else
                {
                    // eAll, eOnlyEnemy and eOnlyOurs are tested in that order and only the first
                    // set flag is used. Example: knockType 6 (ours and enemy) fails the eAll test
                    // and runs only the enemy check.
                    if (Attention(EKnockType.eAll, this.knockType))
                    {
                        needCorrectTargetPos = CheckKnock(ref allPosOffset, aOurLegion.GetCenterFlag().GetRadius(),
                               aOurLegion.GetPosition(), aOurLegionList, aTargetLegionList, aOurLegion, out knockRadius, targetPos);
                    }
                    else if (Attention(EKnockType.eOnlyEnemy, this.knockType))
                    {
                        CheckKnock(ref onlyAlienPosOffset, aOurLegion.GetCenterFlag().GetRadius(), aOurLegion.GetPosition(),
                                aTargetLegionList, aOurLegion, out knockRadius, targetPos, false);

                        needCorrectTargetPos = onlyAlienPosOffset != MathUtil.Vector3zero;
                        newTargetOffset = GetLegionListCenter(aTargetLegionList, false);
                        allPosOffset = onlyAlienPosOffset;
                    }
                    else if (Attention(EKnockType.eOnlyOurs, this.knockType))
                    {
                        CheckKnock(ref onlyOurPosOffset, aOurLegion.GetCenterFlag().GetRadius(), aOurLegion.GetPosition(),
                                aOurLegionList, aOurLegion, out knockRadius, targetPos,false);

                        needCorrectTargetPos = onlyOurPosOffset != MathUtil.Vector3zero;
                        newTargetOffset = GetLegionListCenter(aOurLegionList, false);
                        allPosOffset = onlyOurPosOffset;
                    }
                  
                    // Building avoidance is tested independently. When a building in our list
                    // overlaps, its push replaces the one chosen above.
                    if (Attention(EKnockType.eAllBuilding, this.knockType))
                    {
                        Vector3 building = MathUtil.Vector3zero;
                        CheckKnock(ref building, aOurLegion.GetCenterFlag().GetRadius(), aOurLegion.GetPosition(),
                                aOurLegionList, aOurLegion, out knockRadius, targetPos, true);
                        if (building != MathUtil.Vector3zero)
                        {
                            needCorrectTargetPos = true;
                            newTargetOffset = GetLegionListCenter(aOurLegionList, true);
                            allPosOffset = building;
                        }
                    }
                  
                }

                if (!needCorrectTargetPos)
                {
                    if (isActive)
                    {
                        End();
                        isActive = false;
                    }
                    return;
                }
                // The callback decides whether there is a next step. true marks avoidance active;
                // false ends it if it was running.
                bool hasNextWavePos = UpdateTarget(allPosOffset, knockRadius, targetPos, aOurLegion.GetPosition());
                if (hasNextWavePos)
                {
                    if (!isActive)
                    {
                        isActive = true;
                    }
                }
                else
                {
                    if (isActive)
                    {
                        End();
                        isActive = false;
                    }
                }
            }
            //避让类型选择
            public bool Attention(EKnockType kType, int curkType)
            {
                // True when every bit of kType is set in curkType. For eNone (0) this is always
                // true, so eNone is tested by equality instead.
                if ((((int)kType) & curkType) == (int)kType)
                {
                    return true;
                }
                return false;
            }



            public bool CheckKnock(ref Vector3 resultV3, float aOurRadius, Vector3 ourPos, List<Legion> ourList, List<Legion> enemyList, Legion aOurLegion, out float knockRadius, Vector3 targetPos)
            {
                float otherRadius = 0;
                float enemyRadius = 0;

                Vector3 otherPosOffset = MathUtil.Vector3zero;
                Vector3 enemyOffset = MathUtil.Vector3zero;
                knockRadius = 0;

                // Friendly and enemy legions are scanned separately. The larger push wins together
                // with its radius; on a tie the enemy push is kept, and false means neither
                // overlapped.
                CheckKnock(ref otherPosOffset, aOurRadius, ourPos, ourList, aOurLegion, out otherRadius, targetPos, false);
                CheckKnock(ref enemyOffset, aOurRadius, ourPos, enemyList, aOurLegion, out enemyRadius, targetPos, false);

                resultV3 = enemyOffset;
                knockRadius = enemyRadius;
                if (MathUtil.Vector3zero == otherPosOffset && MathUtil.Vector3zero == enemyOffset)
                {
                    return false;
                }

                if (otherPosOffset.sqrMagnitude > enemyOffset.sqrMagnitude)
                {
                    resultV3 = otherPosOffset;
                    knockRadius = otherRadius;
                }
                return true;
            }

            public void CheckKnock(ref Vector3 newTargetPos, float aOurRadius, Vector3 ourPos, List<Legion> legionList, Legion	aOurLegion, out float knockRadius, Vector3 targetPos, bool isBuilding = false)//重叠纠正
            {
                newTargetPos = MathUtil.Vector3zero;

                Vector3 averageVec = MathUtil.Vector3zero;
                Vector3 nullPos = MathUtil.Vector3zero;
                Vector3 forward = MathUtil.Vector3zero;
                knockRadius = 0f;
                if (null != legionList)
                {
                    foreach (Legion legion in legionList)
                    {
                        if (null != legion && legion.IsAlive())
                        {
                            if (legion == aOurLegion)
                            {
                                continue;
                            }

                            // The XOR keeps only building legions when isBuilding is true, and
                            // only non-building legions otherwise.
                            if (isBuilding ^ (ETeamType.eBuilding == legion.mKind)) { continue; }
                            // The legion we are attacking is never pushed against.
                            if ((null != aOurLegion && null != aOurLegion.TargetLegion && aOurLegion.TargetLegion == legion)) { continue; }

                            float bRadius = legion.GetCenterFlag().GetRadius();
                            float radiusSum = aOurRadius + bRadius;
                            Vector3 bPos = legion.GetPosition();
                            float distanceSqr1 = (bPos - ourPos).sqrMagnitude;//两军团圆心的距离
                            float radiusSqr = radiusSum * radiusSum + 0.1f;
                            if (distanceSqr1 < radiusSqr)
                            {
                                // Unlike the outer CorrectTargetPos, this push is the full
                                // radius-sum vector pointing from the other legion toward us.
                                // Exactly coincident centres normalise to zero and never win.
                                Vector3 pushVec = (ourPos - bPos).normalized * radiusSum;
                             

                                // The longest push is kept. Example with our radius 2: an
                                // overlapping neighbour of radius 3 gives 25 squared, beating a
                                // radius-1 neighbour at 9. knockRadius keeps the largest
                                // overlapping neighbour radius, which may belong to a different
                                // legion.
                                if (pushVec.sqrMagnitude > maxKnockLen)
                                {
                                    newTargetPos = pushVec;
                                    maxKnockLen = pushVec.sqrMagnitude;
                                }
                                if (bRadius > knockRadius)
                                {
                                    knockRadius = bRadius;
                                }
                            }
                        }
                    }
                    // Reset so the next scan compares from zero.
                    maxKnockLen = 0;
                }
            }


            public static Vector3 GetLegionListCenter(List<Legion> legionList, bool isBuilding = false)
            {
         
                int count = 0;
                Vector3 lastCenter = MathUtil.Vector3zero;
                foreach (Legion legion in legionList)
                {
                    if (null != legion && legion.IsAlive())
                    {
                        // Same building filter as CheckKnock. The list must be non-null, because
                        // foreach over null throws.
                        if (isBuilding ^ (ETeamType.eBuilding == legion.mKind)) { continue; }
                        count++;
                        lastCenter += legion.GetPosition();
                    }
                }

                // Averages the positions by multiplying with the MathUtil.OneDivIndex entry for
                // the count instead of dividing.
                float oneDivIndex = MathUtil.OneDivIndex[count];
                lastCenter *= oneDivIndex;
                return lastCenter;
            }

            public void CalPosAfterOffser(ref Vector3 newTargetOffset, Vector3 ourPos, Vector3 lastTargetPos, float radius)
            {
                Vector3 lastTargetOffset = (lastTargetPos - ourPos).normalized;
                Vector3 offset = newTargetOffset.normalized;

                // Compares our heading toward the last target with the push direction: positive
                // means they agree, zero means perpendicular, negative means opposed.
                float val = Vector3.Dot(lastTargetOffset, offset);

                Vector3 retOffset = MathUtil.Vector3zero;
                float step = StepRatio;//回退角步进
                if (0f < val)
                {
                }
                else
                {
                    if (val == 0f)
                    {
                        // A perpendicular push gives a sideways offset, Cross(up, dir) × radius.
                        // Example: dir (0,0,1) gives (1,0,0) × radius.
                        newTargetOffset = UnityEngine.Vector3.Cross(UnityEngine.Vector3.up, (lastTargetOffset)) * radius;
                        return;
                    }
                    // First opposed push: pick the side facing the push, head 5 units forward plus
                    // 5 to that side, and remember side × radius in forwardOffset.
                    if (Vector3.up == forwardOffset)
                    {

                        retOffset = Vector3.Cross(Vector3.up, lastTargetOffset);
                        if (Vector3.Dot(offset, retOffset) < 0)
                        {
                            retOffset = -retOffset;
                        }
                        //第一次找出左：右 来回路线优化矢量
                        newTargetOffset = lastTargetOffset * 5f + retOffset * 5f;
                        forwardOffset = retOffset * radius;
                    }
                    else
                    {
                        Vector3 lastNewOffsetNormal = forwardOffset.normalized;
                        float lastNewOffsetMagnitude = forwardOffset.magnitude;
                        float dotVal = Vector3.Dot(lastNewOffsetNormal, offset);
                        if (0f <= dotVal)
                        {
                            // When the push agrees with the remembered side, a side that has
                            // turned almost directly against the heading (dot at or below -0.99)
                            // is realigned along the heading with the same length.
                            if (Vector3.Dot(lastTargetOffset, lastNewOffsetNormal) <= -0.99)
                            {
                                forwardOffset = lastTargetOffset * lastNewOffsetMagnitude;
                            }
                            newTargetOffset = lastTargetOffset * radius + forwardOffset;
                        }
                        else
                        {
                            // A push against the remembered side with radius more than 5 beyond it
                            // restarts from scratch. After ClearForwardRecord the recursive call
                            // takes the first-time branch, so it goes only one level deep.
                            if (radius - lastNewOffsetMagnitude > 5f)
                            {
                                ClearForwardRecord();
                                CalPosAfterOffser(ref newTargetOffset, ourPos, lastTargetPos, radius);
                                return;
                            }
                            else
                            {
                                // Otherwise sidestep perpendicular to the push, flipped to agree
                                // with the remembered side, plus that side offset.
                                retOffset = Vector3.Cross(Vector3.up, offset.normalized);
                                if (Vector3.Dot(forwardOffset, retOffset) < 0f)
                                {
                                    retOffset = -retOffset;
                                }
                                newTargetOffset = retOffset + forwardOffset;
                            }
                        }
                    }
                    return;


                }


                // Reached only when the push agrees with the heading: the offset is simply the
                // vector to the last target.
                newTargetOffset = lastTargetPos - ourPos;
            }


            public delegate void OnKnockEnd();
            /// <summary>
            /// Return true when there is a next avoidance step, which keeps the Knock active.
            /// </summary>
            public delegate bool OnKnockUpdate(Vector3 offset, float knockRadius);
        }

        /// <summary>
        /// States checked by CheckNextState; only eInit, eOffense and eDefense are assigned in this
        /// class.
        /// </summary>
        protected enum EBrainState
        {
            eInit,//初始化
            eIdle,//空闲
            eOffense,//进攻
            eAttack,//交战
            eDefense,//防守
            eDead,//死亡
            eVictory,//胜利
            eDestroy//销毁
        };

        /// <summary>
        /// Power-of-two values, so several kinds can be combined in knockType and tested with
        /// Attention.
        /// </summary>
        public enum EKnockType
        {
            eNone = 0,
            eAll = 1,
            eOnlyOurs = 2,
            eOnlyEnemy = 4,
            eAllBuilding = 8
        }

        //移动类型
        private enum MoveType
        {
            eNone,
            eTurnAround,
            eTurnNear
        };
    }
}

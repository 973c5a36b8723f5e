/*
 * Applies a configured skill effect from one hero actor to a list of target actors: direct damage,
 * damage or healing spread over timer ticks, temporary stat buffs or debuffs, or one of four
 * combinations. CreateSkillDamage picks the path from data.skill_type, either at once or after a
 * delay timer replays the stored arguments. Per-legion damage and heal totals go into
 * flyNumParamDic so that each legion shows one floating number; that dictionary also marks legions
 * already handled in the current pass. Damage-over-time, heal-over-time and buff/debuff each keep
 * one set of instance fields and one timer id. Starting a new effect of the same kind replaces the
 * old one, and the buff and debuff paths share the same set.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.Stage;
using System.Collections.Generic;
using UnityEngine;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Logic.Skill.Impl
{
    using CoDef = Welvavex.Logic.Role.CoDef;
    //计算技能伤害
    public class SkillDamageCal
    {
        //===========================================
        private ITargetActor aHeroActor;
        /// <summary>
        /// Together with aHeroActor, aReceivers and aGoEffectCenter, holds the arguments of the
        /// latest delayed CreateSkillDamage call until CreDamageDelay replays them. A second
        /// delayed call made before the first timer fires overwrites them.
        /// </summary>
        private skill_active_info_data_Extend aData;
        private List<ITargetActor> aReceivers;
        private Vector3 aGoEffectCenter;
        //===========================================

        //===扣血DOT==================================
        private float damageOverTimeIndex = 0f;
        /// <summary>
        /// Damage-over-time state, set by StartDamageOverTimer and read on every tick by
        /// PorcessDamageOverTime. Only one damage-over-time effect runs per instance, so a new
        /// start replaces these targets.
        /// </summary>
        private ITargetActor heroActor_DamageOverTime;
        private skill_active_info_data_Extend data_DamageOverTime;
        private List<ITargetActor> receiverList_DamageOverTime;
        //===========================================


        //=====属性Buff加成===========================
        //缓存施加buff的属性
        private int[,] myBuffAttProRec;

        /// <summary>
        /// Per-legion running total of floating numbers, truncated to int on each add: negative for
        /// damage, positive for heals. It is cleared after every release. Within a pass,
        /// HasRecordThisGo also uses it to tell whether a legion was already handled.
        /// </summary>
        private Dictionary<ITargetFlag, int> flyNumParamDic = new Dictionary<ITargetFlag, int>();
        /// <summary>
        /// Id of the repeating damage tick timer. The value -1 means no timer has been created yet.
        /// </summary>
        private int damageOverTime_TempTimerId = -1;
        //===========================================

        private Dictionary<ITargetActor, float> receiverListDamage = new Dictionary<ITargetActor, float>();

        //===属性BUff=================================
        //时间控制
        private int myBuffTimerId = -1;
        /// <summary>
        /// Counts heal ticks done since TreatmentOverTime began. ProcessTreatMentOverTime stops the
        /// timer once it reaches data_TreatmentOverTime.Duration.
        /// </summary>
        private float treatmentOverTimeIndex = 0f;
        /// <summary>
        /// Center flags that currently hold a buff or debuff from this instance, in the order they
        /// were applied. Row i of myBuffAttProRec belongs to entry i. MyBuff and EnemyDeBuff share
        /// this list, so one can cancel the other.
        /// </summary>
        private List<ITargetFlag> myBuffReceiverflagList = new List<ITargetFlag>();
        //===========================================

        //===加血Hot==================================
        private skill_active_info_data_Extend data_TreatmentOverTime;
        /// <summary>
        /// Heal-over-time state captured by TreatmentOverTime and replayed on every tick by
        /// ProcessTreatMentOverTime.
        /// </summary>
        private List<ITargetActor> receiverList_TreatmentOverTime;
        private int treatmentOverTime_TempTimerId = -1;
        private ITargetActor treatMentOverTimeHeroActor;
        /// <summary>
        /// Fraction of the full heal applied per tick, 1/Duration. It is passed to TreatMent as
        /// duration_Rec, where -1 would mean a one-off heal.
        /// </summary>
        private float treamMentOverTimeDuration_Reciprocal = -1f;
        //===========================================


        public SkillDamageCal()
        {
        }


        /// <summary>
        /// Entry point. It dispatches on data.skill_type (0 to 9) to one effect routine. Only type
        /// 0 sets the returned value from DirectDamage. Every other type, any unknown type, an
        /// empty receiver list and the delayed path all return 0.
        /// </summary>
        public int CreateSkillDamage(ITargetActor heroActor, skill_active_info_data_Extend data,
            List<ITargetActor> receivers, Vector3 goEffectCenter, int delayCreatTime = -1)
        {
            // A positive delay stores the arguments in fields and schedules CreDamageDelay. That
            // call re-enters this method with the default delay of -1, so the effect then runs at
            // once and is not delayed again.
            if (delayCreatTime > 0)
            {
                int tempTimerId = -1;
                aHeroActor = heroActor;
                aData = data;
                aReceivers = receivers;
                aGoEffectCenter = goEffectCenter;
                Logger.Assert(false," delayCreatTime " + delayCreatTime.ToString());
                TimerFactory.GetInstance().CreateAndStart(delayCreatTime, CreDamageDelay, out tempTimerId, false, true, true);
                return 0;
            }

            // Stays 0 unless case 0 assigns the DirectDamage result.
            int Hurt = 0;

            //计算技能伤害
            if (null == receivers || 0 >= receivers.Count)
            {
                // Null or empty receivers end the call before any effect, timer or floating number
                // is produced.
                return 0;
            }
            // The combined cases run two routines in a fixed order. Because buff and debuff share
            // myBuffTimerId and myBuffAttProRec, case 6 or 8 replaces any buff or debuff this
            // instance still has running.
            switch (data.skill_type)
            {
                //直接伤害
                case 0:
                    {
                        Hurt = DirectDamage(heroActor, data, ref receivers, goEffectCenter);
                        break;
                    }
                //持续伤害
                case 1:
                    {
                        StartDamageOverTimer(heroActor, data, ref receivers);
                        break;
                    }
                //加攻加防
                case 2:
                    {
                        MyBuff(heroActor, data, receivers);
                        break;
                    }
                //减攻减防
                case 3:
                    {
                        EnemyDeBuff(heroActor, data, receivers);
                        break;
                    }
                //直接治疗
                case 4:
                    {
                        DirectTreatment(heroActor, data, receivers);
                        break;
                    }
                //持续治疗
                case 5:
                    {
                        TreatmentOverTime(heroActor, data, receivers);
                        break;
                    }
                //加攻加防 + 持续治疗
                case 6:
                    {
                        MyBuffNTreatmentOverTime(heroActor, data, receivers);
                        break;
                    }
                //持续伤害 + 减攻减防
                case 7:
                    {
                        DamageOverTimeNEnemyDeBuff(heroActor, data, ref receivers);
                        break;
                    }
                //直接伤害 + 减攻减防
                case 8:
                    {
                        DirectDamageNEnemyDeBuff(heroActor, data, ref receivers, goEffectCenter);
                        break;
                    }
                //直接伤害 + 持续伤害
                case 9:
                    {
                        DirectDamageNDamageOverTime(heroActor, data, ref receivers, goEffectCenter);
                        break;
                    }
            }
            return Hurt;
        }

        /// <summary>
        /// Timer callback for the delayed path. It uses the a-prefixed fields, so it always replays
        /// the most recently stored arguments.
        /// </summary>
        void CreDamageDelay()
        {
            CreateSkillDamage(aHeroActor,aData, aReceivers, aGoEffectCenter);
        }
        //直接伤血 碰撞伤害
        public int DirectDamage(ITargetActor heroActor, skill_active_info_data_Extend data,
            ref List<ITargetActor> receiverList, Vector3 goEffectCenter)
        {
            // A missing hero or hero center flag logs and returns 0, because the caster's Property
            // comes from that flag.
            if (null == heroActor || null == heroActor.GetCenterFlag())
            {
                Logger.LogError("DamageOverTime  heroActor is Null!");
                return 0;
            }

            // Caster stats come from the hero's center flag. They feed both the shared soldier
            // damage pool and each hero target's damage.
            Property prop = heroActor.GetCenterFlag().GetProperty();

            //根据健康值排序目标
            RoleUtil.SortActorList(ref receiverList, CoDef.EAttrProType.eHealth);

            int hurt = 0;


            // A skill_atk_type of 2 selects magic attack as the damage base. Any other value
            // selects physical attack.
            CoDef.EAttackBaseType baseType = (data.skill_atk_type == 2
                ? CoDef.EAttackBaseType.eMg_Atk
                : CoDef.EAttackBaseType.ePh_Atk);

            // Total damage pool for soldier targets. It is computed once with no target property
            // and then shared out per legion in the loop below.
            float dam = PropertyUtil.GetCurSkillDamage_Solder(prop, null, data, data.army_ratio, baseType);

            float curTotalDamage = dam;
            // Damage still left in each legion's pool for this call. It is rebuilt on every call,
            // so the pool never carries over between casts.
            Dictionary<ITargetFlag, float> legionDamageLeft = new Dictionary<ITargetFlag, float>();

            for (int i = 0, n = receiverList.Count; i < n; i++)
            {
                ITargetActor receiver = receiverList[i];

                float curDamage = 0f;
                // Heroes take their own computed damage with no health cap. Soldiers draw on their
                // legion's shared pool.
                if (receiver.GetProperty().isHero)
                {
                    //英雄有伤害量
                    if (0 >= data.hero_ratio)
                    {
                        continue;
                    }
                    if (null == receiver.GetCenterFlag())
                    {
                        continue;
                    }
                    // Hero damage is calculated against the target hero's own center-flag
                    // Property, so it can differ for each hero hit.
                    curDamage = PropertyUtil.GetCurSkillDamage_Hero(prop, receiver.GetCenterFlag().GetProperty(), data,
                        data.hero_ratio, baseType);

                    RecordFlyNumParam(receiver.GetLegionCenterFlag(), -1f*curDamage);

                    receiver.OnSkillAttack(heroActor, curDamage);
                }
                else
                {
                    // An army_ratio of zero or less skips soldiers completely, including the
                    // knock-back step at the end of the loop.
                    if (0f >= data.army_ratio)
                    {
                        continue;
                    }

                    ITargetFlag legionFlag = receiver.GetLegionCenterFlag();
                    // The first soldier of a legion starts with the full pool. Later soldiers of
                    // that legion use what is left. The RecordFlyNumParam call below puts the
                    // legion into flyNumParamDic, which makes HasRecordThisGo true for the
                    // following soldiers. A null legion flag never gets recorded, so each such
                    // soldier draws on the full pool.
                    if (!HasRecordThisGo(legionFlag) || !legionDamageLeft.TryGetValue(legionFlag, out dam))
                    {
                        dam = curTotalDamage;
                    }
                    // The pool is capped by health. Example: a pool of 100 over soldiers with
                    // health 30, 50 and 40 deals 30, then 50, then the 20 left, then 0 to any
                    // further soldier.
                    if (dam >= receiver.GetProperty().mHealth)
                    {
                        curDamage = receiver.GetProperty().mHealth;
                    }
                    else
                    {
                        curDamage = dam;
                    }
                    RecordFlyNumParam(receiver.GetLegionCenterFlag(), -1f * curDamage);

                    // Subtracts what this soldier took, so the next soldier of the legion receives
                    // only the leftover.
                    dam -= curDamage;
                    if (null != legionFlag)
                    {
                        legionDamageLeft[legionFlag] = dam;
                    }

                    receiver.OnSkillAttack(heroActor, curDamage);
                }

                // goEffectCenter is a Vector3 value copy. Setting its y to each receiver's height
                // keeps the move level for that target and does not change the caller's vector.
                goEffectCenter.y = receiver.GetPosition().y;

                // Only receivers that took damage reach this line. Targets skipped by the ratio or
                // flag checks are not moved.
                receiver.SetSkillMove(goEffectCenter, data.atk_range);
            }


            // Shows one summed number per legion at that legion's floating-number location, then
            // empties the shared dictionary.
            ReleaseFlyNumParamRecord(heroActor);//将记录的飘血统一播出来
            return hurt;
        }

        /// <summary>
        /// Returns true only for a non-null flag that already has a pending floating-number entry,
        /// meaning this legion was already handled in the current pass.
        /// </summary>
        public bool HasRecordThisGo(ITargetFlag locFlag)
        {
            if (null == locFlag
                || null == flyNumParamDic
                || !flyNumParamDic.ContainsKey(locFlag))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A null flag is ignored. Repeated calls for the same legion add up, so one floating
        /// number shows that legion's total.
        /// </summary>
        public void RecordFlyNumParam(ITargetFlag locFlag, float num)
        {
            if (null == locFlag)
            {
                return;
            }
            if (flyNumParamDic.ContainsKey(locFlag))
            {
                // Each value is truncated to int before it is summed. For example, -12.7 followed
                // by -3.6 stores -15, not -16.
                flyNumParamDic[locFlag] += (int)num;
            }
            else
            {
                flyNumParamDic.Add(locFlag, (int)num);
            }
        }
        /// <summary>
        /// Flags with no floating-number location are skipped, but their entries are still cleared,
        /// so a total never carries into a later release.
        /// </summary>
        public void ReleaseFlyNumParamRecord(ITargetActor heroActor,
            EFlyType eFlyType = EFlyType.eSC3)
        {
            if (null == flyNumParamDic || 0 >= flyNumParamDic.Count)
            {
                return;
            }

            foreach (KeyValuePair<ITargetFlag, int> kv in flyNumParamDic)
            {
                if (null != kv.Key.GetFlyNumLoc())
                {
                    SkillBase.DamageFlyNum(kv.Value, kv.Key.GetFlyNumLoc(),
                        heroActor.GetActorPlayerSide(), eFlyType);
                }
            }
            // Emptying the dictionary after the display resets HasRecordThisGo for the next damage
            // or heal pass.
            ClearFlyNumParam();
        }

        /// <summary>
        /// Clears every pending floating-number total. It does nothing when the dictionary is
        /// already empty.
        /// </summary>
        public void ClearFlyNumParam()
        {
            if (null == flyNumParamDic || 0 >= flyNumParamDic.Count)
            {
                return;
            }
            flyNumParamDic.Clear();
        }

        //持续伤血
        private void DamageOverTime(ITargetActor heroActor, skill_active_info_data_Extend data,
            ref List<ITargetActor> receiverList)
        {
            // One tick of damage over time. It uses the same legion-pool logic as DirectDamage,
            // but it shows its numbers through DamageOverTimeFlyNum and does not move targets.
            if (null == heroActor || null == heroActor.GetCenterFlag())
            {
                Logger.LogError("DamageOverTime  heroActor is Null!");
                return;
            }

            Property prop = heroActor.GetCenterFlag().GetProperty();

            //根据健康值排序目标
            RoleUtil.SortActorList(ref receiverList, CoDef.EAttrProType.eHealth);

            CoDef.EAttackBaseType baseType = (data.skill_atk_type == 2
                ? CoDef.EAttackBaseType.eMg_Atk
                : CoDef.EAttackBaseType.ePh_Atk);

            // The soldier pool here is computed from heroActor.GetProperty(), while hero-target
            // damage below uses the center-flag Property held in prop.
            float dam = PropertyUtil.GetCurSkillDamage_Solder(heroActor.GetProperty(), null, data, data.army_ratio,
                baseType);

            float curTotalDamage = dam;
            Dictionary<ITargetFlag, float> legionDamageLeft = new Dictionary<ITargetFlag, float>();

            // Receivers are re-sorted by health on every tick, so the pool goes first to whichever
            // soldiers rank first at that moment.
            for (int i = 0, n = receiverList.Count; i < n; i++)
            {
                ITargetActor receiver = receiverList[i];


                float curDamage = 0f;
                if (receiver.GetProperty().isHero)
                {
                    if (0 >= data.hero_ratio)
                    {
                        continue;
                    }
                    if (null == receiver.GetCenterFlag())
                    {
                        continue;
                    }
                    curDamage = PropertyUtil.GetCurSkillDamage_Hero(prop, receiver.GetCenterFlag().GetProperty(), data,
                        data.hero_ratio, baseType);

                    receiver.OnSkillAttack(heroActor, curDamage);

                    RecordFlyNumParam(receiver.GetLegionCenterFlag(), -1f*curDamage);
                }
                else
                {
                    if (0f >= data.army_ratio)
                    {
                        continue;
                    }
                    ITargetFlag legionFlag = receiver.GetLegionCenterFlag();
                    if (!HasRecordThisGo(legionFlag) || !legionDamageLeft.TryGetValue(legionFlag, out dam))
                    {
                        dam = curTotalDamage;
                    }
                    if (dam >= receiver.GetProperty().mHealth)
                    {
                        curDamage = receiver.GetProperty().mHealth;
                    }
                    else
                    {
                        curDamage = dam;
                    }

                    RecordFlyNumParam(receiver.GetLegionCenterFlag(), -1f * curDamage);

                    dam = dam - curDamage;
                    if (null != legionFlag)
                    {
                        legionDamageLeft[legionFlag] = dam;
                    }

                    receiver.OnSkillAttack(heroActor, curDamage);
                }
            }


            // Sends each legion's tick total to the over-time floating-number display, then
            // empties the dictionary.
            foreach (KeyValuePair<ITargetFlag, int> kv in flyNumParamDic)
            {
                if (null == kv.Key)
                {
                    continue;
                }
                SkillBase.DamageOverTimeFlyNum(kv.Value, kv.Key.GetFlyNumLoc(),
                    heroActor.GetActorPlayerSide());
            }

            ClearFlyNumParam();

            // Counts ticks, including the immediate one that StartDamageOverTimer runs. Once the
            // count reaches data.Duration, the repeating timer is removed.
            damageOverTimeIndex += 1;

            if (damageOverTimeIndex >= data.Duration)
            {
                ClearDamageOverTime();
            }
        }


        /// <summary>
        /// Stops damage over time by removing its timer id. It can be called whether or not the
        /// timer is still running.
        /// </summary>
        public void ClearDamageOverTime()
        {
            receiverListDamage.Clear();
            TimerFactory.GetInstance().Remove(damageOverTime_TempTimerId);
        }

        //持续掉血
        public void StartDamageOverTimer(ITargetActor heroActor, skill_active_info_data_Extend data,
            ref List<ITargetActor> receiverList)
        {
            // Any running damage-over-time timer is removed first, so a new start replaces the old
            // effect and never stacks a second timer.
            receiverListDamage.Clear();
            if (TimerFactory.GetInstance().IsRunning(damageOverTime_TempTimerId))
            {
                TimerFactory.GetInstance().Remove(damageOverTime_TempTimerId);
            }
            // Creates the repeating tick timer with a 1000 interval, the same factor the buff path
            // multiplies Duration by. One tick therefore stands for one Duration unit.
            TimerFactory.GetInstance()
                .Create(1000, PorcessDamageOverTime, out damageOverTime_TempTimerId, true, false, true);
            TimerFactory.GetInstance().Start(damageOverTime_TempTimerId);

            // The tick count and the target state are reset before the first tick, because
            // DamageOverTime reads these fields and compares the count to Duration.
            damageOverTimeIndex = 0f;

            heroActor_DamageOverTime = heroActor;
            data_DamageOverTime = data;
            receiverList_DamageOverTime = receiverList;

            // The first tick is applied at once. With Duration 3, the immediate tick and two timer
            // ticks bring the count to 3, and then the timer is removed.
            PorcessDamageOverTime();
        }

        /// <summary>
        /// Callback for the repeating timer. It replays the stored hero, data and receiver list.
        /// </summary>
        void PorcessDamageOverTime()
        {
            DamageOverTime(heroActor_DamageOverTime, data_DamageOverTime, ref receiverList_DamageOverTime);
        }


        /// <summary>
        /// Raises attack, defense and speed on each living target. It records the buff ids returned
        /// for each target so that ClearBuff can remove exactly those buffs when the Duration timer
        /// expires.
        /// </summary>
        public void MyBuff(ITargetActor heroActor, skill_active_info_data_Extend data, List<ITargetActor> receiverList)
        {
            if (null == heroActor || null == heroActor.GetCenterFlag())
            {
                Logger.LogError(" My Buff  heroActor is Null! ");
                return;
            }

            Property prop = heroActor.GetCenterFlag().GetProperty();
            if (null != receiverList)
            {
                // A buff or debuff still running from this instance is removed and reverted first,
                // so its flags and id rows are not mixed with the new ones.
                if (TimerFactory.GetInstance().IsRunning(myBuffTimerId))
                {
                    TimerFactory.GetInstance().Remove(myBuffTimerId);
                    ClearBuff();
                }
                // Allocates one row per receiver with six columns, one per changed stat. Only the
                // first arrayLength rows get filled, because dead, null or repeated targets are
                // skipped.
                myBuffAttProRec = new int[receiverList.Count, 6];
                ITargetFlag curTargetFlag = null;

                CoDef.EAttackBaseType baseType = (data.skill_atk_type == 2
                    ? CoDef.EAttackBaseType.eMg_Atk
                    : CoDef.EAttackBaseType.ePh_Atk);
                int arrayLength = 0;
                float ratio = 0f;
                foreach (ITargetActor receiver in receiverList)
                {
                    if (null == receiver || !receiver.IsAlive())
                    {
                        continue;
                    }
                    // The flag list is cleared when the buffs are removed, so a flag already
                    // buffed by the running effect is skipped. Its row index in the
                    // array is also the position it was added to the list.
                    if (null == receiver.GetCenterFlag() || myBuffReceiverflagList.Contains(receiver.GetCenterFlag()))
                    {
                        continue;
                    }

                    curTargetFlag = receiver.GetCenterFlag();

                    myBuffReceiverflagList.Add(curTargetFlag);
                    float ph_Atk = 0f;
                    float mg_Atk = 0f;
                    float ph_Def = 0f;
                    float mg_Def = 0f;
                    float sAttackSpeed = 0f;
                    float sMoveSpeed = 0f;
                    // Heroes scale by hero_ratio and soldiers by army_ratio, both as percentages.
                    // For example, a hero_ratio of 50 gives a ratio of 0.5.
                    if (curTargetFlag.GetProperty().isHero)
                    {
                        ratio = (float)(data.hero_ratio)*0.01f;
                        ph_Atk = PropertyUtil.CalBuff_Hero(prop, curTargetFlag.GetProperty(), data, ratio,
                            CoDef.EAttrProType.ePh_Atk, baseType);
                        mg_Atk = PropertyUtil.CalBuff_Hero(prop, curTargetFlag.GetProperty(), data, ratio,
                            CoDef.EAttrProType.eMg_Atk, baseType);

                        ph_Def = PropertyUtil.CalBuff_Hero(prop, curTargetFlag.GetProperty(), data, ratio,
                            CoDef.EAttrProType.ePh_Def, baseType);
                        mg_Def = PropertyUtil.CalBuff_Hero(prop, curTargetFlag.GetProperty(), data, ratio,
                            CoDef.EAttrProType.eMg_Def, baseType);

                        // A speed_enhance of -100 or less also turns off skill use and dragging,
                        // but only on hero targets. ClearBuff turns both back on for every buffed
                        // flag.
                        if (data.speed_enhance <= -100)
                        {
                            curTargetFlag.GetProperty().enableSkill = false;
                            curTargetFlag.GetProperty().enableDrag = false;
                        }

                        // Attack speed and move speed use the raw speed_enhance value as a
                        // multiplicative change.
                        sAttackSpeed = data.speed_enhance;
                        sMoveSpeed = data.speed_enhance;
                    }
                    else
                    {
                        ratio = (float)(data.army_ratio)*0.01f;
                        ph_Atk = PropertyUtil.CalBuff_Army(prop, curTargetFlag.GetProperty(), data, ratio,
                            CoDef.EAttrProType.ePh_Atk, baseType);
                        mg_Atk = PropertyUtil.CalBuff_Army(prop, curTargetFlag.GetProperty(), data, ratio,
                            CoDef.EAttrProType.eMg_Atk, baseType);

                        ph_Def = PropertyUtil.CalBuff_Army(prop, curTargetFlag.GetProperty(), data, ratio,
                            CoDef.EAttrProType.ePh_Def, baseType);
                        mg_Def = PropertyUtil.CalBuff_Army(prop, curTargetFlag.GetProperty(), data, ratio,
                            CoDef.EAttrProType.eMg_Def, baseType);

                        sAttackSpeed = data.speed_enhance;
                        sMoveSpeed = data.speed_enhance;
                    }

                    // Column layout shared with ClearBuff: 0 physical attack, 1 magic attack, 2
                    // magic defense, 3 physical defense, 4 attack speed, 5 move speed. The buff
                    // adds attack and defense and multiplies the speeds.
                    myBuffAttProRec[arrayLength, 0] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.ePh_Atk,
                        ph_Atk,
                        EBuffAddType.ePlus);
                    myBuffAttProRec[arrayLength, 1] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.eMg_Atk,
                        mg_Atk,
                        EBuffAddType.ePlus);
                    myBuffAttProRec[arrayLength, 2] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.eMg_Def,
                        mg_Def,
                        EBuffAddType.ePlus);
                    myBuffAttProRec[arrayLength, 3] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.ePh_Def,
                        ph_Def,
                        EBuffAddType.ePlus);

                    myBuffAttProRec[arrayLength, 4] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.eAttackSpeed,
                        sAttackSpeed,
                        EBuffAddType.eMulti);

                    myBuffAttProRec[arrayLength, 5] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.eMoveSpeed,
                        sMoveSpeed,
                        EBuffAddType.eMulti);

                    // The row advances only for targets that were actually buffed, so row i always
                    // matches entry i of myBuffReceiverflagList.
                    arrayLength += 1;
                    curTargetFlag.FreshProperty();
                }

                // A one-shot timer that fires ClearBuff after Duration times 1000. Its id is kept
                // so that a new buff or debuff can cancel it early.
                TimerFactory.GetInstance().Create(data.Duration*1000, ClearBuff, out myBuffTimerId, false, false, true);
                TimerFactory.GetInstance().Start(myBuffTimerId);
            }
        }

        /// <summary>
        /// Reverts every buff or debuff recorded in myBuffAttProRec. It goes through the flag list
        /// by index, so the list and the array rows must still be in the same order.
        /// </summary>
        public void ClearBuff()
        {
            if (null != myBuffAttProRec && null != myBuffReceiverflagList)
            {
                ITargetFlag curTargetFlag;
                for (int i = 0, n = myBuffReceiverflagList.Count; i < n; i++)
                {
                    curTargetFlag = myBuffReceiverflagList[i];
                    // Dead or missing flags are skipped, but their rows stay in place, so the
                    // indices of later flags still line up.
                    if (null == curTargetFlag || !curTargetFlag.IsAlive())
                    {
                        continue;
                    }
                    // Re-enables skill use and dragging for every surviving flag, whether or not
                    // this effect turned them off.
                    curTargetFlag.GetProperty().enableSkill = true;
                    curTargetFlag.GetProperty().enableDrag = true;

                    // Each stored id is removed from the flag it was returned for, which restores
                    // the six stats changed by MyBuff or EnemyDeBuff.
                    curTargetFlag.RemoveBuff(myBuffAttProRec[i, 0]);
                    curTargetFlag.RemoveBuff(myBuffAttProRec[i, 1]);

                    curTargetFlag.RemoveBuff(myBuffAttProRec[i, 2]);
                    curTargetFlag.RemoveBuff(myBuffAttProRec[i, 3]);

                    curTargetFlag.RemoveBuff(myBuffAttProRec[i, 4]);
                    curTargetFlag.RemoveBuff(myBuffAttProRec[i, 5]);

                    curTargetFlag.FreshProperty();
                }

                // After all removals, the current stage battle recomputes soldier speeds, because
                // columns 4 and 5 changed speed multipliers.
                StageBattleFactory.GetCurStageBattle().ChangeAllSoldierSpeed();
                // Emptying the list lets those flags receive a new buff, and it keeps a later
                // ClearBuff from removing the same ids again.
                myBuffReceiverflagList.Clear();
            }
        }


        //降低目标敌军的能力值

        public void EnemyDeBuff(ITargetActor heroActor, skill_active_info_data_Extend data,
            List<ITargetActor> receiverList)
        {
            // Lowers attack, defense and speed on each living target. It uses the same record
            // array, flag list and timer as MyBuff, so a debuff replaces a running buff and a buff
            // replaces a running debuff.
            if (null == receiverList || 0 >= receiverList.Count)
            {
                Logger.LogError(" EnemyDeBuff receiverList is Null! ");
                return;
            }
            if (null == heroActor || null == heroActor.GetCenterFlag())
            {
                Logger.LogError(" EnemyDeBuff heroActor is Null! ");
                return;
            }

            // An earlier buff or debuff is reverted before the new rows are written, because both
            // write to myBuffAttProRec.
            if (TimerFactory.GetInstance().IsRunning(myBuffTimerId))
            {
                TimerFactory.GetInstance().Remove(myBuffTimerId);
                ClearBuff();
            }
            // Rows follow the same column layout and order as in MyBuff.
            myBuffAttProRec = new int[receiverList.Count, 6];

            int arrayLength = 0;
            float ratio = 0f;
            CoDef.EAttackBaseType baseType = (data.skill_atk_type == 2
                ? CoDef.EAttackBaseType.eMg_Atk
                : CoDef.EAttackBaseType.ePh_Atk);
            ITargetFlag curTargetFlag = null;

            Property heroProp = heroActor.GetCenterFlag().GetProperty();
            foreach (var receiver in receiverList)
            {
                if (null == receiver || !receiver.IsAlive())
                {
                    continue;
                }
                if (null == receiver.GetCenterFlag() || myBuffReceiverflagList.Contains(receiver.GetCenterFlag()))
                {
                    continue;
                }


                curTargetFlag = receiver.GetCenterFlag();
                myBuffReceiverflagList.Add(curTargetFlag);

                float ph_Atk = 0f;
                float mg_Atk = 0f;
                float ph_Def = 0f;
                float mg_Def = 0f;
                float aAttackSpeed = 0f;
                float aMoveSpeed = 0f;
                if (curTargetFlag.GetProperty().isHero)
                {
                    ratio = (float)(data.hero_ratio)*0.01f;
                    ph_Atk = PropertyUtil.CalDeBuff_Hero(heroProp, curTargetFlag.GetProperty(), data, ratio,
                        CoDef.EAttrProType.ePh_Atk, baseType);
                    mg_Atk = PropertyUtil.CalDeBuff_Hero(heroProp, curTargetFlag.GetProperty(), data, ratio,
                        CoDef.EAttrProType.eMg_Atk, baseType);
                    ph_Def = PropertyUtil.CalDeBuff_Hero(heroProp, curTargetFlag.GetProperty(), data, ratio,
                        CoDef.EAttrProType.ePh_Def, baseType);
                    mg_Def = PropertyUtil.CalDeBuff_Hero(heroProp, curTargetFlag.GetProperty(), data, ratio,
                        CoDef.EAttrProType.eMg_Def, baseType);

                    if (data.speed_enhance <= -100)
                    {
                        curTargetFlag.GetProperty().enableSkill = false;
                        curTargetFlag.GetProperty().enableDrag = false;
                    }

                    aAttackSpeed = data.speed_enhance;
                    aMoveSpeed = data.speed_enhance;
                }
                else
                {
                    ratio = (float)(data.army_ratio)*0.01f;
                    ph_Atk = PropertyUtil.CalDeBuff_Army(heroProp, curTargetFlag.GetProperty(), data, ratio,
                        CoDef.EAttrProType.ePh_Atk, baseType);
                    mg_Atk = PropertyUtil.CalDeBuff_Army(heroProp, curTargetFlag.GetProperty(), data, ratio,
                        CoDef.EAttrProType.eMg_Atk, baseType);
                    ph_Def = PropertyUtil.CalDeBuff_Army(heroProp, curTargetFlag.GetProperty(), data, ratio,
                        CoDef.EAttrProType.ePh_Def, baseType);
                    mg_Def = PropertyUtil.CalDeBuff_Army(heroProp, curTargetFlag.GetProperty(), data, ratio,
                        CoDef.EAttrProType.eMg_Def, baseType);

                    aAttackSpeed = data.speed_enhance;
                    aMoveSpeed = data.speed_enhance;
                }

                // Unlike the buff, all six stat changes here are multiplicative, using the values
                // from CalDeBuff_Hero or CalDeBuff_Army.
                myBuffAttProRec[arrayLength, 0] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.ePh_Atk,
                    ph_Atk, EBuffAddType.eMulti);
                myBuffAttProRec[arrayLength, 1] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.eMg_Atk,
                    mg_Atk, EBuffAddType.eMulti);
                myBuffAttProRec[arrayLength, 2] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.eMg_Def,
                    mg_Def, EBuffAddType.eMulti);
                myBuffAttProRec[arrayLength, 3] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.ePh_Def,
                    ph_Def, EBuffAddType.eMulti);

                myBuffAttProRec[arrayLength, 4] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.eAttackSpeed,
                    aAttackSpeed,
                    EBuffAddType.eMulti);

                myBuffAttProRec[arrayLength, 5] = curTargetFlag.ChangeActorProperty(CoDef.EAttrProType.eMoveSpeed,
                    aMoveSpeed,
                    EBuffAddType.eMulti);


                arrayLength += 1;
            }

            // Schedules ClearBuff after Duration times 1000, the same way MyBuff does.
            TimerFactory.GetInstance().Create(data.Duration*1000, ClearBuff, out myBuffTimerId, false, false, true);
            TimerFactory.GetInstance().Start(myBuffTimerId);
        }

        //直接加血,需要提示文字 多个飞出的飘字数值
        public void DirectTreatment(ITargetActor heroActor, skill_active_info_data_Extend data,
            List<ITargetActor> receiverList)
        {
            // A one-off heal calls TreatMent with the default duration_Rec of -1, so the full heal
            // amount is applied.
            TreatMent(heroActor, data, receiverList);
        }

        /// <summary>
        /// Heals the receivers and shows one summed heal number per legion. Both the direct and the
        /// over-time heal use this method.
        /// </summary>
        private void TreatMent(ITargetActor heroActor, skill_active_info_data_Extend data,
            List<ITargetActor> receiverList, float duration_Rec = -1)
        {
            // An empty receiver list or a hero with no center flag logs an error and ends the call
            // with no heal.
            if (null == receiverList || 0 >= receiverList.Count)
            {
                Logger.LogError(" TreatMent receiverList is Null! ");
                return;
            }
            if (null == heroActor || null == heroActor.GetCenterFlag())
            {
                Logger.LogError(" TreatMent heroActor . GetCenterFlag is Null! ");
                return;
            }

            //根据健康值排序目标
            RoleUtil.SortActorList(ref receiverList, CoDef.EAttrProType.eHealth);

            // Army and hero heals are computed once from the caster's stats and army_ratio or
            // hero_ratio. Every target of that kind gets the same amount.
            float armyHeal = PropertyUtil.CalHpRecover(heroActor.GetCenterFlag().GetProperty(), null, data,
                data.army_ratio);


            float heroHeal = PropertyUtil.CalHpRecover(heroActor.GetCenterFlag().GetProperty(), null,
                data, data.hero_ratio);

            // The value -1 means a one-off direct heal. Any other value scales the hero and army
            // heals for the over-time case.
            if (-1f != duration_Rec)
            {
                heroHeal *= duration_Rec;
                armyHeal *= duration_Rec;
            }

            // Heroes are healed one by one. Soldiers are healed once per legion: only the first
            // soldier found for each legion gets armyHeal.
            for (int i = 0, n = receiverList.Count; i < n; i++)
            {
                ITargetActor receiver = receiverList[i];
                if (receiver.GetProperty().isHero)
                {
                    if (0 >= data.hero_ratio || 0f >= heroHeal)
                    {
                        continue;
                    }
                    // The heal is truncated to int when applied. The floating number records the
                    // float value, which RecordFlyNumParam also truncates.
                    receiver.OnSkillHeal((int)heroHeal);

                    RecordFlyNumParam(receiver.GetLegionCenterFlag(), heroHeal);
                }
                else
                {
                    // A zero ratio or a heal of zero or less skips the target, so nothing is
                    // recorded for it.
                    if (0 >= data.army_ratio || 0f >= armyHeal)
                    {
                        continue;
                    }

                    //避免一个武将的目的坐标的血条上出现两次血量变化
                    if (!HasRecordThisGo(receiver.GetLegionCenterFlag()))
                    {
                        // Once a legion has a recorded entry, the rest of its soldiers are skipped
                        // until ReleaseFlyNumParamRecord clears the dictionary at the end of this
                        // call.
                        receiver.OnSkillHeal((int)armyHeal);
                       
                        RecordFlyNumParam(receiver.GetLegionCenterFlag(), armyHeal);
                    }
                }
            }
            // Heal totals use the eSC5 display type instead of the default type used for damage.
            ReleaseFlyNumParamRecord(heroActor, EFlyType.eSC5);//将记录的飘血统一播出来
        }

        /// <summary>
        /// Starts a heal over time. Unlike damage over time, no heal is applied at once: the first
        /// heal comes on the first timer tick.
        /// </summary>
        public void TreatmentOverTime(ITargetActor heroActor, skill_active_info_data_Extend data,
            List<ITargetActor> receiverList)
        {
            // The state is stored before the timer starts, because each tick reads only these
            // fields.
            treatMentOverTimeHeroActor = heroActor;
            treatmentOverTimeIndex = 0f;
            data_TreatmentOverTime = data;
            receiverList_TreatmentOverTime = receiverList;
            
            // Each tick heals hero and army targets by 1/Duration of the full heal, so over
            // Duration ticks they get about the whole amount. Example: a heal of 300 over Duration
            // 3 gives 100 per tick. A Duration of 0 makes this reciprocal infinite.
            treamMentOverTimeDuration_Reciprocal = 1f / data_TreatmentOverTime.Duration;
            // Stops any heal-over-time timer already running, so the new one replaces it and does
            // not stack.
            ClearTreamentOverTime();
          
            // A repeating 1000 tick. With Duration 3, ticks 1 to 3 each heal one third of the full
            // amount, and the timer is removed after the third tick.
            TimerFactory.GetInstance()
                .Create(1000, ProcessTreatMentOverTime, out treatmentOverTime_TempTimerId, true, false, true);
            TimerFactory.GetInstance().Start(treatmentOverTime_TempTimerId);
        }

        /// <summary>
        /// One heal tick at the per-tick fraction. The timer is stopped once the tick count reaches
        /// Duration.
        /// </summary>
        void ProcessTreatMentOverTime()
        {
            TreatMent(treatMentOverTimeHeroActor, data_TreatmentOverTime,
                receiverList_TreatmentOverTime, treamMentOverTimeDuration_Reciprocal);
            treatmentOverTimeIndex += 1;

            if (treatmentOverTimeIndex >= data_TreatmentOverTime.Duration)
            {
                ClearTreamentOverTime();
            }
        }

        /// <summary>
        /// Removes the heal timer only if it is running, so it can be called when no heal over time
        /// is active.
        /// </summary>
        public void ClearTreamentOverTime()
        {
            if (TimerFactory.GetInstance().IsRunning(treatmentOverTime_TempTimerId))
            {
                TimerFactory.GetInstance().Remove(treatmentOverTime_TempTimerId);
            }
        }

        //加攻加防属性 持续治疗
        public void MyBuffNTreatmentOverTime(ITargetActor heroActor, skill_active_info_data_Extend data,
            List<ITargetActor> receiverList)
        {
            // Starts the heal timer first and then applies the buff. The buff replaces any buff or
            // debuff this instance still has running.
            TreatmentOverTime(heroActor, data, receiverList);
            MyBuff(heroActor, data, receiverList);
        }

        //对目标减血和减攻减防
        public void DamageOverTimeNEnemyDeBuff(ITargetActor heroActor, skill_active_info_data_Extend data,
            ref List<ITargetActor> receiverList)
        {
            // Damage ticks start at once, including the first hit. The debuff is then applied to
            // the same receiver list, which has already been re-sorted by health.
            StartDamageOverTimer(heroActor, data, ref receiverList);
            EnemyDeBuff(heroActor, data, receiverList);
        }

        public void DirectDamageNEnemyDeBuff(ITargetActor heroActor, skill_active_info_data_Extend data,
            ref List<ITargetActor> receiverList, Vector3 goEffectCenter)
        {
            // The hit happens first, and the debuff follows on the list that DirectDamage sorted.
            // Receivers left dead after the hit are skipped by the IsAlive check in EnemyDeBuff.
            DirectDamage(heroActor, data, ref receiverList, goEffectCenter);
            EnemyDeBuff(heroActor, data, receiverList);
        }

        public void DirectDamageNDamageOverTime(ITargetActor heroActor, skill_active_info_data_Extend data,
            ref List<ITargetActor> receiverList, Vector3 goEffectCenter)
        {
            // The direct hit lands first, and then the first damage tick runs at once. Targets
            // therefore take two damage passes in the same call.
            DirectDamage(heroActor, data, ref receiverList, goEffectCenter);
            StartDamageOverTimer(heroActor, data, ref receiverList);
        }
    }
}

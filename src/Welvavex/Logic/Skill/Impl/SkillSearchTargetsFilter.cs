using System;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;
using UnityEngine;
using Welvavex.Logic.Util;
using Welvavex.Base.Db;
using Welvavex.Base.Util;
using Welvavex.Base.Event;
using Logger = Welvavex.Base.Util.Logger;
using ETeamType = Welvavex.Logic.Role.CoDef.ETeamType;

namespace Welvavex.Logic.Skill.Impl
{
    public class SkillSearchTargetsFilter
    {
        /// <summary>
        /// Every filter writes into the shared list, may rebuild le.go_effect_list as the anchors
        /// for the visual effect, and reads the skill data only to check whether targets qualify.
        /// </summary>
        private delegate void FilterTargets (ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData);
        private Dictionary<int, FilterTargets> filterCBDic = new Dictionary<int, FilterTargets>();
        private SkillSearchTargetsFilter()
        {
            // The keys are the skill_target codes. Each code maps to exactly one filter, and
            // Dictionary.Add throws on a repeated key, so a code can't be registered twice by
            // mistake.
            filterCBDic.Add(1, new FilterTargets(FilterTargets1));
            filterCBDic.Add(2, new FilterTargets(FilterTargets2));
            filterCBDic.Add(3, new FilterTargets(FilterTargets3));
            filterCBDic.Add(4, new FilterTargets(FilterTargets4));
            filterCBDic.Add(5, new FilterTargets(FilterTargets5));
            filterCBDic.Add(6, new FilterTargets(FilterTargets6));
            filterCBDic.Add(7, new FilterTargets(FilterTargets7));
            filterCBDic.Add(8, new FilterTargets(FilterTargets8));
            filterCBDic.Add(9, new FilterTargets(FilterTargets9));
            filterCBDic.Add(10, new FilterTargets(FilterTargets10));
            filterCBDic.Add(11, new FilterTargets(FilterTargets11));
            filterCBDic.Add(12, new FilterTargets(FilterTargets12));
            filterCBDic.Add(13, new FilterTargets(FilterTargets13));
            filterCBDic.Add(14, new FilterTargets(FilterTargets14));
            filterCBDic.Add(15, new FilterTargets(FilterTargets15));
            filterCBDic.Add(16, new FilterTargets(FilterTargets16));
            filterCBDic.Add(17, new FilterTargets(FilterTargets17));
            filterCBDic.Add(18, new FilterTargets(FilterTargets18));
            filterCBDic.Add(19, new FilterTargets(FilterTargets19));
            filterCBDic.Add(20, new FilterTargets(FilterTargets20));
            filterCBDic.Add(21, new FilterTargets(FilterTargets21));
        }

        /// <summary>
        /// Built during static initialisation through GetInstance. The private constructor means
        /// this is the only instance, and the dictionary is filled once.
        /// </summary>
        private static SkillSearchTargetsFilter instance = GetInstance();
        public void Init()
        { 

        }

        public static SkillSearchTargetsFilter GetInstance()
        {
            if (instance == null)
            {
                instance = new SkillSearchTargetsFilter();
            }
            return instance;
        }

        /// <summary>
        /// Entry point. The list is always cleared first, so an unknown target code or any early
        /// return leaves the caller with no targets rather than stale ones from an earlier cast.
        /// </summary>
        public void Filter(skill_active_info_data_Extend skillData, ref List<ITargetActor> targetActorList, EventDataBase data)
        {
            targetActorList.Clear();

            int targetCode = skillData.skill_target;
            // skill_target comes from skill data. A code outside 1..21 asserts, names the skill id
            // in the message, and selects nothing.
            if (!filterCBDic.ContainsKey(skillData.skill_target))
            {
                Logger.Assert(false, " skill target type id : " + targetCode + " not found! " + skillData.id);
                return;
            }
            filterCBDic[targetCode](ref targetActorList, data, skillData);
        }

        //敌方同路指定时
        private void FilterTargets1(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;

            // Code 1. Prefer the legion the caster is currently targeting. If there is none or it
            // is dead, fall back to the nearest enemy legion.
            ILegion legion = le.Legion.GetTargetLegion();

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            if (legion != null && legion.IsAlive())
            {
                    #region 选取目标队
                GameObject go = legion.GetFlagGameObject();
                if(go != null)
                    le.go_effect_list.Add(go);

                Team heroTeam = (Team)legion.GetHeroTeam();
                // The team is checked before its soldiers. A null or dead team (dead only matters
                // for non-heal skills) skips all of its members without testing each one.
                if (TargetIsOk(skillData, heroTeam))
                {
                    // A foreach with an explicit Soldier type casts each member. A member that
                    // isn't a Soldier throws InvalidCastException here.
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                // Hero team members are added before member team members, so the hero's soldiers
                // always come first in the result.
                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                    #endregion
            }
            else
            {
                // SortedList keeps entries ordered by key, so index 0 is the entry with the
                // smallest key. The code treats it as the nearest legion.
                SortedList targetList = le.Legion.GetNearstLegionList();
                // A null or empty nearest list means no enemy is reachable, and the result stays
                // empty.
                if (targetList == null || targetList.Count == 0)
                    return;
                legion = (ILegion)targetList.GetByIndex(0);
                if (legion != null && legion.IsAlive())
                {
                    #region 范围攻击
                    GameObject go = legion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);

                    Team heroTeam = (Team)legion.GetHeroTeam();

                    if (TargetIsOk(skillData, heroTeam))
                    {
                        foreach (Soldier st in heroTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }

                    Team memberTeam = (Team)legion.GetMemberTeam();
                    if (TargetIsOk(skillData, memberTeam))
                    {
                        foreach (Soldier st in memberTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        //圆域范围内敌方部队
        private void FilterTargets2(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            // Code 2. The radius comes from the event, not from the skill data. ActorInAttackScope
            // fills the target list itself and returns the object to anchor the effect on.
            int radius = le.radius;
            ILegion legion = le.Legion;
            GameObject goeffectTarget = legion.ActorInAttackScope(radius,ref targetActorList);

            // The effect list is replaced only when it exists. A null anchor leaves the list
            // empty.
            if (le.go_effect_list != null)
            {
                le.go_effect_list.Clear(); 
                if (goeffectTarget != null)
                le.go_effect_list.Add(goeffectTarget);
            }
        }
        //锁定敌方部队
        private void FilterTargets3(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            // Code 3. Takes soldiers from the enemy legion the caster has locked onto, but anchors
            // the effect on the object recorded in the event parameters rather than on a flag.
            ILegion legion = le.Legion.GetTargetLegion();

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            if (legion != null && legion.IsAlive())
            {
                #region 选取目标队
                //目标部队对象
                GameObject go = le.ep.targetGo;
                if (go != null)
                    le.go_effect_list.Add(go);

                Team heroTeam = (Team)legion.GetHeroTeam();

                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //本方全体部队和领主,建筑不包括在内
        private void FilterTargets4(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();

            // Code 4. Every living non-building legion on our side. Each legion adds its own flag
            // as an effect anchor, so several anchors can be recorded.
            foreach (Legion ourLegion in legion.GetOurLegionList())
            {
                //不算建筑
                if (ETeamType.eBuilding == ourLegion.GetLegionKind())
                    continue;

                if (ourLegion != null && ourLegion.IsAlive())
                {
                    #region 选取目标队
                    GameObject go = ourLegion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);

                    Team heroTeam = (Team)ourLegion.GetHeroTeam();

                    if (TargetIsOk(skillData, heroTeam))
                    {
                        foreach (Soldier st in heroTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }

                    Team memberTeam = (Team)ourLegion.GetMemberTeam();
                    if (TargetIsOk(skillData, memberTeam))
                    {
                        foreach (Soldier st in memberTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        //本方所有领主，建筑不包括在内
        private void FilterTargets5(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            foreach (Legion ourLegion in legion.GetOurLegionList())
            {
                //不算建筑
                if (ETeamType.eBuilding == ourLegion.GetLegionKind())
                    continue;

                if (ourLegion != null && ourLegion.IsAlive())
                {
                    #region 选取目标队
                    // Code 5. Only each legion's hero actor is a target. GetGameObject is called
                    // only when a hero is returned, like the target check just
                    // below.
                    ITargetActor target = ourLegion.GetHeroGameObject();
                    GameObject go = target != null ? target.GetGameObject() : null;
                    if (go != null)
                        le.go_effect_list.Add(go);

                    if (TargetIsOk(skillData, target))
                    {
                        targetActorList.Add(target);
                    }
                    #endregion
                }
            }
        }
        //本方所有部队，不包括建筑
        private void FilterTargets6(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            foreach (Legion ourLegion in legion.GetOurLegionList())
            {
                //不算建筑
                if (ETeamType.eBuilding == ourLegion.GetLegionKind())
                    continue;

                if (ourLegion != null && ourLegion.IsAlive())
                {
                    #region 选取目标队
                    GameObject go = ourLegion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);

                    // Code 6. Member teams only; hero teams are left out.
                    Team memberTeam = (Team)ourLegion.GetMemberTeam();
                    if (TargetIsOk(skillData, memberTeam))
                    {
                        foreach (Soldier st in memberTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        //随机选1队本方除建筑（和出错部队）意外
        private void FilterTargets7(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            // Code 7. Building legions are removed before the random draw, so a building can never
            // be picked.
            List<ILegion> _legions = new List<ILegion>();
            foreach (Legion ourLegion in legion.GetOurLegionList())
            {
                //不算建筑
                if (ETeamType.eBuilding == ourLegion.GetLegionKind())
                    continue;
                else
                    _legions.Add(ourLegion);
            }
            int num = _legions.Count;
            // UnityEngine.Random.Range with int arguments excludes the maximum. For 3 candidates
            // it returns 0, 1 or 2, so every candidate index can be drawn.
            int rad = UnityEngine.Random.Range(0, num);
            legion = _legions[rad];

            if (legion == null)
                return;

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            // The draw ignores whether a legion is alive. A dead pick yields no targets and no
            // anchor instead of redrawing.
            if (legion.IsAlive())
            {
                #region 选取目标队
                GameObject go = legion.GetFlagGameObject();
                if (go != null)
                    le.go_effect_list.Add(go);

                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //任意敌军
        private void FilterTargets8(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            // Code 8. Draws from every target legion, buildings included, using the same exclusive
            // upper bound as code 7.
            int num = legion.GetTargetLegionList().Count;
            if (0 >= num)
                return;
            int rad = UnityEngine.Random.Range(0, num);
            legion = legion.GetTargetLegionList()[rad];

            if (legion == null)
                return;

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            if (legion.IsAlive())
            {
                #region 选取目标队
                GameObject go = legion.GetFlagGameObject();
                if (go != null)
                    le.go_effect_list.Add(go);

                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //地方某路部队，不包括建筑队
        private void FilterTargets9(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;
            List<ILegion> legions = new List<ILegion>();

            // Code 9. Candidates must be non-building legions whose hero team exists and is alive.
            // That check keeps the draw from landing on a legion whose hero team is already gone.
            foreach (Legion enemyLegion in legion.GetTargetLegionList())
            {
                if (ETeamType.eBuilding == enemyLegion.GetLegionKind())
                    continue;
                else if (null == enemyLegion.GetHeroTeam() || !enemyLegion.GetHeroTeam().IsAlive())
                    continue;
                else
                    legions.Add(enemyLegion);
            }

            // With no candidate left, nothing is selected and the effect list is left untouched.
            if (null == legions || 0 >= legions.Count)
                return;

            int num = legions.Count;
            int rad = UnityEngine.Random.Range(0, num);
            legion = legions[rad];

            if (legion == null)
                return;

            if (legion.IsAlive())
            {
                if (le.go_effect_list != null)
                {
                    le.go_effect_list.Clear();
                    // The effect goes on the living hero when there is one. Otherwise it goes on
                    // the legion flag, so a visible anchor is still recorded.
                    ITargetActor li = legion.GetHeroGameObject();
                    if (li != null && li.IsAlive())
                    {
                        GameObject go = li.GetGameObject();
                        if (go != null)
                            le.go_effect_list.Add(go);
                    }
                    else
                    {
                        GameObject go = legion.GetFlagGameObject();
                        if (go != null)
                            le.go_effect_list.Add(go);
                    }
                }
               
                #region 选取目标队
                // Only hero team soldiers are collected; the member team is ignored here.
                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //某一路敌方部队，不包括自己领主和建筑队
        private void FilterTargets10(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            List<ILegion> legions = new List<ILegion>();

            foreach (Legion enemyLegion in legion.GetTargetLegionList())
            {
                if (ETeamType.eBuilding == enemyLegion.GetLegionKind())
                    continue;
                else
                    legions.Add(enemyLegion);
            }

            // Code 10. The upper bound passed to Random.Range is Count and is exclusive. With
            // 3 candidates the drawn index is 0, 1 or 2.
            if (0 >= legions.Count)
                return;
            int num = legions.Count;
            int rad = UnityEngine.Random.Range(0, num);
            legion = legions[rad];

            if (legion == null)
                return;

            if (legion.IsAlive())
            {
                if (le.go_effect_list != null)
                {
                    le.go_effect_list.Clear();
                    GameObject go = legion.GetFlagGameObject();
                    if(go != null)
                      le.go_effect_list.Add(go);
                }

                #region 选取目标队

                // Member team only; the hero team is not collected.
                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //所有敌方部队，包括领主和建筑队
        private void FilterTargets11(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();

            // Code 11. Every living enemy legion, buildings included. Both teams are collected
            // from each one.
            foreach (Legion enemyLegion in legion.GetTargetLegionList())
            {
                if (enemyLegion != null && enemyLegion.IsAlive())
                {
                    GameObject go = null;
                    //返回中心附近的物体  

                    //如果技能打击特效不为NULL
                    if (skillData.eff_res_hit != null &&
                        skillData.eff_res_hit.Length > 0 &&
                        !skillData.eff_res_hit.Equals("NULL") )
                    {
                        //hasheroteam && heroteam alive
                        if (enemyLegion.GetHeroTeam() != null &&
                            enemyLegion.GetHeroTeam().IsAlive() &&
                            enemyLegion.GetHeroTeam().GetCenterFlag() != null &&
                            enemyLegion.GetHeroTeam().GetCenterFlag().IsAlive())
                        {
                            go = enemyLegion.GetHeroTeam().GetCenterFlag().GetGameObject();

                        }
                        if (go != null)
                        {
                            le.go_effect_list.Add(go);
                        }
                        else
                        {
                            if (enemyLegion.GetMemberTeam() != null &&
                            enemyLegion.GetMemberTeam().IsAlive() &&
                            enemyLegion.GetMemberTeam().GetCenterFlag() != null &&
                            enemyLegion.GetMemberTeam().GetCenterFlag().IsAlive())
                            {
                                go = enemyLegion.GetMemberTeam().GetCenterFlag().GetGameObject();

                            }
                            if (go != null)
                            {
                                le.go_effect_list.Add(go);
                            }
                            else
                            {  
                                go = enemyLegion.GetFlagGameObject();
                                if (go != null)
                                    le.go_effect_list.Add(go);   
                            }
                        }
                    }
                    else
                    {
                        go = enemyLegion.GetFlagGameObject();
                        if (go != null)
                            le.go_effect_list.Add(go);
                    }

                    #region 选取目标队
                    Team heroTeam = (Team)enemyLegion.GetHeroTeam();
                    if (TargetIsOk(skillData, heroTeam))
                    {
                        foreach (Soldier st in heroTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }

                    Team memberTeam = (Team)enemyLegion.GetMemberTeam();
                    if (TargetIsOk(skillData, memberTeam))
                    {
                        foreach (Soldier st in memberTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        //所有出征中敌方领主（头顶是旗帜的那个）
        private void FilterTargets12(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;


            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            // Code 12. Non-building enemy legions. Only hero team soldiers become targets, while
            // the effect sits on the hero or, failing that, on the flag.
            foreach (Legion enemyLegion in legion.GetTargetLegionList())
            {
                if (ETeamType.eBuilding == enemyLegion.GetLegionKind())
                    continue;

                if (enemyLegion != null && enemyLegion.IsAlive())
                {
                    ITargetActor target = enemyLegion.GetHeroGameObject();
                    if (target != null && target.IsAlive())
                    {
                        GameObject go = target.GetGameObject();
                        if (go != null)
                            le.go_effect_list.Add(go);
                    }
                    else
                    {
                        GameObject go = enemyLegion.GetFlagGameObject();
                        if (go != null)
                            le.go_effect_list.Add(go);
                    }

                    #region 选取目标队
                            Team heroTeam = (Team)enemyLegion.GetHeroTeam();
                            if (TargetIsOk(skillData, heroTeam))
                            {
                                foreach (Soldier st in heroTeam.GetMemberList())
                                {
                                    if (TargetIsOk(skillData, st))
                                    {
                                        targetActorList.Add(st);
                                    }
                                }
                            }
                    #endregion
                }
            }
        }
        //所有敌方在外出征部队，不包括领主和建筑
        private void FilterTargets13(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();

            //可能会有其它部队加入的可能
            List<Legion> legions = legion.GetTargetLegionList();
            // A null list means there are no enemies, and the result stays empty.
            if (legions == null)
                return;

            Legion enemyLegion = null;
            for (int i = 0, count = legions.Count; i < count; ++i)
            {
                enemyLegion = legions[i];
                if (enemyLegion != null && enemyLegion.IsAlive() && ETeamType.eBuilding != enemyLegion.GetLegionKind())
                {
                    GameObject go = enemyLegion.GetFlagGameObject();
                    //技能效果结束后要的 effect list
                    if (go != null)
                        le.go_effect_list.Add(go);

                    #region 选取目标队
                    // Code 13. Member teams of every living non-building enemy legion; hero teams are excluded.
                    Team memberTeam = (Team)enemyLegion.GetMemberTeam();
                    if (TargetIsOk(skillData, memberTeam))
                    {
                        foreach (Soldier st in memberTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        //本方最强（武勇，智力之和最高）的出征中部队（不含领主和要塞）
        private void FilterTargets14(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            if (le.Legion == null)
                return;

            // Codes 14 and 15 read entry 0 of GetMaxProperty. Codes 16, 17, 19 and 20 read entry
            // 1. The dictionary indexer throws KeyNotFoundException if the requested property key
            // is absent.
            Dictionary<LegionProperty, ILegion> propertys = le.Legion.GetMaxProperty()[0];
            // Code 14 takes the legion stored under eAttack.
            ILegion legion = propertys[LegionProperty.eAttack];
            if (legion == null)
                return;

            if (legion.IsAlive())
            {
                if (le.go_effect_list != null)
                {
                    le.go_effect_list.Clear();
                    GameObject go = legion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);
                }

                #region 选取目标队
                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //本方体力最大的出征中部队（不含领主和要塞）
        private void FilterTargets15(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            if (le.Legion == null)
                return;

            Dictionary<LegionProperty, ILegion> propertys = le.Legion.GetMaxProperty()[0];
            // Code 15 takes the legion stored under eHealth.
            ILegion legion = propertys[LegionProperty.eHealth];
            if (legion == null)
                return;

            if (legion.IsAlive())
            {
                if (le.go_effect_list != null)
                {
                    le.go_effect_list.Clear();
                    GameObject go = legion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);
                }
                #region 选取目标队
                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //一队敌方最强（武勇，智力之和最高）的出征中部队（不含领主和要塞）
        private void FilterTargets16(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            if (le.Legion == null)
                return;

            // Code 16 uses entry 1 with eAttack. Its effect anchor follows the same hit-effect
            // priority as code 11.
            Dictionary<LegionProperty, ILegion> propertys = le.Legion.GetMaxProperty()[1];
            ILegion legion = propertys[LegionProperty.eAttack];
            if (legion == null)
                return;

            if (legion.IsAlive())
            {
                if (le.go_effect_list != null)
                {
                    le.go_effect_list.Clear();

                    GameObject go = null;
                    //返回中心附近的物体   

                    //如果技能打击特效不为NULL
                    if (skillData.eff_res_hit != null &&
                        skillData.eff_res_hit.Length > 0 &&
                        !skillData.eff_res_hit.Equals("NULL"))
                    {
                        //hasheroteam && heroteam alive
                        if (legion.GetHeroTeam() != null &&
                            legion.GetHeroTeam().IsAlive() &&
                            legion.GetHeroTeam().GetCenterFlag() != null &&
                            legion.GetHeroTeam().GetCenterFlag().IsAlive())
                        {
                            go = legion.GetHeroTeam().GetCenterFlag().GetGameObject();

                        }
                        if (go != null)
                        {
                            le.go_effect_list.Add(go);
                        }
                        else
                        {
                            if (legion.GetMemberTeam() != null &&
                            legion.GetMemberTeam().IsAlive() &&
                            legion.GetMemberTeam().GetCenterFlag() != null &&
                            legion.GetMemberTeam().GetCenterFlag().IsAlive())
                            {
                                go = legion.GetMemberTeam().GetCenterFlag().GetGameObject();

                            }
                            if (go != null)
                            {
                                le.go_effect_list.Add(go);
                            }
                            else
                            {
                                go = legion.GetFlagGameObject();
                                if (go != null)
                                    le.go_effect_list.Add(go);
                            }
                        }
                    }
                    else
                    {
                        go = legion.GetFlagGameObject();
                        if (go != null)
                            le.go_effect_list.Add(go);
                    }
                }
                #region 选取目标队
                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //一队敌方体力最大的出征中部队（不含领主和要塞）
        private void FilterTargets17(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            if (le.Legion == null)
                return;

            // Code 17 uses entry 1 with eHealth. Both teams are collected.
            Dictionary<LegionProperty, ILegion> propertys = le.Legion.GetMaxProperty()[1];
            ILegion legion = propertys[LegionProperty.eHealth];
            if (legion == null)
                return;

            if (legion.IsAlive())
            {
                if (le.go_effect_list != null)
                {
                    le.go_effect_list.Clear();
                    GameObject go = legion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);
                }
                #region 选取目标队
                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //本方要塞
        private void FilterTargets18(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            ILegion legion = le.Legion;
            if (legion == null)
                return;

            //取到要塞对象
            List<ILegion> legions = new List<ILegion>();
            // Code 18. Selects the non-building legion whose id is 1. If several match, the last
            // one wins. If none matches, legion stays as the caster's own legion.
            foreach (Legion ourLegion in legion.GetOurLegionList())
            {
                //不算建筑
                if (ETeamType.eBuilding == ourLegion.GetLegionKind())
                    continue;
                else if (1 == ourLegion.GetLegiondId())
                {
                    legion = ourLegion;
                }
            }

            if (legion == null)
                return;

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            if (legion.IsAlive())
            {
                #region 选取目标队
                GameObject go = legion.GetFlagGameObject();
                if (go != null)
                    le.go_effect_list.Add(go);

                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                Team memberTeam = (Team)legion.GetMemberTeam();
                if (TargetIsOk(skillData, memberTeam))
                {
                    foreach (Soldier st in memberTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
        }
        //一队敌方智力最高的部队
        private void FilterTargets19(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            if (le.Legion == null)
                return;

            // Code 19 uses entry 1 with eAttack, the same lookup as code 16, but collects only the
            // hero team.
            Dictionary<LegionProperty, ILegion> propertys = le.Legion.GetMaxProperty()[1];
            ILegion legion = propertys[LegionProperty.eAttack];
            if (legion == null)
                return;

            if (legion.IsAlive())
            {
                if (le.go_effect_list != null)
                {
                    le.go_effect_list.Clear();
                    GameObject go = legion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);
                }
                #region 选取目标队
                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                #endregion
            }
        }
        //一队敌方武勇最高的部队
        private void FilterTargets20(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;
            if (le.Legion == null)
                return;

            // Code 20 uses entry 1 with eAttack, the same lookup as code 16, but collects only the
            // hero team.
            Dictionary<LegionProperty, ILegion> propertys = le.Legion.GetMaxProperty()[1];
            ILegion legion = propertys[LegionProperty.eAttack];
            if (legion == null)
                return;

            if (legion.IsAlive())
            {
                if (le.go_effect_list != null)
                {
                    le.go_effect_list.Clear();
                    GameObject go = legion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);
                }
                #region 选取目标队
                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }

                #endregion
            }
        }
        //目标敌方部队（或最近敌方部队）的领主
        private void FilterTargets21(ref List<ITargetActor> targetActorList, EventDataBase data, skill_active_info_data_Extend skillData)
        {
            Event_HeroSkill le = (Event_HeroSkill)data;

            // Code 21. Same source choice as code 1, the current target or else the nearest
            // legion, but only hero team soldiers are collected.
            ILegion legion = le.Legion.GetTargetLegion();

            if (le.go_effect_list != null)
                le.go_effect_list.Clear();
            if (legion != null && legion.IsAlive())
            {
                #region 选取目标队
                GameObject go = legion.GetFlagGameObject();
                if (go != null)
                    le.go_effect_list.Add(go);

                Team heroTeam = (Team)legion.GetHeroTeam();
                if (TargetIsOk(skillData, heroTeam))
                {
                    foreach (Soldier st in heroTeam.GetMemberList())
                    {
                        if (TargetIsOk(skillData, st))
                        {
                            targetActorList.Add(st);
                        }
                    }
                }
                #endregion
            }
            else
            {
                // In the fallback, index 0 of the sorted nearest list is used, exactly as in code
                // 1.
                SortedList targetList = le.Legion.GetNearstLegionList();
                if (targetList == null || targetList.Count == 0)
                    return;
                legion = (ILegion)targetList.GetByIndex(0);
                if (legion != null && legion.IsAlive())
                {
                    #region 范围攻击
                    GameObject go = legion.GetFlagGameObject();
                    if (go != null)
                        le.go_effect_list.Add(go);

                    Team heroTeam = (Team)legion.GetHeroTeam();

                    if (TargetIsOk(skillData, heroTeam))
                    {
                        foreach (Soldier st in heroTeam.GetMemberList())
                        {
                            if (TargetIsOk(skillData, st))
                            {
                                targetActorList.Add(st);
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Shared eligibility rule. A null target is never eligible. Heal skills accept dead
        /// targets so fallen units can be revived or healed. Every other effect type requires the
        /// target to be alive.
        /// </summary>
        public bool TargetIsOk(skill_active_info_data_Extend data, SkillTarget t)
        {
            if (t == null)
                return false;

            // This check must stay ahead of the IsAlive test. Moving it after that test would stop
            // heal skills from reaching dead teams and soldiers.
            if (data.IsSpcSkillEffectType(ESkillEffectType.eHeal))
            {//治疗技能 不考虑死亡问题
                return true;
            }

            if (t.IsAlive())
            {
                return true;
            }
            return false;
        }
    }
}

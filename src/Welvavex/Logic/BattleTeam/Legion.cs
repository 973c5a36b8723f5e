/*
 * Groups up to two Teams, a leader team in slot 0 and a member team in slot 1, under one center
 * Flag that moves, fights, is selected and dies as a single unit. Callers attach teams with
 * AddTeam and create the flag with SetCenterFlag, then drive the legion with StartBattle,
 * MoveToPos and SetFightState-style calls. The flag reports arrivals back through OnActorCallBack,
 * which picks Fight or Defense from how far the legion moved. Fight state changes mostly go
 * through ChangeFightState, which only accepts a state whose level in
 * BattleTeamUtil.fightStateLevel is not above the current one. Most commands check liveness and
 * then forward to the center flag and to each live team in turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;

using UnityEngine;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Util;
using Welvavex.Base.Util;
using Welvavex.Base.Event;
using Welvavex.Base.Db;
using Welvavex.Logic.BattleTeam;
using Welvavex.Base.Res;
using Welvavex.Base.Time;
using Welvavex.Logic.Role.CoDef;

using Object = UnityEngine.Object;
using role_info_data = Welvavex.Base.Db.role_info.role_info_data;

namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    /// Implements ILegion. Most interface members below answer from heroTeam and memberTeam, using
    /// the hero team when it exists and the member team otherwise.
    /// </summary>
    public class Legion : LegionBase, ILegion
    {
        /// <summary>
        /// Signature of legionCallBack. OnActorCallBack invokes it with the command, this legion
        /// and the id when the flag reaches a point it was not already running toward.
        /// </summary>
        public delegate void CallBackToGroup(string cmd, Legion le, int id);
        //军团死亡回调
        public delegate void OnLegionDead();
        //在军团中的最小接近距离
        const float MinRadius = 5.0f;
        /// <summary>
        /// Invoked from OnTeamDie once neither the hero team nor the member team exists or lives.
        /// </summary>
        private OnLegionDead onLegionDead = null;
        //我们军的group
        private Group ourGroup = null;
        //目标军的group
        private Group targetGroup = null;
        //如果是攻打其他军,那么与攻打的军
        private Legion targetLegion = null;
        //军团级的n个状态
        private EFightState legionInitFigthState = EFightState.eNone;
        /// <summary>
        /// Current legion-level state. ChangeFightState compares levels against this value, so it
        /// also gates which later states are accepted.
        /// </summary>
        private EFightState legionFightState = EFightState.eNone;
        /// <summary>
        /// Only SetFightState writes this, so assignments made directly to LegionFightState leave
        /// the previous state unchanged.
        /// </summary>
        private EFightState lastLegionFightState = EFightState.eNone;
        //军团对象的类型
        private ETeamType kind = ETeamType.eNone;
        //英雄队伍
        private Team heroTeam;
        //镇守队员队伍
        private Team memberTeam;
        //旗帜对象
        private GameObject legionFlagGo = null;
        //军团半径
        private float legionRadius;
        //队伍所在的列表
        private Team[] teams = new Team[2];
        //队伍的默认位置
        private Vector3 beginPos = Vector3.zero;
        //表示整个局域在矩形中移动 限制这个矩形的长宽
        private float xRang = 30f;
        /// <summary>
        /// With xRang, this is the half extent of the rectangle around formCenterPos that
        /// ClampMovePos keeps move targets inside. For example, a target 45 units in front of
        /// formCenterPos along z is pulled back to 30.
        /// </summary>
        private float zRang = 30f;
        //队伍中心距离的偏移值 
        private Vector3 centerOffset = new Vector3(0, 0, -2.0f);
        //旗帜半径与军队军队半径的关系 此系数乘以团队半径为arrow半径
        private float radiusScale = 0.8f;
        //军团皮肤颜色
        private ESuit roleSuit = ESuit.eNone;
        //旗帜下面的图片
        private string legionHeroName = "UI/Textures/SkillIcon/Skill_10003.png";
        /// <summary>
        /// Damage reported by TeamOnAttack accumulates here until a hero or building hit flushes
        /// the sum as one floating number and resets it.
        /// </summary>
        private int curDamage = 0;
        //移动的动画箭头
        private GameObject moveArrowGo = null;
        //目的地Flag动画
        private AssetRef selectedEffectAsset = null;
        /// <summary>
        /// Ring created by SelectedEffect and parented to this legion's own flag.
        /// DestroySelectedEffect removes it and releases its asset.
        /// </summary>
        private GameObject selectedEffect = null;
        //目的地最后光圈特效
        private AssetRef createSelectedEffectAsset = null;
        /// <summary>
        /// Ring shown under the target legion of an attack move. CreateSelectedEffect reuses the
        /// same instance on later moves. DestroyCreateSelectedEffect removes it on any actor
        /// callback, on a free move and on death.
        /// </summary>
        private GameObject createSelectedEffect = null;
        //显示范围圆圈Rank资源
        private AssetRef assetRef = null;
        /// <summary>
        /// Attack range circle created by ShowRangCircle under the flag. The asset is reloaded each
        /// time, because ShowRangCircle first calls DestroyRangCircle, which releases the asset and
        /// clears assetRef.
        /// </summary>
        private GameObject rangCircle = null;
        //移动到目的地回调
        public CallBackToGroup legionCallBack = null;
		//这个军队从出生到死亡之前执行的次数
        public int countID = 0;
        /// <summary>
        /// Id of the repeating battle-shout timer. LegionBattleSEBegin overwrites it with a new
        /// timer, and LegionBattleSEEnd stops and removes whichever timer it currently names.
        /// </summary>
        private int AnimId = 0;
        private Texture2D legionUIIconTexture = null;
        /// <summary>
        /// cameraRoot and cam are refreshed by OnMoveCamera on every camera move. The Camera is
        /// looked up among cameraRoot's children.
        /// </summary>
        private GameObject cameraRoot = null;
        private Camera cam = null;
        /// <summary>
        /// Set by OnMoveCamera to true when the flag projects outside the camera's pixel rectangle.
        /// It keeps its old value when the legion is dead, is a building, or has no flag object.
        /// </summary>
        private bool showUIIcon = false;
        /// <summary>
        /// Incremented by LegionBattleSEBegin and decremented by LegionBattleSEEnd.
        /// </summary>
        int legionSERecord = 0;
        private static Dictionary<string, int> hh = null;
        //其他组件调用的构造函数
        public Legion(int _legionId, EPlayerSide side)
            : base(_legionId, side)
        {
        }
        /// <summary>
        /// Takes the legion id and player side from the given team. Attaching the team itself is
        /// done separately with AddTeam.
        /// </summary>
        public Legion(Team team, int kind)
            : base(team.LegionId, team.GetPlayerSide())
        {
        }
        /// <summary>
        /// Static, so every Legion shares one array. DestroyMoveRang destroys its entries for all
        /// legions at once.
        /// </summary>
        private static GameObject[] moveRang = null;
        #region 属性
        //军团死亡属性
        public OnLegionDead onLegionDeadCb
        {
            get { return onLegionDead; }
            set { onLegionDead = value; }
        }
        //我方集团属性
        public Group OurGroup
        {
            get { return ourGroup; }
            // Besides storing the group, pushes it to the center flag with null as the target
            // group. Set TargetGroup afterwards, or call SetFlagInfo, when the flag needs both.
            set
            {
                ourGroup = value;
                if (null != centerFlag)
                {
                    centerFlag.SetFlagInfo(OurGroup, null);
                }
            }
        }
        //目标集团属性
        public Group TargetGroup
        {
            get { return targetGroup; }
            set { targetGroup = value; }
        }
        //敌方军团属性
        public Legion TargetLegion
        {
            get { return targetLegion; }
            set { targetLegion = value; }
        }
        //军团的初始状态
        public EFightState mLegionInitFightState
        {
            get
            {
                return legionInitFigthState;
            }
            set
            {
                legionInitFigthState = value;
            }
        }
        //军团的战斗状态
        public EFightState LegionFightState
        {
            get
            {
                return legionFightState;
            }
            set
            {
                legionFightState = value;
            }
        }
        public EFightState LastLegionFightState
        {
            get
            {
                return lastLegionFightState;
            }
            set
            {
                lastLegionFightState = value;
            }
        }
        //军团类型属性
        public ETeamType mKind
        {
            get { return kind; }
            set { kind = value; }
        }
        //实现该接口
        public Welvavex.Logic.Role.CoDef.ETeamType GetLegionKind()
        {
            return mKind;
        }
        //获得英雄团队属性
        public Team HeroTeam
        {
            get { return heroTeam; }
            set { heroTeam = value; }
        }
        public Team MemberTeam
        {
            get { return memberTeam; }
            set { memberTeam = value; }
        }
        //旗子属性
        public GameObject LegionFlagGo
        {
            get { return legionFlagGo; }
            set { legionFlagGo = value; }
        }
        //旗子半径属性
        public float LegionRadius
        {
            get { return legionRadius; }
            set { legionRadius = value; }
        }
        //团队属性
        public Team[] Teams
        {
            get { return teams; }
            set { teams = value; }
        }
        //军团色彩属性
        public ESuit RoleSuit
        {
            get { return roleSuit; }
            set { roleSuit = value; }
        }
        //军团类型
        public int showType
        {
            get
            {

                // The hero team's showType takes precedence. The result is -1 only when the legion
                // holds neither team.
                if (null != heroTeam)
                {
                    return heroTeam.showType;
                }
                else if (null != memberTeam)
                {
                    return memberTeam.showType;
                }
                return -1;
            }
        }
        #endregion
        #region 集团

        //获得军团ID source in interface
        public int GetLegiondId()
        {
            return LegionId;
        }
        //获得英雄ID source in interface
        public int GetHeroRoleId()
        {
            return HeroId;
        }
        //获得队员的roleid  source in interface
        public int GetMemberRoleId()
        {
            return MemberId;
        }
        //自己的队伍  source in interface
        public ILegion GetOurLegion()
        {
            return this;
        }
        //获得兵种信息 J:战士 F法师 G 弓箭手  source in interface
        public ESoldierCarceer GetSoldierCarceer()
        {
            // A dead legion logs an error and answers eNone. Otherwise it answers the hero team's
            // career, falling back to the member team when there is no hero team.
            if (!IsAlive())
            {
                Logger.LogError("legion is Dead already!");
                return ESoldierCarceer.eNone;
            }

            if (null == HeroTeam)
            {
                return memberTeam.soldierCarceer;
            }

            return heroTeam.soldierCarceer;
        }
        //获得战斗军团 source in interface
        public ILegion GetTargetLegion()
        {
            // Building legions are never reported as the target legion, even when TargetLegion
            // holds one.
            if (null == TargetLegion ||
                TargetLegion.mKind == ETeamType.eBuilding)
            {
                return null;
            }

            return TargetLegion;
        }
        //获得我方队伍(预留) source in interface
        public Team[] GetOurTeams()
        {
            return Teams;
        }
        //获得英雄队伍
        public TeamBase GetHeroTeam()
        {
            return heroTeam;
        }
        //获得普通队员军团
        public TeamBase GetMemberTeam()
        {
            return MemberTeam;
        }
        public override bool EnableUseSkill()
        {
            // All three must hold: a hero team exists, that team allows skills, and the
            // enableUseSkill flag inherited from LegionBase is set. A legion with only a member
            // team can never use skills.
            return (null != heroTeam && heroTeam.EnableUseSkill()
                && enableUseSkill);
        }
       

        //centergo为队伍中心的gameobject  holder为要放到的队列 hideFlag为false时隐藏中心旗帜，true显示中心旗帜
        public void HoldActor(GameObject centerGo, Vector3 forward, float len, List<GameObject> holder, bool hideFlag = false)
        {
            // Live teams add their own visible game objects to holder. The center flag is tested
            // afterwards, and only when hideFlag is true.
            if (IsAlive())
            {
                //下面几个方法自动内部判断队伍以及队员的生死状态
                foreach (Team t in Teams)
                {
                    if (null != t && t.IsAlive())
                    {
                        t.HoldActor(centerGo, forward, len, holder);
                    }
                }
            }

            if (hideFlag && null != centerFlag)
            {
                //乘队伍的方向算点乘 点乘 > 0,说明点一定在队伍的前方 不用开根号算 直接使用
                Vector3 center = centerGo.transform.position;
                Vector3 toTarget = centerFlag.GetPosition() - center;
                // A positive dot product means the flag lies in front of the center along forward.
                // The sqrMagnitude is then compared with len directly, so len is a squared
                // distance: len 100 collects flags closer than 10 units.
                if (Vector3.Dot(forward, toTarget) > 0)
                {
                    float sql = (center - centerFlag.GetPosition()).sqrMagnitude;
                    if (sql < len)
                    {
                        holder.Add(centerFlag.GetGameObject());
                    }
                }
            }
        }
        //处理军队的显示和隐藏状态
        public void HiddenFlag(bool hidden)
        {
            // Does nothing once the legion is dead. When the flag is shown again, the head icon is
            // rebuilt with needTeamAlive true, so only a team that still lives gets its icon
            // shown.
            if (null != centerFlag && IsAlive())
            {
                centerFlag.GetGameObject().SetActiveRecursively(!hidden);
                if (!hidden)
                {
                    ReSetLegionHeadIcon(true);
                }
            }
        }

        //获得另外一方的集团指针 source in interface
        public List<Legion> GetTargetLegionList()
        {
            // Returns null rather than an empty list when the target group is missing or dead.
            // Otherwise returns a fresh list of its live, non-building legions.
            List<Legion> resList = null;
            if (null != TargetGroup &&
                TargetGroup.IsAlive())
            {
                resList = GetBuildingLegion(TargetGroup.LegionList);
            }
            return resList;
        }

        public List<Legion> GetOurLegionList()
        {
            List<Legion> resList = null;
            // Unlike GetTargetLegionList, this checks that this legion is alive rather than that
            // its group is alive. It returns null in either failing case.
            if (null != OurGroup && IsAlive())
            {
                resList = GetBuildingLegion(OurGroup.LegionList);
            }
            return resList;
        }

        /// <summary>
        /// 去除建筑物类型军团
        /// </summary>
        /// <returns></returns>
        private List<Legion> GetBuildingLegion(List<Legion> resList)
        {
            // Despite the name, this builds a new list holding only the entries that are non-null,
            // alive and not buildings. The input list is left unchanged.
            List<Legion> objList = new List<Legion>();
            foreach (Legion leg in resList)
            {
                if (null != leg && leg.IsAlive() && leg.mKind != ETeamType.eBuilding)
                {
                    objList.Add(leg);
                }
            }
            return objList;
        }


        /// <summary>
        /// 获得自身敌对军队的最大攻击力的属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<LegionProperty, ILegion>[] GetMaxProperty()
        {
            // Index 0 describes our group and index 1 the target group. A slot stays null when its
            // group is missing or dead. Under eAttack is the legion with the highest base damage.
            // Under eHealth is the legion with the lowest health. For example, legions with
            // (damage 30, health 500) and (damage 50, health 800) give eAttack → second and
            // eHealth → first. Strict comparisons keep the first legion on ties.
            Dictionary<LegionProperty, ILegion>[] resList = new Dictionary<LegionProperty, ILegion>[2];

            // 我方的最大属性
            Dictionary<LegionProperty, ILegion> objDic = null;
            if (null != OurGroup && OurGroup.IsAlive())
            {
                objDic = new Dictionary<LegionProperty, ILegion>();
                ILegion factk_le = null;
                ILegion fachp_le = null;
                // Any damage of 0 or more beats -1. A health value of 9999 or above is never
                // chosen, so eHealth stays null when every legion has that much health.
                float maxFactk = -1;
                float maxFachp = 9999;
                foreach (Legion leg in OurGroup.LegionList)
                {

                    if (null != leg && leg.IsAlive() && leg.mKind != ETeamType.eBuilding)
                    {
                        Flag temp_flag = leg.GetCenterFlag();

						// Values are read from each legion's center flag property, not from its
						// teams.
						float curAtk = temp_flag.GetProperty().CommonDamage_Base.damage;
                        float curHp = temp_flag.GetProperty().mHealth;
                        if (curAtk > maxFactk)
                        {
                            maxFactk = curAtk;
                            factk_le = leg;
                        }
                        if (curHp < maxFachp)
                        {
                            maxFachp = curHp;
                            fachp_le = leg;
                        }
                    }
                }
                objDic.Add(LegionProperty.eAttack, factk_le);
                objDic.Add(LegionProperty.eHealth, fachp_le);
                resList[0] = objDic;
            }

            objDic = resList[1];
            // 被攻方的最大属性
            if (null != TargetGroup
                && TargetGroup.IsAlive())
            {
                objDic = new Dictionary<LegionProperty, ILegion>();
                ILegion factk_le = null;
                ILegion fachp_le = null;
                float maxFactk = -1;
                float maxFachp = 9999;
                // Same selection as for our group, applied to the target group's legions.
                foreach (Legion leg in TargetGroup.LegionList)
                {

                    if (null != leg && leg.IsAlive() && leg.mKind != ETeamType.eBuilding)
                    {
                        Flag temp_flag = leg.GetCenterFlag();

						float curAtk = temp_flag.GetProperty().CommonDamage_Base.damage;
                        float curHp = temp_flag.GetProperty().mHealth;
                        if (curAtk > maxFactk)
                        {
                            maxFactk = curAtk;
                            factk_le = leg;
                        }
                        if (curHp < maxFachp)
                        {
                            maxFachp = curHp;
                            fachp_le = leg;
                        }
                    }
                }

                objDic.Add(LegionProperty.eAttack, factk_le);
                objDic.Add(LegionProperty.eHealth, fachp_le);
                resList[1] = objDic;
            }

            return resList;
        }

        /// <summary>
        /// 获得按距离排序的军团队列
        /// </summary>
        /// <returns></returns>
        public SortedList GetNearstLegionList()
        {
            // Measures from this legion's own position. Returns null when the legion is dead.
            if (IsAlive())
            {
                return GetNearstLegionList(GetPosition());
            }
            return null;
        }

        /// <summary>
        /// 获得按距离排序的前两个目标军团
        /// </summary>
        /// <returns></returns>
        public SortedList GetNearstLegionList(Vector3 centerPos)
        {
            // Keys are squared distances from centerPos, and SortedList keeps keys ascending, so
            // index 0 is the nearest live, non-building enemy legion. Two legions at exactly the
            // same squared distance keep only the first one seen. The result is null when the
            // target group is missing, dead or empty, and an empty list when no legion qualifies.
            SortedList legionList = null;
            if (null != TargetGroup && TargetGroup.IsAlive())
            {
                List<Legion> legionGroupList = TargetGroup.LegionList;
                if (null != legionGroupList && 0 < legionGroupList.Count)
                {
                    legionList = new SortedList();
                    foreach (Legion leg in legionGroupList)
                    {
                        if (null != leg && leg.IsAlive() && leg.mKind != ETeamType.eBuilding)
                        {
                            Vector3 temPos = leg.GetPosition();
                            float temDis = (temPos - centerPos).sqrMagnitude;
                            if (!legionList.ContainsKey(temDis))
                            {
                                legionList.Add(temDis, leg);
                            }
                        }
                    }
                }
            }
            return legionList;
        }

        /// <summary>
        /// golegion攻击
        /// 获得我方可以攻击到的对象的最近距离的对象
        /// </summary>
        public GameObject ActorInAttackScope(int scope, ref List<ITargetActor> list)
        {
            // list is reset to null up front. It and the return value stay null when the hero team
            // is dead, when the hero flag has no target team, or when that team is a building.
            // scope is squared once so it can be compared with sqrMagnitude values: scope 12
            // becomes 144.
            list = null;
            GameObject targetGo = null;
            //军团未死亡，领导未死亡，未战败的情况下才能发射箭头
            if (null != HeroTeam
                && HeroTeam.IsAlive())
            {
                //主将
                List<Soldier> soldierList = HeroTeam.GetMemberList();
                float scope2 = scope * scope;
                Team targetTeam = HeroTeam.GetCenterFlag().GetTargetTeam();
                if (null == targetTeam || targetTeam.GetKind() == (int)ETeamType.eBuilding)
                {
                    return null;
                }

                if (null != soldierList && 0 < soldierList.Count)
                {
                    //领导未死亡的情况
                    Actor leader = soldierList[0];
                    if (null != leader && leader.IsAlive())
                    {
                        list = new List<ITargetActor>();
                        //获得军团领导的最近目标对象
                        ITargetActor actor = leader.GetTargetActor();
                        if (null != actor && actor.IsAlive())
                        {
                            targetGo = actor.GetGameObject();
                            // Soldiers are gathered around the target's position, not around this
                            // legion, so the list holds the enemies near the chosen target.
                            list = GetNearestActor(targetGo.transform.position, scope2);
                        }
                        else
                        {
                            SortedList legionList = GetNearstLegionList();
                            Legion targetLegion = null;
                            if (null != legionList &&
                                0 < legionList.Count)
                            {
                                targetLegion = legionList.GetByIndex(0) as Legion;
                                if (null != targetLegion && targetLegion.IsAlive())
                                {
                                    targetGo = targetLegion.GetGameObject();
                                    list = GetNearestActor(targetGo.transform.position, scope2);
                                }
                            }
                        }
                    }
                }
            }
            return targetGo;
        }

        /// <summary>
        /// 获得距离最近到对象
        /// </summary>
        public List<ITargetActor> GetNearestActor(Vector3 centerPos, float scope2)
        {
            // Walks enemy legions from nearest to farthest and collects live soldiers strictly
            // within scope2 of centerPos. Because keys rise, the walk stops at the first legion
            // whose center is at or beyond scope2. For example, with scope2 144 and legions at
            // squared distances 50 and 200, only soldiers of the first legion can be added.
            SortedList legionList = GetNearstLegionList(centerPos);
            List<ITargetActor> list = new List<ITargetActor>();
            if (null == legionList || 0 >= legionList.Count)
            {
                return list;
            }
            foreach (object key in legionList.GetKeyList())
            {
                // A null key maps to 9999, which ends the walk for any scope2 up to that value.
                float keyDis = key == null ? 9999f : (float)key;
                Legion targetLegion = legionList[keyDis] as Legion;
                // The list gathered so far is returned as soon as an unusable legion is met, so
                // entries after it are not examined.
                if (keyDis >= scope2 ||
                    null == targetLegion ||
                    !targetLegion.IsAlive() ||
                    targetLegion.mKind == ETeamType.eBuilding)
                {
                    return list;
                }
                Team[] teams = targetLegion.Teams;
                if (null == teams || 0 >= teams.Length)
                {
                    return list;
                }
                //每个军团要么是 地面部队， 要么是天空部队，混合编队的我们规定是地面部队
                foreach (Team team in teams)
                {
                    if (null == team || !team.IsAlive())
                    {
                        continue;
                    }
                    // Every live soldier of every live team is considered. Air and ground teams
                    // are treated alike here.
                    List<Soldier> memberList = team.GetMemberList();
                    if (null != memberList &&
                        0 < memberList.Count)
                    {
                        foreach (Soldier soldier in memberList)
                        {
                            if (null == soldier || !soldier.IsAlive())
                            {
                                continue;
                            }
                            Vector3 localPos = soldier.GetPosition();
                            float localScope = (localPos - centerPos).sqrMagnitude;
                            // Soldiers exactly at scope2 are excluded, matching the legion cut-off
                            // above.
                            if (scope2 <= localScope)
                            {
                                continue;
                            }
                            list.Add(soldier);
                        }
                    }
                }
            }
            return list;
        }

        #endregion

        #region legion 的接口

        //返回旗子游戏物体 legion result
        public GameObject GetFlagGameObject()
        {
            if (null != centerFlag)
            {
                return centerFlag.GetGameObject();
            }
            return null;
        }

        //返回玩家的阵营
        public EPlayerSide GetPlayerSide()
        {
            // Falls back to ePlayerA when the legion has not yet been given a group.
            if (null != OurGroup)
            {
                return OurGroup.GetPlayerSide();
            }
            return EPlayerSide.ePlayerA;
        }

        //返回ui的按钮游戏物体 底部的 
        public GameObject GetLegionUIBtn()
        {
            // The bottom UI button is looked up in BattleData by LegionId. Legions without an
            // entry have no button.
            if (BattleData.GetInstance().mLegionDataDic.ContainsKey(LegionId))
            {
                return BattleData.GetInstance().mLegionDataDic[LegionId].BtnGO;
            }
            return null;
        }

        //这个玩家的英雄游戏物体
        public ITargetActor GetHeroGameObject()
        {
            // The hero is the first member of a live hero team. The result is null when the hero
            // team is missing, dead or empty.
            if (null != HeroTeam && HeroTeam.IsAlive())
            {
                List<Soldier> mems = HeroTeam.GetMemberList();
                if (null != mems && 0 < mems.Count)
                {
                    return mems[0];
                }
            }
            return null;
        }

        //也算是攻击属性  怪物攻击属性之和
        public override Property GetMyTotalPro()
        {
            // Replaces ToTalProperty with a fresh Property on every call and adds each team's
            // totals into it. When Teams is null, the cleared ToTalProperty is kept but null is
            // returned.
            ToTalProperty = new Property();
            if (null == Teams)
            {
                return null;
            }
            foreach (Team team in Teams)
            {
                if (null != team)
                {
                    ToTalProperty.AddPro(team.GetMyTotalPro());
                }
            }
            return ToTalProperty;
        }

        //刷新属性
        public override void FreshProperty(float[] proPro)
        {
            // Applies the same values to the flag and to each live team. Nothing changes when the
            // flag or the legion is dead.
            if (null == centerFlag || !centerFlag.IsAlive() || !IsAlive())
            {
                Logger.LogMsg(" Team is null or Dead! ");
                return;
            }

            centerFlag.FreshProperty(proPro);
            if (null != heroTeam && heroTeam.IsAlive())
            {
                heroTeam.FreshProperty(proPro);
            }
            if (null != memberTeam && memberTeam.IsAlive())
            {
                memberTeam.FreshProperty(proPro);
            }
        }

        //添加队伍 kind 1 普通队伍 2、3 领导者队伍
        public void AddTeam(Team team, int kind)
        {
            // Kinds 2 and 3 both become the hero team in slot 0 and set the legion's suit color.
            // Kind 1 becomes the member team in slot 1. Any other kind only gets OurLegion and the
            // attack callback set, and joins no slot. Adding to an occupied slot replaces the
            // reference.
            if (null == team)
            {
                return;
            }
            team.OurLegion = this;
            if (3 == kind)
            {
                AddLegionTeam(team);
                roleSuit = team.GetTeamRoleColor();
                teams[0] = team;
            }
            else if (2 == kind)
            {
                AddLegionTeam(team);
                roleSuit = team.GetTeamRoleColor();
                teams[0] = team;
            }
            else if (1 == kind)
            {
                AddMemberTeam(team);
                teams[1] = team;
            }
            // Every attached team, whatever its kind, reports hits through TeamOnAttack, which
            // accumulates them into curDamage.
            team.onTeamOnAttackCb = TeamOnAttack;
        }

        //添加军团英雄队员
        public void AddLegionTeam(Team team)
        {
            // Places the hero team 2 units behind the legion center on z. Its kind always
            // overwrites mKind, whereas AddMemberTeam only fills mKind while it is eNone, so the
            // hero's kind wins whichever team is added first.
            HeroTeam = team;
            HeroId = team.GetTeamId();
            team.RelaInLegion = new Vector3(0f, 0f, -2.0f);

            TeamIds[0] = team.GetTeamId();
            LegionInLegionPos = team.RelaInLegion;
            //英雄队伍具备领导类型属性
            mKind = (ETeamType)team.GetKind();
        }
        //添加普通队员军团
        public void AddMemberTeam(Team team)
        {
            // The member team sits at the legion center. Its id goes into TeamIds slot 1, matching
            // the teams array layout.
            MemberTeam = team;
            MemberId = team.GetTeamId();
            team.RelaInLegion = new Vector3(0f, 0f, 0f);

            TeamIds[1] = team.GetTeamId();
            if (mKind == ETeamType.eNone)
            {
                mKind = (ETeamType) team.GetKind();
            }
            //军团中存储的值
            MemberInLegionPos = team.RelaInLegion;
        }

        //是否满血
        public bool IsFullHp()
        {
            // Returns true when Teams is null. Otherwise it returns false as soon as a non-null
            // team is dead or below full health, so a legion that lost a team never counts as
            // full.
            bool isFull = true;
            if (null == Teams)
            {
                return isFull;
            }
            foreach (Team t in Teams)
            {
                if (null != t)
                {
                    if (!t.IsAlive() || !t.IsHPFull())
                    {
                        isFull = false;
                        break;
                    }
                }
            }
            return isFull;
        }
        /// <summary>
        /// 是否是大军
        /// </summary>
        /// <returns></returns>
        public bool IsBigLegion()
        {
            // Two cases count as big: a hero team with showType 2 in a group without buildings, or
            // a building legion in a group that has buildings.
            if (null != HeroTeam && 2 == HeroTeam.showType
                && null != OurGroup && false == OurGroup.HasBuilding)
            {
                return true;
            }
            if (ETeamType.eBuilding == mKind && null != OurGroup && true == OurGroup.HasBuilding)
            {
                return true;
            }
            return false;
        }
        public void TeamOnAttack(int damage, ETeamType teamType)
        {
            // Damage from member hits only accumulates. A hit on a hero or building team shows the
            // running total, including this hit, and resets it. For example, member hits of 5 and
            // 7 followed by a hero hit of 10 show "-22".
            curDamage += damage;
            if (teamType == ETeamType.eHero || ETeamType.eBuilding == teamType)
            {
                LegionFlyNum(true, curDamage);
                curDamage = 0;
            }
        }

        //军团掉血的接口
        private void LegionFlyNum(bool ignoreZero, int damage)
        {
            // With ignoreZero, totals of zero or below produce no event.
            if (ignoreZero && 0 >= damage)
            {
                return;
            }

            Event_LegionBeHit e = new Event_LegionBeHit();
            e.flagGo = GetCenterFlag().GetFlyNumLoc();
            // Without a fly-number anchor on the flag, no event is sent.
            if(null == e.flagGo)
            {
                ClearFlyNum();
                return ;
            }
            e.fly_num = true;
            bool isPlayerA = EPlayerSide.ePlayerA == mPlayerSide;

            string value = "-" + damage.ToString();
            e.fly_num_text = value;
            // The color is one of two EFlyType values, chosen by whether this legion is on player
            // A's side.
            e.bloodColor = (EFlyType)((isPlayerA) ? 3 : 0);
            IEventFactory.GetInstance().SendEvent(e);
        }


        private void ClearFlyNum()
        {
        }

        //执行状态机中的状态
        public void SetFightState(EFightState state)
        {
            // Records the outgoing state before overwriting it. The new state's name is mirrored
            // into the flag handler's debugFlagState.
            lastLegionFightState = LegionFightState;
            LegionFightState = state;
            if (null != centerFlag
                && centerFlag.IsAlive())
            {
                centerFlag.roleCommonObj.roleMonoHandler.debugFlagState = state.ToString();
            }
        }
        //init状态调用
        public void InitFightState(EFightState state)
        {
            // Remembers the initial state so StartBattle can fall back to it, then applies it
            // through SetFightState without the level check.
            mLegionInitFightState = state;
            SetFightState(mLegionInitFightState);
        }

        //设置军团状态机对象
        public bool ChangeFightState(EFightState state)
        {
            //新的状态  小于当前的状态
            int newLevel = BattleTeamUtil.fightStateLevel[state];
            // A new state is accepted only when its level is not above the current level. An equal
            // level is accepted and re-applied, which also updates lastLegionFightState. On
            // refusal nothing changes and false is returned.
            int oldlLevel = BattleTeamUtil.fightStateLevel[LegionFightState];
            if (newLevel <= oldlLevel)
            {
                SetFightState(state);
                return true;
            }
            return false;
        }
        //状态机执行战斗状态
        public void StartBattle(Group aOurGroup, Group targetGroup, EFightState speState = EFightState.eNone)
        {
            // A non-eNone speState overrides the initial state.
            EFightState newState = mLegionInitFightState;
            if (EFightState.eNone != speState)
            {
                newState = speState;
            }
            //战斗马上开始前马上先销毁这个动画箭头
            DestroyArrowEffect();
            switch (newState)
            {
                case EFightState.eNone:
                case EFightState.eDefense:
                    {
                        Defense(aOurGroup, targetGroup, newState);
                    }
                    break;
                case EFightState.eOffense:
                case EFightState.eRaid:
                    {
                        Fight(aOurGroup, targetGroup, newState);
                    }
                    break;
                // Unlisted states write eDefense straight into LegionFightState, bypassing
                // SetFightState. Defense is then asked to apply the original state, which
                // ChangeFightState measures against eDefense's level.
                default:
                    {
                        LegionFightState = EFightState.eDefense;
                        Defense(aOurGroup, targetGroup, newState);
                    }
                    break;
            }
        }
        //进攻进攻
        public void Fight(Group aOurGroup, Group targetGroup, EFightState aFightState)
        {
            // Nothing happens when the level rule refuses the state or the legion is dead.
            if (!ChangeFightState(aFightState)
                || !IsAlive())
            {
                return;
            }
            GetCenterFlag().ActionState = EFlagActionState.eOffense;
            Fight(aOurGroup, targetGroup, -1);
        }

        /// <summary>
        /// Does no state or life check of its own. It sets both groups, zeroes the flag's nav mesh
        /// radius, sends every live team into battle and starts the flag running toward offense.
        /// </summary>
        public void Fight(Group aOurGroup, Group targetGroup, int extension_para = -1)
        {
            OurGroup = aOurGroup;
            TargetGroup = targetGroup;
            centerFlag.SetNavMeshRadius(0f);
            foreach (Team t in Teams)
            {
                if (null != t && t.IsAlive())
                {
                    t.MemberListFight(aOurGroup, targetGroup, extension_para);
                }
            }
            centerFlag.SetCurStage(EFlagState.eRunning);
            centerFlag.SetFlagInfo(OurGroup, TargetGroup);
            centerFlag.SetOurLegion(this);
            //任意地点(一般不会有这种情况，如果有说明出生点还没设置)
            if (Vector3.zero == centerFlag.roleCommonParam.absoluteDefensePos)
            {
                centerFlag.roleCommonParam.absoluteDefensePos = GetPosition();
                FlagInitPos = GetPosition();
            }
            centerFlag.ActionState = EFlagActionState.eOffense;
            centerFlag.Update();
        }

        //设置旗帜的战斗状态
        public void SetFlagInfo(Group aOurGroup, Group aTargetGroup)
        {
            if (null != centerFlag)
            {
                centerFlag.SetFlagInfo(aOurGroup, aTargetGroup);
            }
        }

        //设置旗帜的我的的战斗信息
        public void SetOurFlagInfo(List<Team> teamList, List<Team> buildingTeamList, List<Legion> legionList)
        {
            if (null != centerFlag)
            {
                centerFlag.SetOurFlagInfo(teamList, buildingTeamList, legionList);
            }
        }

        //设置旗帜的敌对战斗信息
        public void SetEnemyFlagInfo(List<Team> teamList, List<Team> buildingTeamList, List<Legion> legionList)
        {
            if (null != centerFlag)
            {
                centerFlag.SetEnemyFlagInfo(teamList, buildingTeamList, legionList);
            }
        }

        //防守
        public void Defense(Group aOurGroup, Group targetGroup, EFightState aFightState)
        {
            if (!ChangeFightState(aFightState)
                || !IsAlive())
            {
                return;
            }
            GetCenterFlag().ActionState = EFlagActionState.eDefense;
            // An existing defense point is reset to FlagInitPos. A zero point is left for the
            // overload below to fill from the current position.
            if (Vector3.zero != centerFlag.roleCommonParam.absoluteDefensePos)
            {
                centerFlag.roleCommonParam.absoluteDefensePos = FlagInitPos;
            }
            Defense(aOurGroup, targetGroup);
        }

        /// <summary>
        /// Mirrors the Fight overload with defense semantics. It also turns off flag collision
        /// detection at the end, after the flag has updated.
        /// </summary>
        public void Defense(Group aOurGroup, Group targetGroup)
        {
            OurGroup = aOurGroup;
            TargetGroup = targetGroup;
            TargetGroup = targetGroup;
            foreach (Team t in Teams)
            {
                if (null != t && t.IsAlive())
                {
                    t.MemberDefense(aOurGroup, targetGroup);
                }
            }
            centerFlag.SetCurStage(EFlagState.eRunning);
            centerFlag.SetFlagInfo(OurGroup, TargetGroup);
            if (Vector3.zero == centerFlag.roleCommonParam.absoluteDefensePos)
            {
                //任意地点
                centerFlag.roleCommonParam.absoluteDefensePos = GetPosition();
                FlagInitPos = GetPosition();
            }
            centerFlag.SetOurLegion(this);
            centerFlag.ActionState = EFlagActionState.eDefense;
            centerFlag.Update();
            centerFlag.EnableCollisionDetection(false);
        }

        /// <summary>
        /// Forwards the group to every live team without touching the flag.
        /// </summary>
        public void SetGroupInfo(Group aOurGroup)
        {
            foreach (Team t in Teams)
            {
                if (null != t && t.IsAlive())
                {
                    t.SetGroupInfo(aOurGroup);
                }
            }
        }

        /*来支援塔目标*/
        public void HelpBuilding(Legion _targetLegion)
        {
            //只影响敌(AI)军
            if (EPlayerSide.ePlayerB == mPlayerSide && null != centerFlag)
            {
                // Applies only to player B legions. The flag is retargeted only when eGoHome
                // passes the level rule against the current state.
                if (ChangeFightState(EFightState.eGoHome))
                {
                    centerFlag.ReSetTarget(_targetLegion);
                }
            }
        }
        //停止计时无消息接收
        public void Stop()
        {
            // Stops and deactivates the flag, stops each live team and ends the battle-shout
            // timer. When Teams is null the method returns before the timer is ended.
            if (null != centerFlag)
            {
                centerFlag.Stop();
                if (null != centerFlag.GetGameObject())
                {
                    centerFlag.GetGameObject().SetActiveRecursively(false);
                }
            }
            if (null == Teams)
            {
                return;
            }
            foreach (Team t in Teams)
            {
                if (null != t && t.IsAlive())
                {
                    t.Stop();
                }
            }
            LegionBattleSEEnd();
        }
        //军队走回去
        public void GoHome(Team buildingTeam)
        {
            Logger.LogMsg("------GOHome----");
            // If the building's flag has a target team, the legion goes after that team's legion
            // in eGoHome. Otherwise it returns to FlagInitPos in eDefense. Both branches write
            // LegionFightState directly, skipping the level rule.
            if (null != buildingTeam &&
                null != centerFlag)
            {
                centerFlag.ActionState = EFlagActionState.eDefense;
                //防守状态下检测是否有攻击目标
                if (null != buildingTeam.GetCenterFlag().GetTargetTeam())
                {
                    LegionFightState = EFightState.eGoHome;
                    centerFlag.NewTarget(buildingTeam.GetCenterFlag().GetTargetTeam().OurLegion, true);
                    centerFlag.Update();
                }
                else
                {
                    Vector3 distination = buildingTeam.GetHomePosition(GetPosition(), GetCenterFlag().GetRadius());
                    //这里先设置回调
                    LegionFightState = EFightState.eDefense;
                    centerFlag.roleCommonParam.absoluteDefensePos = FlagInitPos;
                    centerFlag.Update();
                }
            }
        }
        //军队回调 动作告知
        public void OnActorCallBack(string cmd, Actor actor, int id)
        {
            // Callbacks arriving after death are ignored. Every handled command, and the default
            // case, first removes the target ring.
            if (!IsAlive())
            {
                return;
            }
            DestroyCreateSelectedEffect();
            switch (cmd)
            {
                // For each team, the first live member gets the difference between its default and
                // current move speed passed to ChangeMoveSpeed. Then formation offsets are
                // recomputed, once per non-null team.
                case Commands.Ready:
                    //士兵慢慢加速
                    foreach (Team t in Teams)
                    {
                        if (null == t)
                        {
                            continue;
                        }
                        foreach(TeamMember mem in t.GetMemberList())
                        {
                            if(null != mem && mem.IsAlive())
                            {
                                mem.GetProperty().ChangeMoveSpeed(mem.GetProperty().defaultMoveSpeed - mem.GetProperty().moveSpeed);
                                break;
                            }
                        }
                        ResetPosition();
                    }
                    break;
                case Commands.FlagReached:
                    {
                        ReSetAllSoldiersSpeed();
                        // If the flag was not already running, this is a plain arrival: collision
                        // stays off, the flag becomes runnable and legionCallBack is notified.
                        if (GetCenterFlag().GetLastStage() != EFlagState.eRunning)
                        {
                            EnableCollisionDetection(false);
                            GetCenterFlag().SetCurStage(EFlagState.eRunnable);
                            if (null != legionCallBack)
                            {
                                legionCallBack(cmd, this, id);
                            }
                        }
                        else
                        {
                            // 军队到达目的地抛出事件
                            Event_HeroArrivedTarget _e = new Event_HeroArrivedTarget();
                            _e._suit = this.roleSuit;
                            IEventFactory.GetInstance().SendEvent(_e);
                            GetCenterFlag().SetCurStage(EFlagState.eRunning);
                            foreach (Team team in Teams)
                            {
                                actor.callBackToTeamCb = null;
                            }
                            // desz is the distance the legion moved toward lower z since beginPos.
                            // For example, a begin z of 40 and a current z of 30 give 10, which is
                            // over 5, so defense. A current z of 48 gives -8, so offense. Anything
                            // within ±5 keeps the present state.
                            float desz = beginPos.z - GetPosition().z;
                            if (desz > MinRadius)
                            {
                                LegionFightState = EFightState.eDefense;
                            }
                            else if (desz < -MinRadius)
                            {
                                LegionFightState = EFightState.eOffense;
                            }
                            switch (LegionFightState)
                            {
                                case EFightState.eDefense:
                                    // Defense holds the spot where the legion stopped, not
                                    // FlagInitPos.
                                    GetCenterFlag().roleCommonParam.absoluteDefensePos = GetPosition();
                                    Defense(OurGroup, TargetGroup);
                                    break;
                                case EFightState.eOffense:
                                    Fight(OurGroup, TargetGroup);
                                    break;
                                default:
                                    GetCenterFlag().roleCommonParam.absoluteDefensePos = GetPosition();
                                    Defense(OurGroup, TargetGroup);
                                    break;
                            }
                        }
                        // Both arrival branches end here, so legionCallBack fires at most once per
                        // move.
                        DestroyArrowEffect();
                        legionCallBack = null;
                    }
                    break;
                //军队锁定目的地 不允许 微战术异动 走锁定攻击目标协议
                case Commands.FixedPos:
                    {
                        // The flag runs FixedPos itself and the actor's callback is detached, so
                        // later arrivals from that actor no longer reach this method.
                        EnableCollisionDetection(false);
                        centerFlag.ExeCmd(Commands.FixedPos, null, true);
                        actor.callBackToTeamCb = null;
                    }
                    break;
                case Commands.LegionFlagReached:
                    {
                        // Arrival at a friendly legion only clears movement helpers and restores
                        // normal speed. It does not change the fight state.
                        EnableCollisionDetection(false);
                        DestroyArrowEffect();
                        actor.callBackToTeamCb = null;
                        ReSetAllSoldiersSpeed();
                    }
                    break;
                //英雄到达后开始追逐附近的兵
                case Commands.StartAttack:
                    {
                        // The flag keeps running so the hero can chase nearby soldiers.
                        GetCenterFlag().SetCurStage(EFlagState.eRunning);
                        DestroyArrowEffect();
                        actor.callBackToTeamCb = null;
                    }
                    break;
                default:
                    break;
            }
        }

        //重新结集
        public void Unite()
        {
            // Regrouping is left to the flag.
            if (null != centerFlag)
            {
                centerFlag.Unite();
            }
        }

        //立即回到队列中
        public void Unite_Imme()
        {
            // Snaps each live team, except kind 3 teams, to the legion position plus its relative
            // offset, then lets the team regroup its members immediately.
            if (null != teams)
            {
                foreach (Team team in teams)
                {
                    if (null == team || !team.IsAlive())
                    {
                        continue;
                    }
                    if (3 == team.GetKind())
                    {
                        continue;
                    }
                    GameObject temGo = team.GetCenterFlag().GetGameObject();
                    if (null == temGo)
                    {
                        continue;
                    }
                    temGo.transform.position = team.RelaInLegion + GetPosition();
                    team.Unite_Imme();

                }
            }
        }
        //销毁箭头动画effect
        public void DestroyArrowEffect()
        {
            // Stops the arrow but keeps the moveArrowGo reference, so the next MoveToPos refreshes
            // that arrow instead of starting a new one.
            if (null != moveArrowGo)
            {
                MoveArrowEffectMgr.GetInstance().StopArrowEffect(moveArrowGo);
            }
        }
        //往点击的目标移动
        public void MoveToPos(ref RoleMoveTarget moveTarget, CallBackToGroup _callBackToGroup)
        {
            // Move2Pos classifies the destination and may adjust the local target position. The
            // arrow is then started or refreshed. An attack move additionally gets the target
            // ring, an aiming arrow and a move-start event. The group callback is stored last,
            // after all of these.
            if (!IsAlive())
            {
                return;
            }

            Legion targetLegion = null;
            Vector3 targetPos = moveTarget.GetTargetWorldPos();
            EFlagMoveDesType desType = Move2Pos(ref targetPos, out targetLegion);

            if (null == moveArrowGo &&
                null != GetCenterFlag())
            {
                MoveArrowEffectMgr.GetInstance().StartOneArrowEffect(centerFlag.GetGameObject(), moveTarget, out moveArrowGo);
            }
            else
            {
                MoveArrowEffectMgr.GetInstance().ReFreshArrowEffect(moveTarget, moveArrowGo);
            }

            if (desType == EFlagMoveDesType.eTargetLegion)
            {
                // Safe to dereference here: Move2Pos returns eTargetLegion only together with a
                // non-null legion.
                GameObject effectGo = targetLegion.GetCenterFlag().GetGameObject();
                float radius = targetLegion.GetCenterFlag().GetRadius();
                CreateSelectedEffect(radius, effectGo.transform.position, effectGo);
                moveTarget.targetGo = targetLegion.GetCenterFlag().GetGameObject();
                moveTarget.screenTargetPos = Vector3.up;
                MoveArrowEffectMgr.GetInstance().ReFreshArrowEffect(moveTarget, moveArrowGo);

                MoveArrowEffectMgr.GetInstance().ChangeArrowMoveType(MoveArrowColorType.eAim, moveArrowGo);

                Event_LegionMoveStart e = new Event_LegionMoveStart();
                e.iconGoA = GetCenterFlag().GetGameObject();
                e.iconGoB = targetLegion.GetCenterFlag().GetGameObject();
                e.sound_effect_name = "BillieJean";
                IEventFactory.GetInstance().SendEvent(e);
            }
            else
            {
                MoveArrowEffectMgr.GetInstance().ChangeArrowMoveType(MoveArrowColorType.eFree, moveArrowGo);
                DestroyCreateSelectedEffect();
            }
            legionCallBack = _callBackToGroup;
        }
        
        //设置Legion 各Team 处理事件 包括<敌方 我方 地面>	
        public virtual EFlagMoveDesType Move2Pos(ref Vector3 targetPos, out Legion _targetLegion)
        {
            // countID rises on every call, including calls that end up moving nothing.
            countID++;
            EFlagMoveDesType type = EFlagMoveDesType.eNone;
            _targetLegion = null;
            // Without a flag the result is eNone. With a flag but a dead legion, the result stays
            // eGround and nothing moves, even if a target legion was matched.
            if (null != centerFlag)
            {
                type = EFlagMoveDesType.eGround;
                _targetLegion = MoveTargetIsOnTargetLegion(ref targetPos);
                if (IsAlive())
                {
                    if (null != _targetLegion)
                    {
                        // LegionFightState is written directly and then set again through
                        // SetFightState, so lastLegionFightState ends up as eOffense.
                        LegionFightState = EFightState.eOffense;
                        Logger.Assert(null != centerFlag, "Team :Move2Pos :centerFlag is null!!!");
                        centerFlag.SetCurStage(EFlagState.eRunning);
                        centerFlag.ReSetTarget(_targetLegion);
                        centerFlag.callBackToTeamCb = OnActorCallBack;
                        type = EFlagMoveDesType.eTargetLegion;
                        // A building target puts the flag and legion into raid. Any other legion
                        // means offense.
                        if (_targetLegion.mKind != ETeamType.eBuilding)
                        {
                            centerFlag.ActionState = EFlagActionState.eOffense;
                            SetFightState(EFightState.eOffense);
                        }
                        else
                        {
                            centerFlag.ActionState = EFlagActionState.eRaid;
                            SetFightState(EFightState.eRaid);
                        }
                    }
                    else
                    {
                        // Ground and friendly-legion moves put the legion in defense, record
                        // beginPos for the arrival check, and move with the flag's speed factor at
                        // 1.
                        LegionFightState = EFightState.eDefense;
                        _targetLegion = MoveTargetOnOurGroup(ref targetPos);
                        if (null != _targetLegion)
                        {
                            type = EFlagMoveDesType.eOurLegion;
                        }
                        int speedUpTimes = 1;
                        if (centerFlag.GetCurStage() != EFlagState.eRunning
                            && centerFlag.GetLastStage() != EFlagState.eRunning)
                        {
                            speedUpTimes = 1;
                        }
                        EnableCollisionDetection(false);
                        centerFlag.SpeedUp(speedUpTimes, true);
                        centerFlag.callBackToTeamCb = OnActorCallBack;
                        beginPos = GetPosition();
                        Move2Pos(ref targetPos, false);
                    }
                }
            }
            return type;
        }

        //设置Legion 各Team 处理事件 包括<敌方 我方 地面>
        public override void Move2Pos(ref Vector3 targetPos, bool imme = false)
        {
            // Targets are clamped to the formation rectangle only while no target group is set.
            // imme teleports the flag. Otherwise the flag navigates with collision detection off.
            if (null != centerFlag && centerFlag.IsAlive())
            {
                if (null == TargetGroup)
                {
                    ClampMovePos(ref targetPos, imme);
                }
                if (imme)
                {
                    centerFlag.GetGameObject().transform.position = targetPos;
                }
                else
                {
                    EnableCollisionDetection(false);
                    centerFlag.Move2Pos(targetPos);
                }
            }
        }
        //设置Legion 方向
        public override void Move2Direction(ref Vector3 targetDirection)
        {
            // The direction is handed to the flag's Move2Pos unchanged.
            if (null != centerFlag && centerFlag.IsAlive())
            {
                centerFlag.Move2Pos(targetDirection);
            }
        }

        //限制队伍的移动边界
        private void ClampMovePos(ref Vector3 targetPos, bool imme)
        {
            // Clamps the target's offset from formCenterPos on each horizontal axis. The height is
            // taken from formCenterPos. For example, formCenterPos (0, h, 20) and target (50, y,
            // -5) give the offset (50, 0, -25), x is clamped to 30, and the result is (30, h, -5).
            if (null == centerFlag || !IsAlive())
            {
                return;
            }

            Vector3 rel = targetPos - formCenterPos;
            rel.y = 0;
            Vector3 move2Pos = targetPos - centerFlag.GetPosition();
            Vector3 clampPos = Vector3.zero;
            float radius = 0f;

            if (Mathf.Abs(rel.z) > zRang)
            {
                rel.z = (rel.z > 0) ? zRang : -zRang;
            }
            if (Mathf.Abs(rel.x) > xRang)
            {
                rel.x = (rel.x > 0) ? xRang : -xRang;
            }

            targetPos = rel + formCenterPos;
        }
        //销毁阵形地面网格图片
        public void DestroyMoveRang()
        {
            // Each slot is cleared before its object is destroyed. The array itself stays
            // allocated.
            if (null != moveRang)
            {
                for (int i = moveRang.Length, j = 0; j < i; ++j)
                {
                    GameObject go = moveRang[j];
                    moveRang[j] = null;
                    Object.DestroyImmediate(go);
                }
            }
        }

        //移动的目标是一个军团
        public Legion MoveTargetIsOnTargetLegion(ref Vector3 targetPos)
        {
            // magnet 2.5 matches a point within 2.5 times an enemy flag's radius.
            return MoveOnOtherGroupLegion(TargetGroup, ref targetPos, 2.5f);
        }

        //移动的目标是我方军
        public Legion MoveTargetOnOurGroup(ref Vector3 targetPos)
        {
            // The default magnet of -1 matches a point within the sum of both flag radii.
            return MoveOnOtherGroupLegion(OurGroup, ref targetPos);
        }

        /// <summary>
        /// 在对方的某一个军团上 面 !!!
        /// </summary>
        /// <param name="aGroup">对方 or 自己的某一个军团</param>
        /// <param name="targetPos">目标位置</param>
        /// <returns></returns>
        public Legion MoveOnOtherGroupLegion(Group aGroup, ref Vector3 targetPos, float magnet = -1.0f)
        {
            Legion temLegion = null;
            if (null != aGroup && null != aGroup.LegionList && 0 < aGroup.LegionList.Count)
            {
                foreach (Legion leg in aGroup.LegionList)
                {
                    if (null != leg && (leg != this) && leg.IsAlive())
                    {
                        // -1 acts as a sentinel. For example, with an enemy radius of 4 and our
                        // radius of 6, magnet -1 gives 10 and magnet 2.5 gives 10 as well.
                        float clampRadius = Mathf.Abs((-1.0f) - magnet) <= float.Epsilon ?
                                leg.GetCenterFlag().GetRadius() + GetCenterFlag().GetRadius() : leg.GetCenterFlag().GetRadius() * magnet;
                        Vector3 temPos = leg.GetPosition();
                        float temDis = Vector3.Distance(temPos, targetPos);
                        if (temDis <= clampRadius)
                        {
                            //判断是否是建筑物  直接取消最近距离 就ok 了
                            if (leg.mKind == ETeamType.eBuilding)
                            {
                                // For buildings, the target is moved onto the ring of clampRadius
                                // on the side facing this legion. With a building at (0,0,0), this
                                // legion at (0,0,20) and radius 10, the target becomes (0,0,10).
                                targetPos = (GetPosition() - temPos).normalized * clampRadius + temPos;
                            }
                            // The first matching legion in list order wins, not the nearest one.
                            temLegion = leg;
                            break;
                        }
                    }
                }
            }
            return temLegion;
        }

        //军队所有成员speedup
        public void ChangeAllSoldiersSpeed(bool have_skill = false)
        {
            // Recomputes the flag's speed with RoleUtil.CalculateSpeed and copies the resulting
            // moveSpeed into its nav agent, then lets each live team do the same.
            if (null != Teams && 0 < Teams.Length)
            {
                if (null != centerFlag && null != centerFlag.roleCommonObj
                    && null != centerFlag.roleCommonObj.navAgent)
                {
                    RoleUtil.CalculateSpeed(centerFlag.roleCommonParam, have_skill);
                    centerFlag.roleCommonObj.navAgent.speed = centerFlag.roleCommonParam.property.moveSpeed;
                }

                foreach (Team team in Teams)
                {
                    if (null != team && team.IsAlive())
                    {
                        team.ChangeAllSoldiersSpeed(have_skill);
                    }

                }
            }
        }
        //加速后使每个团队还原
        public void ReSetAllSoldiersSpeed()
        {
            // Puts the flag's speed factor back to 1, then resets each live team.
            if (null != centerFlag)
            {
                centerFlag.SpeedUp(1, true);
            }
            foreach (Team team in Teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.ReSetAllSoldiersSpeed();
                }
            }
        }

        /// <summary>
        /// Detaching OnGUI stops the flag's handler from calling back into this legion.
        /// </summary>
        public override void Win()
        {
            if (null != centerFlag && centerFlag.IsAlive())
            {
                centerFlag.Win();
                centerFlag.roleCommonObj.roleMonoHandler.DetachOnGUI(this.OnGUI);
            }

            foreach (Team team in teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.Win();
                }
            }
        }

        /// <summary>
        /// The flag and every live team switch to their lose behavior.
        /// </summary>
        public override void Lose()
        {
            if (null != centerFlag && centerFlag.IsAlive())
            {
                centerFlag.Lose();
                centerFlag.roleCommonObj.roleMonoHandler.DetachOnGUI(this.OnGUI);
            }
            //军团死了，整个军团不存在了  所有关系team都注销
            foreach (Team team in teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.Lose();
                }
            }
        }

        //军团被注销
        public override void Destroy()
        {
            // Destroys each team and clears its slot, then destroys the flag. isAlive is lowered,
            // but IsAlive recomputes it from the teams and flag on each call.
            for (int i = 0; i < teams.Length; i++)
            {
                if (null != teams[i])
                {
                    teams[i].Destroy();
                }
                teams[i] = null;
            }
            if (null != centerFlag)
            {
                centerFlag.Destroy();
            }
            isAlive = false;
        }

        //是否开启碰撞检测
        public override void EnableCollisionDetection(bool flag)
        {
            // Flag first, then each live team.
            if (null != centerFlag && centerFlag.IsAlive())
            {
                centerFlag.EnableCollisionDetection(flag);
            }
            foreach (Team team in teams)
            {
                if (null != team && team.IsAlive())
                {
                    team.EnableCollisionDetection(flag);
                }
            }
        }
        /// <summary>
        /// 重新设置团队的相对位置信息
        /// </summary>
        public void ResetPosition()
        {
            // Needs an array of at least two slots and at least one live team. A single live team
            // sits at the legion origin, and the flag radius follows that team's radius.
            if (null == Teams)
            {
                return;
            }
            if (1 >= Teams.Length)
            {
                return;
            }
            int aliveCount = 0;
            foreach (Team t in Teams)
            {
                if (null != t && t.IsAlive())
                {
                    aliveCount++;
                }
            }
            float maxRadius = 0f;
            if (0 == aliveCount)
            {
                return;
            }
            else if (1 == aliveCount)
            {
                // The single live team is chosen by aliveness, so with two teams present it is
                // whichever slot still lives.
                Team aliveTeam = (null != Teams[0] && Teams[0].IsAlive()) ? Teams[0] : Teams[1];
                aliveTeam.RelaInLegion = Vector3.zero;
                if (null != aliveTeam.GetCenterFlag())
                {
                    aliveTeam.GetCenterFlag().roleCommonParam.relaPosInForm = aliveTeam.RelaInLegion;
                }
                // This radius feeds the flag radius set at the end of the method.
                maxRadius = aliveTeam.GetCenterFlag().GetRadius();
            }
            else
            {
                // Two live teams are spaced by the sum of their radii, at least MinRadius. The
                // hero team keeps its position. The member team is placed along its previous
                // offset direction, and the flag moves to the midpoint. For example, radii 3 and 4
                // with a hero at (10,y,0) and an offset along +z put the member at (10,y,7), the
                // flag at (10,y,3.5), and the offsets at ∓3.5.
                maxRadius = Mathf.Max(Teams[0].GetCenterFlag().GetRadius() + Teams[1].GetCenterFlag().GetRadius(), MinRadius);

                //最终位置
                Vector3[] fin_Team_Pos = new Vector3[2] { Vector3.zero, Vector3.zero };
                //把英雄放到最前
                fin_Team_Pos[0] = Teams[0].GetCenterFlag().GetPosition();

                //求平面最近的两个点
                fin_Team_Pos[1] = teams[1].RelaInLegion.normalized * maxRadius + fin_Team_Pos[0];

                //让军团中心旗子的走在两个team最大的radius差，两个team中间的位置
                Vector3 cp = (fin_Team_Pos[0] - fin_Team_Pos[1]) * 0.5f + fin_Team_Pos[1];
                centerFlag.GetGameObject().transform.position = cp;
                FlagInitPos = cp;

                //相对位置
                for (int i = 0; i < 2; i++)
                {
                    Teams[i].RelaInLegion = fin_Team_Pos[i] - cp;
                    Teams[i].GetCenterFlag().roleCommonParam.relaPosInForm = Teams[i].RelaInLegion;
                    Teams[i].GetCenterFlag().GetGameObject().transform.position = fin_Team_Pos[i];
                }
            }

            if (null != centerFlag)
            {
                // The flag radius is 0.8 of the spacing but never below 7: a spacing of 10 gives
                // 8, and a spacing of 5 gives 7.
                centerFlag.SetRadius(Mathf.Max(maxRadius * radiusScale, 7.0f));
            }
        }

        //钳住旗帜的中心位置
        public void ClampCenterPos()
        {
            // Treats the flag's footprint as an xz rectangle and asks NGUIMath.ConstrainRect for
            // the shift that keeps it inside the bounds from RoleUtil. A zero shift leaves
            // everything in place. Otherwise the flag moves, and each team follows at its relative
            // offset.
            Vector2 lefttop = new Vector2(centerFlag.GetPosition().x - centerFlag.GetRadius(), centerFlag.GetPosition().z - centerFlag.GetRadius());
            Vector2 rightbottom = new Vector2(centerFlag.GetPosition().x + centerFlag.GetRadius(), centerFlag.GetPosition().z + centerFlag.GetRadius());
            Vector2 minbounds = new Vector2(RoleUtil.leftTop.x, RoleUtil.rightBottom.z);
            Vector2 maxbounds = new Vector2(RoleUtil.rightBottom.x, RoleUtil.leftTop.z);
            Vector2 res = NGUIMath.ConstrainRect(lefttop, rightbottom, minbounds, maxbounds);
            if (MathUtil.FloatEqual(0f, res.x) && MathUtil.FloatEqual(0f, res.y))
            {
                return;
            }
            centerFlag.GetGameObject().transform.position = new Vector3(centerFlag.GetPosition().x + res.x, centerFlag.GetPosition().y, centerFlag.GetPosition().z + res.y);
            if (null != heroTeam && null != heroTeam.GetCenterFlag())
            {
                heroTeam.GetGameObject().transform.position = centerFlag.GetPosition() + heroTeam.RelaInLegion;
            }
            if (null != memberTeam && null != memberTeam.GetCenterFlag())
            {
                memberTeam.GetGameObject().transform.position = centerFlag.GetPosition() + memberTeam.RelaInLegion;
            }
        }

        //战斗中军团喊声 开始
        public void LegionBattleSEBegin()
        {
            // Only a non-building legion with a live member team shouts. It plays once
            // immediately, then creates and starts a TimerFactory timer with 2500 that calls
            // PlayLegionBattleSE, storing the timer's id in AnimId.
            if (null == memberTeam || false == memberTeam.IsAlive()
                || mKind == ETeamType.eBuilding)
            {
                return;
            }
            PlayLegionBattleSE();
            ++legionSERecord;
            TimerFactory.GetInstance().Create(2500, PlayLegionBattleSE, out AnimId, true, false, true);
            TimerFactory.GetInstance().Start(AnimId);
        }

        //战斗中军团喊声 结束
        public void LegionBattleSEEnd()
        {
            // Removes the timer named by AnimId and lowers legionSERecord.
            TimerFactory.GetInstance().Stop(AnimId);
            TimerFactory.GetInstance().Remove(AnimId);
            --legionSERecord;
        }

        //播放喊声
        public void PlayLegionBattleSE()
        {
            // Once the member team is gone, the running timer is ended from inside its own tick.
            // The sound name follows the member team's career. Other careers pass an empty name.
            if (mKind == ETeamType.eBuilding)
            {
                return;
            }
            if (null == memberTeam || false == memberTeam.IsAlive())
            {
                if(TimerFactory.GetInstance().IsRunning(AnimId))
                {
                    LegionBattleSEEnd();
                }
                return;
            }
            string se_name = string.Empty;
            if (memberTeam.soldierCarceer == ESoldierCarceer.eBowAndArrow)
            {
                se_name = "SE_attack_arrow.ogg";
            }
            else if (memberTeam.soldierCarceer == ESoldierCarceer.eMagic)
            {
                se_name = "SE_attack_magic.ogg";
            }
            else if (memberTeam.soldierCarceer == ESoldierCarceer.eSpear || 
                memberTeam.soldierCarceer == ESoldierCarceer.eSwordAndShield)
            {
                se_name = "SE_attack_sword.ogg";
            }
            EffectPlayCenter.GetInstance().PlaySeSound(se_name);
        }

        /// <summary>
        /// 设置其他军发动攻击的建筑物队伍
        /// </summary>
        /// <param name="buildingList"></param>
        public void SetBuildingLegion(List<Team> buildingList)
        {
            // Collects the owning legions of live building teams and hands them to the flag as our
            // legion list, with null team lists. Nothing is sent when no building team lives.
            if (null == buildingList || 0 >= buildingList.Count)
            {
                return;
            }
            List<Legion> legionList = new List<Legion>();
            foreach (Team team in buildingList)
            {
                if (null == team || !team.IsAlive())
                {
                    continue;
                }
                legionList.Add(team.OurLegion);
            }
            if (0 >= legionList.Count)
            {
                return;
            }
            else
            {
                SetOurFlagInfo(null, null, legionList);
            }

        }

        public override void SetCenterFlag(Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 aCenterPos, Vector3 birthPos, bool bNeedActivate)
        {
            // Creates the legion flag and hooks the shout start and end callbacks. The birth and
            // initial positions are put at a fixed height.
            centerFlag = Flag.CreateInstance(aOurTeam, aRoleType, EFlagType.eLegion);
            Logger.Assert((null != centerFlag), "Flag is Null!");
            //军队喊声 开始和结束回调
            centerFlag.onLegionBattleSEBeginCb = LegionBattleSEBegin;
            centerFlag.onLegionBattleSEEndCb = LegionBattleSEEnd;

            posInForm.y = 0f;
            birthPos.y = 9.567f + 0.420639f;
            Vector3 initPos = posInForm + aCenterPos;
            initPos.y = 9.567f + 0.420639f;
            // formCenterPos is the formation center moved 20 units along z. ClampMovePos later
            // measures move targets from it.
            formCenterPos = aCenterPos + new Vector3(0f, 0f, 20f);
            centerFlag.SetInfo(aOurTeam, aRoleType, posInForm, birthPos, -1);
            centerFlag.SetInitPos(initPos);
            centerFlag.SetPlayerSide(mPlayerSide);
            centerFlag.SetOurLegion(this);
            centerFlag.EnableCollisionDetection(false);
            if (bNeedActivate)
            {
                centerFlag.Activate(true);
            }
            //初始状态是防守
            InitFightState(aOurTeam.TeamFightState);
            centerFlag.roleCommonObj.roleMonoHandler.AttachOnGUI(this.OnGUI);
            isAlive = true;
        }

        /// <summary>
        /// Activates the flag object. If the hero team qualifies, the hero child is filled and the
        /// army child hidden. Otherwise the member team is used the other way round. If neither
        /// qualifies, both children are hidden. needTeamAlive true also skips dead teams.
        /// </summary>
        public void ReSetLegionHeadIcon(bool needTeamAlive = false)
        {
            if (null == centerFlag)
            {
                return;
            }
            GameObject go = centerFlag.GetGameObject();
            if (null == go)
            {
                return;
            }
            Transform heroTran = go.transform.FindChild("Cube/hero");
            Transform armyTran = go.transform.FindChild("Cube/army");
            if (!go.active)
                go.SetActiveRecursively(true);

            if (null != HeroTeam && (!needTeamAlive || HeroTeam.IsAlive()))
            {
                if (null != armyTran)
                {
                    armyTran.gameObject.SetActiveRecursively(false);
                }
                if (null == heroTran)
                {
                    return;
                }
                FreshFlagInfo(heroTran, HeroTeam.GetTeamRoleType());
                return;
            }
            if (null != MemberTeam && (!needTeamAlive || MemberTeam.IsAlive()))
            {
                if (null != heroTran)
                {
                    heroTran.gameObject.SetActiveRecursively(false);
                }
                if (null == armyTran)
                {
                    return;
                }
                FreshFlagInfo(armyTran, MemberTeam.GetTeamRoleType());
                return;
            }

            if (null != heroTran)
                heroTran.gameObject.SetActiveRecursively(false);
            if (null != armyTran)
                armyTran.gameObject.SetActiveRecursively(false);
        }

        /// <summary>
        /// Activates the child and, when it carries a LegionFlagInfoMono, fills it with the role
        /// data looked up by roleType.
        /// </summary>
        public void FreshFlagInfo(Transform aTran, int roleType)
        {
            if (!aTran.gameObject.active)
            {
                aTran.gameObject.SetActiveRecursively(true);
            }

            LegionFlagInfoMono comp = aTran.GetComponent(typeof(LegionFlagInfoMono)) as LegionFlagInfoMono;
            if (null != comp)
            {
                role_info_data temData = Formula_cs.GetRoleInfo(roleType);
                comp.FreshFlagInfo(temData);
            }
        }

        /// <summary>
        /// Forwards scaling to each live team.
        /// </summary>
        public void TeamScale()
        {
            foreach (Team t in teams)
            {
                if (null != t && t.IsAlive())
                {
                    t.TeamScale();
                }
            }
        }

        /// <summary>
        /// Returns a squared distance as the pick score, where smaller means a closer hit, and 9999
        /// means not picked. The flag is tested first in 3D against its squared radius. Then each
        /// live team is tested on the xz plane. Kind 2 teams get 7 extra units, so radius 3 becomes
        /// 10², and a hit 8 units away returns 64. Legions whose hero team is kind 3 never match.
        /// </summary>
        public float SelectedTeam(Vector3 hitPos)
        {
            if (null == teams ||
                null == HeroTeam ||
                !IsAlive() ||
                null == centerFlag)
            {
                return 9999f;
            }
            if (3 == HeroTeam.GetKind())
            {
                return 9999f;
            }

            Vector3 selectedPos = centerFlag.GetPosition();
            //去旗子半径
            float buildingRadius = GetCenterFlag().GetRadius();
            buildingRadius *= buildingRadius;
            float dis = (hitPos - selectedPos).sqrMagnitude;
            if (dis <= buildingRadius)
            {
                return dis;
            }
            foreach (Team team in teams)
            {
                if (null == team || !team.IsAlive())
                {
                    continue;
                }
                //计算英雄的选中，将英雄部队的可选择半径加大7米
                Vector3 teamPos = team.GetPosition();
                float maxRadios = team.GetCenterFlag().GetRadius() +
                                    ((2 == team.GetKind()) ? 7f : 0);
                maxRadios *= maxRadios;
                Vector3 teamPos2D = new Vector3(teamPos.x, 0, teamPos.z);
                Vector3 hitPos2D = new Vector3(hitPos.x, 0, hitPos.z);
                float dis2D = (teamPos2D - hitPos2D).sqrMagnitude;
                if (dis2D <= maxRadios)
                {
                    return dis2D;
                }
            }
            return 9999f;
        }

        public GameObject GetSelectedEffect()
        {
            return selectedEffect;
        }

        /// <summary>
        /// Destroys the ring instance and releases its asset.
        /// </summary>
        public void DestroySelectedEffect()
        {
            if (null != selectedEffect)
            {
                Object.DestroyImmediate(selectedEffect);
            }
            if (null != selectedEffectAsset)
            {
                selectedEffectAsset.Release();
                selectedEffectAsset = null;
            }
        }

        public void Selected()
        {
               SelectedEffect();
        }

        /// <summary>
        /// Loads the ring prefab synchronously on every call, parents it to the flag at a fixed
        /// height above the legion, and scales it to half the flag radius on x and z.
        /// </summary>
        private void SelectedEffect()
        {
            if (null != GetCenterFlag() && IsAlive())
            {
                Vector3 temPos = GetPosition();
                temPos.y = 9.567f + 0.620639f;

                selectedEffectAsset = IResFact.Inst().LoadAssetImmediately("Effect/RingSelected.prefab");
                GameObject go = Object.Instantiate(selectedEffectAsset.Asset) as GameObject;

                go.transform.parent = GetCenterFlag().GetGameObject().transform;
                float radius = GetCenterFlag().GetRadius();
                go.transform.localPosition = Vector3.zero;
                go.transform.position = temPos;
                go.transform.localScale = new Vector3(radius * 0.5f, 1, radius * 0.5f);

                selectedEffect = go;
            }
        }

        //创建光圈 Effect
        private void CreateSelectedEffect(float radius, Vector3 effectPos, GameObject targetGo)
        {
            // The first call loads and places the ring 0.2 above effectPos. Later calls reuse it
            // at effectPos without that lift. The ring is always reparented to targetGo and scaled
            // to half the target's radius.
            if (null != GetCenterFlag() && IsAlive())
            {
                GameObject go = null;
                if (null == createSelectedEffect)
                {
                    effectPos.y += 0.2f;
                    createSelectedEffectAsset = IResFact.Inst().LoadAssetImmediately("Effect/RingSelected.prefab");
                    go = Object.Instantiate(createSelectedEffectAsset.Asset,
                                                    effectPos,
                                                    Quaternion.identity) as GameObject;
                    createSelectedEffect = go;
                }
                else
                {
                    createSelectedEffect.transform.position = effectPos;
                    go = createSelectedEffect;
                }
                go.transform.parent = targetGo.transform;
                go.transform.localScale = new Vector3(radius * 0.5f, 1, radius * 0.5f);
            }
        }

        //创建范围Effect  compositeEffects中的
        public void ShowRangCircle()
        {
            // Any previous circle is removed first.
            if (!IsAlive())
            {
                return;
            }
            DestroyRangCircle();

            if (null == assetRef)
            {
                assetRef = IResFact.Inst().LoadAssetImmediately("Buildings/Prefab/TowerEffectRang.prefab");
            }
            rangCircle = Object.Instantiate(assetRef.Asset) as GameObject;
            rangCircle.transform.parent = GetCenterFlag().GetGameObject().transform;
            rangCircle.transform.localPosition = Vector3.zero;
            //divide 2 管理器内部会提升2倍
            float radio = (GetCenterFlag().GetRadius() * 0.5f + GetCenterFlag().GetProperty().max_attack_scope) / 2;
            rangCircle.transform.localScale = new Vector3(radio, 1, radio);
        }

        public void DestroyRangCircle()
        {

            // Also releases and clears the asset, so the next ShowRangCircle loads it again.
            if (null != rangCircle)
            {
                Object.DestroyImmediate(rangCircle);
            }
            if (null != assetRef)
            {
                assetRef.Release();
            }
            assetRef = null;
        }

        //destroy createSelected Effect
        private void DestroyCreateSelectedEffect()
        {
            // Removes the target ring and releases its asset.
            if (null != createSelectedEffect)
            {
                Object.DestroyImmediate(createSelectedEffect);
            }
            if (null != createSelectedEffectAsset)
            {
                createSelectedEffectAsset.Release();
                createSelectedEffectAsset = null;
            }
        }

        /// <summary>
        /// 摄像机移动时的回调
        /// </summary>
        /// <param name="stageCamera"></param>
        public void OnMoveCamera(GameObject aCameraRoot)
        {
            // The camera root is always stored. The off-screen test runs only for live,
            // non-building legions that have a flag object.
            cameraRoot = aCameraRoot;
            if (null != centerFlag
                && IsAlive()
                && null != centerFlag.GetGameObject()
                && mKind != ETeamType.eBuilding
                && null != cameraRoot)
            {
                cam = (Camera)cameraRoot.GetComponentInChildren(typeof(Camera));

                GameObject go = centerFlag.GetGameObject();
                Vector3 s = cam.WorldToScreenPoint(go.transform.position);
                showUIIcon = IsOutOfCamView(cam, s);
            }
        }

        private bool IsOutOfCamView(Camera cam, Vector3 s)
        {
            // Points exactly on the screen edge count as inside.
            bool res = false;
            if (s.x < 0
                || s.x > cam.pixelWidth
                || s.y < 0
                || s.y > cam.pixelHeight)
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Attached to the flag's handler in SetCenterFlag and detached on Win, Lose and death.
        /// </summary>
        public void OnGUI()
        {
            

        }

        public bool IsAlive()
        {
            // Recomputed on every call: the legion is alive when at least one of its teams exists
            // and lives, and its flag can still be targeted. For example, a dead hero team and a
            // live member team with a targetable flag give true.
            isAlive = true;
            if ((null == HeroTeam || !HeroTeam.IsAlive()) &&
                (null == MemberTeam || !MemberTeam.IsAlive()))
            {
                isAlive = false;
            }
            return isAlive && CanBeTarget();
        }

        public bool CanBeTarget()
        {
            // False while no flag exists.
            return null != centerFlag && centerFlag.BeTarget();
        }

        public void OnTeamOnAttack(Legion newTargetLegion)
        {
        }

        /// <summary>
        /// The move arrow is stopped on every team death. Legion teardown runs only when both teams
        /// are gone: the death is reported to BattleData, the ring removed, OnGUI detached, the
        /// flag killed and onLegionDead invoked.
        /// </summary>
        public void OnTeamDie()
        {
            //先消除动画
            if (null != moveArrowGo)
            {
                MoveArrowEffectMgr.GetInstance().StopArrowEffect(moveArrowGo);
            }

            //军团中的两个队伍都不存在了 移除相关
            bool isDie = false;
            if ((null == HeroTeam || !HeroTeam.IsAlive())
                && (null == MemberTeam || !MemberTeam.IsAlive()))
            {
                isDie = true;
            }
            if (isDie)
            {
                ClearFlyNum();

                //战场数据
                BattleData.GetInstance().OnDead(EFlagType.eLegion, LegionId, -1, mPlayerSide);
                DestroyCreateSelectedEffect();
                if (null != centerFlag)
                {
                    centerFlag.roleCommonObj.roleMonoHandler.DetachOnGUI(this.OnGUI);
                    centerFlag.Die();
                }
                isAlive = false;
                if (null != onLegionDead)
                {
                    onLegionDead();
                    LegionBattleSEEnd();
                }
            }
        }

        /// <summary>
        /// Refreshes the icon to reflect the teams still alive. The flag only enters its dying
        /// state when neither team's flag can still be targeted.
        /// </summary>
        public void OnTeamDieing()
        {
            if (null == centerFlag)
            {
                return;
            }

            ReSetLegionHeadIcon(true);
            if ((null != HeroTeam && null != HeroTeam.GetCenterFlag() && HeroTeam.GetCenterFlag().BeTarget()) ||
                (null != MemberTeam && null != MemberTeam.GetCenterFlag()) && MemberTeam.GetCenterFlag().BeTarget())
            {
                return;
            }

            centerFlag.Dieing();
        }

        /// <summary>
        /// Kills every member of each live team. Legion-level teardown follows through the teams'
        /// own death reports.
        /// </summary>
        public void KillAll()
        {
            if (null != HeroTeam &&
                HeroTeam.IsAlive())
            {
                HeroTeam.KillAll();
            }
            if (null != MemberTeam &&
                MemberTeam.IsAlive())
            {
                MemberTeam.KillAll();
            }
        }

        #endregion

        ~Legion()
        {
        }
    }
}

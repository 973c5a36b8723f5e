/*
 * Manages one side's battle force: it loads teams from formation, wave, playback or live data,
 * groups them into legions, relays battle commands to those legions, and decides when the side is
 * finished. Every team passes through CreateTeam, which attaches it to a legion, wires that
 * legion's death callback to OnNotifyTeamDie, and records it in teamList plus either the building
 * or the role collections. Member positions are derived from originalBirthPos, so SetBirthPos must
 * run before any loader. After loading, OrderAllTeam and AwayFromTower push overlapping legions
 * apart. OnNotifyTeamDie weighs the boss, wave, building and role conditions and calls
 * NotifyGroupAllDeadCb once, so that callback must be attached before any legion can die.
 */
using Welvavex.Base.Event;
using Welvavex.Base.Res;
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam.Mgr;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Player;
using Welvavex.Logic.PlayBack;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using static Welvavex.Logic.Role.Imple.Actor;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using System.Collections.Generic;
using UnityEngine;
using Logger = Welvavex.Base.Util.Logger;

// 寿命: 场景开始 ～ 某一方所有队伍全部死亡结束.
// Group只负责start和end，不负责其它.
namespace Welvavex.Logic.BattleTeam.Imple
{
    public class Group : TeamBase
    {
        #region DataDef

        /// <summary>
        /// Invoked from OnNotifyTeamDie with this group's own side once an end condition is
        /// reached; it is called without a null check, so AttachOnGroupAllDie has to come first.
        /// </summary>
        public delegate void NotifyGroupAllDead(EPlayerSide side);

        /// <summary>
        /// 当一方所有队伍死亡时调用.
        /// </summary>
        public NotifyGroupAllDead NotifyGroupAllDeadCb;

        /// <summary>
        /// Set by AttachUIBarrageEndCB, which assigns rather than adds, so a later attach replaces
        /// any earlier handler.
        /// </summary>
        public event NotifyUIBarrageEndCB NotifyUIBarrageEnd;

        /// <summary>
        /// Group状态机，一共4个状态.
        /// idle_noTeam->idle_hasTeam->fighting->end.
        /// </summary>
        private EBattleState battleState;
        /// <summary>
        /// The side given to the constructor; it picks the BattleResult counter, the BattleData
        /// legion fight-state table and the playback slot used by the loaders.
        /// </summary>
        private EPlayerSide player;

        /// <summary>
        /// The only internal write is OnBattleEnd setting eEnd; once in eEnd, OnNotifyTeamDie
        /// returns at once and no further end checks run.
        /// </summary>
        public EBattleState mBattleState { get { return battleState; } set { battleState = value; } }

        /// <summary>
        /// 所有team.
        /// 不要直接引用这个数据，如果求数量，用GetTeamCount.
        /// 如果遍历，用TeamIterator.
        /// </summary>
        private List<Team> teamList;

        /// <summary>
        /// Null until CreateTeam makes the first team, and set back to null by Destroy, so readers
        /// test for null and LoadPlayerInfo treats non-null as already loaded.
        /// </summary>
        public List<Team> TeamList { get { return teamList; } set { teamList = value; } }

        //获取建筑
        private List<Team> buildingTeamList;

        /// <summary>
        /// Holds teams whose TeamData.kind is building; GoHome uses its first entry as the home
        /// target and the HasBuilding property reads its count.
        /// </summary>
        public List<Team> BuildingTeamList { get { return buildingTeamList; } set { buildingTeamList = value; } }

        //获取士兵
        private List<Team> roleTeamlist;

        /// <summary>
        /// Holds every non-building team in creation order; outside defense, IsReadyForFight needs
        /// at least one entry here.
        /// </summary>
        public List<Team> RoleTeamList { get { return roleTeamlist; } set { roleTeamlist = value; } }

        /// <summary>
        /// 英雄
        /// </summary>
        private Dictionary<int, Team> roleTeamDic;

        /// <summary>
        /// Keyed by team id; when a second team arrives with an id already present, the first entry
        /// is kept and the later team is only in the lists.
        /// </summary>
        public Dictionary<int, Team> RoleTeamDic { get { return roleTeamDic; } set { roleTeamDic = value; } }

        /// <summary>
        /// 当前士兵数量最多的Team.被DmgImplRemote使用，New的时候设为0.
        /// </summary>
        private int curMainTeam;

        /// <summary>
        /// Set by SetBossLegion whenever a legion's showType equals Elite, so the most recently
        /// created elite legion wins; IsBossLegionDead reads it.
        /// </summary>
        private Legion bossLegion;

        /// <summary>
        /// Index of the next member for the single-team timer loader AutoLoadTimerFunc;
        /// PrepareSoldierEnd() resets it to 0.
        /// </summary>
        private int prepareSoliderCounter;
        public bool isLoadFromDB;
        public bool isOneByOne;

        /// <summary>
        /// Member list consumed one entry per tick by AutoLoadTimerFunc for teamToGenerate.
        /// </summary>
        private List<MemberData> autoMemList;

        /// <summary>
        /// Team definitions for the timer loaders; LoadGroupFromGroupData_Run stores the caller's
        /// list itself, and AutoLoadTimerFunc removes its head entries as it goes.
        /// </summary>
        private List<TeamData> autoTeamList;

        private EFightState groupFightState;

        public EFightState GroupFightState { get { return groupFightState; } set { groupFightState = value; } }

        /// <summary>
        /// 作战队伍
        /// </summary>
        private List<Legion> legionList = new List<Legion>();

        /// <summary>
        /// Includes building legions as well as role legions; its order decides which index wins
        /// ties in GetCenterLegionGo and which legion AddRoleTeams returns.
        /// </summary>
        public List<Legion> LegionList { get { return legionList; } set { legionList = value; } }

        /// <summary>
        /// 预备队伍
        /// </summary>
        private List<Legion> relief = new List<Legion>();

        public List<Legion> mRelief { get { return relief; } set { relief = value; } }

        private EGroupState groupState;

        public EGroupState GroupState { get { return groupState; } set { groupState = value; } }
        private Dictionary<int, Legion> legionDic = new Dictionary<int, Legion>();

        /// <summary>
        /// Keyed by LegionId; role legions enter it only when their LegionId is above 0, while
        /// building legions are always added under their id.
        /// </summary>
        public Dictionary<int, Legion> LegionDic { get { return legionDic; } set { legionDic = value; } }

        //sky关卡信息//敌方波次战役信息
        private Dictionary<int, List<TeamData>> teamData_Wave = new Dictionary<int, List<TeamData>>();

        /// <summary>
        /// Keyed by wave number, which is read starting at 1 because GetNextWave increments CurWave
        /// before its lookup.
        /// </summary>
        public Dictionary<int, List<TeamData>> TeamData_Wave { get { return teamData_Wave; } set { teamData_Wave = value; } }

        /// <summary>
        /// Stays -1 until LoadGroupFromGroupData_Run creates the timer; Destroy stops whatever id
        /// it holds.
        /// </summary>
        private int autoLoadTimerId = -1;

        /// <summary>
        /// Carried into snapshots by Group2GroupData and passed on when later waves or teams are
        /// loaded.
        /// </summary>
        private int curFormId = -1;

        private Vector3 posPress;

        /// <summary>
        /// Anchor for all spawned positions; when its z lies beyond BattleTeamUtil.BattleCenter.z,
        /// the loader mirrors the relative positions in the team data.
        /// </summary>
        private Vector3 originalBirthPos = default(Vector3);
        public int CurWave { get { return curWave; } set { curWave = value; } }

        /// <summary>
        /// Spawn z for the per-team timer loader; SetCurFormId sets it to -40 for form 1 and to 120
        /// for any other form.
        /// </summary>
        private float curASideBirthPosZ = -40f;

        /// <summary>
        /// 士兵的相对位置
        /// </summary>
        private List<Vector3> posTable = new List<Vector3>();

        private int curTeamId = 0;

        private int curWave;
        private int aTeamIdToGenerate = -1;
        private Team teamToGenerate;

        //以下两个就是来自UScriptBattleTeam::CreateTeam的那两个参数
        private ERoleType aRoleTypeToGenerate;

        private ESuit aRoleColorToGenerate;

        //每个小队士兵个数, 每当一个小兵创建后小数-1
        private int levelToGenerate = 1;
        /// <summary>
        /// Unit vector from the birth point toward the battle center; heroPosInLegion is its
        /// negation, so hero teams and soldier teams of one legion get opposite offsets. Unity's
        /// normalized yields zero when the birth point equals the center.
        /// </summary>
        private Vector3 soldierPosInLegion { get { return (BattleTeamUtil.BattleCenter - originalBirthPos).normalized; } }
        private Vector3 heroPosInLegion { get { return (originalBirthPos - BattleTeamUtil.BattleCenter).normalized; } }
        /// <summary>
        /// Cached by GetCenterLegionGo and reused while alive; NeedToUpdateMainLegion reports when
        /// it must be recomputed.
        /// </summary>
        private Legion curMainLegion;
        /// <summary>
        /// GameObjects gathered by Legion.HoldActor; HidderHolder toggles them and empties the list
        /// only when showing them again.
        /// </summary>
        private List<GameObject> holder = new List<GameObject>();
        /// <summary>
        /// Parallel by index to autoTeamList and prepareSoliderCounters for the per-team timer
        /// loader.
        /// </summary>
        private List<Team> teamToGenerates = new List<Team>();
        public bool battleEnd = false;
        private List<PrepareSoldier> prepareSoldierList = new List<PrepareSoldier>();
        private Dictionary<int, Team> teamDic = new Dictionary<int, Team>();
        private Legion legionSelected;
        /// <summary>
        /// One counter per team in the timer loader: the next member index, or -1 once
        /// PrepareSoldierEnd(int) has marked that team complete.
        /// </summary>
        private List<int> prepareSoliderCounters = new List<int>();
        private List<Team> foreignAid = new List<Team>();
        /// <summary>
        /// Extra spacing that ReSetNewPos adds to the separation distance.
        /// </summary>
        private float bufferDis = 3.0f;
        /// <summary>
        /// Legions already pushed during the current OrderAllTeam pass; MoveOutSide skips them,
        /// which keeps its recursion from revisiting a legion.
        /// </summary>
        private List<Legion> moveOutSideRec = new List<Legion>();
        /// <summary>
        /// Non-null while a counter-career hint is on screen; SelectTeam sends no new hint until
        /// DeleteSelectedEffect clears it.
        /// </summary>
        private Event_CounterAttack evt_CounterAttack;
        /// <summary>
        /// Latched to true by OnNotifyTeamDie the first time buildingTeamList has entries; it is
        /// never reset to false here.
        /// </summary>
        private bool hasBuilding;
        /// <summary>
        /// Starts true, is set false when CreateTeam makes a role team, and is recomputed on each
        /// legion death; CalCulateDamageWeak and IsAllSoldierDead read it.
        /// </summary>
        private bool isAllRoleDead = true;

        #endregion DataDef

        #region public

        /// <summary>
        /// 构造.
        /// </summary>
        public Group(EPlayerSide side)
            : base(side)
        {
            player = side;
            battleEnd = false;
        }

        /// <summary>
        /// Appends, to the caller's list, the targets of only those teams whose range test for this
        /// skill passes; with no teams it leaves the list untouched.
        /// </summary>
        public void RequireSkillTarget(PlayerSkill skill, ref List<ITargetActor> targetActorList)
        {
            if (TeamList == null)
            {
                return;
            }

            foreach (Team team in TeamList)
            {
                if (skill.IsInAffectRangeForSkillReceiver(team))
                {
                    team.RequireSkillTarget(skill, ref targetActorList);
                }
            }
        }

        public void RequireSkillTargetActor(SkillBase skill, ref List<ITargetActor> targetActorList, Vector3 pos)
        {
            return;
        }

        public void RequireSkillTargetTeam(SkillBase skill, ref List<TeamBase> targetTeamList, Vector3 pos)
        {
            return;
        }

        /// <summary>
        /// Builds a fresh sum from every legion in LegionDic, so legions with LegionId of 0 or less
        /// are not counted; returns null after Destroy has nulled the dictionary.
        /// </summary>
        public override Property GetMyTotalPro()
        {
            ToTalProperty = new Property();

            if (LegionDic == null)
            {
                return null;
            }
            foreach (Legion l in LegionDic.Values)
            {
                ToTalProperty.AddPro(l.GetMyTotalPro());
            }
            return ToTalProperty;
        }

        #endregion public

        #region 队伍创建和加载.

        /// <summary>
        /// 根据一个Team定义来创建一个Team.
        /// 不支持分帧操作.
        /// </summary>
        private Team CreateTeam(TeamData _td, Vector3 groupCenterPos, Vector3 birthPos, bool bNeedActivate)
        {
            Team aTeam = null;
            aTeam = Team.CreateInstance(player);
            aTeam.SetTeamId(_td.Team_id);
            aTeam.SetTeamRoleType(_td.TeamRoleType);
            aTeam.SetTeamRoleColor(_td.teamRoleColor);
            aTeam.SetKind(_td.kind);
            aTeam.SetTeamGrade(_td.grade);
            aTeam.SetCardId(_td.card_id);
            aTeam.SetCardLevel(_td.level);
            aTeam.LegionId = _td.LegionId;
            aTeam.Quality = _td.quality;
            aTeam.Star = _td.Star;
            aTeam.soldierCarceer = _td.soldierCarceer;
            aTeam.TotalMemberCount = _td.member_num;
            aTeam.Grade = _td.grade;
            aTeam.GroupState = GroupState;
            aTeam.TeamFightState = _td.mFightState;
            aTeam.showType = _td.showType;
            // The member count comes from the number of formation positions, while
            // TotalMemberCount above uses member_num.
            aTeam.MemCount = _td.formPos.Count;

            // Side A ignores the team data's fight state: an offense group gives eOffense and any
            // other group state gives eDefense.
            if (player == EPlayerSide.ePlayerA)
            {
                aTeam.TeamFightState = GroupState == EGroupState.eOffense ? EFightState.eOffense :
                    EFightState.eDefense;
            }

            Vector3 Rela2Group = _td.RelaInGroup;
            Legion legion = null;
            Vector3 posInLegion = Vector3.zero;
            if (aTeam.GetKind() != (int)ETeamType.eBuilding)
            {
                if (LegionDic == null)
                {
                    LegionDic = new Dictionary<int, Legion>();
                }
                // 找到相应的军团.
                if (aTeam.LegionId > 0)
                {
                    // Only teams with a positive LegionId get a directional offset inside their
                    // legion; the others keep the zero offset.
                    posInLegion = aTeam.GetKind() == (int)ETeamType.eHero ? heroPosInLegion : soldierPosInLegion;
                    // Teams that share a LegionId join one legion; the first of them creates the
                    // legion and its flag, and later ones are only added.
                    if (LegionDic.ContainsKey(aTeam.LegionId))
                    {
                        LegionDic[aTeam.LegionId].AddTeam(aTeam, aTeam.GetKind());
                        legion = LegionDic[aTeam.LegionId];
                    }
                    else
                    {
                        // 新的军团需要创建旗帜.
                        legion = new Legion(aTeam, aTeam.GetKind());
                        legion.AddTeam(aTeam, aTeam.GetKind());
                        // Wires this legion's death to OnNotifyTeamDie, which is where the end of
                        // the battle is decided.
                        legion.onLegionDeadCb = OnNotifyTeamDie;
                        legion.SetCenterFlag(aTeam, _td.TeamRoleType, Rela2Group, groupCenterPos, birthPos, bNeedActivate);
                        // 添加到数据管理中.
                        LegionDic.Add(aTeam.LegionId, legion);

                        // 赛事中使用：提供战场上军团信息.
                        BattleData.GetInstance().OnCreateLegion(_td.LegionId);
                    }
                }
                else
                {
                    // 新的军团需要创建旗帜.
                    legion = new Legion(aTeam, aTeam.GetKind());
                    // A role team with LegionId of 0 or less gets its own legion that goes into
                    // LegionList but not LegionDic, so GetLegionById cannot find it.
                    legion.AddTeam(aTeam, aTeam.GetKind());
                    legion.onLegionDeadCb = OnNotifyTeamDie;
                    legion.SetCenterFlag(aTeam, _td.TeamRoleType, Rela2Group, groupCenterPos, birthPos, bNeedActivate);
                }

                // The Contains test matters because a team joining an existing legion returns a
                // legion that is already listed.
                if (!legionList.Contains(legion)) LegionList.Add(legion);

                isAllRoleDead = false;
            }
            else
            {
                // 新的军团需要创建旗帜.
                legion = new Legion(aTeam, aTeam.GetKind());
                legion.AddTeam(aTeam, aTeam.GetKind());

                // 赛事中使用：提供战场上军团信息.
                BattleData.GetInstance().OnCreateLegion(_td.LegionId);

                legion.onLegionDeadCb = OnNotifyTeamDie;
                legion.SetCenterFlag(aTeam, _td.TeamRoleType, Rela2Group, groupCenterPos, birthPos, bNeedActivate);
                // 添加到数据管理中.
                LegionDic.Add(aTeam.LegionId, legion);
                LegionList.Add(legion);
            }

            // Both the back reference and the team callbacks are set for a new or existing legion
            // alike, so every team reports its death, dying and being attacked to its own legion.
            legion.OurGroup = this;
            legion.ReSetLegionHeadIcon(false);
            // Runs for every team, so a legion becomes the boss as soon as any of its teams is
            // created.
            SetBossLegion(legion);
            aTeam.AttachNotifyTeamDieCb(legion.OnTeamDie);
            aTeam.AttachNotifyDieing(legion.OnTeamDieing);
            aTeam.AttachNotifyTeamOnAttack(legion.OnTeamOnAttack);

            // 调整Team的信息.
            Vector3 pos = legion.GetPosition();
            //Team创建时有个重载复制legion的位置(中心)
            aTeam.SetCenterFlag(aTeam, _td.TeamRoleType, aTeam.RelaInLegion, pos, birthPos, bNeedActivate);
            // Each team gets the list returned by GetSoldierPosTable, which is filled the first
            // time it is requested.
            aTeam.SetFormationPosList(GetSoldierPosTable());
            //这个位置不能更改在这里  为了在播报的地方不重复设置两次
            aTeam.RelaInLegion = posInLegion;

            // A fight state stored in BattleData for this legion id overrides what was set above;
            // the table is chosen by side.
            Dictionary<int, EFightState> legionFightState = player == EPlayerSide.ePlayerA ? BattleData.GetInstance().LegionFightState_A :
                BattleData.GetInstance().LegionFightState_B;

            if (legionFightState.ContainsKey(aTeam.LegionId))
            {
                aTeam.ChangeFightState(legionFightState[aTeam.LegionId]);
            }

            // 添加到Group列表管理中.
            if (teamList == null)
            {
                teamList = new List<Team>();
            }
            teamList.Add(aTeam);
            if (_td.kind == (int)ETeamType.eBuilding)
            {
                // Building.
                if (buildingTeamList == null)
                {
                    buildingTeamList = new List<Team>();
                }
                buildingTeamList.Add(aTeam);
            }

            else
            {
                if (roleTeamlist == null)
                {
                    roleTeamlist = new List<Team>();
                }
                roleTeamlist.Add(aTeam);
                if (RoleTeamDic == null)
                {
                    RoleTeamDic = new Dictionary<int, Team>();
                }
                if (!RoleTeamDic.ContainsKey(aTeam.GetTeamId()))
                {
                    RoleTeamDic.Add(aTeam.GetTeamId(), aTeam);
                }
            }

            // Any created team, a building included, marks the group alive again.
            isAlive = true;

            return aTeam;
        }

        public GameObject GetCenterLegionGo(Group enemyGroup, int type, bool getNext, out float minDis)
        {
            // Only the fallback branch below lowers this value, and there it holds a squared
            // distance; callers get 99999 when the cached legion or a cluster is chosen.
            minDis = 99999;

            // Unless getNext asks for a fresh pick, a living cached legion is returned at once;
            // note this path returns the legion's object, while the end of the method returns its
            // flag's object.
            if (!getNext)
            {
                if (curMainLegion != null && curMainLegion.IsAlive())
                {
                    return curMainLegion.GetGameObject();
                }
            }

            if (legionList == null || legionList.Count <= 0 || enemyGroup == null)
            {
                return null;
            }

            GameObject resGameObject = null;
            Legion tBuildingLegion = null;

            Legion enemyBuilding = null;
            if (enemyGroup.BuildingTeamList != null && enemyGroup.BuildingTeamList.Count > 0)
            {
                enemyBuilding = enemyGroup.BuildingTeamList[0].OurLegion;
            }

            // Each outer legion joins tTemp before its inner loop, so only later legions are
            // paired with it and every pair within 40 units is counted once, raising both counts.
            List<Legion> tTemp = new List<Legion>();
            int[] tSum = new int[legionList.Count];
            int maxCount = 0;
            int maxIndex = -1;
            float tMaxOffset = 40f;
            float tMinOffset = 0;

            //求legionList中两两legion距离，小于maxOffset则将各个team个数相加.统计出地方方圆40内团队数量最多的那个
            for (int i = 0, max = legionList.Count; i < max; i++)
            {
                tTemp.Add(legionList[i]);
                if (legionList[i].mKind == ETeamType.eBuilding)
                {
                    tBuildingLegion = legionList[i];
                    continue;
                }
                if (!legionList[i].IsAlive())
                {
                    continue;
                }
                for (int j = 0; j < max; j++)
                {
                    if (tTemp.Contains(legionList[j]) || legionList[j].mKind == ETeamType.eBuilding || !legionList[j].IsAlive())
                    {
                        continue;
                    }
                    tMinOffset = Vector3.Distance(legionList[i].GetPosition(), legionList[j].GetPosition());
                    if (tMinOffset <= tMaxOffset)
                    {
                        // The ref on the index only lets it be handed through; CalculateNewCenter
                        // reads it and does not change it.
                        CalculateNewCenter(ref i, ref maxIndex, ref maxCount, ++tSum[i]);
                        CalculateNewCenter(ref j, ref maxIndex, ref maxCount, ++tSum[j]);
                    }
                }
            }
            // No two living role legions lie within 40 units of each other, so the pick is the
            // living role legion closest to the enemy's first building, or to the enemy birth
            // point when the enemy has no building.
            if (maxIndex == -1)
            {
                Vector3 targetPos = enemyBuilding == null ? enemyGroup.originalBirthPos : enemyBuilding.GetPosition();
                Vector3 tEnemy2Me = Vector3.zero;
                foreach (Legion tLegion in legionList)
                {
                    if (tLegion.mKind == ETeamType.eBuilding)
                    {
                        continue;
                    }
                    if (tLegion != null && tLegion.IsAlive())
                    {
                        float tOffset = (tLegion.GetPosition() - targetPos).sqrMagnitude;
                        if (minDis > tOffset)
                        {
                            curMainLegion = tLegion;
                            minDis = tOffset;
                        }
                    }
                }
            }
            else
            {
                curMainLegion = legionList[maxIndex];
            }
            // The building legion serves as a last resort only when no role legion has been picked
            // now or cached earlier.
            if (curMainLegion == null && tBuildingLegion != null)
            {
                curMainLegion = tBuildingLegion;
            }
            resGameObject = curMainLegion.GetCenterFlag().GetGameObject();
            return resGameObject;
        }

        /// <summary>
        /// Tracks the legion with the most close neighbours; a tie goes to the legion with the
        /// larger x. Example: pair A-B gives counts 1 and 1, then pair B-C raises B to 2, so B
        /// wins.
        /// </summary>
        private void CalculateNewCenter(ref int index, ref int maxIndex, ref int maxCount, int curCount)
        {
            //在max团队周围 则更换旗帜
            if (curCount > maxCount)
            {
                maxCount = curCount;
                maxIndex = index;
            }
            else if (curCount == maxCount)
            {
                if (legionList[index].GetPosition().x > legionList[maxIndex].GetPosition().x)
                {
                    maxCount = curCount;
                    maxIndex = index;
                }
            }
        }

        public bool NeedToUpdateMainLegion()
        {
            // 如果curMainLegion还活着, 不用重新求.
            if (curMainLegion != null && curMainLegion.IsAlive())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null for unknown ids; role legions with non-positive ids are never in the
        /// dictionary.
        /// </summary>
        public Legion GetLegionById(int aLegionId)
        {
            if (LegionDic != null && LegionDic.ContainsKey(aLegionId))
            {
                return LegionDic[aLegionId];
            }
            return null;
        }

        public void ResetMainTeam()
        {
            curMainTeam = 0;
        }

        public void SetBirthPos(Vector3 pos)
        {
            this.originalBirthPos = pos;
        }

        public void SetCurFormId(int aFormId)
        {
            curFormId = aFormId;
            if (curFormId == 1)
            {
                curASideBirthPosZ = -40f;
            }
            else
            {
                curASideBirthPosZ = 120f;
            }
        }

        /// <summary>
        /// 判断一方是否准备好可以fight了.
        /// </summary>
        public bool IsReadyForFight()
        {
            // B方没有可能出现领地战.
            if (GroupState == EGroupState.eDefense) //领地战 敌方野战防御（敌人进攻我方） 
            {
                return TeamList != null && 0 < TeamList.Count;
            }
            return RoleTeamList != null && 0 < RoleTeamList.Count;
        }

        /// <summary>
        /// 显示某一个军团占有的区域
        /// </summary>
        public void ShowLegionRangById(int legionId)
        {
            // Checks IsAlive first, so after Destroy has nulled LegionDic the lookup is skipped.
            if (IsAlive() && LegionDic.ContainsKey(legionId))
            {
                Legion l = LegionDic[legionId];
                l.ShowRangCircle();
            }
        }

        /// <summary>
        /// 主要增加建筑显示范围功能，以后有其他需求可以扩充
        /// </summary>
        public void ShowLegionRangByTeamType(ETeamType teamType)
        {
            if (teamType == ETeamType.eBuilding)
            {
                foreach (Legion l in LegionList)
                {
                    if (l.mKind == ETeamType.eBuilding)
                    {
                        l.ShowRangCircle();
                    }
                }
            }
            else
            {
                foreach (Legion l in LegionList)
                {
                    if (l.mKind != ETeamType.eBuilding)
                    {
                        l.ShowRangCircle();
                    }
                }
            }
        }

        public void OnMoveCameraCb(GameObject cameraRoot)
        {
        }

        /// <summary>
        /// Only LegionList is emptied here, after destroying each legion's flag; LegionDic and the
        /// team lists keep their earlier entries.
        /// </summary>
        public void LoadFormInfo(EFormInfoType infoType, EPlayerSide side, int id, ELevelType stageType)
        {
            if (LegionList == null)
            {
                legionList = new List<Legion>();
            }
            else
            {
                foreach (Legion legion in LegionList)
                {
                    // 清掉旗帜对象.
                    legion.Destroy();
                }
                LegionList.Clear();
            }
            GroupData gd = IFormationFactory.GetFormationInstance().LoadFormInfo(infoType, side, id, stageType);
            if (gd != null)
            {
                List<TeamData> curTeamData = null;
                TeamData_Wave = gd.TeamData_Wave;
                // Resetting to 0 makes the following GetNextWave load wave 1.
                CurWave = 0;

                curTeamData = GetNextWave();
                if (curTeamData == null)
                {
                    // A missing wave 1 returns before FixAllPos_Imme, while a null GroupData falls
                    // through and still runs it.
                    return;
                }

                curFormId = gd.GFormId;

                List<Team> outTeamList = new List<Team>();

                LoadGroupFromGroupData_Imme(curTeamData, out outTeamList, gd.GFormId);// 先全部加载完这组数据 再调整位置
            }
            FixAllPos_Imme();
        }

        /// <summary>
        /// A non-null teamList counts as already loaded, so a second call logs and does nothing.
        /// </summary>
        public void LoadPlayerInfo(ELevelType stageType, int battleTeamId, bool is_foreignAid = false)
        {
            if (teamList != null)
            {
                Logger.LogMsg(" Team is Load Already !! !!");
                return;
            }
            GroupData gd;

            // 根据各种参数自动生成队伍数据.
            gd = IFormationFactory.GetFormationInstance().LoadEnemyBattleTeamData(stageType, player, battleTeamId);

            // 加载士兵
            if (gd != null)
            {
                List<TeamData> curTeamData = null;
                TeamData_Wave = gd.TeamData_Wave;
                CurWave = 0;

                curTeamData = GetNextWave();
                if (curTeamData == null)
                {
                    return;
                }

                curFormId = gd.GFormId;

                List<Team> outTeamList = new List<Team>();

                LoadGroupFromGroupData_Imme(curTeamData, out outTeamList, gd.GFormId);// 先全部加载完这组数据 再调整位置
            }
            FixAllPos_Imme();

            SaveBattle playBackFormation = PlayBack.SaveBattle.GetInstance();
            // The playback formation records the GroupData as loaded, even when it is null.
            playBackFormation.GetPlayBackFormation().SetGroup(gd, player);
        }

        /// <summary>
        /// Advances CurWave even when the wave is missing. Example: with waves 1 and 2, three calls
        /// return wave 1, wave 2 and then null, leaving CurWave at 3.
        /// </summary>
        public List<TeamData> GetNextWave()
        {
            ++CurWave;
            if (TeamData_Wave == null)
            {
                return null;
            }
            // 该法对空Wave无效.
            if (TeamData_Wave.ContainsKey(curWave))
            {
                return TeamData_Wave[CurWave];
            }
            return null;
        }

        /// <summary>
        /// Looks ahead without advancing CurWave, and treats a present but null entry as no wave.
        /// </summary>
        public bool HasNextWave()
        {
            int tWave = curWave + 1;

            if (teamData_Wave == null || !teamData_Wave.ContainsKey(tWave) || teamData_Wave[tWave] == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without sending an event for a missing or empty next wave, but that call
        /// has still advanced CurWave.
        /// </summary>
        public bool LoadNextWave(Group targetGroup)
        {
            List<TeamData> curTeamData = GetNextWave();
            if (curTeamData == null || curTeamData.Count <= 0)
            {
                return false;
            }

            List<Team> outTeamList = new List<Team>();

            LoadGroupFromGroupData_Imme(curTeamData, out outTeamList, curFormId);// 先全部加载完这组数据 再调整位置

            if (outTeamList == null || outTeamList.Count <= 0)
            {
                Logger.Assert(false, "LoadNextWave Failed!");
                return false;
            }

            Event_NewEnemyAppear evt_NewEnemyAppear = new Event_NewEnemyAppear();
            Legion tlegion = null;
            List<Legion> tLegionTemp = new List<Legion>();
            List<EnemyAppearParam> tEAP = new List<EnemyAppearParam>();
            // Builds one appearance entry per distinct legion, using its first team's showType and
            // role type, and lets each such legion claim the boss slot.
            for (int i = 0, max = outTeamList.Count; i < max; i++)
            {
                if (outTeamList[i] == null || outTeamList[i].OurLegion == null || tLegionTemp.Contains(outTeamList[i].OurLegion))
                {
                    continue;
                }
                tLegionTemp.Add(outTeamList[i].OurLegion);
                tlegion = outTeamList[i].OurLegion;
                tEAP.Add(new EnemyAppearParam(player, outTeamList[i].OurLegion.GetCenterFlag(), outTeamList[i].showType, outTeamList[i].GetTeamRoleType()));
                SetBossLegion(tlegion);
            }

            evt_NewEnemyAppear.showTypeList = tEAP;

            // The target group travels with the event as dataHolder, so OnLoadEffectCb can start
            // Fight against it once the appearance effect ends.
            evt_NewEnemyAppear.dataHolder = targetGroup;
            evt_NewEnemyAppear.EndCb = OnLoadEffectCb;
            IEventFactory.GetInstance().SendEvent(evt_NewEnemyAppear);
            SkillOverHeat();

            return true;
        }

        /// <summary>
        /// Turns skills off and starts the cool-down timer, whose callback turns them back on.
        /// </summary>
        public void SkillOverHeat()
        {
            enableUseSkill = false;
            CoolDownTimerStart();
        }

        public void CoolDownTimerStart()
        {
            if (!IsAlive())
            {
                return;
            }
            int tTimerDurationId = -1;

            // The timer id is discarded, so this class cannot stop it; OnCoolDownCb checks IsAlive
            // for that reason.
            TimerFactory.GetInstance().CreateAndStart(coolDownTime, OnCoolDownCb, out tTimerDurationId, false, false, true);
        }

        public void OnCoolDownCb()
        {
            if (!IsAlive())
            {
                return;
            }
            enableUseSkill = true;
        }

        public void SetBossLegion(Legion aBossLegion)
        {
            if (aBossLegion == null)
            {
                return;
            }
            if (aBossLegion.showType == (int)EtemLevel.Elite)
            {
                bossLegion = aBossLegion;
            }
        }

        /// <summary>
        /// Casts the event's dataHolder back to the target Group; an object of another type would
        /// throw InvalidCastException here.
        /// </summary>
        private void OnLoadEffectCb(object obj)
        {
            Group tGroup = (Group)obj;
            Legion tLegion = null;
            for (int i = 0, max = LegionList.Count; i < max; i++)
            {
                tLegion = LegionList[i];
                if (tLegion != null && tLegion.IsAlive())
                {
                    tLegion.ReSetLegionHeadIcon(false);
                }
            }
            Fight(tGroup);
        }

        /// <summary>
        /// 底层的接口 只能，里面只能放建筑
        /// </summary>
        public void LoadBuilding(int formId, bool is_foreignAid = false)
        {
            // A non-null building list counts as already loaded.
            if (buildingTeamList != null)
            {
                Logger.LogMsg(" building is Load Already !! !!");
                return;
            }

            GroupData gd = IFormationFactory.GetFormationInstance().LoadBattleBuildingTeamData(player, formId);
            // 加载建筑.
            if (gd != null)
            {
                List<Team> outTeamList;

                // Unlike LoadRoles, this path does not run FixAllPos_Imme afterwards, so building
                // positions are not adjusted.
                LoadGroupFromGroupData_Imme(gd.BuildingTeamList, out outTeamList, gd.GFormId, is_foreignAid);// 先全部加载完这组数据 再调整位置
            }
            ReFreshTeamList();
            PlayBack.SaveBattle playBackFormation = PlayBack.SaveBattle.GetInstance();
            playBackFormation.GetPlayBackFormation().SetGroup(gd, player);
        }

        /// <summary>
        /// 底层的接口 只能，里面只能放士兵
        /// </summary>
        public void LoadRoles(int formId, bool is_foreignAid = false)
        {
            if (RoleTeamList != null)
            {
                Logger.LogMsg(" role is Load Already !! !!");
                return;
            }
            GroupData gd = IFormationFactory.GetFormationInstance().LoadBattleRoleTeamData(player, formId);

            // 加载士兵.
            if (gd != null)
            {
                // curFormId takes the requested form id, while the loader below is given the id
                // stored in the GroupData.
                curFormId = formId;

                List<Team> outTeamList;

                LoadGroupFromGroupData_Imme(gd.RoleTeamList, out outTeamList, gd.GFormId, is_foreignAid);// 先全部加载完这组数据 再调整位置
            }
            ReFreshTeamList();
            FixAllPos_Imme();
            PlayBack.SaveBattle tSaveBattle = PlayBack.SaveBattle.GetInstance();
            tSaveBattle.GetPlayBackFormation().SetGroup(gd, player);
        }

        /// <summary>
        /// Refuses to add anything once battleEnd is set; otherwise the new legion starts battle at
        /// once with an offense initial state.
        /// </summary>
        public Legion AddRoleTroopTeams(TeamData[] td, Group targetGroup, Vector3 posInForm, Vector3 birthPos)
        {
            if (battleEnd)
            {
                return null;
            }
            Legion legion = AddRoleTeams(td, targetGroup, posInForm, birthPos);

            if (legion != null)
            {
                legion.EnableCollisionDetection(false);
                legion.mLegionInitFightState = EFightState.eOffense;
                legion.StartBattle(this, targetGroup, EFightState.eNone);
            }

            return legion;
        }

        public Legion AddRoleTeams(TeamData[] td, Group targetGroup, Vector3 posInForm, Vector3 birthPos)
        {
            if (td != null)
            {
                List<Team> outTeamList = null;
                List<TeamData> curTeamData = new List<TeamData>();
                for (int i = 0; i < td.Length; i++)
                {
                    curTeamData.Add(td[i]);
                }
                LoadGroupFromGroupData_Imme(curTeamData, out outTeamList, curFormId);// 先全部加载完这组数据 再调整位置
                FixAllPos_Imme();
                // Returns the last legion in LegionList, which is the new one when the final team
                // created a legion rather than joining an existing one.
                return LegionList[LegionList.Count - 1];
            }

            //保存切磋数据
            PlayBack.SaveBattle.GetInstance().GetPlayBackFormation().SetGroup(Group2GroupData(), player);
            return null;
        }

        //要拉镜头 回聚焦点.
        public void HoldActor(GameObject centerGo, Vector3 forward, Vector3 anotherPos)
        {
            if (!IsAlive())
            {
                return;
            }
            Vector3 pos = centerGo.transform.position;

            // Squared distance from the center object to anotherPos plus 15, compared below
            // against each legion's squared distance.
            float maxDis = (pos - anotherPos).sqrMagnitude + 15;

            foreach (Legion l in LegionDic.Values)
            {
                Vector3 lpos = l.GetPosition();

                // 按照球算，不用圆算.
                if ((l.GetPosition() - pos).sqrMagnitude > maxDis)
                {
                    continue;
                }

                // 按照dir判断.
                Vector3 v2 = anotherPos - pos;

                float dotResult = Vector3.Dot(v2, forward);
                if (dotResult <= 0)
                {
                    continue;
                }

                // 符合条件，加入Holder.
                l.HoldActor(centerGo, forward, maxDis, holder, false);
            }
        }

        /// <summary>
        /// 隐藏holder中的所有偶
        /// </summary>
        public void HidderHolder(bool hidden)
        {
            if (!IsAlive())
            {
                return;
            }

            foreach (GameObject gObj in holder)
            {
                if (null == gObj)
                {
                    continue;
                }

                gObj.SetActiveRecursively(!hidden);
            }

            // Hiding keeps the list so a later show can restore the same objects.
            if (!hidden)
            {
                // 显示会, 清空记录.
                holder.Clear();
            }
        }

        /// <summary>
        /// 隐藏一个阵容中的所有旗帜
        /// </summary>
        public void HidderAllFlag(bool hidden)
        {
            if (!IsAlive())
            {
                return;
            }

            foreach (Legion l in legionList)
            {
                if (l == null || !l.IsAlive())
                {
                    continue;
                }
                l.HiddenFlag(hidden);
            }
        }

        /// <summary>
        /// Destroys the role legions but leaves them in LegionList and LegionDic, and leaves the
        /// team lists unchanged.
        /// </summary>
        public void ClearAllRoleTeam()
        {
            if (LegionList == null || LegionList.Count <= 0)
            {
                return;
            }
            foreach (Legion l in LegionList)
            {
                if (l == null || l.mKind == ETeamType.eBuilding)
                {
                    continue;
                }
                l.Destroy();
            }
        }

        /// <summary>
        /// Removes the legion's teams from the team collections before destroying it; returns false
        /// only when the id is not in LegionDic.
        /// </summary>
        public bool ClearLegionById(int legionId)
        {
            if (!LegionDic.ContainsKey(legionId))
            {
                return false;
            }
            Legion l = LegionDic[legionId];
            if (l != null)
            {
                Team[] teams = l.Teams;
                if (teams != null)
                {
                    for (int i = 0, max = teams.Length; i < max; i++)
                    {
                        TeamList.Remove(teams[i]);
                        RoleTeamList.Remove(teams[i]);
                        RoleTeamDic.Remove(teams[i].GetTeamId());
                    }
                }
                l.Destroy();
            }
            LegionList.Remove(l);
            LegionDic.Remove(legionId);
            return true;
        }

        /// <summary>
        ///  刷新整体的teamlist
        /// </summary>
        private void ReFreshTeamList()
        {
        }

        /// <summary>
        /// 分帧加载士兵.
        /// </summary>
        private void LoadGroupFromGroupData_Run(List<TeamData> aTeamList, out List<Team> outTeamList, int _formId, bool is_foreignAid = false)
        {
            outTeamList = new List<Team>();

            // 加载士兵.
            if (aTeamList != null)
            {
                autoTeamList = aTeamList;
                Vector3 a = Vector3.zero;
                bool finish = true;

                int count = autoTeamList.Count;
                int index = 0;
                for (int asideTeam = count; index < asideTeam; ++index)
                {
                    prepareSoliderCounters.Add(0);
                    TeamData td = autoTeamList[index];
                    Team team = CreateTeam(td, originalBirthPos, a, true);
                    AddForcDic2BattleData(team, td.member_num);

                    if (is_foreignAid)
                    {
                        if (foreignAid == null)
                        {
                            foreignAid = new List<Team>();
                        }
                        foreignAid.Add(team);
                    }

                    team.SetTeamRoleType(td.TeamRoleType);
                    team.SetTeamRoleColor(td.teamRoleColor);
                    team.SetTeamId(td.Team_id);
                    team.SetRadius(td.radius);
                    outTeamList.Add(team);

                    // 将每个队伍保存起来.
                    teamToGenerates.Add(team);
                }

                ITimer aTimer = TimerFactory.GetInstance();
                aTimer.Create(100, AutoLoadAllTimerFunc, out autoLoadTimerId, true, false, false);
                aTimer.Start(autoLoadTimerId);
            }
        }

        /// <summary>
        /// 一次性加载完毕士兵.
        /// </summary>
        private void LoadGroupFromGroupData_Imme(List<TeamData> aTeamList, out List<Team> outTeamList, int _formId, bool is_foreignAid = false)
        {
            outTeamList = new List<Team>();

            // 加载士兵.
            if (aTeamList != null)
            {
                foreach (TeamData td in aTeamList)
                {
                    // Negates x and z of the team data in place. Example: (3,0,5) becomes
                    // (-3,0,-5); loading the same TeamData again flips it back.
                    if (originalBirthPos.z > BattleTeamUtil.BattleCenter.z)
                    {
                        // 对面一方的相对位置左右、前后翻转.
                        td.RelaInGroup.x = td.RelaInGroup.x * (-1f);
                        td.RelaInGroup.z = td.RelaInGroup.z * (-1f);
                    }
                    Team otmTeam = CreateTeam(td, originalBirthPos, td.RelaInGroup + originalBirthPos, true);
                    AddForcDic2BattleData(otmTeam, td.member_num);

                    if (is_foreignAid)
                    {
                        if (foreignAid == null)
                        {
                            foreignAid = new List<Team>();
                        }
                        foreignAid.Add(otmTeam);
                    }

                    otmTeam.SetRadius(td.radius);
                    List<MemberData> outMemberList = td.formPos;

                    outTeamList.Add(otmTeam);
                    MemberData md = null;
                    for (int index = 0, max = outMemberList.Count; index < max; index++)
                    {
                        md = outMemberList[index];
                        Vector3 posInTeam;
                        posInTeam = new Vector3();
                        posInTeam = otmTeam.GetOffset(md.memPos);

                        // World spot equals the offset inside the team plus the legion position
                        // plus the team's offset in the legion, with y fixed to 9.4.
                        Vector3 ppos = posInTeam + otmTeam.OurLegion.GetPosition() + otmTeam.RelaInLegion;
                        ppos.y = 9.4f;

                        //播放添加Solider动作.
                        Soldier soldier = otmTeam.AddMember(otmTeam, otmTeam.GetTeamRoleType(), posInTeam, ppos, md.isAlive, index + 1);
                        // Hooks each soldier's damage to CalCulateDamageWeak, which scales
                        // incoming damage while role legions are still alive.
                        soldier.calculateDamageWeak = CalCulateDamageWeak;
                        otmTeam.SetRadius();
                        if (player == EPlayerSide.ePlayerA)
                        {
                            BattleResult.totalA++;
                        }
                        else
                        {
                            BattleResult.totalB++;
                        }
                    }

                    if (otmTeam.OurLegion != null)
                    {
                        otmTeam.OurLegion.ClampCenterPos();
                    }
                    //播放Solider动作结束后要几次角色转向
                    otmTeam.LookForward(BattleTeamUtil.BattleCenter);
                }
            }
        }

        public void AddForcDic2BattleData(Team td,int memberCount)
        {
            if (td != null)
            {
                BattleData.GetInstance().SetTeamForce(player, td, memberCount);
            }
        }

        /// <summary>
        /// Radius and member offsets are divided by the flag spacing, so the snapshot stores them
        /// in spacing units rather than world units.
        /// </summary>
        public void SaveThisGroupIntoPlayBackFormation()
        {
            if (TeamList == null)
            {
                return;
            }
            GroupData gd = new GroupData();
            gd.TeamList = new List<TeamData>();
            TeamData td;
            MemberData md;
            foreach (Team team in TeamList)
            {
                td = new TeamData();
                td.TeamRoleType = team.GetTeamRoleType();
                td.teamRoleColor = team.GetTeamRoleColor();
                td.card_id = team.GetCardId();
                td.grade = team.GetCardLevel();
                td.grade = team.GetTeamGrade();
                td.LegionId = team.LegionId;
                td.radius = team.GetCenterFlag().GetRadius() / team.GetCenterFlag().GetSpace();
                td.grpId = 0;
                td.RelaInGroup = team.GetCenterFlag().GetRelativePosition();
                td.formPos = new List<MemberData>();
                td.flagBirthPos = team.GetCenterFlag().GetBirthPosition();
                foreach (Soldier soldier in team.GetMemberList())
                {
                    md = new MemberData();
                    md.memPos = soldier.GetRelativePosition() / team.GetCenterFlag().GetSpace();
                    md.memBirthPos = soldier.GetBirthPosition();
                    td.formPos.Add(md);
                }
                gd.TeamList.Add(td);
            }
            PlayBack.SaveBattle.GetInstance().GetPlayBackFormation().SetGroup(gd, player);
        }

        /// <summary>
        /// Rebuilds teams from a saved formation for this side. Side B places each member at its
        /// offset plus RelaInGroup plus the birth point; side A places every member at RelaInGroup,
        /// then disables collision and calls Unite.
        /// </summary>
        public void LoadPlayerInfoFormPlayBackFormation(PlayBackFormation formation)
        {
            GroupData gd;
            if (player == EPlayerSide.ePlayerA)
            {
                gd = formation.GetGroupA();
            }
            else
            {
                gd = formation.GetGroupB();
            }
            if (gd != null)
            {
                if (player == EPlayerSide.ePlayerB)
                {
                    List<TeamData> curTeamDataList = gd.TeamList;
                    foreach (TeamData curTeamData in curTeamDataList)
                    {
                        Team otmTeam = CreateTeam(curTeamData, curTeamData.RelaInGroup, curTeamData.RelaInGroup + originalBirthPos, true);
                        otmTeam.SetRadius(curTeamData.radius);
                        otmTeam.SetTeamRoleType(curTeamData.TeamRoleType);
                        otmTeam.SetTeamRoleColor(curTeamData.teamRoleColor);
                        List<MemberData> outMemberList = curTeamData.formPos;
                        MemberData md = null;
                        for (int index = 0, max = outMemberList.Count; index < max; index++)
                        {
                            md = outMemberList[index];
                            Vector3 posInTeam;
                            posInTeam = new Vector3();
                            posInTeam = otmTeam.GetOffset(md.memPos);
                            otmTeam.AddMember(otmTeam, curTeamData.TeamRoleType, posInTeam, posInTeam + curTeamData.RelaInGroup + originalBirthPos, true, index + 1);
                            if (player == EPlayerSide.ePlayerA)
                            {
                                BattleResult.totalA++;
                            }
                            else
                            {
                                BattleResult.totalB++;
                            }
                        }
                    }
                }
                else
                {
                    List<TeamData> curTeamDataList = gd.TeamList;
                    foreach (TeamData curTeamData in curTeamDataList)
                    {
                        Team newTeam = CreateTeam(curTeamData, curTeamData.RelaInGroup, curTeamData.RelaInGroup + originalBirthPos, true);
                        newTeam.SetRadius(curTeamData.radius);
                        newTeam.SetTeamRoleType(curTeamData.TeamRoleType);
                        newTeam.SetTeamRoleColor(curTeamData.teamRoleColor);
                        List<MemberData> outMemberList = curTeamData.formPos;
                        MemberData md = null;
                        for (int index = 0, max = outMemberList.Count; index < max; index++)
                        {
                            md = outMemberList[index];
                            Vector3 posInTeam = new Vector3();
                            posInTeam = newTeam.GetOffset(md.memPos);
                            Soldier soldier = newTeam.AddMember(newTeam, curTeamData.TeamRoleType, curTeamData.RelaInGroup, curTeamData.RelaInGroup + originalBirthPos, true, index + 1);
                            soldier.EnableCollisionDetection(false);
                            soldier.Unite();
                            if (player == EPlayerSide.ePlayerA)
                            {
                                BattleResult.totalA++;
                            }
                            else
                            {
                                BattleResult.totalB++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snapshot used for playback and reporting: each role team becomes a TeamData, while each
        /// building only sets TowerStatus, where the last building in the list wins.
        /// </summary>
        public GroupData Group2GroupData()
        {
            if (TeamList == null)
            {
                return null;
            }

            GroupData d = new GroupData();
            d.BattleStatus = new Dictionary<int, GroupBattleStatus>();
            d.TeamList = new List<TeamData>();
            d.GFormId = curFormId;

            Vector3 phase;
            TeamData td;
            MemberData md;
            foreach (Team t in TeamList)
            {
                td = new TeamData();

                td.LegionId = t.LegionId;
                td.team_id = t.GetTeamId();
                td.TeamRoleType = t.GetTeamRoleType();
                td.teamRoleColor = t.GetTeamRoleColor();
                td.card_id = t.GetCardId();
                td.quality = t.Quality;
                td.Star = t.Star;
                td.grade = t.Grade;
                td.kind = t.GetKind();
                td.mFightState = t.OurLegion.mLegionInitFightState;
                td.radius = t.GetCenterFlag().GetRadius() / t.GetCenterFlag().GetSpace();
                td.formId = curFormId;

                phase = t.OurLegion.GetPosition() - originalBirthPos;
                // The position comes from the legion's first team, or from its second team when
                // the first slot is null; y is then zeroed.
                if (t.OurLegion.Teams[0] != null)
                {
                    phase = t.OurLegion.Teams[0].GetPosition() - originalBirthPos;
                }
                else
                {
                    phase = t.OurLegion.Teams[1].GetPosition() - originalBirthPos;
                }
                phase.y = 0;
                td.RelaInGroup = phase;

                td.formPos = new List<MemberData>();
                td.flagBirthPos = t.GetCenterFlag().GetBirthPosition();

                float maxHp = -1, hp = -1;
                float aliveNum = 0f;
                float atk = 0f, def = 0f;
                if (t.GetKind() == (int)ETeamType.eBuilding) //最后一仗建筑满血状态
                {
                    hp = t.GetMyTotalPro().mHealth / t.GetMyTotalPro().maxHp;
                    atk = t.GetMyTotalPro().attack;
                    def = t.GetMyTotalPro().defense;
                    d.TowerStatus = new GroupBattleStatus(hp * 100, atk, def);
                }
                else
                {
                    foreach (Soldier soldier in t.GetMemberList())
                    {
                        md = new MemberData();
                        md.memPos = soldier.GetRelativePosition();

                        // Member offsets from the flag are stored in flag-spacing units with y
                        // zeroed.
                        phase = soldier.GetPosition() - t.GetCenterFlag().GetPosition();
                        phase.y = 0;
                        phase /= t.GetCenterFlag().GetSpace();
                        md.memBirthPos = phase;

                        td.formPos.Add(md);
                        if (soldier.IsAlive())
                        {
                            ++aliveNum;
                        }
                    }

                    // Health and survivor ratios are capped at 1 and stored as percentages.
                    // Example: 300 of 400 health with 6 of 10 alive gives am_hp 75 and am_num 60.
                    maxHp = t.GetMyTotalPro().maxHp;
                    hp = t.GetMyTotalPro().mHealth;
                    hp /= maxHp;
                    aliveNum /= t.GetMemberList().Count;
                    if (hp > 1)
                    {
                        hp = 1;
                    }
                    if (aliveNum > 1)
                    {
                        aliveNum = 1;
                    }
                    // The first team of a legion creates its status entry; later teams of that
                    // legion overwrite only the hero fields or only the army fields.
                    if (d.BattleStatus.ContainsKey(td.LegionId))
                    {
                        if (t.GetCenterFlag().roleCommonParam.property.isHero)
                        {
                            d.BattleStatus[td.LegionId].formStatus.hero_hp = (int)(hp * 100f);
                        }
                        else
                        {
                            d.BattleStatus[td.LegionId].formStatus.am_hp = (int)(hp * 100f);
                            d.BattleStatus[td.LegionId].formStatus.am_num = (int)(aliveNum * 100f);
                        }
                    }
                    else if (t.GetCenterFlag().roleCommonParam.property.isHero)
                    {
                        d.BattleStatus.Add(td.LegionId, new GroupBattleStatus(td.LegionId, hp * 100, 0, 0));
                    }
                    else
                    {
                        d.BattleStatus.Add(td.LegionId, new GroupBattleStatus(td.LegionId, 0, hp * 100, aliveNum * 100));
                    }

                    d.TeamList.Add(td);
                }
            }

            return d;
        }

        /// <summary>
        /// 注册一个回调, 当一方的所有队伍全部死亡时调用.
        /// </summary>
        public void AttachOnGroupAllDie(NotifyGroupAllDead cb)
        {
            NotifyGroupAllDeadCb = cb;
        }

        /// <summary>
        /// On each tick, every unfinished team gets its next member. Example: teams with 3 and 1
        /// members: tick 1 adds one to each and completes the second, ticks 2 and 3 finish the
        /// first, and tick 4 finds all counters at -1 and stops and removes the timer.
        /// </summary>
        public void AutoLoadAllTimerFunc()
        {
            if (autoTeamList != null)
            {
                int index = 0;
                bool finish = true;

                foreach (TeamData td in autoTeamList)
                {
                    if (prepareSoliderCounters[index] < 0)
                    {
                        ++index;
                        continue;
                    }

                    finish = false;

                    MemberData md = td.formPos[prepareSoliderCounters[index]];

                    Vector3 posInTeam = teamToGenerates[index].GetOffset(md.memPos);

                    Vector3 ppos = teamToGenerates[index].GetCenterFlag().GetPosition();
                    ppos.y = 9.4f;

                    // Spawns at the side's fixed z so that members walk in from there.
                    ppos.z = curASideBirthPosZ;

                    if (teamToGenerates[index].GetKind() != (int)ETeamType.eBuilding)
                    {
                        //播放添加Solider动作.
                        Soldier soldier = teamToGenerates[index].AddMember(teamToGenerates[index], td.TeamRoleType, posInTeam, ppos,
                            true, index + 1);
                        soldier.SetOurTeam(teamToGenerates[index]);
                        soldier.EnableCollisionDetection(false);
                        if (teamToGenerates[index].GetCenterFlag().GetCurStage() != EFlagState.eRunning)
                        {
                            // Unity's integer Random.Range excludes its maximum, so the speed
                            // factor is 2.0 to 3.0 in steps of 0.1, applied only while the flag is
                            // not running.
                            float rand = UnityEngine.Random.Range(20, 31);
                            rand = rand / 10;
                            soldier.SpeedUp(rand, true);
                        }
                        soldier.Enter();
                    }
                    else
                    {
                        //播放添加Solider动作.
                        Soldier soldier = teamToGenerates[index].AddMember(teamToGenerates[index], td.TeamRoleType, posInTeam, ppos,
                            true, index + 1);
                        soldier.SetOurTeam(teamToGenerates[index]);
                        soldier.EnableCollisionDetection(false);
                    }
                    teamToGenerates[index].SetRadius();
                    // Each spawned member adds to totalA, whichever side this group is.
                    BattleResult.totalA++;

                    ++prepareSoliderCounters[index];

                    if (prepareSoliderCounters[index] >= td.formPos.Count)
                    {
                        PrepareSoldierEnd(index);
                    }
                    ++index;
                }

                if (finish)
                {
                    // 如果全部加载完毕，就停止加载.
                    TimerFactory.GetInstance().Stop(autoLoadTimerId);
                    TimerFactory.GetInstance().Remove(autoLoadTimerId);
                }
            }
        }

        /// <summary>
        /// Adds one member of teamToGenerate per tick; when its list is done, it either builds the
        /// next team from the head of autoTeamList and restarts the timer, or stops and removes the
        /// timer.
        /// </summary>
        public void AutoLoadTimerFunc()
        {
            if (autoMemList != null)
            {
                MemberData md = autoMemList[prepareSoliderCounter++];

                Vector3 posInTeam = teamToGenerate.GetOffset(md.memPos);

                Vector3 ppos = teamToGenerate.GetCenterFlag().GetPosition();
                ppos.z = -30;

                //播放添加Solider动作.
                Soldier soldier = teamToGenerate.AddMember(teamToGenerate,
                    teamToGenerate.GetTeamRoleType(), posInTeam, ppos, true, prepareSoliderCounter);
                soldier.EnableCollisionDetection(false);
                soldier.SpeedUp(3, true);
                soldier.Enter();

                BattleResult.totalA++;

                if (teamToGenerate.GetKind() == (int)ETeamType.eBuilding)
                {
                    teamToGenerate.SetRadius();
                }

                if (prepareSoliderCounter >= autoMemList.Count)
                {
                    PrepareSoldierEnd();
                    if (autoTeamList != null && autoTeamList.Count > 0)
                    {
                        // 较loop一次再设置.
                        TimerFactory.GetInstance().Stop(autoLoadTimerId);

                        //重设情况.
                        TeamData td = autoTeamList[0];
                        ppos = teamToGenerate.GetCenterFlag().GetPosition();
                        teamToGenerate = CreateTeam(td, Vector3.zero, ppos, true);
                        teamToGenerate.SetRadius(td.radius);

                        autoMemList = td.formPos;

                        autoMemList = td.formPos;

                        autoTeamList.RemoveAt(0);

                        TimerFactory.GetInstance().Start(autoLoadTimerId);
                    }
                    else
                    {
                        TimerFactory.GetInstance().Stop(autoLoadTimerId);
                        TimerFactory.GetInstance().Remove(autoLoadTimerId);
                    }
                }
            }
        }

        /// <summary>
        /// 动态加载队伍.
        /// </summary>
        /// <returns></returns>
        public Team BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, int num, TeamData _td, PrepareSoldierEndCB cb = null)
        {
            Vector3 posInGroup = Vector3.zero;

            Vector3 birthPos = posInGroup + cpos;

            // 这里应该是先创建Team并通知周围有新小队进场, 周围收到通知视情况加入战斗.
            // 最后加载相应Team角色到其中.
            Team newTeam = CreateTeam(_td, posInGroup, birthPos, true);

            PrepareSoldier ts = new PrepareSoldier(cpos, bpos, this, num, newTeam, cb);

            prepareSoldierList.Add(ts);
            return newTeam;
        }

        public void EndPrepareSoldier()
        {
            PrepareSoldier ps;
            foreach (PrepareSoldier p in prepareSoldierList)
            {
                ps = p;
                ps.End();
                ps = null;
            }
            prepareSoldierList.Clear();
        }

        #endregion 队伍创建和加载.

        /// <summary>
        /// 初始化士兵可以放置的地点
        /// </summary>
        public List<Vector3> GetSoldierPosTable()
        {
            if (posTable.Count == 0)
            {
                posTable.Add(new Vector3(0, 0, 0));
                for (int ring = 1; ring <= 5; ring++)
                {
                    int l = ring * 2;
                    int h = ring - 1;
                    //向左 h 前 h 后移动
                    for (int i = 0; i < l; i++)
                    {
                        posTable.Add(new Vector3(-1 * ring, 0, i - h));
                    }
                    for (int i = 0; i < l; i++)
                    {
                        posTable.Add(new Vector3(i - h, 0, ring));
                    }
                    for (int i = 0; i < l; i++)
                    {
                        posTable.Add(new Vector3(ring, 0, -1 * (i - h)));
                    }
                    for (int i = 0; i < l; i++)
                    {
                        posTable.Add(new Vector3(-1 * (i - h), 0, -1 * ring));
                    }
                }
            }
            return posTable;
        }

        /// <summary>
        /// Marks team i as loaded with -1 so AutoLoadAllTimerFunc skips it, rebinds every other
        /// team's flag, and sets collision on for buildings and off for role teams.
        /// </summary>
        public void PrepareSoldierEnd(int i)
        {
            prepareSoliderCounters[i] = -1;
            //重置队伍半径
            Team inputTeam = teamToGenerates[i];
            if (inputTeam != null)
            {
                inputTeam.SetRadius();
            }
            if (TeamList != null && TeamList.Count > 1)
            {
                foreach (Team team in TeamList)
                {
                    if (inputTeam != team)
                    {
                        team.GetCenterFlag().SetOurTeam(team);
                        if (team.GetKind() != (int)ETeamType.eBuilding)
                        {
                            team.EnableCollisionDetection(false);
                        }
                        else
                            team.EnableCollisionDetection(true);
                    }
                }
            }
            if (inputTeam.GetCenterFlag().GetCurStage() != EFlagState.eRunning)
            {
                if (inputTeam.GetKind() != (int)ETeamType.eBuilding)
                {
                    inputTeam.EnableCollisionDetection(false);
                }
                else
                {
                    inputTeam.SetRadius();
                    inputTeam.EnableCollisionDetection(true);
                }
            }

            if (teamToGenerates != null && i >= teamToGenerates.Count)
            {
                FixAllPos();
            }
            // Clearing the slot table makes the next GetSoldierPosTable call rebuild it.
            posTable.Clear();
        }

        public void PrepareSoldierEnd()
        {
            prepareSoliderCounter = 0;
            if (teamToGenerate != null)
            {
                teamToGenerate.SetRadius();
            }
            if (TeamList != null && TeamList.Count > 1)
            {
                foreach (Team team in TeamList)
                {
                    if (teamToGenerate != team)
                    {
                        team.GetCenterFlag().SetOurTeam(team);
                    }
                }
            }
        }

        public void SetOutTeam()
        {
            foreach (Team team in TeamList)
            {
                team.SetOutTeam();
            }
        }

        /// <summary>
        /// An unknown legion id only raises an assertion; a dead legion is ignored.
        /// </summary>
        public void ChangeLegionFightState(int legionId, EFightState fightState)
        {
            if (!LegionDic.ContainsKey(legionId))
            {
                Logger.Assert(false, "legionId >>> " + legionId + " is not exist In this Group:" + player);
                return;
            }
            Legion l = LegionDic[legionId];
            if (l != null && l.IsAlive())
            {
                l.InitFightState(fightState);
            }
        }

        #region BattleRelatedInstruction

        /// <summary>
        /// 移动至new Vector3 pos.
        /// </summary>
        public override void Move2Pos(ref Vector3 targetPos, bool imme = false)
        {
            // Passes the target to each living legion's Move2Direction; the imme flag is not
            // forwarded.
            foreach (Legion l in legionList)
            {
                if (l != null && l.IsAlive())
                {
                    l.Move2Direction(ref targetPos);
                }
            }
        }

        public void MoveToPos(RoleMoveTarget moveTarget)
        {
            if (legionSelected != null && legionSelected.IsAlive())
            {
                // Only the selected legion moves; its callback runs OnTeamCallBack, which
                // re-spaces the group when the flag arrives.
                legionSelected.MoveToPos(ref moveTarget, OnTeamCallBack);
            }
        }

        public override void Move2Direction(ref Vector3 targetDirection)
        {
            foreach (Legion legion in legionList)
            {
                if (legion != null && legion.IsAlive())
                {
                    legion.Move2Direction(ref targetDirection);
                }
            }
        }

        /// <summary>
        /// 对敌队开始战斗.
        /// </summary>
        public void Fight(Group targetGroup)
        {
            // The group is marked offense even when there are no legions; StartBattle gets eNone
            // instead of a forced state, unlike Offense and Defense.
            GroupFightState = EFightState.eOffense;

            if (LegionList == null)
            {
                return;
            }
            Legion tempLegion = null;
            for (int i = 0, max = LegionList.Count; i < max; i++)
            {
                tempLegion = LegionList[i];
                if (tempLegion != null && tempLegion.IsAlive())
                {
                    tempLegion.EnableCollisionDetection(false);
                    tempLegion.StartBattle(this, targetGroup, EFightState.eNone);
                }
            }
        }

        /// <summary>
        /// 进攻一个目标.
        /// </summary>
        public void Offense(Group targetGroup)
        {
            Logger.LogMsg("Offense");
            GroupFightState = EFightState.eOffense;

            // The guard tests TeamList while the loop walks legionList.
            if (TeamList == null)
            {
                return;
            }

            foreach (Legion l in legionList)
            {
                if (l != null && l.IsAlive())
                {
                    l.SetFightState(EFightState.eOffense);
                    l.StartBattle(this, targetGroup, EFightState.eOffense);
                }
            }
        }

        /// <summary>
        /// 防守一个目标.
        /// </summary>
        public void Defense(Group targetGroup)
        {
            Logger.LogMsg("Defense!");
            GroupFightState = EFightState.eDefense;

            if (LegionList == null)
            {
                return;
            }

            foreach (Legion l in LegionList)
            {
                if (l != null && l.IsAlive())
                {
                    l.SetFightState(EFightState.eDefense);
                    l.StartBattle(this, targetGroup, EFightState.eDefense);
                }
            }
        }

        /// <summary>
        /// 该Group回家.
        /// </summary>
        public void GoHome()
        {
            GroupFightState = EFightState.eGoHome;

            // Without a building team there is no home target, so only the state changes.
            if (legionList != null && buildingTeamList != null && buildingTeamList.Count > 0)
            {
                foreach (Legion l in legionList)
                {
                    if (l != null && l.IsAlive())
                    {
                        l.GoHome(buildingTeamList[0]);
                    }
                }
            }
        }

        /// <summary>
        /// 停止战斗.
        /// </summary>
        public void Stop()
        {
            if (legionList != null)
            {
                foreach (Legion l in legionList)
                {
                    if (l != null && l.IsAlive())
                    {
                        l.Stop();
                    }
                }
                // battleEnd is set only when the legion list exists; once it is set,
                // AddRoleTroopTeams refuses new troops.
                battleEnd = true;
            }
        }

        /// <summary>
        /// 聚集所有Team到中心.
        /// </summary>
        public void Unite()
        {
            if (legionList != null)
            {
                foreach (Legion l in legionList)
                {
                    if (l != null && l.IsAlive())
                    {
                        l.Unite();
                    }
                }
            }
        }

        /// <summary>
        /// 让该Group的所有成员跳胜利舞.
        /// </summary>
        public override void Win()
        {
            if (legionList != null)
            {
                foreach (Legion l in legionList)
                {
                    if (l != null && l.IsAlive())
                    {
                        l.Win();
                    }
                }
            }
        }

        /// <summary>
        /// 让该Group的所有成员跳败利舞.
        /// </summary>
        public override void Lose()
        {
            if (legionList != null)
            {
                foreach (Legion l in legionList)
                {
                    if (l != null && l.IsAlive())
                    {
                        l.Lose();
                    }
                }
            }
        }

        private void OnBattleEnd()
        {
            battleState = EBattleState.eEnd;
        }

        public override void EnableCollisionDetection(bool flag)
        {
            if (centerFlag != null)
            {
                centerFlag.EnableCollisionDetection(flag);
            }
            // Unlike the command methods, this also reaches dead legions.
            foreach (Legion l in legionList)
            {
                if (l != null)
                {
                    l.EnableCollisionDetection(flag);
                }
            }
        }

        #endregion BattleRelatedInstruction

        #region Result订阅函数以及删除.

        /// <summary>
        /// 获取该阵营战斗结果. 用于上报以及显示界面等.
        /// </summary>
        public override bool GetReportResult()
        {
            // In defense, the result follows the last building team in TeamList: true if it is
            // alive. An empty group reports a zero result under eMax.
            bool isNewOne = false;

            if (TeamList != null)
            {
                foreach (Team team in TeamList)
                {
                    if (team != null)
                    {
                        // 内置了BattleResult的Add功能.
                        team.GetReportResult();

                        //攻沙城 建筑血量单独设置做重载
                        if (team.GetKind() == (int)ETeamType.eBuilding && GroupState == EGroupState.eDefense)
                        {
                            if (team.IsAlive())
                            {
                                isNewOne = true;
                            }
                            else
                            {
                                isNewOne = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Group无Team.
                BattleResult.Add(this.GetPlayerSide(), EBrainType.eMax,
                    new BattleResultInfo(0, 0));
            }
            return isNewOne;
        }

        ~Group()
        {
        }

        /// <summary>
        /// Tear-down order: pending preparers, the group flag, the load timer (stopped but not
        /// removed), the side's total, then legions, teams and all collections. The nulling and
        /// isAlive=false run only when LegionList is not null.
        /// </summary>
        public override void Destroy()
        {
            // 清除残余的PrepareSoldier.
            EndPrepareSoldier();

            if (centerFlag != null)
            {
                centerFlag.Destroy();
            }

            // 停止Start定时器.
            TimerFactory.GetInstance().Stop(autoLoadTimerId);
            //销毁时清空统计的双方人数
            if (player == EPlayerSide.ePlayerA)
            {
                BattleResult.totalA = 0;
            }
            else
            {
                BattleResult.totalB = 0;
            }

            if (LegionList != null)
            {
                foreach (Legion l in LegionList)
                {
                    if (l != null)
                    {
                        l.Destroy();
                    }
                }

                if (teamList != null)
                {
                    foreach (Team aTeam in teamList)
                    {
                        if (aTeam != null)
                        {
                            aTeam.Destroy();
                        }
                    }
                    teamList.Clear();
                }
                if (roleTeamlist != null)
                {
                    roleTeamlist.Clear();
                }
                if (RoleTeamDic != null)
                {
                    RoleTeamDic.Clear();
                }
                if (buildingTeamList != null)
                {
                    buildingTeamList.Clear();
                }
                if (LegionList != null)
                {
                    LegionList.Clear();
                }
                if (LegionDic != null)
                {
                    LegionDic.Clear();
                }

                teamList = null;
                LegionDic = null;
                LegionList = null;
                buildingTeamList = null;
                RoleTeamDic = null;
                roleTeamlist = null;
                isAlive = false;
                bossLegion = null;
            }
        }

        #endregion Result订阅函数以及删除.

        #region Tactic

        public void Tactic1()
        {
        }

        public void Tactic2(Vector3 hitPos, NotifyUIBarrageEndCB cb)
        {
        }

        public void BarrageEnd()
        {
        }

        public void AttachUIBarrageEndCB(NotifyUIBarrageEndCB cb)
        {
            NotifyUIBarrageEnd = cb;
        }

        public void AddForeignAid(Team t)
        {
            // The list is created with the object and only a null check guards it, so after a
            // successful check the team is appended.
            if (foreignAid != null)
            {
                foreignAid.Add(t);
            }
        }

        public void ClearForeignAid()
        {
            if (foreignAid != null)
            {
                foreignAid.Clear();
            }
        }

        public void Tactic3(Group targetGroup)
        {
            if (foreignAid != null)
            {
                foreach (Team team in foreignAid)
                {
                }
            }
        }

        public void Tactic3AddTeam()
        {
        }

        #endregion Tactic

        #region 点击作战单位

        public Legion GetLegionSelected()
        {
            return legionSelected;
        }

        /// <summary>
        /// Picks the selectable living legion nearest the hit point under 9999, then, once per
        /// selection cycle, sends a counter hint for each living enemy legion whose career is the
        /// counter of the selected one.
        /// </summary>
        public bool SelectTeam(Vector3 hitPos, ref GameObject selectedTeamFlagGo)
        {
            float minDis = 9999;
            Legion hitLegion = null;
            if (LegionList != null)
            {
                foreach (Legion legion in LegionList)
                {
                    if (legion != null && legion.IsAlive())
                    {
                        if (!CanSelected(legion))
                        {
                            continue;
                        }

                        float tDis = legion.SelectedTeam(hitPos);

                        if (tDis < minDis)
                        {
                            minDis = tDis;
                            hitLegion = legion;
                        }
                    }
                }
            }
            if (hitLegion != null)
            {
                legionSelected = hitLegion;
                legionSelected.Selected();
                selectedTeamFlagGo = legionSelected.GetCenterFlag().GetGameObject();
                //动态播放
                if (legionSelected.TargetGroup != null && evt_CounterAttack == null)
                {
                    ESoldierCarceer tTeamSelectedCareer = legionSelected.GetSoldierCarceer();
                    ESoldierCarceer tCounterCareer = Formula_cs.GetCounterCareer(tTeamSelectedCareer);
                    foreach (Legion l in legionSelected.TargetGroup.LegionList)
                    {
                        if (!l.IsAlive())
                        {
                            continue;
                        }
                        ESoldierCarceer tTargetCareer = l.GetSoldierCarceer();
                        if (tCounterCareer == tTargetCareer)
                        {
                            // With several matching enemy legions, the field ends up holding the
                            // last event created.
                            evt_CounterAttack = Event_CounterAttack.GetInstance(l.GetCenterFlag());
                            evt_CounterAttack.isShow = true;
                            evt_CounterAttack.legionFlag = l.GetCenterFlag();
                            evt_CounterAttack.legion = l;
                            IEventFactory.GetInstance().SendEvent(evt_CounterAttack);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The hero team must allow dragging; the final answer is whatever canSelected holds after
        /// the event has been dispatched.
        /// </summary>
        private bool CanSelected(Legion le)
        {
            if (le == null || !le.IsAlive())
            {
                return false;
            }

            if (!le.GetHeroTeam().EnableDrag())
            {
                return false;
            }

            CanSelectedLegion tCSL = new CanSelectedLegion();
            tCSL.suit = le.RoleSuit;
            tCSL.leNum = le.LegionId;
            IEventFactory.GetInstance().SendEvent(tCSL);

            return tCSL.canSelected;
        }

        /// <summary>
        /// Destroys the selected legion and removes it from legionDic, but it stays in LegionList
        /// and remains the selection.
        /// </summary>
        public void ClearSelectTeam()
        {
            if (legionSelected != null && legionSelected.IsAlive())
            {
                if (legionDic.ContainsKey(legionSelected.LegionId))
                {
                    legionDic.Remove(legionSelected.LegionId);
                }
                legionSelected.Destroy();
            }
        }

        /// <summary>
        /// 按住一个被选中的队伍后，此时拖动可能碰撞到其他队伍.
        /// </summary>
        public bool HitAnthorTeam(Vector3 hitPos)
        {
            // With a selection, the nearest other legion becomes the new selection whether alive
            // or not; without one, this defers to SelectTeam.
            float minDis = 9999;
            Legion hitLegion = null;
            if (LegionList != null)
            {
                if (legionSelected != null)
                {
                    Vector3 outHitPos = Vector3.zero;
                    Team tempTeam = null;
                    foreach (Legion legion in LegionList)
                    {
                        if (legionSelected == legion)
                            continue;

                        float tDis = legion.SelectedTeam(hitPos);

                        if (tDis < minDis)
                        {
                            minDis = tDis;
                            hitLegion = legion;
                        }
                    }
                    if (hitLegion != null)
                    {
                        legionSelected = hitLegion;
                        legionSelected.Selected();
                        return true;
                    }
                }
                else
                {
                    GameObject selectedTeamFlagGo = null;
                    return SelectTeam(hitPos, ref selectedTeamFlagGo);
                }
            }
            return false;
        }

        public void DeleteSelectedEffect()
        {
            if (teamList != null)
            {
                foreach (Legion l in LegionList)
                {
                    if (l.GetSelectedEffect() != null)
                    {
                        l.DestroySelectedEffect();
                    }
                }

                if (legionSelected != null)
                {
                    legionSelected = null;
                }
                if (evt_CounterAttack != null)
                {
                    evt_CounterAttack.ClearAllLabel();
                    evt_CounterAttack = null;
                }
            }
        }

        public void LegionScale()
        {
            if (legionSelected != null)
            {
                legionSelected.TeamScale();
            }
        }

        /// <summary>
        /// 判断一个位置是否可以摆放新的Team(不可以距离在阈值内必须大于阈值).
        /// </summary>
        public bool CanIEmbattleSoldierHere(Vector3 hitpos)
        {
            // Every legion, buildings included, must be farther than team_dis from the spot; a
            // distance exactly equal is rejected.
            if (teamList != null)
            {
                foreach (Legion l in LegionList)
                {
                    float tDis = Vector3.Distance(hitpos, l.GetPosition());
                    if (tDis <= SoldierSlot.team_dis)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public void ChangeAllSoldiersSpeed(bool have_skill = false)
        {
            if (teamList != null)
            {
                foreach (Legion l in LegionList)
                {
                    if (l != null)
                    {
                        l.ChangeAllSoldiersSpeed(have_skill);
                    }
                }
            }
        }

        #endregion 点击作战单位

        #region BattleStateChange

        public override void FreshProperty(float[] proPro)
        {
            // 不存在或不存活.
            if (legionList == null || !IsAlive())
            {
                Logger.LogWarning("nothing in the group!");
                return;
            }

            for (int i = 0, max = legionList.Count; i < max; i++)
            {
                if (legionList[i] == null || !legionList[i].IsAlive())
                {
                    continue;
                }
                legionList[i].FreshProperty(proPro);
            }
        }

        #endregion BattleStateChange

        #region AfterFightingOver

        /// <summary>
        /// 战斗以后对自己己队伍的队伍做分离
        /// </summary>
        public void FixAllPos()
        {
            // Separates legions, pushes them off the tower, then tells each living role legion
            // that is not moving to run FixedPos.
            if (LegionList != null)
            {
                OrderAllTeam();
                AwayFromTower();
                foreach (Legion l in LegionList)
                {
                    if (l != null && l.IsAlive())
                    {
                        if (l.mKind != ETeamType.eBuilding)
                        {
                            if (l.GetCenterFlag().GetCurStage() != EFlagState.eMoving)
                            {
                                l.EnableCollisionDetection(false);
                                l.GetCenterFlag().ExeCmd("FixedPos", null, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 通过直接让军团的推动来处理队伍
        /// 这样做的好处就是处理完的话就不会晃了在原来的位置直接进行计算了
        /// </summary>
        public void FixAllPos_Imme()
        {
            // Same separation as FixAllPos, but each role legion is gathered at once with
            // Unite_Imme after being told about the buildings.
            if (LegionList != null)
            {
                OrderAllTeam();
                AwayFromTower();
                Legion tempbuilder = null;
                foreach (Legion l in LegionList)
                {
                    if (l != null && l.IsAlive())
                    {
                        if (l.mKind != ETeamType.eBuilding)
                        {
                            l.EnableCollisionDetection(false);
                            l.SetBuildingLegion(BuildingTeamList);
                            l.Unite_Imme();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the first building legion's flag to its initial spot, then pushes each
        /// overlapping living legion out along the tower-to-legion direction to the sum of both
        /// radii. Example: tower radius 5, legion radius 3, 4 units away, so it moves to 8 units
        /// out.
        /// </summary>
        public void AwayFromTower()
        {
            if (LegionList == null)
            {
                return;
            }
            Legion tTowerLegion = null;
            foreach (Legion l in LegionList)
            {
                if (l.mKind == ETeamType.eBuilding)
                {
                    tTowerLegion = l;
                    break;
                }
            }
            List<Legion> tTemp = new List<Legion>();
            if (tTowerLegion == null)
            {
                return;
            }
            tTowerLegion.GetCenterFlag().GetGameObject().transform.position = tTowerLegion.GetCenterFlag().GetInitPos();
            Vector3 pos = Vector3.zero;
            float baseToCenter = tTowerLegion.GetCenterFlag().GetRadius();
            Vector3 tTowerCenter = tTowerLegion.GetCenterFlag().GetInitPos();
            foreach (Legion l in LegionList)
            {
                //建筑不用距离计算
                if (l == null || !l.IsAlive() || l == tTowerLegion)
                {
                    continue;
                }
                float tLegionFlagCenter = l.GetCenterFlag().GetRadius() + baseToCenter;
                float tMaxBound = tLegionFlagCenter * tLegionFlagCenter;
                //在实际情况中确实有距离超过发生的，但是用二进制的方式就会发生误差，以平方的形式传入就没有这种情况了，开根号计算的不精确性误差很大
                float tOffset = (l.GetCenterFlag().GetGameObject().transform.position - tTowerCenter).magnitude;
                float tOffset2 = (l.GetCenterFlag().GetGameObject().transform.position - tTowerCenter).sqrMagnitude;
                if (tOffset2 <= tMaxBound)
                {
                    pos = tLegionFlagCenter * (l.GetCenterFlag().GetPosition() - tTowerCenter).normalized;
                    Vector3 tDestPos = tTowerCenter + pos;
                    l.Move2Pos(ref tDestPos, true);
                    tTemp.Add(l);
                    foreach (Legion tOtherLegion in LegionList)
                    {
                        if (tTemp.Contains(tOtherLegion) || tOtherLegion == tTowerLegion)
                        {
                            continue;
                        }

                        GameObject tOtherFlag = tOtherLegion.GetCenterFlag().GetGameObject();
                        Vector3 tOtherPos = tOtherFlag.transform.position;
                        // Only legions on the same side of the tower as the pushed one are checked
                        // against its new spot.
                        if (Vector3.Dot(tOtherPos - tTowerCenter, l.GetCenterFlag().GetPosition() - tTowerCenter) > 0)
                        {
                            float tResOff = Vector3.Distance(tOtherPos, tDestPos);
                            //判断目前的点在之前移动的队伍的半径之内。重新设置点.平时打击过程中不会走到这一段.
                            if (tResOff <= tOtherLegion.GetCenterFlag().GetRadius() + l.GetCenterFlag().GetRadius())
                            {
                                //还原这个点本来的距离，组成新的方向和位置
                                Vector3 tDiffCenterVec = (tOtherPos - tDestPos).normalized * tResOff + tDestPos;
                                tOtherLegion.Move2Pos(ref tDiffCenterVec, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records overlapping role-legion pairs, each legion in at most one pair, then moves the
        /// member of each pair that is farther from the average center to one radius-sum away from
        /// the other, letting MoveOutSide cascade.
        /// </summary>
        public void OrderAllTeam()
        {
            if (LegionList != null && LegionList.Count > 0)
            {
                Vector3 tCenterPos = Vector3.zero;
                Dictionary<Legion, Legion> tMoveOutSideDic = new Dictionary<Legion, Legion>();
                int count = LegionList.Count;
                foreach (Legion t in LegionList)
                {
                    tCenterPos += t.GetCenterFlag().GetPosition();
                    if (t.mKind == ETeamType.eBuilding)
                    {
                        count--;
                        continue;
                    }

                    foreach (Legion t2 in LegionList)
                    {
                        if (t2.mKind == ETeamType.eBuilding)
                        {
                            continue;
                        }
                        if (t2 != t && Vector3.Distance(t2.GetCenterFlag().GetPosition(), t.GetCenterFlag().GetPosition()) < (t2.GetCenterFlag().GetRadius() + t.GetCenterFlag().GetRadius())
                            && !tMoveOutSideDic.ContainsKey(t2) && !tMoveOutSideDic.ContainsValue(t) && !tMoveOutSideDic.ContainsKey(t) && !tMoveOutSideDic.ContainsValue(t2))
                        {
                            tMoveOutSideDic.Add(t2, t);
                        }
                    }
                }
                if (moveOutSideRec != null)
                {
                    moveOutSideRec.Clear();
                }
                else
                {
                    moveOutSideRec = new List<Legion>();
                }
                tCenterPos = tCenterPos / count;
                //当按照战斗结束以后三方可能坐标重叠再次引发重叠
                foreach (KeyValuePair<Legion, Legion> tKVs in tMoveOutSideDic)
                {
                    float tDis1 = (tKVs.Value.GetCenterFlag().GetPosition() - tCenterPos).sqrMagnitude;
                    float tDis2 = (tKVs.Key.GetCenterFlag().GetPosition() - tCenterPos).sqrMagnitude;

                    float tRadiusSum = tKVs.Value.GetCenterFlag().GetRadius() + tKVs.Key.GetCenterFlag().GetRadius();

                    if (tDis1 >= tDis2)
                    {
                        Vector3 newPos = GetDifferentVector3(tKVs.Key.GetCenterFlag().GetPosition(), tKVs.Value.GetCenterFlag().GetPosition(), tCenterPos, tRadiusSum);
                        MoveOutSide(tKVs.Value, ref newPos, tCenterPos);
                    }
                    else
                    {
                        Vector3 newPos = GetDifferentVector3(tKVs.Value.GetCenterFlag().GetPosition(), tKVs.Key.GetCenterFlag().GetPosition(), tCenterPos, tRadiusSum);
                        MoveOutSide(tKVs.Key, ref newPos, tCenterPos);
                    }
                }
            }
        }

        /// <summary>
        /// Moves t, then pushes away from t's new spot any living role legion not yet recorded that
        /// overlaps it; since each recursive call records its legion first, the recursion ends.
        /// </summary>
        private void MoveOutSide(Legion t, ref Vector3 newPos, Vector3 _centerPos)
        {
            if (t != null && t.IsAlive())
            {
                moveOutSideRec.Add(t);
                Vector3 tCurrPos = t.GetCenterFlag().GetPosition();
                t.Move2Pos(ref newPos, true);
                if (LegionList != null)
                {
                    float aRadius = t.GetCenterFlag().GetRadius();
                    Vector3 tCurPos = t.GetCenterFlag().GetPosition();

                    foreach (Legion t2 in LegionList)
                    {
                        if (t2 != null && t2.IsAlive() && t2.mKind != ETeamType.eBuilding)
                        {
                            if (t == t2 || moveOutSideRec.Contains(t2))
                            {
                                continue;
                            }
                            float t2Radius = t2.GetCenterFlag().GetRadius();
                            Vector3 t2Pos = t2.GetCenterFlag().GetPosition();
                            float dis = aRadius + t2Radius;
                            float tempd = dis * dis;

                            if ((tCurPos - t2Pos).sqrMagnitude < tempd)
                            {
                                Vector3 tLeft = GetDifferentVector3(tCurPos, t2Pos, _centerPos, dis);
                                MoveOutSide(t2, ref tLeft, _centerPos);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns v1 plus radius along v1-to-v2, keeping v1's y. Example: v1 (0,0,0), v2 (3,0,4),
        /// radius 10 gives (6,0,8). Points within 1 unit step 1 unit away from the center instead,
        /// or 1 unit forward when both sit at the center.
        /// </summary>
        public Vector3 GetDifferentVector3(Vector3 v1, Vector3 v2, Vector3 center, float radius)
        {
            Vector3 ret = v2 - v1;
            //判断v2和v1是否有合法方向
            Vector3 v1dir = v1 - center;
            Vector3 v2dir = v2 - center;
            if (ret.sqrMagnitude <= 1.0f)
            {
                if (v1dir.sqrMagnitude <= 1.0f && v2dir.sqrMagnitude <= 1.0f)
                {
                    Vector3 tLHS = Vector3.forward.normalized;
                    tLHS += v1;
                    tLHS.y = v1.y;
                    return tLHS;
                }
                v1dir = v1dir.normalized;

                v1dir += v1;
                v1dir.y = v1.y;
                return v1dir;
            }
            ret = ret.normalized;
            ret *= radius;
            ret += v1;
            ret.y = v1.y;
            return ret;
        }

        private void ReSetNewPos(Vector3 _center, Vector3 pos, ref Vector3 targetPos, float dis)
        {
            float TargetDis = (targetPos - pos).magnitude;
            Vector3 BackupToTargetForward = (targetPos - pos).normalized;
            Vector3 CenterForward = (pos - _center).normalized;
            Vector3 left = Vector3.Cross(Vector3.up, CenterForward);
            Vector3 right = Vector3.Cross(CenterForward, Vector3.up);
            Vector3 finalForward = Vector3.zero;

            float dotResult = Vector3.Dot(left, BackupToTargetForward);
            dis += bufferDis;
            if (dotResult > 0)
            {
                finalForward = (left.normalized) * dis;
            }
            else if (dotResult < 0)
            {
                finalForward = (right.normalized) * dis;
            }
            else
            {
                finalForward = (BackupToTargetForward.normalized) * dis;
            }
            targetPos = pos + finalForward;
        }

        #endregion AfterFightingOver

        public TeamBase GetTeamById(int _teamId)
        {
            if (teamDic != null && teamDic.ContainsKey(_teamId))
            {
                return teamDic[_teamId];
            }
            return null;
        }

        /// <summary>
        /// Returns false for an unknown id as well as for a dead legion.
        /// </summary>
        public bool IsLegionAlive(int legionId)
        {
            bool hasLegion = false;
            if (LegionDic.ContainsKey(legionId) && LegionDic[legionId] != null)
            {
                hasLegion = LegionDic[legionId].IsAlive();
            }
            return hasLegion;
        }

        /// <summary>
        /// While any role legion lives, damage drops by towerDefense percent. Example: 200 with 25
        /// gives 150. Zero or negative damage is left as is.
        /// </summary>
        public void CalCulateDamageWeak(ref float damage, float towerDefense)
        {
            if (damage <= 0f)
            {
                return;
            }
            if (IsAllSoldierDead())
            {
                return;
            }
            damage = damage * (1f - towerDefense * 0.01f);
        }

        #region Tactic4SuitDivide

        public bool IsAllSoldierDead()
        {
            return isAllRoleDead;
        }

        /// <summary>
        /// False when no elite legion was ever registered.
        /// </summary>
        public bool IsBossLegionDead()
        {
            return bossLegion != null && !bossLegion.IsAlive();
        }

        #endregion Tactic4SuitDivide

        public bool HasBuilding
        {
            get { return buildingTeamList != null && buildingTeamList.Count > 0; }
        }

        /// <summary>
        /// Runs on every legion death; it assumes all roles are dead, then disproves that by
        /// counting living role legions before testing the boss, wave, building and role end
        /// conditions.
        /// </summary>
        private void OnNotifyTeamDie()
        {
            // 如果在battleEnd状态, 不必判断, 不再update.
            if (battleState == EBattleState.eEnd)
            {
                return;
            }

            EGoal tTypeOfGoal = BattleData.GetInstance().goalType;
            isAllRoleDead = true;

            bool isBuildingsDead = true;

            #region 击杀Boss成功

            bool isAlreadyOut = false;

            // The boss event is sent on each later death too; only a kill-boss goal ends the
            // battle here.
            if (IsBossLegionDead())
            {
                Logger.Assert(false, " boss! ");
                IEventFactory.GetInstance().SendEvent(new EventDataBase(584));
                if (tTypeOfGoal == EGoal.eKillBoss)
                {
                    Logger.Assert(false, " boss be killed! ");
                    isAlreadyOut = true;
                }
            }

            #endregion 击杀Boss成功

            #region 判断是否战斗结束逻辑代码

            if (!isAlreadyOut)
            {
                // 判断是否全部建筑死亡
                if (!hasBuilding)
                {
                    if (buildingTeamList != null && buildingTeamList.Count > 0)
                    {
                        hasBuilding = true;
                    }
                }

                if (hasBuilding)
                {
                    foreach (Team team in buildingTeamList)
                    {
                        if (team.IsAlive())
                        {
                            isBuildingsDead = false;
                        }
                    }
                }

                // 判断单位死亡情况.
                if (legionList != null)
                {
                    // 针对无军团只有建筑的情况.
                    int legionCount = 0;
                    foreach (Legion legion in LegionList)
                    {
                        if (legion.mKind == ETeamType.eBuilding)
                            continue;
                        if (legion.IsAlive())
                        {
                            isAllRoleDead = false;
                            ++legionCount;
                        }
                    }
                    //当到了胜利条件 到了就够了  
                    if (legionCount <= 1 && !battleEnd && HasNextWave())
                    {
                        // 通知客户端人数胜利
                        IEventFactory.GetInstance().SendEvent(new EventDataBase(590));
                        // 防止重复胜利
                        isAllRoleDead = false;
                        return;
                    }
                    if (legionCount <= 0 && player == EPlayerSide.ePlayerB)
                    {
                        IEventFactory.GetInstance().SendEvent(new EventDataBase(596));
                    }
                }
                else
                {
                    isAllRoleDead = true;
                }

                // With buildings, the side ends only when all buildings are down, or for side A in
                // an attack goal once every role is dead; without buildings, it ends when every
                // role is dead.
                if (hasBuilding)
                {
                    // 拥有建筑的关卡，只有建筑死光算通关.
                    if (isBuildingsDead)
                    {
                        isAlreadyOut = true;
                    }
                    // 要击杀型关卡.
                    else if (tTypeOfGoal == EGoal.eAttack && player == EPlayerSide.ePlayerA && isAllRoleDead)
                    {
                        // B全灭，A胜利.
                        isAlreadyOut = true;
                    }
                }
                else if (isAllRoleDead)
                {
                    isAlreadyOut = true;
                }
            }

            #endregion 判断是否战斗结束逻辑代码

            // Clearing isAlive here makes the end callback fire only once.
            if (isAlreadyOut && isAlive)
            {
                // 状击触发结算.
                battleEnd = true;
                isAlive = false;
                NotifyGroupAllDeadCb(player);
            }
        }

        /// <summary>
        /// 收到来自TEam的反馈消息.
        /// </summary>
        private void OnTeamCallBack(string cmd, Legion le, int id)
        {
            // Whatever the command, the legion's callback is cleared afterwards, so each MoveToPos
            // callback serves one report.
            switch (cmd)
            {
                case "FlagReached":
                    FixAllPos();
                    break;

                default:
                    break;
            }
            if (le != null)
            {
                le.legionCallBack = null;
            }
        }

        /// <summary>
        /// Kills every role legion and leaves the buildings alone.
        /// </summary>
        public void KillAll()
        {
            if (LegionList != null)
            {
                foreach (Legion l in LegionList)
                {
                    if (l.mKind == ETeamType.eBuilding)
                    {
                        continue;
                    }
                    l.KillAll();
                }
            }
        }
    }
}

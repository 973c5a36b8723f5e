/*
 * Manages one battle team as a center flag, inherited from TeamBase as centerFlag, plus a list of
 * Soldier members. Most commands (move, defend, fight, win, lose, collision, speed and stat
 * refresh) are passed first to the flag and then to each member. CreateMember wires each soldier's
 * blood, heal, death, attack and dying notifications back into private handlers. Those handlers
 * update the team's alive flag, its formation index and the BattleData/BattleResult singletons.
 * Healing beyond what living members can absorb goes to ComeBack, which rebuilds the flag if
 * needed and refills dead member slots in place. When the flag arrives at a move target it calls
 * back into OnActorCallBack, which resumes defense or offense depending on TeamFightState.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Event;
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Player;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.BattleTeam.Imple
{
    /// <summary>
    /// A team is created through CreateInstance and filled with AddMember. It needs its inherited
    /// center flag set before most other methods run, because many of them dereference centerFlag
    /// without a null check.
    /// </summary>
    public class Team : TeamBase, SkillTarget
    {
        // ourTeam CallBack itself state attachObj
        public delegate void CallBackToGroup(string cmd, Team actor, int id);
        /// <summary>
        /// Called from OnActorCallBack only on a "FlagReached" arrival after a plain move. It is
        /// set back to null after any "FlagReached", so it fires at most once per assignment.
        /// </summary>
        public CallBackToGroup callBackToGroup;
        /// <summary>
        /// Signature of the NotifyBarrageEnd event, which BarrageEnd raises after clearing the
        /// barrage flag.
        /// </summary>
        public delegate void NotifyBarrageEndCB();

        public delegate void OnFightStateChange(EFightState _state);
        public OnFightStateChange onFightStateChange;

        public delegate void OnTeamOnAttck(int damage, ETeamType type);
        /// <summary>
        /// Invoked by SetBeHitFlyNum with the damage taken and the attacking team's kind, cast to
        /// ETeamType.
        /// </summary>
        public OnTeamOnAttck onTeamOnAttackCb;

        /// <summary>
        /// Set by Defense and Move. MoveTargetIsOnTargetTeam reads it to snap a move point onto an
        /// enemy team, so before either call no move can become an attack.
        /// </summary>
        private List<Team> targetTeamList = null;

        /// <summary>
        /// Dead soldiers stay in this list. IsAlive checks filter them out, SetOneComeBack
        /// overwrites their slots in place, and OnHeal may reorder the list through a sort.
        /// </summary>
        private List<Soldier> memberList = new List<Soldier>();
        private Dictionary<int, Soldier> memberDic = new Dictionary<int, Soldier>();

        /// <summary>
        /// Holds a private copy of the formation offsets, read by GetFormationPos when ComeBack
        /// places revived soldiers.
        /// </summary>
        private List<Vector3> formationPosList = new List<Vector3>();

        /// <summary>
        /// Holds -1 until GetCurAliveMemQuantity first runs, and after that the count from its most
        /// recent call.
        /// </summary>
        private int curAliveMemQuatity = -1;
        /// <summary>
        /// Together with someOneIsDead, this drives GetFormationIndex: it counts up from 0 only
        /// after a member death has been recorded.
        /// </summary>
        private int curFormationPosListIndex = 0;

        private bool someOneIsDead = false;

        private int distanceOfSoldier = 0;
        private int kind = 0;
        private int mShowType = 0;
        private ESoldierCarceer mSoldierCarceer = ESoldierCarceer.eNone;

        private string teamSign = string.Empty;

        /// <summary>
        /// SetRadius compares this with the current member count, so the legion position is reset
        /// only once every expected member has been added.
        /// </summary>
        public int TotalMemberCount = 0;
        private Legion ourLegion = null;

        private int memCount = 0;
        private int teamRoleType = 0;
        private ESuit teamRoleColor = ESuit.eNone;

        private int card_id = -1;
        private int teamId = 0;

        private int level = -1;
        private int quality = -1;
        private int grade = -1;
        private int star = 1;

        private int legionId = -1;
        private Vector3 relaInLegion = Vector3.zero;
        private Vector3 inLegionPos = Vector3.zero;

        private EFightState teamFightState = EFightState.eNoFight;
        /// <summary>
        /// Updated by the TeamFightState setter on every assignment, including an assignment of the
        /// same value.
        /// </summary>
        private EFightState lastTeamFightState = EFightState.eNoFight;

        private EGroupState groupState;

        /// <summary>
        /// Both events are assigned, not combined, by their Attach methods, so each holds at most
        /// the most recently attached handler.
        /// </summary>
        private event NotifyTeamDie notifyTeamDieCb = null;
        private event NotifyTeamOnAttack notifyTeamOnAttackCb = null;

        /// <summary>
        /// Holds the id of the repeating timer that SetHealFlyNum creates. TeamFlyNum removes that
        /// timer once a tick finds no accumulated heal.
        /// </summary>
        private int flyNumTimerId = -1;
        private int flyNumTimerInternal = 500;

        /// <summary>
        /// Heal amount gathered while a fly number is already showing. TeamFlyNum displays it and
        /// resets it to 0.
        /// </summary>
        private int curHeal = 0;
        private Event_RoleBeHeal teamHeal = null;
        /// <summary>
        /// True while the heal fly-number timer is active. It makes SetHealFlyNum add to curHeal
        /// instead of starting another timer.
        /// </summary>
        private bool isFling = false;

        /// <summary>
        /// Ring of approach slots around a fort, built lazily by GetHomePosition and then handed
        /// out round-robin through homePosIndex.
        /// </summary>
        private List<Vector3> homePos = new List<Vector3>();

        /// <summary>
        /// Set by Move2Barrage and cleared by BarrageEnd. GetBarrageState exposes it.
        /// </summary>
        private bool beginBarrage = false;

        private GameObject selectedEffect = null;

        private int homePosIndex = 0;

        /// <summary>
        /// The constructor is private, so instances come only from CreateInstance with a player
        /// side.
        /// </summary>
        private Team(EPlayerSide side)
            : base(side)
        {
        }

        /// <summary>
        /// Read-only alias of the side passed to the base constructor. It is used when reporting to
        /// BattleData and BattleResult and when tagging new soldiers.
        /// </summary>
        private EPlayerSide playerSide { get { return mPlayerSide; } }

        public string TeamSign
        {
            get { return teamSign; }
            set { teamSign = value; }
        }

        public int Grade
        {
            get { return grade; }
            set { grade = value; }
        }

        public int Star
        {
            get { return star; }
            set { star = value; }
        }

        public int Quality
        {
            get { return quality; }
            set { quality = value; }
        }

        public int LegionId
        {
            get { return legionId; }
            set { legionId = value; }
        }

        public int showType
        {
            get { return mShowType; }
            set { mShowType = value; }
        }

        public ESoldierCarceer soldierCarceer
        {
            get { return mSoldierCarceer; }
            set { mSoldierCarceer = value; }
        }

        public Vector3 RelaInLegion
        {
            get { return relaInLegion; }
            set { relaInLegion = value; }
        }

        public Legion OurLegion
        {
            get { return ourLegion; }
            // Assigning a legion also rebuilds TeamSign from the legion id and the current
            // teamRoleType, so SetTeamRoleType should run first. For example, legion 7 with role
            // type 3 gives "7_3". A null value throws when LegionId is read.
            set
            {
                ourLegion = value;
                TeamSign = ourLegion.LegionId + "_" + teamRoleType;
            }
        }

        public int MemCount
        {
            get { return memCount; }
            set { memCount = value; }
        }

        public Vector3 InLegionPos
        {
            get { return inLegionPos; }
            set { inLegionPos = value; }
        }

        public EFightState TeamFightState
        {
            get { return teamFightState; }
            // Every write records the previous state first, which gives ChangeFightState and
            // GoHome a one-step history.
            set
            {
                lastTeamFightState = teamFightState;
                teamFightState = value;
            }
        }

        public EGroupState GroupState
        {
            get { return groupState; }
            set { groupState = value; }
        }

        public static Team CreateInstance(EPlayerSide side)
        {
            return new Team(side);
        }

        /// <summary>
        /// 获取技能目标
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="targetActorList"></param>
        public void RequireSkillTarget(PlayerSkill skill, ref List<ITargetActor> targetActorList)
        {
        }

        public void RequireSkillBaseTargetActor(SkillBase skill, ref List<ITargetActor> targetActorList, Vector3 pos)
        {
        }

        /// <summary>
        /// 开关战斗状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool ChangeFightState(EFightState state)
        {
            // Each state maps to a level in BattleTeamUtil.fightStateLevel, and a switch happens
            // only when the requested level is strictly lower than the current one. An equal level
            // returns false, so asking for the current state fails; that is why Defense checks for
            // eDefense before calling this.
            int level2change = BattleTeamUtil.fightStateLevel[state];
            int curLevel = BattleTeamUtil.fightStateLevel[teamFightState];

            if (level2change < curLevel)
            {
                lastTeamFightState = TeamFightState;
                TeamFightState = state;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 集合队伍
        /// </summary>
        public void Unite()
        {
            // Delegates to every soldier without the null or alive checks that Unite_Imme applies.
            foreach (Soldier sol in memberList)
            {
                sol.Unite();
            }
        }

        /// <summary>
        /// Moves each living soldier straight to its place without walking: the team position plus
        /// its formation offset, with the height forced to a fixed constant, then turns it to face
        /// the battle center.
        /// </summary>
        public void Unite_Imme()
        {
            foreach (Soldier sol in memberList)
            {
                if (sol == null || !sol.IsAlive())
                {
                    continue;
                }

                GameObject go = sol.GetGameObject();
                if (null == go || sol.roleCommonParam == null)
                {
                    continue;
                }

                Vector3 birthPos = GetPosition() + sol.roleCommonParam.relaPosInForm;
                birthPos.y = 9.987639f;
                go.transform.position = birthPos;
                go.transform.LookAt(BattleTeamUtil.BattleCenter);
            }
        }

        public void AttachNotifyTeamDieCb(NotifyTeamDie cb)
        {
            notifyTeamDieCb = cb;
        }

        public void AttachNotifyTeamOnAttack(NotifyTeamOnAttack cb)
        {
            notifyTeamOnAttackCb = cb;
        }

        private event Welvavex.Base.Util.Void_Void notifyDieing;

        /// <summary>
        /// Unlike the other Attach methods, this one combines delegates, so several listeners can
        /// wait for the dying notice. DetachNotifyDieing removes one of them.
        /// </summary>
        public void AttachNotifyDieing(Welvavex.Base.Util.Void_Void cb)
        {
            notifyDieing = (Void_Void)Delegate.Combine(notifyDieing, cb);
        }

        public void DetachNotifyDieing(Welvavex.Base.Util.Void_Void cb)
        {
            notifyDieing = (Void_Void)Delegate.Remove(notifyDieing, cb);
        }

        /// <summary>
        /// Returns the live list itself, not a copy, so callers that add, remove or sort it change
        /// the team.
        /// </summary>
        public List<Soldier> GetMemberList()
        {
            return memberList;
        }

        /// <summary>
        /// Scales a formation-space position by the flag's spacing. For example, (1,0,2) with a
        /// spacing of 1.5 gives (1.5,0,3). The Vector3 created first is replaced before it is used.
        /// </summary>
        public Vector3 GetOffset(Vector3 posInForm)
        {
            Vector3 pos;
            pos = new Vector3();

            float space = GetCenterFlag().GetSpace();

            pos = posInForm * space;

            return pos;
        }

        public void SetTeamRoleType(int aType)
        {
            teamRoleType = aType;
        }

        public int GetTeamRoleType()
        {
            return teamRoleType;
        }

        public void SetTeamRoleColor(ESuit aColor)
        {
            teamRoleColor = aColor;
        }

        public ESuit GetTeamRoleColor()
        {
            return teamRoleColor;
        }

        public void SetCardId(int aCard_id)
        {
            card_id = aCard_id;
        }

        public int GetCardId()
        {
            return card_id;
        }

        public void SetCardLevel(int aCardLevel)
        {
            level = aCardLevel;
        }

        public int GetCardLevel()
        {
            return level;
        }

        public void SetTeamGrade(int aLevel)
        {
            grade = aLevel;
        }

        public int GetTeamGrade()
        {
            return grade;
        }

        public void SetTeamId(int _teamid)
        {
            teamId = _teamid;
        }

        public int GetTeamId()
        {
            return teamId;
        }

        public void SetKind(int aKind)
        {
            kind = aKind;
        }

        public int GetKind()
        {
            return kind;
        }

        /// <summary>
        /// The flag is retargeted only while it is alive, and members that are null or dead are
        /// skipped.
        /// </summary>
        public void SetTargetLegion(Legion targetLegion)
        {
            if (centerFlag != null && centerFlag.IsAlive())
            {
                centerFlag.SetTargetLegion(targetLegion);
            }

            if (memberList != null)
            {
                foreach (TeamMember actor in memberList)
                {
                    if (actor == null || !actor.IsAlive())
                    {
                        continue;
                    }

                    actor.SetTargetLegion(targetLegion);
                }
            }
        }

        /// <summary>
        /// 建筑功能
        /// </summary>
        /// <returns></returns>
        public EBuildingFunction GetBuildingFunction()
        {
            // Gives eNone when there is no flag. Otherwise the flag resolves the function from
            // this team's kind.
            if (centerFlag != null)
            {
                return centerFlag.GetBuildingFunction(GetKind());
            }
            return EBuildingFunction.eNone;
        }

        /// <summary>
        /// The radius is given in formation units and converted with the flag's spacing. For
        /// example, 2 with a spacing of 1.5 stores 3.
        /// </summary>
        public void SetRadius(float radius)
        {
            if (centerFlag != null)
            {
                centerFlag.SetRadius(radius * centerFlag.GetSpace());
            }
        }

        /// <summary>
        /// Picks the flag radius by team kind: legion teams use their farthest member, forts use
        /// 5.5 and all other kinds use 2.
        /// </summary>
        public void SetRadius()
        {
            if (kind == (int)ETeamType.eLegionTeam)
            {
                Vector3 pos = centerFlag.GetPosition();
                float radius = 0;
                float len = 0;

                foreach (var item in memberList)
                {
                    // The distance from the origin is the length of the member's relative
                    // position. Members at (3,0,4) and (1,0,0) give a radius of 5.
                    len = Vector3.Distance(item.GetRelativePosition(), Vector3.zero);
                    if (len > radius)
                    {
                        radius = len;
                    }
                }

                if (centerFlag != null)
                {
                    centerFlag.SetRadius(radius);
                }
            }
            else if (kind == (int)ETeamType.eFort)
            {
                centerFlag.SetRadius(5.5f);
            }
            else
            {
                centerFlag.SetRadius(2f);
            }

            // Runs only once the member list has reached TotalMemberCount, so calling this after
            // each AddMember repositions the legion only after the last member.
            if (OurLegion != null && TotalMemberCount == GetMemberList().Count)
            {
                OurLegion.ResetPosition();
            }
        }

        /// <summary>
        /// 重置队列索引
        /// </summary>
        public void ResetFormationIndex()
        {
            curFormationPosListIndex = 0;
            someOneIsDead = false;
        }

        /// <summary>
        /// 每死一个士兵就+1
        /// </summary>
        /// <returns></returns>
        public int GetFormationIndex()
        {
            // Returns -1 until a member has died. After that, successive calls return 0, 1, 2 and
            // so on, because of the post-increment, until ResetFormationIndex runs.
            if (someOneIsDead)
            {
                return curFormationPosListIndex++;
            }
            return -1;
        }

        public void SetFormationPosList(List<Vector3> list)
        {
            // GetRange over the whole list copies it, so later edits to the caller's list do not
            // change this team's formation.
            formationPosList = list.GetRange(0, list.Count);
        }

        public Vector3 GetFormationPos(int index)
        {
            // The test requires index greater than 0, so both index 0 and any index past the end
            // return the zero vector.
            if (formationPosList != null && 0 < index && index < formationPosList.Count)
            {
                return formationPosList[index];
            }
            return new Vector3();
        }

        /// <summary>
        /// Counts non-null members that report alive and caches the result in curAliveMemQuatity.
        /// </summary>
        public int GetCurAliveMemQuantity()
        {
            if (memberList == null)
                return 0;

            int count = 0;
            foreach (var member in memberList)
            {
                if (member == null)
                    continue;

                if (member.IsAlive())
                    count++;
            }

            curAliveMemQuatity = count;
            return curAliveMemQuatity;
        }

        public bool GetOneDeadMan(out Soldier sol)
        {
            sol = null;

            //如果本体都死了， 就不回复小兵
            if (!IsAlive())
            {
                return false;
            }

            Soldier member = null;

            // Scans in list order and reports the first non-null member that is not alive.
            for (int m = 0, n = memberList.Count; m < n; m++)
            {
                member = memberList[m];

                if (member == null)
                {
                    continue;
                }
                if (!member.IsAlive())
                {
                    sol = member;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes the given soldier into the first dead slot, keeping the list length. Returns
        /// false without storing the soldier when no slot is dead.
        /// </summary>
        public bool SetOneComeBack(Soldier sol)
        {
            Soldier member = null;

            for (int m = 0, n = memberList.Count; m < n; m++)
            {
                member = memberList[m];

                if (member == null)
                {
                    continue;
                }
                if (!member.IsAlive())
                {
                    memberList[m] = sol;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Callback handler for the center flag. It does nothing once the team is dead.
        /// </summary>
        public void OnActorCallBack(string cmd, Actor actor, int id)
        {
            if (!IsAlive())
            {
                return;
            }

            switch (cmd)
            {
                case "Ready":
                    foreach (TeamMember m in memberList)
                    {
                        if (m != null && m.IsAlive())
                        {
                            // Passes each living member the gap between its default and current
                            // move speed.
                            m.GetProperty().ChangeMoveSpeed(m.GetProperty().defaultMoveSpeed - m.GetProperty().moveSpeed);
                        }
                    }
                    break;
                case "FlagReached":
                    ReSetAllSoldiersSpeed();

                    // If the flag was not running before this move, the team settles in place:
                    // collision is turned off, the flag fixes its position and becomes runnable,
                    // and the group is told.
                    if (GetCenterFlag().GetLastStage() != EFlagState.eRunning)
                    {
                        EnableCollisionDetection(false);
                        GetCenterFlag().ExeCmd("FixedPos", null, true);
                        GetCenterFlag().SetCurStage(EFlagState.eRunnable);
                        if (callBackToGroup != null)
                        {
                            callBackToGroup(cmd, this, id);
                        }
                    }
                    else
                    {
                        // A flag that arrived while running resumes its fight: offense for
                        // eOffense and defense for anything else. Its callback is then detached so
                        // that later arrivals do not come back here.
                        switch (TeamFightState)
                        {
                            case EFightState.eDefense:
                                GoOnDefense();
                                break;
                            case EFightState.eOffense:
                                GoOnToFight();
                                break;
                            default:
                                GoOnDefense();
                                break;
                        }
                        actor.callBackToTeamCb = null;
                    }

                    // Cleared on every arrival, so a group must attach again before the next move
                    // if it wants to be notified.
                    callBackToGroup = null;
                    if (OurLegion != null)
                    {
                        OurLegion.DestroyArrowEffect();
                    }
                    break;
                case "FixedPos":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds and wires one soldier without putting it in memberList. AddMember appends the
        /// result and ComeBack places it through SetOneComeBack.
        /// </summary>
        public Soldier CreateMember(Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 birthPos, bool bNeedActivate, int teamNumber)
        {
            Soldier sol = Soldier.CreateInstance(aOurTeam, aRoleType);

            Welvavex.Base.Util.Logger.Assert(null != sol, "AddMember ::)  team Member null !!");
            // A fort soldier is placed at the team position plus its formation offset, ignoring
            // birthPos. Its max HP is stored as this side's tower blood in BattleResult and copied
            // into BattleData's array, indexed by side.
            if (aOurTeam.GetKind() == (int)ETeamType.eFort)
            {
                sol.SetInfo(aOurTeam, aRoleType, posInForm, posInForm + aOurTeam.GetPosition(), teamNumber);
                //生成建筑物时记录下建筑物的最大血量
                if (BattleResult.GetInstance().TowerBlood.ContainsKey(playerSide))
                {
                    BattleResult.GetInstance().TowerBlood[playerSide] = sol.roleCommonParam.property.maxHp;
                }
                else
                {
                    BattleResult.GetInstance().TowerBlood.Add(playerSide, sol.roleCommonParam.property.maxHp);
                }
                Welvavex.Logic.UData.BattleData.GetInstance().mTowerBlood[(int)playerSide] = BattleResult.GetInstance().TowerBlood[playerSide];
            }
            else
            {
                sol.SetInfo(aOurTeam, aRoleType, posInForm, birthPos, teamNumber);
            }

            sol.AttachNotifyBloodShed(OnNotifyBloodShed);
            sol.AttachNotifyOnHeal(OnNotifyBloodHeal);
            sol.SetPlayerSide(playerSide);
            sol.AttachNotifyDie(OnNotifyTeamMemberDie);
            sol.AttachNotifyOnAttack(OnNotifyOnAttack);
            sol.AttachOnSkillHeal(OnActorSkillHeal);
            sol.AttachNotifyStartCommonAttack(OnMemberStartCommonAtk);
            // These subscriptions route member events into the team handlers below. Each soldier
            // gets them once, when it is created.
            sol.AttachNotifyOnDieing(OnDieingCb);

            sol.SetCenterFlag(GetCenterFlag());

            sol.EnableCollisionDetection(false);

            if (memberList == null)
            {
                memberList = new List<Soldier>();
            }

            sol.Activate(bNeedActivate);

            // The team becomes alive if any member is created active, and it is never set back to
            // dead here.
            isAlive = isAlive || bNeedActivate;

            // An inactive member has its health forced to zero.
            if (!bNeedActivate)
            {
                sol.roleCommonParam.property.mHealth = 0;
            }

            return sol;
        }

        public Soldier AddMember(Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 birthPos, bool bNeedActivate, int teamNumber)
        {
            Soldier sol = CreateMember(aOurTeam, aRoleType, posInForm, birthPos, bNeedActivate, teamNumber);

            memberList.Add(sol);

            return sol;
        }

        /// <summary>
        /// 获取本队总属性
        /// </summary>
        /// <returns></returns>
        public override Property GetMyTotalPro()
        {
            // A new total is built on every call and sums every member, alive or dead. When the
            // list is null the method returns null, but ToTalProperty has already been replaced.
            ToTalProperty = new Property();
            if (GetMemberList() == null)
            {
                return null;
            }
            foreach (var member in GetMemberList())
            {
                ToTalProperty.AddPro(member.GetProperty());
            }
            return ToTalProperty;
        }

        public override void FreshProperty(float[] proPro)
        {
            if (centerFlag == null || !centerFlag.IsAlive() || !IsAlive())
            {
                Welvavex.Base.Util.Logger.LogMsg(" Team is null or Dead! ");
                return;
            }
            // The flag is refreshed first because each member's new Property is then built from
            // the flag's updated property. The order matters.
            centerFlag.FreshProperty(proPro);

            if (memberList == null || memberList.Count <= 0)
            {
                Welvavex.Base.Util.Logger.LogMsg(" Team memberList is Null! ");
                return;
            }

            for (int j = 0, n = memberList.Count; j < n; j++)
            {
                if (memberList[j] == null || memberList[j].roleCommonParam == null)
                {
                    continue;
                }

                memberList[j].roleCommonParam.property = new Property(centerFlag.GetProperty());
            }
        }

        /// <summary>
        /// Any dead member or any member below full health gives false, and an empty team gives
        /// true.
        /// </summary>
        public bool IsHPFull()
        {
            bool ret = true;

            foreach (TeamMember tm in memberList)
            {
                if (!tm.IsAlive() || !tm.IsHpFull())
                {
                    ret = false;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 待命状态
        /// </summary>
        /// <param name="ourGroup"></param>
        /// <param name="targetGroup"></param>
        public void StandBy(Group ourGroup, Group targetGroup, int extension_para = -1)
        {
            centerFlag.SetOurBuildingTeamList(ourGroup.BuildingTeamList);
            centerFlag.SetTargetBuildingTeamList(targetGroup.BuildingTeamList);
            centerFlag.SetOurTeamList(ourGroup.TeamList);
            centerFlag.SetTargetTeamList(targetGroup.TeamList);

            centerFlag.SetTargetLegionList(targetGroup.LegionList);
            centerFlag.SetOurLegionList(ourGroup.LegionList);

            centerFlag.SetOurTeam(this);

            centerFlag.SetNavMeshRadius(0);

            bool haveSolider = false;

            // Every entry sets haveSolider, including dead ones, so only an empty list leads to
            // the death handling below. An extension_para of 1 skips initParam.
            foreach (TeamMember tm in memberList)
            {
                haveSolider = true;
                tm.SetOurBuildingTeamList(ourGroup.BuildingTeamList);
                tm.SetTargetBuildingTeamList(targetGroup.BuildingTeamList);
                tm.SetOurTeamList(ourGroup.TeamList);
                tm.SetTargetTeamList(targetGroup.TeamList);

                tm.SetTargetLegionList(targetGroup.LegionList);
                tm.SetOurLegionList(ourGroup.LegionList);

                tm.SetOurTeam(this);
                if (extension_para != 1)
                {
                    tm.initParam();
                }
            }

            //如果没有生存小兵， 就进行死亡处理(撤退小队已经死了， 还是不能直接进入集合状态)
            if (!haveSolider)
            {
                OnNotifyTeamMemberDie();
            }
        }

        /// <summary>
        /// Does the same group wiring as StandBy but only for living members and without touching
        /// the flag. Death handling runs when no member is alive.
        /// </summary>
        public void MemberListFight(Group ourGroup, Group targetGroup, int extension_para = -1)
        {
            bool haveSolider = false;

            foreach (TeamMember tm in memberList)
            {
                if (tm == null || !tm.IsAlive())
                {
                    continue;
                }

                haveSolider = true;
                tm.SetOurBuildingTeamList(ourGroup.BuildingTeamList);
                tm.SetTargetBuildingTeamList(targetGroup.BuildingTeamList);
                tm.SetOurTeamList(ourGroup.TeamList);
                tm.SetTargetTeamList(targetGroup.TeamList);

                tm.SetTargetLegionList(targetGroup.LegionList);
                tm.SetOurLegionList(ourGroup.LegionList);

                tm.SetOurTeam(this);
                if (extension_para != 1)
                {
                    tm.initParam();
                }
            }

            //如果没有生存小兵， 就进行死亡处理(撤退小队已经死了， 还是不能直接进入集合状态)
            if (!haveSolider)
            {
                OnNotifyTeamMemberDie();
            }
        }

        /// <summary>
        /// Both this and GoOnDefense do nothing unless the flag exists and is alive.
        /// </summary>
        public void GoOnToFight()
        {
            if (centerFlag != null && centerFlag.IsAlive())
            {
                centerFlag.Fight(null, "Fight");
            }
        }

        public void GoOnDefense()
        {
            if (centerFlag != null && centerFlag.IsAlive())
            {
                centerFlag.Defense();
            }
        }

        public void SetOutTeam()
        {
            centerFlag.SetOurTeam(this);
            foreach (TeamMember member in memberList)
            {
                member.SetOurTeam(this);
            }
        }

        /// <summary>
        /// Continues only if the team is already defending or may switch to defense by priority.
        /// The target list it stores is later used by Move2Pos to detect attacks.
        /// </summary>
        public void Defense(List<Team> ourTeamList, List<Team> _buildingTeamList, List<Team> targetBuildingTeamList, List<Team> targetTeamList)
        {
            if (TeamFightState != EFightState.eDefense && !ChangeFightState(EFightState.eDefense))
            {
                return;
            }
            this.targetTeamList = targetTeamList;
            centerFlag.SetOurBuildingTeamList(_buildingTeamList);
            centerFlag.SetTargetBuildingTeamList(targetBuildingTeamList);
            centerFlag.SetOurTeamList(ourTeamList);
            centerFlag.SetTargetTeamList(targetTeamList);

            centerFlag.SetOurTeam(this);

            centerFlag.Defense();
            foreach (TeamMember tm in memberList)
            {
                tm.SetOurTeamList(ourTeamList);
                tm.SetOurBuildingTeamList(_buildingTeamList);
                tm.SetTargetBuildingTeamList(targetBuildingTeamList);
                tm.SetTargetTeamList(targetTeamList);
                tm.SetOurTeam(this);
                tm.Defense();
            }
        }

        /// <summary>
        /// Sets group info and defense on every member but leaves the flag alone.
        /// </summary>
        public void MemberDefense(Group ourGroup, Group targetGroup)
        {
            foreach (TeamMember tm in memberList)
            {
                tm.SetGroupInfo(ourGroup, targetGroup);
                tm.Defense();
            }
        }

        public void SetGroupInfo(Group ourGroup)
        {
            foreach (TeamMember tm in memberList)
            {
                if (tm != null)
                {
                    tm.SetGroupInfo(ourGroup);
                }
            }
        }

        public void SetTargetGroupInfo(Group targetGroup)
        {
            foreach (TeamMember tm in memberList)
            {
                if (tm != null)
                {
                    tm.SetTargetGroupInfo(targetGroup);
                }
            }
        }

        public void Stop()
        {
        }

        /// <summary>
        /// If the building's flag already has a target, this team is sent to that attacker.
        /// Otherwise it walks to the next home slot around the building, with OnActorCallBack
        /// attached for the arrival.
        /// </summary>
        public void GoHome(Team buildingTeam)
        {
            if (buildingTeam != null && centerFlag != null)
            {
                if (buildingTeam.GetCenterFlag().GetTargetTeam() != null)
                {
                    TeamFightState = EFightState.eGoHome;
                    centerFlag.ReSetTarget(buildingTeam.GetCenterFlag().GetTargetTeam());
                }
                else
                {
                    Vector3 pos = buildingTeam.GetHomePosition(GetPosition(), GetCenterFlag().GetRadius());
                    TeamFightState = EFightState.eGoHome;
                    // Move2Pos sets its own fight state and may snap the point onto an enemy team,
                    // so eGoHome remains only as the last state.
                    Move2Pos(ref pos);
                    centerFlag.callBackToTeamCb = OnActorCallBack;
                }
            }
        }

        /// <summary>
        /// For a king team, the whole amount goes to the first member. For other teams, the amount
        /// fills each living member's missing health in turn, and anything left revives dead
        /// members through ComeBack.
        /// </summary>
        public void OnHeal(float hp, EAttackType attackType = EAttackType.eNormal)
        {
            if (GetKind() == (int)ETeamType.eKing)
            {
                if (IsAlive())
                {
                    memberList[0].OnHeal(hp, EAttackType.eUserSkill);
                }
            }
            else
            {
                if (IsAlive())
                {
                    List<Soldier> members = GetMemberList();
                    Soldier member = null;
                    float del = 0.0f;
                    // members refers to memberList, so a sort done in place also reorders the
                    // team's own list.
                    RoleUtil.SortActorList(ref members, EAttrProType.eHealth);
                    for (int i = 0, m = members.Count; i < m; i++)
                    {
                        if (hp <= 0)
                        {
                            break;
                        }
                        member = members[i];
                        if (member == null || !member.IsAlive() || member.IsHpFull())
                        {
                            continue;
                        }

                        // For example, with hp 150 and members missing 100 and 80: the first
                        // receives 100 and hp drops to 50; the second receives the remaining 50
                        // and hp becomes 0.
                        del = member.GetProperty().maxHp - member.GetProperty().mHealth;
                        if (hp > del)
                        {
                            member.OnHeal(del, EAttackType.eNormal);
                            hp -= del;
                        }
                        else
                        {
                            member.OnHeal(hp, EAttackType.eUserSkill);
                            hp = 0;
                        }
                    }
                }

                // Also runs when a non-king team is dead: the loop was skipped, so the full amount
                // goes to revival.
                if (hp > 0)
                {
                    ComeBack(hp);
                }
            }
        }

        /// <summary>
        /// King teams ignore diverted damage. For other teams, the whole damage goes to the first
        /// living member with health above zero, and no other member is hit.
        /// </summary>
        public void OnDivertAttack(ITargetActor atkActor, int type, Team team, float damage, EAttackType aAttackType = EAttackType.eNormal)
        {
            if (GetKind() == (int)ETeamType.eKing)
            {
                return;
            }
            List<Soldier> members = GetMemberList();
            Soldier member = null;
            for (int i = 0, m = members.Count; i < m; i++)
            {
                if (damage <= 0)
                {
                    break;
                }
                member = members[i];
                if (member == null || !member.IsAlive() || member.GetProperty().mHealth <= 0)
                {
                    continue;
                }

                member.OnAttack(atkActor, type, team, damage, aAttackType);
                break;
            }
        }

        /// <summary>
        /// The building is helped only if eGoHome outranks the current fight state.
        /// </summary>
        public void HelpBuilding(Team _targetTeam)
        {
            if (centerFlag != null && ChangeFightState(EFightState.eGoHome))
            {
                centerFlag.ReSetTarget(_targetTeam);
            }
        }

        /// <summary>
        /// 受击飘字
        /// </summary>
        /// <param name="damage"></param>
        /// <param name="aTargetTeam"></param>
        public void SetBeHitFlyNum(int damage, Team aTargetTeam)
        {
            // Nothing is reported without an attacker, without a listener, or when the team has no
            // flag or is dead.
            if (aTargetTeam == null)
            {
                return;
            }
            if (onTeamOnAttackCb == null)
            {
                return;
            }
            if (GetCenterFlag() == null || !IsAlive())
            {
                return;
            }

            onTeamOnAttackCb(damage, (ETeamType)aTargetTeam.GetKind());
        }

        /// <summary>
        /// Batches heal numbers. The first heal shows immediately and starts a repeating timer;
        /// later heals add to curHeal and appear at the next tick. For example, 30 shows at once,
        /// 20 and 10 that follow appear as +30 on the next tick, and a tick with 0 stops the timer.
        /// </summary>
        public void SetHealFlyNum(int healHp)
        {
            if (isFling)
            {
                curHeal += healHp;
                return;
            }

            isFling = true;
            TimerFactory.GetInstance().Create(flyNumTimerInternal, TeamFlyNum, out flyNumTimerId, true, true);
            TimerFactory.GetInstance().Start(flyNumTimerId);
            curHeal = healHp;
            TeamFlyNum();
        }

        /// <summary>
        /// Reuses one event object and anchors it on the flag's fly-number location. curHeal is
        /// reset after formatting so each tick shows only what arrived since the last one.
        /// </summary>
        private void TeamFlyNum()
        {
            if (0 >= curHeal)
            {
                TimerFactory.GetInstance().Remove(flyNumTimerId);
                isFling = false;
                return;
            }

            if (teamHeal == null)
                teamHeal = new Event_RoleBeHeal();

            teamHeal.roleGo = GetCenterFlag().GetFlyNumLoc();

            teamHeal.fly_num_text = "+" + curHeal.ToString();

            teamHeal.bloodColor = EFlyType.eSC2;

            curHeal = 0;
            IEventFactory.GetInstance().SendEvent(teamHeal);
        }

        /// <summary>
        /// Moves the flag toward the barrage point and marks the barrage as started. BarrageEnd
        /// clears the mark.
        /// </summary>
        public void Move2Barrage(Vector3 targetPos)
        {
            centerFlag.Move(targetPos, "Move2Barrage");
            beginBarrage = true;
        }

        public bool GetBarrageState()
        {
            return beginBarrage;
        }

        public void BarrageEnd()
        {
            beginBarrage = false;
            if (NotifyBarrageEnd != null)
            {
                NotifyBarrageEnd();
            }
        }

        public event NotifyBarrageEndCB NotifyBarrageEnd;
        /// <summary>
        /// Assignment replaces any earlier subscriber, so only the last callback attached here is
        /// raised.
        /// </summary>
        public void AttachBarrageEndCB(NotifyBarrageEndCB cb)
        {
            NotifyBarrageEnd = cb;
        }

        /// <summary>
        /// Stores the target teams for later attack detection, starts the flag moving, and resets
        /// every member's parameters, living or dead.
        /// </summary>
        public void Move(List<Team> ourTeamList, List<Team> buildingTeamList, List<Team> targetBuildingTeamList, List<Team> targetTeamList, Vector3 targetPos)
        {
            this.targetTeamList = targetTeamList;

            centerFlag.SetOurBuildingTeamList(buildingTeamList);
            centerFlag.SetTargetBuildingTeamList(targetBuildingTeamList);
            centerFlag.SetOurTeamList(ourTeamList);
            centerFlag.SetTargetTeamList(targetTeamList);

            centerFlag.SetOurTeam(this);

            centerFlag.Move(targetPos, "Move");

            centerFlag.SetNavMeshRadius(0);

            foreach (TeamMember tm in memberList)
            {
                tm.SetOurBuildingTeamList(buildingTeamList);
                tm.SetTargetBuildingTeamList(targetBuildingTeamList);
                tm.SetOurTeamList(ourTeamList);
                tm.SetTargetTeamList(targetTeamList);
                tm.SetOurTeam(this);
                tm.initParam();
            }
        }

        public override void Move2Pos(ref Vector3 targetPos, bool imme = false)
        {
            // Runs before the alive check, so even a dead team may have the caller's targetPos
            // rewritten onto an enemy team position.
            Team targetTeam = MoveTargetIsOnTargetTeam(ref targetPos);

            if (IsAlive())
            {
                if (targetTeam != null)
                {
                    // A point inside an enemy team's radius turns the move into an attack on that
                    // team.
                    TeamFightState = EFightState.eOffense;
                    Welvavex.Base.Util.Logger.Assert(null != centerFlag, "Team :Move2Pos :centerFlag is null!!!");
                    centerFlag.ReSetTarget(targetTeam);
                }
                else
                {
                    TeamFightState = EFightState.eDefense;
                    // The speed multiplier is 1 if the flag is running now or was running before,
                    // and 3 otherwise. ReSetAllSoldiersSpeed sets it back to 1 on arrival.
                    int para = 1;
                    if (centerFlag.GetCurStage() != EFlagState.eRunning && centerFlag.GetLastStage() != EFlagState.eRunning)
                    {
                        para = 3;
                    }

                    EnableCollisionDetection(false);

                    centerFlag.SpeedUp(para, true);
                    centerFlag.SetCurStage(EFlagState.eMoving);
                    // Hooks the arrival so that "FlagReached" reaches OnActorCallBack once the
                    // flag gets there.
                    centerFlag.callBackToTeamCb = OnActorCallBack;
                    centerFlag.Move2Pos(targetPos);

                    foreach (TeamMember tm in memberList)
                    {
                        if (tm.IsAlive())
                        {
                            tm.SpeedUp(para, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first living target team, in list order, whose flag radius contains the
        /// point, and moves the point onto that team's position. For example, a team at (10,0,0)
        /// with radius 3 captures the point (12,0,0), at distance 2, and the point becomes
        /// (10,0,0).
        /// </summary>
        public Team MoveTargetIsOnTargetTeam(ref Vector3 targetPos)
        {
            Team team = null;

            if (targetTeamList != null && 0 < targetTeamList.Count)
            {
                float dis = 0;
                float radius = 0;
                Vector3 pos = Vector3.zero;

                foreach (var target in targetTeamList)
                {
                    if (target == null || !target.IsAlive())
                    {
                        continue;
                    }

                    radius = target.GetCenterFlag().GetRadius();
                    pos = target.GetPosition();
                    dis = Vector3.Distance(pos, targetPos);

                    if (dis <= radius)
                    {
                        targetPos = pos;
                        team = target;
                        break;
                    }
                }
            }

            return team;
        }

        /// <summary>
        /// 设置面旋转方向
        /// </summary>
        /// <param name="targetDirection"></param>
        public override void Move2Direction(ref Vector3 targetDirection)
        {
            if (centerFlag != null)
            {
                centerFlag.LookForward(targetDirection);
            }
        }

        public void LookForward(Vector3 v3)
        {
            if (centerFlag != null)
            {
                centerFlag.LookForward(v3);
            }
            if (memberList != null && 0 < memberList.Count && IsAlive())
            {
                // A fort turns only its flag, not its members.
                if (GetKind() == (int)ETeamType.eFort)
                {
                    return;
                }
                foreach (var member in memberList)
                {
                    if (member == null || !member.IsAlive())
                    {
                        continue;
                    }

                    member.LookForward(v3);
                }
            }
        }

        ~Team()
        {
        }

        public override void Destroy()
        {
            // The team is marked dead first, then the flag and every member are destroyed and the
            // list is emptied, so the member count afterwards is 0.
            isAlive = false;

            if (centerFlag != null)
            {
                centerFlag.Destroy();
            }

            if (memberList != null)
            {
                foreach (TeamMember member in memberList)
                {
                    if (member != null)
                    {
                        member.Destroy();
                    }
                }
                memberList.Clear();
            }
        }

        /// <summary>
        /// Win and Lose are passed only to a flag and members that are still alive.
        /// </summary>
        public override void Win()
        {
            if (centerFlag != null && centerFlag.IsAlive())
            {
                centerFlag.Win();
            }

            foreach (TeamMember member in memberList)
            {
                if (member != null && member.IsAlive())
                {
                    member.Win();
                }
            }
        }

        public override void Lose()
        {
            if (centerFlag != null && centerFlag.IsAlive())
            {
                centerFlag.Lose();
            }

            foreach (TeamMember member in memberList)
            {
                if (member != null && member.IsAlive())
                {
                    member.Lose();
                }
            }
        }

        public override void EnableCollisionDetection(bool flag)
        {
            if (centerFlag != null)
            {
                centerFlag.EnableCollisionDetection(flag);
            }

            foreach (TeamMember tm in memberList)
            {
                if (tm != null)
                {
                    tm.EnableCollisionDetection(flag);
                }
            }
        }

        public void TeamScale()
        {
            foreach (TeamMember tm in memberList)
            {
                if (tm == null || !tm.IsAlive())
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Dying is passed on only when no member is still targeted. The first member for which
        /// BeTarget is true stops the flag's Dieing and the listeners.
        /// </summary>
        private void OnDieingCb()
        {
            if (null != memberList)
            {
                foreach (TeamMember tm in memberList)
                {
                    if (tm.BeTarget())
                    {
                        return;
                    }
                }
            }

            if (centerFlag != null)
            {
                centerFlag.Dieing();
            }

            if (notifyDieing != null)
            {
                notifyDieing();
            }
        }

        public GameObject GetSelectedEffect()
        {
            return selectedEffect;
        }

        public void DestroySelectedEffect()
        {
            GameObject.Destroy(selectedEffect);
        }

        //尾声需要主动调用该结果查询
        public override bool GetReportResult()
        {
            if (!IsAlive())
            {
                BattleResult.Add(GetPlayerSide(), EBrainType.eMax, new BattleResultInfo(memberList.Count, memberList.Count));
            }
            else
            {
                int destroyNum = 0;
                int total = 0;

                foreach (TeamMember tm in memberList)
                {
                    total++;
                    if (!tm.IsAlive())
                        destroyNum++;
                }
                BattleResult.Add(GetPlayerSide(), EBrainType.eMax, new BattleResultInfo(destroyNum, total));
            }

            return false;
        }

        //暂时处理多小兵回血满血
        public void ChangeAllSoldiersHeal(int heal)
        {
            // Heals each living member directly by the same amount, with no spill-over revival.
            foreach (Soldier member in memberList)
            {
                if (member.IsAlive())
                {
                    member.OnHeal(heal, EAttackType.eHeal);
                }
            }
        }

        /// <summary>
        /// Only a living fort hands out slots; other teams get the zero vector. The ring is built
        /// on the first call from that caller's position and radius, and later callers receive
        /// cached slots in round-robin order.
        /// </summary>
        public Vector3 GetHomePosition(Vector3 _teamPos, float _radius)
        {
            if (GetKind() == (int)ETeamType.eFort && IsAlive() && homePos != null)
            {
                if (0 < homePos.Count)
                {
                    homePosIndex = homePosIndex % homePos.Count;
                    return homePos[homePosIndex++];
                }
                
                homePosIndex = 0;
                homePos = new List<Vector3>();
                Vector3 myPos = GetPosition();
                float buildRadius = GetCenterFlag().GetRadius();
                // The first slot lies on the far side of the fort from the asking team, at a
                // distance equal to the team radius plus the building radius.
                Vector3 start = (myPos - _teamPos).normalized * (_radius + buildRadius);

                homePos.Add(start + myPos);

                Vector3 next = start;
                Quaternion q = new Quaternion(0, Mathf.Sin(45 * Mathf.Deg2Rad), 0, Mathf.Cos(45 * Mathf.Deg2Rad));

                // Each of the seven further slots is the previous offset rotated by q about the
                // vertical axis, giving eight slots in total.
                for (int i = 1; i < 8; ++i)
                {
                    next = q * next;
                    var tmp = next;
                    homePos.Add(tmp + myPos);    
                }
                
                return homePos[homePosIndex++];
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Recalculates the flag's speed and each member's attack, defense and speed, then copies
        /// each computed moveSpeed onto its nav agent. Members without a nav agent are skipped.
        /// </summary>
        public void ChangeAllSoldiersAtkDefSpd(bool have_skill = false)
        {
            if (memberList != null)
            {
                if (centerFlag != null && centerFlag.roleCommonObj != null && centerFlag.roleCommonObj.navAgent != null)
                {
                    RoleUtil.CalculateSpeed(centerFlag.roleCommonParam, have_skill); 
                    centerFlag.roleCommonObj.navAgent.speed = centerFlag.roleCommonParam.property.moveSpeed; 
                }

                foreach (Soldier member in memberList)
                {
                    if (member != null && member.roleCommonObj != null && member.roleCommonObj.navAgent != null)
                    {
                        RoleUtil.CalculateAtkDefSpd(member.roleCommonParam, have_skill);
                        member.roleCommonObj.navAgent.speed = member.roleCommonParam.property.moveSpeed;
                    }
                }
            }
        }

        // 宝典replacedefaultMoveSpeed 上的移动属性
        public void ChangeAllSoldiersSpeed(bool have_skill = false)
        {
            if (memberList != null)
            {
                if (centerFlag != null && centerFlag.roleCommonObj != null && centerFlag.roleCommonObj.navAgent != null)
                {
                    RoleUtil.CalculateSpeed(centerFlag.roleCommonParam, have_skill); 
                    centerFlag.roleCommonObj.navAgent.speed = centerFlag.roleCommonParam.property.moveSpeed;
                }

                foreach (Soldier member in memberList)
                {
                    if (member != null && member.roleCommonObj != null && member.roleCommonObj.navAgent != null)
                    {
                        // Members take the flag's default move speed before recalculating, so the
                        // whole team moves from the same base speed.
                        member.roleCommonParam.property.defaultMoveSpeed = centerFlag.roleCommonParam.property.defaultMoveSpeed;
                        RoleUtil.CalculateSpeed(member.roleCommonParam, have_skill);
                        member.roleCommonObj.navAgent.speed = member.roleCommonParam.property.moveSpeed;
                    }
                }
            }
        }

        // 只改防御值
        public void ChangeAllSoldiersDef(bool have_skill = false)
        {
            if (memberList != null)
            {
                foreach (Soldier member in memberList)
                {
                    // The nav agent check also decides here which members get their stats
                    // recalculated, even though only attack or defense changes.
                    if (member != null && member.roleCommonObj != null && member.roleCommonObj.navAgent != null)
                    {
                        RoleUtil.CalculateDef(member.roleCommonParam, have_skill);
                    }
                }
            }
        }

        public void ChangeAllSoldiersAtk(bool have_skill = false)
        {
            if (memberList != null)
            {
                foreach (Soldier member in memberList)
                {
                    if (member != null && member.roleCommonObj != null && member.roleCommonObj.navAgent != null)
                    {
                        RoleUtil.CalculateAtk(member.roleCommonParam, have_skill);
                    }
                }
            }
        }

        /// <summary>
        /// Collects GameObjects near centerGo. len is compared with squared distances, so callers
        /// pass a squared range; for example, 25 covers 5 units ahead. Members behind use a fixed
        /// squared range of 40.
        /// </summary>
        public void HoldActor(GameObject centerGo, Vector3 forward, float len, List<GameObject> holder)
        {
            if (!IsAlive())
            {
                return;
            }
            Vector3 pos = centerGo.transform.position;

            foreach (var member in memberList)
            {
                if (member == null || !member.IsAlive() || member.GetGameObject() == centerGo)
                {
                    continue;
                }
                Vector3 _forward = member.GetPosition() - pos;
                float _len = (pos - member.GetPosition()).sqrMagnitude;
                if (Vector3.Dot(forward, _forward) > 0)
                {
                    if (_len < len)
                    {
                        holder.Add(member.GetGameObject());
                    }
                }
                else
                {
                    if (_len < 40f)
                    {
                        holder.Add(member.GetGameObject());
                    }
                }
            }

            // The flag is added only when it is ahead of centerGo and inside the squared range.
            if (centerFlag != null)
            {
                Vector3 _forward = centerFlag.GetPosition() - pos;
                if (Vector3.Dot(forward, _forward) > 0)
                {
                    float _len = (pos - centerFlag.GetPosition()).sqrMagnitude;
                    if (_len < len)
                    {
                        holder.Add(centerFlag.GetGameObject());
                    }
                }
            }
        }

        /// <summary>
        /// 小队回军
        /// </summary>
        public void ComeBackFlag()
        {
            // Rebuilds the center flag at the legion position. It requires OurLegion to be set.
            SetCenterFlag(this, GetTeamRoleType(), RelaInLegion, OurLegion.GetPosition(), OurLegion.GetPosition(), true);
        }

        /// <summary>
        /// Revives dead members from a health pool. If the team itself is dead, the flag is rebuilt
        /// and every member is re-pointed to the new flag first.
        /// </summary>
        public void ComeBack(float comeBackHp)
        {
            if (GetMemberList() == null)
            {
                return;
            }

            if (!IsAlive())
            {
                ComeBackFlag();
                SetMembersCenterFlag();
            }

            //一共需要活多少小兵
            int curMemAlive = GetCurAliveMemQuantity();
            //全活了， 不需要回血
            if (curMemAlive == memberList.Count)
            {
                return;
            }

            //要活几个士兵
            int needDlecDeadMan = memberList.Count - curMemAlive;

            int time = 0;

            // Stops when the pool runs out or every dead slot is refilled. For example, with 5
            // slots, 2 alive, max HP 100 and a pool of 150: the first revived soldier gets 100,
            // the second gets 50, and time ends at 2.
            while (comeBackHp > 0 && needDlecDeadMan > time)
            {
                Soldier sol = null;

                // A revived soldier takes the formation slot just after the current living count,
                // scaled by the flag's spacing.
                Vector3 posInForm = GetFormationPos(curMemAlive + time) * centerFlag.GetSpace();
                sol = CreateMember(this, GetTeamRoleType(), posInForm, GetPosition() + posInForm, true, curMemAlive + time + 1);
                SetOneComeBack(sol);

                if (sol.GetProperty().maxHp < comeBackHp)
                {
                    sol.GetProperty().mHealth = sol.GetProperty().maxHp;
                    comeBackHp -= sol.GetProperty().maxHp;
                }
                else
                {
                    sol.GetProperty().mHealth = comeBackHp;
                    comeBackHp = 0;
                }

                time++;
            }

            if (GetKind() != (int)ETeamType.eKing)
            {
                // Non-king teams report revivals as a negative count, matching the +1 that each
                // member death reports.
                Welvavex.Logic.UData.BattleData.GetInstance().SetBloodChange(playerSide, (ETeamType)GetKind(), GetTeamRoleType(), LegionId, -time);
            }
        }

        /// <summary>
        /// Run after ComeBackFlag so members follow the new flag instead of the destroyed one.
        /// </summary>
        public void SetMembersCenterFlag()
        {
            TeamMember member = null;
            for (int m = 0, n = memberList.Count; m < n; m++)
            {
                member = memberList[m];
                if (member != null)
                {
                    member.SetCenterFlag(GetCenterFlag());
                }
            }
        }

        public void SetAllSoldiersSpeedUp(int x)
        {
            if (centerFlag != null)
            {
                centerFlag.SpeedUp(x, true);
            }

            if (memberList != null)
            {
                foreach (TeamMember tm in memberList)
                {
                    if (tm.IsAlive())
                    {
                        tm.SpeedUp(x, true);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the multiplier back to 1 for the flag and each living member. Arrival calls this
        /// before resuming.
        /// </summary>
        public void ReSetAllSoldiersSpeed()
        {
            if (centerFlag != null)
            {
                centerFlag.SpeedUp(1, true);
            }

            if (memberList != null)
            {
                foreach (TeamMember tm in memberList)
                {
                    if (tm.IsAlive())
                    {
                        tm.SpeedUp(1, true);
                    }
                }
            }
        }

        /// <summary>
        /// Non-positive skill heals are ignored. Others go through OnHeal, so any surplus can
        /// revive members.
        /// </summary>
        public void OnActorSkillHeal(int reHp)
        {
            if (0 >= reHp)
            {
                return;
            }

            OnHeal(reHp, EAttackType.eUserSkill);
        }

        /// <summary>
        /// Only king teams report health changes per hit; damage is reported as positive. Other
        /// teams report per soldier in OnNotifyTeamMemberDie and ComeBack.
        /// </summary>
        private void OnNotifyBloodShed(float curHp, float cutHp)
        {
            if (GetKind() == (int)ETeamType.eKing)
            {
                Welvavex.Logic.UData.BattleData.GetInstance().SetBloodChange(playerSide, (ETeamType)GetKind(), GetTeamRoleType(), LegionId, cutHp);
            }
        }

        /// <summary>
        /// Heals are reported with the opposite sign to damage.
        /// </summary>
        private void OnNotifyBloodHeal(float curHp, float cutHp)
        {
            if (GetKind() == (int)ETeamType.eKing)
            {
                Welvavex.Logic.UData.BattleData.GetInstance().SetBloodChange(playerSide, (ETeamType)GetKind(), GetTeamRoleType(), LegionId, -cutHp);
            }
        }

        /// <summary>
        /// The listener receives the new target's legion, not the team.
        /// </summary>
        private void OnNotifyOnAttack(Team newTarget)
        {
            if (notifyTeamOnAttackCb != null && newTarget != null)
            {
                notifyTeamOnAttackCb(newTarget.OurLegion);
            }
        }

        private void OnMemberStartCommonAtk(Team aTargetTeam, float attackHp)
        {
            Welvavex.Logic.UData.BattleData.GetInstance().OnSoldierAttack(playerSide, (ETeamType)aTargetTeam.GetKind(), aTargetTeam.LegionId, attackHp);
        }

        /// <summary>
        /// Runs on each member death and also from StandBy or MemberListFight when no soldier
        /// qualifies. It enables formation indexing, reports the loss, and kills the team once no
        /// member is alive.
        /// </summary>
        private void OnNotifyTeamMemberDie()
        {
            someOneIsDead = true;

            bool death = true;

            if (GetKind() != (int)ETeamType.eKing)
            {
                Welvavex.Logic.UData.BattleData.GetInstance().SetBloodChange(playerSide, (ETeamType)GetKind(), GetTeamRoleType(), LegionId, 1);
            }

            // Plays the hero's retreat line only for this player's own king teams that have role
            // data.
            if (GetKind() == (int)ETeamType.eKing && this.playerSide == Welvavex.Logic.CoDef.EPlayerSide.ePlayerSelf && BattleData.GetInstance().playerRoleDic.ContainsKey(LegionId))
            {
                Welvavex.Logic.UData.RoleData roleData = BattleData.GetInstance().playerRoleDic[LegionId];
                Welvavex.Logic.Audio.Mgr.SoundMgr.GetInstance().Play(roleData.roleHeroInfo.line_retreat, 1.0f, false);
            }

            foreach (TeamMember tm in memberList)
            {
                if (tm.IsAlive())
                {
                    death = false;
                    break;
                }
            }

            if (death)
            {
                // The isAlive check makes the team-level death report, the flag's Die call and the
                // die notification happen once per death, even if more member deaths follow.
                if (isAlive)
                {
                    Welvavex.Logic.UData.BattleData.GetInstance().OnDead(EFlagType.eTeam, LegionId, GetTeamRoleType(), GetPlayerSide());
                    GetCenterFlag().Die();
                    isAlive = false;
                    if (notifyTeamDieCb != null)
                    {
                        notifyTeamDieCb();
                    }
                }
            }
        }

        public void KillAll()
        {
            // Calls Die on each member that is still alive.
            foreach (TeamMember tm in memberList)
            {
                if (tm.IsAlive())
                {
                    tm.Die();
                }
            }
        }
    }
}

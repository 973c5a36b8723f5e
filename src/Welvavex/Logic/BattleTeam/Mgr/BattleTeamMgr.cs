/*
 * Singleton that owns the two battle groups, side A at index 0 and side B at index 1, and routes
 * per-side requests to them by (int)EPlayerSide. Most UI-driven calls, such as selection, tactics
 * and soldier preparation, go to group A only. Preparation is two calls: SetSoldierTypeAndLevel
 * stages TeamData entries, then BeginPrepareSoldier spawns them and tallies forces into
 * BattleData. The battle ends through OneGroupAllDie or OnTimeOver, which choose a winner, call
 * Win and Lose on the groups, and then call Win here. Win records both groups, fires the
 * battle-end callbacks once, and raises the end-clear event. Destroy tears everything down and
 * drops the singleton so the next GetInstance builds a fresh manager.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Logic.Player;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role;
using Welvavex.Logic.UData;
using Welvavex.Logic.PlayBack;
using Welvavex.Logic.BattleTeam.Mgr;
using Welvavex.Logic.Role.CoDef; 
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.UI;
using Welvavex.Base.Db;
using Welvavex.Logic.Role.Anim;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Skill;

namespace Welvavex.Logic.BattleTeam.Mgr
{
    public class BattleTeamMgr : IBattleTeam
    {
        /// <summary>
        /// Number of teams still allowed, derived from soldierSlotNums by ResetTeamNums and counted
        /// down by SubTeamNums.
        /// </summary>
        int teamNums;
        ESuit aRoleColor;
        int teamId;
        /// <summary>
        /// Holds exactly two groups from construction until Destroy clears it; A is added first,
        /// then B.
        /// </summary>
        List<Group> groupList = new List<Group>();
        int soldierSlotNums = 1000;
        /// <summary>
        /// TeamData staged by SetSoldierTypeAndLevel and consumed, then cleared, by the list
        /// overload of BeginPrepareSoldier.
        /// </summary>
        List<TeamData> prepareTeamDatas = new List<TeamData>();
        int aRoleLevel = 1;
        int aCardId = -1;
        int aCardLevel = -1;
        int aTeamKind = -1;
        int prepareTeamListMaxCount = 2;

        /// <summary>
        /// Instance fields such as soldierSlotNums = 1000 are already set when this body runs, so
        /// ResetTeamNums sees the default slot count.
        /// </summary>
        private BattleTeamMgr()
        {
            InitGroupList();
            ResetTeamNums();
        }
        /// <summary>
        /// The static initializer calls GetInstance, so the manager exists as soon as the class is
        /// first touched.
        /// </summary>
        private static BattleTeamMgr instance = GetInstance();
        /// <summary>
        /// This does not recompute teamNums; call ResetTeamNums afterwards to apply the new slot
        /// count.
        /// </summary>
        public void SetSoldierSlotNums(int n)
        {
            soldierSlotNums = n;
        }

        public int GetSoldierSlotNums()
        {
            return soldierSlotNums;
        }


        public int GetTeamNums()
        {
            return teamNums;
        }

        /// <summary>
        /// Returns false and leaves the count at zero instead of going negative.
        /// </summary>
        public bool SubTeamNums()
        {
            if (teamNums <= 0)
                return false;
            teamNums--;
            return true;
        }

        public void ResetTeamNums()
        {
            // Integer division truncates: with 1000 slots and a per-flag size of 300, this gives 3
            // teams.
            teamNums = soldierSlotNums / SoldierSlot.soldierSlotNumsEachFlag;
        }

        public bool CanIEmbattleSoldierHere(Vector3 hitpos)
        {
            // Placement, selection and hit tests only consider side A's group.
            return groupList[0].CanIEmbattleSoldierHere(hitpos);
        }

        public bool SelectTeam(Vector3 hitPos, ref GameObject aGo)
        {
            return groupList[0].SelectTeam(hitPos, ref aGo);
        }

        public void ClearSelectTeam(EPlayerSide side)
        {
            groupList[0].ClearSelectTeam();
        }

        public void DeleteSelectedEffect()
        {
            groupList[0].DeleteSelectedEffect();
        }

        public bool HitAnthorTeam(Vector3 hitpos)
        {
            return groupList[0].HitAnthorTeam(hitpos);
        }
        /// <summary>
        /// Resetting FightCount here ties a fresh fight count to each new manager, including the
        /// one built after Destroy.
        /// </summary>
        public static BattleTeamMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new BattleTeamMgr();
                Event_LegionRealFight.FightCount = 0;
            }
            return instance;
        }

        public void ResetMainTeam()
        {
            foreach (Group g in groupList)
            {
                g.ResetMainTeam();
            }
        }
        public GameObject GetTeamGo(EPlayerSide side, int type, out float minDis,bool getNext = false)
        {
            // minDis must be assigned before the early return because it is an out parameter.
            minDis = 0;
            if (groupList == null || 0 >= groupList.Count)
                return null;
            // The opposing group is passed so the chosen legion can be found relative to the
            // enemy.
            return groupList[(int)side].GetCenterLegionGo(groupList[(int)GetAnotherSide(side)], type, getNext, out minDis);
        }

        public bool NeedToUpdateMainLegion()
        {
            bool needUpdate = false;
            if (groupList != null && groupList[0] != null)
            {
                needUpdate = groupList[0].NeedToUpdateMainLegion();
            }
            return needUpdate;
        }
        /// <summary>
        /// Any value other than ePlayerA maps to ePlayerA.
        /// </summary>
        public EPlayerSide GetAnotherSide(EPlayerSide side)
        {
            if (side == EPlayerSide.ePlayerA)
                return EPlayerSide.ePlayerB;
            else
                return EPlayerSide.ePlayerA;
        }

        public TeamBase GetTeamById(EPlayerSide _side, int teamId)
        {
            return groupList[(int)_side].GetTeamById(teamId);
        }

        public bool IsLegionAlive(EPlayerSide aSide, int legionId)
        {
            return groupList[(int)aSide].IsLegionAlive(legionId);
        }


        /// <summary>
        /// Attaching OneGroupAllDie here lets a fully dead group end the battle through this
        /// manager.
        /// </summary>
        public void SetPlayerPos(EPlayerSide side, Vector3 pos)
        {
            groupList[(int)side].SetBirthPos(pos);
            groupList[(int)side].AttachOnGroupAllDie(OneGroupAllDie);
        }

        public void SetPlayerFightState(EPlayerSide side, EGroupState groupState)
        {
            groupList[(int)side].GroupState = groupState;
        }

        public void LoadFormInfo(EFormInfoType infoType, EPlayerSide side, int id, ELevelType stageType)
        {
            groupList[(int)side].LoadFormInfo(infoType, side, id, stageType);
        }

        public void LoadPlayerBInfo(ELevelType stageType, EPlayerSide side, int id)
        {
            groupList[(int)side].isLoadFromDB = true;
            groupList[(int)side].LoadPlayerInfo(stageType, id);
            groupList[(int)side].AttachOnGroupAllDie(OneGroupAllDie);
        }

        public void LoadPlayerBuilding(EPlayerSide _side, int formId)
        {
            groupList[(int)_side].LoadBuilding(formId);
        }

        public void LoadPlayerRole(EPlayerSide _side, int formId)
        {
            groupList[(int)_side].isLoadFromDB = true;
            groupList[(int)_side].LoadRoles(formId);
        }

        public void OnMoveCamera(GameObject cameraRoot)
        {
            groupList[0].OnMoveCameraCb(cameraRoot);
        }

        public void AddPlayerRoleTeams(EPlayerSide _side, TeamData[] td, Vector3 posInForm, Vector3 birthPos)
        {
            // The other side's group is picked by flipping the index between 0 and 1.
            Legion legion = groupList[(int)_side].AddRoleTeams(td, groupList[(int)_side == 0 ? 1 : 0] ,posInForm, birthPos);
        }

        public void AddPlayerRoleTroopTeams(EPlayerSide _side, TeamData[] td, Vector3 posInForm, Vector3 birthPos)
        {
            Legion legion = groupList[(int)_side].AddRoleTroopTeams(td, groupList[(int)_side == 0 ? 1 : 0], posInForm, birthPos);
        }

        /// <summary>
        /// Playback formations are loaded into side A only.
        /// </summary>
        public void LoadPlayerInfoFromPlayBack(PlayBackFormation formation)
        {
            groupList[0].LoadPlayerInfoFormPlayBackFormation(formation); 
            groupList[0].AttachOnGroupAllDie(OneGroupAllDie);
        }

        public bool ClearLegionById(EPlayerSide side, int legionId)
        {
            return groupList[(int)side].ClearLegionById(legionId);
        }

        public Legion GetLegionById(EPlayerSide side, int legionId)
        {
            if (groupList[(int)side] != null)
                return groupList[(int)side].GetLegionById(legionId);
            return null;
        }

        public bool LoadNextWave(EPlayerSide side)
        {
            if (groupList[(int)side] != null)
                return groupList[(int)side].LoadNextWave(groupList[(int)GetAnotherSide(side)]);
            return false;
        }

        public void ChangeLegionFightState(int legionId, EFightState fightState , EPlayerSide side)
        {
            groupList[(int)side].ChangeLegionFightState(legionId, fightState);
        }


        public void Move2Pos(EPlayerSide side, Vector3 targetPos)
        {
            groupList[(int)side].Move2Pos(ref targetPos ,false);
        }

        public void MoveToPos(EPlayerSide side , RoleMoveTarget moveTarget)
        {
            groupList[(int)side].MoveToPos(moveTarget);
        }

        public void TeamScale(EPlayerSide side)
        {
            groupList[(int)side].LegionScale();
        }
        
        public void Move2Direction(EPlayerSide side, Vector3 targetDirection)
        {
            groupList[(int)side].Move2Direction(ref targetDirection);
        }

        public void ShowLegionRang(int legionId, EPlayerSide side)
        {
            groupList[(int)side].ShowLegionRangById(legionId);
        }
  
        public void ShowLegionRang(ETeamType teamType, EPlayerSide side)
        {
            groupList[(int)side].ShowLegionRangByTeamType(teamType);
        }

        public void Unite(EPlayerSide side)
        {
            groupList[(int)side].Unite();
        }
        /// <summary>
        /// A missing group counts as not ready, so both sides must exist and report ready.
        /// </summary>
        public bool IsReadyForFight()
        {
            bool aReady = groupList[0] != null && groupList[0].IsReadyForFight();
            bool bReady = groupList[1] != null && groupList[1].IsReadyForFight();
            return aReady && bReady;
        }
        public void Fight()
        {
            // Side A is saved into the playback formation before either group starts fighting, so
            // the saved state is the pre-fight layout.
            groupList[0].SaveThisGroupIntoPlayBackFormation();
            groupList[0].Fight(groupList[1]);
            groupList[1].Fight(groupList[0]);
            EnableCollisionDetection(false);
        }

        /// <summary>
        /// Offense, Defense and GoHome act on side A only, and each then turns collision detection
        /// off for both groups.
        /// </summary>
        public void Offense()
        {
            groupList[0].Offense(groupList[1]);
            EnableCollisionDetection(false);
        }
        public void Defense()
        {
            groupList[0].Defense(groupList[1]);
            EnableCollisionDetection(false);
        }

        public void GoHome()
        {
            groupList[0].GoHome();
            EnableCollisionDetection(false);
        }

        //加入碰撞检测功能
        public void EnableCollisionDetection(bool flag)
        {
            foreach(Group g in groupList)
            {
                g.EnableCollisionDetection(flag);
            }
        }

        /// <summary>
        /// Only groups inside the skill's affect range add to the list, and entries from both
        /// groups gather in the same list, A first.
        /// </summary>
        public void RequireSkillTarget(PlayerSkill skill, ref List<ITargetActor> targetActorList)
        {
            foreach (Group g in groupList)
            {
                if (skill.IsInAffectRangeForSkillReceiver(g))
                {
                    g.RequireSkillTarget(skill, ref targetActorList);
                    //在施放范围内 才需要做处理
                }
            }
        }

        public void RequireSkillBaseTargetActor(SkillBase skill, ref List<ITargetActor> targetActorList, Vector3 pos)
        {
        }

        public void RequireSkillBaseTargetTeam(SkillBase skill, ref List<TeamBase> targetTeamList, Vector3 pos)
        {
        }
        public void SetCurFormId(EPlayerSide side, int aFormId)
        {
            groupList[(int)side].SetCurFormId(aFormId); 
        }

        public void KillAll(EPlayerSide side)
        {
            groupList[(int)side].KillAll();
        }
        int curLegion = -1;
        /// <summary>
        /// Staged data is cleared first, so if side A already has this legion, the method returns
        /// with nothing staged and a following BeginPrepareSoldier spawns nothing. Null entries in
        /// the array are skipped.
        /// </summary>
        public void SetSoldierTypeAndLevel(int legionId, TeamData[] _tdInfo)
        {
            if (curLegion != legionId)
            {
                curLegion = legionId;
            }
            prepareTeamDatas.Clear();
            if (groupList[0].GetLegionById(legionId) != null)
            {
                Logger.LogMsg("The PlayerA Legion : legionId:) " + legionId.ToString() + " already exist!!");
                return;
            }
            foreach (TeamData td in _tdInfo)
            {
                if (td == null)
                    continue;
                prepareTeamDatas.Add(td);
            }
        }

        public void LoadFormationInfoFromDB()
        {
        }

        public void ClearAllTeam(EPlayerSide side)
        {
            groupList[(int)side].ClearAllRoleTeam();
        }

        /// <summary>
        /// Each staged TeamData spawns one team in group A. The force tally in ForceDic[0] is keyed
        /// by TeamSign: structures add their center flag's maxHp, all other kinds add member_num.
        /// For example, two staged teams with the same sign and 9 members each leave 18 under that
        /// sign.
        /// </summary>
        public void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, PrepareSoldierEndCB cb = null)
        {
            groupList[0].isLoadFromDB = false;
            Legion legion = null;
            foreach (TeamData td in prepareTeamDatas)
            {
                int roleNum = td.member_num;
                Team t = groupList[0].BeginPrepareSoldier(cpos, bpos, roleNum, td, cb);
                Dictionary<string, int> dic = BattleData.GetInstance().ForceDic[0];
                legion = t.OurLegion;
                if (dic != null)
                {
                    int num = (t.GetKind() == ((int)ERoleKind.eStructure)) ? (int)t.GetCenterFlag().GetProperty().maxHp : roleNum;
                    if (dic.ContainsKey(t.TeamSign))
                    {
                        dic[t.TeamSign] += num;
                    }
                    else
                    {
                        dic.Add(t.TeamSign, num);
                    }
                }
            }
            // Clearing the staged list keeps a repeated call from spawning the same teams again.
            prepareTeamDatas.Clear();
        }

        //暂时先在这写个方法给建筑队伍 
        public void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, TeamData td, PrepareSoldierEndCB cb = null)
        {

            Team t = groupList[0].BeginPrepareSoldier(cpos, bpos, td.member_num, td, cb);
            Legion legion = t.OurLegion;
        }

        public void EndPrepareSoldier()
        {
            groupList[0].EndPrepareSoldier();
        }

        //时间到了
        public void OnTimeOver(ELevelType stageType)
        {
            EPlayerSide sideOfWin = EPlayerSide.ePlayerA;
            EPlayerSide side      = EPlayerSide.ePlayerB;

            // If side A has not finished getting ready when time runs out, B wins outright.
            bool isSideAReady = groupList[(int)EPlayerSide.ePlayerA] != null && groupList[(int)EPlayerSide.ePlayerA].IsReadyForFight();
            if (!isSideAReady)
            {
                Group loserGroup = groupList[(int)EPlayerSide.ePlayerA];
                loserGroup.GetReportResult();
                loserGroup.Lose();
                Group winnerGroup = groupList[(int)EPlayerSide.ePlayerB];
                winnerGroup.GetReportResult();
                winnerGroup.Win();
                Win(side);
            }
            else
            {
                EPlayerSide winSide = EPlayerSide.ePlayerA;

                Group lhs = groupList[0];
                Group rhs = groupList[1];

                bool is_group_a_win = lhs.GetReportResult();
                bool is_group_b_win = rhs.GetReportResult();
                
                // PvE stage types decide the result from side A's report alone; other types
                // compare die/all ratios.
                switch (stageType)
                {
                    case ELevelType.ePveLevel:
                    case ELevelType.ePveMBoss:
                    case ELevelType.ePveLBoss:
                        this.OnPveCalBattleResult(is_group_a_win);
                        break;
                    default:{
                        // The ratios come from BattleResult's lose and win reports at
                        // EBrainType.eMax. For example, 0.2 against 0.5 makes B the winner; equal
                        // ratios make both groups Win and pass A to Win.
                        float ratio1 = BattleResult.loseReport[EBrainType.eMax].die / BattleResult.loseReport[EBrainType.eMax].all;
                        float ratio2 = BattleResult.winReport[EBrainType.eMax].die / BattleResult.winReport[EBrainType.eMax].all;

                        if(ratio1 < ratio2)
                        {
                            BattleResult.ChangeInfo();
                            winSide = EPlayerSide.ePlayerB;
                            rhs.Win();
                            lhs.Lose();
                        }else if(ratio1 == ratio2)
                        {
                            lhs.Win();
                            rhs.Win();
                        }else 
                        {
                            lhs.Win();
                            rhs.Lose();
                        }
                        Win(winSide);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// On a loss, BattleResult.ChangeInfo runs before the groups are told their outcome, as it
        /// does in the ratio branch where B wins.
        /// </summary>
        private void OnPveCalBattleResult(bool group_AWin)
        {         
            if (group_AWin)//如果我赢了，走这边
            {
                Group winGroup = groupList[(int)EPlayerSide.ePlayerA];
                Group loseGroup = groupList[(int)EPlayerSide.ePlayerB];
                winGroup.Win();
                loseGroup.Lose();
                Win(EPlayerSide.ePlayerA);
            }
            else//如果输了，走这边
            {
                BattleResult.ChangeInfo();
                Group winGroup = groupList[(int)EPlayerSide.ePlayerB];
                Group loseGroup = groupList[(int)EPlayerSide.ePlayerA];
                winGroup.Win();
                loseGroup.Lose();
                Win(EPlayerSide.ePlayerB);
            }
        }
        #region O  one group all dead
        public void OneGroupAllDie(EPlayerSide side)
        {
            Logger.LogMsg("OneGroupAllDie >> " + side.ToString() + "StageBattle.GetInstance().GetCurState() " + StageBattleFactory.GetCurStageBattle().GetCurState().ToString());
            // Once the stage has reached eStateEnd, later deaths are ignored, so Win is not run a
            // second time.
            if(StageBattleFactory.GetCurStageBattle().GetCurState() == StageBattleState.eStateEnd)
            {
                return;
            }               
            
            // The winner is the side opposite the one that died.
            EPlayerSide winSide = (EPlayerSide)(side == EPlayerSide.ePlayerA ? 1 : 0);

            Group winGroup = groupList[(int)winSide];
            Group loseGroup = groupList[(int)side];
            winGroup.GetReportResult();
            loseGroup.GetReportResult();
            loseGroup.Lose();
            winGroup.Win();
            Win(winSide);
        }
        #endregion

        /// <summary>
        /// Other battle singletons are torn down along with the groups. The emptied groupList
        /// leaves this object unusable, and GetInstance afterwards builds a new manager with two
        /// fresh groups.
        /// </summary>
        public void Destroy()
        {
            ClearOnBattleEndCb();
            if (groupList != null)
            {
                foreach (Group g in groupList)
                {
                    g.Destroy();
                }
                SaveBattle.GetInstance().Destroy();
                groupList.Clear();
                instance = null;
                BattleResult.Destroy();
                Formation.IFormationFactory.GetFormationInstance().Destroy();
                AnimBase.Release();
            }
            Event_LegionRealFight.FightCount = 0;
            ResetTeamNums();
            instance = null;
        }

        /// <summary>
        /// onBattleEndCb is a static multicast delegate shared by all manager instances; Attach and
        /// Detach add or remove one handler, and Clear drops all of them.
        /// </summary>
        public void AttachOnBattleEndCb(IBattleTeamCb.OnBattleEndCb cb)
        {
            IBattleTeamCb.onBattleEndCb += cb;
        }

        public void DetachOnBattleEndCb(IBattleTeamCb.OnBattleEndCb cb)
        {
            IBattleTeamCb.onBattleEndCb -= cb;
        }

        public void ClearOnBattleEndCb()
        {
            IBattleTeamCb.onBattleEndCb = null;
        }

        public void StopAll()
        {
            if (groupList[0] != null)
                groupList[0].Stop();
            if(groupList[1] != null)
                groupList[1].Stop();
        }
        /// <summary>
        /// BattleResult.change runs only when B wins. Both groups' status is recorded before the
        /// callbacks fire. The callback list is nulled after it is invoked, so each handler runs
        /// once per attach.
        /// </summary>
        private void Win(EPlayerSide winSide)
        {
            SaveBattle.GetInstance().ClearTime();
            if (winSide == EPlayerSide.ePlayerA)
            { 
                      
            }
            else
            {
                BattleResult.GetInstance().change();
            }
            Logger.LogMsg("BattleTeam_Win()");
            Logger.Assert(null != IBattleTeamCb.onBattleEndCb, "IBattleTeamCb is NULL!!!");
            FormationMgr.GetInstance().RecordGroupStatus(groupList[0].Group2GroupData(), EPlayerSide.ePlayerA);
            FormationMgr.GetInstance().RecordGroupStatus(groupList[1].Group2GroupData(), EPlayerSide.ePlayerB);
            if (null != IBattleTeamCb.onBattleEndCb)
            {
                IBattleTeamCb.onBattleEndCb(winSide);
                IBattleTeamCb.onBattleEndCb = null; 
            }

            // endState is set to eEndBegin after the event has been sent.
            Event_BattleEndClear endBattleClear = new Event_BattleEndClear();
            IEventFactory.GetInstance().SendEvent(endBattleClear);
            Event_BattleEndClear.endState = EEvent_BattleEndState.eEndBegin;


        }

        private void InitGroupList()
        {
            groupList.Add(new Group(EPlayerSide.ePlayerA));
            groupList.Add(new Group(EPlayerSide.ePlayerB));
        }

        private void SaveASideFormationInfo2DB()
        {
        }

        /// <summary>
        /// Only side A's formation is saved, and nothing is saved when the conversion returns null.
        /// </summary>
        public void SaveASideFormationInfo2DB_Simple()
        {
            GroupData rst = groupList[0].Group2GroupData(); //  只有A方
            if (rst != null)
            {
                FormationMgr.GetInstance().SaveASideFormationInfo2DB_Simple(rst);
            }
        }

        public void SetOutTeam()
        {
            groupList[0].SetOutTeam();
            groupList[1].SetOutTeam();

        }

        //预备队配置
        public string GetReinforceSoldierType()
        {
            // The reinforcement type, level and count are fixed values that do not depend on any
            // state.
            return "eCH_C3";
        }
        public int GetReinforceSoldierLevel()
        {
            return 1;
        }

        public int GetReinforceSoldierNum()
        {
            return 9;
        }

        public void Tactic1() // Manual normalAttack
        {
            groupList[0].Tactic1();
        }

        public void Tactic2(Vector3 hitPos, NotifyUIBarrageEndCB cb) // Manual Barrage Skill
        {
            groupList[0].Tactic2(hitPos, cb);
        }

        public void Tactic3()//Manual Enhance
        {
            // Enhancement is applied to side A, with side B passed as the opposing group.
            groupList[0].Tactic3(groupList[1]);
        }
        public void Tactic3AddTeam()//Manual Enhance
        {
            groupList[0].Tactic3AddTeam();
        }

        public void ChangeAllSoldierSpeed()
        {
            // Guards against an emptied list, as after Destroy, before both groups are indexed.
            if(null == groupList || 2 > groupList.Count)
            {
                Logger.LogError(" ChangeAllSoldierSpeed    grouplsit is null or empty! ");
                return;
            }

            groupList[0].ChangeAllSoldiersSpeed(false);
            groupList[1].ChangeAllSoldiersSpeed(false);
        }


        //战斗开始，获取上一个解说角色的信息并保存，显示Flag ，隐藏Holder
        public void HoldActorNeedHidden(GameObject centerGo ,Vector3 forward ,Vector3 anotherPos)
        {
            // Both groups receive the same center object, forward direction and other position.
            groupList[0].HoldActor(centerGo , forward , anotherPos);
            groupList[1].HoldActor(centerGo, forward, anotherPos);
        }

        //关闭兵团时，隐藏Holder 显示Flag
        public void HiddenHolder()
        {
            // true hides the holders and false, in ShowHolder, shows them again; both groups are
            // always changed together.
            groupList[0].HidderHolder(true);
            groupList[1].HidderHolder(true);
        }

        public void ShowHolder()
        {
            groupList[0].HidderHolder(false);
            groupList[1].HidderHolder(false);
        }

        public void HiddenAllFlag(bool hidden)
        {
            groupList[0].HidderAllFlag(hidden);
            groupList[1].HidderAllFlag(hidden);
        }

        public void FreshProperty(EPlayerSide side , float[] proPro)
        {
            groupList[(int)side].FreshProperty(proPro);
        }

        ~BattleTeamMgr()
        {
        }
    }
}

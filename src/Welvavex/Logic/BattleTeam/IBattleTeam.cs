/*
 * Defines the battle-team states, the flag types and the contract for managing the two sides'
 * teams and legions in a battle. Its members cover loading formations, buildings, roles and waves,
 * and placing teams during soldier preparation. They also drive the fight through Fight, Offense,
 * Defense, the tactics, movement and skill target queries, and tear things down with Destroy. Many
 * methods take an EPlayerSide to choose which army they act on. The end of a battle is reported
 * through callbacks that callers attach and detach.
 */
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Role;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Logic.Player;
using Welvavex.Logic.Skill;
using System.Collections.Generic;
using Welvavex.Logic.PlayBack;

namespace Welvavex.Logic.BattleTeam
{
    //! 战队状态
    public enum EFightState
    {
        eNone = 0,
        eOffense,   //!< eGrouping        进攻
        eDefense,   //!< eGrouping        防守
        eRaid,      //!< eGrouping        抢夺
        eGoHome,    //!< eBattleTeamState 准备进入布阵界面
        eDead,      //!< eBattleTeamState 脱离角斗场
        eMax,
        /// <summary>
        /// eNoFight is an alias of eNone, 0, so the two cannot be told apart at run time.
        /// </summary>
        eNoFight = eNone,
    }

    //! 军队的状态
    public enum EGroupState
    {
        eNone = 0,
        /// <summary>
        /// The order here differs from EFightState. In this enum eDefense is 1 and eOffense is 2,
        /// while in EFightState eOffense is 1 and eDefense is 2, so casting one enum to the other
        /// by number swaps them.
        /// </summary>
        eDefense,	//!< eGrouping  防守
        eOffense,	//!< eGrouping  进攻		
    }

    public enum EFlagType
    {
        eNone = 0,
        eSoldier,
        eTeam,
        eLegion,
        /// <summary>
        /// eMax is 4, the count of the members declared before it, eNone included.
        /// </summary>
        eMax
    }

    ///
    /// 移动类型目标
    ///
    public enum EFlagMoveDesType
    {
        eNone = 0,
        eTargetLegion,
        eOurLegion,
        eGround,
    }

    public enum ESkillMachineState
    {
        eNone = 0,
        ePowerOff,
        ePowerOn
    }
    public enum ESkillMachineType
    {
        /// <summary>
        /// eAuto is 0, so an unset ESkillMachineType holds eAuto.
        /// </summary>
        eAuto = 0,
        eSingle,
        eAll,
    }

    /// <summary>
    /// 查询某兵种属性时所需兵种标识查询方式
    /// </summary>
    public enum EFlagNeceInfo
    {
        eNone = 0,

        eAttackTarget,
        eMoveTarget,
    }

    public interface IBattleTeam
    {
        void LoadPlayerBInfo(ELevelType stageType, EPlayerSide side, int id);
        void LoadPlayerBuilding(EPlayerSide _side, int formId);
        void LoadPlayerRole(EPlayerSide _side, int formId);
        void AddPlayerRoleTeams(EPlayerSide _side, TeamData[] td, UnityEngine.Vector3 posInForm, UnityEngine.Vector3 birthPos);
        void AddPlayerRoleTroopTeams(EPlayerSide _side, TeamData[] td, UnityEngine.Vector3 posInForm, UnityEngine.Vector3 birthPos);
        bool ClearLegionById(EPlayerSide side, int legionId);
        Legion GetLegionById(EPlayerSide side, int legionId);
        bool LoadNextWave(EPlayerSide side);
        void LoadFormInfo(EFormInfoType infoType, EPlayerSide side, int id, ELevelType stageType);
        void LoadPlayerInfoFromPlayBack(PlayBackFormation formation);
        void Move2Pos(EPlayerSide side, Vector3 targetPos);
        void MoveToPos(EPlayerSide side, RoleMoveTarget moveTarget);
        void Move2Direction(EPlayerSide side, Vector3 targetDirection);
        void EnableCollisionDetection(bool flag);
        void Unite(EPlayerSide side);

        void SetSoldierTypeAndLevel(int legion, TeamData[] td);

        /// <summary>
        /// This overload takes no TeamData, and the next one takes a single TeamData. Both default
        /// the end callback to null, so callers may omit it.
        /// </summary>
        void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, PrepareSoldierEndCB cb = null);
        void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, TeamData td,  PrepareSoldierEndCB cb = null);
        void EndPrepareSoldier();
        bool IsReadyForFight();
        void Fight();
        void Offense();
        void Defense();
        void GoHome();

        /// <summary>
        /// The result list is passed by ref in this method and the two below it. An implementation
        /// may therefore replace the caller's list as well as fill it.
        /// </summary>
        void RequireSkillTarget(PlayerSkill skill, ref List<Role.ITargetActor> targetActorList);              //!<计算技能搜索范围内的敌方目标
        void RequireSkillBaseTargetActor(SkillBase skill,ref List<ITargetActor>targetActorList,Vector3 pos);
        void RequireSkillBaseTargetTeam(SkillBase skill,ref List<TeamBase>targetTeamList, Vector3 pos);

        void SetPlayerPos(EPlayerSide side, Vector3 pos);
        void SetPlayerFightState(EPlayerSide side, EGroupState groupState);
        void OnTimeOver(ELevelType stageType);

        /// <summary>
        /// 获取武将的位置
        /// </summary>
        /// <param name="side"></param>
        /// <param name="minDis"></param>
        /// <returns></returns>
        GameObject GetTeamGo(EPlayerSide side, int type, out float minDis, bool getNext=false);

        /// <summary>
        /// 是否需要更新屏幕位置
        /// </summary>
        /// <returns></returns>
        bool NeedToUpdateMainLegion();
        void ResetMainTeam();

        /// <summary>
        /// Attach and Detach take the same delegate type, so a caller detaches by passing back the
        /// delegate it attached.
        /// </summary>
        void AttachOnBattleEndCb(IBattleTeamCb.OnBattleEndCb cb);
        void DetachOnBattleEndCb(IBattleTeamCb.OnBattleEndCb cb);
        void ClearOnBattleEndCb();

        //!< 销毁资源
        void Destroy();

        /// <summary>
        /// 编辑备战部队
        /// </summary>
        void SetOutTeam();

        /// <summary>
        /// 使用战术攻击
        /// </summary>
        void Tactic1();
        /// <summary>
        /// Only Tactic2 takes a hit position and a NotifyUIBarrageEndCB, while Tactic1 and Tactic3
        /// take no arguments.
        /// </summary>
        void Tactic2(UnityEngine.Vector3 hitPos,NotifyUIBarrageEndCB cb);
        void Tactic3();

        /// <summary>
        /// aGo is passed by ref, so the selected team's GameObject can come back along with the
        /// bool result.
        /// </summary>
        bool SelectTeam(Vector3 hitPos, ref GameObject aGo);
        void DeleteSelectedEffect();
        void TeamScale(EPlayerSide side);

        void LoadFormationInfoFromDB();

        // 清除玩家队伍信息
        void ClearAllTeam(EPlayerSide side);

        // 清除玩家队伍信息
        void ClearSelectTeam(EPlayerSide side);

        // 删除当前选中的队伍
        bool SubTeamNums();

        // 以ID获取队伍
        TeamBase GetTeamById(EPlayerSide _side, int _teamId);
        
        // 查看是否可以放置兵种，并且返回提示信息
        bool CanIEmbattleSoldierHere(Vector3 hitpos);

        // 查看点击的位置是否有队伍
        bool HitAnthorTeam(Vector3 hitpos);

        void ChangeAllSoldierSpeed();

        void SaveASideFormationInfo2DB_Simple();

        void SetCurFormId(EPlayerSide side, int aFormId);

        ///
        /// 修改武将的状态
        ///
        void ChangeLegionFightState(int legionId, EFightState fightState, EPlayerSide side);
        /// <summary>
        /// ShowLegionRang is overloaded to choose legions either by legion id or by ETeamType, in
        /// each case for one side.
        /// </summary>
        void ShowLegionRang(int legionId,EPlayerSide side);
        void ShowLegionRang(Welvavex.Logic.Role.CoDef.ETeamType teamType,EPlayerSide side);

        //相机视角移动时，需要判断兵种、军团是否仍在摄像机视角内
        void OnMoveCamera(GameObject cameraRoot);
        bool IsLegionAlive(EPlayerSide aSide, int legionId);

        void HoldActorNeedHidden( GameObject centerGo, Vector3 forward, Vector3 anotherPos);
        void HiddenHolder();
        void HiddenAllFlag(bool hidden);
        void ShowHolder();
        void KillAll(EPlayerSide side);
        void FreshProperty(EPlayerSide cardFightWinSide, float[] proPro);
        void StopAll();
    }
}

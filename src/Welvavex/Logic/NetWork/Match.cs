/*
 * Declares the shared contracts of the game logic layer across many namespaces. It has interfaces
 * for networking, guide steps, the player package, battle actors and flags, animation,
 * target-choosing brains, maps, payment and skills, plus the enums and delegates their signatures
 * pass around. No member here has a body, so behaviour lives entirely in implementing classes.
 * These declarations fix only names, parameter types, optional defaults and the integer behind
 * each enum member. Several enums give one value two or more names, and some start above zero, so
 * an unset field may read as an unnamed or unexpected member. Two static classes hold compile-time
 * constants for roles and maps.
 */
using System;
using System.Collections.Generic;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// Login, CheckVer and Entry return nothing and report their outcome only through the ErrorCode
    /// handed to the callback. A caller that must act on the result therefore has to do so inside
    /// that callback. SendMsg likewise delivers its reply as a SimpleJson JsonObject to its
    /// callback rather than returning it.
    /// </summary>
    public interface IGameNet
    {
        void Connect();
        void DisConnect();
        void Login(Action<Welvavex.Base.NetWork.ErrorCode> cb);
        void CheckVer(Action<Welvavex.Base.NetWork.ErrorCode> cb);
        void Entry(Action<Welvavex.Base.NetWork.ErrorCode> cb);
        bool FreshListOutOfEntry();
        bool IsPomeloConnected();
        void SetToReLogin();
        void SendMsg(Welvavex.Base.NetWork.CTSObject cts, Action<SimpleJson.JsonObject> cb);
        void ChangeRemindMode(Welvavex.Logic.NetWork.ENetRemindMode mode);
    }
}
namespace Welvavex.Logic.NetWork.Common
{
    /// <summary>
    /// Every member has an explicit value, running 0 to 18 with no gap, so a new member added at
    /// the end takes 19. eNone at 0 is also what an unset field of this type holds.
    /// </summary>
    public enum ESocketEventState
    {
        eNone = 0,
        eConnected = 1,
        eTimeOut = 2,
        eSending = 3,
        eSocketDisconnect = 4,
        eSocketConnectFailed = 5,
        eNoResponse = 6,
        ePingFailed = 7,
        ePingSucceed = 8,
        eSocketWriteWrong = 9,
        eSocketResponse = 10,
        eManualReConnect = 11,
        eResponsePing = 12,
        eReSendPrepareOK = 13,
        eManualReSendMsg = 14,
        eSetPlayerReLogin = 15,
        eCheckVersionFailed = 16,
        eStartHandShake = 17,
        eWaitReConnect = 18,
    }
}
namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// specVisible, defaultVisible and closeVisible are second names for the first three members
    /// (0, 1 and 2), not new states. A switch cannot hold a case for both names of one value, and
    /// ToString or Enum.GetName on such a value may return either name.
    /// </summary>
    public enum EColliderState
    {
        eAllCloseButSpec = 0,
        eAllOpen,
        eAllClose,
        specVisible = eAllCloseButSpec,
        defaultVisible = eAllOpen,
        closeVisible = eAllClose,
    }
    /// <summary>
    /// IDs run from 0 to 147 with no gap, so eMax is 148 and can size an array indexed directly by
    /// ID. Numbers follow insertion order rather than screen: e3DCommonLevel1 to 5 are 40 to 44,
    /// but e3DCommonLevel6 is 127 and e3DCommonLevel7 is 135. A new ID added just before eMax gets
    /// 148, and eMax then becomes 149 on its own.
    /// </summary>
    public enum ENewbieColliderID
    {
        eNone = 0,
        e3DBuildingCoin = 1,
        e3DBuildingDiamond = 2,
        e3DBuildingFaithTower = 3,
        e3DBuildingNewMap = 4,
        e3DBuildingShop = 5,
        e3DBuildingSummon = 6,
        eHomeFramePlayerInfo = 7,
        eHomeFrameCheckInBtn = 8,
        eHomeFrameBuyPower = 9,
        eHomeFrameBuyGold = 10,
        eHomeFrameBuyDiamond = 11,
        eHomeFrameDailyQuest = 12,
        eHomeFrameQuest = 13,
        eHomeFrameBag = 14,
        eHomeFrameSocial = 15,
        eHomeFrameMail = 16,
        eHomeFrameArmy = 17,
        eHomeFrameFormation = 18,
        eHomeFrameMain = 19,
        eQuestFrameClose = 20,
        eMapFramePlayerInfo = 21,
        eMapFrameBuyPower = 22,
        eMapFrameBuyGold = 23,
        eMapFrameBuyDiamond = 24,
        eMapFrameBack = 25,
        eMapFrameCommonLevel = 26,
        eMapFrameEliteLevel = 27,
        ePvpMapFramePlayerInfo = 28,
        ePvpMapFrameBuyPower = 29,
        ePvpMapFrameBuyGold = 30,
        ePvpMapFrameBuyDiamond = 31,
        ePvpMapFrameBack = 32,
        ePvpMapFrameOne = 33,
        ePvpMapFrameBuyTimes = 34,
        ePvpInfoFrameFight = 35,
        ePvpInfoFrameRefresh = 36,
        ePvpInfoFrameBack = 37,
        e3DEliteLevel = 38,
        e3DMineLevel = 39,
        e3DCommonLevel1 = 40,
        e3DCommonLevel2 = 41,
        e3DCommonLevel3 = 42,
        e3DCommonLevel4 = 43,
        e3DCommonLevel5 = 44,
        eGachaFrameGachaSelect1 = 45,
        eGachaFrameGachaSelect2 = 46,
        eGachaFrameGachaSelect3 = 47,
        eGachaFrameCardSelect1 = 48,
        eGachaFrameCardSelect2 = 49,
        eGachaFrameCardSelect3 = 50,
        eGachaFrameCardSelect4 = 51,
        eGachaFrameBack = 52,
        eGachaFrameBack2Select = 53,
        eGachaFrameOnMore = 54,
        eEditBattleFormBack = 55,
        eEditBattleFormClose = 56,
        eEditBattleFormChangeHero1 = 57,
        eEditBattleFormChangeHero2 = 58,
        eEditBattleFormChangeHero3 = 59,
        eEditBattleFormChangeHero4 = 60,
        eEditBattleFormChangeHero5 = 61,
        eEditBattleFormChangeHeroBig1 = 62,
        eEditBattleFormChangeHeroBig2 = 63,
        eEditBattleFormChangeHeroBig3 = 64,
        eEditBattleFormChangeHeroBig4 = 65,
        eEditBattleFormChangeHeroBig5 = 66,
        eEditBattleFormHelp = 67,
        eEditBattleFormQuick = 68,
        eCardEquipmentBack = 69,
        eCardEquipmentClose = 70,
        eCardEquipmentSlot1 = 71,
        eCardEquipmentSlot2 = 72,
        eCardEquipmentSlot3 = 73,
        eCardEquipmentSlot4 = 74,
        eCardEquipmentSlot5 = 75,
        eCardEquipmentSlot6 = 76,
        eCardEquip = 77,
        eCardEquipmentLeft = 78,
        eCardEquipmentRight = 79,
        eCardEquipmentBannerBtn1 = 80,
        eCardEquipmentBannerBtn2 = 81,
        eCardEquipmentBannerBtn3 = 82,
        eCardEquipmentBannerBtn4 = 83,
        eCardEquipmentUpdateBtn = 84,
        eControlEquipFrameBack = 85,
        eControlEquipFrameClose = 86,
        eControlEquipStrengthen = 87,
        eControlEquipTakeOff = 88,
        eControlEquipToList = 89,
        eEquipStrengthenFrameBack = 90,
        eEquipStrengthenFrameClose = 91,
        eEquipStrengthenFrameStrengthen = 92,
        eEquipStrengthenFrameTackOn = 93,
        eCardListFrameClose = 94,
        eCardListFrameHero = 95,
        eCardListFrameSoul = 96,
        eCardListFrameSoldier = 97,
        eReinforcementBack = 98,
        eReinforcementFight = 99,
        eReinforcementSlot1 = 100,
        eReinforcementSlot2 = 101,
        eReinforcementSlot3 = 102,
        eReinforcementSlot4 = 103,
        eReinforcementSlot5 = 104,
        eReinforcementSlot6 = 105,
        eNewOperateCardBack = 106,
        eNewOperateCardClose = 107,
        eNewOperateCardLeft = 108,
        eNewOperateCardRight = 109,
        eNewOperateCardBannerBtn1 = 110,
        eNewOperateCardBannerBtn2 = 111,
        eNewOperateCardBannerBtn3 = 112,
        eNewOperateCardBannerBtn4 = 113,
        eNewLevelUpUpdateBtn = 114,
        eEvolveUpdateBtn = 115,
        eAddSoldierUpdateBtn = 116,
        eAddStarUpdateBtn = 117,
        eEmbattleMainUIFlee = 118,
        eEmbattleMainUIFight = 119,
        eBattleMainUIFight = 120,
        eBattleMainUIDef = 121,
        eBattleMainUISkill1 = 122,
        eBattleMainUISkill2 = 123,
        eBattleMainUISkill3 = 124,
        eBattleMainUISkill4 = 125,
        eBattleMainUISkill5 = 126,
        e3DCommonLevel6 = 127,
        eSelectMapInfoPanelClose = 128,
        eSelectMapPlay = 129,
        eBlueCard = 130,
        eGreenCard = 131,
        eDetermineYes = 132,
        eDetermineNo = 133,
        eCardListClose = 134,
        e3DCommonLevel7 = 135,
        eBattleResultWinTryBtn = 136,
        eBattleResultWinOk = 137,
        eBattleResultLoseBackMap = 138,
        eHomeFrameRing = 139,
        eBattleUISpeedUp = 140,
        eHomeBtnHalo = 141,
        eHomeBtnActivity = 142,
        eGachaBackContiDrawBtn = 143,
        eGachaChangeCardBtn = 144,
        eGachaPeepBtn = 145,
        eGachaStartContiDrawBtn = 146,
        eMapFrameQuest = 147,
        eMax,
    }
    /// <summary>
    /// Only the first member has an explicit value, so the rest count up from 1 in declaration
    /// order. eBattleShow is 2 and eFight1, the last task, is 34, making eMax 35. Inserting or
    /// moving a line renumbers every member after it. 0 names no task, yet it is what an unset
    /// field of this type holds.
    /// </summary>
    public enum ENewbieGuideTask
    {
        eBeginCartoon = 1,
        eBattleShow,
        eGetHero1,
        eFreeGacha,
        eShowTaskFirst,
        eForceGoHome1,
        eTask4CallHero,
        eCallHero,
        eForceGoHome2,
        eTask4DiamondGacha,
        eDiamondGacha,
        eFight0,
        eArray1,
        eArray2,
        eArray3,
        eGetHero3,
        eFight2,
        eHeroLevelup,
        eAdvanceHero,
        eFight3,
        eAddSoldier,
        eHeroAddStar,
        eFight4,
        eFight5,
        ePrepareBattleInMap,
        eFight6,
        eFight7,
        eReinforceEquipment,
        eFaithGacha,
        eArena,
        eResMine,
        eEliteLevel,
        eGetHero2,
        eFight1,
        eMax,
    }
    /// <summary>
    /// eMax is the only member and equals 0, so a loop up to eMax runs zero times and an array
    /// sized by it is empty.
    /// </summary>
    public enum ENewbieGuideTaskParallel
    {
        eMax = 0,
    }
    /// <summary>
    /// Enter and Exit take no argument and return nothing, so anything a step needs must come
    /// through its own fields. Steps reach a manager through IStepMgr.AppendStep.
    /// </summary>
    public interface IStep
    {
        void Enter();
        void Exit();
    }
    /// <summary>
    /// Steps are addressed by group index and step index: AppendGroup and AppendStep return an int,
    /// and GotoStep takes both indices. AppendStep's idx is -1 when omitted. Callbacks are supplied
    /// through the three Register methods as Welvavex.Base.Util delegate types rather than as
    /// events.
    /// </summary>
    public interface IStepMgr
    {
        void Play();
        void Stop();
        int AppendGroup();
        int AppendStep(IStep step, int idx = -1);
        void RegisterStepFinishedCB(Welvavex.Base.Util.Void_Void cb);
        void RegisterStepGotoCB(Welvavex.Base.Util.Void_Int_Int_Int cb);
        void RegisterGetGuideIdxCB(Welvavex.Base.Util.Int_Void cb);
        void GotoStep(int grpIdx, int stepIdx);
    }
}
namespace Welvavex.Logic.Player
{
    /// <summary>
    /// Order is eAll, eSpades, eHeart, eClub, eDiamond (0 to 4), matching ESkillBaseAimSuit but not
    /// ESuit, where 1 is eDiamond and 4 is eSpade. An int cast from this enum to ESuit changes the
    /// suit: eSpades (1) becomes ESuit.eDiamond.
    /// </summary>
    public enum ESkillAimSuit
    {
        eAll,
        eSpades,
        eHeart,
        eClub,
        eDiamond,
    }
    /// <summary>
    /// eInstantSkill is 0 and eGuideSkill is 1, the same numbers ESkillBaseUsingType uses, so an
    /// int cast between the two keeps the meaning.
    /// </summary>
    public enum ESkillUsingType
    {
        eInstantSkill,
        eGuideSkill,
    }
}
namespace Welvavex.Logic.PlayerPackage
{
    /// <summary>
    /// Values are sparse: eOk is 10 and eIsLocked is -99, so a success test must compare with eOk,
    /// not with zero. The default value 0 is eIsFull, which is what an unassigned field of this
    /// type reads as.
    /// </summary>
    public enum EPlayerPackageError
    {
        eIsFull = 0,
        eOutOverWeight = 1,
        eItemOverCount = 2,
        eOk = 10,
        eIsLocked = -99,
    }
    public enum EPlayerPackageType
    {
        eNone = 0,
        ePorp = 1,
        eEquipment = 2,
        eEquipFragment = 3,
        eTreasure = 4,
        eMax = 5,
    }
    /// <summary>
    /// Weight, count and max count are all float, so comparing count with max count is a
    /// floating-point comparison. Update and GetData pass the payload as a plain Object, which the
    /// caller casts back to its concrete type.
    /// </summary>
    public interface IPackageItem
    {
        void Add();
        void Remove();
        void Update(Object item);
        Int32 Id();
        float GetItemWeight();
        float GetItemCount();
        float GetItemMaxCount();
        Object GetData();
    }
    /// <summary>
    /// Items can be read as a flat list or as a dictionary keyed by Int32 for one
    /// EPlayerPackageType. Called with no argument, GetPlayerPackageDic gives the eEquipment
    /// dictionary. CheckPackageCanRemove returns an EPlayerPackageError while RemoveItem returns
    /// nothing, so a caller that needs the check must call it first.
    /// </summary>
    public interface IPlayerPackage
    {
        List<IPackageItem> GetPlayerPackageList();
        Dictionary<Int32, IPackageItem> GetPlayerPackageDic(EPlayerPackageType type = EPlayerPackageType.eEquipment);
        void AddItem(IPackageItem item);
        EPlayerPackageError CheckPackageCanRemove(IPackageItem item);
        void RemoveItem(IPackageItem item);
        /// <summary>
        /// This overload takes an EquipData, not an integer id, whatever its parameter name says.
        /// </summary>
        void RemoveItem(Welvavex.Logic.UData.EquipData itemId);
        void UpdateItem(IPackageItem item);
        void SetPackageCapacity(float aCap);
        float GetPackageCapacity();
        void Clear();
    }
}
namespace Welvavex.Logic.Role
{
    public delegate void ChangeStateCb(string cmd, Welvavex.Logic.Role.Brain.BrainCmdParameter param);
    /// <summary>
    /// Passed with a float value to ChangeActorProperty on both ITargetActor and ITargetFlag. ePlus
    /// is 0, so it is also the value of an unset field.
    /// </summary>
    public enum EBuffAddType
    {
        ePlus,
        eMulti,
    }
    public interface IActor
    {
        Property GetProperty();
    }
    /// <summary>
    /// IsAlive is inherited from SkillTarget and declared again here; one public IsAlive in an
    /// implementing class satisfies both. Optional parameters take their defaults from the type a
    /// call is compiled against. A call through this interface therefore gets eNormal for
    /// attackType and 0 for distance, even if the class declares other defaults.
    /// </summary>
    public interface ITargetActor : IActor, Welvavex.Logic.Skill.Impl.SkillTarget
    {
        bool IsAlive();
        UnityEngine.Vector3 GetPosition();
        UnityEngine.Vector3 GetBirthPosition();
        void Die();
        void initParam();
        UnityEngine.GameObject GetGameObject();
        void SetTurnAround(UnityEngine.Vector3 angle);
        void ReSetTarget(Welvavex.Logic.BattleTeam.Imple.Team newTargetTeam);
        Int32 GetID();
        float GetHP();
        bool IsHpFull();
        float GetRadius();
		int GetMaxEngage();
        float GetDamage();
        Welvavex.Logic.CoDef.EPlayerSide GetActorPlayerSide();
        bool IsOnPosition();
        float OnAttack(ITargetActor atkActor, Int32 type, Welvavex.Logic.BattleTeam.Imple.Team team, float damage,
            Welvavex.Logic.Role.CoDef.EAttackType attackType = Welvavex.Logic.Role.CoDef.EAttackType.eNormal);
        float OnSkillAttack(ITargetActor actor, float damage);
		/// <summary>
		/// This overload also takes the target actor and its flag. The next one works only from
		/// positions and has the same shape as ITargetFlag's GetOnAttackPosition.
		/// </summary>
		UnityEngine.Vector3 GetOnAttackPosition(ITargetActor ItargetActor, ITargetFlag iTargetFlag, 
			UnityEngine.Vector3 targetPos, float attackRadius, float roleRadius, float distance = 0f);
        UnityEngine.Vector3 GetOnAttackPosition(UnityEngine.Vector3 targetPos, UnityEngine.Vector3 targetFlagPos,
            float attackRadius, float roleRadius, float distance = 0f);
        void OnHeal(float hp, Welvavex.Logic.Role.CoDef.EAttackType attackType = Welvavex.Logic.Role.CoDef.EAttackType.eNormal);
        void OnSkillHeal(int hp);
        void PlaySkillBeHitAnim(Boolean start, Welvavex.Base.Db.ESkillEffectType eType);
		ITargetFlag GetCenterFlag();
		ITargetFlag GetLegionCenterFlag();
		List<ITargetActor> GetEngageList();
		void AddEngageList(ITargetActor actor);
        Int32 ChangeActorProperty(Welvavex.Logic.Role.CoDef.EAttrProType type, float value, EBuffAddType buffAddType);
        void RemoveBuff(Int32 buffId);
        void SetActorPosition(UnityEngine.Vector3 endPos);
        void SetActorPositionDelay(UnityEngine.Vector3 endPos, int delayTime);
        void SetSkillMove(UnityEngine.Vector3 goEffectCenter, float skillRadius);
        void ScaleSelf(UnityEngine.WrapMode warpMode);
        void StopScale();
        float StartAttack(ITargetActor targetActor);
        bool StartSkillAction();
        UnityEngine.GameObject GetFlyNumLoc();
    }
    /// <summary>
    /// Repeats much of ITargetActor's member list (position, radius, engage list, buffs, movement,
    /// scaling) without inheriting from it. A change to one of the shared signatures in one
    /// interface therefore leaves the other as it was. IsFlag returns an EFlagType rather than a
    /// bool.
    /// </summary>
    public interface ITargetFlag : IActor
    {
        Welvavex.Logic.BattleTeam.EFlagType IsFlag();
        bool IsAlive();
        UnityEngine.Vector3 GetPosition();
        UnityEngine.Vector3 GetBirthPosition();
        ITargetFlag GetTargetFlag();
        Welvavex.Logic.BattleTeam.Imple.Team GetTargetTeam();
        UnityEngine.Vector3 GetTurnAround();
		UnityEngine.Vector3 GetOnAttackPosition(UnityEngine.Vector3 targetPos, UnityEngine.Vector3 targetFlagPos,
			float attackRadius, float roleRadius, float distance = 0f);
        /// <summary>
        /// round defaults to 1 here and in GetFlagAttackPosition, whereas distance in
        /// GetOnAttackPosition defaults to 0.
        /// </summary>
        UnityEngine.Vector3 GetOnAttackPostionFromTeam(UnityEngine.Vector3 targetPos, float attackRadius, float roleY,
            float roleRadius, float round = 1);
        UnityEngine.Vector3 GetFlagAttackPosition(UnityEngine.Vector3 targetPos, float attackRadius, float roleY,
            Welvavex.Logic.Role.Imple.Actor thisActor, float round = 1);
        Int32 GetID();
        void SetRadius(float radius);
        void ReSetTarget(Welvavex.Logic.BattleTeam.Imple.Team newTargetTeam);
        UnityEngine.GameObject GetGameObject();
        UnityEngine.GameObject GetFlyNumLoc();
        float GetRadius();
		ITargetFlag GetCenterFlag();
		List<ITargetActor> GetEngageList();
		void AddEngageList(ITargetActor actor);
        Int32 ChangeActorProperty(Welvavex.Logic.Role.CoDef.EAttrProType type, float value, EBuffAddType buffAddType);
        void RemoveBuff(Int32 buffId);
        void SetActorPosition(UnityEngine.Vector3 endPos);
        void SetActorPositionDelay(UnityEngine.Vector3 endPos, int delayTime);
        void SetSkillMove(UnityEngine.Vector3 goEffectCenter, float skillRadius);
        void ScaleSelf(UnityEngine.WrapMode warpMode);
        void StopScale();
        bool BeTarget();
        void FreshProperty();
    }
    public delegate void OnAnimHitCb();
    public delegate void OnDead();
    public delegate void OnIAmKillerCb();
}
namespace Welvavex.Logic.Role.Anim
{
    /// <summary>
    /// Receives the event name as a String; IAnimator's AddAnimEventCB and RemoveAnimEventCB take
    /// this type.
    /// </summary>
    public delegate void AnimEventCB(String evtName);
    /// <summary>
    /// eMax is 3, one past the three animator kinds, and can size an array indexed by type.
    /// </summary>
    public enum EAnimatorType
    {
        eSixWay2DAnimator,
        eEightWay2DAnimator,
        eAnimation3DAnimator,
        eMax,
    }
    /// <summary>
    /// eAttack is a second name for eStartAttack (0), not a separate animation. The other members
    /// count up by position from 0 to eNone at 9.
    /// </summary>
    public enum EPlayAnimType
    {
        eStartAttack = 0,
        eMoveStart,
        eIdle,
        eBeStatic,
        eDead,
        eVictory,
        eSkill,
        eBeHit,
        eOnlyIdle,
        eNone,
        eAttack = eStartAttack,
    }
    /// <summary>
    /// eOnce is 0, which is both the default of an unset field and IAnimator.Play's default mode.
    /// </summary>
    public enum EPlayMode
    {
        eOnce = 0,
        eLoop,
        ePingPong,
        eSingle,
    }
    /// <summary>
    /// Play's optional arguments default to a start time of 0, eOnce and a clip fps of 0. A call
    /// through IAnimator takes those defaults from this declaration.
    /// </summary>
    public interface IAnimator
    {
        void Stop();
        void SetCurrentClipFps(float fps);
        float GetClipTimeSecondByName(String animName);
        float GetClipFpsByName(String name);
        bool IsEnable();
        void Enable(bool enable);
        void Play(String animName ,float clipStartTime = 0, EPlayMode mode = EPlayMode.eOnce, float clipFps = 0);
        bool IsPlay(String animName);
        void AddAnimEventCB(AnimEventCB cb);
        void RemoveAnimEventCB(AnimEventCB cb);
        void Pause();
        void Resume();
    }
}
namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// Targets come back through out parameters, so every implementation must assign each one
    /// before returning, if only to null. The RequireTarget overloads differ in giving one actor or
    /// a list of actors. RequireTargetTeam and RequireDefenseTargetTeam give only a flag.
    /// </summary>
    public interface IBrain
    {
        void RequireTarget(out ITargetActor targetActor, out ITargetFlag targetFlag);
		void RequireTarget(out List<ITargetActor> targetActor, out ITargetFlag targetFlag);
		void RequireTargetTeam(out ITargetFlag targetFlag);
		bool IsTeamOnPosition();
		void RequireDefenseTargetTeam(out ITargetFlag targetFlag);
		void RequireDefenseTarget(out ITargetActor targetActor, out ITargetFlag targetFlag);
		void UseSkill(List<ITargetActor> aTargetActors);
        void ChangeCurrentSkill(int skillId);
        bool RequireAvailableSkill();
    }
}

namespace Welvavex.Logic.Role.Brain.RoleSkill
{
    /// <summary>
    /// No access modifier, so the enum is internal to its assembly. eNone is last (3) here, so the
    /// default 0 is eStart.
    /// </summary>
    enum EActorSkillState
    {
        eStart,
        eRun,
        eEnd,
        eNone,
    }
}


namespace Welvavex.Logic.Role.Brain.State.Action
{
    public delegate void ActionCompleteDelegate();
    /// <summary>
    /// Explicit values 0 to 5; eReady at 0 is what an unset field holds.
    /// </summary>
    public enum EActionState
    {
        eReady = 0,
        eRunning = 1,
        eDone = 2,
        eFail = 3,
        eStop = 4,
        eBreak = 5,
    }
    public enum ESoldierMoveType
    {
        eWithNavMesh = 0,
        eNoneNavMesh = 1,
    }

    public interface IOnAnimTimerListener
    {
        void OnTimerCallBack();
        void OnHeroTriggerCallBack();
        void OnHeroTimerCallBack();
        void StartTimer();
        void ClearTimer();
        void StopTimer();
    }
}

namespace Welvavex.Logic.Role.CoDef
{
    /// <summary>
    /// Starts at 1, so 0 names no member; ePh_Atk and eMg_Atk are aliases of ePhy and eMag.
    /// EAttrProType also has ePh_Atk and eMg_Atk, but there they are 16 and 18. An int cast between
    /// the two enums does not carry these names across.
    /// </summary>
    public enum EAttackBaseType
    {
        ePhy = 1,
        eMag = 2,
        eTower = 3,
        ePh_Atk = ePhy,
        eMg_Atk = eMag,
    }
    /// <summary>
    /// NORMAL is a second name for eNormal (0). eNormal is also the default attackType of
    /// ITargetActor.OnAttack and OnHeal.
    /// </summary>
    public enum EAttackType
    {
        eNormal = 0,
        eHeal = 1,
        eExplosive = 2,
        eUserSkill = 3,
        eSurpriseAttack = 4,
        NORMAL = eNormal,
    }
    /// <summary>
    /// Values run 0 to 20 with no gap, and eNone at 0 is the default. These are the numbers
    /// ChangeActorProperty receives on actors and flags.
    /// </summary>
    public enum EAttrProType
    {
        eNone = 0,
        eStrength = 1,
        eIntelligence = 2,
        eAgility = 3,
        eStamina = 4,
        eAttack = 5,
        eHealth = 6,
        eDefense = 7,
        eMoveSpeed = 8,
        eAttackSpeed = 9,
        eAttackScope = 10,
		eDamage_Radius=11,
		eSearch_Scope=12,
        eMagic = 13,
        eDodge = 14,
        eCrit = 15,
        ePh_Atk = 16,
        ePh_Def = 17,
        eMg_Atk = 18,
        eMg_Def = 19,
        eScale_factor_battle = 20,
    }
    /// <summary>
    /// Members count up from eNone at 0 to eMax at 11, so eMax can size an array indexed by brain
    /// type.
    /// </summary>
    public enum EBrainType
    {
        eNone,
        eWarrior,
        eKnight,
        eArcher,
        eSniper,
        eMaster,
        eDoctor,
        eShield,
        eHeroWarrior,
        eHeroArchor,
        eHeroMaster,
        eMax,
    }
    public enum EBuildingFunction
    {
        eNone,
        eAttack,
        eCure,
        eAll,
    }
    /// <summary>
    /// Spells out int as the underlying type, which is already the default. eLive is a second name
    /// for eFine (0), and eDance (1) sits between it and eDead (2).
    /// </summary>
    public enum EDeathState : int
    {
        eFine = 0,
        eDance,
        eDead,
        eLive = eFine,
    }
    /// <summary>
    /// Starts at 1, so an array indexed directly by quality needs eMax (6) slots with slot 0
    /// unused, or an offset of 1.
    /// </summary>
    public enum EQuality
    {
        eWhite = 1,
        eGreen = 2,
        eBlue = 3,
        ePurple = 4,
        eOrange = 5,
        eMax = 6,
    }
    /// <summary>
    /// Only eEnter has an explicit value, so each member's number is its position: eAttack is 1 and
    /// eNone, the last, is 41. Inserting or reordering a member renumbers everything after it.
    /// </summary>
    public enum ERoleAction
    {
        eEnter = 0,
        eAttack,
        eAttackWithSkill,
        eHeal,
        eIdle,
        eDefense,
        eSearchTarget,
        eMove,
        eTeamMove,
        eTraceMove,
        eAroundTraceMove,
        eFlagFixedPosSelf,
        eUnite,
        eDead,
        eStop,
        eVictory,
        eCheckTargetIsOk,
        eVolunteerDefense,
        eFlagDefense,
        eCheckTargetTeamDown,
        eExpandFormation,
        eJumpLabel,
        eFlagMove,
        eFlagMoveAndSearch,
        eFlagAttack,
        eWaitTeamUnite,
        eWaitRandomTime,
        eFixedPos,
        eFlagSearchAssist,
        eFlagAssistMove,
        eFlagMoveOnlyPos,
        eFlagMoveTurnAround,
        eFlagMove2Barrage,
        eFlagAttackBarrage,
        eAttackBarrageBegin,
        eAttackBarrageFire,
        eFlagSearchAssistTarget,
        eBuildingSearch,
        eLegionMove,
        eCheckTargetLegionDown,
        eFlagLookForward,
        eNone,
    }
    public enum ERoleType
    {
        eSoldier = 0,
        eHero,
    }
    /// <summary>
    /// Written from 4 down to 0, but every value is explicit, so the order in the file does not
    /// change any number. Normal and eCareer_None are both aliases of eNone (0).
    /// </summary>
    public enum ESoldierCarceer
    {
        eSpear = 4,
        eMagic = 3,
        eBowAndArrow = 2,
        eSwordAndShield = 1,
        eNone = 0,
        Normal = eNone,
        eCareer_None = eNone,
    }
    /// <summary>
    /// The numbers 1 to 4 (eDiamond, eClub, eHeart, eSpade) equal the last digit of the matching
    /// Card values: eClub7 is 72 and eClub is 2. eMax is 5.
    /// </summary>
    public enum ESuit
    {
        eNone,
        eDiamond,
        eClub,
        eHeart,
        eSpade,
        eMax,
    }

    public enum ETargetAndTeam
    {
        eNone,
        eIn,
        eThrough,
    }
    /// <summary>
    /// eKing, eLegionTeam and eFort come after eMax but reuse eHero (2), eSoldier (1) and eBuilding
    /// (3). They add no values, so eMax stays 4.
    /// </summary>
    public enum ETeamType
    {
        eNone,
        eSoldier,
        eHero,
        eBuilding,
        eMax,
        eKing = eHero,
        eLegionTeam = eSoldier,
        eFort = eBuilding,
    }
    
    /// <summary>
    /// Both fields are const, so their values are copied into any code compiled against them. A
    /// change only reaches that code once it is rebuilt.
    /// </summary>
    public static class RoleCommonDef
    {
        public const int ROLE_MAX_STAR = 5;
        public const int ZERO_ATK = 32768;
    }
}
namespace Welvavex.Logic.Scene
{
    /// <summary>
    /// eMax is 4, one past ePvpMap (3), with eNone at 0 as the default.
    /// </summary>
    public enum EMapType
    {
        eNone = 0,
        eHomeMap = 1,
        ePveMap = 2,
        ePvpMap = 3,

        eMax = 4,
    }

    /// <summary>
    /// Map and stage ids are plain ints. CanPveStageBeActived and CanMapBeActived report through an
    /// ELogicErrorCode rather than a bool, and CanMapBeActived's difficulty is -1 when omitted. Map
    /// changes reach a Void_Int_Int callback handed to SetMapChangeCB.
    /// </summary>
    public interface IGameMap
    {
        int GetLatestMap();
        UData.StageListData GetLatestPveStage();
        int GetCurMap();
        int GetLastMap();
        void SetCurMap(int mapId);
        int GetPreviousMap();
        int GetNextMap();
        SortedDictionary<int, UData.StageListData> GetCurMapLevelData();
        bool IsPveLevelFinishedInCurMap(int id);
        UData.EStageDifficulty GetCurMapDifficulty();
        void SetCurMapDifficulty(UData.EStageDifficulty diff);
        int GetNextPveStageId(int stage_id);
        UData.ELogicErrorCode CanPveStageBeActived(int stage_id);
        UData.ELogicErrorCode CanMapBeActived(int map_id, int difficulty = -1);
        int GetFirstStageId();
        bool IsPveStageActived(int stage_id);
        bool IsPvpStageActived(int stage_id);
        bool IsCurMapAllCleared();
        int GetLastPveStageInMap(int map_id);
        int GetCurMapPosIdxByMapType(EMapType type);
        EMapType GetMapTypeByMapPosIdx(int idx);
        EMapType GetCurMapType();
        void SetMapChangeCB(Welvavex.Base.Util.Void_Int_Int cb);
        int GetMapCurStar(int mapId, int diff);

        SortedDictionary<int, UData.StageListData> GetMapLevelData(int mapId);
        List<UData.StageListData> GetResIsland();
    }
    
    /// <summary>
    /// PVP_MAP_STARTIDX is defined as MAX_MAP_COUNT, so changing the map count moves the PvP start
    /// with it. With the home map at 0 and PvE starting at 1, indices 1 to 12 lie before the PvP
    /// start at 13. Like RoleCommonDef, these are const and are copied into the code that uses
    /// them.
    /// </summary>
    public static class SceneCommonDef
    {
        public const int MAX_STAR_PER_LEVEL = 3;

        public const int MAX_MAP_COUNT = 13;
        public const int HOME_MAP_STARTIDX = 0;
        public const int PVE_MAP_STARTIDX = 1;
        public const int PVP_MAP_STARTIDX = MAX_MAP_COUNT;
        
        public const int Res_Land_Type = 3;
    }
}

namespace Welvavex.Logic.Shop
{
    /// <summary>
    /// Products come back per tab as a list of Welvavex.Base.Plat.Product. Buy takes its request as
    /// a generic EventDataBase rather than a product.
    /// </summary>
    public interface IPayment
    {
        void Start();
        void Shutdown();
        List<Welvavex.Base.Plat.Product> GetProductsbyTab(int tab);
        void Buy(Welvavex.Base.Event.EventDataBase requestData);
    }
}
namespace Welvavex.Logic.Skill
{
    /// <summary>
    /// Same member order as Welvavex.Logic.Player.ESkillAimSuit, which means an integer cast between
    /// these two enums keeps the meaning. Keep both in step if either one changes.
    /// </summary>
    public enum ESkillBaseAimSuit
    {
        eAll,
        eSpades,
        eHeart,
        eClub,
        eDiamond,
    }
    public enum ESkillBaseAimType
    {
        eMyself,
        eEnemy,
    }
    public enum ESkillBaseUsingType
    {
        eInstantSkill,
        eGuideSkill,
    }
    /// <summary>
    /// NormalAttack is 0 though declared last, and the others are explicitly 1 to 3. An unset field
    /// of this type therefore reads as NormalAttack.
    /// </summary>
    public enum ESkillShowType
    {
        eCloseShot = 1,
        eNoCloseShot = 2,
        eSimpleMove = 3,
        NormalAttack = 0,
    }
    /// <summary>
    /// eFinished, eIdle and eEffectOver all equal eNone (0), so a test such as state == eFinished
    /// is also true for an idle skill. Only eRunning, eNoSkillTarget and eOverHeating are distinct
    /// values.
    /// </summary>
    public enum ESkillState
    {
        eNone = 0,
        eRunning = 1,
        eNoSkillTarget = 2,
        eOverHeating = 3,
        eFinished = eNone,      // the end SkillGroup waits for: SkillBase sends eNone at its end
        eIdle = eNone,
        eEffectOver = eNone,    // the skill's show is over: SkillBase sends eNone at its end
    }

    /// <summary>
    /// One UseSkill overload takes a battle team plus optional EffectParas, which is null when
    /// omitted; the other takes event data. JudgeUseSkillEnable has the same parameters as the
    /// second overload but returns nothing.
    /// </summary>
    public interface ISkillMgr
    {
        void Init();
        float GetCurrentUseSkillSpeedEnhance();
        float GetCurrentUseSkillDefEnhance();
        float GetCurrentUseSkillAtkEnhance();
        void DeleteCurrentUseSkill();
        void UseSkill(SkillBase skill, BattleTeam.IBattleTeam ibt, EffectParas ep = null);
        void UseSkill(SkillBase skill, Welvavex.Base.Event.EventDataBase data);
        void JudgeUseSkillEnable(SkillBase skill, Welvavex.Base.Event.EventDataBase data);
        SkillBase CreatePlayerSkill(int skillId, int heroStar);
    }
}

namespace Welvavex.Logic.Skill.Impl
{
    /// <summary>
    /// IsAlive, its only member, is declared again by ITargetActor, which extends this interface.
    /// </summary>
    public interface SkillTarget
    {
        bool IsAlive();
    }    
}

namespace Welvavex.Logic.Stage
{
    /// <summary>
    /// eNone is 0 and the stages count up by position to eStageBattle_Perform at 6.
    /// </summary>
    public enum EStageType
    {
        eNone = 0,
        eStageBoot,
        eStageHome,
        eStageBattle,
        eStageLogin,
        eStageSelectMap,
        eStageBattle_Perform,
    }

    public interface LoadingListener
    {
        void OnLoadingStart();
        void OnLoading();
        void OnLoadDone();
    }
    /// <summary>
    /// Unlike EStageType, eNone here is last (4) and eStatePrepare is 0, so an unset field reads as
    /// eStatePrepare, not eNone.
    /// </summary>
    public enum StageBattleState
    {
        eStatePrepare = 0,
        eStateInvestigate,
        eStateBattle,
        eStateEnd,
        eNone,
    }
}
namespace Welvavex.Logic.TimeClock
{
    public enum EScaleTimeType
    {
        eSkill = 0,
        eBattle = 1,
        eNewBie = 2,
        eAppPause = 3
    }
}

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Each ordinary value is rank times 10 plus a suit digit: 1 diamonds, 2 clubs, 3 hearts, 4
    /// spades, with the ace ranked 14. For example, eHeart7 is 7×10+3 = 73 and eSpadesA is 14×10+4
    /// = 144. So value / 10 gives the rank and value % 10 gives the suit, in ESuit's numbering.
    /// </summary>
    public enum Card
    {
        /// <summary>
        /// eNone is -1 and sits among other negative members, so a test for value &lt; 0 does not
        /// single it out.
        /// </summary>
        eNone = -1,
        /// <summary>
        /// The eN members are negatives of ordinary cards: eNSpades11 is -114, the negation of
        /// eSpadesJ, and eNSpades9 is -94, the negation of eSpades9. In C#, -114 / 10 is -11 and
        /// -114 % 10 is -4, so the rank and suit split yields negative parts for these.
        /// </summary>
        eNSpades11 = -114,
        eNSpades9 = -94,

        eSpadesA = 144,
        eSpades2 = 24,
        eSpades3 = 34,
        eSpades4 = 44,
        eSpades5 = 54,
        eSpades6 = 64,
        eSpades7 = 74,
        eSpades8 = 84,
        eSpades9 = 94,
        eSpades10 = 104,
        eSpadesJ = 114,
        eSpadesQ = 124,
        eSpadesK = 134,
        eNHeart7 = -73,

        eHeartA = 143,
        eHeart2 = 23,
        eHeart3 = 33,
        eHeart4 = 43,
        eHeart5 = 53,
        eHeart6 = 63,
        eHeart7 = 73,
        eHeart8 = 83,
        eHeart9 = 93,
        eHeart10 = 103,
        eHeartJ = 113,
        eHeartQ = 123,
        eHeartK = 133,
        eNClub5 = -52,

        eClubA = 142,
        eClub2 = 22,
        eClub3 = 32,
        eClub4 = 42,
        eClub5 = 52,
        eClub6 = 62,
        eClub7 = 72,
        eClub8 = 82,
        eClub9 = 92,
        eClub10 = 102,
        eClubJ = 112,
        eClubQ = 122,
        eClubK = 132,
        eNDiamond3 = -31,

        eDiamondA = 141,
        eDiamond2 = 21,
        eDiamond3 = 31,
        eDiamond4 = 41,
        eDiamond5 = 51,

        eDiamond6 = 61,
        eDiamond7 = 71,
        eDiamond8 = 81,
        eDiamond9 = 91,
        eDiamond10 = 101,
        eDiamondJ = 111,
        eDiamondQ = 121,
        eDiamondK = 131,
    }
    
	/// <summary>
	/// Explicit values 0 to 9 with no gap; eNone at 0 is the default.
	/// </summary>
	public enum EActivityType
	{
		eNone = 0,
		eGoldBattle = 1,
		eRuneBattle = 2,
		eSoldierCardBattle = 3,
		eSoulCardBattle = 4,
		eEquipBattle = 5,
		eDott = 6,
		eRobTreasure = 7,
		eOneWorldOneBoss = 8,
        eCrystalRefill = 9,
	}

    public enum EBoxType
    {
        eNone= 0,
        eCopBox =1,
        eSilBox =2,
        eGoldBox =3,
    }
    public enum ECardUserBy 
    {
        eNone = 0,
        eByFormation = 1,
        eBySkill = 2,
    }
    public enum EDottEnemyType
    {
        eNone = 0,
        eEnemy = 1,
        eBox = 2,
        eProvision = 3,
    }
    /// <summary>
    /// Only 7 and 8 are named, so 0, the value of an unset field, names nothing.
    /// </summary>
    public enum EEquipmentType
    {
        eEquipFrag = 7,
        eTreaFrag = 8,
    }
    public enum EFeatureState
    {
        elocked = 0,
        eFirstTime = 1,
        eNormal = 2,
    }
    /// <summary>
    /// Values are explicit, so eStageLimit is 2 even though it is written first.
    /// </summary>
    public enum EFeatureUnLockType
    {
        eStageLimit = 2,
        eLevelLimit = 1,
    }
    /// <summary>
    /// Internal to its assembly. ePeepPriceGold and eDrawPriceGold share 10, and ePeepPriceGem and
    /// eDrawPriceGem share 20. Each pair is one value with two names, so both cannot appear as
    /// switch cases.
    /// </summary>
    enum EGachaPriceID
    {
        ePeepPriceGold = 10,
        ePeepPriceGem = 20,
        eDrawPriceGold = 10,
        eDrawPriceGem = 20,
    }
    /// <summary>
    /// Counts from eNormDraw at 0 to eMultiDrawPrice at 2.
    /// </summary>
    public enum EGachaPriceType
    {
        eNormDraw = 0,
        ePeepPrice,
        eMultiDrawPrice,
    }
    /// <summary>
    /// Starts at 1, so 0, the value of an unset field, names no gacha type.
    /// </summary>
    public enum EGachaType
    {
        eFreeGacha = 1,
        eGemGacha = 2,
        eHighlyPaid = 3,
        eCreditGacha = 4,
        eBattleEndGacha = 5,
    }
}

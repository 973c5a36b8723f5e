using Welvavex.Logic.Util;

namespace Welvavex.Base.Event
{
    // The int event ids under the names the callers use. Where the event is one of EEventID the id
    // is that value, so a listener receives the Event_* object its sender sends; the button ids
    // (used as GUIEventMgr.funcs indexes) are GUIFrameEventID values.

    public enum EEventType
    {
        eStageCommon_NormalAttack = (int)EEventID.eNormalAttacked,
        eStageCommon_NewEnemyAppear = (int)EEventID.eNewEnemyAppear,
        eStageCommon_JudgeHeroSkillEnable = (int)EEventID.eJudgeHeroSkillEnable,
        eStageCommon_LoadNextEnemyWave = (int)EEventID.eLoadNextWaveEnemy,
        eStageCommon_HeroSkillStart = (int)EEventID.eHeroSkill,
        eStageCommon_ReinForce = (int)EEventID.eReinForce,
        eVipLvUp = (int)EEventID.eDataChange_Meta,           // VIP level comes with the player's meta data
        eGuideAcceptItem = (int)EEventID.eShowMarquee,       // the map screen's marquee refresh

        eUpdateHomeUnLock = (int)Welvavex.Base.UI.GUIFrameEventID.eHomeBuyPvpTime,
        eEvent_Back2Home = (int)Welvavex.Base.UI.GUIFrameEventID.eSelectMap2home,
        eEvent_ShowPlayerInfo = (int)Welvavex.Base.UI.GUIFrameEventID.eHome2PlayerInfo,
        eBuyGold = (int)Welvavex.Base.UI.GUIFrameEventID.eHomeBuyGold,
        eBuyPower = (int)Welvavex.Base.UI.GUIFrameEventID.eHomeBuyPower,
        eShowMapQuest = (int)Welvavex.Base.UI.GUIFrameEventID.eHome2Quest,
    }

    public enum EGameEvent
    {
        Event_SweepSettlenebtDataChanged = (int)EEventID.SweepSettlenebtDataChanged,
        eShowDefendTowerTutorialCB = (int)EEventID.eDefendTower,
        eEnemyHerosAllDead = (int)EEventID.eEnemyHerosAllDead,
        eGerTowerForm = (int)EEventID.eUpdateTowerFormNotice,
    }

    public enum ELogicDataNotify
    {
        Event_5 = (int)EEventID.eDeleteFriend,               // the friend list changed
        Event_20 = (int)EEventID.eShowMarquee,               // a marquee message was added
    }

    public enum EEventTypeNet
    {
        eGameEntry = (int)EEventID.eEntryGame,
        eGameReentry = (int)EEventID.eGameReentry,
    }

    public enum EEventCommand
    {
        eOnLevelUp = (int)EEventID.ePlayerLevelUp,
    }

    public enum EClientEventCode
    {
        eGameClient_GameNoticeChannelChanged = (int)EEventID.eUpdateGameNotice,
    }

    public enum ClientToUnity
    {
        NewFeatureUnlock = (int)EEventID.eCloseNewFeatureUI,
        OnChooseMap = (int)EEventID.eChangeGameMap,
    }

    public enum GameEventID
    {
        UI_WaitBLOCK = (int)EEventID.eWaitingBlock,
    }

    public enum EventTypeEnum
    {
        PlayerFriendRefresh = (int)EEventID.eDeleteFriend,
    }

    public static class EventTypeEnumExt
    {
        public static int ToInt(this EventTypeEnum id)
        {
            return (int)id;
        }
    }

    // Passed to RegisterEvent as they are, and compared with ints, so these are int constants.

    public class EIGameEvents
    {
        public const int GAME_EVT_PVPOUTCOMEPERIOD = (int)EEventID.ePvpOutcomePeriod;
        public const int GAME_EVT_STAGE_PVPDATA_CHANGED = (int)EEventID.ePvpStageDataChanged;
    }

    public class ECustomEventID
    {
        public const int NewFeaturePeep = (int)EEventID.eCloseNewFeatureUI;
    }

    public class EventDefine
    {
        public const int EquipCompose = (int)EEventID.eEquipDataChanged;
    }

    public class EventType
    {
        public const int ET_UpdateTowerForm_Notice = (int)EEventID.eUpdateTowerFormNotice;
    }

    /// <summary>
    /// The socket's events, as SocketClientImplWithPomelo sends them. DoOtherPlace (logged in from
    /// another place) has no sender here and its own id past EEventID.eMax.
    /// </summary>
    public class ENetEventType
    {
        public const int eServerTimeout = (int)EEventID.eHeartBeatTimeOut;
        public const int ePollfailed = (int)EEventID.ePollFailed;
        public const int eConnected = (int)EEventID.eSocketConnected;
        public const int eConnectFailed = (int)EEventID.eSocketConnectFailed;
        public const int eStartHandShake = (int)EEventID.eStartHandShake;
        public const int ePingEnd = (int)EEventID.ePingEnd;
        public const int eSendTimeout = (int)EEventID.eNoResponse;
        public const int eSendData = (int)EEventID.eSocketSendMsg;
        public const int eReceiveData = (int)EEventID.eSocketResponseMsg;
        public const int eSendfailed = (int)EEventID.eSocketWriteWrong;
        public const int eNetDisconnect = (int)EEventID.eSocketDisConnect;
        public const int eHandle_LinkDown = (int)EEventID.eManualReConnect;
        public const int DoKick = (int)EEventID.eSetPlayerReLogin;
        public const int DoOtherPlace = (int)EEventID.eMax + 1;
        public const int ReSendPrepareOK = (int)EEventID.eRePrepareOk;
    }
}

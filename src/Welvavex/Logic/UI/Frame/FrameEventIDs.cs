using Welvavex.Base.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    // The frames' own names for the button events. A button's BtnMonoHandler sends a
    // GUIFrameEventID, and GUIEventMgr.funcs is indexed by its number, so each name here is the
    // GUIFrameEventID of the button it stands for. Names used as an index without a cast are int
    // constants.

    public enum GUIEventID
    {
        eBattleOk = GUIFrameEventID.eBattleWinOk,                           // BattleWinResultFrame
        eCloseFrame = GUIFrameEventID.eClosePlayerLvUpFrame,                // PlayerLevelUpFrame
        eRobGoOnGame = GUIFrameEventID.eGoOnGame,                           // PvpRobWinAndLoseFrame
        BTN_ClickUI_SelectMap2Play = GUIFrameEventID.eSelectMapPlay,        // PvpStageInfoFrame
        BTN_ClickUI_SelectMap2Home = GUIFrameEventID.eSelectMap2home,
        BTN_RefreshPvpStage = GUIFrameEventID.eRefreshPvpStage,
        FRAME_Close = GUIFrameEventID.eFrame_Close,
        START_SRVER_REWARD_GET_GIFT = GUIFrameEventID.eGetStartServerQuestGift, // StartServerRewardsFrame
        START_SRVER_REWARD_UNDONE = GUIFrameEventID.eClickQuestUndone,
        STORY_ENTENCE_CLICK = GUIFrameEventID.eNextEntence,                 // StoryBoardFrame
        QUICK_FIGHT_CLOSE = GUIFrameEventID.eQuickFightClose,               // SweepSettlenebtFrame
    }

    /// <summary>
    /// StageBattleFrameEm's buttons (an index without a cast), and two IEventFactory events.
    /// </summary>
    public class EventID
    {
        public const int PlayerEquipmentChanged = (int)EEventID.eEquipDataChanged;
        public const int UI_PVP_STAGE_DATA = (int)EEventID.ePvpStageDataChanged;

        public const int STAGE_BATTLE_EM_PLAYCLICK = (int)GUIFrameEventID.eBattleFight;
        public const int STAGE_BATTLE_EM_RE_PLAYCLICK = (int)GUIFrameEventID.eBattleRePlay;
        public const int STAGE_BATTLE_EM_SCALE_UNITY_TIME = (int)GUIFrameEventID.eBattleSpeedUp;
        public const int STAGE_BATTLE_EM_RESET_CAM = (int)GUIFrameEventID.eBattleCam;
        public const int STAGE_BATTLE_EM_USESKILL1 = (int)GUIFrameEventID.eBattleSkill1;
        public const int STAGE_BATTLE_EM_USESKILL2 = (int)GUIFrameEventID.eBattleSkill2;
        public const int STAGE_BATTLE_EM_SPY = (int)GUIFrameEventID.eBattleSpy;
        public const int STAGE_BATTLE_EM_EM = (int)GUIFrameEventID.eBattleEm;
        public const int STAGE_BATTLE_EM_AUTOLOAD_ASIDE = (int)GUIFrameEventID.eAutoLoadASide;
        public const int STAGE_BATTLE_EM_CLEAN_ASIDE = (int)GUIFrameEventID.eClearASide;
        public const int STAGE_BATTLE_EM_ALLCOMMAND = (int)GUIFrameEventID.eBattleAllTeamCmd;
        public const int STAGE_BATTLE_EM_BTN_TACTIC1 = (int)GUIFrameEventID.eBattleTactic1;
        public const int STAGE_BATTLE_EM_BTN_TACTIC2 = (int)GUIFrameEventID.eBattleTactic2;
        public const int STAGE_BATTLE_EM_BTN_TACTIC3 = (int)GUIFrameEventID.eBattleTactic3;
    }

    /// <summary>
    /// StageBattleFrame's buttons (an index without a cast).
    /// </summary>
    public class UIButtonMsg
    {
        public const int EBUTTON_MSG_REPLAY = (int)GUIFrameEventID.eBattleRePlay;
        public const int EBUTTON_MSG_SELECT_LEGION_TYPE = (int)GUIFrameEventID.eBattleSelected;
        public const int EBUTTON_MSG_CHANGE_CAM_FLOW = (int)GUIFrameEventID.eBattleView;
        public const int EBUTTON_MSG_SCALE_UNITY_TIME = (int)GUIFrameEventID.eBattleSpeedUp;
        public const int EBUTTON_MSG_RESET_CAM_ACTION = (int)GUIFrameEventID.eBattleCam;
        public const int EBUTTON_MSG_USE_SKILL1 = (int)GUIFrameEventID.eBattleSkill1;
        public const int EBUTTON_MSG_USE_SKILL2 = (int)GUIFrameEventID.eBattleSkill2;
        public const int EBUTTON_MSG_SPY = (int)GUIFrameEventID.eBattleSpy;
        public const int EBUTTON_MSG_EMBATTLE = (int)GUIFrameEventID.eBattleEm;
        public const int EBUTTON_MSG_AUTO_LOAD = (int)GUIFrameEventID.eAutoLoadASide;
        public const int EBUTTON_MSG_CLEAR = (int)GUIFrameEventID.eClearASide;
        public const int EBUTTON_MSG_BATTLE2 = (int)GUIFrameEventID.eBattle2SelectedMap;
        public const int EBUTTON_MSG_ALL_TEAM_CMD = (int)GUIFrameEventID.eBattleAllTeamCmd;
        public const int EBUTTON_MSG_BATTLE_TACTIC1 = (int)GUIFrameEventID.eBattleTactic1;
        public const int EBUTTON_MSG_BATTLE_TACTIC2 = (int)GUIFrameEventID.eBattleTactic2;
        public const int EBUTTON_MSG_BATTLE_TACTIC3 = (int)GUIFrameEventID.eBattleTactic3;
    }

    public enum ControlID
    {
        Control_Equip_Pop_Sell = GUIFrameEventID.eEquipPopSell,            // EquipPop
        Control_Equip_Pop_Close = GUIFrameEventID.eEquipPopClose,
        Control_Equip_Pop_Buy = GUIFrameEventID.eEquipPopBuy,
        Control_Item_BackTo = GUIFrameEventID.eFrame_Back,                  // EquipStrengthen
        Control_BackBottom = GUIFrameEventID.eFrameBottom,
        Control_EquipStrengthen_Btn = GUIFrameEventID.eEquipStrengthenOnce,
        Control_EquipStrengthen_Track_Btn = GUIFrameEventID.eEquipStrengthenTop,
        Control_Equip_Frag_Goto = GUIFrameEventID.eGoToGetCard,             // FragConl: DropInfoUtil's stage items; back and use as PropInfoConl (eFormBack, ePropConl)
        Control_Equip_FragConl_Back = GUIFrameEventID.eFormBack,
        Control_Equip_FragConl_Show = GUIFrameEventID.ePropConl,
        Control_Equip_FragConl_Sythus = GUIFrameEventID.eFragSynthetic,
        Control_DropStage_Lock_Tips = GUIFrameEventID.eDropInfoStageLock,
    }

    public enum GUIEventType
    {
        TakingAct = GUIFrameEventID.eJoinActivity,                          // ActivityTakingFrame
        ClickPveGoBattleBtn = GUIFrameEventID.eActStageInfoPlay,            // ActStageInfoFrame
        PveClickInfoCloseBtn = GUIFrameEventID.eSelectMapInfoPanelClose,
        OnTabChange = GUIFrameEventID.eOperateCard_Tab,                     // TabFrameBase (TabTagMgr's tabs send it)
        OnCardBack = GUIFrameEventID.eFrame_Back,                           // TabFrameBaseImpl: OnBack
        OnCardClose = GUIFrameEventID.eFrame_Close,                         // OnClose
        OnCardArrow = GUIFrameEventID.eFrame_Arrow,                         // OnArrow
        OnAdditSoliderClose = GUIFrameEventID.eCloseAddSoldier,
        OnBuyGold = GUIFrameEventID.eBuyGold,
    }

    public enum EUI_EVENT
    {
        EUI_arena_challenge = GUIFrameEventID.eFormAnchorChallenge,         // GameLogic (the arena)
        EUI_arena_close_rank_frame = GUIFrameEventID.eFormAnchorClose,
        EUI_arena_find_instructions = GUIFrameEventID.eFormAnchorInstructions,
        EUI_ShowRankList = GUIFrameEventID.eFormRank,
        EUI_ReArenaList = GUIFrameEventID.eFormRefAnchor,
        EUI_Arena_ShowShop = GUIFrameEventID.eShowArenaShop,
        EUI_Arena_ShowRecord = GUIFrameEventID.eArenaRecord,
        EUI_ArenaResetCoolingTimeBox = GUIFrameEventID.eResetCooling,
    }

    public enum EventIDClient
    {
        click_LoginHomePage = GUIFrameEventID.eLogin2Home,                  // StageLoginFrame
        click_QuickLogin = GUIFrameEventID.eLoginQuickGame,
        click_Witching = GUIFrameEventID.eLoginSwitching,
        click_SelectServer = GUIFrameEventID.eLoginSelectServer,
        click_EntryGame = GUIFrameEventID.eEntryGame,
        click_UserLogout = GUIFrameEventID.eLoginUserLogout,
        click_Back = GUIFrameEventID.eFrame_Back,                           // MailCommonTabFrame
        click_ExitFrame = GUIFrameEventID.eFrame_Close,
        click_BuyGold = GUIFrameEventID.eBuyGold,
    }

    /// <summary>
    /// The menu events of ChangeFormFrame and FriendListFrame.
    /// </summary>
    public enum EventType
    {
        form_back = GUIFrameEventID.eChangeFormBack,
        form_backbottom = GUIFrameEventID.eChangeFormBottom,
        form_change_legion = GUIFrameEventID.eFormFrameChangeTeam,
        form_pat_describe = GUIFrameEventID.eFormFrameShowPokerHelper,
        form_fast_change = GUIFrameEventID.eFormFrameFastChangeTeam,
        form_ShowCardAttrWithEquip = GUIFrameEventID.eFormFrameShowCardAttr,
        BaseFrame_ShowCostDiamond = GUIFrameEventID.eBuyGold,
        FriendList_Select = GUIFrameEventID.eFriendSelect,
        GiveFriend = GUIFrameEventID.eGivePowerToFriend,
        DeleteFriend = GUIFrameEventID.eDeleteFriend,
    }

    public enum GUIEventEnum
    {
        INT_BackForm = GUIFrameEventID.eFrame_Back,                         // DottFrame
        INT_ClickEnemyItem = GUIFrameEventID.eClickDottEnemyItem,
        INT_DottFrameFight = GUIFrameEventID.eDottFight,
        INT_DottFrameOpenDottRank = GUIFrameEventID.eOpenDottRank,
        INT_DottFrameOpenGloryShop = GUIFrameEventID.eOpenGloryShop,
        INT_DottFrameReSetDott = GUIFrameEventID.eDottReset,
        INT_ArenaCloseDetailInfoPop = GUIFrameEventID.eArenaDetailedClose,  // TargetPlayerDetailedPop (TeamDetailedPop uses eArenaDetailedClose too)
    }

    /// <summary>
    /// RobArena and RobFragInfo (an index without a cast). RobArena's prefab keeps the arena's
    /// challenge and refresh buttons; the close button is shared by both frames.
    /// </summary>
    public class EventConstant
    {
        public const int CLICK_RANK_TEXT_GO = (int)GUIFrameEventID.eFormAnchorChallenge;
        public const int CLICK_REFRESH_ARENALIST_BTN = (int)GUIFrameEventID.eFormRefAnchor;
        public const int CLICK_REFRESH_FRAG_BTN = (int)GUIFrameEventID.eRobFragTarget;
        public const int CLICK_CLOSE_FRAG_BTN = (int)GUIFrameEventID.eRobCloseInfo;
    }

    public enum EUIEventID
    {
        eUIEID_Shop_Back = GUIFrameEventID.eFrame_Back,                     // DottSupplyDetail
        eUIEID_Shop_Buy = GUIFrameEventID.eChooseOnGoods,
        eUIEID_Back = GUIFrameEventID.eFrame_Back,                          // GameActivityFrame
        eUIEID_ActivityItemClick = GUIFrameEventID.eActivityListItemClick,
    }

    public enum EGUIEvent
    {
        pveStageInfoFrame_SelectPlay = GUIFrameEventID.eSelectMapPlay,      // PveStageInfoFrame
        pveStageInfoFrame_selectMap2Home = GUIFrameEventID.eSelectMap2home,
        pveStageInfoFrame_InfoPanelCloseBtn = GUIFrameEventID.eSelectMapInfoPanelClose,
        QuickFightButton = GUIFrameEventID.eQuickFight,
        HardResetStageBtn = GUIFrameEventID.eBuyHardTime,
    }

    public enum EventIds
    {
        eSelectDiffOnSelectMap = GUIFrameEventID.eSelectMapArrows,          // SelectMapFrame
        eOnClickDifficultyBtn = GUIFrameEventID.eSelectMapDifficult,
        eOnClickMapInfoBox = GUIFrameEventID.eClickMapBox,
    }

    public enum EventId
    {
        SHOW_DROP_INFO = GUIFrameEventID.eShowDropCardInfo,                 // AddStarFrame
        UPDATA_GROW_STAR_MESSAGE = GUIFrameEventID.eGrowStarConfirm,
    }

    /// <summary>
    /// CallHeroCardFrame (an index without a cast): bYes runs OnYes and bNo OnNo, so each
    /// takes the id of the button whose handler it runs.
    /// </summary>
    public class TabEvents
    {
        public const int bYes = (int)GUIFrameEventID.eCallHeroCardYes;
        public const int bNo = (int)GUIFrameEventID.eCallHeroCardNo;
    }

    /// <summary>
    /// TimeLimitBattleBaseFrame (an index without a cast).
    /// </summary>
    public class FormEventID
    {
        public const int eBack = (int)GUIFrameEventID.eFrame_Back;
    }

    public enum EClickEvent
    {
        eClickShopGold = GUIFrameEventID.eHome2Market,                      // StageHome
    }

    public enum EVENT_SGUI
    {
        Join = GUIFrameEventID.eJoinActivity,                               // ActivityBattleFrame
    }
}

namespace Welvavex.Logic.UI
{
    /// <summary>
    /// The shop, VIP, map box and restraint frames' buttons, and the map stage's shop button.
    /// </summary>
    public enum EUIEvent
    {
        eEUIOpenShop = GUIFrameEventID.eCurrent2Shop,                       // StageSelectmap
        MAP_INFO_BACK = GUIFrameEventID.eCloseMapBox,                       // MapBoxInfoFrame
        MAP_GET_BOX = GUIFrameEventID.eOpenBox,
        eShopHomeBtn = GUIFrameEventID.eShop2Home,                          // ShopFrame
        eShopBackBtn = GUIFrameEventID.eShopBack,
        eShopCategory = GUIFrameEventID.eShopCategory,
        eCloseAssistant = GUIFrameEventID.eCloseAssistant,                  // ShowRestraintFrame
        VIP_LEFT = GUIFrameEventID.eVIPLeft,                                // VIPFrame
        VIP_RIGHT = GUIFrameEventID.eVIPRight,
    }
}

namespace Welvavex.Logic
{
    /// <summary>
    /// The menu events of the tab frames (SkillsTreeFrame, SocialCommonTabFrame), and the commands
    /// a legion's actors call back with (strings, as the brains send them).
    /// </summary>
    public class Commands
    {
        public enum MenuCommand
        {
            Back = GUIFrameEventID.eFrame_Back,
            Close = GUIFrameEventID.eFrame_Close,
            ChangeContent = GUIFrameEventID.eOperateCard_Tab,
            BuyGold = GUIFrameEventID.eBuyGold,
            ClickForgeCardGrid = GUIFrameEventID.eClickGird,
        }

        /// <summary>
        /// RoleListFrame's tabs; tab 1 lists the heroes by fight power.
        /// </summary>
        public enum EFPNType
        {
            ePower = 1,
        }

        public const string Ready = "Ready";
        public const string FlagReached = "FlagReached";
        public const string FixedPos = "FixedPos";
        public const string LegionFlagReached = "LegionFlagReached";
        public const string StartAttack = "StartAttack";
    }
}

namespace Welvavex.Logic.DialogueSystem.Def
{
    /// <summary>
    /// Slots of DialogueSystemEventMgr.funcs; a click on the home frame moves the dialogue on.
    /// </summary>
    public class EventID
    {
        public const int OnClickFrameHome = (int)DialogueSystemEventID.eCheckDialogueStep;
    }
}

namespace Welvavex.Base.Event
{
    /// <summary>
    /// ControlEqiupFrame's buttons.
    /// </summary>
    public enum GUI
    {
        eGUI_ESC = GUIFrameEventID.eCloseEquipControl,
        eGUI_BTN_STRENGTHEN = GUIFrameEventID.eEquipControlFrameClickStrengthen,
        eGUI_BTN_SELL = GUIFrameEventID.eEquipSell,
        eGUI_BTN_EQUIP = GUIFrameEventID.eEquipTakeOn,
        eGUI_BTN_UNLOAD = GUIFrameEventID.eChangeEquip,
        eGUI_BTN_ASSITENT = GUIFrameEventID.eEquipTakeOff,
    }
}

/// <summary>
/// The player-info style popups' buttons (FriendInfoFrame, homeResInfoFrame); an index without a
/// cast.
/// </summary>
public class EGUIEventFunc
{
    public const int OK = (int)GUIFrameEventID.ePlayerInfo_OK;
    public const int ChangeAccount = (int)GUIFrameEventID.ePlayerInfo_ChangeAccount;
    public const int ChangeHeadIcon = (int)GUIFrameEventID.ePlayerInfo_ChangeHeadIcon;
    public const int OnCloseFrame = (int)GUIFrameEventID.eCancel;
    public const int OnBack = (int)GUIFrameEventID.eFrame_Back;
    public const int OnBtnSelect = (int)GUIFrameEventID.eHomeResGather;
}

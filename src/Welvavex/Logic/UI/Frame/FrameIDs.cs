using Welvavex.Base.UI;

namespace Welvavex.Logic.UI.Frame
{
    // The frames' own names for the frame ids they open. Each is the GUIFrameID of the frame class
    // it opens (the class GUIFrameFact builds under that id). Names used as an id without a cast
    // are int constants.

    public enum EFrameIndex
    {
        eHome = GUIFrameID.eStageHomeFrame,                 // HomeFrame
        eArenaHome = GUIFrameID.eArenaFrame,                // ArenaFrame
        eGameNotice = GUIFrameID.eActivReward,              // ActitRewdConl
        ePvpTowerInfoView = GUIFrameID.eTowerInfoFrame,     // TowerInfoTabFrame
        ePveMapNomalView = GUIFrameID.eSelectMapFrame,      // SelectMapFrame
        ePveMapStageView = GUIFrameID.ePveStageInfoFrame,   // PveStageInfoFrame
        eCloudEffect = GUIFrameID.eCloudEffectFrame,        // CloudEffectFrame
        ePvpMapMain = GUIFrameID.eSelectPvpMapFrame,        // SelectPvpMapFrame
        ePvpGetSoulView = GUIFrameID.eRobArenaFrame,        // RobArena: back to it when a rob got no fragment
        ePvpTreasureView = GUIFrameID.eTreaSyntheticFrame,  // TreaSyntheticFrame: when it got one
        ePvpDottMapsView = GUIFrameID.eAct_DottFrame,       // ActDottContentFrame, under DottFrame
        ePvpDottView = GUIFrameID.eDottFrame,               // DottFrame
        ePveShop = GUIFrameID.eShopFrame,                   // ShopFrame
        eSummon = GUIFrameID.eGachaFrame,                   // GachaFrame
        TOWER_MAIN = GUIFrameID.eDottFrame,                 // DottFrame
        REINFORCE = GUIFrameID.eRinforceFrame,              // ReinforceFrame
        ROB_SET = GUIFrameID.eTreaSyntheticFrame,           // TreaSyntheticFrame
        TOWER_BOXDETAIL = GUIFrameID.eDottBoxFrame,         // DottBoxDetail
    }

    public enum FrameID
    {
        EquipList = GUIFrameID.eEquipListFrame,             // EquipListFrame
        CardStateWithEquip = GUIFrameID.eCardAttrWithEquip, // TabCardEquipAttr
        ENormalCardList = GUIFrameID.eCardListFrame,        // RoleListFrame
        EquipPop = GUIFrameID.eEquipPop,                    // EquipPop
        ControlEquipFrame = GUIFrameID.eControlEquipFrame,  // ControlEqiupFrame
        EquipFragControl = GUIFrameID.eFragConl,            // FragConl
        UseProp = GUIFrameID.ePropFrame,                    // UsePropFrame
        ERingSkillHelp = GUIFrameID.ePokerHelper,           // the CommonFrame help slot, given its prefab first
        EquipStrengthen = GUIFrameID.eEquipStrenthen,       // EquipStrengthen
        DropStageInfo = GUIFrameID.eCardDropInfoFrame,      // CardDropInfoFrame
    }

    /// <summary>
    /// PveStageInfoFrame's frames (an id without a cast).
    /// </summary>
    public class EUIFrame
    {
        public const int ReinforceFrame = (int)GUIFrameID.eRinforceFrame;
        public const int BattleOverFrame_LuckyDraw = (int)GUIFrameID.eBattleWinLuckyDraw;
        public const int SweepFrame = (int)GUIFrameID.eSweepSettlenebtFrame;
        public const int SelectMap = (int)GUIFrameID.eSelectMapFrame;
    }

    public enum FrameDefine
    {
        CartDropInfoFrame = GUIFrameID.eCardDropInfoFrame,  // CardDropInfoFrame
        Hero = GUIFrameID.eTabFrameBaseImple,               // TabFrameBaseImpl
        Game_Exit = GUIFrameID.eGameAnnounceFrame,          // GameAnnounFrame closes itself
    }

    public enum EUiID
    {
        eUI_ID_RoleListFrame = GUIFrameID.eCardListFrame,
        eUI_ID_TowerInfoTabFrame = GUIFrameID.eTowerInfoFrame,
    }

    /// <summary>
    /// The arena's frames (ArenaFrame).
    /// </summary>
    public enum EGUIWindow
    {
        UI_Frame_arena_record = GUIFrameID.eChallengeRecord,        // ChallengeRecord
        UI_Frame_arena_medal = GUIFrameID.eHighHistory,             // HighHistory: a new best rank
        UI_Frame_ArenaInstruction = GUIFrameID.eRankListHelp,       // RankingListHelp
        UI_Frame_arena_rank_list = GUIFrameID.eRankList,            // RankFrame
    }

    public enum EHomeID
    {
        eAccountRegisterNLogin = GUIFrameID.eStageLoginFrame,       // StageLoginFrame
        eCreateUser = GUIFrameID.eCreatePlayerFrame,                // CreatePlayerFrame
    }

    public enum FRAME_IDENTIFIER
    {
        TabCardEquipAttr = GUIFrameID.eCardAttrWithEquip,           // TabCardEquipAttr
        BattleFrame = GUIFrameID.ePokerHelper,                      // the CommonFrame help slot
    }

    public class SystemFrameDefine
    {
        /// <summary>
        /// An id without a cast.
        /// </summary>
        public class eFrameID
        {
            public const int ePropInfoTips = (int)GUIFrameID.ePropInfoConl;         // PropInfoConl
            public const int eUsePropFrame = (int)GUIFrameID.ePropFrame;            // UsePropFrame
            public const int eControlEquipFrame = (int)GUIFrameID.eControlEquipFrame;
        }
    }

    public enum UIID
    {
        GUI_DROP_EFFECT = GUIFrameID.eUIEffectFrame,                // UIEffectFrame closes itself
    }

    public enum UIFrame
    {
        eFrameQuest = GUIFrameID.eQuestFrame,                       // SelectMapBaseFrame's quest button
    }

    public enum FrameEnum
    {
        Home = GUIFrameID.eStageHomeFrame,
    }

    public enum EModalID
    {
        eMID_NOVICE_CALL_CARD_RESULT = GUIFrameID.eNoviceTeachingCard,  // NoviceTeachingCardFrame
    }

    /// <summary>
    /// The glory road's enemy detail (DottEnemyDetail).
    /// </summary>
    public class EnemyDetailFrame
    {
        public const int FrameID = (int)GUIFrameID.eDottEnemyDetailFrame;
    }
}

namespace Welvavex.Logic.UI
{
    /// <summary>
    /// An id without a cast.
    /// </summary>
    public class EUIID
    {
        public const int eCardDropInfo = (int)GUIFrameID.eCardDropInfoFrame;   // CardDropInfoFrame
        public const int UI_Shop_Detail = (int)GUIFrameID.eDottSupplyFrame;    // DottSupplyDetail closes itself
        public const int eRole = (int)GUIFrameID.eTabFrameBaseImple;          // TabFrameBaseImpl
    }
}

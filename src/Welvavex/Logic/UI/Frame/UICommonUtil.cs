/*
 * Builds and fills the game's reusable UI pieces and routes common UI actions through the frame
 * manager. Most Make* methods load a prefab synchronously through IResFact, instantiate it under a
 * root and fill labels and textures from data-table rows. Many also attach a press-down handler
 * when the root carries a BtnPressMonoHandler; it opens one of three info popups with a parameter
 * object, and a press-up handler backs out again. DrawGiftByType, DrawSmallWidgetByID and
 * DrawSmallTex choose among these makers by id type. Other helpers open gift, purchase, assistant
 * and unlock frames, tell the server about first clicks, and place guide hands and halos.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Db;
    using Welvavex.Base.Event;
    using Welvavex.Base.MLan;
    using Welvavex.Base.NetWork;
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Base.Util;
    using Welvavex.Logic.Role.CoDef;
    using Welvavex.Logic.Scene;
    using Welvavex.Logic.Stage;
    using Welvavex.Logic.UI.MonoHandler;
    using Welvavex.Logic.UData;
    using Welvavex.Logic.Util;
    using SimpleJson;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Has only constants, static fields, static methods and nested enums, so nothing here needs an
    /// instance, and a value written to one of its static fields is seen by every later call.
    /// </summary>
    public class UICommonUtil
    {
        /// <summary>
        /// ARENA_POS, CALL_HERO_POS, GOLD_MINE, NEW_MAP_POS, SHOP and TOWER are slash-separated
        /// hierarchy paths that start at a Home_Land object and end at a building's Normal child,
        /// which is the form Transform.Find takes for nested lookups. Transform.Find returns null
        /// rather than throwing when a segment does not match, so a renamed object on the path only
        /// shows up where the result is used.
        /// </summary>
        public const string ARENA_POS = "Home_Land/Home_Arena/Building/Normal";
        /// <summary>
        /// ARENAICON, DIAMOND, ENERGY, EXP, GOLD, GLORYICON and the other *.prefab constants are
        /// resource paths that the maker methods below hand to
        /// IResFact.Inst().LoadAssetImmediately. Most of them share the PATH_PREFIX folder, which
        /// is why GetIconNameBySize can rebuild several of them from a prefix and a suffix.
        /// </summary>
        public const string ARENAICON = "UI/Prefab/Icon/SquareArenaMoney.prefab";
        public const string CALL_HERO_POS = "Home_Land/Home_Gacha/Building/Normal";
        public const string CARD_LIST = "CardListScroll(Clone)/Anchor/Offset";
        /// <summary>
        /// The COMMON_LEVEL_* and ELITE_LEVEL strings point at island objects under
        /// SkyLayer4(isle)/map1/map01, while PVP_MAP_GOLD_MINE points under map5. The parentheses
        /// in SkyLayer4(isle) are part of the object name, not path syntax.
        /// </summary>
        public const string COMMON_LEVEL_2 = "SkyLayer4(isle)/map1/map01/island_small2";
        public const string COMMON_LEVEL_3 = "SkyLayer4(isle)/map1/map01/island_small3";
        public const string COMMON_LEVEL_4 = "SkyLayer4(isle)/map1/map01/island_clubs_color4";
        public const string COMMON_LEVEL_5 = "SkyLayer4(isle)/map1/map01/island_small5";
        public const string COMMON_LEVEL_6 = "SkyLayer4(isle)/map1/map01/island_small6";
        public const string COMMON_LEVEL_7 = "SkyLayer4(isle)/map1/map01/island_clubs_color7";
        public const string DIAMOND = "UI/Prefab/Icon/SquareDiamond.prefab";
        /// <summary>
        /// DIAMOND_CLONE, ENERGY_CLONE and GOLD_CLONE carry the (Clone) suffix that
        /// Object.Instantiate gives to the name of a copy. Each one therefore matches an object
        /// instantiated from the prefab with the same stem, for example SquareGold.prefab for
        /// GOLD_CLONE.
        /// </summary>
        public const string DIAMOND_CLONE = "SquareDiamond(Clone)";
        public const string ELITE_LEVEL = "SkyLayer4(isle)/map1/map01/island_clubs_color1";
        public const string ENEMYSQUARECARD = "UI/Prefab/Icon/SquareEnemyCard.prefab";
        public const string ENERGY = "UI/Prefab/Icon/SquarePower.prefab";
        public const string ENERGY_CLONE = "SquarePower(Clone)";
        public const string EQUIP_CARD = "UI/Prefab/Icon/SquareEquipment.prefab";
        public const string EXP = "UI/Prefab/Icon/SquareExp.prefab";
        public const string FRAG_ITEM = "UI/Prefab/Icon/SquareEquipmentFrag.prefab";
        public const string GLORYICON = "UI/Prefab/Icon/SquareHonourMoney.prefab";
        public const string GOLD = "UI/Prefab/Icon/SquareGold.prefab";
        public const string GOLD_CLONE = "SquareGold(Clone)";
        public const string GOLD_MINE = "Home_Land/Home_Resource/Building/Normal";
        /// <summary>
        /// The GUI_* button paths are relative to the home UI root and run through
        /// Anchor_RB/Pop/PanelH/GrpH. HOME_ARMY, HOME_FORMATION and HOME_RING hold the same buttons
        /// again as full paths from UIRoot, for lookups that start at the top of the scene rather
        /// than at a frame root.
        /// </summary>
        public const string GUI_ARMY_BTN = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
        public const string GUI_BAG_BTN = "Anchor_RB/Pop/PanelH/GrpH/BagBtn";
        public const string GUI_FORM_BTN = "Anchor_RB/Pop/PanelH/GrpH/FormationBtn";
        public const string GUI_FRIEND_BTN = "Anchor_RB/Pop/PanelH/GrpH/FriendBtn";
        public const string GUI_GUARD_BTN = "Anchor_RB/Pop/PanelH/GrpH/GuardBtn";
        public const string GUI_MAIL_BTN = "Anchor_RB/Pop/PanelH/GrpH/MailBtn";
        /// <summary>
        /// GUI_POSH1 to GUI_POSH6 name six numbered slots in the same horizontal group as the named
        /// buttons.
        /// </summary>
        public const string GUI_POSH1 = "Anchor_RB/Pop/PanelH/GrpH/PosH1";
        public const string GUI_POSH2 = "Anchor_RB/Pop/PanelH/GrpH/PosH2";
        public const string GUI_POSH3 = "Anchor_RB/Pop/PanelH/GrpH/PosH3";
        public const string GUI_POSH4 = "Anchor_RB/Pop/PanelH/GrpH/PosH4";
        public const string GUI_POSH5 = "Anchor_RB/Pop/PanelH/GrpH/PosH5";
        public const string GUI_POSH6 = "Anchor_RB/Pop/PanelH/GrpH/PosH6";
        /// <summary>
        /// Show3DNewFeatureHalo loads GUIDE_HALO. ShowNewFeatureHalo loads the same path from a
        /// literal, so changing the constant alone does not change both halos.
        /// </summary>
        public const string GUIDE_HALO = "UI/Prefab/Icon/Indicator003.prefab";
        /// <summary>
        /// GUIDE_HAND is the guide hand effect. GuideHandPos, ShowHand and ShowHandOnListItem spell
        /// the same path as a literal. GUIDE_HAND_RIGHT is a second variant of the effect with the
        /// 002 suffix.
        /// </summary>
        public const string GUIDE_HAND = "Effect/FX_UI_guide.prefab";
        public const string GUIDE_HAND_RIGHT = "Effect/FX_UI_guide002.prefab";
        /// <summary>
        /// HAND_SCALE_X and HAND_SCALE_Y are mutable and start at 1. CreateGo, ShowHand and
        /// ShowNewFeatureHalo read them at creation time for the local x and y scale, so a new
        /// value affects only objects made afterwards. GuideHandPos, Show3DNewFeatureHalo and
        /// ShowHandOnListItem set their scale without these fields.
        /// </summary>
        public static float HAND_SCALE_X = 1f;
        public static float HAND_SCALE_Y = 1f;
        public const string HERO_CARD = "UI/Prefab/Icon/SquareCard.prefab";
        public const string HERO_CARD_CLONE = "SquareCard_New(Clone)";
        /// <summary>
        /// The HOME_ACTIVITY, HOME_ARMY, HOME_DAILYQUEST, HOME_FORMATION and HOME_RING paths run
        /// from UIRoot through FrameNode into the instantiated StageHomeUInew(Clone) object. They
        /// resolve only while that home UI instance exists under FrameNode with exactly this name.
        /// </summary>
        public const string HOME_ACTIVITY = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelV/GrpV/ActivitiesBtn";
        /// <summary>
        /// HOME_ARENA, HOME_EXPLORE, HOME_GACHA, HOME_GUILD, HOME_RESOURCE and HOME_SHOP are
        /// building roots under Home_LD/Home_Land. Each *_TEXT partner points at that building's
        /// Effect_layer001 label object under Home_LD_Programing/BuildingText.
        /// </summary>
        public const string HOME_ARENA = "Home_LD/Home_Land/Home_Arena";
        public const string HOME_ARENA_TEXT = "Home_LD_Programing/BuildingText/Arena/Effect_layer001";
        public const string HOME_ARMY = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
        public const string HOME_ARROW = "Arrow";
        public const string HOME_BTN_QUEST = "Anchor_RB/Pop/PanelV/GrpV/QuestBtn";
        public const string HOME_BUILDING = "Building";
        public const string HOME_DAILYQUEST = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelV/GrpV/DailyQuestBtn";
        public const string HOME_EXPLORE = "Home_LD/Home_Land/Home_Explore";
        public const string HOME_EXPLORE_TEXT = "Home_LD_Programing/BuildingText/Explore/Effect_layer001";
        public const string HOME_FORMATION = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/FormationBtn";
        public const string HOME_GACHA = "Home_LD/Home_Land/Home_Gacha";
        public const string HOME_GACHA_TEXT = "Home_LD_Programing/BuildingText/Gacha/Effect_layer001";
        /// <summary>
        /// HOME_GRAY, HOME_HIGHLIGHT, HOME_NORMAL, HOME_BUILDING and HOME_ARROW are single child
        /// names rather than paths. They can only be looked up relative to an object that has such
        /// a child, such as one of the building roots above.
        /// </summary>
        public const string HOME_GRAY = "Gray";
        public const string HOME_GUILD = "Home_LD/Home_Land/Home_Guild";
        public const string HOME_GUILD_TEXT = "Home_LD_Programing/BuildingText/Guild/Effect_layer001";
        public const string HOME_HERO_BTN = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
        public const string HOME_HIGHLIGHT = "HighLight";
        public const string HOME_NORMAL = "Normal";
        public const string HOME_RESOURCE = "Home_LD/Home_Land/Home_Resource";
        public const string HOME_RESOURCE_TEXT = "Home_LD_Programing/BuildingText/Resource/Effect_layer001";
        public const string HOME_RING = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/GuardBtn";
        public const string HOME_SHOP = "Home_LD/Home_Land/Home_Shop";
        public const string HOME_SHOP_TEXT = "Home_LD_Programing/BuildingText/Shop/Effect_layer001";
        /// <summary>
        /// LOSE_HOME is process-wide state typed by the nested ELose2Home enum. It starts at eNone
        /// and holds whatever value another part of the program wrote last.
        /// </summary>
        public static UICommonUtil.ELose2Home LOSE_HOME = ELose2Home.eNone;
        public const string NEW_MAP_POS = "Home_Land/Home_Explore/Building/Normal";
        /// <summary>
        /// PATH_PREFIX is the icon prefab folder. GetIconNameBySize joins it with SMALL_PREFIX or
        /// SQUARE_PREFIX and a file suffix, and the full paths of DIAMOND, GOLD and similar
        /// constants begin with the same text.
        /// </summary>
        private const string PATH_PREFIX = "UI/Prefab/Icon/";
        /// <summary>
        /// pos_z holds -2000, the same z that ShowHand writes as a literal when it places the guide
        /// hand under its parent.
        /// </summary>
        public const float pos_z = -2000f;
        /// <summary>
        /// MakeCard picks one of the five private card-frame paths from the card's quality: 1 is
        /// white, 2 green, 3 blue and 4 purple. MakeCardSoul always uses the soul path.
        /// </summary>
        private const string prefab_BlueCardPath = "UI/Prefab/Icon/Blue_Prefab.prefab";
        /// <summary>
        /// prefab_EquipFrag and prefab_EquipItem are format strings. MakeEquipFragCard and
        /// MakeEquipCard fill their {0} with UtilForFrame.GetQualityStr of the equipment's quality.
        /// They are static fields rather than constants, so code elsewhere can reassign them and
        /// change every later load.
        /// </summary>
        public static string prefab_EquipFrag = "UI/Prefab/Icon/EquipFragment_{0}.prefab";
        public static string prefab_EquipItem = "UI/Prefab/Icon/EquipItem_{0}.prefab";
        private const string prefab_GreenCardPath = "UI/Prefab/Icon/Green_Prefab.prefab";
        private const string prefab_PupleCardPath = "UI/Prefab/Icon/Purple_Prefab.prefab";
        private const string prefab_SoulCardPath = "UI/Prefab/Icon/Soul_Prefab.prefab";
        private const string prefab_WhiteCardPath = "UI/Prefab/Icon/White_Prefab.prefab";
        /// <summary>
        /// PREVENT_ONCLICK is a process-wide flag that stays false until some caller sets it.
        /// </summary>
        public static bool PREVENT_ONCLICK;
        public const string PROP_ITEM = "UI/Prefab/Icon/SquareItem.prefab";
        public const string PVP_MAP_GOLD_MINE = "SkyLayer4(isle)/map5/map01/island_clubs_color1130";
        public const string QUEST_LIST = "QuestListScroll(Clone)/Anchor/Offset";
        public const string QUICKFIGHT = "UI/Prefab/Icon/Small_QuickFight.prefab";
        public const string REINFORCE_LIST = "ReinforceRootScroll(Clone)/Anchor/Offset";
        public const string RUNE_CARD = "UI/Prefab/Icon/SquareSuit.prefab";
        private static Action<JsonObject> sdaNotEnoughGold;
        public static int army_or_form;
        private static Dictionary<string, int> sdbGUIColor;
        public const string SHOP = "Home_Land/Home_Shop/Building/Normal";
        /// <summary>
        /// SMALL_PREFIX and SQUARE_PREFIX are the two file-name prefixes that GetIconNameBySize
        /// chooses between by icon size.
        /// </summary>
        private const string SMALL_PREFIX = "Small_";
        public const string SOLDIER_CARD = "UI/Prefab/Icon/SquareSoldier.prefab";
        public const string SOUL_CARD = "UI/Prefab/Icon/SquareSoul.prefab";
        private const string SQUARE_PREFIX = "Square";
        /// <summary>
        /// The SURFIX_* constants hold the same file suffixes that the MakeSmallWidget* methods
        /// pass to GetIconNameBySize as literals. For example, Card.prefab becomes
        /// UI/Prefab/Icon/Small_Card.prefab for the small size.
        /// </summary>
        private const string SURFIX_CARD = "Card.prefab";
        private const string SURFIX_DIAMOND = "Diamond.prefab";
        private const string SURFIX_EQUIPMENT = "Equipment.prefab";
        private const string SURFIX_EXP = "Exp.prefab";
        private const string SURFIX_GOLD = "Gold.prefab";
        private const string SURFIX_POWER = "Power.prefab";
        private const string SURFIX_SOLDIER = "Soldier.prefab";
        private const string SURFIX_SOUL = "Soul.prefab";
        private const string SURFIX_SUIT = "Suit.prefab";
        public const string TIPS = "UI/Prefab/Layer_Background/ScreenTips.prefab";
        public const string TOWER = "Home_Land/Home_Tower/Building/Normal";

        /// <summary>
        /// Event handler that puts an updated hero into the first free slot of the formation frame.
        /// data must be an Event_UpdateCard, because the cast uses as and the card is read right
        /// after without a null check. When the formation frame exists and GetEmptyPos finds a
        /// slot, ChangeLegion receives the player's RoleData for that hero; otherwise nothing
        /// changes. It returns true on every path that does not throw.
        /// </summary>
        public static bool AutoForm(EventDataBase data)
        {
            Util.Event_UpdateCard card = data as Util.Event_UpdateCard;
            Debug.LogError("Update Card ID : " + card.hero_id.ToString());
            ChangeFormFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy) as ChangeFormFrame;
            if (frame != null)
            {
                // GetEmptyPos reports -1 when the formation has no free slot, and that case skips
                // the change.
                int emptyPos = frame.GetEmptyPos();
                Debug.LogError("Pos ID : " + emptyPos.ToString());
                if (emptyPos != -1)
                {
                    // roleDatasDic is indexed directly, so a hero_id that is missing from the
                    // player's roles throws KeyNotFoundException instead of being skipped.
                    frame.ChangeLegion(emptyPos, LocalUserData.GetInstance().roleDatasDic[card.hero_id], true);
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the player's level with the level that Formula_cs.GetLevelByID gives for
        /// btn_id, and a player exactly at that level may click. For example, a required level of
        /// 10 lets a level 10 player through and blocks a level 9 player.
        /// </summary>
        public static bool CanPlayerClick(int btn_id, int player_level)
        {
            int level = Formula_cs.GetLevelByID(btn_id);
            if (player_level >= level)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hides the assistant popup that both ShowAssistant overloads open, passing true as the
        /// second argument to Deactive.
        /// </summary>
        public static void CloseAssistant()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAssistantPopUpFrame, true);
        }

        /// <summary>
        /// CloseItemInfoWin is the press-up partner attached next to each ShowItemInfo* press-down
        /// handler in this class. It ignores para, and all it does is call the frame manager's
        /// BackFrame, whichever popup the press opened.
        /// </summary>
        public static void CloseItemInfoWin(Welvavex.Logic.UI.MonoHandler.PressParaBase para = null)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Loads the sType prefab synchronously, adds a reference to it, instantiates it and
        /// attaches the copy to root. The copy then sits 40 units above root's origin at z -4000 in
        /// root's local space, scaled by HAND_SCALE_X and HAND_SCALE_Y.
        /// </summary>
        public static GameObject CreateGo(string sType, Transform root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(sType, true);
            assetRef.AddRef();
            GameObject hand = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // Assigning transform.parent keeps the world position, so the local position and scale
            // are written only after parenting, which makes them relative to root. Writing them
            // before parenting would let the reparenting shift them.
            hand.transform.parent = root;
            hand.transform.localPosition = new Vector3(0f, 40f, -4000f);
            hand.transform.localScale = new Vector3(HAND_SCALE_X, HAND_SCALE_Y, 1f);
            return hand;
        }

        /// <summary>
        /// Hides the count text on a square icon by disabling the UILabel on the children named x
        /// and Label. Each child is checked for existence first, but a child that exists must carry
        /// a UILabel, because GetComponent's result is used directly. The labels stay in the
        /// hierarchy and are only disabled.
        /// </summary>
        public static void DisenableSquareCardNum(GameObject go)
        {
            if (go.transform.Find("x") != null)
            {
                go.transform.Find("x").gameObject.GetComponent<UILabel>().enabled = false;
            }
            if (go.transform.Find("Label") != null)
            {
                go.transform.Find("Label").gameObject.GetComponent<UILabel>().enabled = false;
            }
        }

        /// <summary>
        /// Creates a full-size reward icon under root for an id type, id and count. Card ids go
        /// through the card table: card_type 1 builds a hero card, 2 a soul card and 3 a soldier
        /// card, always as a new object and, for soldiers, with isEnemy false. Resource types get
        /// their square icons with num as the label. A card_type outside 1 to 3, or an unlisted id
        /// type, falls through every later check and returns null. For example, eResIDTypeGold with
        /// num 500 yields a gold icon labelled 500.
        /// </summary>
        public static GameObject DrawGiftByType(EIDType id_type, int id, int num, GameObject root)
        {
            if (id_type == EIDType.eIDTypeCard)
            {
                all_cards_info.all_cards_info_data allCardsInfoById = Formula_cs.GetAllCardsInfoById(id);
                switch (allCardsInfoById.card_type)
                {
                    case 1:
                        return MakeHeroCard(allCardsInfoById, root);

                    case 2:
                        return MakeSoulCard(allCardsInfoById, num, root, true);

                    case 3:
                        return MakeSoldierCard(allCardsInfoById, num, root, false, true);
                }
            }
            // Equipment is wrapped in an itemInfo, so MakeEquipCardSquare can show num as x plus
            // the count and pass the same item to the press handler.
            if (id_type == EIDType.eIDTypeEquipment)
            {
                itemInfo info = new itemInfo {
                    item_id = id,
                    num = num
                };
                return MakeEquipCardSquare(info, root);
            }
            if (id_type == EIDType.eIDTypeItem)
            {
                return MakeItemSquareCard(id, num, root, EIconSizeType.big);
            }
            if (id_type == EIDType.eIDTypeRune)
            {
                // Runes get a new square icon because createNewOne is true, so root itself is not
                // rewritten.
                return MakeRuneSquareCard(id, num, root, true);
            }
            if (id_type == EIDType.eResIDTypeGold)
            {
                return MakeGold(num, root);
            }
            if (id_type == EIDType.eResIDTypeGem)
            {
                return MakeGem(num, root);
            }
            if (id_type == EIDType.eResIDTypePower)
            {
                return MakeEnergy(num, root);
            }
            if (id_type == EIDType.eResIDTypeExp)
            {
                return MakeExp(num, root);
            }
            if (id_type == EIDType.eResIDArenaCion)
            {
                return MakeArenaCoin(num, root);
            }
            if (id_type == EIDType.eResIDGloryCion)
            {
                return MakeGloryCoin(num, root);
            }
            // MakePeopCard is called with num 0 and isItem true, so the icon texture comes from
            // the item table and the count label keeps the prefab's text.
            if (id_type == EIDType.eResIDPeopCard)
            {
                return MakePeopCard(id, root, 0, true);
            }
            // Callers must accept null here, both for unlisted id types and for card rows whose
            // card_type matched no case.
            return null;
        }

        /// <summary>
        /// Points an existing UITextureWrap at the texture for id instead of creating a widget. The
        /// id's type comes from Formula_cs.GetIdType, so callers pass a bare id. The checks are
        /// separate ifs, but idType holds one value, so at most one branch runs. Card rows with
        /// card_type outside 1 to 3, items and the other resource types leave the texture as it
        /// was. size is only passed through to the helpers.
        /// </summary>
        public static void DrawSmallTex(int id, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            EIDType idType = Formula_cs.GetIdType(id);
            if (idType == EIDType.eIDTypeCard)
            {
                all_cards_info.all_cards_info_data allCardsInfoById = Formula_cs.GetAllCardsInfoById(id);
                int cardType = allCardsInfoById.card_type;
                if (cardType == 1)
                {
                    MakeSmallTexCard(allCardsInfoById, tex, size);
                }
                if (cardType == 2)
                {
                    MakeSmallTexSoul(allCardsInfoById, tex, size);
                }
                if (cardType == 3)
                {
                    MakeSmallTexSoldier(allCardsInfoById, tex, size);
                }
            }
            if (idType == EIDType.eIDTypeEquipment)
            {
                MakeSmallTexEquipment(new itemInfo { item_id = id }, tex, size);
            }
            if (idType == EIDType.eIDTypeRune)
            {
                MakeSmallTexSuit(id, tex, size);
            }
            if (idType == EIDType.eResIDTypeGold)
            {
                MakeSmallTexGold(tex, size);
            }
            if (idType == EIDType.eResIDTypeGem)
            {
                MakeSmallTexGem(tex, size);
            }
            if (idType == EIDType.eResIDTypePower)
            {
                MakeSmallTexPower(tex, size);
            }
            if (idType == EIDType.eResIDTypeExp)
            {
                MakeSmallTexExp(tex, size);
            }
        }

        /// <summary>
        /// Instantiates a small or big reward widget for a bare id under root, and takes the id
        /// type from Formula_cs.GetIdType rather than from the caller. Unlike DrawGiftByType it
        /// shows no counts and attaches no press handlers. Items choose by size: small gives
        /// MakeDailyQuestItemSquareCard at quarter scale, and any other size gives
        /// MakeQuestItemSquareCard at 0.7. Card rows with card_type outside 1 to 3 fall through,
        /// like unlisted types, and return null.
        /// </summary>
        public static GameObject DrawSmallWidgetByID(int id, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            EIDType idType = Formula_cs.GetIdType(id);
            if (idType == EIDType.eIDTypeCard)
            {
                all_cards_info.all_cards_info_data allCardsInfoById = Formula_cs.GetAllCardsInfoById(id);
                int cardType = allCardsInfoById.card_type;
                if (cardType == 1)
                {
                    return MakeSmallWidgetCard(allCardsInfoById, root, size);
                }
                if (cardType == 2)
                {
                    return MakeSmallWidgetSoul(allCardsInfoById, root, size);
                }
                if (cardType == 3)
                {
                    return MakeSmallWidgetSoldier(allCardsInfoById, root, size);
                }
            }
            if (idType == EIDType.eResIDPeopCard)
            {
                return PeopCard(id, root, size);
            }
            if (idType == EIDType.eIDTypeEquipment)
            {
                return MakeSmallWidgetEquipment(new itemInfo { item_id = id }, root, size);
            }
            if (idType == EIDType.eIDTypeRune)
            {
                return MakeSmallWidgetSuit(id, root, size);
            }
            if (idType == EIDType.eResIDTypeGold)
            {
                return MakeSmallWidgetGold(root, size);
            }
            if (idType == EIDType.eResIDTypeGem)
            {
                return MakeSmallWidgetDiamond(root, size);
            }
            if (idType == EIDType.eResIDTypePower)
            {
                return MakeSmallWidgetPower(root, size);
            }
            if (idType == EIDType.eResIDTypeExp)
            {
                return MakeSmallWidgetExp(root, size);
            }
            if (idType == EIDType.eIDTypeItem)
            {
                if (size == EIconSizeType.small)
                {
                    return MakeDailyQuestItemSquareCard(id, root);
                }
                return MakeQuestItemSquareCard(id, root);
            }
            return null;
        }

        /// <summary>
        /// Turns a button on or off in three parts: the UIButton component, the BoxCollider, and
        /// the tint of the first UISprite that GetComponentInChildren finds, which checks btnGo
        /// itself before its children. Each part is optional and is skipped when absent. A null
        /// btnGo raises an assert and returns without changing anything.
        /// </summary>
        public static void EnableBtn(GameObject btnGo, bool enable)
        {
            if (null == btnGo)
            {
                Logger.Assert(false, " UICommonUtil EnableBtn btnGo is Null! ");
                return;
            }
            UIButton button = btnGo.GetComponent(typeof(UIButton)) as UIButton;
            if (null != button)
            {
                button.enabled = enable;
            }
            BoxCollider collider = btnGo.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (null != collider)
            {
                collider.enabled = enable;
            }
            UISprite sprite = btnGo.GetComponentInChildren(typeof(UISprite)) as UISprite;
            if (null != sprite)
            {
                // An enabled button gets opaque white. A disabled one gets each colour channel at
                // half intensity, so it turns mid grey, and its alpha stays at 1 either way.
                sprite.color = enable ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
            }
        }

        /// <summary>
        /// Sets the BoxCollider of every NewbiePlaceholder under the object named name to b.
        /// GameObject.Find and the default GetComponentsInChildren only see active objects, so
        /// inactive placeholders keep their state. A name with no active match makes Find return
        /// null and the chained call throw. Each placeholder that is found must carry a
        /// BoxCollider.
        /// </summary>
        public static void EnableManageList(string name, bool b)
        {
            NewbiePlaceholder[] componentsInChildren = GameObject.Find(name).GetComponentsInChildren<NewbiePlaceholder>();
            for (int index = 0; index < componentsInChildren.Length; index++)
            {
                componentsInChildren[index].gameObject.GetComponent<BoxCollider>().enabled = b;
            }
        }

        /// <summary>
        /// Splits a list of id and count pairs into the two parallel lists the other overload
        /// takes, keeping their order, so index i in both lists refers to the same reward. A null
        /// or empty list raises an assert and shows nothing.
        /// </summary>
        public static void ForwardGetGiftFrame(List<cellMap> itemKVP)
        {
            if ((itemKVP == null) || (0 >= itemKVP.Count))
            {
                Logger.Assert(false, " ForwardGetGiftFrame list value is null! ");
            }
            else
            {
                List<int> itemIds = new List<int>();
                List<int> itemNums = new List<int>();
                int count = 0;
                int num3 = itemKVP.Count;
                while (count < num3)
                {
                    itemIds.Add(itemKVP[count].id);
                    itemNums.Add(itemKVP[count].num);
                    count++;
                }
                ForwardGetGiftFrame(itemIds, itemNums);
            }
        }

        /// <summary>
        /// Opens the gift frame sized for the number of rewards. One to four ids select the one-,
        /// two-, three- or four-gift frame, which is shown as a modal and then given both lists
        /// through MakeGift. Zero ids raise an assert. Five or more match no branch and return
        /// without showing anything or asserting. For example, three ids open eGetThreeGiftFrame.
        /// Only itemIds.Count is checked, and itemIds must not be null.
        /// </summary>
        public static void ForwardGetGiftFrame(List<int> itemIds, List<int> itemNums)
        {
            int count = itemIds.Count;
            if (0 >= count)
            {
                Logger.Assert(false, "no reward data!");
            }
            else if (1 == count)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetOneGiftFrame, true);
                (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetOneGiftFrame) as GetOneGiftFrame).MakeGift(itemIds, itemNums);
            }
            else if (2 == count)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetTwoGiftFrame, true);
                (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetTwoGiftFrame) as GetTwoGiftFrame).MakeGift(itemIds, itemNums);
            }
            else if (3 == count)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetThreeGiftFrame, true);
                (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetThreeGiftFrame) as GetThreeGiftFrame).MakeGift(itemIds, itemNums);
            }
            else if (4 == count)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetFourGiftFrame, true);
                (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetFourGiftFrame) as GetFourGiftFrame).MakeGift(itemIds, itemNums);
            }
        }

        /// <summary>
        /// Maps an equipment slot number to its sprite name: 1 weapon, 2 armor, 3 jewellery, 4
        /// shoes, 5 accessory, 6 relics. Any other number returns an empty string.
        /// MakeEquipCardSquare and MakeEquipFragSquare assign the result to spriteName without a
        /// check.
        /// </summary>
        public static string GetEquipType(int type)
        {
            if (type == 1)
            {
                return "weapon_icon";
            }
            if (type == 2)
            {
                return "armor_icon";
            }
            if (type == 3)
            {
                return "jewellery_icon";
            }
            if (type == 4)
            {
                return "shoes_icon";
            }
            if (type == 5)
            {
                return "accessory_icon";
            }
            if (type == 6)
            {
                return "relics_icon";
            }
            return string.Empty;
        }

        /// <summary>
        /// Picks a text id for a gift's description and resolves it with MLangMgr. Cards use their
        /// description field, runes reuse their name field, and gold, gem and power use fixed ids.
        /// Power shares 9003 with GetGiftName, so both methods return the same text for it. Other
        /// types keep 0 and still call GetText with it. The checks are separate ifs, and each id
        /// type matches at most one of them.
        /// </summary>
        public static string GetGiftDes(EIDType id_type, int id)
        {
            int num = 0;
            if (id_type == EIDType.eIDTypeCard)
            {
                all_cards_info.all_cards_info_data allCardsInfoById = Formula_cs.GetAllCardsInfoById(id);
                num = allCardsInfoById.description;
            }
            if (id_type == EIDType.eIDTypeRune)
            {
                rune_info.rune_info_data dataById = rune_info.GetDataById(id);
                num = dataById.name;
            }
            if (id_type == EIDType.eResIDTypeGold)
            {
                num = 101115;
            }
            if (id_type == EIDType.eResIDTypeGem)
            {
                num = 101116;
            }
            if (id_type == EIDType.eResIDTypePower)
            {
                num = 9003;
            }
            return MLangMgr.Inst().GetText(num);
        }

        /// <summary>
        /// Same shape as GetGiftDes, but for names. Cards and runes read their table name, while
        /// gold, gem, power, exp, people cards and glory coins use fixed text ids. Equipment, items
        /// and arena coins are not listed, so they fall back to text id 0.
        /// </summary>
        public static string GetGiftName(EIDType id_type, int id)
        {
            int num = 0;
            if (id_type == EIDType.eIDTypeCard)
            {
                all_cards_info.all_cards_info_data allCardsInfoById = Formula_cs.GetAllCardsInfoById(id);
                num = allCardsInfoById.name;
            }
            if (id_type == EIDType.eIDTypeRune)
            {
                rune_info.rune_info_data dataById = rune_info.GetDataById(id);
                num = dataById.name;
            }
            if (id_type == EIDType.eResIDTypeGold)
            {
                num = 9001;
            }
            if (id_type == EIDType.eResIDTypeGem)
            {
                num = 9002;
            }
            if (id_type == EIDType.eResIDTypePower)
            {
                num = 9003;
            }
            if (id_type == EIDType.eResIDTypeExp)
            {
                num = 100011;
            }
            if (id_type == EIDType.eResIDPeopCard)
            {
                num = 7000;
            }
            if (id_type == EIDType.eResIDGloryCion)
            {
                num = 9007;
            }
            return MLangMgr.Inst().GetText(num);
        }

        /// <summary>
        /// Returns a fixed colour for each of the eight EGUICOLOR values. The text_* entries use
        /// softer components; for example, text_white is 0.9019608 on each channel, about 230 of
        /// 255. The pic_* entries use full-strength components. new Color() starts as 0,0,0,0, so a
        /// value outside the enum comes back as fully transparent black.
        /// </summary>
        public static Color GetGUIColor(EGUICOLOR e)
        {
            Color color = new Color();
            if (e == EGUICOLOR.text_white)
            {
                color.r = 0.9019608f;
                color.g = 0.9019608f;
                color.b = 0.9019608f;
                color.a = 1f;
            }
            else if (e == EGUICOLOR.text_green)
            {
                color.r = 0.2470588f;
                color.g = 0.8509804f;
                color.b = 0.2705882f;
                color.a = 1f;
            }
            else if (e == EGUICOLOR.text_blue)
            {
                color.r = 0.2980392f;
                color.g = 0.5960785f;
                color.b = 0.8823529f;
                color.a = 1f;
            }
            else if (e == EGUICOLOR.text_purple)
            {
                color.r = 0.6039216f;
                color.g = 0.1921569f;
                color.b = 0.8862745f;
                color.a = 1f;
            }
            else if (e == EGUICOLOR.pic_white)
            {
                color.r = 1f;
                color.g = 1f;
                color.b = 1f;
                color.a = 1f;
            }
            else if (e == EGUICOLOR.pic_green)
            {
                color.r = 0f;
                color.g = 1f;
                color.b = 0f;
                color.a = 1f;
            }
            else if (e == EGUICOLOR.pic_blue)
            {
                color.r = 0f;
                color.g = 0.5882353f;
                color.b = 1f;
                color.a = 1f;
            }
            else if (e == EGUICOLOR.pic_purple)
            {
                color.r = 1f;
                color.g = 0.1960784f;
                color.b = 1f;
                color.a = 1f;
            }
            return color;
        }

        /// <summary>
        /// Builds an icon prefab path from a file suffix and a size: small adds Small_, and every
        /// other size adds Square. For example, Gold.prefab with small gives
        /// UI/Prefab/Icon/Small_Gold.prefab. With big it gives UI/Prefab/Icon/SquareGold.prefab,
        /// the same path as the GOLD constant.
        /// </summary>
        private static string GetIconNameBySize(string name, EIconSizeType size)
        {
            string str = string.Empty;
            if (size == EIconSizeType.small)
            {
                str = PATH_PREFIX + SMALL_PREFIX + name;
            }
            else
            {
                str = PATH_PREFIX + SQUARE_PREFIX + name;
            }
            return str;
        }

        /// <summary>
        /// Maps four money types to short icon names. Any other value, including eNone, returns an
        /// empty string.
        /// </summary>
        public static string GetMoneyIconName(EMoneyType type)
        {
            string str = string.Empty;
            switch (type)
            {
                case EMoneyType.eGold:
                    str = "gold";
                    break;

                case EMoneyType.eDiamond:
                    str = "gem";
                    break;

                case EMoneyType.eExp:
                    str = "exp";
                    break;

                case EMoneyType.eEnergy:
                    str = "power";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Returns an ordinal suffix with a leading dot for ranks 1, 2 and 3 only, so 2 gives .nd.
        /// Every other rank, including 0, negatives, 11, 21 and 22, gives an empty string.
        /// </summary>
        public static string GetRankStr(int rank)
        {
            string str = string.Empty;
            if (rank == 1)
            {
                str = ".st";
            }
            else if (rank == 2)
            {
                str = ".nd";
            }
            else if (rank == 3)
            {
                str = ".rd";
            }
            else
            {
                str = string.Empty;
            }
            return str;
        }

        /// <summary>
        /// Maps the two stage difficulties to keys: mapUI_general for eNormal and mapUI_elite for
        /// eHard. Any other value raises an assert and returns an empty string.
        /// </summary>
        public static string GetStageDiffName(EStageDifficulty diff)
        {
            string str = string.Empty;
            switch (diff)
            {
                case EStageDifficulty.eNormal:
                    str = "mapUI_general";
                    break;

                case EStageDifficulty.eHard:
                    str = "mapUI_elite";
                    break;

                default:
                    Logger.Assert(false, " not found the value for diff:" + diff.ToString());
                    break;
            }
            return str;
        }

        /// <summary>
        /// Formats a count of seconds in its largest whole unit, followed by a localised unit text.
        /// Integer division truncates: 3599 gives 59 minutes, 7199 gives 1 hour, and 200000 gives
        /// 55 hours and then 2 days. From 604800 seconds, one week, upward only text 70015 is
        /// returned, with no number. Negative input lands in the minutes branch, and -30 gives 0
        /// because C# division truncates toward zero.
        /// </summary>
        public static string GetUnixTimeStamp(int time_stamp)
        {
            int num = 0;
            if (time_stamp < 3600)
            {
                num = time_stamp / 60;
                return num.ToString() + MLangMgr.Inst().GetText(70011);
            }
            if (time_stamp < 86400)
            {
                num = time_stamp / 3600;
                return num.ToString() + MLangMgr.Inst().GetText(70012);
            }
            if (time_stamp < 604800)
            {
                num = (time_stamp / 3600) / 24;
                return num.ToString() + MLangMgr.Inst().GetText(70013);
            }
            return MLangMgr.Inst().GetText(70015);
        }

        /// <summary>
        /// Opens the card list frame, then sets its single-tab index to eMax and calls ResetTab(1).
        /// The frame is forwarded before these settings are written, which is the reverse of the
        /// order in GoToGacha.
        /// </summary>
        public static void GoToAdvanceHero()
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardListFrame, true);
            RoleListFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardListFrame) as RoleListFrame;
            frame.showTabAloneIdx = RoleListFrame.ETabIDx.eMax;
            frame.ResetTab(1);
        }

        /// <summary>
        /// Writes whereToGo onto the gacha frame before forwarding to it, so the value is already
        /// set when ForwardFrame runs.
        /// </summary>
        public static void GoToGacha(GachaFrame.EWhereToGo whereToGo)
        {
            GachaFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGachaFrame) as GachaFrame;
            frame.whereToGo = whereToGo;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaFrame, true);
        }

        /// <summary>
        /// Delegates to StageHome.ShowHome2Map. With no arguments it passes map id 0 and normal
        /// difficulty.
        /// </summary>
        public static void GoToMap(int mapid = 0, EStageDifficulty mapDiff = EStageDifficulty.eNormal)
        {
            StageHome.GetInstance().ShowHome2Map(mapid, mapDiff);
        }

        /// <summary>
        /// Sets the map difficulty, then caps the requested map and stage at the latest ones the
        /// map factory reports, and opens the map with that stage selected. Ids below the latest
        /// pass unchanged. For example, with latest map 3 and latest stage 1012, a request for map
        /// 5 and stage 1020 becomes map 3 and stage 1012. The difficulty is set before the latest
        /// map and stage are read, so those reads already see mapDiff.
        /// </summary>
        public static void GoToMapLevel(int stageId, int mapid, EStageDifficulty mapDiff = EStageDifficulty.eNormal)
        {
            IGameMapFactory.GetInstance().SetCurMapDifficulty(mapDiff);
            int latestMap = IGameMapFactory.GetInstance().GetLatestMap();
            int id = IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id;
            Debug.Log("Last Map Id : " + latestMap.ToString() + "Last Stage Id : " + id.ToString());
            if (mapid > latestMap)
            {
                mapid = latestMap;
            }
            if (stageId > id)
            {
                stageId = id;
            }
            StageHome.GetInstance().ShowHome2Map_SelectedOneStage(stageId, mapid, mapDiff);
        }

        /// <summary>
        /// Places a guide hand on the UI over a 3D object. The child _name of _tran_3D is projected
        /// to screen space with _camera, the NGUI camera turns that point back into a world point,
        /// and the hand is moved there. It is then parented to the grandparent of _tran_ui;
        /// assigning transform.parent keeps the world position, so the hand stays over the object
        /// while its scale is reset to one. A missing child, or a _tran_ui without two ancestors,
        /// throws.
        /// </summary>
        public static GameObject GuideHandPos(string _name, Transform _tran_3D, Camera _camera, Transform _tran_ui)
        {
            Vector3 position = _tran_3D.Find(_name).position;
            position = _camera.WorldToScreenPoint(position);
            GameObject hand = UnityEngine.Object.Instantiate(IResFact.Inst().LoadAssetImmediately("Effect/FX_UI_guide.prefab", true).Asset) as GameObject;
            // The screen depth is set to 0 before the UI camera converts the point, so only the
            // screen x and y decide the result and the 3D camera's depth does not carry over.
            position = new Vector3(position.x, position.y, 0f);
            position = UICamera.mainCamera.ScreenToWorldPoint(position);
            hand.transform.position = position;
            hand.transform.parent = _tran_ui.parent.parent;
            hand.transform.localScale = Vector3.one;
            return hand;
        }

        /// <summary>
        /// Builds the arena coin square under root, at its origin and unscaled. A count of 0 leaves
        /// the label empty, so a coin can be shown without a number. No press handler is attached,
        /// unlike the gold, gem, energy and exp makers.
        /// </summary>
        public static GameObject MakeArenaCoin(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(ARENAICON, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = (num == 0) ? string.Empty : num.ToString();
            return icon;
        }

        /// <summary>
        /// Focuses one list item for a guide. _index is 1-based: the placeholder at array position
        /// _index - 1 is the target, and every other NewbiePlaceholder under the object named name
        /// has its BoxCollider disabled, so only the target's collider keeps its state. The target,
        /// or its sRoot child when sRoot is not empty, gets a guide hand at local z and has its
        /// UIDragCamera turned off. For example, with three placeholders and _index 2, positions 0
        /// and 2 are disabled. An _index outside 1 to the count disables all of them and returns
        /// null.
        /// </summary>
        public static GameObject ManageList(int _index, string name, float w, float h, float z, string sRoot = "")
        {
            NewbiePlaceholder[] componentsInChildren = GameObject.Find(name).GetComponentsInChildren<NewbiePlaceholder>();
            GameObject hand = null;
            GameObject go = null;
            for (int index = 0; index < componentsInChildren.Length; index++)
            {
                if ((index + 1) != _index)
                {
                    componentsInChildren[index].gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    if (sRoot.Equals(string.Empty))
                    {
                        go = componentsInChildren[index].gameObject;
                    }
                    else
                    {
                        go = componentsInChildren[index].gameObject.transform.Find(sRoot).gameObject;
                    }
                    hand = ShowHandOnListItem(go, 1f, 1f, z);
                    UIDragCamera component = go.GetComponent<UIDragCamera>();
                    if (component != null)
                    {
                        component.enabled = false;
                    }
                }
            }
            return hand;
        }

        /// <summary>
        /// Builds a full card for one of the player's heroes under go, at 0.75 scale and z -7. The
        /// frame prefab comes from the card's quality. The labels get the name, the suit number,
        /// the level and, when show_force is true, the combat power from Formula_cs.GetCombatPower.
        /// The portrait uses the hero's icon name with an _L suffix. The evolve text and status are
        /// cleared, the select mask is hidden, and stars above the card's star count are hidden.
        /// </summary>
        public static GameObject MakeCard(RoleData rd, GameObject go, bool show_force = true)
        {
            int suits = rd.cardInfoData.suits;
            string str = string.Empty;
            int quality = rd.cardListData.quality;
            if (1 == quality)
            {
                str = prefab_WhiteCardPath;
            }
            else if (2 == quality)
            {
                str = prefab_GreenCardPath;
            }
            else if (3 == quality)
            {
                str = prefab_BlueCardPath;
            }
            else if (4 == quality)
            {
                str = prefab_PupleCardPath;
            }
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(str, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = go.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
            icon.transform.FindChild("Evolve_text").gameObject.GetComponent<UILabel>().text = string.Empty;
            icon.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name);
            // The EquipUnderHandler is optional on this prefab; when it is present, it receives
            // the hero's soldiers_career.
            EquipUnderHandler component = (EquipUnderHandler) icon.GetComponent(typeof(EquipUnderHandler));
            if (null != component)
            {
                component.SetState(rd.roleHeroInfo.soldiers_career);
            }
            icon.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suits);
            icon.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);
            icon.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/Potrait/" + rd.roleHeroInfo.icon_name + "_L";
            if (show_force)
            {
                icon.transform.FindChild("title/fight_text").gameObject.GetComponent<UILabel>().text = Formula_cs.GetCombatPower(rd, ETeamType.eHero).ToString();
            }
            else
            {
                icon.transform.FindChild("title/fight_text").gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            Logger.LogMsg("ShowCard: cardLevel:" + rd.cardListData.level.ToString());
            icon.transform.FindChild("title/level_Num").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();
            icon.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            if (1 == suits)
            {
                str2 = "icon_sheld1";
                str3 = "dimond_gray";
            }
            else if (2 == suits)
            {
                str2 = "icon_arrow1";
                str3 = "club_gray";
            }
            else if (3 == suits)
            {
                str2 = "icom_magic1";
                str3 = "heart_gray";
            }
            else if (4 == suits)
            {
                str2 = "icon_sword1";
                str3 = "spade_gray";
            }
            int star = rd.cardListData.star;
            // Hides stars from the top down. A card with 3 stars runs the loop twice and hides
            // star5 and star4. A star count of 5 or more hides none, and a missing star child is
            // skipped.
            for (int num = 0; num < (5 - star); num++)
            {
                // str no longer holds the prefab path here; it is reused for the number of the
                // star being hidden.
                str = (5 - num).ToString();
                Transform transform = icon.transform.FindChild("Card/star" + str);
                if (null != transform)
                {
                    transform.gameObject.SetActiveRecursively(false);
                }
            }
            GameObject gameObject = icon.transform.FindChild("SelectMask").gameObject;
            gameObject.SetActiveRecursively(false);
            return icon;
        }

        /// <summary>
        /// Builds a hero's soul card under go from the soul prefab, whatever the quality. When
        /// has_card is 1, the mask shows the card_has_card text and the label shows the plain soul
        /// count. Otherwise the mask and flag appear only when Formula_cs.CardCoundBeCalled allows
        /// it, and the label and progress bar compare the owned souls with
        /// Formula_cs.SoulNeedForCall for the card's star; with bl true the label shows only the
        /// owned count. The minus and plus buttons, the select count and card_under are always
        /// hidden.
        /// </summary>
        public static GameObject MakeCardSoul(RoleData rd, GameObject go, bool bl = false)
        {
            string str = string.Empty;
            int quality = rd.cardListData.quality;
            str = prefab_SoulCardPath;
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(str, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = go.transform;
            // The prefab must carry a BtnMonoHandler, found here by type name, because the result
            // is used without a null check.
            BtnMonoHandler component = (BtnMonoHandler) icon.GetComponent("BtnMonoHandler");
            component.eventID = GUIFrameEventID.eNone;
            icon.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name);
            int suits = rd.cardInfoData.suits;
            icon.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suits);
            icon.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);
            icon.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/Potrait/" + rd.roleHeroInfo.icon_name + "_L";
            string str2 = string.Empty;
            if (1 == suits)
            {
                str2 = "dimond_gray";
            }
            else if (2 == suits)
            {
                str2 = "club_gray";
            }
            else if (3 == suits)
            {
                str2 = "heart_gray";
            }
            else if (4 == suits)
            {
                str2 = "spade_gray";
            }
            if (rd.cardListData.has_card == 1)
            {
                icon.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(true);
                icon.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias("card_has_card");
                int num2 = rd.cardListData.soul_num;
                icon.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>().text = num2.ToString();
            }
            else
            {
                if (Formula_cs.CardCoundBeCalled(rd))
                {
                    icon.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(true);
                    icon.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias("card_can_summon");
                    icon.transform.FindChild("title/flag").gameObject.SetActive(true);
                }
                else
                {
                    icon.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(false);
                    icon.transform.FindChild("title/flag").gameObject.SetActive(false);
                }
                int num3 = rd.cardListData.soul_num;
                int num4 = Formula_cs.SoulNeedForCall(rd.cardListData.card_id, rd.cardListData.star);
                UILabel label = icon.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>();
                // For example, 30 owned souls against 50 needed show 30 / 50 and set the slider to
                // 0.6. The division is done in float, so a need of 0 gives Infinity or NaN rather
                // than an exception.
                label.text = num3.ToString() + " / " + num4.ToString();
                UISlider slider = icon.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
                slider.sliderValue = ((float) num3) / ((float) num4);
                if (bl)
                {
                    label.text = num3.ToString();
                }
            }
            icon.transform.FindChild("ButtonMinus").gameObject.SetActiveRecursively(false);
            icon.transform.FindChild("ButtonPlus").gameObject.SetActiveRecursively(false);
            icon.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = false;
            icon.transform.FindChild("card_under").gameObject.SetActiveRecursively(false);
            return icon;
        }

        /// <summary>
        /// Fills an existing daily quest row under root, whose children sit under a child named
        /// GameObject. The GoTo button is always hidden. A finished mission clears the progress
        /// text and shows the reward button; an open one shows progress and a bar instead. Up to
        /// two rewards are drawn as small widgets with their counts, and a reward id of 0 blanks
        /// its x and count labels.
        /// </summary>
        public static void MakeDailyQuest(DailyMissionData data, GameObject root)
        {
            root.transform.Find("GameObject/GoTo").gameObject.SetActiveRecursively(false);
            root.transform.Find("GameObject/name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.task_name);
            root.transform.Find("GameObject/content").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.task_obj);
            bool done = Formula_cs.DailyMissionDone(data);
            if (done)
            {
                root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("GameObject/getgift").gameObject.SetActiveRecursively(true);
            }
            else
            {
                // The displayed count is clamped between 0 and obj_num, so with obj_num 5 a done
                // value of 7 reads 5/5 and -1 reads 0/5. The bar goes through UpDateSprite, which
                // does not clamp.
                root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = Mathf.Max(0, Mathf.Min(data.mission.done, data.data.obj_num)).ToString() + "/" + data.data.obj_num.ToString();
                root.transform.Find("GameObject/getgift").gameObject.SetActiveRecursively(false);
                UISlider slider = root.transform.Find("GameObject/Progress Bar").GetComponent<UISlider>();
                UpDateSprite(slider, data.data.obj_num, data.mission.done);
            }
            int firstId = data.data.id1;
            if (firstId != 0)
            {
                DrawSmallWidgetByID(firstId, root.transform.Find("GameObject/root1").gameObject, EIconSizeType.small);
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = data.data.num1.ToString();
            }
            else
            {
                root.transform.Find("GameObject/x1").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            int secondId = data.data.id2;
            if (secondId != 0)
            {
                DrawSmallWidgetByID(secondId, root.transform.Find("GameObject/root2").gameObject, EIconSizeType.small);
                root.transform.Find("GameObject/num2").gameObject.GetComponent<UILabel>().text = data.data.num2.ToString();
            }
            else
            {
                root.transform.Find("GameObject/x2").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("GameObject/num2").gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            // For the daily mission whose id is 30, num1 is overwritten with mission.done instead
            // of the reward count. This runs after the reward block, so it replaces the value set
            // there and also fills num1 when id1 is 0.
            if (data.data.id == 30)
            {
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = data.mission.done.ToString();
            }
        }

        /// <summary>
        /// Item icon for daily quest rows, with quarter scale, z +7 instead of the -7 most makers
        /// use, an empty count label and no press handler. DrawSmallWidgetByID uses it for items at
        /// the small size.
        /// </summary>
        public static GameObject MakeDailyQuestItemSquareCard(int id, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareItem.prefab", true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 7f);
            icon.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
            item_info.item_info_data dataById = item_info.GetDataById(id);
            icon.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = "UI/Textures/ItemIcon/" + dataById.icon;
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
            return icon;
        }

        /// <summary>
        /// Instantiates the chest icon for a box entry. With a null root the copy stays unparented
        /// at its instantiated transform; otherwise it is placed at root's origin at scale one.
        /// </summary>
        public static GameObject MakeDottBox(DottEnemyData data, GameObject root)
        {
            GameObject icon = UnityEngine.Object.Instantiate(IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareChest.prefab", true).Asset) as GameObject;
            if (null != root)
            {
                icon.transform.parent = root.transform;
                icon.transform.localPosition = Vector3.zero;
                icon.transform.localScale = Vector3.one;
            }
            return icon;
        }

        /// <summary>
        /// Builds an entry's enemy icon from the form that Formula_cs picks as the stage's display
        /// icon. data.GetData() is cast directly to tve_stage_info_data, so any other data type
        /// throws InvalidCastException. A form with no hero but an army gives an enemy soldier
        /// square icon, a form with a hero gives a hero card, and a form with neither returns null.
        /// </summary>
        public static GameObject MakeDottEnemey(DottEnemyData data, GameObject root)
        {
            pve_form_info.pve_form_info_data formInfo = Formula_cs.GetPveFormInfoByTveForm(Formula_cs.GetTveFormShowIconByTveStage((tve_stage_info.tve_stage_info_data) data.GetData()));
            GameObject icon = null;
            if ((formInfo.hero_id == 0) && (formInfo.army_id != 0))
            {
                icon = MakeSoldierSquareIcon(formInfo, root, true, null);
            }
            else if (formInfo.hero_id != 0)
            {
                icon = MakeHeroCard(formInfo, root, null);
                icon.transform.localScale = Vector3.one;
            }
            return icon;
        }

        public static GameObject MakeDottPro(DottEnemyData data, GameObject root)
        {
            GameObject icon = UnityEngine.Object.Instantiate(IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareGrocer.prefab", true).Asset) as GameObject;
            if (null != root)
            {
                icon.transform.parent = root.transform;
                icon.transform.localPosition = Vector3.zero;
                icon.transform.localScale = Vector3.one;
            }
            return icon;
        }

        /// <summary>
        /// Dispatches by entry type, and enemies, boxes and provisions each get their own maker.
        /// Any other type raises an assert and returns null.
        /// </summary>
        public static GameObject MakeDottStageIcon(DottEnemyData eData, GameObject root)
        {
            EDottEnemyType type = eData.GetEnemyType();
            if (type == EDottEnemyType.eEnemy)
            {
                return MakeDottEnemey(eData, root);
            }
            if (type == EDottEnemyType.eBox)
            {
                return MakeDottBox(eData, root);
            }
            if (type != EDottEnemyType.eProvision)
            {
                Logger.Assert(false, " type not found!+" + eData.GetEnemyType().ToString());
                return null;
            }
            return MakeDottPro(eData, root);
        }

        /// <summary>
        /// Builds the energy square under root with num as its label, which stays empty when num is
        /// 0.
        /// </summary>
        public static GameObject MakeEnergy(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(ENERGY, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = (num == 0) ? string.Empty : num.ToString();
            // The press handler is looked up on root, not on the new icon, so presses are handled
            // only when root carries a BtnPressMonoHandler; without one the icon only displays.
            // The same pattern recurs in the other makers. Press-down opens
            // ShowItemInfoWinGoldCard, the same text popup that the energy-specific handler opens,
            // and press-up backs out through CloseItemInfoWin.
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressParaEnergy para = new PressParaEnergy {
                    item_num = num
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinGoldCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds a full equipment card under root. A failed load raises an assert and returns
        /// null. A failed instantiate raises an assert, releases the loaded reference and returns
        /// null. On success, an EquipData built from the list row is refreshed and handed to
        /// EquipCardMono, and FreshCard then draws the card from it.
        /// </summary>
        public static GameObject MakeEquipCard(int itemId, GameObject root)
        {
            equipment_info.equipment_info_data equipInfoById = Formula_cs.GetEquipInfoById(itemId);
            equipment_list.equipment_list_data listDataById = Formula_cs.GetEquipListByEquipInfo(equipInfoById);
            // Builds the prefab path: the equipment's quality is cast to EQuality,
            // UtilForFrame.GetQualityStr turns it into text, and that text replaces {0} in
            // UI/Prefab/Icon/EquipItem_{0}.prefab.
            string str = string.Format(prefab_EquipItem, UtilForFrame.GetQualityStr((EQuality) equipInfoById.quality));
            AssetRef goRef = IResFact.Inst().LoadAssetImmediately(str, true);
            if (goRef == null)
            {
                Logger.Assert(false, "Load Euqipcard Null!  MakeEquipmentCard!");
                return null;
            }
            GameObject equipGo = UnityEngine.Object.Instantiate(goRef.Asset) as GameObject;
            if (null == equipGo)
            {
                Logger.Assert(false, "Instantiate equipGo Null!  MakeEquipmentCard!");
                goRef.Release();
                return null;
            }
            equipGo.transform.parent = root.transform;
            equipGo.transform.localPosition = new Vector3(0f, 0f, -7f);
            equipGo.transform.localScale = new Vector3(1f, 1f, 1f);
            EquipCardMono component = (EquipCardMono) equipGo.GetComponent(typeof(EquipCardMono));
            EquipData data = new EquipData(listDataById, 2);
            // Fresh runs before the data is assigned and FreshCard runs after it, so the card
            // draws from data that has already been refreshed.
            data.Fresh();
            component.mData = data;
            component.FreshCard();
            return equipGo;
        }

        /// <summary>
        /// Builds the square equipment icon under root. The equipment's quality drives both the
        /// around and under frames, its pos chooses the slot sprite through GetEquipType, and its
        /// skill_icon names the texture. The label is always x plus the count, so a count of 0
        /// shows x0. Press-down goes through ShowItemInfoWinHeroSoulCard, which opens
        /// ePopUpWinFrame with a PressParaEquip that holds the table row and the item.
        /// </summary>
        public static GameObject MakeEquipCardSquare(itemInfo item, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareEquipment.prefab", true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            equipment_info.equipment_info_data dataById = equipment_info.GetDataById(item.item_id);
            icon.transform.Find("around").gameObject.GetComponent<EquipUnderHandler>().SetState(dataById.quality);
            icon.transform.Find("under").gameObject.GetComponent<EquipUnderHandler>().SetState(dataById.quality);
            icon.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = GetEquipType(dataById.pos);
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "x" + item.num.ToString();
            icon.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = "UI/Textures/EquipmentIcon/" + dataById.skill_icon;
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressParaEquip para = new PressParaEquip {
                    _data = dataById,
                    item = item
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinHeroSoulCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds a full fragment card under root from prefab_EquipFrag with the quality string
        /// inserted. The FragData wraps a cellMap of the id and count, loads its own item info
        /// through InitPropInfoById, and FragCardMono draws it in FreshCard.
        /// </summary>
        public static GameObject MakeEquipFragCard(int itemId, int num, GameObject root)
        {
            equipment_info.equipment_info_data equipInfoById = Formula_cs.GetEquipInfoById(itemId);
            string str = string.Format(prefab_EquipFrag, UtilForFrame.GetQualityStr((EQuality) equipInfoById.quality));
            AssetRef goRef = IResFact.Inst().LoadAssetImmediately(str, true);
            GameObject equipGo = UnityEngine.Object.Instantiate(goRef.Asset) as GameObject;
            if (goRef == null)
            {
                Logger.Assert(false, "Load EquipFrag Null!  MackEquipFragCard");
                return null;
            }
            equipGo.transform.parent = root.transform;
            equipGo.transform.localPosition = new Vector3(0f, 0f, -7f);
            equipGo.transform.localScale = new Vector3(1f, 1f, 1f);
            FragCardMono component = (FragCardMono) equipGo.GetComponent(typeof(FragCardMono));
            // The count reaches FragData through a cellMap, the same pair type that the list
            // overload of ForwardGetGiftFrame accepts.
            FragData data = new FragData(new cellMap { id = itemId, num = num }, 2);
            data.InitPropInfoById(itemId);
            component.mData = data;
            component.FreshCard();
            return equipGo;
        }

        /// <summary>
        /// Builds the square fragment icon from two rows. The fragment's own row drives the frames,
        /// the slot sprite and the popup data. The row of the whole piece, found through
        /// dataById.whole, supplies the texture through its skill_icon. A fragment row with type 7
        /// draws into the Icon child. Any other type activates a child named by the fragment's own
        /// skill_icon and draws into that, so the prefab must contain a child with that name.
        /// </summary>
        public static GameObject MakeEquipFragSquare(itemInfo item, GameObject root)
        {
            equipment_info.equipment_info_data dataById = equipment_info.GetDataById(item.item_id);
            equipment_info.equipment_info_data data2 = equipment_info.GetDataById(dataById.whole);
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(FRAG_ITEM, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.Find("around").gameObject.GetComponent<EquipUnderHandler>().SetState(dataById.quality);
            icon.transform.Find("under").gameObject.GetComponent<EquipUnderHandler>().SetState(dataById.quality);
            icon.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = GetEquipType(dataById.pos);
            if (7 == dataById.type)
            {
                icon.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = "UI/Textures/EquipmentIcon/" + data2.skill_icon;
            }
            else
            {
                icon.transform.FindChild(dataById.skill_icon).gameObject.SetActive(true);
                icon.transform.FindChild(dataById.skill_icon).GetComponent<UITextureWrap>().textureFileName = "UI/Textures/EquipmentIcon/" + data2.skill_icon;
            }
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "x" + item.num.ToString();
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressParaEquip para = new PressParaEquip {
                    _data = dataById,
                    item = item
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinHeroSoulCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds the exp square with the same layout as energy. Its press parameter is a
        /// PressParaExp that carries num, and the text popup opens through ShowItemInfoWinGoldCard.
        /// </summary>
        public static GameObject MakeExp(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(EXP, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = (num == 0) ? string.Empty : num.ToString();
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressParaExp para = new PressParaExp {
                    item_num = num
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinGoldCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds the gem square. Its popup parameter carries text 101116 as the title, the same id
        /// GetGiftDes returns for gems.
        /// </summary>
        public static GameObject MakeGem(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(DIAMOND, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = (num == 0) ? string.Empty : num.ToString();
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressParaGem para = new PressParaGem {
                    sTitle = MLangMgr.Inst().GetText(101116)
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinGoldCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds the glory coin square, which has no press handler, like the arena coin.
        /// </summary>
        public static GameObject MakeGloryCoin(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GLORYICON, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = (num == 0) ? string.Empty : num.ToString();
            return icon;
        }

        /// <summary>
        /// Builds the gold square. Its popup title is text 101115, the same id GetGiftDes uses for
        /// gold.
        /// </summary>
        public static GameObject MakeGold(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GOLD, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = (num == 0) ? string.Empty : num.ToString();
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressParaGold para = new PressParaGold {
                    sTitle = MLangMgr.Inst().GetText(101115)
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinGoldCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds the square card for one of the player's heroes at 1.4 scale and fills in the
        /// suit, number, portrait and level. It passes level, star, quality, member count and grade
        /// to CardAttrAttachPicMono, which the prefab must carry. No press handler is attached.
        /// </summary>
        public static GameObject MakeHeroCard(RoleData rd, GameObject root)
        {
            string imageName = "UI/Prefab/Icon/SquareCard.prefab";
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(imageName, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
            icon.transform.FindChild("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(rd.cardInfoData.suits);
            icon.transform.FindChild("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);
            ((UITextureWrap) icon.transform.FindChild("Icon").GetComponent(typeof(UITextureWrap))).textureFileName = "UI/Textures/Potrait/" + rd.roleHeroInfo.icon_name + "_L";
            icon.transform.FindChild("LV_num").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();
            CardAttrAttachPicMono component = (CardAttrAttachPicMono) icon.gameObject.GetComponent(typeof(CardAttrAttachPicMono));
            component.SetInfo(rd.cardListData.level, rd.cardListData.star, rd.cardListData.quality, rd.cardListData.member_num, rd.cardListData.grade);
            // For example, star 2 gives 3 loops, which hide star5, star4 and star3. Each star
            // child is looked up without a null check, so the prefab must contain every star that
            // gets hidden.
            int num = 5 - rd.cardListData.star;
            for (int index = 0; index < num; index++)
            {
                icon.transform.FindChild("star" + (5 - index).ToString()).gameObject.SetActiveRecursively(false);
            }
            return icon;
        }

        /// <summary>
        /// Builds the same square card from a table row instead of player data, at scale one and
        /// with member count 0. The press parameter holds the table row itself, so the popup sees
        /// the row's own level and stars.
        /// </summary>
        public static GameObject MakeHeroCard(all_cards_info.all_cards_info_data data, GameObject root)
        {
            string imageName = "UI/Prefab/Icon/SquareCard.prefab";
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(imageName, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.FindChild("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);
            icon.transform.FindChild("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            ((UITextureWrap) icon.transform.FindChild("Icon").GetComponent(typeof(UITextureWrap))).textureFileName = "UI/Textures/Potrait/" + Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L";
            icon.transform.FindChild("LV_num").gameObject.GetComponent<UILabel>().text = data.level.ToString();
            CardAttrAttachPicMono component = (CardAttrAttachPicMono) icon.gameObject.GetComponent(typeof(CardAttrAttachPicMono));
            component.SetInfo(data.level, data.star, data.quality, 0, data.grade);
            int num = 5 - data.star;
            for (int index = 0; index < num; index++)
            {
                icon.transform.FindChild("star" + (5 - index).ToString()).gameObject.SetActiveRecursively(false);
            }
            BtnPressMonoHandler pressHandler = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != pressHandler)
            {
                PressParaHeroCard para = new PressParaHeroCard {
                    _data = data
                };
                pressHandler.SetPara(para);
                pressHandler.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinHeroCard));
                pressHandler.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds or refills a hero card for a PVE form. Passing card reuses that object and skips
        /// the load; either way it is moved under root and reset to z -7 and scale one. The form's
        /// level, star, quality and grade drive the attribute pictures when CardAttrAttachPicMono
        /// is present, and UtilForFrame.ShowCardStart sets the stars instead of the loop the other
        /// overloads use.
        /// </summary>
        public static GameObject MakeHeroCard(pve_form_info.pve_form_info_data data, GameObject root, GameObject card = null)
        {
            if (null == card)
            {
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareCard.prefab", true);
                assetRef.AddRef();
                card = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            }
            card.transform.parent = root.transform;
            CardAttrAttachPicMono component = (CardAttrAttachPicMono) card.GetComponent(typeof(CardAttrAttachPicMono));
            if (null != component)
            {
                component.SetInfo(data.level, data.star, data.quality, 0, data.grade);
            }
            card.transform.localPosition = new Vector3(0f, 0f, -7f);
            card.transform.localScale = new Vector3(1f, 1f, 1f);
            card.transform.FindChild("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);
            card.transform.FindChild("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            ((UITextureWrap) card.transform.FindChild("Icon").GetComponent(typeof(UITextureWrap))).textureFileName = "UI/Textures/Potrait/" + Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L";
            card.transform.FindChild("LV_num").gameObject.GetComponent<UILabel>().text = data.level.ToString();
            UtilForFrame.ShowCardStart(card, data.star);
            BtnPressMonoHandler pressHandler = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != pressHandler)
            {
                // A copy of the card row takes the form's level, star, quality and grade, so the
                // info window shows the enemy's actual strength and the cached row keeps its own.
                all_cards_info.all_cards_info_data row = Formula_cs.GetAllCardsInfoById(data.card_id);
                // The constructor takes the row's fields by position, so any change to the fields
                // of all_cards_info_data, or to their order, must be repeated here and in
                // MakeSoldierSquareIcon.
                all_cards_info.all_cards_info_data allCardsInfoById = new all_cards_info.all_cards_info_data(row.id, row.card_id, row.card_type, row.name, row.description, row.suits, row.num, row.quality, row.level, row.grade, row.grade_exp, row.star, row.hero_id, row.army_id, row.army_num, row.card_soul_id, row.whole_card_id, row.available);
                allCardsInfoById.level = data.level;
                allCardsInfoById.star = data.star;
                allCardsInfoById.quality = data.quality;
                allCardsInfoById.grade = data.grade;
                PressParaHeroCard para = new PressParaHeroCard {
                    _data = allCardsInfoById
                };
                pressHandler.SetPara(para);
                pressHandler.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinHeroCard));
                pressHandler.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return card;
        }

        /// <summary>
        /// Builds an item square from an itemInfo, and the label shows num as is, including 0.
        /// Presses open ePopUpSimpleWinFrame through ShowItemInfo, with a PressItem that holds the
        /// row, the item and the row's description text as the title.
        /// </summary>
        public static GameObject MakeItemSquare(itemInfo item, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareItem.prefab", true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item_info.item_info_data dataById = item_info.GetDataById(item.item_id);
            icon.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = "UI/Textures/ItemIcon/" + dataById.icon;
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = item.num.ToString();
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressItem para = new PressItem {
                    _data = dataById,
                    item = item,
                    sTitle = MLangMgr.Inst().GetText(dataById.des)
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfo));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Works like MakeItemSquare but takes a bare id and count. A count of 0 leaves the label
        /// empty, and the itemInfo for the popup is put together here.
        /// </summary>
        public static GameObject MakeItemSquareCard(int id, int num, GameObject root, EIconSizeType size = EIconSizeType.big)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareItem.prefab", true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item_info.item_info_data dataById = item_info.GetDataById(id);
            icon.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = "UI/Textures/ItemIcon/" + dataById.icon;
            if (num != 0)
            {
                icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num.ToString();
            }
            else
            {
                icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            itemInfo info = new itemInfo {
                item_id = id,
                num = num
            };
            if (null != component)
            {
                PressItem para = new PressItem {
                    _data = dataById,
                    item = info,
                    sTitle = MLangMgr.Inst().GetText(dataById.des)
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfo));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds a square item-frame icon with either an item picture or an equipment picture, and
        /// attaches no press handler. With isItem the texture is the item row's icon. Without it,
        /// the equipment row's whole field names another equipment row, and that row's skill_icon
        /// is used. The label is written only for a positive num; otherwise it keeps the prefab's
        /// text.
        /// </summary>
        public static GameObject MakePeopCard(int id, GameObject root, int num = 0, bool isItem = false)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareItem.prefab", true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            item_info.item_info_data dataById = null;
            equipment_info.equipment_info_data data2 = null;
            string str = string.Empty;
            if (isItem)
            {
                str = "UI/Textures/ItemIcon/";
                dataById = item_info.GetDataById(id);
            }
            else
            {
                str = "UI/Textures/EquipmentIcon/";
                data2 = equipment_info.GetDataById(id);
            }
            // Only the row loaded in the branch above is non-null, and the conditional reads only
            // that one.
            icon.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = str + (isItem ? dataById.icon : Formula_cs.GetEquipInfoById(data2.whole).skill_icon);
            if (num > 0)
            {
                icon.transform.FindChild("Label").GetComponent<UILabel>().text = num.ToString();
            }
            return icon;
        }

        /// <summary>
        /// Fills an existing quest row. need_count 1 measures progress against obj_num, and any
        /// other value measures it against obj_length. The count text is clamped between 0 and the
        /// target, while the bar has a floor of 0.001 and no cap here. For example, with obj_num
        /// 10, done 12 reads 10/10 with a bar value of 1.2, and done 0 reads 0/10 at 0.001. A
        /// finished quest shows only the reward button; an open one shows GoTo when
        /// Formula_cs.ShowMissionGoTo allows it.
        /// </summary>
        public static void MakeQuest(MissionData data, GameObject root)
        {
            root.transform.Find("GameObject/name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.task_name);
            root.transform.Find("GameObject/content").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.task_obj);
            bool done = data.done;
            if (data.data.need_count == 1)
            {
                root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = Mathf.Min(Mathf.Max(0, data.mission.done), data.data.obj_num).ToString() + "/" + data.data.obj_num.ToString();
                root.transform.Find("GameObject/Progress Bar").gameObject.GetComponent<UISlider>().sliderValue = Mathf.Max(0.001f, ((float) data.mission.done) / ((float) data.data.obj_num));
            }
            else
            {
                root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = Mathf.Min(Mathf.Max(0, data.mission.done), data.data.obj_length).ToString() + "/" + data.data.obj_length.ToString();
                root.transform.Find("GameObject/Progress Bar").gameObject.GetComponent<UISlider>().sliderValue = Mathf.Max(0.001f, ((float) data.mission.done) / ((float) data.data.obj_length));
            }
            if (done)
            {
                root.transform.Find("GameObject/GoTo").gameObject.SetActiveRecursively(false);
                root.transform.Find("GameObject/getgift").gameObject.SetActiveRecursively(true);
            }
            else
            {
                bool showGoTo = Formula_cs.ShowMissionGoTo(data.data);
                if (showGoTo)
                {
                    root.transform.Find("GameObject/GoTo").gameObject.SetActiveRecursively(true);
                    // The mission id is stored as text in the GoTo button's EventMsg.
                    root.transform.Find("GameObject/GoTo").gameObject.GetComponent<BtnMonoHandler>().EventMsg = data.mission.id.ToString();
                }
                else
                {
                    root.transform.Find("GameObject/GoTo").gameObject.SetActiveRecursively(false);
                }
                root.transform.Find("GameObject/getgift").gameObject.SetActiveRecursively(false);
            }
            int rewardId = data.data.id1;
            if (rewardId != 0)
            {
                // Quest rewards use the big size, so an item reward comes out as
                // MakeQuestItemSquareCard at 0.7 scale, while daily quests use the quarter-scale
                // small version. Only the first reward slot is filled here.
                DrawSmallWidgetByID(rewardId, root.transform.Find("GameObject/root1").gameObject, EIconSizeType.big);
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = data.data.num1.ToString();
            }
            else
            {
                root.transform.Find("GameObject/x1").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = string.Empty;
            }
        }

        /// <summary>
        /// Item icon for quest rows, with 0.7 scale, z +7, an empty label and no press handler.
        /// </summary>
        public static GameObject MakeQuestItemSquareCard(int id, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(PROP_ITEM, true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 7f);
            icon.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            item_info.item_info_data dataById = item_info.GetDataById(id);
            ((UITextureWrap) icon.transform.FindChild("Icon").GetComponent(typeof(UITextureWrap))).textureFileName = "UI/Textures/ItemIcon/" + dataById.icon;
            icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
            return icon;
        }

        /// <summary>
        /// Builds a full rune card under root. The picture path is UI/Textures/ItemIcon/Rune_, plus
        /// the suit resource name from UtilForFrame.GetSuitsResName, plus .png. fight_text shows
        /// runeNum, and name shows the localised rune name. Position and scale are not reset after
        /// parenting.
        /// </summary>
        public static GameObject MakeRuneCard(int runeId, int runeNum, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/Rune_Card.prefab", true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            string str = "UI/Textures/ItemIcon/Rune_";
            rune_info.rune_info_data runeInfo = Formula_cs.GetRuneInfo(runeId);
            string suitsResName = UtilForFrame.GetSuitsResName((ESuit) runeInfo.suits);
            str = str + suitsResName + ".png";
            icon.transform.FindChild("Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = str;
            icon.transform.FindChild("fight_text").gameObject.GetComponent<UILabel>().text = runeNum.ToString();
            icon.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(runeInfo.name);
            return icon;
        }

        /// <summary>
        /// Builds or refills a rune square. With createNewOne true, a new SquareSuit icon is made
        /// under root and its label set to x plus the count. With false, root itself is treated as
        /// the icon and no label is written. The rune texture goes into an Icon child, a head
        /// child, or both, whichever exist. Presses on root open the rune popup with a
        /// PressParaRune that holds the row, the id and the count.
        /// </summary>
        public static GameObject MakeRuneSquareCard(int runeId, int num, GameObject root, bool createNewOne = true)
        {
            GameObject icon = null;
            icon = root;
            if (createNewOne)
            {
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareSuit.prefab", true);
                assetRef.AddRef();
                icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                icon.transform.parent = root.transform;
                icon.transform.localPosition = new Vector3(0f, 0f, 0f);
                icon.transform.localScale = new Vector3(1f, 1f, 1f);
                icon.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "x" + num.ToString();
            }
            string str = "UI/Textures/ItemIcon/Rune_";
            rune_info.rune_info_data runeInfo = Formula_cs.GetRuneInfo(runeId);
            string suitsResName = UtilForFrame.GetSuitsResName((ESuit) runeInfo.suits);
            str = str + suitsResName + ".png";
            if (null != icon.transform.FindChild("Icon"))
            {
                icon.transform.FindChild("Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = str;
            }
            if (null != icon.transform.FindChild("head"))
            {
                icon.transform.FindChild("head").gameObject.GetComponent<UITextureWrap>().textureFileName = str;
            }
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressParaRune rune = new PressParaRune {
                    _data = runeInfo,
                    item_id = runeId,
                    item_num = num
                };
                component.SetPara(rune);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinRuneCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Points tex at the hero's large portrait, the _L variant of the role's icon name.
        /// </summary>
        public static void MakeSmallTexCard(all_cards_info.all_cards_info_data data, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            tex.textureFileName = "UI/Textures/Potrait/" + Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L";
        }

        /// <summary>
        /// Points tex at the equipment row's skill_icon texture in the EquipmentIcon folder.
        /// </summary>
        public static void MakeSmallTexEquipment(itemInfo item, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            equipment_info.equipment_info_data dataById = equipment_info.GetDataById(item.item_id);
            tex.textureFileName = "UI/Textures/EquipmentIcon/" + dataById.skill_icon;
        }

        /// <summary>
        /// The four resource textures sit in the UI/Textures/Potrait folder beside the hero
        /// portraits, each under a fixed name.
        /// </summary>
        public static void MakeSmallTexExp(UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            tex.textureFileName = "UI/Textures/Potrait/exp";
        }

        public static void MakeSmallTexGem(UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            tex.textureFileName = "UI/Textures/Potrait/gem";
        }

        public static void MakeSmallTexGold(UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            tex.textureFileName = "UI/Textures/Potrait/gold";
        }

        public static void MakeSmallTexPower(UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            tex.textureFileName = "UI/Textures/Potrait/power";
        }

        /// <summary>
        /// Soldier cards take their head icon from the role of army_id, not hero_id.
        /// </summary>
        public static void MakeSmallTexSoldier(all_cards_info.all_cards_info_data data, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            tex.textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(Formula_cs.GetRoleInfo(data.army_id).icon_name);
        }

        /// <summary>
        /// Soul cards take the large head icon of the hero's role.
        /// </summary>
        public static void MakeSmallTexSoul(all_cards_info.all_cards_info_data data, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            tex.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(data.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
        }

        /// <summary>
        /// Builds the same Rune_ texture path as MakeRuneCard and MakeRuneSquareCard, from the
        /// rune's suit.
        /// </summary>
        public static void MakeSmallTexSuit(int id, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            string str = "UI/Textures/ItemIcon/Rune_";
            rune_info.rune_info_data runeInfo = Formula_cs.GetRuneInfo(id);
            string suitsResName = UtilForFrame.GetSuitsResName((ESuit) runeInfo.suits);
            str = str + suitsResName + ".png";
            tex.textureFileName = str;
        }

        /// <summary>
        /// Card widget in small or big size, without level, stars or a press handler. The prefab
        /// comes from GetIconNameBySize: small gives Small_Card.prefab, and big gives
        /// SquareCard.prefab, the HERO_CARD path.
        /// </summary>
        public static GameObject MakeSmallWidgetCard(all_cards_info.all_cards_info_data data, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Card.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            icon.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);
            icon.transform.Find("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            ((UITextureWrap) icon.transform.FindChild("Icon").GetComponent(typeof(UITextureWrap))).textureFileName = "UI/Textures/Potrait/" + Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L";
            return icon;
        }

        /// <summary>
        /// Bare diamond widget; big resolves to SquareDiamond.prefab, the DIAMOND path, and no
        /// label or handler is set.
        /// </summary>
        public static GameObject MakeSmallWidgetDiamond(GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Diamond.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            return icon;
        }

        /// <summary>
        /// Equipment widget with only its skill_icon texture, and no frames, count or handler.
        /// </summary>
        public static GameObject MakeSmallWidgetEquipment(itemInfo item, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Equipment.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            equipment_info.equipment_info_data dataById = equipment_info.GetDataById(item.item_id);
            ((UITextureWrap) icon.transform.FindChild("Icon").GetComponent(typeof(UITextureWrap))).textureFileName = "UI/Textures/EquipmentIcon/" + dataById.skill_icon;
            return icon;
        }

        /// <summary>
        /// Bare exp widget; big resolves to the EXP path.
        /// </summary>
        public static GameObject MakeSmallWidgetExp(GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Exp.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            return icon;
        }

        /// <summary>
        /// Bare gold widget; big resolves to the GOLD path.
        /// </summary>
        public static GameObject MakeSmallWidgetGold(GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Gold.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            return icon;
        }

        /// <summary>
        /// Bare power widget; big resolves to SquarePower.prefab, the ENERGY path.
        /// </summary>
        public static GameObject MakeSmallWidgetPower(GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Power.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            return icon;
        }

        /// <summary>
        /// Soldier widget with the head icon of the army role; big resolves to the SOLDIER_CARD
        /// path.
        /// </summary>
        public static GameObject MakeSmallWidgetSoldier(all_cards_info.all_cards_info_data data, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Soldier.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            (icon.transform.FindChild("Icon").gameObject.GetComponent("UITextureWrap") as UITextureWrap).textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(Formula_cs.GetRoleInfo(data.army_id).icon_name);
            return icon;
        }

        /// <summary>
        /// Soul widget with the hero's large head, card number and suit sprite; big resolves to the
        /// SOUL_CARD path.
        /// </summary>
        public static GameObject MakeSmallWidgetSoul(all_cards_info.all_cards_info_data data, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Soul.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            ((UITextureWrap) icon.transform.FindChild("head").GetComponent(typeof(UITextureWrap))).textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(data.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
            icon.transform.Find("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            icon.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);
            return icon;
        }

        /// <summary>
        /// Rune widget with the suit-based Rune_ texture; big resolves to the RUNE_CARD path.
        /// </summary>
        public static GameObject MakeSmallWidgetSuit(int id, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize("Suit.prefab", size), true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, 0f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            string str = "UI/Textures/ItemIcon/Rune_";
            rune_info.rune_info_data runeInfo = Formula_cs.GetRuneInfo(id);
            string suitsResName = UtilForFrame.GetSuitsResName((ESuit) runeInfo.suits);
            str = str + suitsResName + ".png";
            icon.transform.FindChild("Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = str;
            return icon;
        }

        /// <summary>
        /// Builds a soldier card under root from a SoldierCardData. data.id serves as the role id
        /// for the name and head icon, and data.num becomes the fight_text value. Position and
        /// scale stay as parenting leaves them.
        /// </summary>
        public static GameObject MakeSoldierCard(SoldierCardData data, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/Soldier_Card.prefab", true);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.FindChild("army_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetRoleInfo(data.id).role_name);
            icon.transform.FindChild("fight_text").gameObject.GetComponent<UILabel>().text = data.num.ToString();
            Debug.Log("Soldier ID : " + data.id.ToString());
            (icon.transform.FindChild("Portrait").gameObject.GetComponent("UITextureWrap") as UITextureWrap).textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(Formula_cs.GetRoleInfo(data.id).icon_name);
            return icon;
        }

        /// <summary>
        /// Builds or refills a soldier square; with createNewOne false, root is the icon. The
        /// label, if present, shows x plus num. isEnemy selects the enemy icon by the army role's
        /// suit instead of its head icon. The attribute pictures receive the row's level, star,
        /// quality, army_num and grade, not num. Presses open the soldier popup with the row and
        /// num, and isEnemy is not copied into that parameter here.
        /// </summary>
        public static GameObject MakeSoldierCard(all_cards_info.all_cards_info_data data, int num, GameObject root, bool isEnemy = false, bool createNewOne = true)
        {
            GameObject icon = null;
            icon = root;
            if (createNewOne)
            {
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(SOLDIER_CARD, true);
                assetRef.AddRef();
                icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                icon.transform.parent = root.transform;
                icon.transform.localPosition = new Vector3(0f, 0f, 0f);
                icon.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            if (null != icon.transform.FindChild("Label"))
            {
                icon.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "x" + num.ToString();
            }
            if (null != icon.transform.FindChild("Icon"))
            {
                (icon.transform.FindChild("Icon").gameObject.GetComponent("UITextureWrap") as UITextureWrap).textureFileName = isEnemy ? UtilForFrame.GetEnemySoldierIconBySuit(Formula_cs.GetRoleInfo(data.army_id).suits) : UtilForFrame.GetSoldierHeadIconByIconName(Formula_cs.GetRoleInfo(data.army_id).icon_name);
            }
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != icon.transform.FindChild("under"))
            {
                // Uses the under child's own CardAttrAttachPicMono when it has one.
                CardAttrAttachPicMono underMono = icon.transform.FindChild("under").GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono;
                if (null != underMono)
                {
                    underMono.SetInfo(data.level, data.star, data.quality, data.army_num, data.grade);
                }
            }
            if (null != icon.transform.FindChild("square"))
            {
                // When a square child exists, the CardAttrAttachPicMono on the icon itself is
                // used, not the one on square.
                CardAttrAttachPicMono squareMono = icon.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono;
                if (null != squareMono)
                {
                    squareMono.SetInfo(data.level, data.star, data.quality, data.army_num, data.grade);
                }
            }
            if (null != component)
            {
                PressParaSoldierCard para = new PressParaSoldierCard {
                    _data = data,
                    item_num = num
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinSoldierCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Builds or refills the shared soldier square for a PVE form. It returns null before
        /// creating anything when the army role is missing, and passing itemGo reuses that object.
        /// The form's quality drives the square and under frames, enemy picks the suit-based enemy
        /// icon, and the form's member_num goes to both the attribute pictures and the popup.
        /// </summary>
        public static GameObject MakeSoldierSquareIcon(pve_form_info.pve_form_info_data formData, GameObject root, bool enemy = false, GameObject itemGo = null)
        {
            role_info.role_info_data roleInfo = Formula_cs.GetRoleInfo(formData.army_id);
            if (roleInfo == null)
            {
                return null;
            }
            if (null == itemGo)
            {
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareSoldierCommon.prefab", true);
                assetRef.AddRef();
                itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            }
            itemGo.transform.parent = root.transform;
            itemGo.transform.localScale = Vector3.one;
            itemGo.transform.localPosition = Vector3.zero;
            // square and under are looked up here without a null check, so the prefab or itemGo
            // must contain both.
            itemGo.transform.Find("square").gameObject.GetComponent<EquipUnderHandler>().SetState(formData.quality);
            itemGo.transform.Find("under").gameObject.GetComponent<EquipUnderHandler>().SetState(formData.quality);
            (itemGo.transform.FindChild("Icon").gameObject.GetComponent("UITextureWrap") as UITextureWrap).textureFileName = enemy ? UtilForFrame.GetEnemySoldierIconBySuit(roleInfo.suits) : UtilForFrame.GetSoldierHeadIconByIconName(roleInfo.icon_name);
            if (null != itemGo.transform.FindChild("square"))
            {
                CardAttrAttachPicMono attrMono = itemGo.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono;
                if (null != attrMono)
                {
                    attrMono.SetInfo(formData.level, formData.star, formData.quality, formData.member_num, formData.grade);
                }
            }
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                // This applies the same overwrite as for hero cards: a copy of the looked-up card
                // row takes the form's level, star, quality and grade before it is handed to the
                // info window.
                all_cards_info.all_cards_info_data row = Formula_cs.GetAllCardsInfoById(formData.card_id);
                all_cards_info.all_cards_info_data allCardsInfoById = new all_cards_info.all_cards_info_data(row.id, row.card_id, row.card_type, row.name, row.description, row.suits, row.num, row.quality, row.level, row.grade, row.grade_exp, row.star, row.hero_id, row.army_id, row.army_num, row.card_soul_id, row.whole_card_id, row.available);
                allCardsInfoById.level = formData.level;
                allCardsInfoById.star = formData.star;
                allCardsInfoById.quality = formData.quality;
                allCardsInfoById.grade = formData.grade;
                PressParaSoldierCard para = new PressParaSoldierCard {
                    _data = allCardsInfoById,
                    item_num = formData.member_num,
                    isEnemy = enemy
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinSoldierCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return itemGo;
        }

        /// <summary>
        /// Builds or refills a soul square; with createNewOne false, root is the icon. A head child
        /// is required, because only its UITextureWrap is null-checked. Label, suit and suit_num
        /// are each filled only if present. Presses open ePopUpWinFrame with the row and num.
        /// </summary>
        public static GameObject MakeSoulCard(all_cards_info.all_cards_info_data data, int num, GameObject root, bool createNewOne = true)
        {
            GameObject icon = null;
            icon = root;
            if (createNewOne)
            {
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(SOUL_CARD, true);
                assetRef.AddRef();
                icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                icon.transform.parent = root.transform;
                icon.transform.localPosition = new Vector3(0f, 0f, -7f);
                icon.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            if (null != (icon.transform.FindChild("head").GetComponent(typeof(UITextureWrap)) as UITextureWrap))
            {
                (icon.transform.FindChild("head").GetComponent(typeof(UITextureWrap)) as UITextureWrap).textureFileName = "UI/Textures/Potrait/" + Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L";
            }
            if (null != icon.transform.Find("Label"))
            {
                icon.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "x" + num.ToString();
            }
            if (null != icon.transform.Find("suit"))
            {
                icon.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);
            }
            if (null != icon.transform.Find("suit_num"))
            {
                icon.transform.Find("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            }
            BtnPressMonoHandler component = (BtnPressMonoHandler) root.GetComponent(typeof(BtnPressMonoHandler));
            if (null != component)
            {
                PressParaHeroSoulCard para = new PressParaHeroSoulCard {
                    _data = data,
                    item_num = num
                };
                component.SetPara(para);
                component.AttachDelePressDown(new EventDelegatePressDown(UICommonUtil.ShowItemInfoWinHeroSoulCard));
                component.AttachDelePressUp(new EventDelegatePressUp(UICommonUtil.CloseItemInfoWin));
            }
            return icon;
        }

        /// <summary>
        /// Ignores event_base and sends a new Event_NewbieGachaSelectCardEnd through the event
        /// factory.
        /// </summary>
        public static void NewbieGachaEnd(EventBase event_base)
        {
            Util.Event_NewbieGachaSelectCardEnd data = new Util.Event_NewbieGachaSelectCardEnd();
            IEventFactory.GetInstance().SendEvent(data);
        }

        /// <summary>
        /// Marks a home feature as clicked locally and tells the server; eNone does nothing. The
        /// local flag sits at the feature's value minus one, so a feature with value 5 sets
        /// first_click_btn[4] and sends Id 5. The flag is set before the reply arrives and stays
        /// set if the server answers with an error. Only an OK reply replaces the list, through
        /// UpdateFirstClickFeature.
        /// </summary>
        public static void NoticeServerFirstClickNewFeature(EHomeFeature feature)
        {
            if (feature != EHomeFeature.eNone)
            {
                LocalUserData.GetInstance().first_click_btn[((int) feature) - 1] = 1;
                // The screen stays blocked until the reply arrives, whatever its code.
                UIUtil.BlockScreenForWaiting(true);
                CTSfeatureOpen open = new CTSfeatureOpen {
                    Id = (int) feature
                };
                // The callback parses the reply into STCfeatureOpen first, and
                // UpdateFirstClickFeature then receives the Features list the server returned.
                SocketClient.ShareInstance().SendMsg(open, delegate (JsonObject jd) {
                    STCfeatureOpen result = new STCfeatureOpen();
                    result.Parse(jd);
                    UIUtil.BlockScreenForWaiting(false);
                    if (result.code == ErrorCode.OK)
                    {
                        LocalUserData.GetInstance().UpdateFirstClickFeature(result.Features);
                    }
                });
            }
        }

        /// <summary>
        /// Handles the first click on equipment slots 1 to 6. idx selects eEquipmentPos1 to
        /// eEquipmentPos6, and the notice is sent only when IsFirstClickFeature returns true for
        /// that slot. For idx 1, first_click_btn[30] is set directly before the shared call, which
        /// then sets the slot at the feature's value minus one. Any other idx does nothing.
        /// </summary>
        public static void NoticeServerFirstClickNewFeatureEquipmentPos1(int idx)
        {
            if ((idx == 1) && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos1))
            {
                LocalUserData.GetInstance().first_click_btn[30] = 1;
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos1);
            }
            if ((idx == 2) && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos2))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos2);
            }
            if ((idx == 3) && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos3))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos3);
            }
            if ((idx == 4) && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos4))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos4);
            }
            if ((idx == 5) && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos5))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos5);
            }
            if ((idx == 6) && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos6))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos6);
            }
        }

        /// <summary>
        /// Button callback for buying gold. When the purchase count has reached gold_sum_times, the
        /// player gets tip 50040 if VIPData.UpgradeVIP returns true, or else an OK and cancel box
        /// whose OK goes to PayFrame.ClickOK. Otherwise the confirm frame is pushed with
        /// ForwardFrame and given the price, the quantity, the remaining count and the total; for
        /// example, 3 of 10 used passes 7 remaining. Unlike OnBuyPower, it leaves is_show_mode
        /// alone.
        /// </summary>
        public static void OnBuyGold(GameObject go, UnityEngine.Object obj, string command)
        {
            GoodData good = LocalUserData.GetInstance().good;
            if (good.gold_current_times >= good.gold_sum_times)
            {
                if (VIPData.GetInstance().UpgradeVIP())
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(50040), EMsgBoxType.eTips, null, null);
                }
                else
                {
                    string text = MLangMgr.Inst().GetText(91099);
                    // Message 101159 receives three arguments: the gold name text, the current
                    // purchase count and the gold name text again.
                    string message = MLangMgr.Inst().GetTextById(101159, new string[] { text, good.gold_current_times.ToString(), text });
                    string textLinkBtnNo = MLangMgr.Inst().GetText(101158);
                    MessageBox.ShowCustomBtn(message, EMsgBoxType.eOkAndCancelBtn, new MessageBox.OnClickMsgBtnCB(PayFrame.ClickOK), null, string.Empty, textLinkBtnNo);
                }
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eConfirmPurchaseFrame, false);
                ConfirmPurchaseFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eConfirmPurchaseFrame) as ConfirmPurchaseFrame;
                GoodData data2 = LocalUserData.GetInstance().good;
                frame.UpdateUI(EHomeGoodType.eBuyGold, data2.gold_price, data2.gold_quantity, data2.gold_sum_times - data2.gold_current_times, data2.gold_sum_times);
            }
        }

        /// <summary>
        /// Opens the gold purchase confirmation as a modal in show mode, without checking purchase
        /// counts. A gold_price of 0xf423f, which is 999999 in decimal, shows message 50040 with an
        /// OK button instead.
        /// </summary>
        public static void OnBuyGoldByMode()
        {
            if (LocalUserData.GetInstance().good.gold_price == 0xf423f)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(50040), EMsgBoxType.eOkBtn, null, null);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eConfirmPurchaseFrame, false);
                ConfirmPurchaseFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eConfirmPurchaseFrame) as ConfirmPurchaseFrame;
                GoodData good = LocalUserData.GetInstance().good;
                frame.UpdateUI(EHomeGoodType.eBuyGold, good.gold_price, good.gold_quantity, good.gold_sum_times - good.gold_current_times, good.gold_sum_times);
                frame.is_show_mode = true;
            }
        }

        /// <summary>
        /// Power counterpart of OnBuyGold, using the energy fields and name text 91100. Its
        /// arguments default to null, so it can be called directly. Here the confirm frame opens
        /// through ShowModal, and is_show_mode is set after UpdateUI.
        /// </summary>
        public static void OnBuyPower(GameObject go = null, UnityEngine.Object obj = null, string command = null)
        {
            GoodData good = LocalUserData.GetInstance().good;
            if (good.energy_current_times >= good.energy_sum_times)
            {
                if (VIPData.GetInstance().UpgradeVIP())
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(50040), EMsgBoxType.eTips, null, null);
                }
                else
                {
                    string text = MLangMgr.Inst().GetText(91100);
                    string message = MLangMgr.Inst().GetTextById(101159, new string[] { text, good.energy_current_times.ToString(), text });
                    string textLinkBtnNo = MLangMgr.Inst().GetText(101158);
                    MessageBox.ShowCustomBtn(message, EMsgBoxType.eOkAndCancelBtn, new MessageBox.OnClickMsgBtnCB(PayFrame.ClickOK), null, string.Empty, textLinkBtnNo);
                }
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eConfirmPurchaseFrame, false);
                ConfirmPurchaseFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eConfirmPurchaseFrame) as ConfirmPurchaseFrame;
                GoodData data2 = LocalUserData.GetInstance().good;
                frame.UpdateUI(EHomeGoodType.eBuyPower, data2.energy_price, data2.energy_quantity, data2.energy_sum_times - data2.energy_current_times, data2.energy_sum_times);
                frame.is_show_mode = true;
            }
        }

        public static void OnHome2PlayerInfo(GameObject go, UnityEngine.Object obj, string command)
        {
            // ePlayerInfoFrame is opened with Active, without being pushed onto the frame stack.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePlayerInfoFrame);
        }

        /// <summary>
        /// Routes to OnBuyGold with null for the three button arguments.
        /// </summary>
        public static void OnNotEnoughGold()
        {
            OnBuyGold(null, null, null);
        }

        /// <summary>
        /// Builds a quick-fight item icon from the item table under root, at z -7. The prefab is
        /// Small_QuickFight.prefab, the QUICKFIGHT path, for both sizes. size only decides the
        /// second argument to LoadAssetImmediately: true for small and false otherwise, while the
        /// other loads in this class pass true.
        /// </summary>
        public static GameObject PeopCard(int id, GameObject root, UICommonUtil.EIconSizeType size)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/Small_QuickFight.prefab", size == EIconSizeType.small);
            assetRef.AddRef();
            GameObject icon = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            icon.transform.parent = root.transform;
            icon.transform.localPosition = new Vector3(0f, 0f, -7f);
            icon.transform.localScale = new Vector3(1f, 1f, 1f);
            string str = "UI/Textures/ItemIcon/";
            item_info.item_info_data dataById = item_info.GetDataById(id);
            icon.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = str + dataById.icon;
            return icon;
        }

        /// <summary>
        /// Resets the card list frame's selection: it clears the chosen cards, sets the selected
        /// count to 0, turns off show-alone mode and sets cur_tab back to 1. The frame is cast with
        /// as and used directly, so it must exist.
        /// </summary>
        public static void ResetSelected()
        {
            RoleListFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardListFrame) as RoleListFrame;
            frame.ClearSelected();
            frame.ResetNumSelected(0);
            frame.DisenableShowAlone();
            frame.cur_tab = 1;
        }

        /// <summary>
        /// Sets one component under root by type name, and the child at childPath must carry the
        /// named component. The value is turned into text with ToString. For UISlider that text is
        /// parsed back with float.Parse, which throws on non-numbers and follows the current
        /// culture; for example, 0.5f becomes the text 0.5 and then 0.5 on the slider. Unknown type
        /// names raise an assert. A missing child throws, while a missing component reaches the
        /// null-safe setter and is skipped.
        /// </summary>
        public static void SetCompValue(string childPath, object value, GameObject root, string typeName)
        {
            switch (typeName)
            {
                case "UISlider":
                {
                    UISlider slider = root.transform.FindChild(childPath).GetComponent(typeof(UISlider)) as UISlider;
                    SetSliderValue(slider, float.Parse(value.ToString()));
                    break;
                }
                case "UILabel":
                {
                    UILabel label = root.transform.FindChild(childPath).GetComponent(typeof(UILabel)) as UILabel;
                    SetLabelText(label, value.ToString());
                    break;
                }
                case "UITextureWrap":
                {
                    UITextureWrap texWrap = root.transform.FindChild(childPath).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
                    SetTexWrap(texWrap, value.ToString());
                    break;
                }
                default:
                    Logger.Assert(false, " SetCompValue not support this type:" + typeName);
                    break;
            }
        }

        /// <summary>
        /// Null-safe label setter that ignores a null label.
        /// </summary>
        public static void SetLabelText(UILabel label, string str)
        {
            if (null == label)
            {
                return;
            }
            label.text = str;
        }

        /// <summary>
        /// Null-safe slider setter that keeps the value at 0.001 or more. 0 and negatives become
        /// 0.001, 0.4 stays 0.4, and values above 1 are not reduced here.
        /// </summary>
        public static void SetSliderValue(UISlider slider, float value)
        {
            if (null == slider)
            {
                return;
            }
            slider.sliderValue = Mathf.Max(0.001f, value);
        }

        /// <summary>
        /// Null-safe texture setter that ignores a null wrap.
        /// </summary>
        public static void SetTexWrap(UITextureWrap texWrap, string texName)
        {
            if (null == texWrap)
            {
                return;
            }
            texWrap.textureFileName = texName;
        }

        /// <summary>
        /// Puts the GUIDE_HALO indicator over a 3D object, using the same screen-space projection
        /// and parenting as GuideHandPos, and logs _name first.
        /// </summary>
        public static GameObject Show3DNewFeatureHalo(string _name, Transform _tran_3D, Camera _camera, Transform _tran_ui)
        {
            Debug.Log(_name);
            Vector3 position = _tran_3D.Find(_name).position;
            position = _camera.WorldToScreenPoint(position);
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GUIDE_HALO, true);
            GameObject halo = UnityEngine.Object.Instantiate(assetRef.Asset) as GameObject;
            position = new Vector3(position.x, position.y, 0f);
            position = UICamera.mainCamera.ScreenToWorldPoint(position);
            halo.transform.position = position;
            halo.transform.parent = _tran_ui.parent.parent;
            halo.transform.localScale = Vector3.one;
            return halo;
        }

        /// <summary>
        /// Shows the assistant popup with one text id, ignoring 0 and -1. The text is set first.
        /// With show_mode, mClickToDeactive is set and the popup opens as a modal. Without it,
        /// mClickToDeactive is cleared and the frame is activated without the modal call and
        /// brought to the front.
        /// </summary>
        public static void ShowAssistant(int langTextId, bool show_mode = false)
        {
            if ((langTextId == 0) || (langTextId == -1))
            {
                return;
            }
            AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUpFrame) as AssistantPopUpFrame;
            frame.SetText(langTextId);
            if (show_mode)
            {
                frame.mClickToDeactive = true;
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eAssistantPopUpFrame, true);
            }
            else
            {
                frame.mClickToDeactive = false;
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopUpFrame);
                GUIFrameMgrFactory.GetInstance().BringToFront((int)GUIFrameID.eAssistantPopUpFrame, true);
            }
        }

        /// <summary>
        /// List version of ShowAssistant that ignores a null or empty list and hands the list to
        /// SetText by reference. The show_mode handling is the same as in the single-id overload.
        /// </summary>
        public static void ShowAssistant(ref List<int> text_list, bool show_mode = false)
        {
            if ((text_list == null) || (text_list.Count == 0))
            {
                return;
            }
            AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUpFrame) as AssistantPopUpFrame;
            frame.SetText(ref text_list);
            if (show_mode)
            {
                frame.mClickToDeactive = true;
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eAssistantPopUpFrame, true);
            }
            else
            {
                frame.mClickToDeactive = false;
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopUpFrame);
                GUIFrameMgrFactory.GetInstance().BringToFront((int)GUIFrameID.eAssistantPopUpFrame, true);
            }
        }

        /// <summary>
        /// Places the guide hand effect at _tran's origin in local space, at z -2000, the pos_z
        /// value, scaled by HAND_SCALE_X and HAND_SCALE_Y.
        /// </summary>
        public static GameObject ShowHand(string name, Transform _tran, int type = 1)
        {
            string imageName = "Effect/FX_UI_guide.prefab";
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(imageName, true);
            assetRef.AddRef();
            GameObject hand = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            hand.transform.parent = _tran;
            hand.transform.localPosition = new Vector3(0f, 0f, -2000f);
            hand.transform.localScale = new Vector3(HAND_SCALE_X, HAND_SCALE_Y, 1f);
            return hand;
        }

        /// <summary>
        /// Places the guide hand under root at local z, with w and h as its x and y scale. It does
        /// not read the HAND_SCALE values and does not call AddRef on the loaded asset.
        /// </summary>
        public static GameObject ShowHandOnListItem(GameObject root, float w, float h, float z)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("Effect/FX_UI_guide.prefab", true);
            GameObject hand = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            hand.transform.parent = root.transform;
            hand.transform.localPosition = new Vector3(0f, 0f, z);
            hand.transform.localScale = new Vector3(w, h, 1f);
            return hand;
        }

        /// <summary>
        /// Press-down handler for item squares. The parameter is stored on ePopUpSimpleWinFrame
        /// before the frame opens. When para.frame_type is eCheckIn the frame opens as a modal, and
        /// for any other type it is pushed with ForwardFrame. The ten ShowItemInfo* methods below
        /// repeat this pattern: the energy, exp, gem and gold versions use ePopUpTextWinFrame, and
        /// the rest use ePopUpWinFrame.
        /// </summary>
        public static void ShowItemInfo(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpSimpleWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpSimpleWinFrame) as PopUpSimpleWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpSimpleWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpSimpleWinFrame, true);
            }
        }

        public static void ShowItemInfoFragSoulCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpWinFrame) as PopUpWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpWinFrame, true);
            }
        }

        public static void ShowItemInfoWinEnergyCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpTextWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpTextWinFrame) as PopUpTextWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpTextWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpTextWinFrame, true);
            }
        }

        public static void ShowItemInfoWinEquipCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpWinFrame) as PopUpWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpWinFrame, true);
            }
        }

        public static void ShowItemInfoWinExpCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpTextWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpTextWinFrame) as PopUpTextWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpTextWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpTextWinFrame, true);
            }
        }

        public static void ShowItemInfoWinGemCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpTextWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpTextWinFrame) as PopUpTextWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpTextWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpTextWinFrame, true);
            }
        }

        /// <summary>
        /// The gold, gem, energy and exp square makers attach this one as their press-down handler.
        /// </summary>
        public static void ShowItemInfoWinGoldCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpTextWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpTextWinFrame) as PopUpTextWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpTextWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpTextWinFrame, true);
            }
        }

        /// <summary>
        /// The MakeHeroCard overloads that take a table row or a PVE form attach this one.
        /// </summary>
        public static void ShowItemInfoWinHeroCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpWinFrame) as PopUpWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpWinFrame, true);
            }
        }

        /// <summary>
        /// Soul squares and the equipment and fragment squares attach this one.
        /// </summary>
        public static void ShowItemInfoWinHeroSoulCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpWinFrame) as PopUpWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpWinFrame, true);
            }
        }

        /// <summary>
        /// MakeRuneSquareCard attaches this one.
        /// </summary>
        public static void ShowItemInfoWinRuneCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpWinFrame) as PopUpWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpWinFrame, true);
            }
        }

        /// <summary>
        /// Both soldier square makers attach this one.
        /// </summary>
        public static void ShowItemInfoWinSoldierCard(Welvavex.Logic.UI.MonoHandler.PressParaBase para)
        {
            PopUpWinFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpWinFrame) as PopUpWinFrame;
            frame.para = para;
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePopUpWinFrame, false);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpWinFrame, true);
            }
        }

        /// <summary>
        /// When LocalUserData holds at least one pending new feature, records in_where on the
        /// unlock frame, activates it and returns true. With an empty list it returns false and
        /// opens nothing.
        /// </summary>
        public static bool ShowNewFeature(NewFeatureUnlockFrame.EInWhere in_where)
        {
            if ((LocalUserData.GetInstance().NEW_FEATURE_LIST.Count > 0) && (LocalUserData.GetInstance().NEW_FEATURE_LIST != null))
            {
                NewFeatureUnlockFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eNewFeatureUnlockFrame) as NewFeatureUnlockFrame;
                frame.in_where = in_where;
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eNewFeatureUnlockFrame);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places the halo indicator at root's origin at local z -10, scaled by HAND_SCALE_X and
        /// HAND_SCALE_Y.
        /// </summary>
        public static GameObject ShowNewFeatureHalo(Transform root)
        {
            string imageName = "UI/Prefab/Icon/Indicator003.prefab";
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(imageName, true);
            assetRef.AddRef();
            GameObject halo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            halo.transform.parent = root;
            halo.transform.localPosition = new Vector3(0f, 0f, -10f);
            halo.transform.localScale = new Vector3(HAND_SCALE_X, HAND_SCALE_Y, 1f);
            return halo;
        }

        /// <summary>
        /// Shows or hides the child btn_name of tran together with all its descendants, and the
        /// child must exist.
        /// </summary>
        public static void ShowOrHideUIBtn(Transform tran, string btn_name, bool is_show)
        {
            GameObject gameObject = tran.Find(btn_name).gameObject;
            gameObject.SetActiveRecursively(is_show);
        }

        /// <summary>
        /// Fills the production panel of a PVP stage, and any UI argument may be null, in which
        /// case it is skipped. Formula_cs.GetPvpStageOutcome gives the stored output, which is
        /// compared with output_capacity. Stages with an output_period of 60 or more show a rate
        /// scaled by 60, and shorter periods show output_num per period. The gold icon shows only
        /// for output_type 1 and the diamond icon only for output_type 2, so other types hide both.
        /// </summary>
        public static void ShowPvpStageProductInfo(StageListData stageListData, UISlider curCapSlider, UILabel capacity, UILabel prodSpeed, UISprite iconGold, UISprite iconDiamond, UILabel unit)
        {
            EMoneyType moneyType = EMoneyType.eNone;
            int outcome = 0;
            float capacityValue = stageListData.stageInfoData.output_capacity;
            Formula_cs.GetPvpStageOutcome(stageListData, out outcome, out moneyType);
            if (null != curCapSlider)
            {
                // outcome is an int and capacityValue a float, so this is float division. For
                // example, outcome 150 with capacity 100 gives 1.5, which is clamped to 1. A
                // capacity of 0 gives Infinity for a positive outcome, which is clamped to 1, and
                // NaN for an outcome of 0, which passes both checks unchanged.
                float value = outcome / capacityValue;
                if (value > 1f)
                {
                    value = 1f;
                }
                if (value < 0f)
                {
                    value = 0f;
                }
                curCapSlider.sliderValue = value;
            }
            if (null != capacity)
            {
                // capacityValue is formatted as a float, so a capacity of 100 prints as 100 and
                // 12.5 prints as 12.5.
                capacity.text = string.Format("{0}/{1}", outcome, capacityValue);
            }
            if (unit != null)
            {
                if (stageListData.stageInfoData.output_period >= 60)
                {
                    unit.text = "/" + MLangMgr.Inst().GetText(70233);
                }
                else
                {
                    unit.text = "/" + stageListData.stageInfoData.output_period.ToString() + MLangMgr.Inst().GetText(70234);
                }
            }
            if (null != prodSpeed)
            {
                string speed = string.Empty;
                if (stageListData.stageInfoData.output_period >= 60)
                {
                    // For example, output_num 30 with output_period 120 gives 30 / 120 * 60 = 15.
                    // The int cast truncates, so 7 per 120 gives 3.
                    speed = ((int) ((((float) stageListData.stageInfoData.output_num) / ((float) stageListData.stageInfoData.output_period)) * 60f)).ToString();
                }
                else
                {
                    speed = stageListData.stageInfoData.output_num.ToString();
                }
                prodSpeed.text = speed;
            }
            if (null != iconGold)
            {
                iconGold.enabled = 1 == stageListData.stageInfoData.output_type;
            }
            if (null != iconDiamond)
            {
                iconDiamond.enabled = 2 == stageListData.stageInfoData.output_type;
            }
        }

        /// <summary>
        /// Reports whether a home feature is unlocked and can explain why not. A feature missing
        /// from feature_unlock_info logs an error and returns false. For a locked feature with
        /// show_msg true, unlock_type 1 shows feature_unlock_msg with unlock_level as its argument.
        /// Any other type reads unlock_level as a PVE story id and shows text data.msg with that
        /// story's map_id and pos_id. A locked feature returns false whether or not a message is
        /// shown.
        /// </summary>
        public static bool UnlockNewFeature(EHomeFeature feature, bool show_msg = true)
        {
            bool isUnlock = false;
            feature_unlock_info.feature_unlock_info_data data = Formula_cs.IsFeatureUnlock(feature, out isUnlock);
            if (data == null)
            {
                Logger.LogError("error! can not find id=" + ((int) feature) + "in table feature_unlock_info");
                return false;
            }
            int unlock_type = data.unlock_type;
            int unlock_level = data.unlock_level;
            int num = data.msg;
            if (!isUnlock)
            {
                if (show_msg)
                {
                    if (unlock_type == 1)
                    {
                        MessageBox.Show(MLangMgr.Inst().GetTextByAlias("feature_unlock_msg", new string[] { unlock_level.ToString() }), EMsgBoxType.eTips, null, null);
                    }
                    else
                    {
                        int map_id = Formula_cs.GetPVEStoryById(unlock_level).map_id;
                        int pos_id = Formula_cs.GetPVEStoryById(unlock_level).pos_id;
                        MessageBox.Show(MLangMgr.Inst().GetTextById(num, new string[] { map_id.ToString(), pos_id.ToString() }), EMsgBoxType.eTips, null, null);
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the same unlock text that UnlockNewFeature would show, whatever the unlock
        /// state. The table row is used without a null check, so a feature missing from
        /// feature_unlock_info throws NullReferenceException here.
        /// </summary>
        public static string GetUnlockNewFeature(EHomeFeature feature)
        {
            bool isUnlock = false;
            feature_unlock_info.feature_unlock_info_data data = Formula_cs.IsFeatureUnlock(feature, out isUnlock);
            int unlock_type = data.unlock_type;
            int unlock_level = data.unlock_level;
            int num = data.msg;
            if (unlock_type == 1)
            {
                return MLangMgr.Inst().GetTextByAlias("feature_unlock_msg", new string[] { unlock_level.ToString() });
            }
            int map_id = Formula_cs.GetPVEStoryById(unlock_level).map_id;
            int pos_id = Formula_cs.GetPVEStoryById(unlock_level).pos_id;
            return MLangMgr.Inst().GetTextById(num, new string[] { map_id.ToString(), pos_id.ToString() });
        }

        /// <summary>
        /// Sets a slider to currValue / MaxValue, computed in float. An exact 0 becomes 0.001, and
        /// other values pass unclamped: 3 of 4 gives 0.75 and 6 of 4 gives 1.5. A MaxValue of 0
        /// yields Infinity or NaN rather than an exception.
        /// </summary>
        private static void UpDateSprite(UISlider slider, int MaxValue, int currValue)
        {
            float value = Convert.ToSingle(currValue) / Convert.ToSingle(MaxValue);
            value = (value == 0f) ? 0.001f : value;
            slider.sliderValue = value;
        }

        /// <summary>
        /// Refreshes the quest button and user info on the home frame, but only when the frame's
        /// root exists.
        /// </summary>
        public static void UpdateHomeInfo()
        {
            HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
            if (frame.GetRoot() != null)
            {
                UpdateQuestBtn(frame.GetRoot());
                frame.updataUserInfo4UI();
            }
        }

        /// <summary>
        /// Refreshes each main screen that currently has a root. The home frame also redraws its
        /// new-feature halo, and the PVE and PVP map frames refresh their UI and quest callbacks
        /// before their quest buttons. Each frame is fetched with as and dereferenced directly, so
        /// all three must be registered with the frame manager.
        /// </summary>
        public static void UpdateMainInfo()
        {
            HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
            if (frame.GetRoot() != null)
            {
                UpdateQuestBtn(frame.GetRoot());
                frame.updataUserInfo4UI();
                frame.ShowNewFeatureHalo();
            }
            SelectMapFrame mapFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectMapFrame) as SelectMapFrame;
            if (mapFrame.GetRoot() != null)
            {
                mapFrame.RefreshUI();
                mapFrame.OnEventRefreshQuestUICB();
                UpdateQuestBtn(mapFrame.GetRoot());
            }
            SelectPvpMapFrame pvpMapFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectPvpMapFrame) as SelectPvpMapFrame;
            if (pvpMapFrame.GetRoot() != null)
            {
                pvpMapFrame.RefreshUI();
                pvpMapFrame.OnEventRefreshQuestUICB();
                UpdateQuestBtn(pvpMapFrame.GetRoot());
            }
        }

        /// <summary>
        /// Shows only the first mission whose obj_type is 2, then returns. If no such mission
        /// exists, the three widgets are hidden instead, and a later refresh with one shows them
        /// again.
        /// </summary>
        public static void UpdateQuestBtn(GameObject root)
        {
            // These paths are relative to root, so the home frame and both map frames must share
            // the Anchor_RT/QuestBtn/Gift layout. Transform.Find's result is dereferenced at once,
            // so a missing path throws here. The later null checks only cover a path that exists
            // but lacks the component.
            UILabel checkLabel = root.transform.Find("Anchor_RT/QuestBtn/Gift/percent").gameObject.GetComponent<UILabel>();
            UISlider checkNumber = root.transform.Find("Anchor_RT/QuestBtn/Gift/Progress Bar").gameObject.GetComponent<UISlider>();
            UITextureWrap texture = root.transform.Find("Anchor_RT/QuestBtn/Gift/Gift_icon").gameObject.GetComponent<UITextureWrap>();
            foreach (MissionData data in LocalUserData.GetInstance().missions)
            {
                if (data.data.obj_type == 2)
                {
                    checkLabel.text = Mathf.Min(data.data.obj_length, data.mission.done).ToString() + "/" + data.data.obj_length.ToString();
                    // For example, done 3 of obj_length 10 shows 3/10 and a bar of 0.3. The bar is
                    // held between 0.01 and 1, a higher floor than the 0.001 used elsewhere in
                    // this class.
                    checkNumber.sliderValue = Mathf.Max(Mathf.Min(1f, ((float) data.mission.done) / ((float) data.data.obj_length)), 0.01f);
                    int id = data.data.id1;
                    // Only the first reward id is shown, drawn by DrawSmallTex into the existing
                    // texture.
                    DrawSmallTex(id, texture, EIconSizeType.small);
                    checkLabel.gameObject.SetActive(true);
                    checkNumber.gameObject.SetActive(true);
                    texture.gameObject.SetActive(true);
                    return;
                }
            }
            if (null != checkLabel)
            {
                checkLabel.gameObject.SetActive(false);
            }
            if (null != checkNumber)
            {
                checkNumber.gameObject.SetActive(false);
            }
            if (null != texture)
            {
                texture.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The text_* colours are for labels and the pic_* colours for images, and GetGUIColor maps
        /// each of the eight values.
        /// </summary>
        public enum EGUICOLOR
        {
            text_white = 0,
            text_green = 1,
            text_blue = 2,
            text_purple = 3,
            pic_white = 4,
            pic_green = 5,
            pic_blue = 6,
            pic_purple = 7
        }

        /// <summary>
        /// small is 0 and therefore the default, and GetIconNameBySize treats every value other
        /// than small as big.
        /// </summary>
        public enum EIconSizeType
        {
            small = 0,
            big = 1
        }

        /// <summary>
        /// Values for the static LOSE_HOME field, whose starting value is eNone.
        /// </summary>
        public enum ELose2Home
        {
            eNone = 0,
            eLose2HeroUpdate = 1,
            eLose2HeroEvolve = 2,
            eLose2HeroGrowStar = 3,
            eLose2HeroAddSoldier = 4,
            eLose2HeroReforce = 5
        }

        /// <summary>
        /// Members carry explicit, non-contiguous numbers, so an int cast depends on these exact
        /// values rather than on the order of the members.
        /// </summary>
        public enum EUIUnlock
        {
            EHeroLevelUp = 5,
            EHeroEvolve = 6,
            EHeroAddStar = 7,
            EHeroAddSoldier = 8,
            EQuest = 12,
            ECallHero = 13,
            EForceEquipment = 14
        }
    }
}

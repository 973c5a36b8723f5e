/*
 * Shared constants and static predicates for newbie guide steps. The constants give x/z centres
 * and a half-width for legion position checks, hierarchy paths of guide target buttons, home scene
 * object paths with matching indices, and layer names with their resolved layer numbers. The Wait
 * methods poll the scene with GameObject.Find and return true once a target exists; the list
 * variants also need at least one NewbiePlaceholder under the scroll view's Offset node. The
 * OnGroup handlers write canSelected into a CanSelectedLegion event to allow one legion slot or
 * suit, and the level checks compare the unlockable guide ID with the user's.
 */
using System;
using UnityEngine;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Base;
using Welvavex.Base.Event;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.NewbieGuide
{
    public class StepCommon
    {
        /// <summary>
        /// Centre points given as x/z pairs, one pair per named area.
        /// </summary>
        public static float DIAMOND_BATTLE_X_CENTER= 46.0f;
        public static float DIAMOND_BATTLE_Z_CENTER= 35.0f;
        public static float DIAMOND_EMBATTLE_X_CENTER = 28.0f;
        public static float DIAMOND_EMBATTLE_Z_CENTER = -15.0f;
        public static float SPADE_X_CENTER_1 = 8.0f;
        public static float SPADE_Z_CENTER_1 = 63.0f;
        /// <summary>
        /// Half-widths of the box tested in LegionInCenter, so the box spans 20 units along each
        /// axis.
        /// </summary>
        public static float RADIUS_X = 10f;
        public static float RADIUS_Z = 10f;

        /// <summary>
        /// Child paths of guide target buttons inside their windows. Several entries share a path:
        /// the four HERO_ update, star, soldier and evolve entries all point to one button, the two
        /// close buttons share a path, and MAP_PLAY and PVP_LEVEL share one.
        /// </summary>
        public static string OPERATECARD_CLOSE = "AnchorR/closeBtn";
        public static string REINFORCE_FIGHT_NEW = "Btn/Fight";
        public static string EMBATTLE_FIGHT = "BottomRight/Layer1/Fight";
        public static string HERO_UPDATE = "PromotionInfo/UpdateBtn" ;
        public static string HERO_ADDSTAR = "PromotionInfo/UpdateBtn";
        public static string HERO_ADDSOLDIER = "PromotionInfo/UpdateBtn";
        public static string HERO_EVOLVE = "PromotionInfo/UpdateBtn";
        public static string HERO_ADDSTAR_TAB = "Tab/BannerBtn4";
        public static string HERO_ADDSOLDIER_TAB = "Tab/BannerBtn2";
        public static string HERO_EVOLVE_TAB = "Tab/BannerBtn3";
        public static string REINFORCE_FIGHT = "left/Button";
        public static string CARD_LIST_SOUL_TAB = "Banner/BannerBtn2";
        public static string EQUIPSTRENGTHEN_STRENGTHEN = "Down/ControlBtn/Strengthen";
        public static string EQUIPCONTROL_STRENGTHEN = "Down/ControlBtn/FromAttr/Strengthen";
        public static string CARD_EQUIPMENT_SLOT1 = "Item/Item1";
        public static string CARD_EQUIP = "Item/BtnAutoEquip";
        public static string EDIT_BATTLE_FORM_CHANGEHERO1 = "Grid/Grid1";
        public static string EDIT_BATTLE_FORM_CHANGEHERO2 = "Grid/Grid2";
        public static string EDIT_BATTLE_FORM_CHANGEHERO3 = "Grid/Grid3";
        public static string EDIT_BATTLE_FORM_CLOSE = "AnchorR/closeBtn";
        public static string EDIT_BATTLE_FORM_QUICK = "QuickBtn";
        public static string GACHA_CLOSE = "Window/Btn_close";
        public static string GACHA_SELECT_FREE = "SubFrame1/SelectFrame/GachaCard1";
        public static string GACHA_SELECT_FAITH = "SubFrame1/SelectFrame/GachaCard3";
        public static string GACHA_SELECT_GEM = "SubFrame1/SelectFrame/GachaCard2";
        public static string GACHA_CARD1 = "SubFrame2/GachaCard1/GachaCard";
        public static string MAP_LEVEL_HARD = "Anchor_RT/Banner/BannerBtn2";
        public static string MAP_PLAY= "Button/Next_button";
        public static string PVP_LEVEL= "Button/Next_button";
        /// <summary>
        /// The same child paths appear inside the full paths polled by the WaitHome methods further
        /// down, so a change to the home button layout has to update both places.
        /// </summary>
        public static string HOME_BTN_QUEST = "Anchor_RT/QuestBtn";
        public static string HOME_BTN_FORM = "Anchor_RB/Pop/PanelH/GrpH/FormationBtn";
        public static string HOME_BTN_ACTIVITY = "Anchor_RB/Pop/PanelV/GrpV/ActivitiesBtn";
        public static string HOME_BTN_DAILYQUEST = "Anchor_RB/Pop/PanelV/GrpV/DailyQuestBtn";
        public static string HOME_BTN_RING = "Anchor_RB/Pop/PanelH/GrpH/GuardBtn";
        public static string HOME_BTN_ARMY = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
        public static string BATTLE_SKILL1 = "Bottom/Layer1/GroupSelectSoldierBtn/Button1/root";
        public static string BATTLE_SKILL2 = "Bottom/Layer1/GroupSelectSoldierBtn/Button2/root";
        public static string MAP_BACK = "Anchor_LB/Flee";

        /// <summary>
        /// Indices 0 to 5 of the home level objects; each lines up by name with the HOME_ path
        /// below it.
        /// </summary>
        public static int HOME_COIN_INDEX = 0;
        public static int HOME_DIAMOND_INDEX = 1;
        public static int HOME_FAITHTOWER_INDEX = 2;
        public static int HOME_NEWMAP_INDEX = 3;
        public static int HOME_SHOP_INDEX = 4;
        public static int HOME_SUMMON_INDEX = 5;

        public static string HOME_COIN = "HomeRoot/Levels_Group/home/coin";
        public static string HOME_DIAMOND = "HomeRoot/Levels_Group/home/Diamond";
        public static string HOME_FAITHTOWER = "HomeRoot/Levels_Group/home/FaithTower";
        public static string HOME_NEWMAP =  "HomeRoot/Levels_Group/home/NewMap";
        public static string HOME_SHOP = "HomeRoot/Levels_Group/home/Shop";
        public static string HOME_SUMMON = "HomeRoot/Levels_Group/home/Summon"; 

        /// <summary>
        /// Layer names; the LAYER_ fields below resolve them once, when StepCommon's static fields
        /// are first initialised.
        /// </summary>
        public static string S_LAYER_UI = "UI";
        public static string S_LAYER_NEWBIE = "Newbie";
        public static string S_LAYER_SELECTABLE = "selectable";

        /// <summary>
        /// A fixed number used as given, not resolved from a name like the fields after it.
        /// </summary>
        public static int LAYER_MAIN_CAMERA = 1281;
        /// <summary>
        /// NameToLayer returns -1 for a name that is not defined among the project's layers.
        /// </summary>
        public static int LAYER_UI_CAMERA = LayerMask.NameToLayer(S_LAYER_UI);
        public static int LAYER_NEWBIE = LayerMask.NameToLayer(S_LAYER_NEWBIE);
        public static int LAYER_SELECTABLE = LayerMask.NameToLayer(S_LAYER_SELECTABLE);

        public static string QUEST_CLOSE = "Btn_back";
      
       
        /// <summary>
        /// if target x y in the range of  center[c_x - 10f, c_z - 10f] or [c_x + 10f, c_z + 10f]
        /// </summary>
        public static bool LegionInCenter(float x, float z, float c_x, float c_z)
        {
            // All four bounds are strict, so a point exactly on an edge counts as outside. With
            // the DIAMOND_BATTLE centre (46, 35), the point x 50, z 30 passes 36<50<56 and
            // 25<30<45, so the result is true; x 56 fails.
            if (c_x - RADIUS_X < x && x < c_x + RADIUS_X && c_z - RADIUS_Z < z && z < c_z + RADIUS_Z)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the user's level and guide ID from LocalUserData and returns true when the guide
        /// ID unlocked at that level is at least the user's current guide ID. For example, unlock
        /// ID 3 against user ID 3 gives true, and against user ID 4 gives false.
        /// </summary>
        public static Boolean GetGuideIDByLevel()
        {
            int level = LocalUserData.GetInstance().userListData.level;
            int canGuideId = Formula_cs.GetGuideIDByUnlockLevel(level);
            int userGuideId = LocalUserData.GetInstance().userListData.guide_id;
            if (canGuideId >= userGuideId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same check as GetGuideIDByLevel, but it uses the new level carried by the event; eData
        /// must be an Event_PlayerLevelUp or the cast throws.
        /// </summary>
        public static Boolean OnLevelUp(EventDataBase eData)
        {
            Event_PlayerLevelUp data = (Event_PlayerLevelUp)eData;
            int level = data.level;
            int canGuideId = Formula_cs.GetGuideIDByUnlockLevel(level);
            int userGuideId = LocalUserData.GetInstance().userListData.guide_id;
            if (canGuideId >= userGuideId)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Writes canSelected in place on the event, true only for legion number 1; the numbered
        /// handlers that follow differ only in the number, 1 to 5. The cast throws if eData is not
        /// a CanSelectedLegion.
        /// </summary>
        public static void OnGroupCanSelected1(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            if (data.leNum == 1)
            {
                data.canSelected = true;
            }
            else
            {
                data.canSelected = false;
            }
        }
        public static void OnGroupCanSelected2(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            if (data.leNum == 2)
            {
                data.canSelected = true;
            }
            else
            {
                data.canSelected = false;
            }
        }
        public static void OnGroupCanSelected3(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            if (data.leNum == 3)
            {
                data.canSelected = true;
            }
            else
            {
                data.canSelected = false;
            }
        }
        public static void OnGroupCanSelected4(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            if (data.leNum == 4)
            {
                data.canSelected = true;
            }
            else
            {
                data.canSelected = false;
            }
        }
        public static void OnGroupCanSelected5(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            if (data.leNum == 5)
            {
                data.canSelected = true;
            }
            else
            {
                data.canSelected = false;
            }
        }

        /// <summary>
        /// Allows only diamond-suit legions, whatever their number.
        /// </summary>
        public static void OnGroupDaimondCanSelected(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            if (data.suit == Welvavex.Logic.Role.CoDef.ESuit.eDiamond)
            {
                data.canSelected = true;
            }
            else
            {
                data.canSelected = false;
            }
        }
        /// <summary>
        /// Blocks every legion.
        /// </summary>
        public static void OnGroupCanNotSelected(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            data.canSelected = false;
        }
        /// <summary>
        /// Allows only heart-suit legions.
        /// </summary>
        public static void OnGroupHeartCanSelected(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            if (data.suit == Welvavex.Logic.Role.CoDef.ESuit.eHeart)
            {
                data.canSelected = true;
            }
            else
            {
                data.canSelected = false;
            }
        }
        /// <summary>
        /// Returns true once the home UI's army button exists. GameObject.Find sees only active
        /// objects, so a button that is present but inactive still reads as not loaded.
        /// </summary>
        public static Boolean WaitHomeArmyLoaded()
        {  
            GameObject curStageGo =
                GameObject.Find("UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/ArmyBtn");
            if (curStageGo != null)
            {
                return true;
            }
            return false;
        }
        public static Boolean WaitHomeActivityLoaded()
        {
            GameObject curStageGo =
                GameObject.Find("UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelV/GrpV/ActivitiesBtn");
            if (curStageGo != null)
            {
                return true;
            }
            return false;
        }
        public static Boolean WaitHomeDailyQuestLoaded()
        {
            GameObject curStageGo =
                GameObject.Find("UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelV/GrpV/DailyQuestBtn");
            if (curStageGo != null)
            {
                return true;
            }
            return false;
        }
        public static Boolean WaitHomeRingLoaded()
        {
            GameObject curStageGo =
                GameObject.Find("UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/GuardBtn");
            if (curStageGo != null)
            {
                return true;
            }
            return false;
        }
        public static Boolean WaitHomeFormLoaded()
        {
            GameObject curStageGo =
                GameObject.Find("UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/FormationBtn");
            if (curStageGo != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// General form of the polls above, for any name or path passed in.
        /// </summary>
        public static Boolean WaitLoaded(string name)
        {
            GameObject curStageGo =
                GameObject.Find(name);
            if (curStageGo != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// GameObject.Find returns null when the scroll view is not open yet; the poll then
        /// returns false.
        /// </summary>
        public static Boolean WaitCardListLoaded()
        {
            GameObject offsetGo = GameObject.Find("CardListScroll(Clone)/Anchor/Offset");
            if (offsetGo == null)
            {
                return false;
            }
            // GetComponentsInChildren also checks the Offset node itself and, by default, skips
            // inactive children; one placeholder is enough to count as loaded.
            NewbiePlaceholder[] newbiePlaceholder = offsetGo.GetComponentsInChildren<NewbiePlaceholder>();
            if (newbiePlaceholder.Length > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same two-step poll as WaitCardListLoaded, run against the reinforce scroll view.
        /// </summary>
        public static Boolean WaitReinforceListLoaded()
        {
            GameObject offsetGo = GameObject.Find("ReinforceRootScroll(Clone)/Anchor/Offset");
            if (offsetGo == null)
            {
                return false;
            }
            NewbiePlaceholder[] newbiePlaceholder = offsetGo.GetComponentsInChildren<NewbiePlaceholder>();
            if (newbiePlaceholder.Length > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same two-step poll, run against the quest list scroll view.
        /// </summary>
        public static Boolean WaitQuestListLoaded()
        {
            GameObject offsetGo = GameObject.Find("QuestListScroll(Clone)/Anchor/Offset");
            if (offsetGo == null)
            {
                return false;
            }
            NewbiePlaceholder[] newbiePlaceholder = offsetGo.GetComponentsInChildren<NewbiePlaceholder>();
            if (newbiePlaceholder.Length > 0)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Clears the map ID shown on entry, then asks the battle stage to switch to home; the
        /// field is set first so it is already in place whenever the home stage reads it.
        /// </summary>
        public static void OnBattleNeedToHomeClick()
        {
            Welvavex.Logic.Stage.StageHome.GetInstance().showMapIDWhenEnter = 0;
            Welvavex.Logic.Stage.StageBattle.GetInstance().NextStage(Welvavex.Logic.Stage.EStageType.eStageHome);
        }
        /// <summary>
        /// Same two steps as OnBattleNeedToHomeClick; always returns true.
        /// </summary>
        public static Boolean GoToHome()
        {
            Welvavex.Logic.Stage.StageHome.GetInstance().showMapIDWhenEnter = 0;
            Welvavex.Logic.Stage.StageBattle.GetInstance().NextStage(Welvavex.Logic.Stage.EStageType.eStageHome);
            return true;
       
        }

    }
} 

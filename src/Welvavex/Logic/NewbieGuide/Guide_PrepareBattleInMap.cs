/*
 * Builds guide 25, which leads from the home screen's explore building to a map island, then to
 * the stage info play button and the reinforcement frame. There the player fills the fourth
 * formation slot from a hero list and then presses fight. The two path lists are filled first
 * because the constructor hands them to Guide_FightCommon.AppendStepsForEnableBtn, with false, for
 * the reinforcement frame. lockBtns1 covers slots 1 to 3 and leaves slot 4 to the prompt that
 * targets Grid/Grid4. lockBtns2 adds slot 4 for the second visit, when only the fight collider is
 * enabled. The guide id is synced after the hero pick, and the last step is a Step_Goto to
 * eFight6.
 */
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_PrepareBattleInMap : GuideBase
    {
        public const int GUIDE_ID = 25;

        /// <summary>
        /// Card paths under slots 1 to 3 of the reinforcement frame, used for the first
        /// AppendStepsForEnableBtn call; Grid4 is left out because the next prompt targets it.
        /// </summary>
        public List<string> lockBtns1 = new List<string>();
        /// <summary>
        /// The same three paths plus Grid4, used when the reinforcement frame opens again after a
        /// card has been selected from the list.
        /// </summary>
        public List<string> lockBtns2 = new List<string>();
        public Guide_PrepareBattleInMap()
            : base(GUIDE_ID)
        {
            // Both lists are filled here, before any steps are built, so they already hold their
            // paths when the constructor passes them to AppendStepsForEnableBtn further down.
            InitLockBtns1();
            InitLockBtns2();

            stepMgr.AppendGroup();
            Step_Login2Home login2Home = new Step_Login2Home();
            stepMgr.AppendStep(login2Home);
            
            // The group for the home explore-building prompt.
            stepMgr.AppendGroup();

            // 1.开启地图边框
            Step_FrameOpenListener openHomeFrame = new Step_FrameOpenListener();
            openHomeFrame.destFrameId = GUIFrameID.eStageHomeFrame;
            openHomeFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openHomeFrame);
            Step_EnableColliders enable3DBuildingMapColliders = new Step_EnableColliders();
            enable3DBuildingMapColliders._colliderID = ENewbieColliderID.e3DBuildingNewMap;
            stepMgr.AppendStep(enable3DBuildingMapColliders);
            Step_ShowAssistantN3DHand showHand = new Step_ShowAssistantN3DHand();
            showHand.langTextId = 21049;
            showHand.mClickToDeactive = false;
            // This 3D hand is tied to eClick3DBuilding rather than a GUI frame event;
            // _name_go_stage and _name locate the explore building object under Home_LD.
            showHand.desEventId = EEventID.eClick3DBuilding;
            showHand._frame = GUIFrameID.eStageHomeFrame;
            showHand._name_go_stage = "Home_LD";
            showHand._name = "Home_Land/Home_Explore/Building/Normal";
            stepMgr.AppendStep(showHand);
            // A third group starts here and covers the map, stage info, formation, hero-pick and
            // fight steps through to the end.
            stepMgr.AppendGroup();

            Step_FrameOpenListener openMapFrame = new Step_FrameOpenListener();
            openMapFrame.destFrameId = GUIFrameID.eSelectMapFrame;
            openMapFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openMapFrame);
            Step_EnableColliders enable3DMapColliders = new Step_EnableColliders();
            enable3DMapColliders._colliderID = ENewbieColliderID.e3DCommonLevel6;
            stepMgr.AppendStep(enable3DMapColliders);
            // The island prompt is appended after a step listening for eCutScenesCloudFade, which
            // sits right after the map frame listener.
            stepMgr.AppendStep(new Step_EventListener(EEventID.eCutScenesCloudFade));
            Step_ShowAssistantN3DHand homeMapHand = new Step_ShowAssistantN3DHand();
            homeMapHand.langTextId = 21050;
            homeMapHand.mClickToDeactive = false;
            homeMapHand.desEventId = EEventID.eClick3DBuilding;
            homeMapHand._frame = GUIFrameID.eSelectMapFrame;
            homeMapHand._name_go_stage = "HomeRoot";
            homeMapHand._name = "SkyLayer4(isle)/map1/map01/island_small6";
            stepMgr.AppendStep(homeMapHand);

            Step_FrameOpenListener openLevelInfoFrame = new Step_FrameOpenListener();
            openLevelInfoFrame.destFrameId = GUIFrameID.ePveStageInfoFrame;
            openLevelInfoFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openLevelInfoFrame);
            Step_EnableColliders btnLevelInfoColliders = new Step_EnableColliders();
            btnLevelInfoColliders._colliderID = ENewbieColliderID.eSelectMapPlay;
            stepMgr.AppendStep(btnLevelInfoColliders);
            Step_ShowHandBtnClickEventListener btnLevelInfoClickLstener = new Step_ShowHandBtnClickEventListener();
            // This step shows a hand and listens for eSelectMapPlay without any assistant text,
            // unlike the prompts around it that set langTextId.
            btnLevelInfoClickLstener.frameEventId = GUIFrameEventID.eSelectMapPlay;
            btnLevelInfoClickLstener._frameID = GUIFrameID.ePveStageInfoFrame;
            btnLevelInfoClickLstener.hand_root = StepCommon.MAP_PLAY;
            stepMgr.AppendStep(btnLevelInfoClickLstener);

            Step_FrameOpenListener cardListListener = new Step_FrameOpenListener();
            cardListListener.destFrameId = GUIFrameID.eRinforceFrame;
            cardListListener.onDestFrameAfterActived = null;
            stepMgr.AppendStep(cardListListener);
            // A delay of 1000 sits between the reinforcement frame opening and the lock and
            // collider steps.
            stepMgr.AppendStep(new Step_DelayTime() { delayTime = 1000 });
            // 锁定按钮
            Guide_FightCommon.AppendStepsForEnableBtn(stepMgr, lockBtns1, false, GUIFrameID.eRinforceFrame);
            Step_EnableColliders enableEditBattleFormColliders1 = new Step_EnableColliders();
            // Only the big slot-4 hero button is enabled, which matches the Grid/Grid4 hand root
            // of the next prompt.
            enableEditBattleFormColliders1._colliderID = ENewbieColliderID.eEditBattleFormChangeHeroBig4;
            stepMgr.AppendStep(enableEditBattleFormColliders1);
            Step_ShowAssistantNHand step1_0_1_1_1_1 = new Step_ShowAssistantNHand();
            step1_0_1_1_1_1.langTextId = 21071;
            step1_0_1_1_1_1.show_mode = true;
            step1_0_1_1_1_1.mClickToDeactive = true;
            step1_0_1_1_1_1.frameEventId = GUIFrameEventID.eFormFrameChangeTeam;
            step1_0_1_1_1_1._frameID = GUIFrameID.eRinforceFrame;
            // A literal path is used instead of a StepCommon constant; it names the same slot as
            // the Grid4 entry in lockBtns2.
            step1_0_1_1_1_1.hand_root = "Grid/Grid4";
            stepMgr.AppendStep(step1_0_1_1_1_1);

            Step_FrameOpenListener openHeroListListener = new Step_FrameOpenListener();
            // This list is eCardListWithNewbieFrame, not the eCardListFrame of the level-up and
            // star guides, though it reuses their list_name and load condition.
            openHeroListListener.destFrameId = GUIFrameID.eCardListWithNewbieFrame;
            openHeroListListener.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openHeroListListener);
            Step_EnableColliders enableHeroListTypeCollider = new Step_EnableColliders();
            enableHeroListTypeCollider.type = Step_EnableColliders.EnableType.eHeroType;
            stepMgr.AppendStep(enableHeroListTypeCollider);
            // waiting for CardListItemInstance loaded
            stepMgr.AppendStep(new Step_ConditionListener
            {
                conditionCheckCB = StepCommon.WaitCardListLoaded,
            });
            Step_ShowAssistantNShowHandOnListItem step5 = new Step_ShowAssistantNShowHandOnListItem();
            step5.show_mode = true;
            step5.langTextId = 21072;
            step5.mClickToDeactive = true;
            // _index = 4 picks a different list item from the index 2 used by the other card-list
            // guides.
            step5._index = 4;
            step5.frameEventId = GUIFrameEventID.eCardListCardSelect;
            step5.list_name = "CardListScroll(Clone)/Anchor/Offset";
            step5.w = 40f;
            step5.h = 100f;
            step5.z = -500f;
            stepMgr.AppendStep(step5);

            // The sync is placed after the hero pick, so the reopened formation, fight button and
            // goto steps all come after it.
            stepMgr.AppendStep(new Step_SyncGuideID(guideId));

            Step_FrameOpenListener openBattleFormListener = new Step_FrameOpenListener();
            openBattleFormListener.destFrameId = GUIFrameID.eRinforceFrame;
            openBattleFormListener.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openBattleFormListener);
            // A delay of 500 here, against 1000 on the first visit to this frame.
            stepMgr.AppendStep(new Step_DelayTime { delayTime = 500 });

            // 锁定按钮
            Guide_FightCommon.AppendStepsForEnableBtn(stepMgr, lockBtns2, false, GUIFrameID.eRinforceFrame);

            Step_EnableColliders enableEditBattleFormColliders = new Step_EnableColliders();
            // With all four slots in lockBtns2 passed to the lock call, only the reinforcement
            // fight collider is enabled.
            enableEditBattleFormColliders._colliderID = ENewbieColliderID.eReinforcementFight;
            stepMgr.AppendStep(enableEditBattleFormColliders);
            Step_ShowHandBtnClickEventListener btnClickLstener = new Step_ShowHandBtnClickEventListener();
            btnClickLstener.frameEventId = GUIFrameEventID.eReinforceOk;
            btnClickLstener._frameID = GUIFrameID.eRinforceFrame;
            btnClickLstener.hand_root = StepCommon.REINFORCE_FIGHT_NEW;
            stepMgr.AppendStep(btnClickLstener);

            // The last step names eFight6 as the task to continue with.
            stepMgr.AppendStep(new Step_Goto(ENewbieGuideTask.eFight6));
        }

        /// <summary>
        /// Called once from the constructor; a second call would add the same three paths again and
        /// duplicate them.
        /// </summary>
        private void InitLockBtns1()
        {
            lockBtns1.Add("Grid/Grid1/CardBack/background/cardPos/Blue_Prefab(Clone)");
            lockBtns1.Add("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
            lockBtns1.Add("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");
        }

        /// <summary>
        /// Called once from the constructor; it holds the lockBtns1 paths in the same order, plus
        /// Grid4 as a fourth entry.
        /// </summary>
        private void InitLockBtns2()
        {
            lockBtns2.Add("Grid/Grid1/CardBack/background/cardPos/Blue_Prefab(Clone)");
            lockBtns2.Add("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
            lockBtns2.Add("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");
            lockBtns2.Add("Grid/Grid4/CardBack/background/cardPos/Blue_Prefab(Clone)");
        }
    }
}

/*
 * Builds the ordered step list for guide 22 in its constructor. The steps walk the player from the
 * home army button to the card list, then into a card's operate screen, its star tab, the add-star
 * confirm button and finally the close button. Most stages repeat one pattern: a frame-open
 * listener for the target frame, a collider step for the single control to be used, then an
 * assistant-and-hand step bound to the frame event that ends it. The first group holds only the
 * login-to-home step, and the group after it is registered through SetIgnoreGroupIdx.
 */
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_HeroAddStar : GuideBase
    {
        /// <summary>
        /// Passed both to the base constructor and to Step_SyncGuideID near the end, so both refer
        /// to the same guide number.
        /// </summary>
        public const int GUIDE_ID = 22;

        public Guide_HeroAddStar()
            : base(GUIDE_ID)
        {
            // The first group contains only the login-to-home step; the next AppendGroup call
            // opens the group for the guide itself.
            stepMgr.AppendGroup();
            Step_Login2Home login2Home = new Step_Login2Home();
            stepMgr.AppendStep(login2Home);
            // The index AppendGroup returns for the main group goes to SetIgnoreGroupIdx;
            // Guide_HeroLevelup appends its second group without this call.
            SetIgnoreGroupIdx(stepMgr.AppendGroup());

            // 1.首页开启卡牌框
            Step_FrameOpenListener openArmyListener = new Step_FrameOpenListener();
            openArmyListener.destFrameId = GUIFrameID.eStageHomeFrame;
            openArmyListener.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openArmyListener);
            Step_EnableColliders enableHomeFormCollider = new Step_EnableColliders();
            // eHomeFrameArmy is the same collider id that the level-up guide uses for its first
            // stage, paired with the HOME_BTN_ARMY hand root below.
            enableHomeFormCollider._colliderID = ENewbieColliderID.eHomeFrameArmy;
            stepMgr.AppendStep(enableHomeFormCollider);
            Step_ShowAssistantNHand step1_0_0_0_0_0 = new Step_ShowAssistantNHand();
            step1_0_0_0_0_0.langTextId = 21045;
            // mClickToDeactive is false for this home prompt but true for every later assistant
            // prompt in this guide.
            step1_0_0_0_0_0.mClickToDeactive = false;
            // This prompt is tied to the eHome2Troops event raised from the stage home frame.
            step1_0_0_0_0_0.frameEventId = GUIFrameEventID.eHome2Troops;
            step1_0_0_0_0_0._frameID = GUIFrameID.eStageHomeFrame;
            step1_0_0_0_0_0.hand_root = StepCommon.HOME_BTN_ARMY;
            stepMgr.AppendStep(step1_0_0_0_0_0);

            // 2.打开英雄列表
            /*show card list frame*/
            Step_FrameOpenListener openHeroListListener = new Step_FrameOpenListener();
            openHeroListListener.destFrameId = GUIFrameID.eCardListFrame;
            openHeroListListener.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openHeroListListener);
            /*enable colliders in card list frame (group by hero type)*/
            Step_EnableColliders enableHeroListTypeCollider = new Step_EnableColliders();
            // Uses the eHeroType enable mode instead of a single _colliderID, so no collider id is
            // set on this step.
            enableHeroListTypeCollider.type = Step_EnableColliders.EnableType.eHeroType;
            stepMgr.AppendStep(enableHeroListTypeCollider);
            // waiting for CardListItemInstance loaded
            stepMgr.AppendStep(new Step_ConditionListener
            {
                conditionCheckCB = StepCommon.WaitCardListLoaded,
            });
            /*enable colliders in card list frame (i.e. cards)*/
            Step_ShowAssistantNShowHandOnListItem arrowStep2 = new Step_ShowAssistantNShowHandOnListItem();
            arrowStep2.show_mode = true;
            arrowStep2.langTextId = 21046;
            arrowStep2.mClickToDeactive = true;
            // _index = 2 selects the list item the hand is placed on; Guide_HeroLevelup uses the
            // same index and Guide_PrepareBattleInMap uses 4.
            arrowStep2._index = 2;
            arrowStep2.frameEventId = GUIFrameEventID.eCardListCardSelect;
            arrowStep2.list_name = "CardListScroll(Clone)/Anchor/Offset";
            // w, h and z (40, 100, -500) are the same values every guide here uses with this
            // list_name; keep them together if the card list layout changes.
            arrowStep2.w = 40f;
            arrowStep2.h = 100f;
            arrowStep2.z = -500f;
            stepMgr.AppendStep(arrowStep2);

            // 5.点击升级按钮
            Step_FrameOpenListener openUpdateStarListener = new Step_FrameOpenListener();
            openUpdateStarListener.destFrameId = GUIFrameID.eOperateCardFrame;
            openUpdateStarListener.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openUpdateStarListener);
            /*enable colliders in operate card frame*/
            Step_EnableColliders enableUpdateStatColliders = new Step_EnableColliders();
            enableUpdateStatColliders._colliderID = ENewbieColliderID.eNewOperateCardBannerBtn4;
            // AppendStep's returned index for this collider step is handed to SetIgnoreStepIdx,
            // making it the one step in this guide registered that way.
            SetIgnoreStepIdx(stepMgr.AppendStep(enableUpdateStatColliders));

            Step_ShowAssistantNHand step2_1_0_0_0 = new Step_ShowAssistantNHand();
            step2_1_0_0_0.show_mode = true;
            step2_1_0_0_0.langTextId = 21047;
            step2_1_0_0_0.mClickToDeactive = true;
            step2_1_0_0_0.frameEventId = GUIFrameEventID.eOperateCard_Tab;
            // The listener above waits for eOperateCardFrame, while this prompt names
            // eTabFrameBaseImple as its frame together with the eOperateCard_Tab event.
            step2_1_0_0_0._frameID = GUIFrameID.eTabFrameBaseImple;
            step2_1_0_0_0.hand_root = StepCommon.HERO_ADDSTAR_TAB;
            stepMgr.AppendStep(step2_1_0_0_0);

            // 6.点击进阶按钮
            /*show add star frame*/
            Step_FrameOpenListener openHeroUpgradeListener = new Step_FrameOpenListener();
            openHeroUpgradeListener.destFrameId = GUIFrameID.eAddStarFrame;
            openHeroUpgradeListener.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openHeroUpgradeListener);
            /*enable colliders in add star frame*/
            Step_EnableColliders enableGrowStarConfirmCollider = new Step_EnableColliders();
            enableGrowStarConfirmCollider._colliderID = ENewbieColliderID.eAddStarUpdateBtn;
            stepMgr.AppendStep(enableGrowStarConfirmCollider);
            Step_ShowAssistantNHand step1_0_1_1_1_1 = new Step_ShowAssistantNHand();
            step1_0_1_1_1_1.show_mode = true;
            step1_0_1_1_1_1.langTextId = 21048;
            step1_0_1_1_1_1.mClickToDeactive = true;
            step1_0_1_1_1_1.frameEventId = GUIFrameEventID.eGrowStarConfirm;
            step1_0_1_1_1_1._frameID = GUIFrameID.eAddStarFrame;
            step1_0_1_1_1_1.hand_root = StepCommon.HERO_ADDSTAR;
            stepMgr.AppendStep(step1_0_1_1_1_1);

            // The guide id is synced right after the add-star confirm prompt, so the
            // close-collider and close-button steps come after the sync.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));

            //close colliders
            Step_EnableColliders closeCollider = new Step_EnableColliders();
            // Only the operate-card close collider is enabled here, and no frame-open listener
            // precedes it.
            closeCollider._colliderID = ENewbieColliderID.eNewOperateCardClose;
            stepMgr.AppendStep(closeCollider);

            Step_ShowHandBtnClickEventListener exitListenerStep = new Step_ShowHandBtnClickEventListener();
            // The hand sits on the right side of the control under OPERATECARD_CLOSE, and the step
            // is tied to the eFrame_Close event of the tab frame.
            exitListenerStep.hand_side = Step_ShowHand.HandSide.eRight;
            exitListenerStep.frameEventId = GUIFrameEventID.eFrame_Close;
            exitListenerStep._frameID = GUIFrameID.eTabFrameBaseImple;
            exitListenerStep.hand_root = StepCommon.OPERATECARD_CLOSE;
            stepMgr.AppendStep(exitListenerStep);
        }
    }
}

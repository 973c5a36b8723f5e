/*
 * Builds newbie guide 19, which leads from the home screen through the troops and card screens to
 * the evolve tab, the evolve confirm button, and finally the card screen's close button. Steps are
 * appended to stepMgr in sequence, as in the other guides. This constructor also keeps two
 * indexes: the second group goes to SetIgnoreGroupIdx, and the banner collider step goes to
 * SetIgnoreStepIdx, both GuideBase methods. Unlike Guide_AddSoldier, it ends without a Step_Goto.
 * After syncing the guide id, the last step points at the close button and waits for the
 * frame-close event.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_AdvanceHero : GuideBase
    {
        public const int GUIDE_ID = 19;
        public Guide_AdvanceHero()
            : base(GUIDE_ID)
        {
            #region 
            stepMgr.AppendGroup();
            Step_Login2Home s1 = new Step_Login2Home();
            stepMgr.AppendStep(s1);
            // AppendGroup returns the new group's index, which is captured for SetIgnoreGroupIdx.
            int groupIdx = stepMgr.AppendGroup();
            SetIgnoreGroupIdx(groupIdx);

            Step_FrameOpenListener s2 = new Step_FrameOpenListener();
            s2.destFrameId = GUIFrameID.eStageHomeFrame;
            s2.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s2);
            Step_EnableColliders s3 = new Step_EnableColliders();
            s3._colliderID = ENewbieColliderID.eHomeFrameArmy;
            stepMgr.AppendStep(s3);

            // The home-frame prompt matches Guide_AddSoldier's, except for langTextId 21034.
            Step_ShowAssistantNHand s4 = new Step_ShowAssistantNHand();
            s4.langTextId = 21034;
            s4.mClickToDeactive = false;
            s4.frameEventId = GUIFrameEventID.eHome2Troops;
            s4._frameID = GUIFrameID.eStageHomeFrame;
            s4.hand_root = StepCommon.HOME_BTN_ARMY;
            stepMgr.AppendStep(s4);
            #endregion

            #region 进入卡牌界面 选择卡牌
            Step_FrameOpenListener s5 = new Step_FrameOpenListener();
            s5.destFrameId = GUIFrameID.eOperateCard;
            s5.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s5);
            Step_EnableColliders s6 = new Step_EnableColliders();
            // Configured by frame model type ePointsModel rather than a collider id.
            s6.type = EFrameModelType.ePointsModel;
            stepMgr.AppendStep(s6);
            Step_ConditionListener s7 = new Step_ConditionListener();
            s7.conditionCheckCB = StepCommon.WaitCardListLoaded;
            stepMgr.AppendStep(s7);
            // Same card-list pointer as in Guide_AddSoldier: the item at _index 2 under list_name,
            // with langTextId 21030.
            Step_ShowAssistantNShowHandOnListItem s8 = new Step_ShowAssistantNShowHandOnListItem();
            s8.right = true;
            s8.show_mode = true;
            s8.langTextId = 21030;
            s8.mClickToDeactive = true;
            s8._index = 2;
            s8.frameEventId = GUIFrameEventID.eCardListCardSelect;
            s8.list_name = "CardListScroll(Clone)/Anchor/Offset";
            s8.w = 40;
            s8.h = 100;
            s8.z = -500;
            stepMgr.AppendStep(s8);
            Step_FrameOpenListener s9 = new Step_FrameOpenListener();
            s9.destFrameId = GUIFrameID.eTabFrameBaseImple;
            s9.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s9);
            #endregion

            #region 卡牌培养界面
            Step_EnableColliders s10 = new Step_EnableColliders();
            s10._colliderID = ENewbieColliderID.eNewOperateCardBannerBtn3;
            // AppendStep returns the new step's index, which is marked through SetIgnoreStepIdx.
            int tmppp1 = stepMgr.AppendStep(s10);
            SetIgnoreStepIdx(tmppp1);
            // Points at HERO_EVOLVE_TAB in the tab frame and completes on the eOperateCard_Tab
            // event.
            Step_ShowAssistantNHand s11 = new Step_ShowAssistantNHand();
            s11.show_mode = true;
            s11.langTextId = 21036;
            s11.mClickToDeactive = true;
            s11.frameEventId = GUIFrameEventID.eOperateCard_Tab;
            s11._frameID = GUIFrameID.eTabFrameBaseImple;
            s11.hand_root = StepCommon.HERO_EVOLVE_TAB;
            stepMgr.AppendStep(s11);
            // Waits for the evolve frame to open before its button collider is enabled.
            Step_FrameOpenListener s12 = new Step_FrameOpenListener();
            s12.destFrameId = GUIFrameID.eEvolveFrame;
            s12.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s12);
            Step_EnableColliders s13 = new Step_EnableColliders();
            s13._colliderID = ENewbieColliderID.eEvolveUpdateBtn;
            stepMgr.AppendStep(s13);
            // The prompt on the evolve frame is tied to the eEvolutionConfirm frame event at the
            // HERO_EVOLVE hand root.
            Step_ShowAssistantNHand s14 = new Step_ShowAssistantNHand();
            s14.show_mode = true;
            s14.langTextId = 21037;
            s14.mClickToDeactive = true;
            s14.frameEventId = GUIFrameEventID.eEvolutionConfirm;
            s14._frameID = GUIFrameID.eEvolveFrame;
            s14.hand_root = StepCommon.HERO_EVOLVE;
            stepMgr.AppendStep(s14);
            Step_EnableColliders s15 = new Step_EnableColliders();
            s15._colliderID = ENewbieColliderID.eNewOperateCardClose;
            stepMgr.AppendStep(s15);
            #endregion

            // The id is synced before the close-button step rather than as the very last step.
            stepMgr.AppendStep(new Step_SyncGuideID( GUIDE_ID ));
            // Waits for eFrame_Close on the tab frame, with the hand at OPERATECARD_CLOSE and
            // hand_side 2.
            Step_ShowHandBtnClickEventListener s16 = new Step_ShowHandBtnClickEventListener();
            s16.hand_side = 2;
            s16.frameEventId = GUIFrameEventID.eFrame_Close;
            s16._frameID = GUIFrameID.eTabFrameBaseImple;
            s16.hand_root = StepCommon.OPERATECARD_CLOSE;
            stepMgr.AppendStep(s16);
        }
    }
}

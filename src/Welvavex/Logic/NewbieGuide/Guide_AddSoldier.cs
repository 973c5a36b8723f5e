/*
 * Builds newbie guide 21, which leads the player from the home screen into the troops and card
 * screens, onto the add-soldier tab, and through its upgrade button. The constructor only appends
 * steps to stepMgr from GuideBase, in sequence. The first group holds Step_Login2Home; the second
 * holds the listeners, collider enables, assistant prompts and hand pointers. Frame-open listeners
 * wait for each screen before the next steps enable colliders and point at a button. A condition
 * step waits for the card list before a list item is pointed at. The guide ends by syncing its id
 * and going to the eHeroAddStar task.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_AddSoldier : GuideBase
    {
        /// <summary>
        /// Passed both to GuideBase and to Step_SyncGuideID, so the synced id matches the guide's
        /// own.
        /// </summary>
        public const int GUIDE_ID = 21;
        public Guide_AddSoldier()
            : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            Step_Login2Home s1 = new Step_Login2Home();
            stepMgr.AppendStep(s1);
            
            stepMgr.AppendGroup();
            Step_FrameOpenListener s2 = new Step_FrameOpenListener();
            s2.destFrameId = GUIFrameID.eStageHomeFrame;
            s2.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s2);
            Step_EnableColliders s3 = new Step_EnableColliders();
            s3._colliderID = ENewbieColliderID.eHomeFrameArmy;
            stepMgr.AppendStep(s3);

            // The prompt on the home frame is tied to the eHome2Troops frame event, with the hand
            // at HOME_BTN_ARMY and mClickToDeactive false.
            Step_ShowAssistantNHand s4 = new Step_ShowAssistantNHand();
            s4.langTextId = 21040;
            s4.mClickToDeactive = false;
            s4.frameEventId = GUIFrameEventID.eHome2Troops;
            s4._frameID = GUIFrameID.eStageHomeFrame;
            s4.hand_root = StepCommon.HOME_BTN_ARMY;
            stepMgr.AppendStep(s4);
            #region 进入卡牌界面 选择卡牌
            Step_FrameOpenListener s5 = new Step_FrameOpenListener();
            s5.destFrameId = GUIFrameID.eOperateCard;
            s5.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s5);
            Step_EnableColliders s6 = new Step_EnableColliders();
            // Instead of a single collider id, this step is configured by the frame model type
            // ePointsModel.
            s6.type = EFrameModelType.ePointsModel;
            stepMgr.AppendStep(s6);
            Step_ConditionListener s7 = new Step_ConditionListener();
            // StepCommon.WaitCardListLoaded gates the next step, so the list item pointer only
            // runs once the condition holds.
            s7.conditionCheckCB = StepCommon.WaitCardListLoaded;
            stepMgr.AppendStep(s7);
            // _index 2 picks an item of the list found at the list_name path, and the
            // eCardListCardSelect event ties the prompt to selecting a card.
            Step_ShowAssistantNShowHandOnListItem s8 = new Step_ShowAssistantNShowHandOnListItem();
            s8.right = true;
            s8.show_mode = true;
            s8.langTextId = 21041;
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
            s10._colliderID = ENewbieColliderID.eNewOperateCardBannerBtn2;
            stepMgr.AppendStep(s10);
            // Points at HERO_ADDSOLDIER_TAB in the tab frame and listens for eOperateCard_Tab.
            Step_ShowHandBtnClickEventListener s12 = new Step_ShowHandBtnClickEventListener();
            s12.frameEventId = GUIFrameEventID.eOperateCard_Tab;
            s12._frameID = GUIFrameID.eTabFrameBaseImple;
            s12.hand_root = StepCommon.HERO_ADDSOLDIER_TAB;
            stepMgr.AppendStep(s12);
            Step_FrameOpenListener s90 = new Step_FrameOpenListener();
            s90.destFrameId = GUIFrameID.eAddSoldierFrame;
            s90.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s90);
            Step_EnableColliders s91 = new Step_EnableColliders();
            s91._colliderID = ENewbieColliderID.eAddSoldierUpdateBtn;
            stepMgr.AppendStep(s91);
            // Applies b false to the PromotionInfo/DropInfoBtn path in the add-soldier frame
            // before the upgrade prompt runs.
            Step_EnableBtn sa1 = new Step_EnableBtn();
            sa1.b = false;
            sa1._frame = GUIFrameID.eAddSoldierFrame;
            sa1.name = "PromotionInfo/DropInfoBtn";
            stepMgr.AppendStep(sa1);
            // The upgrade prompt on the add-soldier frame is tied to the eAddSoldier frame event
            // and the HERO_ADDSOLDIER hand root.
            Step_ShowAssistantNHand s92 = new Step_ShowAssistantNHand();
            s92.show_mode = true;
            s92.langTextId = 21042;
            s92.mClickToDeactive = true;
            s92.frameEventId = GUIFrameEventID.eAddSoldier;
            s92._frameID = GUIFrameID.eAddSoldierFrame;
            s92.hand_root = StepCommon.HERO_ADDSOLDIER;
            stepMgr.AppendStep(s92);
            // After the upgrade prompt, enables the card screen's close collider.
            Step_EnableColliders s93 = new Step_EnableColliders();
            s93._colliderID = ENewbieColliderID.eNewOperateCardClose;
            stepMgr.AppendStep(s93);
            #endregion

            // The guide id is synced before Step_Goto, so the sync comes earlier in the sequence
            // than the hand-off.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
            // The final step hands over to the eHeroAddStar task.
            stepMgr.AppendStep(new Step_Goto(ENewbieGuideTask.eHeroAddStar));
        }
    }
}

/*
 * Builds guide 29, a faith gacha tutorial, as six step groups that follow the same path as
 * Guide_DiamondGacha with different targets. It goes from home (frame 2) to the gacha building,
 * then selects the faith gacha in frame 39 after a delay of 100. It waits on the card spin start
 * and end, points at the first card and syncs the guide id. The last group closes the gacha frame,
 * waits for frame 2, activates the novice teaching card frame and resets colliders with type 1.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	//1、开启信仰购卡券
	public class Guide_FaithGacha : GuideBase
	{
		public const int GUIDE_ID = 29;
		public Guide_FaithGacha() : base(GUIDE_ID)
		{
			stepMgr.AppendGroup();
            new Step_Login2Home(){}.AppendTo(stepMgr);
			
			stepMgr.AppendGroup();
			var invokeFrame = new Step_FrameOpenListener() { destFrameId = 2 };
			invokeFrame.AppendTo(stepMgr);

            var enableColliders = new Step_EnableColliders() { _colliderID = ENewbieColliderID.e3DBuildingSummon };
            enableColliders.AppendTo(stepMgr);


			var buildingGacha = new Step_ShowAssistantN3DHand()
			{
				right = true,
                show_mode = false,
                langTextId = 21074,
                mClickToDeactive = false,
                desEventId = EEventID.eClick3DBuilding,
                _frame = GUIFrameID.eStageHomeFrame,
                _name_go_stage = "Home_LD",
                _name = "Home_Land/Home_Gacha/Building/Normal"
			};
			buildingGacha.AppendTo(stepMgr);

			stepMgr.AppendGroup();
			var onBtnClickFrameEvent_OpenRolul = new Step_FrameOpenListener() { destFrameId = 39 };
			onBtnClickFrameEvent_OpenRolul.AppendTo(stepMgr);

            // Uses collider eGachaFrameGachaSelect2 and hand root GACHA_SELECT_FAITH, where the
            // diamond guide uses select 3 and GACHA_SELECT_GEM.
            var selectGacha = new Step_EnableColliders() { _colliderID = ENewbieColliderID.eGachaFrameGachaSelect2 };
			selectGacha.AppendTo(stepMgr);

            var delayTime = new Step_DelayTime() { delayTime = 100 };
			delayTime.AppendTo(stepMgr);

			var selectGachaFirst = new Step_ShowAssistantNHand()
			{
				right = true,
				show_mode = false,
				langTextId = 21075,
				mClickToDeactive = false,
				frameEventId = GUIFrameEventID.eGachaSelect,
				_frameID = GUIFrameID.eGachaFrame,
				hand_root = StepCommon.GACHA_SELECT_FAITH
			};
			selectGachaFirst.AppendTo(stepMgr);

                // The extra indentation here is only layout: these steps are appended to stepMgr
                // like the rest, and each AppendGroup starts a new group.
                stepMgr.AppendGroup();
				var spinAnim = new Step_EventListener() { desEventId =  EEventID.eNewbieStartGachaSelectCard };
                spinAnim.AppendTo(stepMgr);

                var enableColliders_1 = new Step_EnableColliders() { _colliderID = ENewbieColliderID.eGachaFrameCardSelect1 };
                enableColliders_1.AppendTo(stepMgr);

                stepMgr.AppendGroup();
                var spinAnimEnd = new Step_EventListener() { desEventId = EEventID.eNewbieStartGachaSelectCardAnimEnd };
                spinAnimEnd.AppendTo(stepMgr);


            // Unlike the diamond guide, no eUpdateCard listener follows this hand, so the guide id
            // sync comes straight after it.
            var openCross = new Step_ShowAssistantNHand()
            {
                right = true,
				show_mode = false,
				 langTextId = 21076,
                 mClickToDeactive = false,
                 frameEventId = GUIFrameEventID.eLuckyDraw,
                 _frameID = GUIFrameID.eGachaFrame,
                 hand_root = StepCommon.GACHA_CARD1
            };
			openCross.AppendTo(stepMgr);


			var guideFinish = new Step_SyncGuideID(GUIDE_ID);
            guideFinish.AppendTo(stepMgr);
            
            stepMgr.AppendGroup();
			var closeWaiting = new Step_EventListener() { desEventId =  EEventID.eNewbieGachaSelectCardEnd };
			closeWaiting.AppendTo(stepMgr);

			var enableBack = new Step_EnableColliders() { _colliderID = ENewbieColliderID.eGachaFrameBack };
			enableBack.AppendTo(stepMgr);

			// This close step has no assistant text, only a hand on GACHA_CLOSE waiting on
			// eFrame_Close.
			var closeFrame = new Step_ShowHandBtnClickEventListener()
                        {
                            frameEventId = GUIFrameEventID.eFrame_Close,
                            _frameID = GUIFrameID.eGachaFrame,
                            hand_root = StepCommon.GACHA_CLOSE
			};
			closeFrame.AppendTo(stepMgr);

            var invokeFrame1 = new Step_FrameOpenListener() { destFrameId = 2 };
			invokeFrame1.AppendTo(stepMgr);
			
			var activeNoviceFrame = new Step_ActiveNoviceFrame() { _frame = GUIFrameID.eNoviceTeachingCard};
			activeNoviceFrame.AppendTo(stepMgr);

			var step_openColliders = new Step_EnableColliders() { type = 1 };
			step_openColliders.AppendTo(stepMgr);
		
		}
	}
}

/*
 * Builds guide 11, a diamond gacha tutorial, as six step groups appended to stepMgr in order. The
 * groups move from home (frame 2) to the gacha building, then to the gacha frame (39) with the gem
 * selection, the card spin start, the spin end with the first card draw and the guide id sync, and
 * finally the closing of the gacha frame. The last group then shows message box 100835 twice, each
 * after a frame 2 listener, and their OK callback AutoForm sends Event_NewbieGoOn. A listener on
 * eNewbieGoOn, an assistant frame, a collider reset and an announcement follow.
 */
using Welvavex.Base.Event;
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	//1、开启钻石抽卡
	public class Guide_DiamondGacha : GuideBase
	{
		public const int GUIDE_ID = 11;
		public Guide_DiamondGacha() : base(GUIDE_ID)
		{
			stepMgr.AppendGroup();
            new Step_Login2Home(){}.AppendTo(stepMgr);
			
			stepMgr.AppendGroup();
			var invokeFrame = new Step_FrameOpenListener() { destFrameId = 2 };
			invokeFrame.AppendTo(stepMgr);

            var enableColliders = new Step_EnableColliders() { _colliderID = ENewbieColliderID.e3DBuildingSummon };
            enableColliders.AppendTo(stepMgr);


			// _name_go_stage and _name name the home-scene objects the 3D hand targets;
			// Guide_FaithGacha uses the same pair.
			var buildingGacha = new Step_ShowAssistantN3DHand() {
				right = true,
				show_mode = false ,
				langTextId = 21024 ,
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
			
			var selectGacha = new Step_EnableColliders() { _colliderID = ENewbieColliderID.eGachaFrameGachaSelect3 };
			selectGacha.AppendTo(stepMgr);

			
            var selectGachaFirst = new Step_ShowHandBtnClickEventListener()
            {
                frameEventId = GUIFrameEventID.eGachaSelect,
                _frameID = GUIFrameID.eGachaFrame,
                hand_root = StepCommon.GACHA_SELECT_GEM
            };
            selectGachaFirst.AppendTo(stepMgr);

            stepMgr.AppendGroup();
            var startSpinAnim = new Step_EventListener() { desEventId =  EEventID.eNewbieStartGachaSelectCard };
			startSpinAnim.AppendTo(stepMgr);
			
			

			// This collider is enabled in the spin-start group, so it is already on before the
			// next group points the hand at GACHA_CARD1.
			var enableColliders_1 = new Step_EnableColliders() { _colliderID = ENewbieColliderID.eGachaFrameCardSelect1 };
			enableColliders_1.AppendTo(stepMgr);

			stepMgr.AppendGroup();
			var startSpinAnimEnd = new Step_EventListener() { desEventId =  EEventID.eNewbieStartGachaSelectCardAnimEnd };
			startSpinAnimEnd.AppendTo(stepMgr);
			
			
			var showAssistantPopUpFrame = new Step_ShowAssistantNHand() {  
				right = true , 
                langTextId = 21025,
				mClickToDeactive = false,
				frameEventId = GUIFrameEventID.eLuckyDraw ,
				_frameID =  GUIFrameID.eGachaFrame ,
				hand_root = StepCommon.GACHA_CARD1
			};
			showAssistantPopUpFrame.AppendTo(stepMgr);
			
			// The eUpdateCard handler is UICommonUtil.AutoForm, not this class's private AutoForm.
			var waitCard = new Step_EventListener() { desEventId = EEventID.eUpdateCard , onReceiveEvent = UICommonUtil.AutoForm} ;
			waitCard.AppendTo(stepMgr);
			
            // The guide id is synced right after the card update and before the closing group, so
            // the remaining steps still run after it.
            var guideFinish = new Step_SyncGuideID(GUIDE_ID);
            guideFinish.AppendTo(stepMgr);

			stepMgr.AppendGroup();

			var closeWaiting = new Step_EventListener() { desEventId =  EEventID.eNewbieGachaSelectCardEnd };
			closeWaiting.AppendTo(stepMgr);

			var enableBack = new Step_EnableColliders() { _colliderID = ENewbieColliderID.eGachaFrameBack };
			enableBack.AppendTo(stepMgr);

			// No right flag is set here, unlike the earlier hands in this guide.
			var showRight = new Step_ShowAssistantNHand() {  
				langTextId = 21026 , mClickToDeactive = false,
				hand_side = 2,
				frameEventId = GUIFrameEventID.eFrame_Close,
				_frameID = GUIFrameID.eGachaFrame,
				hand_root = StepCommon.GACHA_CLOSE
			};
			showRight.AppendTo(stepMgr);

			var invokeFrame1 = new Step_FrameOpenListener() { destFrameId = 2 };
			invokeFrame1.AppendTo(stepMgr);

			// Both message boxes share id 100835 and the AutoForm callback, and each is preceded
			// by its own frame 2 listener.
			var mercuryStep = new Step_ShowMessageBox()
			{
				msg_id = 100835,
				type = EMsgBoxType.eOkBtn
                , okCb = AutoForm
			};
			mercuryStep.AppendTo(stepMgr);

			var invokeFrame2 = new Step_FrameOpenListener() { destFrameId = 2 };
			invokeFrame2.AppendTo(stepMgr);

			var marsStep = new Step_ShowMessageBox()
			{
				msg_id = 100835,
				type = EMsgBoxType.eOkBtn
                , okCb = AutoForm
			};
			marsStep.AppendTo(stepMgr);

			 
			// The OK callbacks above send Event_NewbieGoOn, and this step listens for
			// EEventID.eNewbieGoOn.
			var waitGoOn = new Step_EventListener() { desEventId = EEventID.eNewbieGoOn } ;
			waitGoOn.AppendTo(stepMgr);

			var showAssistantFrame = new Step_ShowAssistantFrame() { langTextId = 21093 ,mClickToDeactive = true };
			showAssistantFrame.AppendTo(stepMgr);

			var step_openColliders = new Step_EnableColliders() { type = 1 };
			step_openColliders.AppendTo(stepMgr);
			
			var close = new Step_FrameOpenListener() { destFrameId = 2};
			close.AppendTo(stepMgr);

			var plotframe = new Step_ShowAnnounce();
			plotframe.AppendTo(stepMgr);
		}

        /// <summary>
        /// Creates a new Event_NewbieGoOn on each call and sends it through the event factory
        /// instance.
        /// </summary>
        private void AutoForm()
        {
            var _event = new Event_NewbieGoOn();
            IEventFactory.GetInstance().SendEvent(_event);
        }
	}
}

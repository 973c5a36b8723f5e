/*
 * Builds guide 8 as three step groups appended to stepMgr in order. The first holds
 * Step_Login2Home. The second reacts to frame 2, disables the quest button, toggles a button,
 * enables the army collider, checks StepCommon.WaitHomeArmyLoaded and points a hand at the army
 * button. The third reacts to the card list frame (4), points at a list item, then handles the
 * call-hero frame (81) by disabling its cancel button and pointing at its OK button. After the
 * eUpdateCard event it syncs the guide id, restores colliders and list item colliders, and ends
 * with message box 100835 after frame 2.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_CallHero : GuideBase
	{
		public static int CALL_HERO_INDEX = 3;

		public const int GUIDE_ID = 8;
		public Guide_CallHero() : base(GUIDE_ID)
		{
			stepMgr.AppendGroup();
            new Step_Login2Home(){}.AppendTo(stepMgr);
			
			stepMgr.AppendGroup();
			var onBtnClickFrameEvent_TeachOpenFrame = new Step_FrameOpenListener() { destFrameId = 2 };
			onBtnClickFrameEvent_TeachOpenFrame.AppendTo(stepMgr);

			// The quest button is disabled before the hand appears, so only the army path is
			// offered on the home frame.
			var stepEnableBtn = new Step_EnableBtn() { b = false , _frame = GUIFrameID.eStageHomeFrame , name = "Anchor_RT/QuestBtn"};
			stepEnableBtn.AppendTo(stepMgr);
			
			var step_press = new Step_ToggleBtnOpen();
			step_press.AppendTo(stepMgr);
			
			var step_enable_onBtnClick_TeachOpenFrame = new Step_EnableColliders() { _colliderID = ENewbieColliderID.eHomeFrameArmy };
			step_enable_onBtnClick_TeachOpenFrame.AppendTo(stepMgr);

			// The load check is placed before the hand step, so the hand on HOME_BTN_ARMY comes
			// after the army check in the sequence.
			var wait = new Step_ConditionListener() { conditionCheckCB = StepCommon.WaitHomeArmyLoaded };
			wait.AppendTo(stepMgr);

			var showAssistantFrame = new Step_ShowAssistantNHand() {  
				langTextId = 21056 ,mClickToDeactive = false,
				frameEventId = GUIFrameEventID.eHome2Troops,
				_frameID =  GUIFrameID.eStageHomeFrame,
				hand_root = StepCommon.HOME_BTN_ARMY
			};
			showAssistantFrame.AppendTo(stepMgr);
					
			stepMgr.AppendGroup();
			var onBtnClickFrameEvent_TeachOpenMini = new Step_FrameOpenListener() { destFrameId = 4 };
			onBtnClickFrameEvent_TeachOpenMini.AppendTo(stepMgr);

			var wait1 = new Step_ConditionListener() { conditionCheckCB =  StepCommon.WaitCardListLoaded};
			wait1.AppendTo(stepMgr);

			var plotframe = new Step_BoxColliderOut { _frame = GUIFrameID.eCardListFrame , name = "Banner/BannerBtn3" };
			plotframe.AppendTo(stepMgr);

		
			// list_name must stay the same as _name in the Step_EnableListItemColliders step
			// further down, since both refer to the same card list.
			var showAssistantPopUpFrame = new Step_ShowAssistantNShowHandOnListItem() { 
				right = true , show_mode = true ,
				langTextId = 21057 ,mClickToDeactive = true , _index = 1,
				frameEventId = GUIFrameEventID.eCallCard ,
				list_name = "CardListScroll(Clone)/Anchor/Offset" , 
				w = 40 , h = 100 ,z = -500
			};
			showAssistantPopUpFrame.AppendTo(stepMgr);

			var onBtnClickFrameEvent_CallHeroCardFrame = new Step_FrameOpenListener() { destFrameId = 81 };
			onBtnClickFrameEvent_CallHeroCardFrame.AppendTo(stepMgr);
			
			var step_disable_CancelBtn = new Step_EnableBtn() { b = false , _frame = GUIFrameID.eCallHeroCardFrame , name = "Cancelbtn"};
			step_disable_CancelBtn.AppendTo(stepMgr);

			var step_showHand_onBtnClick_TeachOpenFrameBack = new Step_ShowHandBtnClickEventListener() { frameEventId = GUIFrameEventID.eMessageBoxYes , _frameID = GUIFrameID.eCallHeroCardFrame , hand_root = "OKbtn" };
			step_showHand_onBtnClick_TeachOpenFrameBack.AppendTo(stepMgr);

			// The eUpdateCard handler is UICommonUtil.AutoForm, not a member of this class.
			var waitCallFinished = new Step_EventListener() { desEventId = EEventID.eUpdateCard , onReceiveEvent = UICommonUtil.AutoForm} ;
			waitCallFinished.AppendTo(stepMgr);
			
			// The sync is queued ahead of the collider restore and the reward message box, so
			// those steps come after it in the same group.
			new Step_SyncGuideID(GUIDE_ID).AppendTo(stepMgr);


			var InitUIEnableOnClick = new Step_EnableColliders()
			{
				type = 1
			};
			InitUIEnableOnClick.AppendTo(stepMgr);

			var step_enableHandleClickEvent = new Step_EnableListItemColliders() { _name = "CardListScroll(Clone)/Anchor/Offset" , _b = true };
			step_enableHandleClickEvent.AppendTo(stepMgr);

			var invokeFrame = new Step_FrameOpenListener() { destFrameId = 2 };
			invokeFrame.AppendTo(stepMgr);

			// okCb points to AutoFormMessageOk, whose body is empty, so pressing OK runs no extra
			// code from this class.
			var rewardPopup = new Step_ShowMessageBox()
			{
				msg_id = 100835,
				type = EMsgBoxType.eOkBtn
				, okCb = AutoFormMessageOk
			};
			rewardPopup.AppendTo(stepMgr);
		}
		
		private void AutoFormMessageOk()
		{
		}
		
	}
}

/*
 * Builds guide 4, the free summon walkthrough, as one login group followed by five groups. It goes
 * from the home gacha building to the free select in the gacha frame, through the card-select
 * animation and lucky draw, and back home. Each group opens with a frame or event listener, so its
 * steps start only after the game reports that moment. The guide id is synced after the card
 * update event. The return home and the final message box come after that sync.
 */
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
	/// <summary>
	/// 免费召唤
	/// </summary>
	public class Guide_FreeGacha : GuideBase
	{
		public const int GUIDE_ID = 4;	
		public Guide_FreeGacha() : base(GUIDE_ID)
		{								
			 // 1、引导登录进入首页
			stepMgr.AppendGroup();			
			Step_Login2Home s2h = new Step_Login2Home();
			stepMgr.AppendStep(s2h);
			
			stepMgr.AppendGroup();
			// 2、等待首页界面先出来，打开3Dbuilding
			Step_FrameOpenListener sfo1 = new Step_FrameOpenListener();
			sfo1.destFrameId = GUIFrameID.eStageHomeFrame;
			sfo1.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo1);			
			
			// Opens only the summon building's collider, so the player can only tap the building
			// the hand points at.
			Step_EnableColliders e_colliders = new Step_EnableColliders();
			e_colliders._colliderID = ENewbieColliderID.e3DBuildingSummon;
			stepMgr.AppendStep(e_colliders);
			
			Step_ShowAssistantN3DHand sa1 = new Step_ShowAssistantN3DHand();
			sa1.right = true;
			sa1.show_mode = false;
			sa1.langTextId = 21008;
			sa1.mClickToDeactive = false;
			sa1.desEventId = EEventID.eClick3DBuilding;
			sa1._frame = Welvavex.Base.UI.GUIFrameID.eStageHomeFrame;			
			sa1._name_go_stage = "Home_LD";
			sa1._name = "Home_Land/Home_Gacha/Building/Normal";
			stepMgr.AppendStep(sa1);
			
			stepMgr.AppendGroup();
			Step_FrameOpenListener sfo3 = new Step_FrameOpenListener();
			sfo3.destFrameId = GUIFrameID.eGachaFrame;
			sfo3.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo3);
				
			Step_EnableColliders sc2 = new Step_EnableColliders();
			sc2._colliderID = ENewbieColliderID.eGachaFrameGachaSelect1;
			stepMgr.AppendStep(sc2);
			
			// Waits 100 after the gacha frame opens and its collider is set, before the assistant
			// and hand are placed on the free select button.
			Step_DelayTime d5 = new Step_DelayTime();
			d5.delayTime = 100;
			stepMgr.AppendStep(d5);
			
			Step_ShowAssistantNHand sah3 = new Step_ShowAssistantNHand();
			sah3.right = true;
			sah3.show_mode = false;
			sah3.langTextId = 21009;
			sah3.mClickToDeactive = false;			
			sah3.frameEventId = GUIFrameEventID.eGachaSelect;			
			sah3._frameID = GUIFrameID.eGachaFrame;
			sah3.hand_root = StepCommon.GACHA_SELECT_FREE;
			stepMgr.AppendStep(sah3);
			
			stepMgr.AppendGroup();
			Step_EventListener se1 = new Step_EventListener();
			// Starts a group gated on the newbie card-select start event. The card collider is
			// enabled only after that event.
			se1.desEventId = EEventID.eNewbieStartGachaSelectCard;	
			stepMgr.AppendStep(se1);
			
			Step_EnableColliders sc3 = new Step_EnableColliders();
			sc3._colliderID = ENewbieColliderID.eGachaFrameCardSelect1;
			stepMgr.AppendStep(sc3);
			
			stepMgr.AppendGroup();
			Step_EventListener se2 = new Step_EventListener();
			// Waits for the select animation to finish before the hand points at the first card.
			se2.desEventId = EEventID.eNewbieStartGachaSelectCardAnimEnd;				
			stepMgr.AppendStep(se2);
			
			Step_ShowAssistantNHand sah4 = new Step_ShowAssistantNHand();
			sah4.right = true;
			sah4.show_mode = false;
			sah4.langTextId = 21010;
			sah4.mClickToDeactive = false;			
			sah4.frameEventId = GUIFrameEventID.eLuckyDraw;			
			sah4._frameID = GUIFrameID.eGachaFrame;
			sah4.hand_root = StepCommon.GACHA_CARD1;
			stepMgr.AppendStep(sah4);

			// When eUpdateCard arrives, UICommonUtil.AutoForm is run as the callback, before the
			// guide id is synced.
			Step_EventListener e1 = new Step_EventListener();
			e1.desEventId = EEventID.eUpdateCard;
			e1.onReceiveEvent = UICommonUtil.AutoForm;
			stepMgr.AppendStep(e1);	
					
			// Synced here, so the steps after this point come after the sync.
			Step_SyncGuideID SSGid = new Step_SyncGuideID(GUIDE_ID);
			stepMgr.AppendStep(SSGid);
			
			stepMgr.AppendGroup();
			Step_EventListener se3 = new Step_EventListener();
			se3.desEventId = EEventID.eNewbieGachaSelectCardEnd;		
			stepMgr.AppendStep(se3);
			
			Step_EnableColliders sc4 = new Step_EnableColliders();
			sc4._colliderID = ENewbieColliderID.eGachaFrameBack;
			stepMgr.AppendStep(sc4);
			
			Step_ShowAssistantNHand sah5 = new Step_ShowAssistantNHand();
			sah5.langTextId = 21011;
			sah5.mClickToDeactive = false;			
			sah5.frameEventId = GUIFrameEventID.eFrame_Close;			
			sah5._frameID = GUIFrameID.eGachaFrame;
			sah5.hand_root = StepCommon.GACHA_CLOSE;
			stepMgr.AppendStep(sah5);		
			
			Step_FrameOpenListener sfo4 = new Step_FrameOpenListener();
			sfo4.destFrameId = GUIFrameID.eStageHomeFrame;
			sfo4.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo4);	

			// Shows message 100835 with an OK button after the home frame reopens.
			// AutoFormMessageOK is passed as the OK callback.
			Step_ShowMessageBox smb1 = new Step_ShowMessageBox();
			smb1.msg_id = 100835;
			smb1.type = EMsgBoxType.eOkBtn;
			smb1.okCb = new Welvavex.Logic.UI.Frame.MessageBox.OnClickMsgBtnCB(this.AutoFormMessageOK);
			stepMgr.AppendStep(smb1);								
		}
		
		private void AutoFormMessageOK()
		{
		}
	}
}

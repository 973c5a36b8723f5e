/*
 * Builds guide 33, a formation lesson. The constructor appends the login group, opens a second
 * group, and then calls Guide_PrepareBattle, which appends the remaining steps to stepMgr. From
 * home, the player is led to the formation screen, told to change the hero in slot 2, and made to
 * pick the card at list index 2 in the role list. The guide id is then synced, the first two grid
 * slots are changed again, and the hand points at the close control.
 */
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
	//精英编队教学
	public class Guide_GetHero2 : GuideBase
	{	
		public const int GUIDE_ID = 33;	
		public Guide_GetHero2() : base(GUIDE_ID)
		{
			// 1、引导登录进入首页
			stepMgr.AppendGroup();	
			
			Step_Login2Home s2h = new Step_Login2Home();
			stepMgr.AppendStep(s2h);
			
			stepMgr.AppendGroup();

			// Guide_PrepareBattle adds its steps wherever stepMgr currently is, so it has to
			// follow the AppendGroup call above.
			Guide_PrepareBattle();
		}
		/// <summary>
		/// Appends the formation steps. It opens one more group of its own, after the home-frame
		/// hand step.
		/// </summary>
		public void Guide_PrepareBattle()
		{				
			Step_FrameOpenListener sfo1 = new Step_FrameOpenListener();
			sfo1.destFrameId = GUIFrameID.eStageHomeFrame;
			sfo1.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo1);
			
			Step_EnableColliders e_colliders = new Step_EnableColliders();
			e_colliders._colliderID = ENewbieColliderID.eHomeFrameFormation;
			stepMgr.AppendStep(e_colliders);
			
			Step_ShowAssistantNHand sah2 = new Step_ShowAssistantNHand();
			sah2.langTextId = 21012;
			sah2.mClickToDeactive = false;
			sah2.frameEventId = GUIFrameEventID.eHome2Form;
			sah2._frameID = GUIFrameID.eStageHomeFrame;
			sah2.hand_root = StepCommon.HOME_BTN_FORM;
			stepMgr.AppendStep(sah2);					
			
			stepMgr.AppendGroup();

			Step_FrameOpenListener sfo2 = new Step_FrameOpenListener();
			sfo2.destFrameId = GUIFrameID.eChangeFormArmy;
			sfo2.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo2);

			Step_EnableColliders e_colliders2 = new Step_EnableColliders();
			e_colliders2._colliderID = ENewbieColliderID.eEditBattleFormChangeHeroBig2;
			stepMgr.AppendStep(e_colliders2);
									
			// Passes false for the grid-1 card before the hand points at the hero-change control.
			Step_EnableBtn se2 = new Step_EnableBtn();
			se2.b = false;
			se2._frame = GUIFrameID.eChangeFormArmy;
			se2.name = "Grid/Grid1/CardBack/background/cardPos/Green_Prefab(Clone)";
			stepMgr.AppendStep(se2);
			
			Step_DelayTime d5 = new Step_DelayTime();
			d5.delayTime = 100;
			stepMgr.AppendStep(d5);
			
			Step_ShowAssistantNHand sah3 = new Step_ShowAssistantNHand();
			sah3.langTextId = 21013;
			sah3.mClickToDeactive = false;			
			sah3.frameEventId = GUIFrameEventID.eFormFrameChangeTeam;			
			sah3._frameID = GUIFrameID.eChangeFormArmy;
			sah3.hand_root = StepCommon.EDIT_BATTLE_FORM_CHANGEHERO2;
			stepMgr.AppendStep(sah3);

			Step_FrameOpenListener f_list = new Step_FrameOpenListener();
			f_list.destFrameId = GUIFrameID.eRoleListForBattle;
			f_list.onDestFrameAfterActived = null;
			stepMgr.AppendStep(f_list);

			// Closes every collider except the green card, so only the specified card can be
			// tapped in the role list.
			Step_EnableColliders e_list = new Step_EnableColliders(EColliderState.eAllCloseButSpec, ENewbieColliderID.eGreenCard);
			stepMgr.AppendStep(e_list);
			
			// Waits until StepCommon.WaitCardListLoaded reports that the list is loaded, so the
			// hand is placed on an item that exists.
			Step_ConditionListener cond = new Step_ConditionListener();
			cond.conditionCheckCB = StepCommon.WaitCardListLoaded;
			stepMgr.AppendStep(cond);

			Step_ShowAssistantNShowHandOnListItem sah = new Step_ShowAssistantNShowHandOnListItem();
			sah.right = true;
			sah.show_mode = true;
			sah.langTextId = 21014;
			sah.mClickToDeactive = true;
			// Index 2 in the list under CardListScroll(Clone)/Anchor/Offset. mClickToDeactive is
			// true for this step.
			sah._index = 2;			
			sah.frameEventId = GUIFrameEventID.eCardListCardSelect;
			sah.list_name = "CardListScroll(Clone)/Anchor/Offset";
			sah.w = 40; sah.h = 100; sah.z = -500;
			stepMgr.AppendStep(sah);
	
			// The sync comes right after the card pick, before the closing steps.
			Step_SyncGuideID s1 = new Step_SyncGuideID(GUIDE_ID);
			stepMgr.AppendStep(s1);
			
			Step_DelayTime s2 = new Step_DelayTime();
			s2.delayTime = 500;
			stepMgr.AppendStep(s2);


			// A new Step_EnableBtn is created for grid 1; the object appended earlier is not
			// reused.
			se2 = new Step_EnableBtn();
			se2.b = false;
			se2._frame = GUIFrameID.eChangeFormArmy;
			se2.name = "Grid/Grid1/CardBack/background/cardPos/Green_Prefab(Clone)";
			stepMgr.AppendStep(se2);

			// Grid 2 is added to the locked set after the pick, giving two slots here against one
			// before the pick.
			Step_EnableBtn se3 = new Step_EnableBtn();
			se3.b = false;
			se3._frame = GUIFrameID.eChangeFormArmy;
			se3.name = "Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)";
			stepMgr.AppendStep(se3);

			// Waits for the formation frame again after the role list step.
			Step_FrameOpenListener sfo3 = new Step_FrameOpenListener();
			sfo3.destFrameId = GUIFrameID.eChangeFormArmy;
			sfo3.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo3);

			Step_EnableColliders e_colliders3 = new Step_EnableColliders();
			e_colliders3._colliderID = ENewbieColliderID.eEditBattleFormClose;
			stepMgr.AppendStep(e_colliders3);
	
			Step_ShowHandBtnClickEventListener sha = new Step_ShowHandBtnClickEventListener();
			// hand_side is set to 2 for the close hand.
			sha.hand_side = 2;
			sha.frameEventId = GUIFrameEventID.eChangeFormBottom;
			sha._frameID = GUIFrameID.eChangeFormArmy;
			sha.hand_root = StepCommon.EDIT_BATTLE_FORM_CLOSE;
			stepMgr.AppendStep(sha);
		}
	}
}

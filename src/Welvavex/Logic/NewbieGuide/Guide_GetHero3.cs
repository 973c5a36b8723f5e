/*
 * Builds guide 16, a formation lesson like guide 33 but aimed at slot 3. The constructor appends
 * the login group and a second group, then calls Guide_PrepareBattle for the rest. That method
 * locks grid slots 1 and 2 through Guide_FightCommon.AppendStepsForEnableBtn and points at the
 * slot-3 hero-change control. It then makes the player pick list index 3 and syncs the guide id.
 * Finally, it locks slots 1 to 3 and points at the close control.
 */
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
	//精英编队教学 救主出场
	public class Guide_GetHero3 : GuideBase
	{	
		public const int GUIDE_ID = 16;	
		
		public Guide_GetHero3() : base(GUIDE_ID)
		{
			// 1、引导登录进入首页
			stepMgr.AppendGroup();			
			Step_Login2Home s2h = new Step_Login2Home();
			stepMgr.AppendStep(s2h);			
			stepMgr.AppendGroup();
			// Must follow the AppendGroup call above, since Guide_PrepareBattle appends to
			// stepMgr's current position.
			Guide_PrepareBattle();
		}
		
		/// <summary>
		/// Appends the formation steps and opens one more group after the home-frame hand step.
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
			e_colliders2._colliderID = ENewbieColliderID.eEditBattleFormChangeHeroBig3;
			stepMgr.AppendStep(e_colliders2);

			// A local list, built fresh on each call; it holds the two green slots locked before
			// the hero change.
			System.Collections.Generic.List<string> lockBtns = new System.Collections.Generic.List<string>();

			lockBtns.Add ("Grid/Grid1/CardBack/background/cardPos/Green_Prefab(Clone)");
			lockBtns.Add ("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");

			// Passes false with the two-slot list on the formation frame.
			Guide_FightCommon.AppendStepsForEnableBtn(stepMgr, lockBtns, false, GUIFrameID.eChangeFormArmy);
			
			Step_DelayTime d5 = new Step_DelayTime();
			d5.delayTime = 100;
			stepMgr.AppendStep(d5);
			
			Step_ShowAssistantNHand sah3 = new Step_ShowAssistantNHand();
			sah3.langTextId = 21013;
			sah3.mClickToDeactive = false;			
			sah3.frameEventId = GUIFrameEventID.eFormFrameChangeTeam;			
			sah3._frameID = GUIFrameID.eChangeFormArmy;
			sah3.hand_root = StepCommon.EDIT_BATTLE_FORM_CHANGEHERO3;
			stepMgr.AppendStep(sah3);

			Step_FrameOpenListener f_list = new Step_FrameOpenListener();
			f_list.destFrameId = GUIFrameID.eRoleListForBattle;
			f_list.onDestFrameAfterActived = null;
			stepMgr.AppendStep(f_list);

			// Leaves only the green card collider open while the role list is shown.
			Step_EnableColliders e_list = new Step_EnableColliders(EColliderState.eAllCloseButSpec, ENewbieColliderID.eGreenCard);
			stepMgr.AppendStep(e_list);
			
			Step_ConditionListener cond = new Step_ConditionListener();
			cond.conditionCheckCB = StepCommon.WaitCardListLoaded;
			// The hand waits for StepCommon.WaitCardListLoaded before it is placed on a list item.
			stepMgr.AppendStep(cond);

			Step_ShowAssistantNShowHandOnListItem sah = new Step_ShowAssistantNShowHandOnListItem();
			sah.show_mode = true;
			sah.langTextId = 21014;
			sah.mClickToDeactive = true;
			// Index 3 in the card list; guide 33 uses index 2 at the same step.
			sah._index = 3;
			sah.frameEventId = GUIFrameEventID.eCardListCardSelect;
			sah.list_name = "CardListScroll(Clone)/Anchor/Offset";
			sah.w = 40; sah.h = 100; sah.z = -500;
			stepMgr.AppendStep(sah);
	
			// The guide id is synced immediately after the card pick.
			Step_SyncGuideID s1 = new Step_SyncGuideID(GUIDE_ID);
			stepMgr.AppendStep(s1);
			
			Step_DelayTime s2 = new Step_DelayTime();
			s2.delayTime = 500;
			stepMgr.AppendStep(s2);

			// A second list, one entry longer than the first, that adds grid 3 with a blue card
			// path after the pick.
			System.Collections.Generic.List<string> lockBtns2 = new System.Collections.Generic.List<string>();

			lockBtns2.Add ("Grid/Grid1/CardBack/background/cardPos/Green_Prefab(Clone)");
			lockBtns2.Add ("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
			lockBtns2.Add ("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");

			// Applies false to the three slots before the close hand is shown.
			Guide_FightCommon.AppendStepsForEnableBtn(stepMgr, lockBtns2, false, GUIFrameID.eChangeFormArmy);

			Step_FrameOpenListener sfo3 = new Step_FrameOpenListener();
			sfo3.destFrameId = GUIFrameID.eChangeFormArmy;
			sfo3.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo3);

			Step_EnableColliders e_colliders3 = new Step_EnableColliders();
			e_colliders3._colliderID = ENewbieColliderID.eEditBattleFormClose;
			stepMgr.AppendStep(e_colliders3);
	
			Step_ShowHandBtnClickEventListener sha = new Step_ShowHandBtnClickEventListener();
			// hand_side is set to 2 for the close hand, as in guide 33.
			sha.hand_side = 2;
			sha.frameEventId = GUIFrameEventID.eChangeFormBottom;
			sha._frameID = GUIFrameID.eChangeFormArmy;
			sha.hand_root = StepCommon.EDIT_BATTLE_FORM_CLOSE;
			stepMgr.AppendStep(sha);
		}
	}
}

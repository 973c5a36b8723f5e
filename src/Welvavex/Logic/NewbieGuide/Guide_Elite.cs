/*
 * Builds guide 32, an elite-level tutorial, as two step groups. The first holds a Step_Login2Home
 * whose OnEvent is GoTo. The second waits on player level-up and then reaches a
 * Step_ABTestThenGoto whose branches are wired only at the end of the constructor. The battle
 * branch handles the win result and level-up frames and is appended directly before the home
 * branch. The home branch goes from the explore building through the map frame's elite difficulty
 * to a 3D island and syncs the guide id. The remaining private methods build standalone assistant
 * pop-up groups outside stepMgr.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
using Welvavex.Base.Res;
using Welvavex.Base.Util;

namespace Welvavex.Logic.NewbieGuide
{
	//进入精英关
	public class Guide_Elite : GuideBase
	{
		public const int GUIDE_ID = 32;

        public Guide_Elite() : base(GUIDE_ID)
		{
			stepMgr.AppendGroup();
			Step_Login2Home from = new Step_Login2Home();
			from.OnEvent = GoTo;
			from.AppendTo(stepMgr);

            stepMgr.AppendGroup();

			Step_LevelUp stepLvl = new Step_LevelUp()
			{ 
				desEventId = EEventID.ePlayerLevelUp,
				onReceiveEvent = StepCommon.OnLevelUp
			};
			stepLvl.AppendTo(stepMgr);			

			var switchStep = new Step_ABTestThenGoto();
			switchStep.AppendTo(stepMgr);

			//if	battle end
			int battle_side = -1;
			var closeAssistantHand1 = new Step_EventListener() { 
				desEventId = EEventID.eBattleWinOkButtonEnable
			};
			// AppendTo returns the position of the appended step, and that index becomes the
			// battle branch's jump target.
			battle_side = closeAssistantHand1.AppendTo(stepMgr);

			// 策划需求屏蔽按钮
			var onEvent_onForwardFrame = new Step_EnableBtn() { b = false, _frame = GUIFrameID.eBattleWinResultFrame, name = "Button/OK_button" };
			onEvent_onForwardFrame.AppendTo(stepMgr);			


			var invokeFrame = new Step_FrameOpenListener() { destFrameId = 58};
			invokeFrame.AppendTo(stepMgr);
			
			var plotframe = new Step_BtnClickEventListener
			{ 
				frameEventId = GUIFrameEventID.eClosePlayerLvUpFrame, 
				onGUIFrameEvent = StepCommon.GoToHome
			};
			plotframe.AppendTo(stepMgr);
			var path_1 = new Step_FrameOpenListener() { destFrameId = 2 };
			// home_side records the first home-branch step, which also directly follows the last
			// battle-branch step in the list.
			int home_side = path_1.AppendTo(stepMgr);

			var switchTo3DHand = new Step_EnableColliders() { _colliderID = ENewbieColliderID.e3DBuildingNewMap };
			switchTo3DHand.AppendTo(stepMgr);
		

			// 点击打开已解锁战场
			var moreLv_3DHand = new Step_ShowAssistantN3DHand() { 
				langTextId = 21068, 
				mClickToDeactive = false,
                desEventId =  EEventID.eClick3DBuilding,
                _frame = GUIFrameID.eStageHomeFrame,
                _name_go_stage = "Home_LD",
                _name = "Home_Land/Home_Explore/Building/Normal"
			};
			moreLv_3DHand.AppendTo(stepMgr);

			var onForwardFrame = new Step_FrameOpenListener() { destFrameId = 15 };
			onForwardFrame.AppendTo(stepMgr);

			var ennableHardCell = new Step_EnableColliders() { _colliderID = ENewbieColliderID.eMapFrameEliteLevel };
			ennableHardCell.AppendTo(stepMgr);

			// 对话框点击
			var showDifficultAssistant = new Step_ShowAssistantNHand() { 
				show_mode = false ,
				langTextId = 21069 , 
				mClickToDeactive = false,
				frameEventId = GUIFrameEventID.eSelectMapDifficult,
				_frameID = GUIFrameID.eSelectMapFrame,
				hand_root = StepCommon.MAP_LEVEL_HARD				
			};
			showDifficultAssistant.AppendTo(stepMgr);

			var ennableHardCell3D = new Step_EnableColliders() { _colliderID = ENewbieColliderID.e3DEliteLevel };
			ennableHardCell3D.AppendTo(stepMgr);

			var delayTime = new Step_DelayTime() { delayTime = 500 };
			delayTime.AppendTo(stepMgr);
			
			// This hand targets an object under HomeRoot on the select-map frame, unlike the
			// earlier 3D hand, which uses Home_LD on the home frame.
			var showDifficult3DHand = new Step_ShowAssistantN3DHand()
			{				
				right = true,
                show_mode = false,
                langTextId = 21070,
                mClickToDeactive = false,
                desEventId = EEventID.eClick3DBuilding,
                _frame = GUIFrameID.eSelectMapFrame,
                _name_go_stage = "HomeRoot",
                _name = "SkyLayer4(isle)/map1/map01/island_clubs_color1"
			};
			showDifficult3DHand.AppendTo(stepMgr);

			var ennableOK = new Step_EnableColliders() { type = 1 };
			ennableOK.AppendTo(stepMgr);

			new Step_SyncGuideID(GUIDE_ID).AppendTo(stepMgr);

			// Branches are registered last because both target indices exist only after their
			// steps are appended; one condition uses Step_IsStage and the other Step_IsNotStage on
			// eStageBattle.
			switchStep.AppendStepIn(new Step_IsStage(EStageType.eStageBattle) , battle_side);

			switchStep.AppendStepIn(new Step_IsNotStage(EStageType.eStageBattle) , home_side);

		}

		/// <summary>
		/// Builds a new StepGroup outside stepMgr holding one assistant frame step, enters it right
		/// away and then sets OnAssistantExit as its onFinished handler.
		/// </summary>
		private void StartAAssistantPopUpFrame(int langTextId , bool clickToDeactive = false)
        {
			var group = new StepGroup();
			var assistantFrame = new Step_ShowAssistantFrame() { langTextId = langTextId, mClickToDeactive = clickToDeactive };
			group.AddStep(assistantFrame);
			group.Enter();

			group.onFinished = OnAssistantExit;
		}

		private void OnAssistantExit(Step step){

		}

		/// <summary>
		/// Uses text 21068, the same id as the explore-building hand step in the constructor.
		/// </summary>
		private void OnHomeFrameAfterActived(GUIFrame frame)
		{
			StartAAssistantPopUpFrame(21068, true);
		}

		/// <summary>
		/// Uses text 21069, the same id as the difficulty hand step in the constructor.
		/// </summary>
		private void OnSelectMapFrameAfterActived(GUIFrame frame)
		{
			StartAAssistantPopUpFrame(21069, true);
		}

		/// <summary>
		/// Shows a tips message box and then an assistant pop-up with text 101012; it returns true
		/// on every call.
		/// </summary>
		private bool OnBtnClickFrameEvent_SFree()
		{
			MessageBox.Show("BtnClick selected FreeGacha!", EMsgBoxType.eTips, null, null);
			StartAAssistantPopUpFrame(101012, true);
			return true;
		}

		private bool OnBtnClickFrameEvent_ChangeUICameraEventReceiverMask()
		{
			return true;
		}

		private void GoTo()
        {
		}
	}
}

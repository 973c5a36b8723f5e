/*
 * Builds guide 2, a first-battle tutorial, as four step groups appended to stepMgr in order. The
 * first group reacts to eAppearanceFriend and then to eNewbieDialogueEnd. The second switches to
 * the battle-show stage, and the third handles storyboard session 990 and the battle scene. The
 * fourth, on frame 0, sits between register and unregister steps: it waits on energy, pauses time,
 * points at skill 1, then handles skill end, the eIKown event and the restraint frame. The private
 * handlers serve as the listener callbacks and the message box OK callback.
 */
using Welvavex.Base.Event;
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
using Welvavex.Base.Res;
using Welvavex.Base.Util;

namespace Welvavex.Logic.NewbieGuide
{
	//进入主线1的第一场战斗，展示战斗场景
	public class Guide_BattleShow : GuideBase
	{
		public const int GUIDE_ID = 2;
        public const int FirstDragEnableLegionIndex = 3;
		public const int SecondDragEnableLegionIndex = 1;
        public const int SecondDragEnableArmyLegionIndex = 1;
        public Guide_BattleShow() : base(GUIDE_ID)
		{
			stepMgr.AppendGroup();

            new Step_EventListener() { desEventId =  EEventID.eAppearanceFriend }.AppendTo(stepMgr);
          	
			// AppearenceFriend runs as this listener's callback and enters its own message box
			// outside the step list.
			new Step_EventListener() { 
	          	desEventId =  EEventID.eNewbieDialogueEnd, 
				onReceiveEvent = AppearenceFriend 
			}.AppendTo(stepMgr);
			
			stepMgr.AppendGroup();
			new Step_ChangeStage2BattleShow(){}.AppendTo(stepMgr);

			stepMgr.AppendGroup();
			var openStoryboard = new Step_EventListener() { desEventId = EEventID.eShowStoryBoard };
			openStoryboard.AppendTo(stepMgr);

			var showStoryboard = new Step_ShowStoryboard() { 
				frameTransparent = true,
				sessionId = 990
			};
			showStoryboard.AppendTo(stepMgr);
			

			var showBattle = new Step_ShowBattleScene();
			showBattle.AppendTo(stepMgr);
			
			stepMgr.AppendGroup();
			var onBtnClickFrameEvent_TeachOpenFrame = new Step_FrameOpenListener() { destFrameId = 0 };
			onBtnClickFrameEvent_TeachOpenFrame.AppendTo(stepMgr);
			
			new Step_RegisterOnGroupCanSelectedEventByleNum().AppendTo(stepMgr);
			new Step_EnableColliders() { type = 2 }.AppendTo(stepMgr);
			
			// EnergyUpdate is the callback for this listener; it returns true only once the
			// reported energy reaches 4.
			var energyUpdate = new Step_EventListener() { 
				desEventId = EEventID.eEnergyUpdate, 
				onReceiveEvent = EnergyUpdate 
			};
			energyUpdate.AppendTo(stepMgr);
			
			new Step_PauseTime() { timePauseOrRun = true }.AppendTo(stepMgr);

            new Step_EnableColliders() { _colliderID = ENewbieColliderID.eBattleMainUISkill1}.AppendTo(stepMgr);
			
			// This path string must stay identical to the one in the matching disable step below,
			// because the two steps turn the same renderer on and off around the assistant hand.
			new Step_EnableMeshRender() { b = true , go_name = "UIRoot/Anchor/Panel/FrameNode/BattleMainUI(Clone)/BottomLeft/Layer1/common/energyA/Effect_001_enerage"}.AppendTo(stepMgr);
			
			var showAssistantFrame = new Step_ShowAssistantNHand() {  
				right = true , langTextId = 21003 ,mClickToDeactive = false,
				frameEventId = GUIFrameEventID.eNone,
				_frameID =  GUIFrameID.eStageBattleFrame,
                hand_root = StepCommon.BATTLE_SKILL1
			};
			showAssistantFrame.AppendTo(stepMgr);
			
			new Step_EnableMeshRender() { b = false , go_name = "UIRoot/Anchor/Panel/FrameNode/BattleMainUI(Clone)/BottomLeft/Layer1/common/energyA/Effect_001_enerage"}.AppendTo(stepMgr);
			
			new Step_EnableColliders() { type = 2 }.AppendTo(stepMgr);
		
			var close = new Step_EventListener() { 
				desEventId = EEventID.eSkillEnd, 
			};
			close.AppendTo(stepMgr);
			
			// Time pause is switched off here after eSkillEnd, and another off step is appended
			// after the restraint frame closes.
			new Step_PauseTime() { timePauseOrRun = false }.AppendTo(stepMgr);
			
				new Step_EnableColliders() { type = 1 }.AppendTo(stepMgr);
			
			var kownCardFrame = new Step_EventListener() { 
				desEventId = EEventID.eIKown,
			};
			kownCardFrame.AppendTo(stepMgr);
			

			var restProFrame = new Step_ShowModeFrame
			{
				_frame = GUIFrameID.eShowRestraintFrame
			};
			restProFrame.AppendTo(stepMgr);
			

			var closeFrame = new Step_EventListener() { 
				desEventId = EEventID.eCloseRestraintFrame,
			};
			closeFrame.AppendTo(stepMgr);
			
			new Step_PauseTime() { timePauseOrRun = false }.AppendTo(stepMgr);
		
			// Pairs with the register step at the start of this group.
			new Step_UnregisterOnGroupCanSelectedEventByleNum().AppendTo(stepMgr);
		}

		private void OnOk()
		{
			// The as cast gives null if the frame is missing or is not a TeachMoveFrame, so the
			// writes below depend on that frame existing.
			var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTeachMoveFrame) as TeachMoveFrame;
			// begin, end and index are all set to 2 before ForwardFrame, so the frame already
			// holds them when it is forwarded; UI input is enabled again last.
			frame.begin = 2;
			frame.end = 2;
			frame.index = 2;
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eTeachMoveFrame, false);
			UIUtil.EnableUIInput(true);
		}
		
		private bool EnergyUpdate(EventDataBase data)
		{
			var info = data as Event_EnergyUpdate;
			// Example: 3.9 returns false and 4.0 returns true; an argument that is not an
			// Event_EnergyUpdate makes info null.
			if(info.energy_value  >= 4.0f)
			{
				return true;
			}

			return false;
		}
		
		private bool AppearenceFriend(EventDataBase data)
		{
			var showMesgBox = new Step_ShowMessageBox()
			{
				msg_id = 70222,
				type = EMsgBoxType.eOkBtn
				, okCb = OnOk
			};
			// The message box step is entered directly rather than appended to stepMgr, so it runs
			// apart from the group sequence; the method returns true on every call.
			showMesgBox.Enter();
			return true;
		}
		
		
		private void ResetTime()
		{
		}
		
	}
}

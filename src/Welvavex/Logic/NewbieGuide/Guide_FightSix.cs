/*
 * Builds the step sequence for guide 26. After login, it leads the player from the home building
 * to the island_small6 level, through the stage-info and reinforcement screens, and into battle.
 * It then branches on the battle result. stepMgr collects groups and steps in order, and the int
 * that AppendStep returns is used as a step index: goto_step_idx, send_end_idx and end_idx are
 * captured as steps are added, then wired into jumps. A loss runs the failure flow and jumps back
 * to wait for the next battle end. A win reaches the sync step, which hands off to the eFight7
 * guide task.
 */
using Welvavex.Logic.Util;
using Welvavex.Base.Db;
using System.Collections.Generic;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_FightSix : GuideBase
	{		
		public const int GUIDE_ID = 26;
		/// <summary>
		/// InitLockBtns1 fills this with the card paths of grid slots 1 to 3.
		/// </summary>
		public List<string> lockBtns1 = new List<string>();
		/// <summary>
		/// InitLockBtns2 fills this with the card paths of grid slots 1 to 4. The same list object
		/// goes to AppendStepsForEnableBtn on the reinforce frame and to the failure flow.
		/// </summary>
		public List<string> lockBtns2 = new List<string>();
		
		public Guide_FightSix() : base(GUIDE_ID)
		{
			// Both lists are filled before any step is built, because later calls in this
			// constructor take lockBtns2 by reference.
			InitLockBtns1();
			InitLockBtns2();
			stepMgr.AppendGroup();
			Step_Login2Home s2h = new Step_Login2Home();
			stepMgr.AppendStep(s2h);			
			// This second group's index goes to SetIgnoreGroupIdx. No further group is opened
			// after it, so every following step shares it.
			int ignore_group_index = stepMgr.AppendGroup();
			SetIgnoreGroupIdx(ignore_group_index);
			
			Step_FrameOpenListener sfo1 = new Step_FrameOpenListener();
			sfo1.destFrameId = Welvavex.Base.UI.GUIFrameID.eStageHomeFrame;
			sfo1.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo1);
			
			Step_EnableColliders sec1 = new Step_EnableColliders();
			sec1._colliderID = ENewbieColliderID.e3DBuildingNewMap;
			stepMgr.AppendStep(sec1);
			
			// Puts the assistant text and hand on the explore building in the Home_LD stage
			// object, then waits for eClick3DBuilding. mClickToDeactive is false, so the step
			// waits for that event rather than for any click.
			Step_ShowAssistantN3DHand sa1 = new Step_ShowAssistantN3DHand();
			sa1.langTextId = 21049;
			sa1.mClickToDeactive = false;
			sa1.desEventId = EEventID.eClick3DBuilding;
			sa1._frame = Welvavex.Base.UI.GUIFrameID.eStageHomeFrame;			
			sa1._name_go_stage = "Home_LD";
			sa1._name = "Home_Land/Home_Explore/Building/Normal";
			stepMgr.AppendStep(sa1);
			
			Step_FrameOpenListener sfo3 = new Step_FrameOpenListener();
			sfo3.destFrameId = Welvavex.Base.UI.GUIFrameID.eSelectMapFrame;
			sfo3.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo3);
			
			Step_EnableColliders sec2 = new Step_EnableColliders();
			sec2._colliderID = ENewbieColliderID.e3DCommonLevel6;
			stepMgr.AppendStep(sec2);
			
			// Waits for the cloud-fade cutscene event before the island hand is shown.
			stepMgr.AppendStep(new Step_EventListener(EEventID.eCutScenesCloudFade));
			
			Step_ShowAssistantN3DHand sa2 = new Step_ShowAssistantN3DHand();
			sa2.langTextId = 21050;
			sa2.mClickToDeactive = false;
			sa2.desEventId = EEventID.eClick3DBuilding;
			sa2._frame = Welvavex.Base.UI.GUIFrameID.eSelectMapFrame;			
			sa2._name_go_stage = "HomeRoot";
			// Path of the level-6 island under HomeRoot. It matches the e3DCommonLevel6 collider
			// opened just above.
			sa2._name = "SkyLayer4(isle)/map1/map01/island_small6";
			stepMgr.AppendStep(sa2);			
			
			Step_FrameOpenListener sfo4 = new Step_FrameOpenListener();
			sfo4.destFrameId = Welvavex.Base.UI.GUIFrameID.ePveStageInfoFrame;
			sfo4.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo4);
			
			Step_EnableColliders sec3 = new Step_EnableColliders();
			sec3._colliderID = ENewbieColliderID.eSelectMapPlay;
			stepMgr.AppendStep(sec3);
			
			Step_ShowHandBtnClickEventListener sha1 = new Step_ShowHandBtnClickEventListener();
			sha1.frameEventId = Welvavex.Base.UI.GUIFrameEventID.eSelectMapPlay;
			sha1._frameID = Welvavex.Base.UI.GUIFrameID.ePveStageInfoFrame;
			sha1.hand_root = StepCommon.MAP_PLAY;
			stepMgr.AppendStep(sha1);

			Step_FrameOpenListener sfo5 = new Step_FrameOpenListener();
			sfo5.destFrameId = Welvavex.Base.UI.GUIFrameID.eRinforceFrame;
			sfo5.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo5);
			
			// Two delays run back to back, 1000 and then 500, after the reinforce frame opens and
			// before its card buttons are changed.
			Step_DelayTime sd1 = new Step_DelayTime();
			sd1.delayTime = 1000;
			stepMgr.AppendStep(sd1);
			
			Step_DelayTime sd2 = new Step_DelayTime();
			sd2.delayTime = 500;
			stepMgr.AppendStep(sd2);
			
			// Applies false to the four card slots in lockBtns2 on the reinforce frame.
			Guide_FightCommon.AppendStepsForEnableBtn(stepMgr, lockBtns2, false, Welvavex.Base.UI.GUIFrameID.eRinforceFrame);

			Step_EnableColliders sec4 = new Step_EnableColliders();
			sec4._colliderID = ENewbieColliderID.eReinforcementFight;
			stepMgr.AppendStep(sec4);

			Step_ShowHandBtnClickEventListener sha3 = new Step_ShowHandBtnClickEventListener();
			sha3.frameEventId = Welvavex.Base.UI.GUIFrameEventID.eReinforceOk;
			sha3._frameID = Welvavex.Base.UI.GUIFrameID.eRinforceFrame;
			sha3.hand_root = StepCommon.REINFORCE_FIGHT_NEW;
			stepMgr.AppendStep(sha3);

			Step_FrameOpenListener sfo6 = new Step_FrameOpenListener();
			sfo6.destFrameId = Welvavex.Base.UI.GUIFrameID.eStageBattleFrameEm;
			sfo6.onDestFrameAfterActived = null;			
			// The index of the battle-frame listener goes to SetIgnoreStepIdx.
			int boss_end_idx = stepMgr.AppendStep(sfo6);
			SetIgnoreStepIdx(boss_end_idx);

			Step_EnableColliders sec5 = new Step_EnableColliders();
			sec5._colliderID = ENewbieColliderID.eEmbattleMainUIFight;
			stepMgr.AppendStep(sec5);

			Step_ShowHandBtnClickEventListener sha4 = new Step_ShowHandBtnClickEventListener();
			sha4.frameEventId = Welvavex.Base.UI.GUIFrameEventID.eBattleFight;
			sha4._frameID = Welvavex.Base.UI.GUIFrameID.eStageBattleFrameEm;
			sha4.hand_root = StepCommon.EMBATTLE_FIGHT;
			stepMgr.AppendStep(sha4);

			// Opens all colliders (eAllOpen, no specific id) for the battle itself.
			stepMgr.AppendStep(new Step_EnableColliders(EColliderState.eAllOpen, ENewbieColliderID.eNone));
			
			// goto_step_idx marks the battle-end listener. The Step_Goto after the failure flow
			// returns here, so each retried battle is waited on again.
			int goto_step_idx = -1;
			Step_EventListener se1 = new Step_EventListener();
			se1.desEventId = EEventID.eBattleEndClear;
			se1.onReceiveEvent = null;
			goto_step_idx = stepMgr.AppendStep(se1);
			
			// Its branch targets are attached at the end of the constructor, once end_idx exists.
			Step_ABTestThenGoto sabt = new Step_ABTestThenGoto();
			stepMgr.AppendStep(sabt);
			
			// send_end_idx is the start of the lose branch: the retry collider, then the hand on
			// the refight button in the lose result frame.
			int send_end_idx = -1;
			Step_EnableColliders sec6 = new Step_EnableColliders();
			sec6._colliderID = ENewbieColliderID.eBattleResultWinTryBtn;
			send_end_idx = stepMgr.AppendStep(sec6);

			Step_ShowHandBtnClickEventListener sha5 = new Step_ShowHandBtnClickEventListener();
			sha5.frameEventId = Welvavex.Base.UI.GUIFrameEventID.eBattleClear;
			sha5._frameID = Welvavex.Base.UI.GUIFrameID.eBattleLoseResultFrame;
			sha5.hand_root = "Button/Refight_button";
			stepMgr.AppendStep(sha5);
			
			// Appends the shared failure steps, using the same four locked slots.
			Guide_FightCommon.Guide_FightFailureFlow(stepMgr, lockBtns2);
			
			// Jumps back to goto_step_idx. Without it, the steps would run on into the sync step
			// after a loss.
			Step_Goto sg1 = new Step_Goto();
			sg1.stepIdx = goto_step_idx;
			stepMgr.AppendStep(sg1);
			
			int end_idx = -1;
			// end_idx is the win target. It syncs guideId and then goes to the eFight7 guide task.
			Step_SyncGuideID ssgid = new Step_SyncGuideID(guideId);
			end_idx = stepMgr.AppendStep(ssgid);
			stepMgr.AppendStep(new Step_Goto(ENewbieGuideTask.eFight7));
			
			// The win result frame maps to end_idx and the lose result frame to send_end_idx.
			// These calls come last because end_idx is only known after the sync step is appended.
			sabt.AppendStepIn(new Step_FrameOpenListener(Welvavex.Base.UI.GUIFrameID.eBattleWinResultFrame), end_idx);
			sabt.AppendStepIn(new Step_FrameOpenListener(Welvavex.Base.UI.GUIFrameID.eBattleLoseResultFrame), send_end_idx);
		}
		
		private void InitLockBtns1()
		{
			// Three card slots, grids 1 to 3.
			lockBtns1.Add("Grid/Grid1/CardBack/background/cardPos/Blue_Prefab(Clone)");
			lockBtns1.Add("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
			lockBtns1.Add("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");
		}
		
		private void InitLockBtns2()
		{
			// Four card slots; grid 4 is the only addition over lockBtns1.
			lockBtns2.Add("Grid/Grid1/CardBack/background/cardPos/Blue_Prefab(Clone)");
			lockBtns2.Add("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
			lockBtns2.Add("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");
			lockBtns2.Add("Grid/Grid4/CardBack/background/cardPos/Blue_Prefab(Clone)");			
		}
	}
}

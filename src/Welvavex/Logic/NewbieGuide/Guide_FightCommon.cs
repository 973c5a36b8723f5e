/*
 * Builds the shared step sequence for a fight tutorial: log in, tap the home building, tap a stage
 * on the map, press play, confirm reinforcements, start the battle, then branch on the result.
 * Subclasses fill the public fields and call Init, which copies them into steps. AppendStep
 * returns step indexes that tie the flow together. A/B test step after the battle jumps to the win
 * path or the lose path, and the lose path ends by jumping back to the battle-end listener. Two
 * static helpers are also used by other guides.
 */
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_FightCommon : GuideBase
	{
		/// <summary>
		/// Path of the stage object that the second hand pointer targets on the map frame; copied
		/// into step6 when Init runs.
		/// </summary>
		public string levelPath=string.Empty;
		/// <summary>
		/// Button paths on the reinforce frame. Each path becomes one Step_EnableBtn with b false,
		/// both in Init and in the failure flow.
		/// </summary>
		public List<string> lockBtns=new List<string>();
		/// <summary>
		/// Text IDs for the two assistant pointers: textid1 at the home building, textid2 at the
		/// stage on the map.
		/// </summary>
		public int textid1;
		public int textid2;
		/// <summary>
		/// Collider enabled on the map frame before the stage pointer is shown.
		/// </summary>
		public ENewbieColliderID stageColliderIdx;

		public Guide_FightCommon(int guidId)
			:base(guidId)
		{
		}

		/// <summary>
		/// Reads every field above while it builds, copying values into steps and walking lockBtns
		/// right away. All of them must therefore be set before the call, and later changes do not
		/// reach steps already built. The constructor does not call it.
		/// </summary>
		protected void Init()
		{
			stepMgr.AppendGroup();

			Step_Login2Home login2Home=new Step_Login2Home();
			stepMgr.AppendStep(login2Home);

			stepMgr.AppendGroup();

			Step_FrameOpenListener step_Home=new Step_FrameOpenListener();
			step_Home.destFrameId=(int)GUIFrameID.eStageHomeFrame;
			step_Home.onDestFrameAfterActived=null;
			stepMgr.AppendStep(step_Home);

			// Each collider step comes just before the pointer for the same object, so that
			// object's collider is set before the player is asked to tap it.
			Step_EnableColliders enableC0=new Step_EnableColliders();
			enableC0._colliderID=ENewbieColliderID.e3DBuildingNewMap;
			stepMgr.AppendStep(enableC0);

            Step_ShowAssistantN3DHand assistant3 = new Step_ShowAssistantN3DHand();
            assistant3.langTextId = textid1;
            assistant3.mClickToDeactive=false;
            assistant3.desEventId = EEventID.eClick3DBuilding;
		    assistant3._frame = GUIFrameID.eStageHomeFrame;
		    assistant3._name_go_stage = "Home_LD";
		    assistant3._name = "Home_Land/Home_Explore/Building/Normal";
            stepMgr.AppendStep(assistant3);

			stepMgr.AppendGroup();

			Step_FrameOpenListener step_Level=new Step_FrameOpenListener();
			step_Level.destFrameId=(int)GUIFrameID.eSelectMapFrame;
			step_Level.onDestFrameAfterActived=null;
			stepMgr.AppendStep(step_Level);

			Step_EnableColliders enableC1=new Step_EnableColliders();
			enableC1._colliderID=stageColliderIdx;
			stepMgr.AppendStep(enableC1);

            // The stage pointer is appended after this listener, so it appears only once the
            // cloud-fade event arrives.
            stepMgr.AppendStep(new Step_EventListener(EEventID.eCutScenesCloudFade));

            Step_ShowAssistantN3DHand step6= new Step_ShowAssistantN3DHand();
            step6.right=true;
            step6.langTextId = textid2;
            step6.mClickToDeactive=false;
            step6.desEventId = EEventID.eClick3DBuilding;
		    step6._frame = GUIFrameID.eSelectMapFrame;
		    step6._name_go_stage = "HomeRoot";
		    step6._name = levelPath;
            stepMgr.AppendStep(step6);

			Step_FrameOpenListener step_LevelDetail=new Step_FrameOpenListener();
			step_LevelDetail.destFrameId=(int)GUIFrameID.ePveStageInfoFrame;
			step_LevelDetail.onDestFrameAfterActived=null;
			stepMgr.AppendStep(step_LevelDetail);

            Step_EnableColliders enableC3 = new Step_EnableColliders();
            enableC3._colliderID = ENewbieColliderID.eSelectMapPlay;
            stepMgr.AppendStep(enableC3);

			Step_ShowHandBtnClickEventListener assistant=new Step_ShowHandBtnClickEventListener();
			assistant.frameEventId=GUIFrameEventID.eSelectMapPlay;
			assistant._frameID=GUIFrameID.ePveStageInfoFrame;
            assistant.hand_root = StepCommon.MAP_PLAY;
			stepMgr.AppendStep(assistant);

			Step_FrameOpenListener step_Formation=new Step_FrameOpenListener();
			step_Formation.destFrameId=(int)GUIFrameID.eRinforceFrame;
			step_Formation.onDestFrameAfterActived=null;
			stepMgr.AppendStep(step_Formation);
			Step_DelayTime delay=new Step_DelayTime();
			delay.delayTime=100;
			stepMgr.AppendStep(delay);

			// Appends one step per lockBtns entry; an empty list adds none.
			AppendStepsForEnableBtn(stepMgr,lockBtns,false,GUIFrameID.eRinforceFrame);

			Step_EnableColliders enableC7=new Step_EnableColliders();
			enableC7._colliderID=ENewbieColliderID.eReinforcementFight;
			stepMgr.AppendStep(enableC7);

			Step_ShowHandBtnClickEventListener step8=new Step_ShowHandBtnClickEventListener();
			step8.frameEventId=GUIFrameEventID.eReinforceOk;
			step8._frameID=GUIFrameID.eRinforceFrame;
            step8.hand_root = StepCommon.REINFORCE_FIGHT_NEW;
			stepMgr.AppendStep(step8);

			Step_FrameOpenListener step_EmBattle=new Step_FrameOpenListener();
			step_EmBattle.destFrameId=(int)GUIFrameID.eStageBattleFrameEm;
			step_EmBattle.onDestFrameAfterActived=null;
			stepMgr.AppendStep(step_EmBattle);

			Step_EnableColliders enableC8=new Step_EnableColliders();
			enableC8._colliderID=ENewbieColliderID.eEmbattleMainUIFight;
			stepMgr.AppendStep(enableC8);

			Step_ShowHandBtnClickEventListener embattle_fight=new Step_ShowHandBtnClickEventListener();
			embattle_fight.frameEventId=GUIFrameEventID.eBattleFight;
			embattle_fight._frameID=GUIFrameID.eStageBattleFrameEm;
            embattle_fight.hand_root = StepCommon.EMBATTLE_FIGHT;
			stepMgr.AppendStep(embattle_fight);

			stepMgr.AppendStep(new Step_EnableColliders(EColliderState.eAllOpen));

            int testRetPtIdx = -1;
            var battle_win = new Step_EventListener();
            battle_win.desEventId = EEventID.eBattleEndClear;
            battle_win.onReceiveEvent = null;
            // testRetPtIdx keeps this listener's index so the lose path's Step_Goto can return
            // here and wait for the next battle end.
            testRetPtIdx = stepMgr.AppendStep(battle_win);

			// Its branch targets are registered at the end of Init. A win-result frame leads to
			// just_syncIdx, and a lose-result frame leads to loseStartIdx.
			Step_ABTestThenGoto testStep=new Step_ABTestThenGoto();
			stepMgr.AppendStep(testStep);

			#region Battle lose flow
			int loseStartIdx=-1;

			Step_EnableColliders enableC11=new Step_EnableColliders();
			enableC11._colliderID=ENewbieColliderID.eBattleResultWinTryBtn;
			// First step of the lose path; its index becomes the lose branch target.
			loseStartIdx=stepMgr.AppendStep(enableC11);

			Step_ShowHandBtnClickEventListener stepr=new Step_ShowHandBtnClickEventListener();
			stepr.frameEventId=GUIFrameEventID.eBattleClear;
			stepr._frameID=GUIFrameID.eBattleLoseResultFrame;
            stepr.hand_root = "Button/Refight_button";
			stepMgr.AppendStep(stepr);

			Guide_FightFailureFlow(stepMgr,lockBtns);

			Step_EnableColliders enable_restart=new Step_EnableColliders();
			enable_restart.type=1;
			stepMgr.AppendStep(enable_restart);

			// Jumps back to battle_win, so each retried battle goes through the A/B branch again,
			// and a later win still reaches the sync step.
			Step_Goto step9_2=new Step_Goto();
			step9_2.stepIdx=testRetPtIdx;
			stepMgr.AppendStep(step9_2);
			#endregion

			int just_syncIdx=-1;

			Step_SyncGuideID syncGuideI=new Step_SyncGuideID(guideId);
			// Start of the win path; this index is the win branch target.
			just_syncIdx=stepMgr.AppendStep(syncGuideI);

			Step_EventListener ok_cbEnabled1=new Step_EventListener();
			ok_cbEnabled1.desEventId=EEventID.eBattleWinOkButtonEnable;
			stepMgr.AppendStep(ok_cbEnabled1);

			Step_EnableBtn enableOkbtn=new Step_EnableBtn();
			enableOkbtn.b=false;
			enableOkbtn._frame=GUIFrameID.eBattleWinResultFrame;
			enableOkbtn.name="Button/OK_button";
			stepMgr.AppendStep(enableOkbtn);

			 Step_FrameOpenListener click_ok=new Step_FrameOpenListener();
             click_ok.destFrameId = (int) GUIFrameID.eRewardChoicesFrame;
			click_ok.onDestFrameAfterActived=null;
			stepMgr.AppendStep(click_ok);

            Step_BtnClickEventListener step16 = new Step_BtnClickEventListener();
            step16.frameEventId = GUIFrameEventID.eClosePlayerLvUpFrame;
            // Closing the level-up frame calls StepCommon.GoToHome; this is the last step Init
            // appends.
            step16.onGUIFrameEvent = StepCommon.GoToHome;
            stepMgr.AppendStep(step16);

            // Added last because both target indexes exist only after the lose and win paths are
            // appended.
            testStep.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleWinResultFrame), just_syncIdx);
			testStep.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleLoseResultFrame),loseStartIdx);
			
		}

        /// <summary>
        /// Appends one Step_EnableBtn per path, in list order, each with the same flag and frame.
        /// The count is read once before the loop. Example: three paths give three steps, all with
        /// b set to block; an empty list appends nothing.
        /// </summary>
        public static void AppendStepsForEnableBtn(IStepMgr stepMgr,List<string> btns, bool block, GUIFrameID frameId)
		{
			for (int i=0,count=btns.Count;i<count;i++)
			{
				Step_EnableBtn enable=new Step_EnableBtn();
				enable.b=block;
				enable._frame=frameId;
				enable.name=btns[i];
				stepMgr.AppendStep(enable);
			}
		}

        /// <summary>
        /// Appends the retry sequence used after a lost battle. It waits for the reinforce frame,
        /// then for StepCommon.WaitReinforceListLoaded, and applies lockBtns. It then sets the list
        /// item colliders under the scroll offset and points at the reinforce fight button with
        /// text 21055. Finally it waits for the battle frame and points at its fight button with
        /// text 21021. Callers place it between the retry-button step and a Step_Goto.
        /// </summary>
        public static void Guide_FightFailureFlow(IStepMgr stepMgr, List<string> lockBtns)
        {
            Step_FrameOpenListener step3 = new Step_FrameOpenListener();
            step3.destFrameId = (int)GUIFrameID.eRinforceFrame;
            step3.onDestFrameAfterActived = null;
            stepMgr.AppendStep(step3);

            Step_EnableColliders enableC3 = new Step_EnableColliders();
            enableC3.type = 2;
            stepMgr.AppendStep(enableC3);

            Step_ConditionListener conditionStep2 = new Step_ConditionListener();
            conditionStep2.conditionCheckCB = StepCommon.WaitReinforceListLoaded;
            stepMgr.AppendStep(conditionStep2);

            // The button steps come after the condition step, so they are reached only once the
            // reinforce-list check passes.
            Guide_FightCommon.AppendStepsForEnableBtn(stepMgr, lockBtns, false, GUIFrameID.eRinforceFrame);

            Step_EnableListItemColliders reinforceListWorker = new Step_EnableListItemColliders();
            reinforceListWorker._name = "ReinforceRootScroll(Clone)/Anchor/Offset";
            reinforceListWorker._b = false;
            stepMgr.AppendStep(reinforceListWorker);

            Step_EnableColliders enableC7 = new Step_EnableColliders();
            enableC7._colliderID = ENewbieColliderID.eReinforcementFight;
            stepMgr.AppendStep(enableC7);

            Step_ShowAssistantNHand step11 = new Step_ShowAssistantNHand();
            step11.show_mode = true;
            step11.langTextId = 21055;
            step11.mClickToDeactive = true;
            step11.frameEventId = GUIFrameEventID.eReinforceOk;
            step11._frameID = GUIFrameID.eRinforceFrame;
            step11.hand_root = StepCommon.REINFORCE_FIGHT_NEW;
            stepMgr.AppendStep(step11);

            Step_FrameOpenListener step_battle = new Step_FrameOpenListener();
            step_battle.destFrameId = (int)GUIFrameID.eStageBattleFrameEm;
            step_battle.onDestFrameAfterActived = null;
            stepMgr.AppendStep(step_battle);

            Step_EnableColliders enableC12 = new Step_EnableColliders();
            enableC12._colliderID = ENewbieColliderID.eEmbattleMainUIFight;
            stepMgr.AppendStep(enableC12);

            Step_ShowAssistantNHand step13 = new Step_ShowAssistantNHand();
            step13.show_mode = false;
            step13.langTextId = 21021;
            step13.mClickToDeactive = false;
            step13.hand_side = 2;
            step13.frameEventId = GUIFrameEventID.eBattleFight;
            step13._frameID = GUIFrameID.eStageBattleFrameEm;
            step13.hand_root = StepCommon.EMBATTLE_FIGHT;
            stepMgr.AppendStep(step13);
            
            // Ends with a type 1 collider step. Guide_FightFive appends another one after calling
            // this method; Guide_FightFour does not.
            Step_EnableColliders enable_gotfight = new Step_EnableColliders();
            enable_gotfight.type = 1;
            stepMgr.AppendStep(enable_gotfight);
        }
	}
}

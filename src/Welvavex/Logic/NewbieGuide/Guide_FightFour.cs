/*
 * Builds guide 23, a fight tutorial aimed at island_clubs_color4 with texts 21038 and 21039. It
 * uses the same three-group sequence as Guide_FightCommon.Init, with fixed values. The constructor
 * fills lockBtns first because the button steps read it during construction. After the battle, an
 * A/B step sends a win to a guide-ID sync followed by a jump to task eFight5. A loss goes to a
 * retry flow that loops back to the battle-end listener.
 */
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_FightFour : GuideBase
	{
        public const int GUIDE_ID = 23;
        
        /// <summary>
        /// Fixed counterparts of Guide_FightCommon's public fields, copied into steps by the
        /// constructor.
        /// </summary>
        private int textid1=21038;
        private int textid2=21039;
        private ENewbieColliderID stageColliderIdx = ENewbieColliderID.e3DCommonLevel4;
        private string levelPath = "SkyLayer4(isle)/map1/map01/island_clubs_color4";

        /// <summary>
        /// Filled by InitLockBtns1 before any step reads it; later additions are not turned into
        /// steps.
        /// </summary>
        public List<string> lockBtns=new List<string>();
        
		public Guide_FightFour():base(GUIDE_ID)
		{
            InitLockBtns1();

			stepMgr.AppendGroup();

			Step_Login2Home login2Home=new Step_Login2Home();
			stepMgr.AppendStep(login2Home);

			// Second group: from the home frame to the tap on the home building.
			stepMgr.AppendGroup();

			Step_FrameOpenListener step_Home=new Step_FrameOpenListener();
			step_Home.destFrameId=(int)GUIFrameID.eStageHomeFrame;
			step_Home.onDestFrameAfterActived=null;
			stepMgr.AppendStep(step_Home);

            Step_EnableColliders enableC0 = new Step_EnableColliders();
            enableC0._colliderID = ENewbieColliderID.e3DBuildingNewMap;
            stepMgr.AppendStep(enableC0);

            Step_ShowAssistantN3DHand assistant3 = new Step_ShowAssistantN3DHand();
            assistant3.langTextId = textid1;
            assistant3.mClickToDeactive=false;
            assistant3.desEventId = EEventID.eClick3DBuilding;
		    assistant3._frame = GUIFrameID.eStageHomeFrame;
		    assistant3._name_go_stage = "Home_LD";
		    assistant3._name = "Home_Land/Home_Explore/Building/Normal";
            stepMgr.AppendStep(assistant3);

			// Third group: from the map frame through the battle and its result.
			stepMgr.AppendGroup();

			Step_FrameOpenListener step_Level=new Step_FrameOpenListener();
			step_Level.destFrameId=(int)GUIFrameID.eSelectMapFrame;
			step_Level.onDestFrameAfterActived=null;
			stepMgr.AppendStep(step_Level);

			Step_EnableColliders enableC1=new Step_EnableColliders();
			enableC1._colliderID=stageColliderIdx;
			stepMgr.AppendStep(enableC1);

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

			// Appends one Step_EnableBtn per lockBtns entry, three with the paths from
			// InitLockBtns1.
			Guide_FightCommon.AppendStepsForEnableBtn(stepMgr,lockBtns,false,GUIFrameID.eRinforceFrame);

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
            // Return point for the lose path's Step_Goto.
            testRetPtIdx = stepMgr.AppendStep(battle_win);

			// Branch targets are registered at the end of the constructor.
			Step_ABTestThenGoto testStep=new Step_ABTestThenGoto();
			stepMgr.AppendStep(testStep);

			#region Battle lose flow
			int loseStartIdx=-1;

			Step_EnableColliders enableC11=new Step_EnableColliders();
			enableC11._colliderID=ENewbieColliderID.eBattleResultWinTryBtn;
			// First lose-path step; its index is the lose branch target.
			loseStartIdx=stepMgr.AppendStep(enableC11);

			Step_ShowHandBtnClickEventListener stepr=new Step_ShowHandBtnClickEventListener();
			stepr.frameEventId=GUIFrameEventID.eBattleClear;
			stepr._frameID=GUIFrameID.eBattleLoseResultFrame;
            stepr.hand_root = "Button/Refight_button";
			stepMgr.AppendStep(stepr);

            // The shared retry flow ends with its own type 1 collider step; this guide appends
            // nothing between it and the Goto.
            Guide_FightCommon.Guide_FightFailureFlow(stepMgr, lockBtns);

			// Returns to battle_win so each retried battle goes through the A/B branch again.
			Step_Goto step9_2=new Step_Goto();
			step9_2.stepIdx=testRetPtIdx;
			stepMgr.AppendStep(step9_2);
			#endregion

			int just_syncIdx=-1;

			Step_SyncGuideID syncGuideI=new Step_SyncGuideID(guideId);
			// Win branch target; the guide ID is synced before moving on.
			just_syncIdx=stepMgr.AppendStep(syncGuideI);

            // After a win, control passes to task eFight5 instead of the reward and home steps
            // used in Guide_FightCommon.
            Step_Goto goto_next = new Step_Goto(ENewbieGuideTask.eFight5);
            stepMgr.AppendStep(goto_next);

			// Registered last because both target indexes exist only after the lose and win paths
			// are appended.
			testStep.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleWinResultFrame), just_syncIdx);
			testStep.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleLoseResultFrame),loseStartIdx);
		}
        
        /// <summary>
        /// The same three card paths that Guide_FightFive uses.
        /// </summary>
        private void InitLockBtns1()
        {
            lockBtns.Add("Grid/Grid1/CardBack/background/cardPos/Blue_Prefab(Clone)");
            lockBtns.Add("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
            lockBtns.Add("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");
        }
    }
}

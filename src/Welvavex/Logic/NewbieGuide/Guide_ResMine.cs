/*
 * Builds guide 31, which branches by stage after the player level-up step. Step_ABTestThenGoto is
 * appended first but configured last. Step_IsStage(eStageBattle) is paired with the battle-win
 * listener's index, and Step_IsNotStage with the home-frame listener's index. The battle branch
 * waits for the win OK button event, sets that button to false, waits for the player level-up
 * frame and runs StepCommon.GoToHome when it closes. Both branches then meet at the home frame and
 * continue to the resource building, the PvP map island and the PvP info fight button.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_ResMine : GuideBase
    {
        public const int GUIDE_ID = 31;

        public Guide_ResMine()
            : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            Step_Login2Home login2Home = new Step_Login2Home();
            login2Home.OnEvent = GoTo;
            stepMgr.AppendStep(login2Home);
            stepMgr.AppendGroup();

            // 玩家升级
            Step_LevelUp pLvUpStep = new Step_LevelUp();
            pLvUpStep.desEventId = EEventID.ePlayerLevelUp;
            pLvUpStep.onReceiveEvent = StepCommon.OnLevelUp;
            stepMgr.AppendStep(pLvUpStep);

            // (老玩家)等待战斗胜利步骤结束  直接backtoholme 新玩家正常走前一个任务
            Step_ABTestThenGoto abTestStep = new Step_ABTestThenGoto();
            // Its branch targets are added only at the end of the constructor, because the indices
            // they refer to exist only once those steps are appended.
            stepMgr.AppendStep(abTestStep);
            // This stays -1 until AppendStep returns the win listener's index; the AppendStepIn
            // calls at the end read it.
            int dexIdx1 = -1;
            Step_EventListener a3 = new Step_EventListener();
            {
                a3.desEventId = EEventID.eBattleWinOkButtonEnable;
                dexIdx1 = stepMgr.AppendStep(a3);
            }

            Step_EnableBtn enableBtn = new Step_EnableBtn();
            // b = false is set on the OK button of the battle win result frame, after the
            // eBattleWinOkButtonEnable listener.
            enableBtn.b = false;
            enableBtn._frame = GUIFrameID.eBattleWinResultFrame;
            enableBtn.name = "Button/OK_button";
            stepMgr.AppendStep(enableBtn);

            Step_FrameOpenListener openHomeFrame = new Step_FrameOpenListener();
            // Waits on ePlayerLevelUpFrame; the home frame is the target of the listener after the
            // click step.
            openHomeFrame.destFrameId = GUIFrameID.ePlayerLevelUpFrame;
            openHomeFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openHomeFrame);

            Step_BtnClickEventListener btnClickStep = new Step_BtnClickEventListener();
            btnClickStep.frameEventId = GUIFrameEventID.eClosePlayerLvUpFrame;
            // StepCommon.GoToHome runs on eClosePlayerLvUpFrame; the home-frame listener that
            // follows is where both branches join.
            btnClickStep.onGUIFrameEvent = StepCommon.GoToHome;
            stepMgr.AppendStep(btnClickStep);

            int dexIdx2 = -1;
            Step_FrameOpenListener openHomeStep = new Step_FrameOpenListener();
            openHomeStep.destFrameId = GUIFrameID.eStageHomeFrame;
            openHomeStep.onDestFrameAfterActived = null;
            // Its index becomes the target paired with Step_IsNotStage, so that branch starts here
            // rather than at the battle-win listener.
            dexIdx2 = stepMgr.AppendStep(openHomeStep);

            Step_EnableColliders enableHome3DBuildingColliders = new Step_EnableColliders();
            enableHome3DBuildingColliders._colliderID = ENewbieColliderID.e3DBuildingCoin;
            stepMgr.AppendStep(enableHome3DBuildingColliders);
            Step_ShowAssistantN3DHand showHomeHand = new Step_ShowAssistantN3DHand();
            showHomeHand.right = true;
            showHomeHand.show_mode = false;
            showHomeHand.langTextId = 21065;
            showHomeHand.mClickToDeactive = false;
            // eClick3DBuilding is the event tied to this prompt, with the target found by _name
            // under the Home_LD stage object.
            showHomeHand.desEventId = EEventID.eClick3DBuilding;
            showHomeHand._frame = GUIFrameID.eStageHomeFrame;
            showHomeHand._name_go_stage = "Home_LD";
            showHomeHand._name = "Home_Land/Home_Resource/Building/Normal";
            stepMgr.AppendStep(showHomeHand);

            Step_FrameOpenListener openPvpMapFrame = new Step_FrameOpenListener();
            openPvpMapFrame.destFrameId = GUIFrameID.eSelectPvpMapFrame;
            openPvpMapFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openPvpMapFrame);

            // The PvP island prompt is appended after an eCutScenesCloudFade listener, the same
            // order Guide_PrepareBattleInMap uses for its map island.
            stepMgr.AppendStep(new Step_EventListener(EEventID.eCutScenesCloudFade));
            Step_ShowAssistantN3DHand showPvpMapHand = new Step_ShowAssistantN3DHand();
            showPvpMapHand.right = true;
            showPvpMapHand.show_mode = false;
            showPvpMapHand.langTextId = 21066;
            showPvpMapHand.mClickToDeactive = false;
            showPvpMapHand.desEventId = EEventID.eClick3DBuilding;
            showPvpMapHand._frame = GUIFrameID.eSelectPvpMapFrame;
            showPvpMapHand._name_go_stage = "HomeRoot";
            showPvpMapHand._name = "SkyLayer4(isle)/map5/map01/island_clubs_color1130";
            stepMgr.AppendStep(showPvpMapHand);

            Step_FrameOpenListener openLevelInfoFrame = new Step_FrameOpenListener();
            openLevelInfoFrame.destFrameId = GUIFrameID.ePvpInfoFrame;
            openLevelInfoFrame.onDestFrameAfterActived = null;
            stepMgr.AppendStep(openLevelInfoFrame);

            Step_EnableColliders btnLevelInfoColliders = new Step_EnableColliders();
            btnLevelInfoColliders._colliderID = ENewbieColliderID.ePvpInfoFrameFight;
            stepMgr.AppendStep(btnLevelInfoColliders);
            // This is an assistant-and-hand prompt, not a click listener; it is tied to
            // eSelectMapPlay on ePvpStageInfoFrame.
            Step_ShowAssistantNHand btnLevelInfoClickLstener = new Step_ShowAssistantNHand();
            btnLevelInfoClickLstener.show_mode = false;
            btnLevelInfoClickLstener.langTextId = 21067;
            btnLevelInfoClickLstener.mClickToDeactive = false;
            btnLevelInfoClickLstener.frameEventId = GUIFrameEventID.eSelectMapPlay;
            btnLevelInfoClickLstener._frameID = GUIFrameID.ePvpStageInfoFrame;
            btnLevelInfoClickLstener.hand_root = StepCommon.PVP_LEVEL;
            stepMgr.AppendStep(btnLevelInfoClickLstener);

            // The sync is the last appended step; the AppendStepIn calls below only configure the
            // branch step.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));

            // 如果玩家被拦截执行老玩家流程 不然执行新玩家所有任务流程
            abTestStep.AppendStepIn(new Step_IsStage(EStageType.eStageBattle), dexIdx1);
            // Both AppendStepIn calls have to stay after the AppendStep lines that set dexIdx1 and
            // dexIdx2; moving them earlier would pass -1 as the target.
            abTestStep.AppendStepIn(new Step_IsNotStage(EStageType.eStageBattle), dexIdx2);
        }

        private void OnHomeFrameAfterActived(GUIFrame frame)
        {
            StartAAssistantPopUpFrame(21065, true);
        }

        /// <summary>
        /// Builds a StepGroup outside stepMgr that holds one Step_ShowAssistantFrame with the given
        /// text id and click flag. It starts the group with Enter and assigns onFinished to
        /// OnAssistantExit after Enter.
        /// </summary>
        private void StartAAssistantPopUpFrame(int langTextId, bool clickToDeactive = false)
        {
            StepGroup group = new StepGroup();
            Step_ShowAssistantFrame step = new Step_ShowAssistantFrame();
            step.langTextId = langTextId;
            step.mClickToDeactive = clickToDeactive;
            group.AddStep(step);
            group.Enter();
            group.onFinished = OnAssistantExit;
        }

        private void OnAssistantExit(Step step)
        {
        }

        private void GoTo()
        {
        }
    }
}

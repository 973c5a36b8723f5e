/*
 * Builds newbie guide 30, which points the player to the arena building on the home screen after a
 * level-up. After Step_LevelUp, a Step_ABTestThenGoto step chooses between two branches given as
 * step indexes. While in the battle stage, the guide waits for the battle win OK button, applies b
 * false to it, waits for the level-up frame, and goes home on its close event. Otherwise it jumps
 * straight to waiting for the home frame. The in-battle steps lead in sequence to that same
 * home-frame step, after which the 3D arena building is highlighted.
 */
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_Arena : GuideBase
    {
        public const int GUIDE_ID = 30;
        public Guide_Arena()
            : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            stepMgr.AppendStep(new Step_Login2Home() { OnEvent = GoTo });

            stepMgr.AppendGroup();
            stepMgr.AppendStep(new Step_LevelUp() { desEventId = EEventID.ePlayerLevelUp, onReceiveEvent = StepCommon.OnLevelUp });
            Step_ABTestThenGoto _abTestStep = new Step_ABTestThenGoto();
            stepMgr.AppendStep(_abTestStep);
            // Index of the first in-battle step; the in-battle branch targets it.
            int _inBattleStepIdx = stepMgr.AppendStep(new Step_EventListener() { desEventId = EEventID.eBattleWinOkButtonEnable } );
            stepMgr.AppendStep(new Step_EnableBtn() { b = false, _frame = GUIFrameID.eBattleWinResultFrame, name = "Button/OK_button" });
            stepMgr.AppendStep(new Step_FrameOpenListener() { destFrameId = GUIFrameID.ePlayerLevelUpFrame, onDestFrameAfterActived = null });
            //确定后返回home
            stepMgr.AppendStep(new Step_BtnClickEventListener() { frameEventId = GUIFrameEventID.eClosePlayerLvUpFrame, onGUIFrameEvent = StepCommon.GoToHome });

            // Index of the home-frame step, which the not-in-battle branch targets. Both branch
            // targets are attached to the test step only at the end, once these indexes are known.
            int _unBattleStepIdx = stepMgr.AppendStep(new Step_FrameOpenListener() { destFrameId = GUIFrameID.eStageHomeFrame, onDestFrameAfterActived = null } );
            stepMgr.AppendStep(new Step_EnableColliders() { _colliderID = ENewbieColliderID.e3DBuildingDiamond });
            // Waits for eClick3DBuilding on the arena building, found by path under the Home_LD
            // stage.
            stepMgr.AppendStep(new Step_ShowAssistantN3DHand() { langTextId = 21005, mClickToDeactive = false, desEventId = EEventID.eClick3DBuilding, _frame = GUIFrameID.eStageHomeFrame, _name_go_stage = "Home_LD", _name = "Home_Land/Home_Arena/Building/Normal" });
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
            //在战斗中进行演示
            _abTestStep.AppendStepIn(new Step_IsStage(EStageType.eStageBattle), _inBattleStepIdx);
            //不在战斗中进行演示
            _abTestStep.AppendStepIn(new Step_IsNotStage(EStageType.eStageBattle), _unBattleStepIdx);
        }

        void GoTo()
        {

        }
    }
}

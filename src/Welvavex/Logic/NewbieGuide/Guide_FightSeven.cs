/*
 * Builds the step script for a later guided battle in two groups: the login step, then one group
 * holding every remaining step from chapter selection to the result screen. Stage-specific values
 * come from the fields for text IDs, the level collider and the island path. lockBtns is filled
 * before any step is built, because Guide_FightCommon receives it both to lock reinforcement cards
 * and in the failure flow. A Step_ABTestThenGoto branches on the win or lose result frame; the
 * loss path jumps back to the battle-end listener, and the win path syncs the guide ID and sends
 * the OK button home.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.NewbieGuide;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_FightSeven : GuideBase
    {
        /// <summary>
        /// Guide number handed to GuideBase.
        /// </summary>
        public const int GUIDE_ID = 27;

        /// <summary>
        /// Assistant text IDs for the building and island prompts.
        /// </summary>
        int textid1 = 21017;
        int textid2 = 21018;
        /// <summary>
        /// Collider enabled for the island step and the 3D path the hand points at; the two are
        /// used together, so they must name the same island.
        /// </summary>
        ENewbieColliderID stageColliderIdx = ENewbieColliderID.e3DCommonLevel7;
        string levelPath = "SkyLayer4(isle)/map1/map01/island_clubs_color7";

        /// <summary>
        /// Card button paths to lock on the reinforcement frame, filled by InitLockBtns1 and also
        /// passed to the failure flow.
        /// </summary>
        public List<string> lockBtns = new List<string>();
        public Guide_FightSeven()
            : base( GUIDE_ID )
        {
            // Must run before the steps are built, since Guide_FightCommon is given the list
            // during construction.
            InitLockBtns1();

            #region 零散提示引导
            stepMgr.AppendGroup();
            Step_Login2Home s1 = new Step_Login2Home();
            stepMgr.AppendStep(s1);

            // AppendGroup returns the new group's index, which goes to SetIgnoreGroupIdx; no other
            // AppendGroup call follows, so every later step joins this group.
            SetIgnoreGroupIdx(stepMgr.AppendGroup());
            #region 跳转
            Step_FrameOpenListener s2 = new Step_FrameOpenListener();
            s2.destFrameId = (int)GUIFrameID.eSelectChapter;
            s2.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s2);

            Step_EnableColliders s3 = new Step_EnableColliders();
            s3._colliderID = ENewbieColliderID.e3DBuildingNewMap;
            stepMgr.AppendStep(s3);

            Step_ShowAssistantN3DHand s4 = new Step_ShowAssistantN3DHand();
            s4.langTextId = textid1;
            s4.mClickToDeactive = false;
            s4.desEventId = EEventID.eClick3DBuilding;
            s4._frame = GUIFrameID.eStageHomeFrame;
            s4._name_go_stage = "Home_LD";
            s4._name = "Home_Land/Home_Explore/Building/Normal";
            stepMgr.AppendStep( s4 );
            #endregion

            #region 地图选择
            Step_FrameOpenListener s5 = new Step_FrameOpenListener();
            s5.destFrameId = (int)GUIFrameID.eSelectMapFrame;
            s5.onDestFrameAfterActived = null;
            // SetIgnoreStepIdx receives the index AppendStep returns for the map-frame listener.
            SetIgnoreStepIdx(stepMgr.AppendStep(s5));

            Step_EnableColliders s6 = new Step_EnableColliders();
            s6._colliderID = stageColliderIdx;
            stepMgr.AppendStep(s6);
            stepMgr.AppendStep(new Step_EventListener(EEventID.eCutScenesCloudFade));
            Step_ShowAssistantN3DHand s7 = new Step_ShowAssistantN3DHand();
            s7.right = true;
            s7.langTextId = textid2;
            s7.mClickToDeactive = false;
            s7.desEventId = EEventID.eClick3DBuilding;
            s7._frame = GUIFrameID.eSelectMapFrame;
            s7._name_go_stage = "HomeRoot";
            s7._name = levelPath;
            stepMgr.AppendStep(s7);
            #endregion

            #region 关卡详情
            Step_FrameOpenListener s8 = new Step_FrameOpenListener();
            s8.destFrameId = (int)GUIFrameID.eStageInfo;
            s8.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s8);

            Step_EnableColliders s9 = new Step_EnableColliders();
            s9._colliderID = ENewbieColliderID.eSelectMapPlay;
            stepMgr.AppendStep(s9);

            Step_ShowHandBtnClickEventListener s10 = new Step_ShowHandBtnClickEventListener();
            s10.frameEventId = GUIFrameEventID.eSelectMapPlay;
            s10._frameID = GUIFrameID.ePveStageInfoFrame;
            s10.hand_root = StepCommon.MAP_PLAY;
            stepMgr.AppendStep(s10); 
            #endregion

            #endregion

            // Working variables, each reassigned a new instance for every step that uses it.
            Step_FrameOpenListener s;
            Step_EnableColliders eb;
            Step_ShowHandBtnClickEventListener shh;

            s = new Step_FrameOpenListener();
            s.destFrameId = (int)GUIFrameID.eRinforceFrame;
            s.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s);

            // Delay (delayTime 100) after the reinforcement frame opens, before Guide_FightCommon
            // appends the steps that set the lockBtns buttons to false.
            Step_DelayTime ecb = new Step_DelayTime();
            ecb.delayTime = 100;
            stepMgr.AppendStep(ecb);

            //禁止按钮
            Guide_FightCommon.AppendStepsForEnableBtn(stepMgr, lockBtns, false, GUIFrameID.eRinforceFrame);

            eb = new Step_EnableColliders();
            eb._colliderID = ENewbieColliderID.eReinforcementFight;
            stepMgr.AppendStep(eb);



            shh = new Step_ShowHandBtnClickEventListener();
            shh.frameEventId = GUIFrameEventID.eReinforceOk;
            shh._frameID = GUIFrameID.eRinforceFrame;
            shh.hand_root = StepCommon.REINFORCE_FIGHT_NEW;
            stepMgr.AppendStep(shh);
            //GotoBattle
            s = new Step_FrameOpenListener();
            s.destFrameId = GUIFrameID.eStageBattleFrameEm;
            s.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s);

            eb = new Step_EnableColliders();
            eb._colliderID = ENewbieColliderID.eEmbattleMainUIFight;
            stepMgr.AppendStep(eb);

            shh = new Step_ShowHandBtnClickEventListener();
            shh.frameEventId = GUIFrameEventID.eBattleFight;
            shh._frameID = GUIFrameID.eStageBattleFrameEm;
            shh.hand_root = StepCommon.EMBATTLE_FIGHT;
            stepMgr.AppendStep(shh);

            // After Fight is pressed, colliders are set to eAllOpen with no specific collider ID
            // for the battle.
            stepMgr.AppendStep(new Step_EnableColliders(EColliderState.eAllOpen, ENewbieColliderID.eNone));
            Step_EventListener ev1 = new Step_EventListener();
            ev1.desEventId = EEventID.eBattleEndClear;
            ev1.onReceiveEvent = null;
            // Battle-end listener index kept as the target of the loss path's Step_Goto.
            int stepIdx = stepMgr.AppendStep(ev1);

            //AB test
            Step_ABTestThenGoto abt = new Step_ABTestThenGoto();
            stepMgr.AppendStep(abt);
            #region 0
            // Loss path: retry hand on the lose result frame, then the shared failure flow with
            // the same lockBtns, then a jump back to the battle-end listener.
            int loseStartIdx = -1;
            Step_EnableColliders se = new Step_EnableColliders();
            se._colliderID = ENewbieColliderID.eBattleResultWinTryBtn;
            loseStartIdx = stepMgr.AppendStep(se);
            Step_ShowHandBtnClickEventListener ee = new Step_ShowHandBtnClickEventListener();
            ee.frameEventId = GUIFrameEventID.eBattleClear;
            ee._frameID = GUIFrameID.eBattleLoseResultFrame;
            ee.hand_root = "Button/Refight_button";
            stepMgr.AppendStep(ee);
            Guide_FightCommon.Guide_FightFailureFlow(stepMgr, lockBtns);
            Step_Goto Goto = new Step_Goto();
            Goto.stepIdx = stepIdx;
            stepMgr.AppendStep(Goto);

            #endregion

            // Success path starts with the guide ID sync, using the inherited guideId.
            int succeedStartIdx = -1;
            var ss2 = new Step_SyncGuideID(guideId);
            succeedStartIdx = stepMgr.AppendStep(ss2);

            // Replaces the win frame OK button's callback with StepCommon.OnBattleNeedToHomeClick.
            var ss3 = new Step_ChangeBtnEventCallBack();
            ss3.curFrameId = GUIFrameID.eBattleWinResultFrame;
            ss3.name = "Button/OK_button";
            ss3.newBtnEventCb = StepCommon.OnBattleNeedToHomeClick;
            stepMgr.AppendStep(ss3);

            // Branch targets are added last, once both start indices have been captured.
            abt.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleWinResultFrame), succeedStartIdx);
            abt.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleLoseResultFrame), loseStartIdx);
        }

        /// <summary>
        /// Appends four card paths, Grid1 to Grid4, each matched by hierarchy path with the (Clone)
        /// suffix.
        /// </summary>
        private void InitLockBtns1()
        {
            lockBtns.Add("Grid/Grid1/CardBack/background/cardPos/Blue_Prefab(Clone)");
            lockBtns.Add("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
            lockBtns.Add("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");
            lockBtns.Add("Grid/Grid4/CardBack/background/cardPos/Blue_Prefab(Clone)");
        }
    }
}

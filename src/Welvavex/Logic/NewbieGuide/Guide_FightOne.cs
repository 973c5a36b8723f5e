/*
 * Builds the step script for the first guided battle: the constructor and the two public helpers
 * append steps to stepMgr in sequence, AppendGroup calls split them into groups, and the two
 * private callbacks filter events for listener steps. The script leads the player from login
 * through chapter and map selection, the stage info Play button, the reinforcement picker and the
 * formation screen, then coaches hero moves during the fight. A Step_ABTestThenGoto splits on
 * which result frame opens. The loss path repeats the reinforcement and formation steps and jumps
 * back to wait for the battle end, while the win path closes the level-up frame, goes home and
 * syncs the guide ID.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.NewbieGuide;
using ESuit = Welvavex.Logic.Role.CoDef.ESuit;

namespace Welvavex.Logic.NewbieGuide
{
	/// <summary>
	/// 引导流程1 第一次战斗流程
	/// </summary>
	public class Guide_FightOne : GuideBase
	{
        /// <summary>
        /// Guide number handed to GuideBase and again to the Step_SyncGuideID that ends the win
        /// path.
        /// </summary>
        public const int GUIDE_ID = 34;
        public Guide_FightOne( )
            : base( GUIDE_ID )
        {
            #region 零散提示引导
            // First group holds one step, Step_Login2Home with its default settings.
            stepMgr.AppendGroup();
            Step_Login2Home s1 = new Step_Login2Home();
            stepMgr.AppendStep(s1);

            #region 跳转
            // Second group: once the chapter-selection frame opens, the new-map building collider
            // is enabled and the assistant shows text 21017 with a 3D hand on the building, found
            // under the Home_LD stage object and tied to the eClick3DBuilding event.
            stepMgr.AppendGroup();
            Step_FrameOpenListener s2 = new Step_FrameOpenListener();
            s2.destFrameId = (int)GUIFrameID.eSelectChapter;
            s2.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s2);
            Step_EnableColliders s3 = new Step_EnableColliders();
            s3._colliderID = ENewbieColliderID.e3DBuildingNewMap;
            stepMgr.AppendStep(s3);
            Step_ShowAssistantN3DHand s4 = new Step_ShowAssistantN3DHand();
            s4.langTextId = 21017;
            s4.mClickToDeactive = false;
            s4.desEventId = EEventID.eClick3DBuilding;
            s4._frame = GUIFrameID.eStageHomeFrame;
            s4._name_go_stage = "Home_LD";
            s4._name = "Home_Land/Home_Explore/Building/Normal";
            stepMgr.AppendStep( s4 );
            #endregion

            #region 地图选择
            // Third group covers map choice and the stage info screen; no AppendGroup follows
            // until the reinforcement steps, so the stage-info and Play-button steps share this
            // group with the map steps.
            stepMgr.AppendGroup();
            Step_FrameOpenListener s5 = new Step_FrameOpenListener();
            s5.destFrameId = (int)GUIFrameID.eSelectMapFrame;
            s5.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s5);
            Step_EnableColliders s6 = new Step_EnableColliders();
            s6._colliderID = ENewbieColliderID.e3DEliteLevel;
            stepMgr.AppendStep(s6);
            // The island prompt is appended after the cloud-fade cut-scene listener, so the hand
            // is placed only after that event arrives.
            stepMgr.AppendStep(new Step_EventListener(EEventID.eCutScenesCloudFade));
            Step_ShowAssistantN3DHand s7 = new Step_ShowAssistantN3DHand();
            s7.right = true;
            s7.langTextId = 21018;
            s7.mClickToDeactive = false;
            s7.desEventId = EEventID.eClick3DBuilding;
            s7._frame = GUIFrameID.eSelectMapFrame;
            s7._name_go_stage = "HomeRoot";
            s7._name = "SkyLayer4(isle)/map1/map01/island_clubs_color1";
            stepMgr.AppendStep(s7);
            #endregion

            #region 关卡详情
            // Stage info part: listens for eStageInfo, enables the Play collider, then shows the
            // hand on StepCommon.MAP_PLAY tied to the eSelectMapPlay frame event.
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
            // Fourth group gets only the reinforcement steps, because Guide_Embattle opens a new
            // group before appending anything.
            stepMgr.AppendGroup();
            Guide_Reinforcement();
            Guide_Embattle();
        }

        /// <summary>
        /// Appends the reinforcement-picker steps to whatever group is current and opens no group
        /// itself. It is called once from the constructor and once inside the loss path of
        /// Guide_Embattle, so the same sequence plays again when the player retries a lost battle.
        /// </summary>
        public void Guide_Reinforcement()
        {
            Step_FrameOpenListener s2 = new Step_FrameOpenListener();
            s2.destFrameId = (int)GUIFrameID.eRinforceFrame;
            s2.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s2);
            Step_EnableColliders s3 = new Step_EnableColliders();
            s3.type = 2;
            stepMgr.AppendStep(s3);
            // Holds the flow until the StepCommon.WaitReinforceListLoaded check passes, so the
            // following steps look up card objects by path only after the list has loaded.
            Step_ConditionListener s4 = new Step_ConditionListener();
            s4.conditionCheckCB = StepCommon.WaitReinforceListLoaded;
            stepMgr.AppendStep(s4);

            // Both card buttons under Grid1 and Grid2 get b = false; they are found by hierarchy
            // path, including the (Clone) suffix Unity adds to instantiated prefabs, so renaming
            // the prefab breaks the lookup.
            Step_EnableBtn s5 = new Step_EnableBtn();
            s5.b = false;
            s5._frame = GUIFrameID.eRinforceFrame;
            s5.name = "Grid/Grid1/CardBack/background/cardPos/Green_Prefab(Clone)";
            stepMgr.AppendStep(s5);

            // Each step needs its own instance; reassigning s5 only rebinds the variable after the
            // first instance has already been appended.
            s5 = new Step_EnableBtn();
            s5.b = false;
            s5._frame = GUIFrameID.eRinforceFrame;
            s5.name = "Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)";
            stepMgr.AppendStep(s5);

            // Points at list entry _index 1 under the reinforce scroll, with w 40, h 100 and z
            // -500 passed to the step, which is tied to the eSelectedReinforceItem frame event.
            Step_ShowAssistantNShowHandOnListItem s6 = new Step_ShowAssistantNShowHandOnListItem();
            s6.right = true;
            s6.show_mode = true;
            s6.langTextId = 21053;
            s6.mClickToDeactive = true;
            s6._index = 1;
            s6.frameEventId = GUIFrameEventID.eSelectedReinforceItem;
            s6.list_name = "ReinforceRootScroll(Clone)/Anchor/Offset";
            s6.w = 40;
            s6.h = 100;
            s6.z = -500;
            stepMgr.AppendStep(s6);

            // Once the item is picked, list item colliders under the same scroll path get _b =
            // false, and the next step enables only the reinforcement fight collider.
            Step_EnableListItemColliders s7 = new Step_EnableListItemColliders();
            s7._name = "ReinforceRootScroll(Clone)/Anchor/Offset";
            s7._b = false;
            stepMgr.AppendStep(s7);

            Step_EnableColliders s8 = new Step_EnableColliders();
            s8._colliderID = ENewbieColliderID.eReinforcementFight;
            stepMgr.AppendStep(s8);

            Step_ShowAssistantNHand s9 = new Step_ShowAssistantNHand();
            s9.show_mode = true;
            s9.langTextId = 21055;
            s9.mClickToDeactive = true;
            s9.frameEventId = GUIFrameEventID.eReinforceOk;
            s9._frameID = GUIFrameID.eRinforceFrame;
            s9.hand_root = StepCommon.REINFORCE_FIGHT_NEW;
            stepMgr.AppendStep(s9);
        }
        /// <summary>
        /// Appends the formation tutorial, the coached fight and both result branches. It keeps the
        /// step indices that AppendStep returns (battle end, loss start, success start) and wires
        /// them into the Step_Goto and the A/B step, so any new step must be inserted without
        /// dropping those captured return values.
        /// </summary>
        public void Guide_Embattle()
        {
            #region 阵法
            stepMgr.AppendGroup();
            #region 阵法1 设置第三个hero位置
            // Registered as the first step of this group, before the formation frame opens, with
            // ReceiveSetHeroPosEvent as its callback.
            Step_EventListener s6 = new Step_EventListener();
            s6.desEventId = EEventID.eSetHeroRelaInGroup;
            s6.onReceiveEvent = ReceiveSetHeroPosEvent;
            stepMgr.AppendStep(s6);
            Step_FrameOpenListener sef = new Step_FrameOpenListener();
            sef.destFrameId = (int)GUIFrameID.eEmbattleFrame;
            sef.onDestFrameAfterActived = null;
            stepMgr.AppendStep(sef);
            Step_RegisterOnGroupCanSelectedEvent sr = new Step_RegisterOnGroupCanSelectedEvent();
            stepMgr.AppendStep(sr);
            Step_StopEmbattle ssm = new Step_StopEmbattle();
            stepMgr.AppendStep(ssm);
            Step_EnableColliders sec = new Step_EnableColliders();
            sec.type = 2;
            stepMgr.AppendStep(sec);
            // Waits for the end of the newbie dialogue before the assistant frame with text 21019
            // is shown.
            Step_EventListener s2 = new Step_EventListener();
            s2.desEventId = EEventID.eNewbieDialogueEnd;
            stepMgr.AppendStep(s2);
            Step_ShowAssistantFrame s3 = new Step_ShowAssistantFrame();
            s3.langTextId = 21019;
            s3.mClickToDeactive = true;
            stepMgr.AppendStep(s3);
            // Short delay (delayTime 100) between the assistant text and the change of registered
            // suit.
            Step_DelayTime s4 = new Step_DelayTime();
            s4.delayTime = 100;
            stepMgr.AppendStep(s4);
            // Registrations are kept in pairs: the default registration is removed before eDiamond
            // is registered, and each suit-specific registration is removed with the same _suit
            // before the default one returns.
            Step_UnregisterOnGroupCanSelectedEvent s5 = new Step_UnregisterOnGroupCanSelectedEvent();
            stepMgr.AppendStep(s5);
            Step_RegisterOnGroupCanSelectedEvent sr2 = new Step_RegisterOnGroupCanSelectedEvent();
            sr2._suit = ESuit.eDiamond;
            stepMgr.AppendStep(sr2);
            // Prompts moving hero_index 2 to the centre given by
            // StepCommon.DIAMOND_EMBATTLE_X_CENTER and DIAMOND_EMBATTLE_Z_CENTER.
            Step_ShowAssistantNMoveToDesPos s7 = new Step_ShowAssistantNMoveToDesPos();
            s7.right = true;
            s7.langTextId = 21020;
            s7.mClickToDeactive = false;
            s7.hero_index = 2;
            s7.target_x = StepCommon.DIAMOND_EMBATTLE_X_CENTER;
            s7.target_z = StepCommon.DIAMOND_EMBATTLE_Z_CENTER;
            stepMgr.AppendStep(s7);
            //进入游戏
            Step_UnregisterOnGroupCanSelectedEvent s8 = new Step_UnregisterOnGroupCanSelectedEvent();
            s8._suit = ESuit.eDiamond;
            stepMgr.AppendStep(s8);
            // sr is given a new instance for the second default registration; the first instance
            // is already in the step list.
            sr = new Step_RegisterOnGroupCanSelectedEvent();
            stepMgr.AppendStep(sr);
            Step_EnableColliders sefs = new Step_EnableColliders();
            sefs._colliderID = ENewbieColliderID.eEmbattleMainUIFight;
            stepMgr.AppendStep(sefs);
            // Fight-button prompt with text 21021 on eStageBattleFrameEm, tied to the eBattleFight
            // frame event; the same settings are repeated in the loss path.
            Step_ShowAssistantNHand s11 = new Step_ShowAssistantNHand();
            s11.show_mode = false;
            s11.langTextId = 21021;
            s11.mClickToDeactive = false;
            s11.hand_side = 2;
            s11.frameEventId = GUIFrameEventID.eBattleFight;
            s11._frameID = GUIFrameID.eStageBattleFrameEm;
            s11.hand_root = StepCommon.EMBATTLE_FIGHT;
            stepMgr.AppendStep(s11);
            #endregion

            #endregion

            // Fifth group: the coached battle, started once the home frame opens, with the camera
            // unlocked until the coaching ends.
            stepMgr.AppendGroup();
            Step_FrameOpenListener s12 = new Step_FrameOpenListener();
            s12.destFrameId = (int)GUIFrameID.eHomeFrame;
            s12.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s12);
            Step_LockCamera s13 = new Step_LockCamera();
            s13.Lock = false;
            stepMgr.AppendStep(s13);
            Step_EventListener s14 = new Step_EventListener();
            // Waits for the player's heroes to meet the enemy before any coaching prompt.
            s14.desEventId = EEventID.eNewbiePlayerMeetEnemy;
            stepMgr.AppendStep(s14);
            // Step_PauseTime brackets each coached move: true before the heart-suit move prompt,
            // false after its unregister, true again before the attack prompt and false after it.
            Step_PauseTime s15 = new Step_PauseTime();
            s15.timePauseOrRun = true;
            stepMgr.AppendStep(s15);
            Step_UnregisterOnGroupCanSelectedEvent s16 = new Step_UnregisterOnGroupCanSelectedEvent();
            stepMgr.AppendStep(s16);
            Step_RegisterOnGroupCanSelectedEvent s17 = new Step_RegisterOnGroupCanSelectedEvent();
            s17._suit = ESuit.eHeart;
            stepMgr.AppendStep(s17);
            Step_ShowAssistantNMoveToDesPos s18 = new Step_ShowAssistantNMoveToDesPos();
            s18.right = true;
            s18.langTextId = 21022;
            s18.mClickToDeactive = false;
            s18.hero_index = 1;
            // hero_index 1 is sent to StepCommon.SPADE_X_CENTER_1 and SPADE_Z_CENTER_1.
            s18.target_x = StepCommon.SPADE_X_CENTER_1;
            s18.target_z = StepCommon.SPADE_Z_CENTER_1;
            stepMgr.AppendStep(s18);
            Step_UnregisterOnGroupCanSelectedEvent s19 = new Step_UnregisterOnGroupCanSelectedEvent();
            s19._suit = ESuit.eHeart;
            stepMgr.AppendStep(s19);
            Step_RegisterOnGroupCanSelectedEvent s20 = new Step_RegisterOnGroupCanSelectedEvent();
            stepMgr.AppendStep(s20);
            Step_PauseTime s21 = new Step_PauseTime();
            s21.timePauseOrRun = false;
            stepMgr.AppendStep(s21);
            // HeartHeroArrivedTarget accepts only arrivals of the heart-suit hero, so other heroes
            // reaching a target are rejected.
            Step_EventListener s22 = new Step_EventListener();
            s22.desEventId = EEventID.eHeroArrivedTarget;
            s22.onReceiveEvent = HeartHeroArrivedTarget;
            stepMgr.AppendStep(s22);
            Step_UnregisterOnGroupCanSelectedEvent s23 = new Step_UnregisterOnGroupCanSelectedEvent();
            stepMgr.AppendStep(s23);
            Step_PauseTime s24 = new Step_PauseTime();
            s24.timePauseOrRun = true;
            stepMgr.AppendStep(s24);
            Step_RegisterOnGroupCanSelectedEvent s25 = new Step_RegisterOnGroupCanSelectedEvent();
            s25._suit = ESuit.eHeart;
            stepMgr.AppendStep(s25);
            // Prompts hero_index 1 to attack enemy_index 1 under text 21023.
            Step_ShowAssistantNMoveToEnemy ses = new Step_ShowAssistantNMoveToEnemy();
            ses.langTextId = 21023;
            ses.mClickToDeactive = false;
            ses.hero_index = 1;
            ses.enemy_index = 1;
            stepMgr.AppendStep(ses);
            Step_UnregisterOnGroupCanSelectedEvent nb = new Step_UnregisterOnGroupCanSelectedEvent();
            nb._suit = ESuit.eHeart;
            stepMgr.AppendStep(nb);
            Step_PauseTime p2 = new Step_PauseTime();
            p2.timePauseOrRun = false;
            stepMgr.AppendStep(p2);
            // Camera is locked again and colliders switch to type 1 once the coaching is finished.
            Step_LockCamera sc = new Step_LockCamera();
            sc.Lock = true;
            stepMgr.AppendStep(sc);
            Step_EnableColliders sf = new Step_EnableColliders();
            sf.type = 1;
            stepMgr.AppendStep(sf);
            // Index of the battle-end listener; the loss path's Step_Goto jumps back here so the
            // retried battle is awaited again.
            int testRetPtIdx = -1;
            Step_EventListener et = new Step_EventListener();
            et.desEventId = EEventID.eBattleEndClear;
            et.onReceiveEvent = null;
            testRetPtIdx = stepMgr.AppendStep(et);
            Logger.LogMsg("~~~~~~~~~~~~~~testRetPtIdx " + testRetPtIdx.ToString());
            // Branch point: the AppendStepIn calls at the end give it a listener for each result
            // frame and the index to continue at.
            Step_ABTestThenGoto abt = new Step_ABTestThenGoto();
            stepMgr.AppendStep(abt);
            // Loss path starts here: enables the retry collider and shows the hand on
            // Button/Refight_button in the lose result frame.
            int loseStartIdx = -1;
            Step_EnableColliders ecp = new Step_EnableColliders();
            ecp._colliderID = ENewbieColliderID.eBattleResultWinTryBtn;
            loseStartIdx = stepMgr.AppendStep(ecp);
            Step_ShowHandBtnClickEventListener sb = new Step_ShowHandBtnClickEventListener();
            sb.frameEventId = GUIFrameEventID.eBattleClear;
            sb._frameID = GUIFrameID.eBattleLoseResultFrame;
            sb.hand_root = "Button/Refight_button";
            stepMgr.AppendStep(sb);
            // The loss path replays the whole reinforcement sequence, appended into this same
            // group.
            Guide_Reinforcement();
            #region 战斗界面
            sef = new Step_FrameOpenListener();
            sef.destFrameId = (int)GUIFrameID.eEmbattleFrame;
            sef.onDestFrameAfterActived = null;
            stepMgr.AppendStep(sef);
            Step_EnableColliders sde = new Step_EnableColliders();
            sde._colliderID = ENewbieColliderID.eEmbattleMainUIFight;
            stepMgr.AppendStep(sde);
            s11 = new Step_ShowAssistantNHand();
            s11.show_mode = false;
            s11.langTextId = 21021;
            s11.mClickToDeactive = false;
            s11.hand_side = 2;
            s11.frameEventId = GUIFrameEventID.eBattleFight;
            s11._frameID = GUIFrameID.eStageBattleFrameEm;
            s11.hand_root = StepCommon.EMBATTLE_FIGHT;
            stepMgr.AppendStep(s11);
            Step_EnableColliders sg = new Step_EnableColliders();
            sg.type = 1;
            stepMgr.AppendStep(sg);
            // Without this jump, the loss path would run on into the success steps appended right
            // after it.
            Step_Goto sshg = new Step_Goto();
            sshg.stepIdx = testRetPtIdx;
            stepMgr.AppendStep(sshg);
            #endregion
            // Logs the captured branch indices so they can be checked against the step list.
            Logger.LogMsg("~~~~~~~~~~~~~~loseStartIdx " + loseStartIdx.ToString());
            int succeedStartIdx = -1;
            // Success path starts here, once the event that enables the win OK button arrives;
            // that button is then set with b = false.
            Step_EventListener ev3 = new Step_EventListener();
            ev3.desEventId = EEventID.eBattleWinOkButtonEnable;
            succeedStartIdx = stepMgr.AppendStep(ev3);
            Step_EnableBtn s9 = new Step_EnableBtn();
            s9.b = false;
            s9._frame = GUIFrameID.eBattleWinResultFrame;
            s9.name = "Button/OK_button";
            stepMgr.AppendStep(s9);
            // Waits for the player level-up frame; closing it raises eClosePlayerLvUpFrame, whose
            // handler is StepCommon.GoToHome.
            Step_FrameOpenListener lvUp = new Step_FrameOpenListener();
            lvUp.destFrameId = GUIFrameID.ePlayerLevelUpFrame;
            lvUp.onDestFrameAfterActived = null;
            stepMgr.AppendStep(lvUp);
            Step_BtnClickEventListener lvUpClose = new Step_BtnClickEventListener();
            lvUpClose.frameEventId = GUIFrameEventID.eClosePlayerLvUpFrame;
            lvUpClose.onGUIFrameEvent = StepCommon.GoToHome;
            stepMgr.AppendStep(lvUpClose);
            // Syncs GUIDE_ID as the last step of the win path.
            Step_SyncGuideID sync = new Step_SyncGuideID(GUIDE_ID);
            stepMgr.AppendStep(sync);
            Logger.LogMsg("~~~~~~~~~~~~~~succeedStartIdx " + succeedStartIdx.ToString());
            // Registered only after both start indices are known; these two listeners go to the
            // A/B step and are not appended to stepMgr.
            abt.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleWinResultFrame), succeedStartIdx);
            abt.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleLoseResultFrame), loseStartIdx);
        }

        /// <summary>
        /// Expects _data to be an Event_SetHeroRelaInGroup. For legionIndex 2 it replaces x and z
        /// while keeping y, so (3, 1.5, 7) becomes (-10, 1.5, 10), and returns true; any other
        /// legion is left unchanged and returns false.
        /// </summary>
        private bool ReceiveSetHeroPosEvent(EventDataBase _data)
        {
            var data = _data as Event_SetHeroRelaInGroup;
            if (data.legionIndex == 2)
            {
                data.relaInGroupPos = new UnityEngine.Vector3(-10f, data.relaInGroupPos.y, 10f);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expects an Event_HeroArrivedTarget and returns true only when its _suit is eHeart.
        /// </summary>
        private bool HeartHeroArrivedTarget(Welvavex.Base.Event.EventDataBase _data)
        {
            var d = _data as Welvavex.Logic.Util.Event_HeroArrivedTarget;
            if (d._suit != ESuit.eHeart)
            {
                return false;
            }
            return true;
        }
	}

    
}

/*
 * Runs the battle screen HUD and its camera for the current stage battle. The layout prefab is
 * loaded asynchronously: the full layout for the regular battle, or a tutorial layout when the
 * current battle is not the StageBattle singleton. Subscriptions are split by lifetime: those made
 * in OnInitOnce last until OnDestroy, and the button and BattleData handlers added in OnActive are
 * removed in OnDeactive. Battle state changes drive the flow. Prepare creates the camera
 * controller, Battle plays an opening camera animation and then starts camera control, and End
 * stops the camera and opens a win or lose frame after a short timer. Without a camera controller,
 * touch handlers and two timers steer a FollowTargetCamera instead. First-time feature flags add
 * tutorial steps that pause time and resume it when their dialogue ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Event;
using Welvavex.Base.Res;
using Welvavex.Base.Time;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Game.CameraControl;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.DialogueSystem.Def;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// GUI frame whose hooks are called by the base frame manager; its UI elements are found
    /// through path strings that are relative to the root object set in OnLoadFinished.
    /// </summary>
    public class StageBattleFrame : GUIFrameDefaultImpl
	{
		private const string ENERGY_DOT_LEFT_1 = "BottomLeft/Layer1/common/playerA_Icon/energy_dot_left/1/Sprite";
        private const string ENERGY_DOT_LEFT_2 = "BottomLeft/Layer1/common/playerA_Icon/energy_dot_left/2/Sprite";
        private const string ENERGY_DOT_LEFT_3 = "BottomLeft/Layer1/common/playerA_Icon/energy_dot_left/3/Sprite";
		
        public StageBattleFrame(int id) : base(id)
		{
		}
		
		/// <summary>
		/// Effect prefab name loaded as "Effect/" + SkillEffect + ".prefab" in UpdateUISkillEnable.
		/// The enabled branch there checks for the literal child "FX_UI_skill001(Clone)", so a new
		/// value here needs that literal changed to match.
		/// </summary>
		public static string SkillEffect = "FX_UI_skill001";
		
		/// <summary>
		/// Static paths are built from earlier static prefixes. C# runs static initializers in
		/// textual order, so each prefix must stay declared above the fields that concatenate it.
		/// </summary>
		private static string layer1Top = "Top/Layer1/";
		
        /// <summary>
        /// Resolved against the main frame's root in ChangeTimerUI, not against this frame's root.
        /// </summary>
        private static string battleTime = layer1Top + "Time";
        private static string btnSpy = layer1Top + "SpyInfo/SpyBtn";
        private static string btnEmbattleBtn = layer1Top + "SpyInfo/EmbattleBtn";
		
        private static string layer1Center = "Center/Layer1";
        /// <summary>
        /// Instance fields, so the static prefixes they use are already set when a frame is
        /// constructed. HiddenDefenseOffense hides all three effects, and PlayGoalAnim shows one of
        /// them.
        /// </summary>
        private string FX_killBoss = layer1Center + "/FX_UI_killBoss";
        private string FX_defense = layer1Center + "/FX_UI_defence";
        private string FX_offense = layer1Center + "/FX_UI_destory";
		
        private static string layer1TopLeft = "TopLeft/Layer1/";
		
        private static string playerAId = layer1TopLeft + "PlayerAInfo/playerAid";
        private static string playerAIcon = layer1TopLeft + "PlayerAInfo/playerA_Icon/icon";
        private static string playerALevelLable = layer1TopLeft + "PlayerAInfo/level/num";
        private static string playerAGold = layer1TopLeft + "goldA/num";
        private static string playerAHonor = layer1TopLeft + "honorA/num";
        private static string playerAFight = layer1TopLeft + "fighting_capacityA/num";
		
        private static string layer1TopRight = "TopRight/Layer1/";
		
        private static string playerBId = layer1TopRight + "PlayerAInfo/playerAid";
        private static string playerBIcon = layer1TopRight + "PlayerBInfo/playerA_Icon/icon";
        private static string playerBLevelLable = layer1TopRight + "PlayerBInfo/level/num";
        private static string playerBGold = layer1TopRight + "goldB/num";
        private static string playerBHonor = layer1TopRight + "honorB/num";
        private static string playerBFight = layer1TopRight + "fighting_capacityB/num";
		
        private static string layer1BottomRight = "BottomRight/Layer1/";
        /// <summary>
        /// Skill2 is the defense button and Skill1 the offense button. InitFightState and the
        /// SetABtnEffectActive and SetDBtnEffectActive methods repeat these paths as literals, so a
        /// layout change must update both places.
        /// </summary>
        private string AllDefense = layer1BottomRight + "Skill2/btnAnim";
        private string AllOffense = layer1BottomRight + "Skill1/btnAnim";
        private static string layer1BottomLeft = "BottomLeft/Layer1/";
		
        private static string layer1Bottom = "Bottom/Layer1/";
        private static string layer2Bottom = "Bottom/Layer2/";
        /// <summary>
        /// The five army buttons; InitArmyBtnUIGo maps them to legion ids 1 to 5 in btnGoStrList.
        /// </summary>
        public static string button3 = layer1Bottom + "GroupSelectSoldierBtn/Button3";
        public static string button4 = layer1Bottom + "GroupSelectSoldierBtn/Button4";
        public static string button1 = layer1Bottom + "GroupSelectSoldierBtn/Button1";
        public static string button2 = layer1Bottom + "GroupSelectSoldierBtn/Button2";
        public static string button5 = layer1Bottom + "GroupSelectSoldierBtn/Button5";
        private static string reinforceBtn =
            layer1BottomRight + "GroupSelectSoldierBtn/ReinforceBtn";
        private static string reinforceBtnCover =
            layer2Bottom + "ReinforceBtn";
		
        /// <summary>
        /// Entry i is the ReinForce child of button i+1. It lines up with reinForceIconShow[i], and
        /// UpdateReinForceIcon walks indices 0 to 4. This instance initializer can read the static
        /// reinForceIcon declared further down because statics are set before any instance exists.
        /// </summary>
        private string[] reinForceIcons = new string[] { button1 + "/" + reinForceIcon, button2 + "/" + reinForceIcon, button3 + "/" + reinForceIcon, button4 + "/" + reinForceIcon, button5 + "/" + reinForceIcon };
        private static string layer2BottomLeft = "BottomLeft/Layer2/";
        private static string buttom1Cover = layer2BottomLeft + "Buttom1";
        private static string buttom3Cover = layer2BottomLeft + "Buttom3";

        private static string layer2BottomRight = "BottomRight/Layer2/";
        private static string buttom2Cover = layer2BottomRight + "Buttom2";
        private static string buttom4Cover = layer2BottomRight + "Buttom4";

        private static string btnHero = "Hero";
        private static string btnSoldier = "Soldier";
        private static string reinForceIcon = "ReinForce";

        private static string speedUpIconGoPath = layer1BottomRight + "btnSpeedUp";
        private static string SpeedUpLockPath = layer1BottomRight + "btnSpeedUp/lock";
		
        private int btnCount = -1;
		
        /// <summary>
        /// Slot for the reinforce marker of the button that first belonged to legion id 1 to 5,
        /// stored at index id-1; OnReliefTroop sets it and UpdateReinForceIcon applies it.
        /// </summary>
        private bool[] reinForceIconShow = new bool[5];
		
        private float timeScale = 1.0f;
		
        /// <summary>
        /// Legion id to button path. Ids start as 1 to 5, and OnReliefTroop moves a path from a
        /// dead legion's id to the id of the legion that replaces it.
        /// </summary>
        private Dictionary<int, string> btnGoStrList = new Dictionary<int, string>();
		
        private string curBtnGroupPath = String.Empty;
        private string btnPrefabRootPath = "UI/Prefab/Icon/";
        /// <summary>
        /// Set when the battle state is entered and cleared by OnBattleStart. OnBattleStateChanged
        /// and OnLoadFinished can both call OnBattleStart, so this flag makes the opening camera
        /// run once, after both the root and the state are ready.
        /// </summary>
        private bool battleStartEnable = false;

		#region FPSControl
		
        private GameObject cameraFollowGo;
		
        /// <summary>
        /// When set, camera movement goes through this controller, and the touch, view and reset
        /// handlers skip the FollowTargetCamera path.
        /// </summary>
        private ICameraControler camControl = null;
		
        #endregion
		
        private string[] viewTypeStr = new string[] { "Follow", "Free", "Center" };
		
        /// <summary>
        /// Created in the scene when the frame is constructed; ChangeViewType stores the main
        /// camera pose here before switching to target follow.
        /// </summary>
        private GameObject freeCameraRec = new GameObject("FreeCaemraRecord");
		
        /// <summary>
        /// Minimum distance gain needed to switch the follow center. With curMinDis 20, a new
        /// candidate at 14 gains 6 and is taken; one at 16 gains 4 and is ignored.
        /// </summary>
        private float followBuff = 5;
		
        /// <summary>
        /// Timer ids start at -1, meaning no timer has been created yet; the Start methods store
        /// new ids here and the stop paths remove by these ids.
        /// </summary>
        private int tempFollowTimerId = -1;
		
        private int tempPressOverTimerId = -1;
		
        private float smoothMoveTime = 0.3f;
		
        /// <summary>
        /// The same value is the interval of both camera timers and the refresh time given to the
        /// camera controller.
        /// </summary>
        private int updateTargetInterval = 3000;
		
        private int resultTimerId = -1;
		
        /// <summary>
        /// Both dictionaries are keyed 1 to 5. InitButtonCollider fills them, and
        /// UpdateButtonCollider copies each bool to the matching collider.
        /// </summary>
        public Dictionary<int,bool> buttonColliderBoolDic = new Dictionary<int, bool>();
        public Dictionary<int,BoxCollider> buttonColliderDic = new Dictionary<int, BoxCollider>();
        /// <summary>
        /// Set by OnAllTeamCmd to whether the last collective command was "Defense";
        /// OnEnemyHerosAllDeadCB shows its tutorial only when this is true.
        /// </summary>
        bool is_Defense;
		
        #region init&&lifeCycle
        /// <summary>
        /// Subscriptions made once for the frame's lifetime; OnDestroy removes each of them from
        /// the StageBattleFactory's current battle at that time.
        /// </summary>
        public override void OnInitOnce()
        {
            base.OnInitOnce();
			
            BattleData.GetInstance().onTimerChangeCb += ChangeTimerUI;
			
            StageBattleFactory.GetCurStageBattle().onChangeStateCb += OnBattleStateChanged;
			
            BattleData.GetInstance().onReliefTroopOk += OnReliefTroop;
			
            StageBattle sb = StageBattleFactory.GetCurStageBattle();
            sb.onStopAllCb += OnStopAll;
            StageBattle sbLoadFinish = StageBattleFactory.GetCurStageBattle();
            sbLoadFinish.onLoadNextWave += this.OnLoadNextWaveFinish;
			
        }
		
        /// <summary>
        /// Each += here must have a matching -= in OnDeactive, or handlers pile up over repeated
        /// activations and run several times per event.
        /// </summary>
        public override void OnActive()
        {
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_REPLAY] += OnRePlayClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_SELECT_LEGION_TYPE] += OnSelectTypeClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_CHANGE_CAM_FLOW] += OnViewClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_SCALE_UNITY_TIME] += OnScaleUnityTimeClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_RESET_CAM_ACTION] += this.OnResetCamClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_USE_SKILL1] += OnUseSkillClick1;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_USE_SKILL2] += OnUseSkillClick2;
			
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_SPY] += OnSpyClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_EMBATTLE] += OnBattleEmClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_AUTO_LOAD] += this.OnAutoLoadASide;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_CLEAR] += this.OnClearASide;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_BATTLE2] += this.OnBattle2SelectedMap;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_ALL_TEAM_CMD] += this.OnAllTeamCmd;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_BATTLE_TACTIC1] += this.OnBattleTactic1;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_BATTLE_TACTIC2] += this.OnBattleTactic2;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_BATTLE_TACTIC3] += this.OnBattleTactic3;
			
            BattleData.GetInstance().onTowerBloodChange += ChangeGroupBlood;
            BattleData.GetInstance().onHeroBloodChange += ChangeHeroBlood;
            BattleData.GetInstance().onSoldierBloodChange += ChangeTeamBlood;
            BattleData.GetInstance().onTeamDieCb += OnTeamDie;
            BattleData.GetInstance().onLegionCreateCb += OnTeamCreate;
            BattleData.GetInstance().onFreshEnergy += OnFreshEnergyCb;
            BattleData.GetInstance().onStopEnergy += OnStopEnergyCb;
            BattleData.GetInstance().onLegionDie += this.OnLegionDie;
            StageBattle sb = StageBattleFactory.GetCurStageBattle();
            sb.onPlayerPress += OnPlayerPress;
            sb.onPlayerPressOver += OnPlayerPressOver;
            sb.onTimeOut += OnTimeOutCb;
			
            base.OnActive();
			
            // HiddenAndShow asserts when the root is missing, so this depends on the prefab having
            // been loaded before activation.
            HiddenAndShow();
			
            updataStatusBarUI(GetRoot());
			
            // Must run before UpdateArmyBtnUI and the blood and dead-button refreshes, which look
            // up button paths in btnGoStrList.
            InitArmyBtnUIGo();
			
            UtilForFrame.UpdateArmyBtnUI(btnGoStrList, GetRoot(), false,true);
            UpdateUISkillEnable();
            UpdateDeadBattleBtnUI(GetRoot());
            UpdateReinForceIcon();
            FreshSpeedUp(GetRoot());
            InitTowerBlood();
            InitFightState();
			
            StartEnergyFresh();
			
			
            // Called directly for player A so the energy bar and skill effects are drawn at once
            // instead of waiting for the first energy event.
            OnFreshEnergyCb(EPlayerSide.ePlayerA);
			
            // First use of this feature: show the assistant and pause time.
            // OnAssistantDialogueEndCB resumes time and reports the feature to the server.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eFightUp1)) {
                int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eFightUp1);
                UICommonUtil.ShowAssistant(msgId, true);
                new Step_PauseTime() { timePauseOrRun = true }.Enter();
                DialogueSystemEventMgr.onAssistantDialogueEndCB = OnAssistantDialogueEndCB;
            }
            
			// Attack-and-defend tutorials run only in the regular battle. The same condition picks
			// the regular prefab in OnLoadAsset.
			if(StageBattleFactory.GetCurStageBattle()==StageBattle.GetInstance()){
				FreshAttackNDefenceBtn();

	            // While attack-and-defend is still a first-click feature, register two tutorial
	            // triggers; each handler unregisters itself, so each fires at most once per
	            // registration.
	            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAttackNDefend)) {
	                IEventFactory.GetInstance().RegisterEvent((int)EGameEvent.eShowDefendTowerTutorialCB,
					OnDefendTowerCB);

	                IEventFactory.GetInstance().RegisterEvent((int)EGameEvent.eEnemyHerosAllDead,
					OnEnemyHerosAllDeadCB);
	            }
				else{
					// Otherwise the defend trigger is dropped and the next tutorial in the chain
					// runs: the restraint teaching modal, or else the sneak-attack message box
					// (message id 70222), whose OK opens teaching frame 114.
					IEventFactory.GetInstance().UnregisterEvent((int)EGameEvent.eShowDefendTowerTutorialCB,
					OnDefendTowerCB);
					if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eRestraint)) {
						new Step_PauseTime() { timePauseOrRun = true }.Enter();
						GUIFrameMgrFactory.GetInstance().ShowModal(
								(int) GUIFrameID.eTeachMove133, true);
					} else if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eSneakAttackNOccupyTower)) {
						Step_ShowMessageBox msg = new Step_ShowMessageBox();
						msg.msg_id = 70222;
						msg.type = EMsgBoxType.eOkBtn;
						msg.okCb = OnOk;
						msg.Enter();
						new Step_PauseTime() { timePauseOrRun = true }.Enter();
					}
				}
	            
			}
        }
		
        /// <summary>
        /// Unregisters itself first so later events do not show the tip again. It acts only after a
        /// Defense collective command. Unlike the other tutorial steps it does not pause time, and
        /// it replaces any pending dialogue-end callback.
        /// </summary>
        private void OnEnemyHerosAllDeadCB(EventDataBase data)
        {
			IEventFactory.GetInstance().UnregisterEvent((int)EGameEvent.eEnemyHerosAllDead,
					OnEnemyHerosAllDeadCB);
            if(is_Defense)
            {
	            int msgId = 110238;
	            UICommonUtil.ShowAssistant(msgId, true);

                // Highlights the offense (Skill1) button.
                SetABtnEffectActive(true);

	            DialogueSystemEventMgr.onAssistantDialogueEndCB = OnEnemyHerosAllDeadEndCB;
			}
        }
        private void OnEnemyHerosAllDeadEndCB()
        {
	        
        }

        /// <summary>
        /// Re-checks the first-click flag because the feature may have been reported after the
        /// trigger was registered. It then pauses time, highlights the defense (Skill2) button and
        /// sets the callback that resumes time.
        /// </summary>
        private void OnDefendTowerCB(EventDataBase data)
        {
			IEventFactory.GetInstance().UnregisterEvent((int)EGameEvent.eShowDefendTowerTutorialCB,
					OnDefendTowerCB);
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAttackNDefend)) {
	            int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eAttackNDefend);
	            UICommonUtil.ShowAssistant(msgId, true);
	            new Step_PauseTime() { timePauseOrRun = true }.Enter();

                SetDBtnEffectActive(true);

	            DialogueSystemEventMgr.onAssistantDialogueEndCB =
		            OnANDAssistantDialogueEndCB;
            }
        }
        /// <summary>
        /// Clears the global callback first so it runs once. Time resumes only while the feature is
        /// still first-click, which is the case this callback was set for.
        /// </summary>
        private void OnANDAssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAttackNDefend)) {

                new Step_PauseTime() { timePauseOrRun = false }.Enter();
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eAttackNDefend);
            }
        }
        /// <summary>
        /// The teaching frame's fields are written before Active so that it opens with this range
        /// and index.
        /// </summary>
        private void OnOk()
        {
            TeachMoveFrame teachMoveFrame = GUIFrameMgrFactory
                                                .GetInstance()
                                                .GetFrame((int)GUIFrameID.eTeachMove114)
                            as TeachMoveFrame;
            teachMoveFrame.begin = 1;
            teachMoveFrame.end = 4;
            teachMoveFrame.index = 3;
            teachMoveFrame.close_type = 2;
            teachMoveFrame.reset_time = true;
            GUIFrameMgrFactory.GetInstance().Active((int) GUIFrameID.eTeachMove114);
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eSneakAttackNOccupyTower)) {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eSneakAttackNOccupyTower);
            }
        }
        /// <summary>
        /// Resumes time and reports the sneak-attack feature only if it has not been reported yet.
        /// </summary>
        private void OnClear()
        {
            new Step_PauseTime() { timePauseOrRun = false }.Enter();
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eSneakAttackNOccupyTower)) {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eSneakAttackNOccupyTower);
            }
        }
        /// <summary>
        /// Pairs with the pause made in OnActive for eFightUp1; clearing the callback keeps later
        /// dialogues from calling it again.
        /// </summary>
        private void OnAssistantDialogueEndCB()
        {
            new Step_PauseTime() { timePauseOrRun = false }.Enter();
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;

            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eFightUp1)) {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eFightUp1);
            }
        }
        /// <summary>
        /// The finish callback is given by name as "OnLoadFinished", so renaming that method breaks
        /// loading without a compile error.
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            if (StageBattleFactory.GetCurStageBattle() == StageBattle.GetInstance()) {
                IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleMainUI.prefab", this, "OnLoadFinished");
            } else {
                IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleMainUI_Tutorial.prefab", this, "OnLoadFinished");
            }
        }

        public override bool OnIsReadyActive()
        {
            // No NetWork Request For Open
            // For Now..
            return base.OnIsReadyActive();
        }
		
        /// <summary>
        /// Mirrors OnActive handler for handler.
        /// </summary>
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_REPLAY] -= OnRePlayClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_SELECT_LEGION_TYPE] -= OnSelectTypeClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_CHANGE_CAM_FLOW] -= OnViewClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_SCALE_UNITY_TIME] -= OnScaleUnityTimeClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_RESET_CAM_ACTION] -= this.OnResetCamClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_USE_SKILL1] -= OnUseSkillClick1;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_USE_SKILL2] -= OnUseSkillClick2;
			
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_SPY] -= OnSpyClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_EMBATTLE] -= OnBattleEmClick;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_AUTO_LOAD] -= this.OnAutoLoadASide;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_CLEAR] -= this.OnClearASide;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_BATTLE2] -= this.OnBattle2SelectedMap;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_ALL_TEAM_CMD] -= this.OnAllTeamCmd;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_BATTLE_TACTIC1] -= this.OnBattleTactic1;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_BATTLE_TACTIC2] -= this.OnBattleTactic2;
            GUIEventMgr.funcs[UIButtonMsg.EBUTTON_MSG_BATTLE_TACTIC3] -= this.OnBattleTactic3;
            BattleData.GetInstance().onTowerBloodChange -= ChangeGroupBlood;
            BattleData.GetInstance().onHeroBloodChange -= ChangeHeroBlood;
            BattleData.GetInstance().onSoldierBloodChange -= ChangeTeamBlood;
            BattleData.GetInstance().onTeamDieCb -= OnTeamDie;
            BattleData.GetInstance().onLegionCreateCb -= OnTeamCreate;
            BattleData.GetInstance().onFreshEnergy -= OnFreshEnergyCb;
            BattleData.GetInstance().onStopEnergy -= OnStopEnergyCb;
            BattleData.GetInstance().onLegionDie -= this.OnLegionDie;
            StageBattle sb = StageBattleFactory.GetCurStageBattle();
            sb.onPlayerPress -= OnPlayerPress;
            sb.onPlayerPressOver -= OnPlayerPressOver;
            sb.onTimeOut -= OnTimeOutCb;
        }
		
        /// <summary>
        /// Stops the follow timer so it cannot fire while the frame is released.
        /// </summary>
        public override void OnRelease()
        {
            base.OnRelease();
            StartTempFollowTimer(false);
        }
		
        /// <summary>
        /// Removes the OnInitOnce subscriptions, destroys the camera controller if one was made,
        /// and stops both camera timers.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            BattleData.GetInstance().onTimerChangeCb -= ChangeTimerUI;
            StageBattleFactory.GetCurStageBattle().onChangeStateCb -= OnBattleStateChanged;
            BattleData.GetInstance().onReliefTroopOk -= OnReliefTroop;
            StageBattle sb = StageBattleFactory.GetCurStageBattle();
            sb.onStopAllCb -= OnStopAll;
            StageBattle sbLoadFinish = StageBattleFactory.GetCurStageBattle();
            sbLoadFinish.onLoadNextWave -= this.OnLoadNextWaveFinish;
			
            if (camControl != null) {
                camControl.Destroy();
            }
            StartTempFollowTimer(false);
            StartPlayerPressOverTime(false);
        }

        /// <summary>
        /// Keeps a reference on the loaded asset with AddRef, installs the instance as root and
        /// hides the goal effects. If the Battle state arrived before the load finished,
        /// battleStartEnable is still set and the battle starts here.
        /// </summary>
        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            SetRoot(root);
            HiddenDefenseOffense(root);
            if (null != GetRoot()) {
                OnBattleStart();
            }
            
        }
        #endregion
        #region BattleStart时处理 显示和隐藏UI处理
		
        /// <summary>
        /// Hides the defense and offense text effects on each activation; the kill-boss effect is
        /// hidden only in HiddenDefenseOffense at load time.
        /// </summary>
        private void HiddenAndShow()
        {
            if (null == GetRoot()) {
                Logger.Assert(false, "GetRoot Null! StageBattleFrame!");
                return;
            }
            GetRoot().transform.FindChild(FX_defense).gameObject.SetActiveRecursively(false);
            GetRoot().transform.FindChild(FX_offense).gameObject.SetActiveRecursively(false);
        }
		
        private void HiddenDefenseOffense(GameObject root)
        {
            if (null == root) {
                return;
            }
            root.transform.FindChild(FX_defense).gameObject.SetActiveRecursively(false);
            root.transform.FindChild(FX_offense).gameObject.SetActiveRecursively(false);
            root.transform.FindChild(FX_killBoss).gameObject.SetActiveRecursively(false);
        }
		
        /// <summary>
        /// Schedules the goal text at 500 and its hide step at 2300 on the timer's clock. Both ids
        /// go to one local variable and are not kept, so the frame does not stop these timers.
        /// </summary>
        private void StartPlayGoalAnimTimer()
        {
            int start = -1;
            TimerFactory.GetInstance().CreateAndStart(500, PlayGoalAnim, out start);
            TimerFactory.GetInstance().CreateAndStart(2300, HiddenGoalAnim, out start);
        }
        /// <summary>
        /// The root check covers the frame being released before the timer fires. eDefense and
        /// eDott share the defense effect, and goal types not listed show nothing.
        /// </summary>
        private void PlayGoalAnim()
        {
            if (null == GetRoot()) {
                return;
            }
            switch (BattleData.GetInstance().goalType) {
            case EGoal.eAttack:
                GetRoot().transform.FindChild(FX_offense).gameObject.SetActiveRecursively(true);
                PlayAnimation("wenzi_chuxian002", FX_offense);
                break;
            case EGoal.eDefense:
            case EGoal.eDott:
                GetRoot().transform.FindChild(FX_defense).gameObject.SetActiveRecursively(true);
                PlayAnimation("wenzi_chuxian001", FX_defense);
                break;
            case EGoal.eKillBoss:
                GetRoot().transform.FindChild(FX_killBoss).gameObject.SetActiveRecursively(true);
                PlayAnimation("wenzi_chuxian003", FX_killBoss);
                break;
            }
        }
        private void HiddenGoalAnim()
        {
			
        }
        #endregion
        #region UpdateUI
        private void updataStatusBarUI(GameObject go = null)
        {
            if (go == null) {
                go = GetRoot();
            }
			
        }
		
        /// <summary>
        /// Fills only when empty, so repeated activations do not throw on duplicate keys and paths
        /// moved by OnReliefTroop are kept.
        /// </summary>
        private void InitArmyBtnUIGo()
        {
            if (0 >= btnGoStrList.Count) {
                btnGoStrList.Add(1, button1);
                btnGoStrList.Add(2, button2);
                btnGoStrList.Add(3, button3);
                btnGoStrList.Add(4, button4);
                btnGoStrList.Add(5, button5);
            }
        }
		
        /// <summary>
        /// For each alive team of a legion that has a button, resolves the button's "Hero" or
        /// "Soldier" child by team type; legions without a button path are skipped.
        /// </summary>
        private void InitTowerBlood()
        {
            foreach (KeyValuePair<int, BattleLegionData> lData in BattleData.GetInstance().mLegionDataDic) {
                if (!btnGoStrList.ContainsKey(lData.Key)) {
                    continue;
                }
                foreach (KeyValuePair<int, NecessaryData> teamData in lData.Value.mTeamsDic) {
                    if (teamData.Value.IsAlive == false) {
                        continue;
                    }
                    string IconPath = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(teamData.Key).icon_name, UtilForFrame.EHeadIconSize.eLarge);
                    string Type = teamData.Value.teamType == ETeamType.eHero ? btnHero : btnSoldier;
					
                    Transform BtnTrans = GetRoot().transform.FindChild(btnGoStrList[lData.Key] + "/" + Type);
                    if (null == BtnTrans) {
                        continue;
                    }
                    
                }
            }
        }
		
        /// <summary>
        /// Redraws teams that are already dead when the frame activates. For example, a dead hero
        /// in legion 2 resolves to button2 + "/Hero", which InitDeadTeamBtn then sets up with the
        /// legion's role data.
        /// </summary>
        private void UpdateDeadBattleBtnUI(GameObject rootGo)
        {
            foreach (KeyValuePair<int, BattleLegionData> lData in BattleData.GetInstance().mLegionDataDic) {
                if (!btnGoStrList.ContainsKey(lData.Key)) {
                    continue;
                }
                foreach (KeyValuePair<int, NecessaryData> teamData in lData.Value.mTeamsDic) {
                    if (teamData.Value.IsAlive == true) {
                        continue;
                    }
                    string IconPath = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(teamData.Key).icon_name, UtilForFrame.EHeadIconSize.eLarge);
                    string Type = teamData.Value.teamType == ETeamType.eHero ? btnHero : btnSoldier;
                    Transform BtnTrans = rootGo.transform.FindChild(btnGoStrList[lData.Key] + "/" + Type);
                    if (null == BtnTrans) {
                        continue;
                    }
                    UtilForFrame.InitDeadTeamBtn(BtnTrans.gameObject, ref IconPath, lData.Value.roleData);
                }
            }
        }
        /// <summary>
        /// FindChild is not null-checked, so each of the five reinforce paths must exist in the
        /// prefab.
        /// </summary>
        private void UpdateReinForceIcon()
        {
            GameObject rootGo = GetRoot();
            if (null == rootGo) {
                return;
            }

            for (int i = 0; i < 5; i++) {
                rootGo.transform.FindChild(reinForceIcons[i]).gameObject.SetActiveRecursively(reinForceIconShow[i]);
            }
        }
        /// <summary>
        /// Hero and soldier health changes go to the shared TeamBlood bar with the same arguments.
        /// </summary>
        private void ChangeHeroBlood(EPlayerSide side, int legionId, int roleType, float curHp, float totalHp)
        {
            TeamBlood.GetInstance().ScaleBlood(side, legionId, roleType, curHp, totalHp);
        }
        public void ChangeTeamBlood(EPlayerSide side, int legionId, int roleType, float curHp, float totalHp)
        {
            TeamBlood.GetInstance().ScaleBlood(side, legionId, roleType, curHp, totalHp);
        }
        /// <summary>
        /// Only deaths on player A's side re-check the follow camera target.
        /// </summary>
        private void OnLegionDie(int legionId, EPlayerSide side)
        {
            if (side == EPlayerSide.ePlayerA) {
                UpdateViewType();
            }
        }
        /// <summary>
        /// Tower health goes to the GroupBlood bar, which takes the side as its last argument.
        /// </summary>
        public void ChangeGroupBlood(EPlayerSide side, float d, float totalHp)
        {
            GroupBlood gb = GroupBlood.GetInstance();
            if (null != gb) {
                gb.ScaleBlood(d, totalHp, side);
            }
        }
		
        public void ShowSkillBtn(string btnName, int twType)
        {
        }
		
        /// <summary>
        /// Only the main frame's timer label is updated; this frame's root is checked just so that
        /// nothing runs before load. When second equals StageBattle.HiddenTimeCode the label is
        /// deactivated, and the go.active check then skips all later updates.
        /// </summary>
        public void ChangeTimerUI(int minute, int second)
        {
            if (null == GetRoot()) {
                return;
            }
            GameObject go = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eMainFrame).GetRoot().transform.FindChild(battleTime).gameObject;

            if (null != go && go.active) {
                if (StageBattle.HiddenTimeCode == second) {
                    go.SetActiveRecursively(false);
                    return;
                }
                UITime ut = go.GetComponent<UITime>();
                ut.SetTime(minute, second);
            }
        }
        #endregion
        #region Battle event
        /// <summary>
        /// Only player A's teams have buttons here. The team is read through the indexer, so roleId
        /// must be in the legion's mTeamsDic.
        /// </summary>
        public void OnTeamDie(int legionid, int roleId, EPlayerSide side)
        {
            Logger.LogWarning("OnTeamDie  >" + side.ToString() + " <<<   legionId+>>>  " + legionid + "roleId : " + roleId.ToString());
            if (side == EPlayerSide.ePlayerA && BattleData.GetInstance().mLegionDataDic.ContainsKey(legionid)) {
                GameObject go = BattleData.GetInstance().mLegionDataDic[legionid].mTeamsDic[roleId].BtnGO;
                RoleData rd = BattleData.GetInstance().mLegionDataDic[legionid].roleData;
                if (null != go) {
                    string IconPath = null;
                    UtilForFrame.InitDeadTeamBtn(go, ref IconPath, rd);
                }
            }
        }
	
        public void OnTeamCreate(int teamId)
        {
			
        }
		
        /// <summary>
        /// A new legion takes over the dead legion's button. For example, legion 3 dies and legion
        /// 7 arrives: the path for button 3 moves from key 3 to key 7, and slot 2 of
        /// reinForceIconShow turns on. If the dead id had no path, the new id maps to an empty
        /// string. Adding a legionId that is already present throws. dieLegionId must be 1 to 5 for
        /// the slot index.
        /// </summary>
        public void OnReliefTroop(RoleData rd, int legionId, GameObject dieLegionUI, int dieLegionId)
        {
            Logger.Assert(false, " OnReliefTroop legionId" + legionId.ToString() + "dieLegionUI:" + dieLegionUI.ToString());
            GameObject icon = dieLegionUI;
            string btnGo = string.Empty;
            if (btnGoStrList.ContainsKey(dieLegionId)) {
                btnGo = btnGoStrList[dieLegionId];
                btnGoStrList.Remove(dieLegionId);
            }
            btnGoStrList.Add(legionId, btnGo);
            UtilForFrame.InitReliefTroop(rd, legionId, icon);
            reinForceIconShow[dieLegionId - 1] = true;
            UpdateReinForceIcon();
            UpdateUISkillEnable();
            // Registers the new legion's object with the camera controller.
            FreshCamControl();
        }
		
		public void FreshAttackNDefenceBtn()
		{
			if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eAttackNDefend)){

			}
			
		}
        /// <summary>
        /// Syncs the speed-up button with the play model. The state buttons are shown only in
        /// manual mode and the tab is selected in any other mode. The highlight shows on state 0
        /// only while eFightUp1 is first-click. The lock is shown when
        /// BattleData.EnableChangePlayModel(false) returns false.
        /// </summary>
        public void FreshSpeedUp(GameObject go)
        {
			
			int index = GetSpeedUpIconIndex();
			
            Logger.Assert((null != go), this.GetType().ToString() + " root go is null!!!");
			ActiveBattleStateBtn(EPlayerPlayModel.eManual == BattleData.GetInstance().GetPlayModel());
            EquipUnderHandler euh = go.transform.FindChild(speedUpIconGoPath).GetComponentInChildren(typeof(EquipUnderHandler)) as EquipUnderHandler;
            if (null != euh) {

                euh.SetState(index);
                TabSelectedMono tsm = go.transform.FindChild(speedUpIconGoPath).GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
                if (null != tsm) {
                    tsm.Selected(!(EPlayerPlayModel.eManual == BattleData.GetInstance().GetPlayModel()), true);
                }
                if (index == 0) {
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eFightUp1)) {
                        euh.gameObject.transform.Find("UI_home_effect001").gameObject.SetActive(true);
                    }
                }
				else
				{
					euh.gameObject.transform.Find("UI_home_effect001").gameObject.SetActive(false);
				}
                
            }
            LockSpeedUp(!(BattleData.GetInstance().EnableChangePlayModel(false)));
        }
		
		/// <summary>
		/// Returns 1 for eAuto1 and 0 for every other play model.
		/// </summary>
		public  int GetSpeedUpIconIndex()
		{
			int index = 0;
			
			if(BattleData.GetInstance().GetPlayModel()== EPlayerPlayModel.eAuto1){
					index = 1;
            }
			return index;
		}
        /// <summary>
        /// The argument is the visibility of the lock object, so true shows the lock.
        /// </summary>
        public void LockSpeedUp(bool enable)
        {
            if (null == GetRoot()) {
                return;
            }
            GetRoot().transform.FindChild(SpeedUpLockPath).gameObject.SetActive(enable);
        }
		
        /// <summary>
        /// eDefense selects the Skill2 button, and every other state selects Skill1.
        /// </summary>
        public void InitFightState()
        {
            if (null == GetRoot()) {
                Logger.Assert(false, " GetRoot() is Null! InitFightState()");
                return;
            }
            EFightState state = BattleData.GetInstance().fightState;
			
            string goPath = string.Empty;
            if (state == EFightState.eDefense) {
                goPath = layer1BottomRight + "Skill2/btnAnim";
            } else if (state == EFightState.eOffense) {
                goPath = layer1BottomRight + "Skill1/btnAnim";
            } else {
                goPath = layer1BottomRight + "Skill1/btnAnim";
            }
            Transform btnAnim = GetRoot().transform.FindChild(goPath);
            if (null != btnAnim) {
                TabSelectedMono btnAnimHandler = btnAnim.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
                if (null != btnAnimHandler) {
                    btnAnimHandler.Selected(true, false);
                }
            }
        }
        /// <summary>
        /// Toggles the tutorial highlight on the offense (Skill1) button and logs when the root or
        /// effect is missing.
        /// </summary>
        private void SetABtnEffectActive(bool b)
        {
            if (null == GetRoot()) {
                Logger.LogError(" SetABtnEffectActive  GetRoot is Null! ");
                return;
            }
            Transform tf = GetRoot().transform.Find("BottomRight/Layer1/Skill1/btnAnim/UI_home_effect001");
            if (null == tf) {
                Logger.LogError("BottomRight/Layer1/Skill1/btnAnim transform is Null!");
                return;
            }
            tf.gameObject.SetActive(b);
        }
        /// <summary>
        /// Same as SetABtnEffectActive but for the defense (Skill2) button.
        /// </summary>
        private void SetDBtnEffectActive(bool b)
        {
            if (null == GetRoot()) {
                Logger.LogError(" SetABtnEffectActive  GetRoot is Null! ");
                return;
            }
            Transform tf = GetRoot().transform.Find("BottomRight/Layer1/Skill2/btnAnim/UI_home_effect001");
            if (null == tf) {
                Logger.LogError("BottomRight/Layer1/Skill2/btnAnim");
                return;
            }
            tf.gameObject.SetActive(b);
        }
        private void SetANDBtnActive(bool b)
        {
            GameObject goA = GetRoot().transform.Find("BottomRight/Layer1/Skill1/btnAnim").gameObject;
            GameObject goD = GetRoot().transform.Find("BottomRight/Layer1/Skill2/btnAnim").gameObject;
        }

        /// <summary>
        /// Any command other than "Defense" is treated as offense. Each side turns off its own
        /// tutorial highlight and records is_Defense, marks the pressed tab selected, then forwards
        /// the command string to the battle.
        /// </summary>
        private void OnAllTeamCmd(GameObject go, UnityEngine.Object obj, string command)
        {
            if(command.Equals("Defense"))
            {
                SetDBtnEffectActive(false);
                is_Defense = true;
            }
            else
            {
                SetABtnEffectActive(false);
                is_Defense = false;
            }

            if (null != go) {
                TabSelectedMono tsm = go.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
                if (null != tsm) {
                    tsm.Selected(true, true);
                }
            }
            StageBattleFactory.GetCurStageBattle().CollectiveCmd(command);
        }
		
        private void OnBattle2SelectedMap(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }
        /// <summary>
        /// Ends soldier preparation and removes the selection effect before clearing player A's
        /// teams.
        /// </summary>
        private void OnClearASide(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().EndPrepareSoldier();
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
            StageBattleFactory.GetCurStageBattle().ClearAllTeam(EPlayerSide.ePlayerA);
        }
        /// <summary>
        /// Fills player A's side automatically, then removes the selection effect.
        /// </summary>
        private void OnAutoLoadASide(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().AutoLoadPlayAInfo();
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
        }
        /// <summary>
        /// Swaps the embattle panel for the spy panel and runs the "spy" camera locus with 1;
        /// OnBattleEmClick runs the same locus with -1.
        /// </summary>
        private void OnSpyClick(GameObject go, UnityEngine.Object obj, string command)
        {
            DeActiveSub(GUISubFrameID.eStageBattleEmbattleInfo);
            ActiveSub(GUISubFrameID.eStageBattleSpyInfo);
            GetFollowTargetCamera().MoveWithLocusCamera("spy", true, 1);
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
        }
        private void OnBattleEmClick(GameObject go, UnityEngine.Object obj, string command)
        {
			
            DeActiveSub(GUISubFrameID.eStageBattleSpyInfo);
            ActiveSub(GUISubFrameID.eStageBattleEmbattleInfo);
            GetFollowTargetCamera().MoveWithLocusCamera("spy", true, -1);
        }
		
        /// <summary>
        /// Changes speed in the battle, then redraws the speed-up button from the resulting play
        /// model.
        /// </summary>
        private void OnScaleUnityTimeClick(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().SpeedUp();
            FreshSpeedUp(GetRoot());
        }
        private void RollBackScaleUnityTimeClick(UnityEngine.Object go)
        {
            UILabel lb = go as UILabel;
            if (null != lb) {
                lb.text = "X" + 1;
            }
        }
        /// <summary>
        /// Swaps the embattle panel for the combat panel and starts playback.
        /// </summary>
        private void OnRePlayClick(GameObject go, UnityEngine.Object obj, string command)
        {
            DeActiveSub(GUISubFrameID.eStageBattleEmbattleInfo);
            ActiveSub(GUISubFrameID.eStageBattleCombatInfo);
            StageBattleFactory.GetCurStageBattle().PlayBack();
        }

        /// <summary>
        /// Fetched lazily from the main camera's parent and cached in ft, which ChangeViewType also
        /// fills.
        /// </summary>
        public FollowTargetCamera GetFollowTargetCamera()
        {
            if (null == ft) {
                ft = StageMgr.GetInstance().GetMainCamera().transform.parent.GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;
            }
            return ft;
        }
		
        /// <summary>
        /// Steps viewType modulo 2, so clicking only alternates between the enum values 0 and 1; a
        /// value of 2 or more becomes 0 or 1 on the next click.
        /// </summary>
        private void OnViewClick(GameObject go, UnityEngine.Object obj, string command)
        {
            viewType = ((ECameraMoveState)(((int)viewType + 1) % 2));
            ChangeViewType(viewType);
        }
		
        /// <summary>
        /// With a controller the touch only pauses it. Without one, both camera timers stop and the
        /// view switches to free unless it is free already.
        /// </summary>
        public void OnPlayerPress()
        {
            if (camControl != null) {
                camControl.Pause(true);
            } else {

                StartPlayerPressOverTime(false);
                StartTempFollowTimer(false);

                if (viewType == ECameraMoveState.eFree) {
                    return;
                }
                viewType = ECameraMoveState.eFree;
                ChangeViewType(viewType);
            }
        }
		
        /// <summary>
        /// With a controller the release resumes it. Without one, the press-over timer starts, and
        /// when it fires OnPressTimerOver recenters the camera.
        /// </summary>
        public void OnPlayerPressOver()
        {
            if (camControl != null) {
                camControl.Pause(false);
            } else {
                StartPlayerPressOverTime(true);
            }
        }
        /// <summary>
        /// The attack goal plays the BattlePlay animation and any other goal plays BattleDefense.
        /// The returned duration delays OnAutoStartCamera. OnUseMainCamera_Begin here pairs with
        /// OnUseMainCamera_End there.
        /// </summary>
        public void OnBattleStart()
        {
            if (!battleStartEnable) {
                return;
            }
            int timer;
            int interval = 0;
            if (BattleData.GetInstance().goalType == EGoal.eAttack) {
                interval = CameraAnimMgr.GetInstance().Play(CameraAnimType.eCommon, "BattlePlay", "BattleScenePlay", Vector3.zero);
            } else {
                interval = CameraAnimMgr.GetInstance().Play(CameraAnimType.eCommon, "BattleDefense", "BattleSceneDefense", Vector3.zero);
            }
            TimerFactory.GetInstance().CreateAndStart(interval, OnAutoStartCamera, out timer);
            battleStartEnable = false;
            StageBattleFactory.GetCurStageBattle().OnUseMainCamera_Begin();
            
        }
        /// <summary>
        /// Returns the main camera to the battle and schedules the goal text. It stops there if the
        /// player has already switched to free view.
        /// </summary>
        public void OnAutoStartCamera()
        {
            StageBattleFactory.GetCurStageBattle().OnUseMainCamera_End();
            StartPlayGoalAnimTimer();
            if (viewType == ECameraMoveState.eFree) {
                return;
            }

            // For kill-boss goals, copies the main camera root's height and x and y rotation into
            // the follow camera's center settings.
            if (BattleData.GetInstance().goalType == EGoal.eKillBoss) {
                Transform mct = StageBattleFactory.GetCurStageBattle().GetMainCameraRootGo().transform;
                GetFollowTargetCamera().centerCameraH = mct.position.y;
                GetFollowTargetCamera().centerCameraxR = mct.rotation.eulerAngles.x;
                GetFollowTargetCamera().centerCamerayR = mct.rotation.eulerAngles.y;
            }
            //开场漫游相机
            if (camControl == null) {
                // The controller is normally made in the Prepare state; this creates it if that
                // state was skipped.
                CreateCameraControl();
            }
            FreshCamControl();
            camControl.Begin(true, EGoal.eAttack == BattleData.GetInstance().goalType);
        }

		/// <summary>
		/// Registers player A and player B legions with ids 1 to 50 with the controller; legions
		/// with larger ids or without a game object are not passed.
		/// </summary>
		private void FreshCamControl()
		{
            if (camControl != null) {
                for (int i = 1; i <= 50; i++) {
                    Legion l = StageBattleFactory.GetCurStageBattle().GetLegionById(EPlayerSide.ePlayerA, i);
                    if (l != null && null != l.GetGameObject()) {
                        camControl.SetGos(l.GetGameObject());
                    }
                    l = StageBattleFactory.GetCurStageBattle().GetLegionById(EPlayerSide.ePlayerB, i);
                    if (l != null && null != l.GetGameObject()) {
                        camControl.SetGos(l.GetGameObject());
                    }
                }
            }
		}
        /// <summary>
        /// Start creates and starts a timer that calls OnBattleFollowLegionChange with interval
        /// updateTargetInterval, unless the press-over timer is still running. Stop stops and
        /// removes it by id.
        /// </summary>
        private void StartTempFollowTimer(bool start)
        {
			
            if (start) {
                if (TimerFactory.GetInstance().IsRunning(tempPressOverTimerId)) {
                    return;
                }
                TimerFactory.GetInstance().Create(updateTargetInterval, OnBattleFollowLegionChange, out tempFollowTimerId, true, false, false);
                TimerFactory.GetInstance().Start(tempFollowTimerId);
            } else {
                TimerFactory.GetInstance().Stop(tempFollowTimerId);
                TimerFactory.GetInstance().Remove(tempFollowTimerId);
            }
        }
        /// <summary>
        /// 用于玩家触摸屏幕后暂时不做临时相机跟随、重置等操作 如果不可用 则触发相应推导
        /// </summary>
        /// <param name="start"></param>
        private void StartPlayerPressOverTime(bool start)
        {
            // A timer that is already running is kept rather than restarted, so repeated releases
            // do not push the recenter back; otherwise the old id is removed before a new timer is
            // created.
            if (start) {
                if (TimerFactory.GetInstance().IsRunning(tempPressOverTimerId)) {
                    return;
                }
                TimerFactory.GetInstance().Remove(tempPressOverTimerId);
                TimerFactory.GetInstance().Create(updateTargetInterval, OnPressTimerOver, out tempPressOverTimerId, false, false, true);
                TimerFactory.GetInstance().Start(tempPressOverTimerId);
            } else {
                TimerFactory.GetInstance().Stop(tempPressOverTimerId);
                TimerFactory.GetInstance().Remove(tempPressOverTimerId);
            }
        }
		
        private bool PlayerPressOverTimeIsRunning()
        {
            return TimerFactory.GetInstance().IsRunning(tempPressOverTimerId);
        }
		
        /// <summary>
        /// Picks the nearest center through ChangeView and keeps the view if none is found.
        /// Otherwise it pans to that center and starts the follow timer to keep checking for a
        /// closer one.
        /// </summary>
        private void OnPressTimerOver()
        {
            curCenterGo = StageBattleFactory.GetCurStageBattle().ChangeView(out curMinDis, true, false, false);
            if (null == curCenterGo) {
                return;
            }
            viewType = ECameraMoveState.ePanWithCenter;
            //获取剧情中心点 以实现稳定过渡
            bool success = GetFollowTargetCamera().MoveWithCenterGo(curCenterGo);
            if (success) {
                GameObject scenePos = GetFollowTargetCamera().GetMoveCenterGo(curCenterGo);
                Vector3 initPos = scenePos.transform.position;
                GetFollowTargetCamera().LookAtOtherAndMoveGO(scenePos, null, false, false);
            }
            StartTempFollowTimer(true);
        }
		
        /// <summary>
        /// Acts only in follow-target mode. The center changes when none is set, or when a
        /// different object is closer by more than followBuff.
        /// </summary>
        private void OnBattleFollowLegionChange()
        {
            if (viewType == ECameraMoveState.eFollowTargetMove) {
                float minDis = 0;
                GameObject go = StageBattleFactory.GetCurStageBattle().ChangeView(out minDis, true, false, false);
                if (null == curCenterGo || ((go != curCenterGo) && (curMinDis - minDis) > followBuff)) {
                    curMinDis = minDis;
                    curCenterGo = go;
                    GetFollowTargetCamera().UpdateCenterGo(curCenterGo);
                }
            }
        }
		
        /// <summary>
        /// When a fight locus ends, the camera goes back to panning around a center.
        /// </summary>
        public void OnFightLocusEnd(SplineController sc)
        {
            ChangeViewType(ECameraMoveState.ePanWithCenter);
        }

        /// <summary>
        /// Without a controller, re-applies follow mode when the battle reports that the main
        /// legion changed.
        /// </summary>
        public void UpdateViewType()
        {
            if (camControl != null) {

            } else {
                if (StageBattleFactory.GetCurStageBattle().NeedToUpdateMainLegion() == true && viewType == ECameraMoveState.eFollowTargetMove) {
                    ChangeViewType(viewType);
                }
            }
        }
        /// <summary>
        /// Callers set viewType themselves; this method only applies a mode. Follow saves the
        /// current pose, aims at the target's "sub_Cube" child and turns off the battle's own
        /// camera control. Pan moves only when the chosen center differs. Free resets panning and
        /// stops the follow timer.
        /// </summary>
        public void ChangeViewType(ECameraMoveState _viewType)
        {
            if (null == ft) {
                ft = StageMgr.GetInstance().GetMainCamera().transform.parent.GetComponent<FollowTargetCamera>();
                Logger.Assert(null != ft, " MainCamera get FollowTargetCamera Component Failed!!!!");
            }
			
            switch (_viewType) {
            case ECameraMoveState.eFollowTargetMove:
                freeCameraRec.transform.position = Camera.main.gameObject.transform.position;
                freeCameraRec.transform.rotation = Camera.main.gameObject.transform.rotation;
                float minDis = 0;
                GameObject go = StageBattleFactory.GetCurStageBattle().ChangeView(out minDis, false, false, false);
                if (null != go) {
                    GetFollowTargetCamera().LookAtOtherAndMoveGO(go.transform.FindChild("sub_Cube").gameObject, go, true, true, true, 1, OnMoveRotationEnd, true, true);
                    ReSetPanWithCenterGo();
                    StageBattleFactory.GetCurStageBattle().EnableCameraControl(false);
                }
                break;
            case ECameraMoveState.ePanWithCenter:
                go = StageBattleFactory.GetCurStageBattle().ChangeView(out curMinDis, true, false, false);
                if (null != go && go != curCenterGo) {
                    curCenterGo = go;
                    UpdateCameraMove(true);
                }
                break;
            case ECameraMoveState.eFree:
                ReSetPanWithCenterGo();
                StartTempFollowTimer(false);
                break;
            default:
                break;
            }
			
        }
        /// <summary>
        /// Starts at the enum's 0 value until a click or a touch sets it.
        /// </summary>
        private ECameraMoveState viewType;
        /// <summary>
        /// Current camera center; curMinDis holds its distance from the last ChangeView call.
        /// </summary>
        private GameObject curCenterGo;
        private FollowTargetCamera ft;
		
        /// <summary>
        /// The first center is jumped to immediately, and later centers are reached by a smooth
        /// move.
        /// </summary>
        public void OnCenterLegionChanged(GameObject legionGo)
        {
            bool smoothMove = false;
            if (null != curCenterGo) {
                smoothMove = true;
            }
            curCenterGo = legionGo;
            UpdateCameraMove(smoothMove);
        }
		
        /// <summary>
        /// Moves only if the follow camera accepts the center. A smooth move lasts smoothMoveTime
        /// (0.3); otherwise the camera jumps to the center's position.
        /// </summary>
        public void UpdateCameraMove(bool smoothMove)
        {
            if (null != curCenterGo) {
                bool success = false;
                success = GetFollowTargetCamera().MoveWithCenterGo(curCenterGo);
                if (success) {
                    GameObject scenePos = GetFollowTargetCamera().GetMoveCenterGo(curCenterGo);
                    Vector3 initPos = scenePos.transform.position;
                    if (smoothMove) {
                        GetFollowTargetCamera().LookAtOtherAndMoveGO(scenePos, curCenterGo, false, true, true, smoothMoveTime, null);
                    } else {
                        GetFollowTargetCamera().MoveToPosImme(initPos);
                    }
                }
            }
        }
		
        private float curMinDis = 0;
		
        /// <summary>
        /// Battle sets the start flag and starts at once if the root exists; otherwise
        /// OnLoadFinished starts it. Prepare creates the controller. Investigate does nothing, and
        /// unknown states assert.
        /// </summary>
        public void OnBattleStateChanged(StageBattleState aState)
        {
            Logger.LogMsg("StageBattleFrame OnBatlteStateChanged >> " + aState.ToString());
            switch (aState) {
            case StageBattleState.eStateEnd:
                OnBattleStateEnd();
                break;
            case StageBattleState.eStateBattle:
                battleStartEnable = true;
                if (null != GetRoot()) {
                    OnBattleStart();
                }
                break;
            case StageBattleState.eStatePrepare:
                CreateCameraControl();
                break;
            case StageBattleState.eStateInvestigate:
                break;
            default:
                Logger.Assert(false, " not found case For StageBattleState ::: " + aState.ToString());
                break;
            }
        }
		
		/// <summary>
		/// Stopping all units also stops or resets the camera.
		/// </summary>
		public void OnStopAll()
		{
            ReSetCenterGo();
		}
		
		/// <summary>
		/// A new wave brings new legions, so they are registered with the controller.
		/// </summary>
		public void OnLoadNextWaveFinish()
		{
			FreshCamControl();
		}
		
        /// <summary>
        /// Binds the controller to the battle's main camera root, sets its refresh interval and
        /// registers all current legions.
        /// </summary>
        private void CreateCameraControl()
        {
            camControl = ICameraControlerFactory.GetInstance();
            camControl.SetBattleCamera(StageBattleFactory.GetCurStageBattle().GetMainCameraRootGo());
            camControl.SetCameraFreshTime(updateTargetInterval);
			FreshCamControl();
        }
		
        /// <summary>
        /// Closes the countdown and stops the camera. On a victory whose goal is not attack, it
        /// closes up on the current center if there is one. The result frame opens after 400.
        /// </summary>
        private void OnBattleStateEnd()
        {
            UtilForFrame.DeactiveCountDownFrame();
            ReSetCenterGo();
			
            Logger.LogMsg(" StageBattleFrame eStageEnd >> will show ResultUI ");
			int time = 400;
			//如果是胜利，且不是攻城战，相机拉近
			if(BattleData.GetInstance().goalType != EGoal.eAttack
				&& BattleData.GetInstance().isVictory){
                if (null != curCenterGo) {
				GetFollowTargetCamera().centerCamerayR_2=0;
				GetFollowTargetCamera().CloseUp(curCenterGo);
                }
                else {
                    Logger.LogWarning(" curCenterGo is Null! ");
                }

			}
			
			TimerFactory.GetInstance().Create(time, ActiveResultUI, out resultTimerId,false,true,true);
			TimerFactory.GetInstance().Start(resultTimerId);
        }
		
        /// <summary>
        /// Shows the countdown frame with the remaining seconds.
        /// </summary>
        private void OnTimeOutCb(int second)
        {
            Logger.LogMsg("Battle  OnTimeOutCb"+second.ToString());
            UtilForFrame.ActiveCountDownFrame(second);
        }
        /// <summary>
        /// Maps the level type to a win and a lose frame: arena uses the PvE frames, rob uses one
        /// frame for both, and unknown types fall back to the PvE frames. isVictory then picks
        /// which frame opens.
        /// </summary>
        public void ActiveResultUI()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMainFrame, true);//在战斗中关闭MainFrame可能会导致无法重载
            GUIFrameID goal = GUIFrameID.eNone;
            GUIFrameID lose = GUIFrameID.eNone;
            switch (BattleData.GetInstance().stageType) {
            case ELevelType.ePveLevel:
                goal = GUIFrameID.eBattleWinResultFrame;
                lose = GUIFrameID.eBattleLoseResultFrame;
                break;
            case ELevelType.ePvpLevel:
                goal = GUIFrameID.ePvpBattleWinResultFrame;
                lose = GUIFrameID.ePvpBattleLoseResultFrame;
                break;
            case ELevelType.PvpArena:
                goal = GUIFrameID.eBattleWinResultFrame;
                lose = GUIFrameID.eBattleLoseResultFrame;
                break;
			case ELevelType.eDott:
                goal = GUIFrameID.eBattleWinDott;
                lose = GUIFrameID.eBattleLoseDott;
				break;
			case ELevelType.eRob:
                goal = GUIFrameID.eRobWinAndLoseFrame;
                lose = GUIFrameID.eRobWinAndLoseFrame;
			    break;
            default:
                goal = GUIFrameID.eBattleWinResultFrame;
                lose = GUIFrameID.eBattleLoseResultFrame;
                break;
            }
			
            if (BattleData.GetInstance().isVictory) {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)goal);
            } else {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)lose);
            }
        }
		
        /// <summary>
        /// Detaches itself so it runs once for each move it was attached to.
        /// </summary>
        public void OnMoveRotationEnd(SplineController sc)
        {
            sc.DetachOnLocusEnd(OnMoveRotationEnd);
        }
		
        /// <summary>
        /// Ends the temporary locus follow, detaches itself, and switches the follow camera to
        /// panning around a center.
        /// </summary>
        private void OnMoveCenterEnd(SplineController sc)
        {
            sc.EndTempLocusFollow();
            sc.DetachOnLocusEnd(OnMoveCenterEnd);
            ChangeMoveWithCenterGo(ECameraMoveState.ePanWithCenter);
        }
		
        private void ChangeMoveWithCenterGo(ECameraMoveState aState)
        {
            GetFollowTargetCamera().ChangeCameraMoveState(aState);
        }

        private void ReSetPanWithCenterGo()
        {
            GetFollowTargetCamera().ReSetPanWithCenterGO();
        }
        /// <summary>
        /// With a controller it is stopped. Without one, the follow camera is reset and both timers
        /// are stopped.
        /// </summary>
        private void ReSetCenterGo()
        {
            if (camControl != null) {
                camControl.Stop();
            } else {
                GetFollowTargetCamera().ReSet();
                StartPlayerPressOverTime(false);
                StartTempFollowTimer(false);
            }
        }
        #endregion
        #region UIButton Event
        private void OnLoadPlayerAClick(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().AutoLoadPlayAInfo();
        }
        private void OnUseSkillClick(GameObject go, UnityEngine.Object obj, string command)
        {
        }
        /// <summary>
        /// Converts the button's world position to a screen point with the NGUI camera for its
        /// layer and zeroes z, so the battle gets only screen x and y.
        /// </summary>
        private void OnSelectTypeClick(GameObject go, UnityEngine.Object obj, string command)
        {
            Vector3 v = NGUITools.FindCameraForLayer(go.layer).WorldToScreenPoint(go.transform.position);
            v.z = 0;
            StageBattleFactory.GetCurStageBattle().OnSelectedType(command, go, v);
        }
        private void OnUseSkillClick1(GameObject go, UnityEngine.Object obj, string command)
        {
        }
		
        private void OnUseSkillClick2(GameObject go, UnityEngine.Object obj, string command)
        {
        }
        public void OnPlayBackAClick(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().PlayBack();
        }
		
        /// <summary>
        /// The event object must be a GameObject, since its transform is the camera target.
        /// </summary>
        public void OnResetCamClick(GameObject go, UnityEngine.Object obj, string command)
        {
            LogicMonoHandler.GetInstance().MoveCamera((obj as GameObject).transform);
        }
		
        public void OnBattleTactic1(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().Tactic1();
        }
		
        public void OnBattleTactic2(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().Tactic2();
        }
		
        public void OnBattleTactic3(GameObject go, UnityEngine.Object obj, string command)
        {
			
        }
		
        #endregion
        #region Energy
        /// <summary>
        /// 根据能量值点数刷新按钮可用性以及能量条界面
        /// </summary>
        public void OnFreshEnergyCb(EPlayerSide side)
        {
            // Only player A's energy is shown, and nothing runs before the root is loaded.
            if (null == GetRoot() || side == EPlayerSide.ePlayerB) {
                return;
            }
            GroupBlood gb = GetGroupBlood();
            if (null != gb) {
                gb.FreshEnergy(BattleData.GetInstance().EnergyDotDic[EPlayerSide.ePlayerA]);
            }
            UpdateUISkillEnable();
        }
		
        public void StartEnergyFresh()
        {
            // Starts the GroupBlood energy refresh with the argument 3.
            GroupBlood gb = GetGroupBlood();
            if (null != gb) {
                gb.StartFresh(3f);
            }
        }
		
		
        public void OnStopEnergyCb()
        {
            GroupBlood gb = GetGroupBlood();
            if (null != gb) {
                gb.StopEnergy();
            }
        }
		
		
        /// <summary>
        /// Searches the root's children on each call, so it returns null until load and after the
        /// bar is removed.
        /// </summary>
        private GroupBlood GetGroupBlood()
        {
            if (null == GetRoot()) {
                return null;
            }
            return GetRoot().GetComponentInChildren(typeof(GroupBlood)) as GroupBlood;
        }
		
        #endregion
        /// <summary>
        /// Adds or removes the skill-ready effect on each player legion's button. It needs player
        /// roles and the effect switch not being closed. A skill is ready when there is enough
        /// player A energy for skill_point, and both the legion and its hero are alive. Then a
        /// check per skill_target is made once per call. For example, if legions 1 and 2 share a
        /// target and legion 1's check returns false, legion 2 gets false without sending the event
        /// again.
        /// </summary>
        private void UpdateUISkillEnable()
        {
            if (BattleData.GetInstance().playerRoleDic == null || 0 >= BattleData.GetInstance().playerRoleDic.Count || BattleData.GetInstance().CloseSkillBtnEffect) {
                return;
            }
            Dictionary<int, bool> specialSkillDic = new Dictionary<int, bool>();
			
            foreach (KeyValuePair<int, RoleData> kvRoleData in BattleData.GetInstance().playerRoleDic) {
			
                if (null == kvRoleData.Value || 0 == kvRoleData.Key) {
                    continue;
                }
                // Each key in playerRoleDic must also be in mLegionDataDic, because the indexer
                // throws otherwise; key 0 is skipped above.
                GameObject btnGo = BattleData.GetInstance().mLegionDataDic[kvRoleData.Key].BtnGO;
				
                if (!BattleData.GetInstance().mLegionDataDic[kvRoleData.Key].IsAlive) {
                    Logger.Assert(false, " legion is Dead:" + kvRoleData.Key.ToString());
                    continue;
                }
                if (null == btnGo) {
                    Logger.Assert(false, " btnGo is Null! for key:" + kvRoleData.Key.ToString());
                    continue;
                }
                float power = BattleData.GetInstance().mLegionDataDic[kvRoleData.Key].skillData.skill_point;
                bool enableEmough = BattleData.GetInstance().EnergyDotEnough(EPlayerSide.ePlayerA, power);
                bool enableLegion = BattleData.GetInstance().IsLegionIsAlive(kvRoleData.Key);
                bool enableHeroIsAlive = BattleData.GetInstance().IsHeroAlive(kvRoleData.Key);
                bool enable = false;
                if (enableEmough && enableLegion && enableHeroIsAlive) {
                    if (specialSkillDic.ContainsKey(BattleData.GetInstance().mLegionDataDic[kvRoleData.Key].skillData.skill_target)) {
                        enable = specialSkillDic[BattleData.GetInstance().mLegionDataDic[kvRoleData.Key].skillData.skill_target];
                    } else {
                        //如果是增益类 则每次计算
                        Legion legion = StageBattleFactory.GetCurStageBattle().GetLegionById(EPlayerSide.ePlayerA, kvRoleData.Key);
                        // SkillEnable is read right after SendEvent returns, and that value is
                        // cached for the target.
                        EffectParas ep = new EffectParas(Vector3.zero, null, Vector2.zero, 2f, 2f, null);
                        Event_HeroSkillEnable ev = new Event_HeroSkillEnable();
                        ev.ep = ep;
                        ev.skill_id = BattleData.GetInstance().mLegionDataDic[kvRoleData.Key].skillData.id;
                        ev.Legion = legion;
                        ev.roleData = BattleData.GetInstance().playerRoleDic[kvRoleData.Key];
                        ev.actor = legion.GetHeroGameObject();
                        ev.onChangeSkillState = null;
                        IEventFactory.GetInstance().SendEvent(ev);
                        if (ev.SkillEnable) {
                            enable = true;
                        }
                        specialSkillDic.Add(BattleData.GetInstance().mLegionDataDic[kvRoleData.Key].skillData.skill_target, enable);
                    }
                }
                // An existing clone is left in place so effects do not stack; a new one is
                // parented to the button at local origin with scale one.
                if (enable) {
                    Transform FX = btnGo.transform.FindChild("FX_UI_skill001(Clone)");
                    if (null != FX) {
                        continue;//效果已存在
                    }
                    GameObject efGo = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + SkillEffect + ".prefab", btnGo.transform.position, 0);
                    Logger.Assert(null != efGo, "Play FX_UI_skill001 Failed!");
                    efGo.transform.parent = btnGo.transform;
                    efGo.transform.localScale = Vector3.one;
                    efGo.transform.localPosition = Vector3.zero;
                } else {//删除图标
                    if (null != btnGo) {
                        Transform FX = btnGo.transform.FindChild(SkillEffect + "(Clone)");
                        if (null != FX) {
                            UnityEngine.Object.DestroyImmediate(FX.gameObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the army buttons and the collective command buttons on or off together.
        /// </summary>
        public void EnableBattleInput(bool enable)
        {
            EnableSkillBtn(enable);
            EnableBattleStateBtn(enable);
        }
        /// <summary>
        /// Each of the five button paths must have a BoxCollider.
        /// </summary>
        public void EnableSkillBtn(bool enable)
        {
            if (null == GetRoot()) {
                Logger.Assert(false, " EnableSkillBtn GetRoot() is Null! ");
                return;
            }
            BoxCollider bc = root.transform.FindChild(button1).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
            EnableBoxCollider(bc, enable);
            bc = root.transform.FindChild(button2).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
            EnableBoxCollider(bc, enable);
            bc = root.transform.FindChild(button3).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
            EnableBoxCollider(bc, enable);
            bc = root.transform.FindChild(button4).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
            EnableBoxCollider(bc, enable);
            bc = root.transform.FindChild(button5).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
            EnableBoxCollider(bc, enable);
        }
        /// <summary>
        /// Sets the colliders of both collective command buttons, so they stay visible while input
        /// is blocked.
        /// </summary>
        public void EnableBattleStateBtn(bool enable)
        {
            if (null == GetRoot()) {
                Logger.Assert(false, " EnableSkillBtn GetRoot() is Null! ");
                return;
            }
            BoxCollider bc = root.transform.FindChild(AllDefense).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
            EnableBoxCollider(bc, enable);
            bc = root.transform.FindChild(AllOffense).gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
            EnableBoxCollider(bc, enable);
        }
        /// <summary>
        /// Shows or hides the collective command buttons; FreshSpeedUp shows them only in manual
        /// mode.
        /// </summary>
        public void ActiveBattleStateBtn(bool act)
        {
            if (null == GetRoot()) {
                Logger.Assert(false, " EnableSkillBtn GetRoot() is Null! ");
                return;
            }
            root.transform.FindChild(AllDefense).gameObject.SetActive(act);
            root.transform.FindChild(AllOffense).gameObject.SetActive(act);
        }
        private void EnableBoxCollider(BoxCollider boxC, bool enable)
        {
            if (null == boxC) {
                Logger.Assert(false, " BoxCollider is Null! ");
            }
            boxC.enabled = enable;
        }
        /// <summary>
        /// Must run after load and before UpdateButtonCollider. It resets every key 1 to 5 to false
        /// and pairs it with that button's collider.
        /// </summary>
        public void InitButtonCollider()
        {
            buttonColliderBoolDic.Clear();
            buttonColliderDic.Clear();
            BoxCollider bc = new BoxCollider();
            for (int i = 1; i < 6; i++) {
                buttonColliderBoolDic.Add(i, false);
                if (i == 1) {
                    bc = root.transform.FindChild(button1).gameObject.GetComponent<BoxCollider>();
                } else if (i == 2) {
                    bc = root.transform.FindChild(button2).gameObject.GetComponent<BoxCollider>();
                } else if (i == 3) {
                    bc = root.transform.FindChild(button3).gameObject.GetComponent<BoxCollider>();
                } else if (i == 4) {
                    bc = root.transform.FindChild(button4).gameObject.GetComponent<BoxCollider>();
                } else if (i == 5) {
                    bc = root.transform.FindChild(button5).gameObject.GetComponent<BoxCollider>();
                }
                buttonColliderDic.Add(i, bc);
            }

        }
        /// <summary>
        /// Reads keys 1 to 5 through the indexer, so InitButtonCollider must have filled both
        /// dictionaries first.
        /// </summary>
        public void UpdateButtonCollider()
        {
            for (int i = 1; i < 6; i++) {
                if (buttonColliderBoolDic[i]) {
                    buttonColliderDic[i].enabled = true;
                } else {
                    buttonColliderDic[i].enabled = false;
                }
            }
        }


        /// <summary>
        /// The path is relative to the root. Transform.Find returns null for a missing path, and
        /// reading gameObject from it then throws.
        /// </summary>
        public GameObject GetBtnGameObject(string BTN)
        {
            return GetRoot().transform.Find(BTN).gameObject;
        }

        ~StageBattleFrame()
        {
        }
    }
}

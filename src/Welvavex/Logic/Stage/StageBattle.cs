/*
 * Runs one battle stage as a lazily created singleton that moves through Prepare, Battle and End.
 * Start builds the scene, roles, camera and UI. A camera-intro timer then enters Prepare, and
 * PreparePlay, with an optional card-fight frame, sends a battle-start event whose callback calls
 * Play and enters Battle. End comes from the "updataAfterBattle" event through ChangeState2End,
 * while the battle team's end callback settles the result. ChangeState may show a story board
 * before it raises onChangeStateCb, and a per-second BattleData countdown drives time-out warnings
 * and the end of each timed phase. Destroy and ReFresh undo what Start and InitData register, and
 * ReFresh then calls Start again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Event;
using Welvavex.Base.Time;
using Welvavex.Base.UI;
using Welvavex.GameLib;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.PlayBack;
using Welvavex.Logic.Role;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Logger = Welvavex.Base.Util.Logger;
using Res = Welvavex.Base.Res;
using MLan = Welvavex.Base.MLan;
using EPlayerSide = Welvavex.Logic.CoDef.EPlayerSide;
using ETeamType = Welvavex.Logic.Role.CoDef.ETeamType;

namespace Welvavex.Logic.Stage
{
    public class StageBattle : NeedForRole
    {
        /// <summary>
        /// Threshold in seconds for the last-seconds warning: OnBattleDataTimeChange raises
        /// onTimeOut while the countdown is in its final minute and the seconds lie between 1 and
        /// this value. It is static, so Shutdown restores it to 5.
        /// </summary>
        public static int TimeOutLimit = 5;
        public static int HiddenTimeCode = 99999;
        public event StageBase.ChangeStageCB changeStage;
        public event OnMoveCameraCb onMoveCameraCb;
        public event OnTimeOut onTimeOut;
        /// <summary>
        /// Unlike the members declared with event, this is a plain delegate field, so outside code
        /// may assign it directly. It is invoked from ChangeState, from ShowStroy_BattleEnd and
        /// from BattleEndDialogueEnd, so for the End state it may fire only after a story board has
        /// closed.
        /// </summary>
        public ChangeBattleStateCb onChangeStateCb;
        public event OnPlayerPress onPlayerPress;
        public event OnPlayerPressOver onPlayerPressOver;
        /// <summary>
        /// Invoked by StopAll after sound, teams and battle data have been stopped, and before
        /// skill, drag and pan input are switched off.
        /// </summary>
        public Void_Void onStopAllCb;
        /// <summary>
        /// Invoked by LoadNextWave only when the battle team reports that the next wave loaded.
        /// </summary>
        public Void_Void onLoadNextWave;

        /// <summary>
        /// Created on the first GetInstance call and kept for the life of the process; Shutdown
        /// resets the fields but leaves this reference set.
        /// </summary>
        private static StageBattle instance = null;

        protected ITimer timer = null;
        protected int time_scale = 1;
        protected int timerID = -1;

        /// <summary>
        /// Set by SetSoldierTypeAndTeamId; while it is false, AddSoldierOnClick ignores ground
        /// clicks.
        /// </summary>
        protected bool isSoldierSelected = false;
        protected GameObject emMoveAwlRoot = null;//探测界面上下左右滑动提示边界杆
        protected GameObject spyMoveAwlRoot = null;//侦查界面上下左右滑动提示边界杆
        protected bool isBlackBGStoryEnabled = false;//启用黑底出现剧情界面

        /// <summary>
        /// The battle phase. It starts at eNone, and ChangeState is the only method here that moves
        /// it forward. Input, frame switching, collective commands and skill use all check it.
        /// </summary>
        protected StageBattleState state = StageBattleState.eNone;

        /// <summary>
        /// Countdown length in seconds for each phase: InitData loads timeForPrepare into
        /// BattleData, and Play replaces it with timeForBattle.
        /// </summary>
        protected int timeForBattle = 120;
        protected int timeForPrepare = 30;

        private bool pressing = false;
        private int pressTimerId = -1;
        private Vector3 pressGroundPos = Vector3.zero;
        private int pressTime = 100;
        /// <summary>
        /// Gate read through EnablePlayerPressCb; when it is false, OnExcPlayerPressCb raises
        /// neither the press event nor the press-over event.
        /// </summary>
        protected bool enablePlayerPressCb = true;

        /// <summary>
        /// Number of player A teams: it is set from the current formation in AutoLoadPlayAInfo and
        /// raised by one for each soldier placed in AddSoldierOnClick.
        /// </summary>
        private int curTeamCount = 0;
  
        /// <summary>
        /// Set false by StopAll and true by Play; EnableUseHeroSkill refuses hero skills while it
        /// is false.
        /// </summary>
        protected bool enableUseSkill = false;

        /// <summary>
        /// Story board id for the end of the battle, read in ShowStroy_BattleEnd and shown later by
        /// OnStoryEnd after its timer runs out.
        /// </summary>
        private int story3 = -1;

        /// <summary>
        /// Star count of the current PVE stage, recorded on entry to Prepare; ShowStroy_BattleEnd
        /// shows the end story only when this value is 0.
        /// </summary>
        private int stageStar = 0;

        /// <summary>
        /// Filled in InitEffect; Destroy and ReFresh fetch it themselves if InitEffect never ran,
        /// so dead objects are still released.
        /// </summary>
        private DeadGameObjectMgr deadGoListInstance = null;

        /// <summary>
        /// Protected so that only GetInstance, or a derived stage, can create it. It fixes the
        /// camera name used by the base stage.
        /// </summary>
        protected StageBattle(int id)
            : base(id)
        {
            selfCameraName = "MainCamera_Battle";
        }

        public override string SceneInbuildName
        {
            get
            {
                // The scene to load is whatever map string BattleData holds at the moment it is
                // asked.
                return UData.BattleData.GetInstance().mMapString;
            }
        }

        /// <summary>
        /// The first call creates the stage with the battle stage type as its id and registers it
        /// with StageBattleFactory once; later calls return the same object.
        /// </summary>
        public static StageBattle GetInstance()
        {
            if (null == instance)
            {
                instance = new StageBattle((int)EStageType.eStageBattle);
                StageBattleFactory.SetStageBattle(instance);
            }
            return instance;
        }

        /// <summary>
        /// Puts every field back to its initial value, including the two static fields, because the
        /// singleton object is reused for the next battle and is not recreated. The base Shutdown
        /// runs last.
        /// </summary>
        public override void Shutdown()
        {
            TimeOutLimit = 5;
            time_scale = 1;

            timerID = -1;

            isSoldierSelected = false;
            state = StageBattleState.eNone;

            timeForBattle = 120;
            timeForPrepare = 30;

            HiddenTimeCode = 99999;

            emMoveAwlRoot = null;
            spyMoveAwlRoot = null;

            isBlackBGStoryEnabled = false;

            enableUseSkill = false;

            story3 = -1;

            pressing = false;
            pressTimerId = -1;
            pressGroundPos = Vector3.zero;
            pressTime = 100;

            curTeamCount = 0;

            is_tactic2 = false;

            stageStar = 0;

            base.Shutdown();
        }
        
        public StageBattleState GetCurState()
        {
            return state;
        }
        
        /// <summary>
        /// Sets end2 on the last PVE stage record to 1; ShowStroy_Prepare shows the pre-battle
        /// story only while end2 is 0, so after this call it is not shown again for that stage.
        /// </summary>
        public void BattleBeginDialogueEnd()
        {
            LocalUserData.GetInstance().GetLastPveStageData().pveStageListData.end2 = 1;
        }
        
        /// <summary>
        /// Runs when the end-of-battle dialogue closes. It clears the dialogue callback first, so
        /// it cannot fire twice, then finally raises the End state that ChangeState held back, and
        /// marks end3 on the last PVE stage record.
        /// </summary>
        public void BattleEndDialogueEnd()
        {
            DialogueSystem.Def.DialogueSystemEventMgr.onBattleEndDialogueCB = null;
            if (GetInstance().onChangeStateCb != null)
            {
                GetInstance().onChangeStateCb(StageBattleState.eStateEnd);
            }
            LocalUserData.GetInstance().GetLastPveStageData().pveStageListData.end3 = 1;
        }
        
        //战斗剧情结束后的确认处理
        public void GoBattle2Map()
        {
            // Tells the home stage which map to open on entry, then switches to it.
            int tmpMapId = UData.BattleData.GetInstance().CurStageMapID;
            StageHome.GetInstance().showMapIDWhenEnter = tmpMapId;
            GetInstance().NextStage(EStageType.eStageHome);
        }
        
        /// <summary>
        /// Stores the new state and clears the move-arrow effects on every change. Prepare records
        /// the stage stars and may open the pre-battle story. End hands off to ShowStroy_BattleEnd
        /// and returns early, because that method decides when onChangeStateCb fires for End. Every
        /// other state fires it at once.
        /// </summary>
        protected virtual void ChangeState(StageBattleState aState)
        {
            state = aState;
            MoveArrowEffectMgr.GetInstance().ReleaseAllArrowEffect();

            if (state == StageBattleState.eStatePrepare)
            {
                if (UData.BattleData.GetInstance().IsPveLevel())
                {
                    // A stage with no saved record counts as 0 stars; that value later allows the
                    // end story to show.
                    var pveStageData = LocalUserData.GetInstance().GetPveStageDataById(UData.BattleData.GetInstance().StageID);
                    stageStar = pveStageData != null ? pveStageData.pveStageListData.star : 0;
                }
                ShowStroy_Prepare();
            }
            else if (state == StageBattleState.eStateEnd)
            {
                ShowStroy_BattleEnd();
                return;
            }

            Logger.LogMsg("OnChangeStateCb!");
            if (onChangeStateCb != null)
            {
                onChangeStateCb(state);
            }
        }
        
        /// <summary>
        /// Shows story_id2 only when the last played PVE stage is this stage, its end2 flag is
        /// still 0 and the story id is not 0. Otherwise it moves straight to the preparation frame.
        /// </summary>
        private void ShowStroy_Prepare()
        {
            bool storyShowed = false;
            LastPveLevel pveLevel = LocalUserData.GetInstance().GetLastPveStageData();
            if (pveLevel.pveStageListData.stage_id == UData.BattleData.GetInstance().StageID)
            {
                if (LocalUserData.GetInstance().GetLastPveStageData().pveStageListData.end2 == 0)
                {
                    int story2 = UData.Formula_cs.GetPVEStoryById(UData.BattleData.GetInstance().StageID).story_id2;
                    if (story2 != 0)
                    {
                        storyShowed = true;
                        // The prepare countdown is already running, because InitData ran before
                        // ChangeState, so it is paused while the story is on screen;
                        // OnPrePareDialogEnd resumes it.
                        UData.BattleData.GetInstance().PauseTime();
                        StoryBoardFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStoryBoardFrame) as StoryBoardFrame;
                        frame.SetSessionId(story2);
                        // When the story frame closes, OnPrePareDialogEnd resumes time and opens
                        // the preparation frame, so that frame appears only after the story.
                        frame.onFrameDeactive = OnPrePareDialogEnd;
                        GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryBoardFrame, true);
                    }
                }
            }
            if (!storyShowed)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageBattleFrameEm, true);
            }
        }
        
        private void OnPrePareDialogEnd()
        {
            UData.BattleData.GetInstance().ResumeTime();
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageBattleFrameEm, true);
        }
        
        /// <summary>
        /// Delays the End notification only for a won PVE stage that has a saved record, was at 0
        /// stars when Prepare began, and has a story_id3 that is not 0. In that case a 2000 ms
        /// timer calls OnStoryEnd, and BattleEndDialogueEnd later fires the callback. In every
        /// other case onChangeStateCb fires here at once.
        /// </summary>
        private void ShowStroy_BattleEnd()
        {
            if (UData.BattleData.GetInstance().IsPveLevel()
                && UData.BattleData.GetInstance().isVictory
                && LocalUserData.GetInstance().GetPveStageDataById(UData.BattleData.GetInstance().StageID) != null 
                && stageStar== 0)
            {
                story3 = UData.Formula_cs.GetPVEStoryById(UData.BattleData.GetInstance().StageID).story_id3;

                Logger.LogMsg("story3!");
                if (story3 != 0)
                {
                    Logger.LogMsg("story3 != 0!");
                    int timerId = 0;
                    // The created timer's id is not kept, so this timer is not stopped by anything
                    // in this class.
                    TimerFactory.GetInstance().Create(2000, OnStoryEnd, out timerId, false, false, true);
                    TimerFactory.GetInstance().Start(timerId);
                    return;
                }
            }

			if(onChangeStateCb != null)
                onChangeStateCb(state);
        }
        
        /// <summary>
        /// Opens the story board frame as a modal for the given session id, with no close callback
        /// attached.
        /// </summary>
        private void ShowCurStroyBoard(int sessionId)
        {
            StoryBoardFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStoryBoardFrame) as StoryBoardFrame;
            frame.SetSessionId(sessionId);
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryBoardFrame, true);
        }
        
        /// <summary>
        /// Timer callback for the delayed end story: it shows story3 and subscribes
        /// BattleEndDialogueEnd, which raises the held-back End state when the dialogue ends.
        /// </summary>
        protected virtual void OnStoryEnd()
        {
            StoryBoardFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStoryBoardFrame) as StoryBoardFrame;
            frame.SetSessionId(story3);
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryBoardFrame, true);
            DialogueSystem.Def.DialogueSystemEventMgr.onBattleEndDialogueCB += BattleEndDialogueEnd;
        }

        /// <summary>
        /// The order is: the base stage starts, the marquee stops, battle music plays in a loop at
        /// 0.6 volume, and PreCreate builds the scene. After that come the skill event handlers,
        /// the end-state listener, the skill factory, the weather and a quieter network reminder
        /// mode. Destroy and ReFresh undo the event registrations, and Destroy also restores the
        /// marquee and the reminder mode.
        /// </summary>
        public override void Start(StageParam param)
        {
            base.Start(param);

            MarqueeData.GetInstance().StopMarquee();
            AudioMgr.GetInstance().Play("bgm_battle", 0.6f, true);
            Logger.Assert(false, string.Empty);
            PreCreate();

            IEventFactory.GetInstance().RegisterEvent((int)Util.EEventID.eSkillBegin, SkillBegin);
            IEventFactory.GetInstance().RegisterEvent((int)Util.EEventID.eSkillEnd, SkillEnd);
            EventSystem.Instance().RegistEventListener("updataAfterBattle", ChangeState2End);

            Skill.SkillFactory.GetInstance().Init();

            IUIWeatherFactory.getInstance().DisplayWeather(UData.BattleData.GetInstance().GetBattleWeatherName());

            IGameNetFactory.GetInstance().ChangeRemindMode(ENetRemindMode.eLazySilence);
        }

        /// <summary>
        /// An empty hook; a derived stage can override it to show a story on a black background
        /// instead of ShowBattleScene.
        /// </summary>
        protected virtual void ShowDialogWithBlackBG()
        {
        }

        /// <summary>
        /// sceneRoot has to be found first, because InitCamera, CreateCameraAnimRoot and
        /// SetCameraInfo look up child objects under it. Roles are built before their dictionaries
        /// are registered with CacheBattScene. isBlackBGStoryEnabled is false unless a derived
        /// stage changes it, so by default this continues to ShowBattleScene.
        /// </summary>
        protected virtual void PreCreate()
        {
            sceneRoot = GameObject.Find("BattleSceneRoot");
            InitDragAwl();
            InitRole();
            CacheBattScene.Inst().Register(UData.BattleData.GetInstance().GetBattleRoleDic(EPlayerSide.ePlayerA));
            CacheBattScene.Inst().Register(UData.BattleData.GetInstance().GetBattleRoleDic(EPlayerSide.ePlayerB));
            CacheBattScene.Inst().Start(null);
            InitCamera();
            InitLogic();

            if (isBlackBGStoryEnabled)
            {
                ShowDialogWithBlackBG();
            }
            else
            {
                ShowBattleScene();
            }
        }
        
        /// <summary>
        /// Plays the intro camera animation and uses the length it returns, in milliseconds, for
        /// the OnPreCreateEnd timer. It masks the screen 500 ms longer than that. PlayCameraAnim
        /// starts its own timer of the same length to turn input back on.
        /// </summary>
        protected virtual void ShowBattleScene()
        {
            InitUI();
            InitEffect();
            int time = PlayCameraAnim("MainCamera_Battle");
			int timerId = -1;
			TimerFactory.GetInstance().Create(time, OnPreCreateEnd, out timerId, false, true, true);
			TimerFactory.GetInstance().Start(timerId);
            FrameMask.GetInstance().ShowMask(time + 500);
        }

        /// <summary>
        /// Runs when the intro animation ends. It starts the battle data and the prepare countdown,
        /// points the pan and scale components at the scene bounds, keeps camera control and
        /// panning off, and enters Prepare.
        /// </summary>
        protected virtual void OnPreCreateEnd()
        {
            InitData();
            SetCameraInfo();
            EnableCameraControl(false);
            EnablePanCamera(false);
            ChangeState(StageBattleState.eStatePrepare);
        }

        protected virtual void InitLogic()
        {
            StageMgr.GetInstance().Start(mainCamera, LogicMonoHandler.GetInstance());
        }
        
        /// <summary>
        /// Sets the bounds in RoleUtil at a height of 9.4: x runs from -9 to 81 and z runs from 118
        /// down to -67.
        /// </summary>
        protected virtual void InitDragAwl()
        {
            RoleUtil.leftTop = new Vector3(-9, 9.4f, 118);
            RoleUtil.rightBottom = new Vector3(81, 9.4f, -67);
        }
        
        /// <summary>
        /// Clears the saved actor dictionary and resets the actor counter before any role is
        /// created, then gets the shared battle team. It sets up the player and the enemy, loads
        /// both sides, and attaches OnBattleEndCb so the team reports the end of the battle here.
        /// </summary>
        protected virtual void InitRole()
        {
            SaveBattle.GetInstance().GetActorDictionary().Clear();
            Role.Imple.Actor.ResetCount();
            
            battleTeam = IBattleTeamFactory.GetInstance();
            
            SetPlayerRole( UData.BattleData.GetInstance().PlayerState);
            
            // PveLevelID is reset to 0 here, after the player side has been set and before the
            // enemy side is set.
            UData.BattleData.GetInstance().PveLevelID = 0;
            
            SetEnemyRole();
            
            LoadRole();
            
            battleTeam.AttachOnBattleEndCb(OnBattleEndCb);
            battleTeam.ShowLegionRang(ETeamType.eBuilding, EPlayerSide.ePlayerA);
        }
        
        protected virtual void InitCamera()
        {
            // The camera root is the parent of the camera's own object, and the animation roots
            // are attached to it. The camera starts with control and panning off but team dragging
            // on.
            mainCamera = CreateCamera();
            CreateCameraAnimRoot(mainCamera.transform.parent.gameObject);
            EnableCameraControl(false);
            EnablePanCamera(false);
            EnableDragTeam(true);

            isSoldierSelected = false;
            // Move events from OperableCamera are forwarded through OnMoveCamera to this stage's
            // onMoveCameraCb.
            OperableCamera.onMoveCameraCb += OnMoveCamera;
        }
        
        protected virtual void InitUI()
        {
            GUIFrameFact.Build_BattleUI();
        }
        
        /// <summary>
        /// Resets the battle data, then starts a countdown of timeForPrepare seconds that ticks
        /// every 1000 ms and calls OnBattleDataTimeChange. Energy updates stay off for both sides.
        /// Destroy, ReFresh and OnBattleEndCb remove the subscription; removing a delegate that is
        /// not subscribed does nothing in C#.
        /// </summary>
        protected virtual void InitData()
        {
            UData.BattleData.GetInstance().InitData();
            UData.BattleData.GetInstance().ClearTime();
            UData.BattleData.GetInstance().SetTime(timeForPrepare);
            UData.BattleData.GetInstance().CreateDataTimer(1000);
            UData.BattleData.GetInstance().CloseSkillBtnEffect = false;
            UData.BattleData.GetInstance().EnalbeUpdateEnergy(EPlayerSide.ePlayerA, false);
            UData.BattleData.GetInstance().EnalbeUpdateEnergy(EPlayerSide.ePlayerB, false);
            UData.BattleData.GetInstance().onTimerChangeCb += OnBattleDataTimeChange;
            UData.BattleData.GetInstance().InitPlayerPlayModel();

            Logger.LogMsg("BattleData.StageID : " + UData.BattleData.GetInstance().StageID);
        }
        
        protected virtual void InitEffect()
        {
            EffectPlayCenter.GetInstance().RegisterForBattle();
            // These GetInstance calls are made only so the managers exist before the battle needs
            // them.
            MoveArrowEffectMgr.GetInstance();
            EffectNumber.FlyNumMgr.GetInstance();
            deadGoListInstance = DeadGameObjectMgr.GetInstance();
        }
        
        /// <summary>
        /// Returns null and asserts when the scene root is missing. If no camera is cached, it
        /// reuses an object with the camera name or instantiates the battle camera prefab. It takes
        /// the camera from that object's children, sets depth -1 and turns off PanCamera and
        /// ScaleCamera until SetCameraInfo configures them. If a camera is cached, it is only
        /// re-enabled.
        /// </summary>
        protected override Camera CreateCamera()
        {
            if (null == sceneRoot)
            {
                Logger.Assert(false, "BattleRoot not found!");
                return null;
            }

            Transform sceneRootTransform = sceneRoot.transform;

            GameObject cameraGo = null;
            if (null == mainCamera)
            {
                cameraGo = GameObject.Find(cameraName);
                if (null == cameraGo)
                {
                    Res.AssetRef battleCamera = Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/MainCamera_Battle.prefab", true);
                    cameraGo = UnityEngine.Object.Instantiate(battleCamera.Asset) as GameObject;
                    cameraGo.name = cameraName;
                }

                Camera cam = cameraGo.GetComponentInChildren(typeof(Camera)) as Camera;
                cam.depth = -1;

                PanCamera panCamera = cameraGo.GetComponent("PanCamera") as PanCamera;
                panCamera.enabled = false;

                ScaleCamera scaleCamera = cameraGo.GetComponent("ScaleCamera") as ScaleCamera;
                scaleCamera.enabled = false;

                mainCamera = cam;
            }
            else
            {
                mainCamera.enabled = true;
            }
            return mainCamera;
        }
        
        /// <summary>
        /// An attack goal uses the "rightbottom" and "lefttop" markers, and any other goal uses the
        /// markers under "DefMoveRoot". In both cases panning runs from the first marker to the
        /// second, the scale bounds use the same pair, and the starting position is the first
        /// marker. Both components are then restarted with their new targets.
        /// </summary>
        protected virtual void SetCameraInfo()
        {
            if (null == mainCamera)
            {
                return;
            }
            GameObject cameraRoot = GetMainCameraRootGo();
            Transform sceneRootTransform = sceneRoot.transform;
            PanCamera panCamera = cameraRoot.GetComponent("PanCamera") as PanCamera;
            ScaleCamera scaleCamera = cameraRoot.GetComponent("ScaleCamera") as ScaleCamera;

            panCamera.initTransform = sceneRootTransform.FindChild("InitPtTeamA");

            if (UData.BattleData.GetInstance().goalType == EGoal.eAttack)
            {
                panCamera.beginTran = sceneRootTransform.FindChild("rightbottom");
                panCamera.endTran = sceneRootTransform.FindChild("lefttop");
                panCamera.enabled = true;

                scaleCamera.leftTopGo = sceneRootTransform.FindChild("lefttop").gameObject;
                scaleCamera.bottomRightGo = sceneRootTransform.FindChild("rightbottom").gameObject;
                scaleCamera.initPosGo = sceneRootTransform.FindChild("rightbottom").gameObject;
                scaleCamera.enabled = true;
            }
            else
            {
                panCamera.beginTran = sceneRootTransform.FindChild("DefMoveRoot/rightTop");
                panCamera.endTran = sceneRootTransform.FindChild("DefMoveRoot/leftBottom");
                panCamera.enabled = true;

                scaleCamera.leftTopGo = sceneRootTransform.FindChild("DefMoveRoot/leftBottom").gameObject;
                scaleCamera.bottomRightGo = sceneRootTransform.FindChild("DefMoveRoot/rightTop").gameObject;
                scaleCamera.initPosGo = sceneRootTransform.FindChild("DefMoveRoot/rightTop").gameObject;
                scaleCamera.enabled = true;
            }
            panCamera.ReStart(true);
            scaleCamera.ReStart(true);
        }

        /// <summary>
        /// The formation id is fixed at 1, and the two group positions are read from the scene
        /// markers. LoadRole later uses these positions to place both sides.
        /// </summary>
        protected override void InitDefenseInfo()
        {
            base.InitDefenseInfo();
            mCurFormId = 1;
            playerAGroupPos = sceneRoot.transform.FindChild("OffensePos").position;
            playerBGroupPos = sceneRoot.transform.FindChild("DefensePos").position;
        }
        
        protected override void InitOffenseInfo()
        {
            base.InitOffenseInfo();
        }
        
        /// <summary>
        /// Needs sceneRoot, since both animation roots are child objects found by name under it.
        /// </summary>
        protected void CreateCameraAnimRoot(GameObject aCamRoot)
        {
            CameraAnimMgr.InitCamera(aCamRoot);
            CameraAnimRoots.SkillRoot = sceneRoot.transform.FindChild("CameraSkillRoot").gameObject;
            CameraAnimRoots.CommonRoot = sceneRoot.transform.FindChild("CameraAnimRootBattle").gameObject;
        }

        /// <summary>
        /// Tears the battle down after the base stage. It restores the battle and skill time-scale
        /// entries, detaches and destroys the battle team, releases effects, UI, arrows and dead
        /// objects, and removes every handler that Start, InitData and Play registered. It also
        /// restarts the marquee and puts the network reminder mode back to normal.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            AudioMgr.GetInstance().Stop();
            IGameNetFactory.GetInstance().ChangeRemindMode(ENetRemindMode.eNormal);

            GameClock.GetInstance().ReSetUnityTimeScale(EScaleTimeType.eBattle);
            GameClock.GetInstance().ReSetCSharpTimeScale(EScaleTimeType.eBattle);

            IBattleTeamFactory.GetInstance().ClearOnBattleEndCb();
            IBattleTeamFactory.GetInstance().Destroy();
            battleTeam = null;

            if (GroupBlood.GetInstance() != null)
            {
                GroupBlood.GetInstance().InitAfterDestroy();
            }

            UData.BattleData.GetInstance().Destroy();
            GUIFrameFact.Destroy_BattleUI();

            EffectPlayCenter.GetInstance().UnregisterForBattle();

            onMoveCameraCb = null;

            // Covers a teardown where InitEffect never ran, so the dead-object manager is still
            // asked to release its objects.
            if (null == deadGoListInstance)
            {
                deadGoListInstance = DeadGameObjectMgr.GetInstance();
            }
            deadGoListInstance.ReleaseAllGo();

            timer = null;

            EnableCameraControl(false);
            
            UData.BattleData.GetInstance().onTimerChangeCb -= OnBattleDataTimeChange;
            
            EffectEnergySteamMgr.GetInstance().Release();
            EffectNumber.FlyNumMgr.GetInstance().Release();
            TeamBlood.GetInstance().Clear();
            
            MoveArrowEffectMgr.GetInstance().Destroy();
            
            DragCameraSign.GetInstance().ReleaseAsset();
            DestroyForm();

            IEventFactory.GetInstance().UnregisterEvent((int)Util.EEventID.eSkillBegin, SkillBegin);
            IEventFactory.GetInstance().UnregisterEvent((int)Util.EEventID.eSkillEnd, SkillEnd);
            
            UIWeather.GetInstance().Release();

            EventSystem.Instance().UnregistEventListener("updataAfterBattle", ChangeState2End);

            MarqueeData.GetInstance().StartMarquee();
            GameClock.GetInstance().ReSetUnityTimeScale(EScaleTimeType.eSkill);
            GameClock.GetInstance().ReSetCSharpTimeScale(EScaleTimeType.eSkill);

            UnregisterBattleEffectEvent();
        }

        /// <summary>
        /// Rebuilds the battle in place: it tears down much as Destroy does, resets the follow
        /// camera and clears mainCamera, so that CreateCamera runs its lookup or instantiate path
        /// again, then calls Start(null). BattleData.ReFresh receives the message before the UI is
        /// rebuilt.
        /// </summary>
        public override void ReFresh(string msg = null)
        {
            AudioMgr.GetInstance().Stop();
            int stageId = UData.BattleData.GetInstance().StageID;
            
            GameClock.GetInstance().ReSetUnityTimeScale(EScaleTimeType.eBattle);
            GameClock.GetInstance().ReSetCSharpTimeScale(EScaleTimeType.eBattle);
            
            IBattleTeamFactory.GetInstance().ClearOnBattleEndCb();
            IBattleTeamFactory.GetInstance().Destroy();
            
            if (GroupBlood.GetInstance() != null)
            {
                GroupBlood.GetInstance().InitAfterDestroy();
            }

            int codeId = UData.BattleData.GetInstance().cardId;
            UData.BattleData.GetInstance().ReFresh(msg);
            
            onMoveCameraCb = null;
            
            GUIFrameFact.Destroy_BattleUI();

            EffectPlayCenter.GetInstance().UnregisterForBattle();

            if (null == deadGoListInstance)
            {
                deadGoListInstance = DeadGameObjectMgr.GetInstance();
            }
            deadGoListInstance.ReleaseAllGo();

            FollowTargetCamera ftc = GetCameraParentComp(typeof(FollowTargetCamera)) as FollowTargetCamera;
            // The cast result is used without a null check, so the camera parent has to carry a
            // FollowTargetCamera here.
            ftc.ReSet();
            EnableCameraControl(false);

            battleTeam = null;
            timer = null;
            mainCamera = null;

            EffectNumber.FlyNumPool.GetInstance().Release();
            TeamBlood.GetInstance().Clear();
            
            MoveArrowEffectMgr.GetInstance().ReleaseAllArrowEffect();

            GameClock.GetInstance().ReSetUnityTimeScale(EScaleTimeType.eSkill);
            GameClock.GetInstance().ReSetCSharpTimeScale(EScaleTimeType.eSkill);

            IEventFactory.GetInstance().UnregisterEvent((int)Util.EEventID.eSkillBegin, SkillBegin);
            IEventFactory.GetInstance().UnregisterEvent((int)Util.EEventID.eSkillEnd, SkillEnd);
            EventSystem.Instance().UnregistEventListener("updataAfterBattle", ChangeState2End);
            UnregisterBattleEffectEvent();
            UData.BattleData.GetInstance().onTimerChangeCb -= OnBattleDataTimeChange;

            Start(null);
        }
        
        /// <summary>
        /// Freezes the battle: sound, teams and battle data stop, and listeners on onStopAllCb run.
        /// Skill use, team dragging and panning are then switched off.
        /// </summary>
        public virtual void StopAll()
        {
            Logger.LogMsg(" StageBattle StopAll! ");
            SoundMgr.GetInstance().StopAll();
            IBattleTeamFactory.GetInstance().StopAll();
            UData.BattleData.GetInstance().StopAll();
            if (onStopAllCb != null)
            {
                onStopAllCb();
            }

            EnableUseSkill(false);
            EnableDragTeam(false);
            EnablePanCamera(false);
        }
        
        /// <summary>
        /// During Prepare a request to enable control is refused: camera control stays off and the
        /// PanCamera component is disabled. Any other request is passed straight through.
        /// </summary>
        public virtual void ChangeCameraControl(bool flag)
        {
            if (flag)
            {
                if (state == StageBattleState.eStatePrepare)
                {
                    EnableCameraControl(false);
                    EnableComponent("PanCamera", false);//手机拖动地图
                    return;
                }
            }
            EnableCameraControl(flag);
        }
        
        /// <summary>
        /// Forwards enable to the auto-move component when it exists, and destroys any ScaleCamera
        /// on the camera root at once. User input and battle-frame UI input are turned off whatever
        /// enable is.
        /// </summary>
        public virtual void EnableAllInput(bool enable)
        {
            GameObject cameraRoot = GetMainCameraRootGo();
            PanCameraOnBattle_AutoMove autoMove = cameraRoot.GetComponent("PanCameraOnBattle_AutoMove") as PanCameraOnBattle_AutoMove;
            if (null != autoMove)
            {
                autoMove.EnableOperation(enable);
            }
            ScaleCamera scaleCamera = cameraRoot.GetComponent("ScaleCamera") as ScaleCamera;
            if (null != scaleCamera)
            {
                GameObject.DestroyImmediate(scaleCamera);
            }

            //这两行可以搁置
            EnableUserInput(false);
            EnableUIInput(false);
        }
        
        /// <summary>
        /// The battle frame is cast without a null check, so it has to be registered with the frame
        /// manager.
        /// </summary>
        public virtual void EnableUIInput(bool enable)
        {
            StageBattleFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageBattleFrame) as StageBattleFrame;
            frame.EnableBattleInput(enable);
        }
        
        public virtual void EnableAllUIInput(bool enable)
        {
            UIUtil.EnableUIInput(enable);
        }
        
        /// <summary>
        /// If the card-fight feature is unlocked, it is opened first. On the first use an assistant
        /// dialogue comes first, and AssistantDialogueEndCB opens the frame. Otherwise the frame
        /// opens now and its close calls OnCardFightOver. A locked feature or a missing frame
        /// leaves bShowCardFight false and goes straight to OnCardFightOver.
        /// </summary>
        public virtual void PreparePlay()
        {
            bool bShowCardFight = false;//是否显示启航界面

            //验证是否第一次显示启航界面
            int unlockLevel = 0;
            bShowCardFight = UData.Formula_cs.IsFeatureUnlock((int)UData.EHomeFeature.eBattleCardFight, out unlockLevel);
            if (bShowCardFight)
            {
                if (UData.LocalUserData.GetInstance().IsFirstClickFeature(UData.EHomeFeature.eBattleCardFight))
                {
                    int assitantMsg = UData.Formula_cs.GetFeatureUnlockTutorialMsg(UData.EHomeFeature.eBattleCardFight);
                    UI.Frame.UICommonUtil.ShowAssistant(assitantMsg, true);
                    DialogueSystem.Def.DialogueSystemEventMgr.onAssistantDialogueEndCB = AssistantDialogueEndCB;
                }
                else
                {
                    // The card-fight result arrives as an event before the frame closes;
                    // OnCardFightEnd unregisters itself after one result.
                    IEventFactory.GetInstance().RegisterEvent((int)Util.EEventID.eCardFightEnd, OnCardFightEnd);
                    UI.Frame.CardFightFrame cardFightFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardFightFrame) as UI.Frame.CardFightFrame;
                    if (cardFightFrame != null)
                    {
                        cardFightFrame.onFrameDeactive = OnCardFightOver;
                        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCardFightFrame);
                        bShowCardFight = true;
                    }
                    else
                    {
                        Logger.Assert(false, " PreparePlay! cardFightFrame Null! ");
                        bShowCardFight = false;
                    }
                }
            }

            //启航
            if (!bShowCardFight)
            {
                OnCardFightOver();
            }
        }
        
        /// <summary>
        /// Clears its own dialogue callback, tells the server the feature has been used, then opens
        /// the card-fight frame with the same result handler and close handler as the direct path.
        /// </summary>
        private void AssistantDialogueEndCB()
        {
            DialogueSystem.Def.DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            UI.Frame.UICommonUtil.NoticeServerFirstClickNewFeature(UData.EHomeFeature.eBattleCardFight);

            UI.Frame.CardFightFrame tmpFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardFightFrame) as UI.Frame.CardFightFrame;
            if (tmpFrame != null)
            {
                IEventFactory.GetInstance().RegisterEvent((int)Util.EEventID.eCardFightEnd, OnCardFightEnd);
                tmpFrame.onFrameDeactive = OnCardFightOver;
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCardFightFrame);
            }
            else
            {
                Logger.Assert(false, " PreparePlay! cardFightFrame Null! ");
            }
        }
        
        /// <summary>
        /// Switches to the battle frame, removes the camera clamp offset, and ends soldier
        /// placement. It then looks for the first player A legion with ids 1 to 5. With none found,
        /// it calls Play at once and saves the formation. Otherwise it sends Event_BattleStart
        /// aimed at that legion's first hero-team member, and the sequence's callback calls Play.
        /// </summary>
        private void OnCardFightOver()
        {
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eStageBattleFrame);

            SetOperableClampOffsetType(EClampOffsetType.eNone);

            DestroySelectedEffect();
            EndPrepareSoldier();

            Util.Event_BattleStart evt = new Util.Event_BattleStart();

            // mainCamera must already be set; its parent is the camera root that the start
            // sequence moves.
            evt.cameraRoot = mainCamera.transform.parent.gameObject;
            Legion leg = null;
            for (int i = 1; i <= 5; ++i)
            {
                leg = GetLegionById(EPlayerSide.ePlayerA, i);
                if (leg != null)
                {
                    break;
                }
            }
            if (null == leg)
            {
                OnBattleStartEventEnd();
                SaveCurForm(EPlayerSide.ePlayerA);
                return;
            }
            evt.legionRoleData = UData.BattleData.GetInstance().playerRoleDic[leg.LegionId];
            evt.targetLegionGo = leg.HeroTeam.GetMemberList()[0].GetGameObject();
            evt.onBacktToNormalEndCb = OnBattleStartEventEnd;
            IEventFactory.GetInstance().SendEvent(evt);
        }
        
        /// <summary>
        /// Unregisters first, so each registration handles exactly one result. A winner of
        /// ePlayerCount means no winner: only a warning is logged and no properties change.
        /// Otherwise the winner's properties are refreshed from the passive-skill values in the
        /// event.
        /// </summary>
        private void OnCardFightEnd(EventDataBase eData)
        {
            IEventFactory.GetInstance().UnregisterEvent((int)Util.EEventID.eCardFightEnd, OnCardFightEnd);
            if (null == eData)
            {
                Logger.LogError(" OnCardFightEnd  EventDataBase is Null! ");
                return;
            }
            Util.Event_CardFightEnd evt = (Util.Event_CardFightEnd)eData;
            if (evt.winSide == EPlayerSide.ePlayerCount)
            {
                Logger.LogWarning(" Send Error! No on Win! ");
            }
            else
            {
                if (battleTeam == null)
                {
                    battleTeam = IBattleTeamFactory.GetInstance();
                }
                float[] proArray = UData.Formula_cs.GetBasePropertyProByPassiveSkill(evt.proPro);
                battleTeam.FreshProperty(evt.winSide, proArray);
            }
        }
        
        /// <summary>
        /// Records the start time for the recording and marks this as a live battle. It turns on
        /// camera, pan and skill input, and resets the countdown to timeForBattle, 120 seconds by
        /// default. The team fights in the stored fightState, Defense or otherwise Offense. Only
        /// then does the state become Battle, and counter indicators are shown from this point on.
        /// </summary>
        protected virtual void Play()
        {
            SaveBattle.GetInstance().SetStartTime(Time.time);
            SaveBattle.GetInstance().SetIsPlayBack(false);

            EnableCameraControl(true);
            EnablePanCamera(true);
            EnableUseSkill(true);
            UData.BattleData.GetInstance().SetTime(timeForBattle);
            UData.BattleData.GetInstance().Play();

            battleTeam.Fight();
            if(UData.BattleData.GetInstance().fightState == BattleTeam.EFightState.eDefense)
            {
                battleTeam.Defense();
            }
            else
            {
                battleTeam.Offense();
            }

            ChangeState(StageBattleState.eStateBattle);//init and change state

            RegisterBattleEffectEvent();

            // On the first visit to the attack-and-defend feature, an Event_DefendTower goes out
            // 3000 ms after the battle starts.
            if (LocalUserData.GetInstance().IsFirstClickFeature(UData.EHomeFeature.eAttackNDefend))
            {
                int timerId = 0;
                TimerFactory.GetInstance().CreateAndStart(3000, ShowAttackNDefend, out timerId, false, false, true);
            }
        }

        private void ShowAttackNDefend()
        {
            Util.Event_DefendTower tmpEvt = new Util.Event_DefendTower();
            IEventFactory.GetInstance().SendEvent(tmpEvt);
        }

        private void RegisterBattleEffectEvent()
        {
            IEventFactory.GetInstance().RegisterEvent((int)Util.EEventID.eEventShowCounter, OnShowCounterIndicator);
        }

        private void UnregisterBattleEffectEvent()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)Util.EEventID.eEventShowCounter, OnShowCounterIndicator);
        }
        
        /// <summary>
        /// Looks the component up on the parent of the camera object; returns null while no camera
        /// exists.
        /// </summary>
        public Component GetCameraParentComp(Type compType)
        {
            if (null != mainCamera)
            {
                return mainCamera.gameObject.transform.parent.GetComponent(compType);
            }
            return null;
        }
        
    
        protected override void OnSaveFormOk(bool isOk)
        {
        }
        

        public void InitOperableCameraClampOffset(OperableCamera operable, GameObject top,
            GameObject leftTop, GameObject leftBottom, GameObject rightTop, GameObject rightBottom)
        {
            operable.InitClampOffset(top, leftTop, leftBottom, rightTop, rightBottom);
        }
        
        /// <summary>
        /// Does nothing before a camera exists. After that it applies the same clamp type to both
        /// pan and scale, and both components must be present on the camera parent.
        /// </summary>
        public void SetOperableClampOffsetType(EClampOffsetType cType)
        {
            if (null != mainCamera)
            {
                PanCamera panCamera = GetCameraParentComp(typeof(PanCamera)) as PanCamera;
                ScaleCamera scaleCamera = GetCameraParentComp(typeof(ScaleCamera)) as ScaleCamera;
                panCamera.SetClampType(cType);
                scaleCamera.SetClampType(cType);
            }
        }
        
        /// <summary>
        /// Plays the named animation found under "CameraAnimRootBattle" and returns its length in
        /// milliseconds. User input and camera control stay off until a timer of that length calls
        /// OnPlayCameraAnimEnd. The child must exist, or .gameObject throws.
        /// </summary>
        public int PlayCameraAnim(string cameraAnimName)
        {
            GameObject go = sceneRoot.transform.FindChild("CameraAnimRootBattle/" + cameraAnimName).gameObject;
            int time = CameraAnimMgr.GetInstance().Play(go, string.Empty);
            int timerId = -1;
            TimerFactory.GetInstance().Create(time, OnPlayCameraAnimEnd, out timerId, false, true, true);
            TimerFactory.GetInstance().Start(timerId);

            EnableUserInput(false);
            EnableCameraControl(false);

            return time;
        }

        private void OnPlayCameraAnimEnd()
        {
            EnableUserInput(true);
            EnableCameraControl(true);
        }

        public void OnMoveCamera(GameObject cameraRoot)
        {
            if (onMoveCameraCb != null)
            {
                onMoveCameraCb(cameraRoot);
            }
        }
        
        public void DeactiveCurBattleFrame()
        {
            ReFreshBattleFrame(false);
        }
        
        public void ActiveCurBattleFrame()
        {
            ReFreshBattleFrame(true);
        }
        
        /// <summary>
        /// Chooses the frame from the state: Prepare uses the preparation frame and Battle uses the
        /// battle frame. In End, activating does nothing and deactivating is sent with eNone. Any
        /// other state asserts and falls through with eNone.
        /// </summary>
        protected virtual void ReFreshBattleFrame(bool active)
        {
            GUIFrameID frId = GUIFrameID.eNone;
            switch (GetCurState())
            {
                case StageBattleState.eStatePrepare:
                    frId = GUIFrameID.eStageBattleFrameEm;
                    break;
                case StageBattleState.eStateBattle:
                    frId = GUIFrameID.eStageBattleFrame;
                    break;
                case StageBattleState.eStateEnd:
                    if (active)
                    {
                        return;
                    }
                    else
                    {
                        frId = GUIFrameID.eNone;
                    }
                    break;
                default:
                    Logger.Assert(false, "Not Found frameId of state:>>" + GetCurState().ToString());
                    break;
            }

            if (active)
            {
                GUIFrameMgrFactory.GetInstance().Active((int)frId);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)frId, true);
            }
        }
        
        /// <summary>
        /// These holder and flag calls do nothing while no battle team exists; HoldActorNeedHidden
        /// also passes the current camera root position.
        /// </summary>
        public void HoldActorNeedHidden(GameObject centerGo, Vector3 forward)
        {
            if (battleTeam == null)
            {
                return;
            }
            battleTeam.HoldActorNeedHidden(centerGo, forward, GetMainCameraRootGo().transform.position);
        }
        
        public void HiddenHolder()
        {
            if (battleTeam == null)
            {
                return;
            }
            battleTeam.HiddenHolder();
        }

        public void HiddenAllFlag(bool hidden)
        {
            if (battleTeam == null)
            {
                return;
            }
            battleTeam.HiddenAllFlag(hidden);
        }
        
        public void ShowHolder()
        {
            if (battleTeam == null)
            {
                return;
            }
            battleTeam.ShowHolder();
        }
        
        /// <summary>
        /// Runs when the battle team reports the end. It stops the battle data and works out
        /// victory and the gold cut. It raises the local level by one when the stored experience
        /// allows an upgrade. Then it applies gold and experience locally in single-player mode, or
        /// reports to the server otherwise. Finally it stops the countdown handler, battle sounds
        /// and camera control, and gives UI input back.
        /// </summary>
        protected virtual void OnBattleEndCb(EPlayerSide side)
        {
            UData.BattleData.GetInstance().BattleEnd();
            
            int cutGold = 0;
            bool isVictory = UData.BattleData.GetInstance().CalculateResult(ref cutGold);
            // curLevel keeps the level before any upgrade, because the local level may be raised
            // by one just below.
            UData.BattleData.GetInstance().curLevel = UData.LocalUserData.GetInstance().userListData.level;
            
            bool levelUped = UData.Formula_cs.CanPlayerUpgrade(UData.BattleData.GetInstance().curLevel, UData.LocalUserData.GetInstance().userListData.exp);
            if (levelUped)
            {
                UData.LocalUserData.GetInstance().userListData.level += 1;
            }

            if (SysUtil.isSingle)
            {
                UData.BattleData.GetInstance().SetUserGoldAndExp();
            }
            else
            {
                UData.BattleData.GetInstance().NotificationServer(isVictory, cutGold);
            }
            UData.BattleData.GetInstance().onTimerChangeCb -= OnBattleDataTimeChange;
            SoundMgr.GetInstance().StopBattleSE();

            EnableCameraControl(false);

            MoveArrowEffectMgr.GetInstance().Destroy();

            EnableUIInput(true);
        }
        
        /// <summary>
        /// Handler for the "updataAfterBattle" event; it moves to End, and ChangeState then decides
        /// whether a story comes before onChangeStateCb.
        /// </summary>
        public void ChangeState2End(EventBase eb)
        {
            ChangeState(StageBattleState.eStateEnd);
        }
        
        protected override void LoadRole()
        {
            LoadRole(NeedForRole.playerAState, NeedForRole.playerBState, NeedForRole.playerAGroupPos, NeedForRole.playerBGroupPos);
        }
        
        /// <summary>
        /// Places both sides, sets their group states, loads player A's buildings for the current
        /// form, and then player A's teams. Player B uses the stage id in single-player mode and
        /// level id 0 otherwise.
        /// </summary>
        protected virtual void LoadRole(EGroupState ourState, EGroupState enemyState, Vector3 ourPos, Vector3 enemyPos)
        {
            battleTeam.SetPlayerPos(EPlayerSide.ePlayerA, ourPos);
            battleTeam.SetPlayerPos(EPlayerSide.ePlayerB, enemyPos);
            
            battleTeam.SetPlayerFightState(EPlayerSide.ePlayerA, ourState);
            battleTeam.SetPlayerFightState(EPlayerSide.ePlayerB, enemyState);
            
            LoadPlayerABuilding(EPlayerSide.ePlayerA, mCurFormId);

            AutoLoadPlayAInfo();
            
            int levelId = -1;
            if (SysUtil.isSingle)
            {
                levelId = UData.BattleData.GetInstance().StageID;
            }
            else
            {
                levelId = 0;
            }

            LoadPlayerBInfo(UData.BattleData.GetInstance().stageType, EPlayerSide.ePlayerB, levelId);
        }
        
        /// <summary>
        /// Adds reinforcement teams to player A at zero positions; does nothing without a battle
        /// team.
        /// </summary>
        public virtual void ReliefTroopGo(Formation.Mgr.TeamData[] td)
        {
            if (battleTeam != null)
            {
                battleTeam.AddPlayerRoleTroopTeams(EPlayerSide.ePlayerA, td, Vector3.zero, Vector3.zero);
            }
        }
        
        /// <summary>
        /// Works only in Battle and with a battle team. The chosen mode is stored in BattleData
        /// before the team acts on it, and Play reads the same field when it starts. An unknown
        /// command asserts and changes nothing.
        /// </summary>
        public void CollectiveCmd(string command)
        {
            if (state == StageBattleState.eStateBattle)
            {
                if (battleTeam != null)
                {
                    switch (command)
                    {
                        case "Offense":
                            UData.BattleData.GetInstance().fightState = BattleTeam.EFightState.eOffense;
                            battleTeam.Offense();
                            break;
                        case "Defense":
                            UData.BattleData.GetInstance().fightState = BattleTeam.EFightState.eDefense;
                            battleTeam.Defense();
                            break;
                        case "GoHome":
                            UData.BattleData.GetInstance().fightState = BattleTeam.EFightState.eGoHome;
                            battleTeam.GoHome();
                            break;
                        default:
                            Logger.Assert(false, " command not found for CollectiveCmd! cmd:" + command);
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Obtains the shared battle team first if needed, so callers may use this before InitRole
        /// has run.
        /// </summary>
        public Legion GetLegionById(EPlayerSide side, int id)
        {
            if (battleTeam == null)
            {
                battleTeam = IBattleTeamFactory.GetInstance();
            }
            return battleTeam.GetLegionById(side, id);
        }
        
        /// <summary>
        /// Spy and Em each play their own camera animation and cache their boundary root the first
        /// time it is found by name. The five boundary markers under that root then clamp both pan
        /// and scale. Any other state, or a root that is not found, leaves the clamps as they are.
        /// </summary>
        public void OnSpyClick(EBattleEmFrameState aState)
        {
            PanCamera tempPc = GetCameraParentComp(typeof(PanCamera)) as PanCamera;
            ScaleCamera tempSc = GetCameraParentComp(typeof(ScaleCamera)) as ScaleCamera;
                
            GameObject root = null;

            switch (aState)
            {
            case EBattleEmFrameState.eSpy:
                PlayCameraAnim("BattleSpy");
                if (null == spyMoveAwlRoot)
                {
                    spyMoveAwlRoot = GameObject.Find("MoveAwlRoot_Spy");
                }
                root = spyMoveAwlRoot;
                break;
            case EBattleEmFrameState.eEm:
                PlayCameraAnim("BattleEm");
                
                if (null == emMoveAwlRoot)
                {
                    emMoveAwlRoot = GameObject.Find("MoveAwlRoot");
                }
                root = emMoveAwlRoot;
                break;
            default:
                break;
            }
  
            if (null != root)
            {
                GameObject top = root.transform.FindChild("Top").gameObject;
                GameObject leftTop = root.transform.FindChild("LeftTop").gameObject;
                GameObject leftBottom = root.transform.FindChild("LeftBottom").gameObject;
                GameObject rightTop = root.transform.FindChild("RightTop").gameObject;
                GameObject rightBottom = root.transform.FindChild("RightBottom").gameObject;

                InitOperableCameraClampOffset(tempPc, top, leftTop, leftBottom, rightTop, rightBottom);
                InitOperableCameraClampOffset(tempSc, top, leftTop, leftBottom, rightTop, rightBottom);
            }
        }
        
        protected virtual void OnBattleStartEventEnd()
        {
            Play();
        }
        
        /// <summary>
        /// Ignored once the battle has ended; otherwise it tries a hero skill and also passes the
        /// selection to the base stage.
        /// </summary>
        public void OnSelectedType(String msg, GameObject btnGo, Vector3 btnPos)
        {
            if (state != StageBattleState.eStateEnd)
            {
                UseHeroSkill(msg, btnGo, btnPos);
                base.OnSelectedType(msg, btnGo, btnPos);
            }
        }
        
        /// <summary>
        /// Allowed only when the id names a known player role, game time is not paused, meaning the
        /// C# time scale is not 0, and skill use is switched on.
        /// </summary>
        protected virtual bool EnableUseHeroSkill(int btnId)
        {
            if (UData.BattleData.GetInstance().playerRoleDic.ContainsKey(btnId))
            {
                if (GameClock.GetInstance().GetCSharpTimeScale() != 0)
                {
                    if (GetEnableUseSkill())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        protected virtual bool GetEnableUseSkill()
        {
            return enableUseSkill;
        }
        
        protected virtual void EnableUseSkill(bool enable)
        {
            enableUseSkill = enable;
        }
        
        /// <summary>
        /// msg must parse as the legion id of the button. The skill goes ahead only in Battle, when
        /// EnableUseHeroSkill agrees and, unless force is set, when player A has enough energy for
        /// the skill. The legion must also be alive, have a hero object and allow skills. The
        /// button's screen position is projected to the ground as the start point. The skill is
        /// then sent as Event_HeroSkill, and its state changes come back to OnSkillStateChangeCb.
        /// </summary>
        public virtual void UseHeroSkill(string msg, GameObject btnGo, Vector3 btnPos, bool force = false)
        {
            if (state == StageBattleState.eStateBattle)
            {
                int skillTeamId = -1;
                if (!int.TryParse(msg, out skillTeamId))
                {
                    return;
                }

                bool enableUseSkill = EnableUseHeroSkill(skillTeamId);
                
                if (enableUseSkill)
                {
                    UData.RoleData roleDat = UData.BattleData.GetInstance().playerRoleDic[skillTeamId];
                    if (roleDat != null)
                    {
                        if (!force)
                        {
                            float needPoitn = UData.BattleData.GetInstance().mLegionDataDic[skillTeamId].skillData.skill_point;
                            Logger.LogWarning(" --------------------------UseHeroSkill-------- : Cost : " + needPoitn.ToString());
                            bool enough = UData.BattleData.GetInstance().EnergyDotEnough(EPlayerSide.ePlayerA, needPoitn);
                            if (!enough)
                            {
                                //not enough energy
                                return;
                            }
                        }

                        int cardId = roleDat.cardListData.id;
                        Vector3 startPos = Vector3.zero;
                        // If the projection fails, startPos stays Vector3.zero.
                        ScreenPos2GroundPos(btnPos, out startPos);
                        
                        //得到Legion
                        Legion legion = null;
                        if (battleTeam != null)
                        {
                            legion = battleTeam.GetLegionById(EPlayerSide.ePlayerA, skillTeamId);
                            if (!legion.IsAlive() || legion.GetHeroGameObject() == null || !legion.GetHeroTeam().EnableUseSkill())
                            {
                                return;
                            }
                            GameObject actor = legion.GetHeroGameObject().GetGameObject();
                            if (null != actor)
                            {
                                int skillid = roleDat.roleHeroInfo.skill_id;
                                Logger.LogMsg("----------------hero skill_id ::))" + skillid.ToString());
                                EffectParas ep = new EffectParas(startPos, actor, btnPos, 2f, 2f, null);
                                ep.btnGo = btnGo;
                                Util.Event_HeroSkill heroSkillEvt = new Util.Event_HeroSkill();
                                heroSkillEvt.ep = ep;
                                heroSkillEvt.skill_id = skillid;
                                heroSkillEvt.Legion = legion;
                                heroSkillEvt.roleData = roleDat;
                                heroSkillEvt.actor = legion.GetHeroGameObject();
                                heroSkillEvt.onChangeSkillState = OnSkillStateChangeCb;
                                IEventFactory.GetInstance().SendEvent(heroSkillEvt);
                            }
                        }
                    }
                }
            }

        }
        
        /// <summary>
        /// The branch is chosen from the static SkillBase.state, which replaces the passed
        /// skillState. Running hides the battle frame and locks the camera through OnPlaySkill, and
        /// Idle undoes that through OnSkillEndCb. No target, or overheating, only shows a tip.
        /// </summary>
        public virtual void OnSkillStateChangeCb(Skill.SkillBase skill, Skill.ESkillState skillState)
        {
            skillState = Skill.SkillBase.state;
            if (skillState == Skill.ESkillState.eIdle)
            {
                OnSkillEndCb();
            }
            else if (skillState == Skill.ESkillState.eRunning)
            {
                OnPlaySkill();
            }
            else if (skillState == Skill.ESkillState.eNoSkillTarget)
            {
                MessageBox.Show(MLan.MLangMgr.Inst().GetTextByAlias("no_target"), EMsgBoxType.eTips, null, null);
            }
            else if (skillState == Skill.ESkillState.eOverHeating)
            {
                MessageBox.Show("OverHeating!", EMsgBoxType.eTips, null, null);
            }
        }
        
        /// <summary>
        /// Leaves team selection first so the drag target is reset, then locks the camera and hides
        /// the current frame while the skill plays; OnSkillEndCb restores them.
        /// </summary>
        public virtual void OnPlaySkill()
        {
            if(is_selectTeamMode)
            {
                OnExitSelectedTeam();
            }

            EnableCameraControl(false);
            EnablePanCamera(false);
            DeactiveCurBattleFrame();
        }
        
        public virtual void OnSkillEndCb()
        {
            EnableCameraControl(true);
            EnablePanCamera(true);
            ActiveCurBattleFrame();
            
            UData.BattleData.GetInstance().FreshAutoUseSkill();
        }
        
        public override void EnablePanCamera(bool enable)
        {
            base.EnablePanCamera(enable);
        }
        
        public override void EnableCameraControl(bool enable)
        {
            base.EnableCameraControl(enable);
        }
        
        /// <summary>
        /// Returns false when no battle team exists; otherwise it returns the team's result and
        /// raises onLoadNextWave only when that result is true.
        /// </summary>
        public virtual bool LoadNextWave(EPlayerSide side)
        {
            if (battleTeam != null)
            {
                bool isSuc = battleTeam.LoadNextWave(side);
                if (isSuc)
                {
                    if (onLoadNextWave != null)
                    {
                        onLoadNextWave();
                    }
                }
                return isSuc;
            }
            return false;
        }
        
        /// <summary>
        /// Paired with OnUseMainCamera_End: user input, camera control and panning are switched off
        /// here and back on there, and any team selection is ended first.
        /// </summary>
        public virtual void OnUseMainCamera_Begin()
        {
            if(is_selectTeamMode)
            {
                OnExitSelectedTeam();
            }

            EnableUserInput(false);
            EnableCameraControl(false);
            EnablePanCamera(false);
        }
        
        public virtual void OnUseMainCamera_End()
        {
            EnableUserInput(true);
            EnablePanCamera(true);
            EnableCameraControl(true);
        }

        public void LoadPlayerBInfo(UData.ELevelType aStageType, EPlayerSide side, int id)
        {
            battleTeam.LoadPlayerBInfo(aStageType, side, id);
        }
        
        /// <summary>
        /// Records how many teams the current form holds, then loads player A's teams for that
        /// form; does nothing without a battle team.
        /// </summary>
        public void AutoLoadPlayAInfo()
        {
            if (battleTeam != null)
            {
                int formId = mCurFormId;
                curTeamCount = UData.BattleData.GetInstance().GetPlayerFormDic(formId).Count;
                
                battleTeam.SetCurFormId(EPlayerSide.ePlayerA, formId);
                battleTeam.LoadPlayerRole(EPlayerSide.ePlayerA, formId);
            }
        }
        
        /// <summary>
        /// Positions from the playback formation are set only when the team is created here; an
        /// existing team keeps its positions and only loads the recorded teams.
        /// </summary>
        public void LoadPlayerInfoFromPlayBack()
        {
            if (battleTeam == null)
            {
                battleTeam = IBattleTeamFactory.GetInstance();
                battleTeam.SetPlayerPos(EPlayerSide.ePlayerA, SaveBattle.GetInstance().GetPlayBackFormation().GetGroupAPos());
                battleTeam.SetPlayerPos(EPlayerSide.ePlayerB, SaveBattle.GetInstance().GetPlayBackFormation().GetGroupBPos());
            }
            battleTeam.LoadPlayerInfoFromPlayBack(SaveBattle.GetInstance().GetPlayBackFormation());
        }

        private void Move2Pos(EPlayerSide side, Vector3 targetPos)
        {
            battleTeam.Move2Pos(side, targetPos);
        }

        private void MoveToPos(EPlayerSide side, RoleMoveTarget moveTarget)
        {
            battleTeam.MoveToPos(side, moveTarget);
        }

        private void Move2Direction(EPlayerSide side, Vector3 targetDirection)
        {
            battleTeam.Move2Direction(side, targetDirection);
        }

        /// <summary>
        /// Fails, and logs, when no battle team exists or it has no team ready to fight;
        /// OnPrepareTimeOver uses this to choose between auto play and losing on time.
        /// </summary>
        public bool ReadyPlay()
        {
            if (battleTeam == null || !battleTeam.IsReadyForFight())
            {
                Logger.LogMsg("There is no team to fight ! !###");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Steps the play model to the next value when a change is allowed. Landing on eAuto2x
        /// needs the eFightUp1 feature unlocked, and switches to eAuto1. Landing on eManual
        /// switches to manual. Any other value leaves the model as it is. The battle C# time scale
        /// is then set to 1, and soldier speeds are refreshed.
        /// </summary>
        public void SpeedUp()
        {
            if (!UData.BattleData.GetInstance().EnableChangePlayModel(true))
            {
                return;
            }

            UData.EPlayerPlayModel curMode = UData.BattleData.GetInstance().GetPlayModel();
            int iCurMode = (int)curMode;
            int newTimeScale = 1;

            ++iCurMode;
            if(iCurMode == (int)UData.EPlayerPlayModel.eAuto2x)
            {
                if (!UI.Frame.UICommonUtil.UnlockNewFeature(UData.EHomeFeature.eFightUp1, true))
                {
                    return;
                }
                UData.BattleData.GetInstance().SwitchPlayModel(UData.EPlayerPlayModel.eAuto1);
                newTimeScale = 1;
            }
            else if ((int)UData.EPlayerPlayModel.eManual == iCurMode)
            {
                UData.BattleData.GetInstance().SwitchPlayModel(UData.EPlayerPlayModel.eManual);
                newTimeScale = 1;
            }
            GameClock.GetInstance().SetCSharpTimeScale(EScaleTimeType.eBattle, newTimeScale);
            ChangeAllSoldierSpeed();
        }
        
        public void ChangeAllSoldierSpeed()
        {
            if (battleTeam != null)
            {
                battleTeam.ChangeAllSoldierSpeed();
            }
        }
        
        /// <summary>
        /// Returns the point 5 units in front of the hero; a hero at (2, 0, 3) facing +z gives (2,
        /// 0, 8).
        /// </summary>
        public Vector3 CalculateSkillPos(GameObject hero)
        {
            return hero.transform.forward.normalized * 5 + hero.transform.position;
        }
        
        /// <summary>
        /// The battle team fills the target list for the new skill, and the skill manager then uses
        /// the skill on those targets.
        /// </summary>
        public void PlayerUseSkill(int skillId)
        {
            Player.PlayerSkill skill = Player.PlayerSkillFactory.GetInstance().CreatePlayerSkill(skillId);
            
            List<Role.ITargetActor> targetList = new List<Role.ITargetActor>();

            battleTeam.RequireSkillTarget(skill, ref targetList);
            
            Player.PlayerSkillMgr.GetInstance().UseSkill(skill, targetList);
        }
        
        public void UseSkill(int skillId, EffectParas ep)
        {
        }
        
        /// <summary>
        /// Acts only while pressing is set, and clears the flag and the timer id before forwarding
        /// the stored ground point, so a second call does nothing.
        /// </summary>
        private void OnPressTimeOver()
        {
            if (pressing)
            {
                pressing = false;
                pressTimerId = -1;
                OnPointInput(pressGroundPos, Vector3.up);
            }
        }

        /// <summary>
        /// Every input first clears pressing. A click raises onClickGround with the ground point,
        /// which is how Tactic2 receives its target. A press tries to select or move a team.
        /// Release and drag-exit end the selection. A drag moves the selected team when dragging is
        /// allowed. Press, drag, release and drag-exit all report to the press callbacks.
        /// </summary>
        protected override void InputCallBack(InputAction inAct)
        {
            Vector3 panWorldPos;
            panWorldPos = new Vector3();
            pressing = false;
            switch (inAct.id)
            {

            case InputActionID.IA_ONEPOINT_CLICK:
                if (ScreenPos2GroundPos(((IA_OnePointClick)inAct).pos, out panWorldPos))
                {
                    if (onClickGround != null)
                    {
                        onClickGround.Invoke(panWorldPos);
                    }
                }
                break;
            case InputActionID.IA_ONEPOINT_PRESS:
                {
                    OnExcPlayerPressCb(true);
                    DestroySelectedEffect();
                    Vector3 poss = ((IA_OnePointPress)inAct).pos;
                    if (ScreenPos2GroundPos(poss, out panWorldPos))
                    {
                        OnOnePointPress(panWorldPos, poss);
                    }
                }
                break;
            case InputActionID.IA_ONEPOINT_UP:
                OnOnePointUp();
                OnExcPlayerPressCb(false);
                break;
            case InputActionID.IA_ONEPOINT_DRAG:
                if (EnableDragTeam())
                {
                    IA_OnePointDrag evt = (IA_OnePointDrag)inAct;
                    OnPointDrag(evt.pos);
                }
                OnExcPlayerPressCb(true);
                break;
            case InputActionID.IA_ONEPOINT_DRAG_EXIT:
                {
                    pressing = false;
                    OnExitSelectedTeam();
                    OnExcPlayerPressCb(false);
                    ScreenPos2GroundPos(((IA_OnePointDragExit)inAct).pos, out panWorldPos);
                    break;
                }
            default:
                break;
            }
        }

        protected virtual void OnExcPlayerPressCb(bool aPressed)
        {
            if (!EnablePlayerPressCb)
                return;

            if (aPressed)
            {
                if(onPlayerPress != null)
                    onPlayerPress.Invoke();
            }
            else
            {
                if(onPlayerPressOver != null)
                    onPlayerPressOver.Invoke();
            }
        }

        public bool EnablePlayerPressCb
        {
            get { return enablePlayerPressCb;}
            set { enablePlayerPressCb = value; }
        }

        /// <summary>
        /// Soldiers are placed by click only outside Battle and End, that is during preparation.
        /// </summary>
        protected virtual void OnOnePointClick(Vector3 groundPos)
        {
            if (state != StageBattleState.eStateBattle && state != StageBattleState.eStateEnd)
            {
                AddSoldierOnClick(groundPos);
            }
        }
        
        protected virtual void OnOnePointPress(Vector3 groundPos, Vector3 aScreenPos)
        {
            OnPointInput(groundPos, aScreenPos);
        }
        
        /// <summary>
        /// With a team selected, a point on another team rescales player A's teams and any other
        /// point becomes the new move target. Without a selection, when dragging is allowed and the
        /// point hits a team flag, selection mode starts and the camera follows that flag.
        /// </summary>
        protected void OnPointInput(Vector3 groundPos, Vector3 screenPos)
        {
            if (is_selectTeamMode)
            {
                if (!battleTeam.HitAnthorTeam(groundPos))
                {
                    dragMoveTarget.screenTargetPos = screenPos;
                    dragMoveTarget.worldTargetPos = groundPos;
                    MoveToPos(EPlayerSide.ePlayerA, dragMoveTarget);
                }
                else
                {
                    battleTeam.TeamScale(EPlayerSide.ePlayerA);
                }
            }
            else
            {
                if (!EnableDragTeam())
                {
                    return;
                }

                GameObject selectedFlagGo = null;
                if (SelectTeam(groundPos, ref selectedFlagGo))
                {
                    is_selectTeamMode = true;
                    battleTeam.TeamScale(EPlayerSide.ePlayerA);
                    OnSelectedTeam(selectedFlagGo);
                }
            }
        }

        /// <summary>
        /// Does nothing when the camera root has no auto-move component; otherwise camera control
        /// is handed over while it pans to the selected flag.
        /// </summary>
        protected virtual void OnSelectedTeam(GameObject selectedTeamFlagGo)
        {
            PanCameraOnBattle_AutoMove camera = GetMainCameraRootGo().GetComponent(typeof(PanCameraOnBattle_AutoMove)) as PanCameraOnBattle_AutoMove;
            if (null == camera)
            {
                return;
            }

            ChangeCameraControl(false);
            camera.PanCameraInAve_SpeedByDisWithBaseGo(selectedTeamFlagGo);
        }

        /// <summary>
        /// Ends selection mode and the selection effect. It sends the last target's x and z as
        /// Event_NewbieMove2Target, then replaces the move target with a new one. Camera control
        /// comes back and the auto-pan stops when the auto-move component exists.
        /// </summary>
        protected virtual void OnExitSelectedTeam()
        {
            is_selectTeamMode = false;
            DestroySelectedEffect();

            if(dragMoveTarget != null)
                dragMoveTarget.screenTargetPos = Vector3.up; 

            {
                Util.Event_NewbieMove2Target evt = new Util.Event_NewbieMove2Target();
                evt.x = dragMoveTarget.GetTargetWorldPos().x;
                evt.z = dragMoveTarget.GetTargetWorldPos().z;
                IEventFactory.GetInstance().SendEvent(evt);
            }

            dragMoveTarget = new RoleMoveTarget();

            PanCameraOnBattle_AutoMove camera = GetMainCameraRootGo().GetComponent(typeof(PanCameraOnBattle_AutoMove)) as PanCameraOnBattle_AutoMove;
            if (null == camera)
            {
                return;
            }

            ChangeCameraControl(true);
            camera.PanCameraAveEnd();
        }

        protected void OnOnePointUp()
        {
            pressing = false;
            OnExitSelectedTeam();
        }
        
        /// <summary>
        /// Screen points that miss the ground are ignored. In selection mode the team follows the
        /// drag, and otherwise the drag can select a team as a press would.
        /// </summary>
        protected void OnPointDrag(Vector2 poss)
        {
            Vector3 groundPos = new Vector3();
            if (ScreenPos2GroundPos(poss, out groundPos))
            {
                if (is_selectTeamMode)
                {
                    dragMoveTarget.screenTargetPos = poss;
                    dragMoveTarget.worldTargetPos = groundPos;
                    MoveToPos(EPlayerSide.ePlayerA, dragMoveTarget);
                }
                else
                {
                    OnPointInput(groundPos, poss);
                }
            }
        }
        
        /// <summary>
        /// Needs a soldier type chosen first. A point where placing is not allowed is reported as
        /// refused. A point where it is allowed places a soldier only when the team count can be
        /// reduced, and then raises curTeamCount by one.
        /// </summary>
        protected void AddSoldierOnClick(Vector3 groundPos)
        {
            if (isSoldierSelected)
            {
                if (battleTeam.CanIEmbattleSoldierHere(groundPos))
                {
                    DestroySelectedEffect();
                    if (battleTeam.SubTeamNums())//临时加入士兵15->14
                    {
                        CanIEmbattleHere(true, groundPos);

                        playerAGroupPos.x = groundPos.x;//此属性没意义
                        battleTeam.BeginPrepareSoldier(groundPos, playerAGroupPos, null);
                        curTeamCount++;
                    }
                }
                else
                {
                    CanIEmbattleHere(false, groundPos);
                }
            }
        }

        public void PanCameraBegin(Vector3 aGroundPos, Vector3 aScreenPos)
        {

        }

        public void PanCameraEnd()
        {

        }

        /// <summary>
        /// Marks the recording as playing and loads the recorded formation. It then restarts the
        /// recording clock, sets the teams out and starts the playback with the camera free.
        /// </summary>
        public void PlayBack()
        {
            //回放
            Debug.Log("RePlay");
            SaveBattle.GetInstance().SetIsPlayBack(true);
            LoadPlayerInfoFromPlayBack();
            SaveBattle.GetInstance().SetStartTime(Time.time);
            battleTeam.SetOutTeam();
            SaveBattle.GetInstance().PlayBack();
            EnableCameraControl(true);
        }

        /// <summary>
        /// minDis and getNext come straight from GetTeamGo; isSimpleFollow and isSmooth are not
        /// read.
        /// </summary>
        public GameObject ChangeView(out float minDis, bool getNext = false, bool isSimpleFollow = false, bool isSmooth = false)
        {
            minDis = 0;
            return GetTeamGo(out minDis, getNext);
        }

        public bool NeedToUpdateMainLegion()
        {
            if (battleTeam != null)
            {
                return battleTeam.NeedToUpdateMainLegion();
            }
            return false;
        }

        /// <summary>
        /// A negative minute value is treated as 0:00. In the last minute, seconds from 1 to
        /// TimeOutLimit raise onTimeOut; with the default of 5, 0:03 raises it with 3. At 0:00 or
        /// below, Battle ends on time and Prepare ends through OnPrepareTimeOver; other states only
        /// get the warning.
        /// </summary>
        public void OnBattleDataTimeChange(int time_min, int time_second)
        {
            if(0 > time_min)
            {
                time_min = 0;
                time_second = 0;
            }
            if (0 >= time_min && TimeOutLimit >= time_second && 0 < time_second)
            {
                if (onTimeOut != null)
                {
                    onTimeOut(time_second);
                }
            }
            if (state == StageBattleState.eStateBattle)
            {
                if (time_min == 0 && 0 >= time_second)
                {
                    OnBattleTimeOver();
                    Logger.Assert(false, " OnBattleTimeOver! ");
                }
            }
            else if (state == StageBattleState.eStatePrepare)
            {
                if (time_min == 0 && 0 >= time_second)
                {
                    OnPrepareTimeOver();
                }
            }
        }
        
        /// <summary>
        /// When the prepare time runs out, a team ready to fight starts auto play; otherwise the
        /// team is told that time is over for this stage type.
        /// </summary>
        protected virtual void OnPrepareTimeOver()
        {
            if (ReadyPlay())
            {
                Logger.LogMsg("prepare time over :) play!!!");
                UData.BattleData.GetInstance().AutoPlay();
            }
            else
            {
                Logger.LogMsg("prepare time over :) Lose!!!");
                battleTeam.OnTimeOver(UData.BattleData.GetInstance().stageType);
            }
        }
        
        /// <summary>
        /// Obtains the battle team if it is missing, then lets it settle the result for the current
        /// stage type.
        /// </summary>
        protected virtual void OnBattleTimeOver()
        {
            if (battleTeam == null)
            {
                battleTeam = IBattleTeamFactory.GetInstance();
            }
            Logger.LogMsg("battle time over Calculate result!");
            battleTeam.OnTimeOver(UData.BattleData.GetInstance().stageType);
        }

        public void ResetCamera()
        {
        }

        /// <summary>
        /// Marks a soldier type as chosen, so that later ground clicks in preparation place that
        /// type through AddSoldierOnClick.
        /// </summary>
        protected virtual void SetSoldierTypeAndTeamId(int legionId, Formation.Mgr.TeamData[] _datas)
        {
            isSoldierSelected = true;
            battleTeam.SetSoldierTypeAndLevel(legionId, _datas);
            DestroySelectedEffect();
        }
        
        public void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, Formation.Mgr.TeamData td, CoDef.PrepareSoldierEndCB cb = null)
        {
            battleTeam.BeginPrepareSoldier(cpos, bpos, td, cb);
        }
        
        public void EndPrepareSoldier()
        {
            battleTeam.EndPrepareSoldier();
        }

        public void Skill3()
        {
            battleTeam.Tactic3();
        }

        public void Tactic1()
        {
            battleTeam.Tactic1();
        }

        protected bool is_tactic2 = false;
        /// <summary>
        /// The flag keeps the click handler from being added twice. The handler stays on
        /// onClickGround until the battle team calls Tactic2End.
        /// </summary>
        public void Tactic2()
        {
            if (is_tactic2)
                return;
            is_tactic2 = true;
            onClickGround += Tactic2ClickCallBack;
        }

        /// <summary>
        /// Each ground click while Tactic2 is active raises the point by 0.2. It spawns a ring
        /// effect whose scale grows by 10 on x and z and 1 on y, then passes the point to the team
        /// with Tactic2End as the finish callback.
        /// </summary>
        public void Tactic2ClickCallBack(Vector3 hitPos)
        {
            hitPos.y = hitPos.y + 0.2f;
            UnityEngine.Object ob = Res.IResFact.Inst().LoadAssetImmediately("Role/Prefab/Ring 14.prefab", true).Asset;
            GameObject eff = UnityEngine.Object.Instantiate(ob, hitPos, Quaternion.identity) as GameObject;
            eff.transform.localScale = eff.transform.localScale + new Vector3(10, 1, 10) ;
            battleTeam.Tactic2(hitPos,Tactic2End);
        }

        /// <summary>
        /// Clears the guard and removes the click handler, so the next Tactic2 call can add it
        /// again.
        /// </summary>
        public void Tactic2End()
        {
            is_tactic2 = false;
            onClickGround -= Tactic2ClickCallBack;
        }

        /// <summary>
        /// Pausing the application sets both the Unity and the C# time scale entry for app pause to
        /// zero, which freezes the countdown and timers; resuming resets that entry only.
        /// </summary>
        public override void OnApplicationPause(bool pause)
        {
            Logger.LogMsg("OnApplicationPause On Battle! pause:" + pause.ToString());
            if (!pause)
            {
                GameClock.GetInstance().ReSetUnityTimeScale(EScaleTimeType.eAppPause);
                GameClock.GetInstance().ReSetCSharpTimeScale(EScaleTimeType.eAppPause);
            }
            else
            {
                GameClock.GetInstance().SetUnityTimeScale(EScaleTimeType.eAppPause, 0.0f);
                GameClock.GetInstance().SetCSharpTimeScale(EScaleTimeType.eAppPause, 0);
            }
        }

        private void SkillBegin(EventDataBase data)
        {
        }

        private void SkillEnd(EventDataBase data)
        {
        }

        //展示反击的特效文字
        public void OnShowCounterIndicator(EventDataBase data)
        {
            // The event is cast without a type check, so only Event_CounterAttack may be sent
            // under this id.
            Util.Event_CounterAttack tmpEvt = (Util.Event_CounterAttack)data;
            tmpEvt.ShowLabel();
        }

        #region 战斗相关回调

        /// <summary>
        /// 战斗开始状态改变时调用
        /// </summary>
        /// <param name="aState"></param>
        public delegate void ChangeBattleStateCb(StageBattleState aState);

        /// <summary>
        /// 移动相机时调用
        /// </summary>
        /// <param name="cameraRoot"></param>
        public delegate void OnMoveCameraCb(GameObject cameraRoot);

        /// <summary>
        /// 玩家摸屏幕时回调
        /// </summary>
        public delegate void OnPlayerPress();

        /// <summary>
        /// 玩家松开屏幕时回调
        /// </summary>
        public delegate void OnPlayerPressOver();

        /// <summary>
        /// 战斗剩余时间小于某秒数时回调
        /// </summary>
        /// <param name="timeSecond"></param>
        public delegate void OnTimeOut(int timeSecond);

        #endregion 战斗相关回调
    }
}

/*
 * Runs a scripted battle with fixed player and enemy forms, then hands over to the player-creation
 * frame. A lazily built single instance registers event handlers in Start. Battle hooks such as
 * wave loading, relief troops and battle end send events, and those handlers turn them into
 * storyboards that pause time; each handler unregisters itself, so it runs once per Start. Setup
 * runs OnPreCreateEnd, then a 500 ms timer leads to PreparePlay, while InitRole moves form data
 * from LocalUserData into BattleData through SetPlayerRole. Shutdown restores field defaults so
 * the same instance can start again, and Destroy points StageBattleFactory back at the regular
 * battle stage.
 */
using UnityEngine;

namespace Welvavex.Logic.Stage
{
    public class StageBattle_Perform : StageBattle
    {
        /// <summary>
        /// Set on the first GetInstace call. Shutdown resets the instance's fields rather than
        /// clearing this reference.
        /// </summary>
        private static StageBattle_Perform instance = null;

        //是否调用过创建角色
        private int newbie_text = 0;


        private int firstSkillTimer = 7000;
        private int secondSkillTime = 5000;
		private int teach_skill_step = 1;
		private string target_name = string.Empty;
		private int[] skillQueue = new int[]{3,1,};

        private int skillIndex = 0;
        /// <summary>
        /// Form id for side A. It is passed to GetPveFormInfo, used as the key into pveFormDatasDic
        /// and chosen by LoadPlayerInfo for ePlayerA. Shutdown resets it to 2.
        /// </summary>
        public int performPlayer = 2;
        /// <summary>
        /// Form id for side B. It is also written to BattleData as StageID and PveLevelID. Shutdown
        /// resets it to 1.
        /// </summary>
        public int performEnemy = 1;
		
		/// <summary>
		/// Private, so GetInstace is the only way to build the stage, always with the
		/// EStageType.eStageBattle_Perform id.
		/// </summary>
		private StageBattle_Perform(int id) : base(id)
        {
		}
		
		static public StageBattle_Perform GetInstace()
        {
			if (instance == null)
            {
                instance = new StageBattle_Perform((int)EStageType.eStageBattle_Perform);
            }
			return instance;
		}
		
		public override void Shutdown()
        {
			// Restores the timers, step counter, target name, flags, skill index and form ids to
			// their initial values before the base shutdown, so a later Start on the same instance
			// begins from the same numbers.
			firstSkillTimer = 7000;
			secondSkillTime = 5000;
			teach_skill_step = 1;
			target_name = string.Empty;


            newbie_text = 0;

            skillIndex = 0;

            performPlayer = 2;
            performEnemy = 1;

            base.Shutdown();
        }

        public override void Start(StageParam param)
        {
             // Set before base.Start, so the flag is already true while the base start logic runs.
             isBlackBGStoryEnabled = true;
            // The create-player frame is built at stage start. CreatePlayerName later only
            // forwards it, and Destroy removes it.
            Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().BuildFrame<Welvavex.Logic.UI.Frame.CreatePlayerFrame>
                ((int)Welvavex.Base.UI.GUIFrameID.eCreatePlayerFrame, Welvavex.Base.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //注册新手开始进入
            Welvavex.Base.Event.IEventFactory.GetInstance().RegisterEvent((int)Welvavex.Logic.Util.EEventID.eEntryGame, OnNewEntryGame);

            // The three handlers below unregister themselves on their first call, so each fires at
            // most once per Start. Destroy unregisters them again in case they never fired.
            Welvavex.Base.Event.IEventFactory.GetInstance().RegisterEvent((int)Welvavex.Logic.Util.EEventID.eStageBattlePerformEnd, StageBattlePerformEnd);
            Welvavex.Base.Event.IEventFactory.GetInstance().RegisterEvent((int)Welvavex.Logic.Util.EEventID.eAppearanceEnemy, AppearanceEnemy);
            Welvavex.Base.Event.IEventFactory.GetInstance().RegisterEvent((int)Welvavex.Logic.Util.EEventID.eAppearanceFriend, AppearenceFriends);
            
            base.Start(param);
        }
        public override void Destroy()
        {
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent((int)Welvavex.Logic.Util.EEventID.eStageBattlePerformEnd, StageBattlePerformEnd);
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent((int)Welvavex.Logic.Util.EEventID.eAppearanceEnemy, AppearanceEnemy);
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent((int)Welvavex.Logic.Util.EEventID.eAppearanceFriend, AppearenceFriends);

            // Puts the stage registered for eStageBattle into the shared StageBattleFactory slot.
            // The cast throws InvalidCastException if that instance is not a StageBattle.
            Welvavex.Logic.Stage.StageBattleFactory.SetStageBattle((Welvavex.Logic.Stage.StageBattle)StageMgr.GetInstance().GetStageInstanceByType(EStageType.eStageBattle));
            Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().DestroyFrame((int)Welvavex.Base.UI.GUIFrameID.eCreatePlayerFrame);

            // eEntryGame is removed only here, because OnNewEntryGame does not unregister itself.
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent((int)Welvavex.Logic.Util.EEventID.eEntryGame, OnNewEntryGame);
            base.Destroy();
        }

        private void StageBattlePerformEnd(Welvavex.Base.Event.EventDataBase data)
        {
            // Reached through OnBattleEndCb, which sends Event_StageBattlePerformEnd. When
            // storyboard session 993 raises its event, CreatePlayerName opens the creation frame.
            new Welvavex.Logic.NewbieGuide.Step_ShowStoryboard() { frameTransparent = true, sessionId = Welvavex.Logic.CoDef.NewbieGuideCsv.IDCode.SESSION_993, onEvent = CreatePlayerName }.Enter();
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent((int)Welvavex.Logic.Util.EEventID.eStageBattlePerformEnd, StageBattlePerformEnd);
        }

        private void CreatePlayerName()
        {
            // Turns UI input on and brings forward the create-player frame built in Start.
            Welvavex.Logic.UI.UIUtil.EnableUIInput(true);
            Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ForwardFrame((int)Welvavex.Base.UI.GUIFrameID.eCreatePlayerFrame, true);

        }

        private void AppearanceEnemy(Welvavex.Base.Event.EventDataBase data)
        {
            // Triggered by the Event_AppearanceEnemy that LoadNextWave sends. Game time pauses
            // while storyboard session 991 plays, and ResetTime, passed as onEvent, resumes it.
            new Welvavex.Logic.NewbieGuide.Step_PauseTime() { timePauseOrRun = true }.Enter();
            new Welvavex.Logic.NewbieGuide.Step_ShowStoryboard() { frameTransparent = true, sessionId = Welvavex.Logic.CoDef.NewbieGuideCsv.IDCode.SESSION_991, onEvent = ResetTime }.Enter();
            // The handler unregisters itself, so only the first wave load shows this storyboard.
            // Later waves still send the event, but this handler no longer listens.
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent((int)Welvavex.Logic.Util.EEventID.eAppearanceEnemy, AppearanceEnemy);
        }

        private void AppearenceFriends(Welvavex.Base.Event.EventDataBase data)
        {
            // Triggered by AppearanceFriend two seconds after a relief troop arrives. It pauses
            // time and shows session 992 with no onEvent callback.
            new Welvavex.Logic.NewbieGuide.Step_PauseTime() { timePauseOrRun = true }.Enter();
            new Welvavex.Logic.NewbieGuide.Step_ShowStoryboard() { frameTransparent = true, sessionId = Welvavex.Logic.CoDef.NewbieGuideCsv.IDCode.SESSION_992 }.Enter();
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent((int)Welvavex.Logic.Util.EEventID.eAppearanceFriend, AppearenceFriends);
        }

        private void OnAppearenceFriends()
        {
        }

        private void ResetTime()
        {
            // Uses timePauseOrRun = false, the opposite of the value the pause steps in
            // AppearanceEnemy and AppearenceFriends use.
            new Welvavex.Logic.NewbieGuide.Step_PauseTime() { timePauseOrRun = false }.Enter();
        }

        private void OnNewEntryGame(Welvavex.Base.Event.EventDataBase data)
        {
             // Passes 2 to HomeHandler.GuideEnd each time eEntryGame arrives while this stage is
             // registered.
             Welvavex.Logic.NetWork.HomeHandler.GuideEnd(2);
        }

        protected override void ShowDialogWithBlackBG()
        {
            // Builds the storyboard frame first, then sends Event_ShowStoryBoard.
            Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().BuildFrame<Welvavex.Logic.UI.Frame.StoryBoardFrame>
                ((int)Welvavex.Base.UI.GUIFrameID.eStoryBoardFrame, Welvavex.Base.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            Welvavex.Logic.Util.Event_ShowStoryBoard data = new Welvavex.Logic.Util.Event_ShowStoryBoard();
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);


        }

        public void BattleScene()
        {
            // Public entry that calls ShowBattleScene.
            ShowBattleScene();
        }

        public override string SceneInbuildName
        {
            get { return this.sceneInbuildName; }
        }
        protected override void OnPreCreateEnd()
        {
            Welvavex.Base.Util.Logger.LogWarning(" OnPreCreateEnd ");
            // Runs in this order: data and camera setup, then camera control and panning switched
            // off, then skill button effects enabled and player A given 5 energy.
            InitData();
            SetCameraInfo();
            EnableCameraControl(false);
            EnablePanCamera(false);

            Welvavex.Logic.UData.BattleData.GetInstance().CloseSkillBtnEffect = false;

            Welvavex.Logic.UData.BattleData.GetInstance().SetEnergy(Welvavex.Logic.CoDef.EPlayerSide.ePlayerA, 5.0f);
            // OnReliefTroopOk is chained onto BattleData's relief event and starts the
            // friend-appearance sequence.
            Welvavex.Logic.UData.BattleData.GetInstance().onReliefTroopOk += OnReliefTroopOk;


            // ChangeState for eStatePrepare skips onChangeStateCb, so no listener is told about
            // this state.
            ChangeState(StageBattleState.eStatePrepare);

            int timerId = -1;
            // PreparePlay runs from OnTimerPreCreateEnd when this 500 ms timer fires, not
            // directly. The returned timerId is not kept.
            Welvavex.Base.Time.TimerFactory.GetInstance().CreateAndStart(500, OnTimerPreCreateEnd, out timerId, false, true, true);
        }
        //预创建结束后的准备函数
        protected void OnTimerPreCreateEnd()
        {
            PreparePlay();
        }        

        protected override void InitRole()
        {
            // battleTeam is set before SetPlayerRole and LoadRole use it. SetPlayerRole fills
            // playerRoleDic, PveLevelID takes performEnemy, both sides then load, and the
            // battle-end callback is attached last.
            battleTeam = Welvavex.Logic.BattleTeam.IBattleTeamFactory.GetInstance();
            SetPlayerRole(Welvavex.Logic.UData.BattleData.GetInstance().PlayerState);
            Welvavex.Logic.UData.BattleData.GetInstance().PveLevelID = performEnemy;
            SetEnemyRole();

            LoadRole();

            Welvavex.Logic.UData.BattleData.GetInstance().InitNewBeiGuideSkillMachine();

            battleTeam.AttachOnBattleEndCb(OnBattleEndCb);
        }

        protected override bool EnableUseHeroSkill(int btnId)
        {
            // A skill button works only when btnId matches a legion id added in SetPlayerRole and
            // GetEnableUseSkill allows skills. For example, with three legions loaded, btnId 4 is
            // refused.
            return Welvavex.Logic.UData.BattleData.GetInstance().playerRoleDic.ContainsKey(btnId) && GetEnableUseSkill();
        }

        protected override void ChangeState(StageBattleState aState)
        {
            // The new state is stored and logged before any callback, so a callback that reads
            // state sees the new value.
            state = aState;
            Welvavex.Base.Util.Logger.LogMsg("ChangeState" + aState.ToString());
            switch (state)
            {
                // eStatePrepare notifies nobody. Every other state calls onChangeStateCb when one
                // is set.
                case StageBattleState.eStatePrepare:
                    {
                        break;
                    }
                default:
                    {
                        if (onChangeStateCb != null)
                        {
                            onChangeStateCb(state);
                        }
                        break;
                    }
            }
        }

        protected override void SetPlayerRole(Welvavex.Logic.BattleTeam.EGroupState aGroupState)
        {
            // The order matters. LoadPerformPveFromInfo loads the forms, SetReinforceData then
            // takes entry 6 out of the player list, and only the remaining entries become legions
            // below.
            LoadPerformPveFromInfo();
            OffenseOrDefense(aGroupState);
            // Needs at least seven entries in pveFormDatasDic[performPlayer]. With fewer, the
            // index 6 access throws ArgumentOutOfRangeException.
            SetReinforceData(6);
            
            // Throws KeyNotFoundException if performPlayer has no entry in pveFormDatasDic.
            System.Collections.Generic.List<Welvavex.Logic.UData.PveFormInfoData> mainList = Welvavex.Logic.UData.LocalUserData.GetInstance().pveFormDatasDic[performPlayer];
            System.Collections.Generic.Dictionary<int, Welvavex.Logic.UData.RoleData> tempDic = Welvavex.Logic.UData.BattleData.GetInstance().playerRoleDic;


			// Cleared first so that legions from an earlier battle do not remain.
			tempDic.Clear();

			// Legion ids count up from 1 and advance only when an entry is added. Entries with
			// team_type 3 are skipped without leaving gaps: team types 1, 3, 2 give ids 1 and 2 to
			// the first and third entries.
			int legionId = 1;
            foreach (var item in mainList)
			{
				//只有队伍ID不存在时才加
                if (!tempDic.ContainsKey(legionId))
				{
                    Welvavex.Logic.UData.RoleData td = Welvavex.Logic.UData.Formula_cs.GetRoleDataByPveFormList(item.pveFormInfoData);
                    if (item.pveFormInfoData.team_type != 3)
                    {
                        tempDic.Add(legionId, td);
                        // Each kept entry goes into playerRoleDic and to AddPlayerLegion under the
                        // same id.
                        Welvavex.Logic.UData.BattleData.GetInstance().AddPlayerLegion(legionId, td);
                        ++legionId;
                    }
				}
			}
            
        }

		/// <summary>
		/// Reads the pve form rows for performPlayer and performEnemy, then records performEnemy as
		/// BattleData.StageID with a pve level type and a kill-boss goal.
		/// </summary>
		public void LoadPerformPveFromInfo()
        {
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Welvavex.Logic.UData.PveFormInfoData>> tempDic = Welvavex.Logic.UData.LocalUserData.GetInstance().pveFormDatasDic;
            Welvavex.Logic.UData.PveFormInfoData dataplayer = null;
            System.Collections.Generic.List<Welvavex.Base.Db.pve_form_info.pve_form_info_data> list_Player = Welvavex.Logic.UData.Formula_cs.GetPveFormInfo(performPlayer);
            System.Collections.Generic.List<Welvavex.Base.Db.pve_form_info.pve_form_info_data> list_Enemy = Welvavex.Logic.UData.Formula_cs.GetPveFormInfo(performEnemy);

            // If either side has no rows, it asserts and returns before touching BattleData.
            // StageID, stageType and goalType then keep their earlier values.
            if (list_Player == null || list_Player.Count <= 0 || list_Enemy == null || list_Enemy.Count <= 0)
            {
                Welvavex.Base.Util.Logger.Assert(false, "perform Info is Null!!");
                return;
            }

            //联机相关
            if (!Welvavex.Base.Util.SysUtil.isSingle)
            {
                // Outside single mode, both sides' rows are passed to
                // LocalUserData.AddPveFormData_Info, player rows first.
                foreach (var item in list_Player)
                {
                    Welvavex.Logic.UData.LocalUserData.GetInstance().AddPveFormData_Info(item);
                }
                foreach (var item in list_Enemy)
                {
                    Welvavex.Logic.UData.LocalUserData.GetInstance().AddPveFormData_Info(item);
                }

            }
            Welvavex.Logic.UData.BattleData.GetInstance().StageID = performEnemy;
            Welvavex.Logic.UData.BattleData.GetInstance().stageType = Welvavex.Logic.UData.ELevelType.ePveLevel;
            Welvavex.Logic.UData.BattleData.GetInstance().goalType = EGoal.eKillBoss;   

		}



        protected override void LoadRole(Welvavex.Logic.BattleTeam.EGroupState ourState, Welvavex.Logic.BattleTeam.EGroupState enemyState, Vector3 ourPos, Vector3 enemyPos)
        {
            // Side A gets ourPos and ourState and side B gets the enemy values, before
            // LoadPlayerInfo loads each side's form.
            battleTeam.SetPlayerPos(Welvavex.Logic.CoDef.EPlayerSide.ePlayerA, ourPos);
            battleTeam.SetPlayerPos(Welvavex.Logic.CoDef.EPlayerSide.ePlayerB, enemyPos);

            battleTeam.SetPlayerFightState(Welvavex.Logic.CoDef.EPlayerSide.ePlayerA, ourState);
            battleTeam.SetPlayerFightState(Welvavex.Logic.CoDef.EPlayerSide.ePlayerB, enemyState);

            LoadPlayerInfo(Welvavex.Logic.CoDef.EPlayerSide.ePlayerA);
            LoadPlayerInfo(Welvavex.Logic.CoDef.EPlayerSide.ePlayerB);
        }

        private void SetReinforceData(int index)
        {
            // Builds the reinforcement RoleData from the player's form at the given index and
            // hands it to BattleData with a new ReinforceData. It then removes that entry so it
            // does not also become a legion. Example: a list of 8 entries keeps 7 after index 6 is
            // removed.
            Welvavex.Logic.UData.BattleData.GetInstance().SetReinforceData(new Welvavex.Logic.UData.ReinforceData(), Welvavex.Logic.UData.Formula_cs.GetRoleDataByPveFormList(Welvavex.Logic.UData.LocalUserData.GetInstance().pveFormDatasDic[performPlayer][index].pveFormInfoData));
            Welvavex.Logic.UData.LocalUserData.GetInstance().pveFormDatasDic[performPlayer].RemoveAt(index);
        }                                                

        private void LoadPlayerInfo(Welvavex.Logic.CoDef.EPlayerSide side)
        {
            // Fetches battleTeam when it is still null, so LoadFormInfo below always has a team to
            // call.
            if (battleTeam == null)
		    {
			    battleTeam = Welvavex.Logic.BattleTeam.IBattleTeamFactory.GetInstance();
		    }
            int ID = 0;
            // Side A loads the performPlayer form. Any other side loads performEnemy.
            if (side == Welvavex.Logic.CoDef.EPlayerSide.ePlayerA)
            {
                ID = performPlayer;
            }
            else
            {
                ID = performEnemy;
            }
		    battleTeam.LoadFormInfo(Welvavex.Logic.Formation.Mgr.EFormInfoType.ePveForm, side, ID, Welvavex.Logic.UData.ELevelType.ePveLevel);
        }

        public override void PreparePlay()
        {

            Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ForwardFrame((int)Welvavex.Base.UI.GUIFrameID.eStageBattleFrame, true);

            SetOperableClampOffsetType(EClampOffsetType.eNone);
            DestroySelectedEffect();
            EndPrepareSoldier();

            Welvavex.Logic.Util.Event_BattleStart data = new Welvavex.Logic.Util.Event_BattleStart();
            data.cameraRoot = this.mainCamera.transform.parent.gameObject;
            Welvavex.Logic.BattleTeam.Legion target = null;

            // Finds the first existing side A legion among ids 1 to 5. For example, if legion 1 is
            // missing and legion 2 exists, the camera event targets legion 2.
            for (int index = 1; index <= 5; index++)
            {
                target = GetLegionById(Welvavex.Logic.CoDef.EPlayerSide.ePlayerA, index);
                if (target != null)
                    break;
            }

            // With no legion found, the start sequence ends at once, the side A form is saved, and
            // no Event_BattleStart is sent.
            if (target == null)
            {
                OnBattleStartEventEnd();
                SaveCurForm(Welvavex.Logic.CoDef.EPlayerSide.ePlayerA);
                return;
            }
            // Needs target.LegionId in playerRoleDic and at least one hero team member. The event
            // points at the first member's object and calls OnBattleStartEventEnd when the camera
            // returns to normal.
            data.legionRoleData = Welvavex.Logic.UData.BattleData.GetInstance().playerRoleDic[target.LegionId];
            data.targetLegionGo = target.HeroTeam.GetMemberList()[0].GetGameObject();
            data.onBacktToNormalEndCb = OnBattleStartEventEnd;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);
        }

        protected override void Play()
        {
            base.Play();
            Welvavex.Base.Util.Logger.LogWarning(" Perform Play! ");
            // Camera panning and control are switched off again after base.Play.
            EnablePanCamera(false);
            EnableCameraControl(false);
        }

        
        protected override void OnExcPlayerPressCb( bool aPressed)
        {
        }

        public override void UseHeroSkill(string msg, GameObject btnGo, Vector3 btnPos, bool force = false)
        {
            base.UseHeroSkill(msg, btnGo, btnPos, force);
		}

        private void OnReliefTroopOk(Welvavex.Logic.UData.RoleData td, int heroType, GameObject dieLegionUI, int dieLegionId)
        {
            int timerId = 0;
            // Waits 2000 ms, then AppearanceFriend sends Event_AppearanceFriend. That event
            // reaches AppearenceFriends only while that handler is still registered.
            Welvavex.Base.Time.TimerFactory.GetInstance().Create(2000, AppearanceFriend, out timerId, false, false, true);
            Welvavex.Base.Time.TimerFactory.GetInstance().Start(timerId);
            Welvavex.Base.Util.Logger.LogError("------------------ StageBattle_Perform_ reinforceOk! ");
        }

         private void AppearanceFriend()
        {
            Welvavex.Logic.Util.Event_AppearanceFriend data = new Welvavex.Logic.Util.Event_AppearanceFriend();
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);
        }


        public override bool LoadNextWave(Welvavex.Logic.CoDef.EPlayerSide side)
        {
            // This override returns false whatever the base reports in isBossWav. Each call also
            // sends Event_AppearanceEnemy for AppearanceEnemy.
            bool isBossWav = base.LoadNextWave(side);

            Welvavex.Logic.Util.Event_AppearanceEnemy data = new Welvavex.Logic.Util.Event_AppearanceEnemy();
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);
            return false;
        }

        public void StepTwo2Home()
        {
            // Stops battle sound effects and destroys the battle team, fetching it first if it is
            // null. It then turns UI input on and moves to the home stage.
            Welvavex.Logic.Audio.Mgr.SoundMgr.GetInstance().StopBattleSE();
            if (battleTeam == null)
            {
                battleTeam = Welvavex.Logic.BattleTeam.IBattleTeamFactory.GetInstance();
            }

            battleTeam.Destroy();
            Welvavex.Logic.UI.UIUtil.EnableUIInput(true);

            NextStage(EStageType.eStageHome);
        }

        protected override void OnBattleEndCb(Welvavex.Logic.CoDef.EPlayerSide side)
        {
            // Whichever side ends the battle, the same Event_StageBattlePerformEnd is sent,
            // leading to the story in StageBattlePerformEnd.
            Welvavex.Logic.Util.Event_StageBattlePerformEnd data = new Welvavex.Logic.Util.Event_StageBattlePerformEnd();
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);
        }
        
        protected override void ReFreshBattleFrame(bool active)
        {
            base.ReFreshBattleFrame(active);
        }

        protected override void OnBattleTimeOver()
        {

        }
    }
}

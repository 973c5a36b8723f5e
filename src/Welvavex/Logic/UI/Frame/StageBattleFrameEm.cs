/*
 * Drives a battle-deployment screen. It loads its prefab asynchronously and, while active, routes
 * GUI button events to the current stage battle: clearing or auto-loading side A, switching
 * between spy and deployment views, speeding up, replaying, running tactics and starting the
 * fight. Timer and battle-state subscriptions are made in OnInitOnce and removed in OnDestroy,
 * while button and battle callbacks are added in OnActive and removed in OnDeactive, so each pair
 * must stay matched. On activation it also plays the top layer's animations after an optional
 * delay, and on a first arena visit it pauses time behind an assistant dialogue.
 */
using System;
using UnityEngine;

using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Audio.Mgr;


namespace Welvavex.Logic.UI.Frame
{
    public class StageBattleFrameEm : NeedForRoleFrame
    {
        /// <summary>
        /// Which view is shown: OnActive resets it to eEm and OnSpyClick sets eSpy. UpdateSpyAndEm
        /// reads it to show or hide widgets, and it is also passed on to the stage battle.
        /// </summary>
        protected EBattleEmFrameState curEmState;

        // 计时器
        private int curTime;

        /// <summary>
        /// Read only when the speed button is clicked, where it is written into the label after an
        /// "X".
        /// </summary>
        private int timeScale = 1;
        /// <summary>
        /// Camera controller cached on first use by GetFollowTargetCamera.
        /// </summary>
        private FollowTargetCamera ft;
        private int viewType = 2;

        private string[] viewTypeStr = new string[] { "Follow", "Free", "Center" };

        /// <summary>
        /// The frame id is handed straight to the base frame.
        /// </summary>
        public StageBattleFrameEm(int id)
            : base(id)
        {

        }

        ~StageBattleFrameEm()
        {
        }


        /// <summary>
        /// Runs once per frame instance. Removal in OnDestroy only detaches these handlers if
        /// GetCurStageBattle returns the same battle object at that time as it does here.
        /// </summary>
        public override void OnInitOnce()
        {
            // ChangeTimerUI receives every timer update, including the hidden-time code.
            BattleData.GetInstance().onTimerChangeCb += new BattleData.OnTimerChange(ChangeTimerUI);
            
            // stageBattle
            StageBattleFactory.GetCurStageBattle().onChangeStateCb += new StageBattle.ChangeBattleStateCb(OnBattleStateChanged);
        }

        private GameObject freeCameraRec = new GameObject();

        public override void OnActive()
        {
            // The base activation runs first, before any handlers are attached or widgets are
            // touched.
            base.OnActive();

            // user bind 
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_PLAYCLICK] += new GUIEventMgr.EventFunction(OnPlayClick);
            // Every handler added here has a matching removal in OnDeactive. Removing a fresh
            // delegate works because delegate equality compares method and target, not instance.
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_RE_PLAYCLICK] += new GUIEventMgr.EventFunction(this.OnRePlayClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_SCALE_UNITY_TIME] += new GUIEventMgr.EventFunction(OnScaleUnityTimeClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_RESET_CAM] += new GUIEventMgr.EventFunction(OnResetCamClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_USESKILL1] += new GUIEventMgr.EventFunction(OnUseSkillClick1);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_USESKILL2] += new GUIEventMgr.EventFunction(OnUseSkillClick2);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_SPY] += new GUIEventMgr.EventFunction(OnSpyClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_EM] += new GUIEventMgr.EventFunction(OnBattleEmClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_AUTOLOAD_ASIDE] += new GUIEventMgr.EventFunction(OnAutoLoadASide);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_CLEAN_ASIDE] += new GUIEventMgr.EventFunction(OnClearASide);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_ALLCOMMAND] += new GUIEventMgr.EventFunction(OnAllTeamCmd);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_BTN_TACTIC1] += new GUIEventMgr.EventFunction(OnBattleTactic1);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_BTN_TACTIC2] += new GUIEventMgr.EventFunction(OnBattleTactic2);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_BTN_TACTIC3] += new GUIEventMgr.EventFunction(OnBattleTactic3);

            // AutoPlay fires the same path as a click on the play button.
            BattleData.GetInstance().onAutoPlay += new BattleData.OnAutoPlay(AutoPlay);
            
            BattleData.GetInstance().onLegionCreateCb += new BattleData.OnLegionCreateCb(this.OnTeamCreate);
            StageBattleFactory.GetCurStageBattle().onTimeOut += new StageBattle.OnTimeOut(this.OnTimeOutCb);

            // Caches the battle fetched at activation in curStage.
            curStage = StageBattleFactory.GetCurStageBattle();

            // ui
            this.UpdataStatusBarUI(GetRoot());
            // Each activation starts in the deployment view, whatever view was shown last time.
            curEmState = EBattleEmFrameState.eEm;
            UpdateSpyAndEm();
            UpdateBtn();

            // curTime holds the last second value seen by ChangeTimerUI. If that was the hidden
            // code, it is re-applied so the timer widget stays hidden after reactivation.
            if (curTime == StageBattle.HiddenTimeCode )
            {
                ChangeTimerUI(-1, StageBattle.HiddenTimeCode);
            }
            // Starts the delayed top-layer animations through PlayAnim.
            OnBattleReady();


            #region 竞技场战斗引导提示层
            // The guide runs only in PVP arena battles, and only while the arena feature still
            // counts as not yet clicked for the local user.
            if ((BattleData.GetInstance().stageType == ELevelType.PvpArena) && (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeArena)))
            {
                //进行提示
                int diaComId = 110239;
                UICommonUtil.ShowAssistant(diaComId, true);


                // Entered here with timePauseOrRun true and in OnArenaAssistantDialogueEndCB with
                // false, so the two steps bracket the dialogue.
                Welvavex.Logic.NewbieGuide.Step_PauseTime s = new Logic.NewbieGuide.Step_PauseTime() { timePauseOrRun = true };
                s.Enter();

                // Plain assignment, not +=, so this replaces any earlier dialogue-end handler.
                DialogueSystem.Def.DialogueSystemEventMgr.onAssistantDialogueEndCB = OnArenaAssistantDialogueEndCB;
            } 
            #endregion
        }

        /// <summary>
        /// Clears the callback first so it fires only once. It then enters the opposite pause step
        /// and tells the server the arena feature has been seen.
        /// </summary>
        private void OnArenaAssistantDialogueEndCB()
        {
            DialogueSystem.Def.DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            Welvavex.Logic.NewbieGuide.Step_PauseTime s = new Logic.NewbieGuide.Step_PauseTime() { timePauseOrRun = false };
            s.Enter();

            UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHomeArena);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The completion handler is named by string, so renaming OnLoadFinished must be
            // matched here.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/EmbattleMainUI.prefab", this, "OnLoadFinished", true);
        }

        public override bool OnIsReadyActive()
        {
            return base.OnIsReadyActive();
        }

        public override void OnDeactive()
        {
            // The base deactivation runs before the handlers from OnActive are detached.
            base.OnDeactive();

            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_PLAYCLICK] -= new GUIEventMgr.EventFunction(OnPlayClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_RE_PLAYCLICK] -= new GUIEventMgr.EventFunction(this.OnRePlayClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_SCALE_UNITY_TIME] -= new GUIEventMgr.EventFunction(OnScaleUnityTimeClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_RESET_CAM] -= new GUIEventMgr.EventFunction(OnResetCamClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_USESKILL1] -= new GUIEventMgr.EventFunction(OnUseSkillClick1);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_USESKILL2] -= new GUIEventMgr.EventFunction(OnUseSkillClick2);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_SPY] -= new GUIEventMgr.EventFunction(OnSpyClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_EM] -= new GUIEventMgr.EventFunction(OnBattleEmClick);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_AUTOLOAD_ASIDE] -= new GUIEventMgr.EventFunction(OnAutoLoadASide);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_CLEAN_ASIDE] -= new GUIEventMgr.EventFunction(OnClearASide);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_ALLCOMMAND] -= new GUIEventMgr.EventFunction(OnAllTeamCmd);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_BTN_TACTIC1] -= new GUIEventMgr.EventFunction(OnBattleTactic1);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_BTN_TACTIC2] -= new GUIEventMgr.EventFunction(OnBattleTactic2);
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_BTN_TACTIC3] -= new GUIEventMgr.EventFunction(OnBattleTactic3);

            // These three removals mirror the battle-data and battle subscriptions made at the end
            // of OnActive.
            BattleData.GetInstance().onAutoPlay -= new BattleData.OnAutoPlay(AutoPlay);
            BattleData.GetInstance().onLegionCreateCb -= new BattleData.OnLegionCreateCb(this.OnTeamCreate);
            // Same rule as in OnInitOnce: this only detaches if the current battle is the one
            // subscribed in OnActive.
            StageBattleFactory.GetCurStageBattle().onTimeOut -= new StageBattle.OnTimeOut(this.OnTimeOutCb);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Undoes the OnInitOnce timer subscription, so the timer stops updating this frame
            // after destruction.
            BattleData.GetInstance().onTimerChangeCb -= new BattleData.OnTimerChange(ChangeTimerUI);

            // stageBattle
            StageBattleFactory.GetCurStageBattle().onChangeStateCb -= new StageBattle.ChangeBattleStateCb(OnBattleStateChanged);
        }


        /// <summary>
        /// Instantiates the prefab at the origin and takes a reference on the asset. SetRoot then
        /// makes the instance what GetRoot returns to the other methods.
        /// </summary>
        protected void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject retGo = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            this.SetRoot(retGo);
        }

        /// <summary>
        /// Both button-refresh entry points end here. UpdateBtnGo has no body, so refreshing
        /// changes nothing.
        /// </summary>
        protected override void UpdateBtn()
        {
            UpdateBtnGo();
        }

        protected override void UpdateBtnGo()
        {

        }

        /// <summary>
        /// A null argument falls back to the frame root.
        /// </summary>
        protected void UpdataStatusBarUI(GameObject go = null)
        {
            if (null == go)
            {
                go = GetRoot();
            }
        }

        

        /// <summary>
        /// Does nothing until the prefab is loaded, and records the second value before touching
        /// the UI. The widget lives under the combat-info subframe's battleTime child and is
        /// changed only while active. The hidden code hides it recursively, and after that later
        /// updates skip it. Any other value, for example (2, 30), goes to UITime.SetTime(2, 30).
        /// </summary>
        public void ChangeTimerUI(int minute, int second)
        {
            if (null == GetRoot())
            {
                return;
            }
            curTime = second;
            GameObject go = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUISubFrameID.eStageBattleCombatInfo).GetRoot().transform.Find(battleTime).gameObject;
            if (null != go && (go.active) )
            {
                if (StageBattle.HiddenTimeCode == second)
                {
                    go.SetActiveRecursively(false);
                }
                else
                {
                     UITime ut = go.GetComponent<UITime>();
                     ut.SetTime(minute,second);
                }
            }
        }

        public void OnTeamCreate(int legionId)
        {
        }

        /// <summary>
        /// The seconds from the battle's time-out event size the countdown frame, which Play later
        /// closes.
        /// </summary>
        private void OnTimeOutCb(int second)
        {
            Logger.LogMsg("BattleEM  OnTimeOutCb"+second.ToString());
            UtilForFrame.ActiveCountDownFrame(second);
        }

        private void OnAllTeamCmd(GameObject go, UnityEngine.Object obj, string command)
        {
            // The button's command string is forwarded unchanged as the order for every team.
            StageBattleFactory.GetCurStageBattle().CollectiveCmd(command);
        }

        private void OnHeroClick(GameObject go, UnityEngine.Object obj, string command)
        {
        }

        /// <summary>
        /// Ends soldier placement and removes the selection effect before clearing all side-A
        /// teams.
        /// </summary>
        private void OnClearASide(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().EndPrepareSoldier();
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
            StageBattleFactory.GetCurStageBattle().ClearAllTeam(Welvavex.Logic.CoDef.EPlayerSide.ePlayerA);
        }

        /// <summary>
        /// Lets the battle fill side A automatically, then drops any selection effect.
        /// </summary>
        private void OnAutoLoadASide(GameObject go, UnityEngine.Object obj, string command)
        {            
            StageBattleFactory.GetCurStageBattle().AutoLoadPlayAInfo();
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
        }

        /// <summary>
        /// Hides the deployment widgets first, then tells the battle about the spy state and
        /// removes the selection effect.
        /// </summary>
        private void OnSpyClick(GameObject go, UnityEngine.Object obj, string command)
        {
            curEmState = EBattleEmFrameState.eSpy;
            UpdateSpyAndEm();
            StageBattleFactory.GetCurStageBattle().OnSpyClick(curEmState);
            StageBattleFactory.GetCurStageBattle().DestroySelectedEffect();
        }

        /// <summary>
        /// Returns to the deployment view through the same battle call as spying. The selection
        /// effect is left in place here.
        /// </summary>
        private void OnBattleEmClick(GameObject go, UnityEngine.Object obj, string command)
        {
            curEmState = EBattleEmFrameState.eEm;
            UpdateSpyAndEm();
            StageBattleFactory.GetCurStageBattle().OnSpyClick(curEmState);
        }

        /// <summary>
        /// Speeds the battle up and rewrites the clicked button's label. A rollback entry is added
        /// only if none exists yet, because rollBackFuncs is keyed by method and Add would reject a
        /// duplicate key. Only the first label seen is recorded.
        /// </summary>
        private void OnScaleUnityTimeClick(GameObject go, UnityEngine.Object obj, string command)
        {
            StageBattleFactory.GetCurStageBattle().SpeedUp();
            UILabel ul = go.GetComponentInChildren(typeof(UILabel)) as UILabel;
            if (null != ul)
            {
                ul.text = ("X" + timeScale);
            }
            if (!rollBackFuncs.ContainsKey(RollBackScaleUnityTimeClick))
            {
                rollBackFuncs.Add(RollBackScaleUnityTimeClick, ul);
            }
        }

        /// <summary>
        /// Rollback action: puts the speed label back to "X1".
        /// </summary>
        void RollBackScaleUnityTimeClick(UnityEngine.Object go)
        {
            UILabel ul = go as UILabel;
            if (null != ul)
            {
                ul.text = ("X" + 1);
            }
        }
        
        private void OnPlayClick(GameObject go, UnityEngine.Object obj, string command)
        {
            Play();            
        }

        /// <summary>
        /// Swaps the deployment subframe for the combat-info subframe, then starts playback.
        /// </summary>
        private void OnRePlayClick(GameObject go, UnityEngine.Object obj, string command)
        {
            DeActiveSub(GUISubFrameID.eStageBattleEmbattleInfo);
            ActiveSub(GUISubFrameID.eStageBattleCombatInfo,false);
            StageBattleFactory.GetCurStageBattle().PlayBack();
            
        }

        /// <summary>
        /// The controller sits on the parent of the main camera. It is looked up once and then
        /// reused.
        /// </summary>
        public FollowTargetCamera GetFollowTargetCamera()
        {
            if (null == ft)
            {
                ft = StageMgr.GetInstance().GetMainCamera().transform.parent.GetComponent<FollowTargetCamera>();
            }
            return ft;
        }

        /// <summary>
        /// Goes through the event table rather than calling Play, so every handler registered for
        /// the play button runs with null arguments.
        /// </summary>
        public void AutoPlay()
        {
            GUIEventMgr.funcs[EventID.STAGE_BATTLE_EM_PLAYCLICK](null, null, string.Empty);
        }

        /// <summary>
        /// Nothing changes unless ReadyPlay agrees. Otherwise it lowers the music volume to 0.2,
        /// closes the countdown and combat-info frames, prepares the battle and then calls
        /// SaveForm.
        /// </summary>
        public void Play()
        {
            if (StageBattleFactory.GetCurStageBattle().ReadyPlay())
            {
                AudioMgr.GetInstance().Source.volume = 0.2f;
                UtilForFrame.DeactiveCountDownFrame();
                
                GUIFrameMgrFactory.GetInstance().Deactive((int)Welvavex.Base.UI.GUISubFrameID.eStageBattleCombatInfo, true);
                
                StageBattleFactory.GetCurStageBattle().PreparePlay();
                SaveForm();
            }
        }

        private void OnBattleStateChanged(StageBattleState aState)
        {
            if (StageBattleState.eStatePrepare == aState)
            {

            }

            else if (StageBattleState.eStateBattle == aState)
            {
            }

        }

        /// <summary>
        /// The battle-ready step is just the top-layer animation.
        /// </summary>
        private void OnBattleReady()
        {
            PlayAnim();
        }

        /// <summary>
        /// Detaches itself on the first locus end, so it runs once per attachment.
        /// </summary>
        public void OnMoveRotationEnd(SplineController sc)
        {
            sc.DetachOnLocusEnd(OnMoveRotationEnd);
        }

        /// <summary>
        /// Ends the temporary follow and detaches so it cannot fire again. It then switches the
        /// camera to panning around the centre.
        /// </summary>
        private void OnMoveCenterEnd(SplineController sc)
        {
            sc.EndTempLocusFollow();

            sc.DetachOnLocusEnd(OnMoveCenterEnd);
            ChangeMoveWithCenterGo(ECameraMoveState.ePanWithCenter);
        }

        /// <summary>
        /// Looks the controller up on every call through a local that shadows the cached field.
        /// </summary>
        private void ChangeMoveWithCenterGo(ECameraMoveState aState)
        {
            FollowTargetCamera ft = Welvavex.Logic.Stage.StageMgr.GetInstance().GetMainCamera().transform.parent.GetComponent<FollowTargetCamera>();
            ft.ChangeCameraMoveState(aState);
        }

        void OnLoadPlayerAClick(GameObject go, UnityEngine.Object obj, string command)
        {
            // Same auto-fill as OnAutoLoadASide, but the selection effect is kept.
            StageBattleFactory.GetCurStageBattle().AutoLoadPlayAInfo();   
        }


        private void OnUseSkillClick(GameObject go, UnityEngine.Object obj, string command)
        {
            
        }

        private void OnUseSkillClick1(GameObject go, UnityEngine.Object obj, string command)
        {
          
        }

        private void OnUseSkillClick2(GameObject go, UnityEngine.Object obj, string command)
        {   
        }

        public void OnPlayBackAClick(GameObject go, UnityEngine.Object obj, string command)
        {            
            // Starts playback without swapping any subframes, unlike OnRePlayClick.
            StageBattleFactory.GetCurStageBattle().PlayBack();
        }

        public void OnResetCamClick(GameObject go, UnityEngine.Object obj, string command)
        {
            // The event's object argument is cast to a GameObject and its transform is the camera
            // target.
            LogicMonoHandler.GetInstance().MoveCamera((obj as GameObject).transform, false);
        }

        public void OnBattleTactic1(GameObject go, UnityEngine.Object obj, string command)
        {
            // Forwards the first tactic button straight to the current battle.
            StageBattleFactory.GetCurStageBattle().Tactic1();
        }

        public void OnBattleTactic2(GameObject go, UnityEngine.Object obj, string command)
        {
            // Forwards the second tactic button straight to the current battle.
            StageBattleFactory.GetCurStageBattle().Tactic2();
        }

        public void OnBattleTactic3(GameObject go, UnityEngine.Object obj, string command)
        {
        }


        /// <summary>
        /// Spy view hides both lower-layer corners, the spy button and the layer-2 bottom.
        /// Deployment view shows the corners and layer-2 bottom but keeps the spy button hidden. In
        /// both goal branches the defense icon is hidden, and the advance label is styled by
        /// SetTextColor.
        /// </summary>
        private void UpdateSpyAndEm()
        {
            GameObject root = GetRoot();

            Logger.Assert(null != root, "UpdateSpyAndEm:root is null!!");

            Transform tran = root.transform;
            
            if (null != tran)
            {
                if (curEmState == EBattleEmFrameState.eSpy)
                {                    
                    tran.FindChild(layer1BottomLeft).gameObject.SetActiveRecursively(false);
                    tran.FindChild(layer1BottomRight).gameObject.SetActiveRecursively(false);
                    tran.FindChild(btnSpy).gameObject.SetActiveRecursively(false);
                    tran.FindChild(layer2Bottom).gameObject.SetActiveRecursively(false);
                }
                else if (curEmState == EBattleEmFrameState.eEm)
                {
                    tran.FindChild(layer1BottomLeft).gameObject.SetActiveRecursively(true);
                    tran.FindChild(layer1BottomRight).gameObject.SetActiveRecursively(true);
                    tran.FindChild(btnSpy).gameObject.SetActiveRecursively(false);
                    tran.FindChild(layer2Bottom).gameObject.SetActiveRecursively(true);
                    GameObject obj = null;
                    if (BattleData.GetInstance().goalType == EGoal.eDefense)
                    {
                        if (null != (obj = tran.FindChild(defenseIcon).gameObject))
                        {
                            obj.SetActiveRecursively(false);
                        }
                        SetTextColor((UILabel)tran.FindChild(battleAdvance).GetComponent(typeof(UILabel)), true);
                    }
                    else
                    {
                        SetTextColor((UILabel)tran.FindChild(battleAdvance).GetComponent(typeof(UILabel)), false);
                        if (null != (obj = tran.FindChild(defenseIcon).gameObject))
                        {
                            obj.SetActiveRecursively(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text and colour depend on goalType, with colours read from the TimeDelay on layer3Top.
        /// eAttack and eKillBoss use offenseColor, eDefense and eDott use defenseColor, and any
        /// other goal leaves the label untouched.
        /// </summary>
        private void SetTextColor(UILabel label, bool defense)
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }

            if (null == GetRoot())
            {
                return;
            }

            switch (BattleData.GetInstance().goalType)
            {
                case EGoal.eAttack:
                    label.text = (MLangMgr.Inst().GetText(101039));
                    label.color = ((TimeDelay)root.transform.FindChild(layer3Top).GetComponent(typeof(TimeDelay))).offenseColor;
                    break;
                case EGoal.eDefense:
                case EGoal.eDott:
                    label.text = (MLangMgr.Inst().GetText(101040));
                    label.color = ((TimeDelay)root.transform.FindChild(layer3Top).GetComponent(typeof(TimeDelay))).defenseColor;
                    break;
                case EGoal.eKillBoss:
                    label.text = (MLangMgr.Inst().GetText(101045));
                    label.color = ((TimeDelay)root.transform.FindChild(layer3Top).GetComponent(typeof(TimeDelay))).offenseColor;
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Plays the top-layer animations at once if there is no TimeDelay or its delay is zero or
        /// less. Otherwise the layer is hidden and a timer calls PlayAnimReal after the delay in
        /// milliseconds, for example 1.5 s becoming 1500 ms. The timer id is not kept.
        /// </summary>
        private void PlayAnim()
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                Logger.Assert(false, "UpdateSpyAndEm:root is null!!");
                return;
            }

            Transform rootTran = root.transform.FindChild(layer3Top);
            TimeDelay td = (TimeDelay)rootTran.GetComponent(typeof(TimeDelay));
            if (null == td)
            {
                PlayAnimReal();
                return;
            }
            float td2play = td.timeDelay;
            if (td2play <= 0)
            {
                PlayAnimReal();
                return;
            }
            rootTran.gameObject.SetActiveRecursively(false);
            int timeId;
            TimerFactory.GetInstance().CreateAndStart((int)(td2play * 1000), PlayAnimReal, out timeId,false,true,true);
            
        }

        /// <summary>
        /// Reactivates layer3Top before collecting its animations, because GetComponentsInChildren
        /// skips inactive objects by default. It then plays every Animation found beneath it.
        /// </summary>
        private void PlayAnimReal()
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                Logger.Assert(false, "UpdateSpyAndEm:root is null!!");
                return;
            }

            Transform rootTran = root.transform.FindChild(layer3Top);
            rootTran.gameObject.SetActiveRecursively(true);
            Component[] coms2 = rootTran.GetComponentsInChildren(typeof(Animation));
            Logger.LogMsg("rootTran animation:" + coms2.Length);
            if (null != coms2)
            {
                if (0 < coms2.Length)
                {
                    Animation an = null;
                    foreach (Component com in coms2)
                    {
                        an = com as Animation;
                        if (null != com)
                        {
                            an.Play();                            
                        }
                    }
                }
            }
        }

        
        
    }
}

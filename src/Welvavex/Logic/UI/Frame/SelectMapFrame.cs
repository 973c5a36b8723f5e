/*
 * Drives the map-selection screen: it loads the stage map background, shows the current map's
 * name, the previous/next arrows, the normal/hard tabs, the star bar and three star boxes, and
 * places flags on islands for the stages of the current map and difficulty. The current map and
 * difficulty live in the IGameMapFactory singleton. Handlers registered in OnActive and removed in
 * OnDeactive change that state or pan the page, and the OnChooseMap event then redraws through
 * Refresh. First-time feature hints go through the assistant dialogue, which has a single static
 * end callback that every box hint overwrites. While a new-feature unlock panel is up, box hints
 * are held back until that panel's close event fires.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Logic;
using Welvavex.Logic.DialogueSystem.Def;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.Stage;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.Time;
using static Welvavex.Base.Db.map_info;
using static Welvavex.Base.Db.stage_info;
using static Welvavex.Base.Db.feature_unlock_info;

namespace Welvavex.Logic.UI.Frame
{
    public class SelectMapFrame : SelectMapBaseFrame
    {
        /// <summary>
        /// Prefab file name appended to resPath in ShowFeatureUnlockIcon to build the flag that
        /// marks a not-yet-reached stage which unlocks a feature.
        /// </summary>
        private const string FLAG_UNLOCK_FEATURE = "flag_unlock_feature.prefab";
        /// <summary>
        /// Set in OnActive from ShowNewFeature. While it is true, SetBoxInfo suppresses box
        /// tutorial prompts so they do not appear over the unlock panel, and OnCloseNewFeatureUI
        /// replays them afterwards.
        /// </summary>
        private bool show_feature = false;

        /// <summary>
        /// Paths under the frame root to the difficulty tab buttons. ChangeDiffBtn picks one by
        /// difficulty, and RefreshUI shows or hides the hard one.
        /// </summary>
        public string normalBtnPath = "Anchor_BC/Banner/BannerBtn1";
        public string hardBtnPath = "Anchor_BC/Banner/BannerBtn2";

        /// <summary>
        /// Timer handle handed to TimerFactory.Remove in OnDeactive; it starts at -1.
        /// </summary>
        private int tiemrId = -1;
        public SelectMapFrame(int id) : base(id)
        {

        }
        public override void OnInitOnce()
        {
            base.OnInitOnce();

        }
        /// <summary>
        /// Runs when the new-feature unlock panel closes. It only listens while show_feature was
        /// true on activation, and it unregisters itself first so it fires once. It then replays
        /// the box prompts that SetBoxInfo held back. The three checks run in copper, silver, gold
        /// order, and each qualifying one overwrites onAssistantDialogueEndCB. For example, if
        /// copper and gold are both openable and unseen, both prompts are requested and
        /// OnBox3AssistantDialogueEndCB ends up as the callback.
        /// </summary>
        void OnCloseNewFeatureUI(EventDataBase data)
        {
            IEventFactory.GetInstance().UnregisterEvent((int)ClientToUnity.NewFeatureUnlock, OnCloseNewFeatureUI);
            int mapid = IGameMapFactory.GetInstance().GetCurMap();
            EStageDifficulty diff = IGameMapFactory.GetInstance().GetCurMapDifficulty();

            EOpenState state1 = Formula_cs.IsBoxOpenEnable(mapid, diff, EBoxType.eCopBox);
            EOpenState state2 = Formula_cs.IsBoxOpenEnable(mapid, diff, EBoxType.eSilBox);
            EOpenState state3 = Formula_cs.IsBoxOpenEnable(mapid, diff, EBoxType.eGoldBox);

            if (state1 == EOpenState.eOpenEnabel && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox1))
            {
                int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox1);
                UICommonUtil.ShowAssistant(msgId);
                DialogueSystemEventMgr.onAssistantDialogueEndCB = OnBox1AssistantDialogueEndCB;
            }
            if (state2 == EOpenState.eOpenEnabel && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox2))
            {
                int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox2);
                UICommonUtil.ShowAssistant(msgId);
                DialogueSystemEventMgr.onAssistantDialogueEndCB = OnBox2AssistantDialogueEndCB;
            }
            if (state3 == EOpenState.eOpenEnabel && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox3))
            {
                int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox3);
                UICommonUtil.ShowAssistant(msgId);
                DialogueSystemEventMgr.onAssistantDialogueEndCB = OnBox3AssistantDialogueEndCB;
            }
        }
        /// <summary>
        /// ShowNewFeature is evaluated before base.OnActive, so show_feature is already in place
        /// for anything the base activation triggers.
        /// </summary>
        public override void OnActive()
        {
            show_feature = UICommonUtil.ShowNewFeature(NewFeatureUnlockFrame.EInWhere.eInMap);
            if (show_feature)
            {
                IEventFactory.GetInstance().RegisterEvent((int)ClientToUnity.NewFeatureUnlock, OnCloseNewFeatureUI);
            }

            base.OnActive();
            // The handlers are added with += to shared delegate slots. Each must be matched by the
            // -= in OnDeactive, otherwise a reactivated frame would handle every click twice.
            GUIEventMgr.funcs[(int)EventIds.eSelectDiffOnSelectMap] += OnArrows;
            GUIEventMgr.funcs[(int)EventIds.eOnClickDifficultyBtn] += OnSelectDifficult;
            GUIEventMgr.funcs[(int)EventIds.eOnClickMapInfoBox] += OnClickMapBox;
            // 地图更新
            IEventFactory.GetInstance().RegisterEvent((int)ClientToUnity.OnChooseMap, OnMapChange);
        }
        /// <summary>
        /// Removes the same three GUI handlers and the OnChooseMap listener added in OnActive, and
        /// cancels the stored timer before base deactivation.
        /// </summary>
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)EventIds.eSelectDiffOnSelectMap] -= OnArrows;
            GUIEventMgr.funcs[(int)EventIds.eOnClickDifficultyBtn] -= OnSelectDifficult;
            GUIEventMgr.funcs[(int)EventIds.eOnClickMapInfoBox] -= OnClickMapBox;
            TimerFactory.GetInstance().Remove(tiemrId);
            // 地图更新
            IEventFactory.GetInstance().UnregisterEvent((int)ClientToUnity.OnChooseMap, OnMapChange);
            base.OnDeactive();
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Asynchronous load of the background prefab. This frame and the method name
            // "OnLoadUIFinished" are passed as the completion target, so that name must match the
            // receiving method.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/StageMapUI.prefab", this, "OnLoadUIFinished", true);
        }
        /// <summary>
        /// Rebuilds the static widgets from factory state: the map name, the arrows, the difficulty
        /// tabs with first-time hard hints, and then the box and star display through
        /// UpdateMapBoxState.
        /// </summary>
        public override void RefreshUI()
        {
            base.RefreshUI();
            UnityEngine.GameObject root = GetRoot();

            UILabel inf = root.transform.FindChild("Anchor_TC/Map_Name/Label").GetComponent<UILabel>();

            map_info_data mapData = map_info.GetDataById(IGameMapFactory.GetInstance().GetCurMap());
            inf.text = MLangMgr.Inst().GetText(mapData.map_name);

            // The previous arrow is visible only when the previous-map lookup yields a different
            // id than the current map.
            bool isShowPreviousBtn = IGameMapFactory.GetInstance().GetPreviousMap() != IGameMapFactory.GetInstance().GetCurMap();
            root.transform.FindChild("Anchor_L/Btn_Previous").gameObject.SetActiveRecursively(isShowPreviousBtn);

            bool isShowNextBtn = CanShowNextBtn();
            root.transform.FindChild("Anchor_R/Btn_Next").gameObject.SetActiveRecursively(isShowNextBtn);

            // The current difficulty is saved and then forced to hard just for the unlock test. It
            // is restored below before the tabs are set and before UpdateMapBoxState reads the
            // current difficulty again.
            EStageDifficulty diff = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
            // Hard counts as unlocked only when map 1 on hard passes CanMapBeActived (result 0)
            // and the first stage passes CanPveStageBeActived. The map id is the fixed 1, not the
            // current map.
            bool bHardUnLock = ((int)IGameMapFactory.GetInstance().CanMapBeActived(1, (int)EStageDifficulty.eHard) == 0 && ELogicErrorCode.eSucceed == IGameMapFactory.GetInstance().CanPveStageBeActived(IGameMapFactory.GetInstance().GetFirstStageId()));
            root.transform.FindChild(hardBtnPath).gameObject.SetActive(bHardUnLock);

            IGameMapFactory.GetInstance().SetCurMapDifficulty(diff);
            // The normal tab is always refreshed. The hard tab is refreshed only when unlocked;
            // otherwise it stays hidden from the SetActive call above.
            ChangeDiffBtn(EStageDifficulty.eNormal, diff == EStageDifficulty.eNormal);
            if (bHardUnLock)
            {
                ChangeDiffBtn(EStageDifficulty.eHard, diff == EStageDifficulty.eHard);

                // The glow effect shows on any difficulty while the hard feature has not been
                // clicked yet. The assistant prompt additionally requires being on normal, so a
                // player already on hard gets only the glow.
                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eMapDiffHard))
                {
                    GetRoot().transform.Find("Anchor_BC/Banner/BannerBtn2/UI_home_effect001").gameObject.SetActive(true);
                }

                if (diff == EStageDifficulty.eNormal && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eMapDiffHard))
                {
                    int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eMapDiffHard);
                    UICommonUtil.ShowAssistant(msgId);
                }

            }

            UpdateMapBoxState();
        }

        /// <summary>
        /// Fills the three boxes and the star bar for the current map and difficulty. A null root
        /// only raises an assert and execution continues. The label uses a fixed 30 as its
        /// denominator, while the slider divides by GetMapTotalStar. For example, 12 stars with a
        /// total of 30 give "12 / 30" and 0.4. With 0 stars the slider is clamped to 0.001 instead
        /// of 0.
        /// </summary>
        public void UpdateMapBoxState()
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " selectMap  root is null for UpdateMapBoxState! ");
            }

            int mapId = IGameMapFactory.GetInstance().GetCurMap();
            EStageDifficulty diff = IGameMapFactory.GetInstance().GetCurMapDifficulty();

            int totalStarNum = IGameMapFactory.GetInstance().GetMapCurStar(mapId, (int)diff);
            SetBoxInfo("Anchor_RB/Box1", mapId, diff, EBoxType.eCopBox);
            SetBoxInfo("Anchor_RB/Box2", mapId, diff, EBoxType.eSilBox);
            SetBoxInfo("Anchor_RB/Box3", mapId, diff, EBoxType.eGoldBox);

            UILabel starNum = GetRoot().transform.FindChild("Anchor_RB/Blood/Star_Num").GetComponent(typeof(UILabel)) as UILabel;
            starNum.text = (totalStarNum.ToString() + " / 30");

            UISlider slider = GetRoot().transform.FindChild("Anchor_RB/Blood").GetComponent(typeof(UISlider)) as UISlider;
            if (null != slider)
            {
                float starPer = (float)totalStarNum / Formula_cs.GetMapTotalStar(mapId, diff);
                slider.sliderValue = Mathf.Max(0.001f, starPer);
            }
        }

        /// <summary>
        /// Configures one box. If the transform or the BoxStateMono is missing, it asserts and
        /// returns with the box untouched. A needed star count of 0 or less hides the box.
        /// Otherwise the box is shown and receives its needed count and open state through SetInfo.
        /// </summary>
        void SetBoxInfo(string boxPath, int mapId, EStageDifficulty diff, EBoxType boxType)
        {
            Transform root = GetRoot().transform.FindChild(boxPath);
            if (null == root)
            {
                Logger.Assert(false, " box tran is Null! ");
                return;
            }

            BoxStateMono mono = (root.GetComponent(typeof(BoxStateMono))) as BoxStateMono;
            if (null == mono)
            {
                Logger.Assert(false, " boxMono tran is Null! ");
                return;
            }

            int neededNum = Formula_cs.GetBoxStarOpenNeeded(mapId, diff, boxType);
            if (neededNum <= 0)
            {
                mono.Show(false);
                return;
            }

            mono.Show(true);

            EOpenState state = Formula_cs.IsBoxOpenEnable(mapId, diff, boxType);
            // A tutorial prompt is raised only when the box is openable and no unlock panel is
            // showing. Copper maps to eBox1, silver to eBox2 and gold to eBox3. UpdateMapBoxState
            // calls copper, silver, gold in turn, so when several qualify the gold or silver
            // callback set last wins.
            if (state == EOpenState.eOpenEnabel && !show_feature)
            {
                if (boxType == EBoxType.eCopBox)
                {
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox1))
                    {
                        int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox1);
                        UICommonUtil.ShowAssistant(msgId);
                        DialogueSystemEventMgr.onAssistantDialogueEndCB = OnBox1AssistantDialogueEndCB;
                    }
                }
                else if (boxType == EBoxType.eGoldBox)
                {
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox3))
                    {
                        int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox3);
                        UICommonUtil.ShowAssistant(msgId);
                        DialogueSystemEventMgr.onAssistantDialogueEndCB = OnBox3AssistantDialogueEndCB;
                    }
                }
                else if (boxType == EBoxType.eSilBox)
                {
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox2))
                    {
                        int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eBox2);
                        UICommonUtil.ShowAssistant(msgId);
                        DialogueSystemEventMgr.onAssistantDialogueEndCB = OnBox2AssistantDialogueEndCB;
                    }
                }
            }
            mono.SetInfo(neededNum, state, boxType);

        }

        /// <summary>
        /// Clears the shared end callback first so it fires only once. It then reports the first
        /// click to the server only if the flag is still set, which avoids a duplicate notice.
        /// </summary>
        void OnBox1AssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox1))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eBox1);
            }
        }
        /// <summary>
        /// Same as the copper callback, for the silver box feature eBox2.
        /// </summary>
        void OnBox2AssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox2))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eBox2);
            }
        }
        /// <summary>
        /// Same as the copper callback, for the gold box feature eBox3.
        /// </summary>
        void OnBox3AssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox3))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eBox3);
            }
        }

        /// <summary>
        /// Selects or deselects one difficulty tab. It does nothing when the root is not loaded
        /// yet, and a tab without a TabSelectedMono would throw on the Selected call.
        /// </summary>
        void ChangeDiffBtn(EStageDifficulty diff, bool selected)
        {
            if (null == GetRoot())
            {
                return;
            }
            string path = diff == EStageDifficulty.eNormal ? normalBtnPath : hardBtnPath;
            UnityEngine.GameObject root = GetRoot();
            TabSelectedMono mono = (root.transform.FindChild(path).GetComponent(typeof(TabSelectedMono))) as TabSelectedMono;
            mono.Selected(selected, true, false);
        }
        /// <summary>
        /// The command string carries the EBoxType value as an integer and is cast directly. The
        /// box info frame receives map, difficulty and box type before it is forwarded, because the
        /// frame reads them when it opens.
        /// </summary>
        void OnClickMapBox(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            int idx = -1;
            int.TryParse(command, out idx);
            if (idx == -1)
            {
                Logger.Assert(false, " command is invalid! ");
                return;
            }

            int mapId = IGameMapFactory.GetInstance().GetCurMap();
            EStageDifficulty diff = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            MapBoxInfoFrame frame = (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eMapBoxFrame)) as MapBoxInfoFrame;
            if (null == frame)
            {
                Logger.Assert(false, " MapBoxInfoFrame is Null!! ");
                return;
            }
            frame.SetActiveNecessaryData(mapId, diff, (EBoxType)idx);
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eMapBoxFrame, false);
        }

        /// <summary>
        /// On normal, the next arrow shows once the last PVE stage of the current map is activated.
        /// On hard, it shows once the current map is fully cleared. Any other difficulty leaves it
        /// hidden.
        /// </summary>
        bool CanShowNextBtn()
        {
            bool isShow = false;

            if (IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eNormal)
            {
                int nextStageId = IGameMapFactory.GetInstance().GetLastPveStageInMap(IGameMapFactory.GetInstance().GetCurMap());
                isShow = IGameMapFactory.GetInstance().IsPveStageActived(nextStageId);
            }
            else if (IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard)
            {
                isShow = IGameMapFactory.GetInstance().IsCurMapAllCleared();

            }
            return isShow;
        }
        /// <summary>
        /// For "next", a next-map id equal to the current id means there is no further map to move
        /// to, so the level-limit message for id + 1 is shown instead of panning. For example, on
        /// map 3 with GetNextMap returning 3, PlayerLevelLimit(4) runs. For "previous" the previous
        /// map is used. Any other command pans to map 1, the initial id.
        /// </summary>
        void OnArrows(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            int id = 1;
            if (command == "next")
            {
                int mapId = IGameMapFactory.GetInstance().GetCurMap();
                id = IGameMapFactory.GetInstance().GetNextMap();
                if (mapId == id)
                {
                    PlayerLevelLimit(id + 1);
                    return;
                }
            }
            else if (command == "previous")
            {
                id = IGameMapFactory.GetInstance().GetPreviousMap();
            }
            this.panComp.PanMovePage(id, false);
        }

        /// <summary>
        /// Redraws for whatever map the factory now holds. The cast throws InvalidCastException if
        /// the event carries another payload type.
        /// </summary>
        void OnMapChange(EventDataBase eData)
        {
            Event_ChangeGameMap data = (Event_ChangeGameMap)eData;
            Refresh();
        }

        /// <summary>
        /// The command is the difficulty as an integer, and choosing the current difficulty does
        /// nothing. A first switch to hard sends the first-click notice before the unlock check, so
        /// it is sent even if the switch is then refused.
        /// </summary>
        void OnSelectDifficult(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            int mapDifficulty = 1;
            SysUtil.TryParseIntValue(command, out mapDifficulty);
            EStageDifficulty diff = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            if (mapDifficulty == (int)diff)
            {
                return;
            }
            if (mapDifficulty == (int)EStageDifficulty.eHard && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eMapDiffHard))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eMapDiffHard);
            }

            int curmap = IGameMapFactory.GetInstance().GetCurMap();
            // The new difficulty is applied up front and rolled back below when the target map
            // cannot be activated, so a refused switch leaves the factory state unchanged.
            IGameMapFactory.GetInstance().SetCurMapDifficulty((EStageDifficulty)mapDifficulty);

            // A result of -1 means no map is recorded for that difficulty, so the latest map is
            // used instead.
            int mapIndex = GameMapCommonUtil.GetInstance().GetMapIdx_Diff((EStageDifficulty)mapDifficulty);
            if (mapIndex == -1)
            {
                mapIndex = IGameMapFactory.GetInstance().GetLatestMap();
            }

            ELogicErrorCode err = ELogicErrorCode.eSucceed;
            // Only ePlayerLevelNotEnough produces a message; other refusals just roll back
            // silently.
            if ((int)(err = IGameMapFactory.GetInstance().CanMapBeActived(mapIndex, (int)mapDifficulty)) != (int)ELogicErrorCode.eSucceed)
            {
                if (err == ELogicErrorCode.ePlayerLevelNotEnough)
                {
                    PlayerLevelLimit(mapIndex);
                }

                IGameMapFactory.GetInstance().SetCurMapDifficulty(diff);
            }
            else
            {     
                // When the target map differs, the frame pans to it and returns without calling
                // SetCurMap. SetCurMap runs only when staying on the same map.
                if (mapIndex != curmap)
                {
                    this.panComp.PanMovePage(mapIndex, true);
                    return;
                }
               IGameMapFactory.GetInstance().SetCurMap(mapIndex);

            }
        }

        /// <summary>
        /// Looks up the map under the current difficulty and does nothing when there is no data. On
        /// hard, if the player already meets level_limit, text 70254 is shown instead. For example,
        /// with hard, limit 20 and level 25, 70254 appears; with level 15, 70165 appears with "20"
        /// filled in.
        /// </summary>
        void PlayerLevelLimit(int mapId)
        {
            map_info_data mapdata = Formula_cs.GetMapInfo(mapId, (int)IGameMapFactory.GetInstance().GetCurMapDifficulty());
            if (mapdata != null)
            {
                if (IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard)
                {
                    if (mapdata.level_limit <= LocalUserData.GetInstance().userListData.level)
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(70254), EMsgBoxType.eTips);
                        return;
                    }
                }
                string txt = MLangMgr.Inst().GetTextById(70165, mapdata.level_limit.ToString());
                MessageBox.Show(txt, EMsgBoxType.eTips);
            }
        }

        /// <summary>
        /// After base selection, it ignores islands without UserDataForLevel, shows text 70166 when
        /// no stage data is attached, and ignores random PVE stages. Otherwise it logs and opens
        /// the stage info frame, which reads curSelectGo rather than go.
        /// </summary>
        public override void OnSelectLevel(GameObject go)
        {
            base.OnSelectLevel(go);
            UserDataForLevel level = go.GetComponent<UserDataForLevel>();
            if (null == level)
            {
                return;
            }

            if (level.stageListData == null)
            {
                MessageBox.Show(MLangMgr.Inst().GetTextById(70166), EMsgBoxType.eTips);
                return;
            }

            if (level.stageListData.stageInfoData.type == (int)ELevelType.ePveRandom)
            {
                return;
            }

            Debug.Log("Island Name : " + go.name);
            Debug.Log(level.prefab.name);
            if (level.stageListData != null)
            {
                Debug.Log(level.stageListData.pveStageListData.stage_id.ToString());
            }
            else
            {
                Debug.Log("NO");
            }
            OnOpenPveLevelFrame();
        }

        /// <summary>
        /// Clears the map UI, then places a flag for each cached stage by its type; PVP stages get
        /// none. The latest stage is drawn afterwards. Finally, among configured stages of this map
        /// and difficulty that are not in the cache, the first one with a feature icon gets the
        /// unlock flag. An empty cache returns early, which also skips these icons.
        /// </summary>
        public override void ShowUIInMap()
        {
            ResetMapUI();

            bool isNewFeature = false;
            bool isShowPveLevel = false;
            // The cache is keyed by stage id, which the ContainsKey check below relies on, and
            // SortedDictionary iterates it in ascending id order.
            SortedDictionary<int, StageListData> cacheDic = IGameMapFactory.GetInstance().GetCurMapLevelData();
            List<stage_info_data> stageData = Formula_cs.GetStageInfoByMapId(IGameMapFactory.GetInstance().GetCurMap());
            if (null == cacheDic || 0 >= cacheDic.Count)
            {
                return;
            }
            else
            {
                foreach (KeyValuePair<int, StageListData> map in cacheDic)
                {
                    StageListData data = map.Value;
                    ELevelType type = (ELevelType)data.stageInfoData.type;
                    switch (type)
                    {
                        case ELevelType.ePveLevel:
                            ShowPveLevel(data);
                            break;
                        case ELevelType.ePveMBoss:
                        case ELevelType.ePveLBoss:
                            ShowPveBossLevel(data);
                            break;
                        case ELevelType.ePvpLevel:
                            break;
                    }
                }

                ShowNewPveLevel();
            }

            if (null == stageData || 0 >= stageData.Count)
            {
                return;
            }

            foreach (stage_info_data info in stageData)
            {
                if (cacheDic.ContainsKey(info.id))
                {
                    continue;
                }
                if ((int)IGameMapFactory.GetInstance().GetCurMapDifficulty() != info.difficulty)
                {
                    continue;
                }
                // Once one icon is placed, the remaining stages are skipped, so at most one unlock
                // flag appears per refresh.
                if (!isShowPveLevel)
                {
                    isShowPveLevel = ShowFeatureUnlockIcon(info.id, info.pos_id);
                }
            }
        }

        /// <summary>
        /// Only the first feature entry for the stage is used, and a pic value of "NULL" means the
        /// feature has no icon. The flag is attached at the stage's island position; posDict throws
        /// KeyNotFoundException for an unknown pos_id. The child "GameObject" is hidden, the icon
        /// sprite and feature name are set, and true is returned.
        /// </summary>
        bool ShowFeatureUnlockIcon(int id, int pos_id)
        {
            bool isShow = false;
            List<feature_unlock_info_data> lst = Formula_cs.GetNewFeatureByStage(id);
            if (null != lst && lst.Count > 0 && !lst[0].pic.Equals("NULL"))
            {
                GameObject tempBoss = AddNewFeature2Island(resPath + FLAG_UNLOCK_FEATURE, posDict[pos_id], flagChildPoint, (int)NewFeatureUnlockFrame.EInWhere.eInMap);
                ((tempBoss.transform.Find("GameObject"))).gameObject.SetActiveRecursively(false);
                ((tempBoss.transform.Find("root/icon"))).gameObject.GetComponent<UISprite>().spriteName = lst[0].pic;
                (tempBoss.gameObject.GetComponent<NewFeatureMono>()).feature_name = MLangMgr.Inst().GetText(lst[0].msg_levelup);
                isShow = true;
            }
            return isShow;
        }

        /// <summary>
        /// Works from curSelectGo, which is set outside this method. The stage info frame receives
        /// a fresh copy of the stage data fetched by id from LocalUserData, not the island's cached
        /// object, before it is forwarded.
        /// </summary>
        void OnOpenPveLevelFrame()
        {
            if (null == curSelectGo)
            {
                return;
            }
            UserDataForLevel data = curSelectGo.GetComponent<UserDataForLevel>();
            if (!Logger.Assert(null != data, "error! not found UserDataForLevel!"))
            {
                return;
            }

            if (data.stageListData != null)
            {
                PveStageInfoFrame frame = ((PveStageInfoFrame)(GUIFrameMgrFactory.GetInstance().GetFrame((short)GUIFrameID.ePveStageInfoFrame)));

                frame.stageListData = LocalUserData.GetInstance().GetPveStageDataById(data.stageListData.stageInfoData.id);
                GUIFrameMgrFactory.GetInstance().ForwardFrame((short)GUIFrameID.ePveStageInfoFrame, true);
            }
            else
            {
                Logger.Assert(false, "error! UserDataForLevel missing data");
            }
        }

        /// <summary>
        /// Resolves the boss flag inside the island prefab via "root/&lt;island
        /// name&gt;/&lt;bossChildPoint&gt;/flag_pve_occupied_boss_island". It returns null when the
        /// component or the path is missing.
        /// </summary>
        Transform GetFlagTran(Transform aFlagTran)
        {
            string prefabName = "flag_pve_occupied_boss_island";
            UserDataForLevel data = aFlagTran.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;

            if (null == data)
            {
                return null;
            }

            Transform flagTran = data.prefab.transform.FindChild("root/" + aFlagTran.name + "/" + bossChildPoint + "/" + prefabName);
            if (null == flagTran)
            {
                return null;
            }
            return flagTran;
        }

        /// <summary>
        /// For ix from 1 to starMax, child starN is lit when ix &lt;= starNum and its starN_bg is
        /// lit otherwise. The loop stops at the first missing starN. For example, with starNum 2
        /// and starMax 3, star1 and star2 are on, star3 is off and star3_bg is on.
        /// </summary>
        void AddStar(GameObject go, int starNum, int starMax)
        {
            for (int ix = 1; ix <= starMax; ++ix)
            {
                if (null == go.transform.FindChild("star" + ix))
                {
                    return;
                }

                GameObject light = go.transform.FindChild("star" + ix).gameObject;
                GameObject bright = go.transform.FindChild("star" + ix + "_bg").gameObject;

                light.active = ix <= starNum;
                bright.active = !(ix <= starNum);
            }
        }

        /// <summary>
        /// Draws the latest reached stage only when it belongs to the current map. ShowPveLevel
        /// then applies the difficulty filter.
        /// </summary>
        void ShowNewPveLevel()
        {
            StageListData latest = IGameMapFactory.GetInstance().GetLatestPveStage();
            if (null == latest)
            {
                return;
            }
            if (IGameMapFactory.GetInstance().GetCurMap() == latest.stageInfoData.map_id)
            {
                ShowPveLevel(latest);
            }
        }

        /// <summary>
        /// Skips stages of another difficulty and requires a latest stage to exist. The latest
        /// stage keeps its "flag" child and untouched stars. Every other stage hides the flag and
        /// shows its stars. For example, with star 2, star1 and star2 are enabled, star3 is
        /// disabled and the background is enabled. With star 0, everything including the background
        /// is off.
        /// </summary>
        void ShowPveLevel(StageListData data)
        {
            if (null == data || (int)IGameMapFactory.GetInstance().GetCurMapDifficulty() != data.pveStageListData.difficulty)
            {
                return;
            }
            int posId = data.stageInfoData.pos_id;
            StageListData latestData = IGameMapFactory.GetInstance().GetLatestPveStage();
            if (null == latestData)
            {
                return;
            }
            string prefabName = "flag_pve_level_island";
            string prefabOccupied = prefabName + ".prefab";
            GameObject tempBoss = AddFlag2Island(resPath + prefabOccupied, posDict[posId], data, flagChildPoint, 0);
            EnableIsland(posDict[posId], true);

            if (data.stageInfoData.id != latestData.stageInfoData.id)
            {
                tempBoss.transform.FindChild("flag").gameObject.SetActiveRecursively(false);

                int star = data.pveStageListData.star;
                for (int ix = 1; ix <= 3; ++ix)
                {
                    Transform tr = tempBoss.transform.FindChild("star" + ix.ToString());
                    if (null == tr)
                    {
                        continue;
                    }

                    ((tr.GetComponent<UISprite>())).enabled = ix <= star;
                }

                Transform bg = tempBoss.transform.FindChild("starBgRoot/starbg");
                if (null != bg)
                {
                    ((bg.GetComponent<UISprite>())).enabled = star > 0;
                }
            }
        }

        /// <summary>
        /// Differs from ShowPveLevel in several ways. It filters on stageInfoData.difficulty,
        /// attaches at bossChildPoint, and always sets the stars. It also enables the island after
        /// the stars, and uses a direct "starbg" child for the background.
        /// </summary>
        void ShowPveBossLevel(StageListData data)
        {
            if (null == data)
            {
                return;
            }

            int posId = data.stageInfoData.pos_id;
            string prefabName = "flag_pve_occupied_boss_island";
            EStageDifficulty diff = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            if (data.stageInfoData.difficulty != (int)diff)
            {
                return;
            }
            string prefabOccupied = prefabName + ".prefab";
            GameObject tempBoss = AddFlag2Island(resPath + prefabOccupied, posDict[posId], data, bossChildPoint, 0);

            int star = data.pveStageListData.star;
            for (int ix = 1; ix <= 3; ++ix)
            {
                Transform tr = tempBoss.transform.FindChild("star" + ix.ToString());
                if (null == tr)
                {
                    continue;
                }

                ((tr.GetComponent<UISprite>())).enabled = ix <= star;
            }
            EnableIsland(posDict[posId], true);

            Transform hit = tempBoss.transform.FindChild("starbg");
            if (null != hit)
            {
                ((hit.GetComponent<UISprite>())).enabled = star > 0;
            }
        }
    }
}

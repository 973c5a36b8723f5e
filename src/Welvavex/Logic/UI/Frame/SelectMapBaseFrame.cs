/*
 * Base UI frame for the map-selection screen. OnActive subscribes handlers to GUIEventMgr's tables
 * and callbacks, StageHome's level-selection callback and IEventFactory events, and OnDeactive
 * removes the same set. It reads the camera's PanWithMultiLayerSky component, draws the player's
 * gold, gem, energy, exp, level, VIP and head icon from LocalUserData, and shows the marquee.
 * ResetMapUI walks the island nodes of the last and current maps. It clones each island under its
 * prefab's "root" node, hides the original, grays the clone and resets its flags, lock and level
 * data. The AddFlag methods then hang flag prefabs on those clones; subclasses override
 * ShowUIInMap, RefreshUI, OnSelectLevel, OnBack2Home and ResetMapUI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;
using Welvavex.Base.Event;

namespace Welvavex.Logic.UI.Frame {

    /// <summary>
    /// 进入关卡的ui
    /// </summary>
    public class SelectMapBaseFrame : GUIFrameDefaultImpl {

        /// <summary>
        /// Path of the gold icon under the frame root; PlayGetGoldAnim looks up its Animation
        /// component here, as PlayGetGemAnim does with the gem path below.
        /// </summary>
        public const string gold = "Anchor_LT/gold/gold_icon";
        public const string gem = "Anchor_LT/gem/gem_icon";

        /// <summary>
        /// Taken from the main camera root in OnActive before ShowUIInMap runs, so overrides can
        /// use it; null until the first activation.
        /// </summary>
        protected PanWithMultiLayerSky panComp;
        /// <summary>
        /// Last object passed to OnSelectLevel; null until a level is selected.
        /// </summary>
        protected GameObject curSelectGo = null;

        protected string resPath = "UI/Prefab/Map/";

        /// <summary>
        /// Filled by ResetMapUI with the number parsed from each current-map island name, mapped to
        /// that island; a duplicate number makes Dictionary.Add throw ArgumentException.
        /// </summary>
        protected Dictionary<int, Transform> posDict = new Dictionary<int, Transform>();

        /// <summary>
        /// Path under a cloned island where the boss marker sits; CloneAndHangFlag2Island appends
        /// the marker name to it.
        /// </summary>
        protected string bossChildPoint = @"uiPoint/bossPoint";

        protected string flagChildPoint = @"uiPoint/flagPoint";

        /// <summary>
        /// FreshPveLevel acts only when the island's grandparent name contains this text.
        /// </summary>
        protected string pveLevelName = "small";
        public SelectMapBaseFrame(int id) : base(id) { }

        #region Methods

        public override void OnActive() {
            // Base activation runs first, then all subscriptions, then the first draw, so handlers
            // are in place before anything is shown.
            base.OnActive();

            // Each += here has a matching -= in OnDeactive; a new delegate for the same target and
            // method removes the earlier one, so adding one without the other leaves a dangling
            // handler.
            GUIEventMgr.funcs[(int)EEventType.eUpdateHomeUnLock] += new GUIEventMgr.EventFunction(OnHomeBuyPvpTime);
            GUIEventMgr.funcs[(int)EEventType.eEvent_Back2Home] += new GUIEventMgr.EventFunction(OnBack2Home);
            GUIEventMgr.funcs[(int)EEventType.eEvent_ShowPlayerInfo] += new GUIEventMgr.EventFunction(UICommonUtil.OnHome2PlayerInfo);
            GUIEventMgr.funcs[(int)EEventType.eBuyGold] += new GUIEventMgr.EventFunction(UICommonUtil.OnBuyGold);
            GUIEventMgr.funcs[(int)EEventType.eBuyPower] += new GUIEventMgr.EventFunction(UICommonUtil.OnBuyPower);
            GUIEventMgr.funcs[(int)EEventType.eShowMapQuest] += new GUIEventMgr.EventFunction(OnHome2Quest);

            //任务按钮
            UICommonUtil.UpdateQuestBtn(GetRoot());

            // Updates the quest reminder under QuestBtn once now; OnEventRefreshQuestUICB repeats
            // it on every EventRefreshUICB.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null,
                GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject, false);
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(OnEventRefreshQuestUICB);
            GUIEventMgr.EventRefreshUIAfterBuyCB += new GUIEventMgr.EventRefreshUIAfterBuy(RefreshRes);
            //地图选择
            StageHome.GetInstance().onSelectLevel += new StageHome.OnSelectLevel(OnSelectLevel);
            IEventFactory.GetInstance().RegisterEvent((int)EEventType.eVipLvUp, OnDataChange_Meta);
            // Fetched before ShowUIInMap and RefreshUI below.
            panComp = StageHome.GetInstance().GetMainCameraRootGo().gameObject.GetComponent(typeof(PanWithMultiLayerSky)) as PanWithMultiLayerSky;
            ShowUIInMap();
            RefreshUI();
            IEventFactory.GetInstance().RegisterEvent((int)EEventType.eGuideAcceptItem, ShowMarquee);
            // Called directly so the marquee appears at once instead of waiting for the first
            // eGuideAcceptItem event.
            ShowMarquee(null);
        }

        /// <summary>
        /// Removes exactly the handlers OnActive added, calling base last, the reverse of
        /// OnActive's order.
        /// </summary>
        public override void OnDeactive() {
            GUIEventMgr.funcs[(int)EEventType.eUpdateHomeUnLock] -= new GUIEventMgr.EventFunction(OnHomeBuyPvpTime);
            GUIEventMgr.funcs[(int)EEventType.eEvent_Back2Home] -= new GUIEventMgr.EventFunction(OnBack2Home);
            GUIEventMgr.funcs[(int)EEventType.eEvent_ShowPlayerInfo] -= new GUIEventMgr.EventFunction(UICommonUtil.OnHome2PlayerInfo);
            GUIEventMgr.funcs[(int)EEventType.eBuyGold] -= new GUIEventMgr.EventFunction(UICommonUtil.OnBuyGold);
            GUIEventMgr.funcs[(int)EEventType.eBuyPower] -= new GUIEventMgr.EventFunction(UICommonUtil.OnBuyPower);
            GUIEventMgr.funcs[(int)EEventType.eShowMapQuest] -= new GUIEventMgr.EventFunction(OnHome2Quest);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(OnEventRefreshQuestUICB);
            GUIEventMgr.EventRefreshUIAfterBuyCB -= new GUIEventMgr.EventRefreshUIAfterBuy(RefreshRes);
            StageHome.GetInstance().onSelectLevel -= new StageHome.OnSelectLevel(OnSelectLevel);

            IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eVipLvUp, OnDataChange_Meta);
            IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eGuideAcceptItem, ShowMarquee);
            base.OnDeactive();
        }

        /// <summary>
        /// The event argument is ignored, which lets OnActive call it with null.
        /// </summary>
        public void ShowMarquee(EventDataBase call) {
            MarqueeTool.GetInstance().ShowMarquee(GetRoot());
        }
        /// <summary>
        /// Marks the finished message as played in MarqueeData and returns the next live message
        /// for the marquee to show.
        /// </summary>
        public MarqueeMesData MarqueeCallBack(MarqueeMesData back) {
            MarqueeData.GetInstance().PlayFinish(back);
            return MarqueeData.GetInstance().GetCurrLiveMes();
        }

        protected void OnLoadUIFinished(string name, AssetRef asset) {
            // Raises the asset's reference count once per instantiated frame before making the
            // instance the frame root.
            GameObject frameGo = InstantiateFrame(asset.Asset);
            asset.AddRef();
            SetRoot(frameGo);
        }

        /// <summary>
        /// Reruns the same two draws as OnActive, in the same order.
        /// </summary>
        public virtual void Refresh() {
            ShowUIInMap();
            RefreshUI();
        }

        /// <summary>
        /// Only remembers the object; the base class changes no UI on selection.
        /// </summary>
        public virtual void OnSelectLevel(GameObject go) {
            curSelectGo = go;
        }

        /// <summary>
        /// Empty hook; subclasses place their map decorations here.
        /// </summary>
        public virtual void ShowUIInMap() {
        }

        /// <summary>
        /// Redraws just gold, gem and energy, for refreshes after a purchase. Example: energy 30,
        /// max 60 gives the label "30/60" and slider 0.5.
        /// </summary>
        public void RefreshRes() {
            GameObject rootFrame = GetRoot();
            UILabel goldLab = rootFrame.transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
            goldLab.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel gemLab = rootFrame.transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
            gemLab.text = LocalUserData.GetInstance().userListData.diamond.ToString();
            float curValue = LocalUserData.GetInstance().userListData.energy;
            float MaxValue = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);

            UILabel energyLab = rootFrame.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            energyLab.text = string.Format("{0}/{1}", curValue, MaxValue);
            UISlider energySlider = rootFrame.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            // If the energy max is 0, the division gives infinity, clamped to 1, or NaN for 0/0,
            // which passes both checks unchanged.
            float sliderValue = curValue / MaxValue;
            if (sliderValue > 1.0f) {
                sliderValue = 1.0f;
            }
            // Clamped at 0 here, while RefreshUI's lower bound is 0.01.
            if (sliderValue < 0.0f) {
                sliderValue = 0.0f;
            }
            energySlider.sliderValue = sliderValue;
        }

        public void OnEventRefreshQuestUICB() {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null,
                GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject, false);
        }

        /// <summary>
        /// Full redraw of the player panel: name, gold, gem, VIP, energy, exp, level and head icon,
        /// all read from LocalUserData.
        /// </summary>
        public virtual void RefreshUI() {
            GameObject rootFrame = GetRoot();
            UILabel labelName = rootFrame.transform.FindChild("Anchor_LT/PlayerAInfo/PlayerName/PlayerAid").gameObject.GetComponent(typeof(UILabel)) as UILabel;
            labelName.text = LocalUserData.GetInstance().userListData.user_name;

            UILabel goldLab = rootFrame.transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
            goldLab.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel gemLab = rootFrame.transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
            gemLab.text = LocalUserData.GetInstance().userListData.diamond.ToString();

            UILabel vipIcon = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/playerA_Icon/VipLab").GetComponent<UILabel>();
            vipIcon.text = LocalUserData.GetInstance().userListData.vip.ToString();

            float curValue = LocalUserData.GetInstance().userListData.energy;
            float MaxValue = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);

            UILabel energyLab = rootFrame.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            energyLab.text = string.Format("{0}/{1}", curValue, MaxValue);

            UISlider energySlider = rootFrame.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            float sliderValue = curValue / MaxValue;
            if (sliderValue > 1.0f) {
                sliderValue = 1.0f;
            }
            // Zero energy still shows a 0.01 sliver on the bar, unlike RefreshRes.
            if (sliderValue < 0.01f) {
                sliderValue = 0.01f;
            }
            energySlider.sliderValue = sliderValue;

            float allexp = LocalUserData.GetInstance().userListData.exp;

            float curLevelSumExp = 0.0f;
            curLevelSumExp = Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level);
            float nextLevelSumExp = 0.0f;
            nextLevelSumExp = Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level + 1);

            UISlider expBar = rootFrame.transform.FindChild("Anchor_LT/PlayerAInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>();

            // Exp progress within the current level. Example: level total 100, next level total
            // 250, exp 175 gives 75/150 = 0.5, shown as "50%".
            float exp = allexp - curLevelSumExp;
            float upLevelValue = nextLevelSumExp - curLevelSumExp;
            float slierValue = exp / upLevelValue;
            if (slierValue > 1.0f) {
                slierValue = 1.0f;
            }
            // With the 0.01 floor, zero progress shows "1%" rather than "0%".
            if (slierValue < 0.01f) {
                slierValue = 0.01f;
            }
            expBar.sliderValue = slierValue;
            UILabel labelPercent = rootFrame.transform.FindChild("Anchor_LT/PlayerAInfo/Exp/percent").gameObject.GetComponent(typeof(UILabel)) as UILabel;
            // The percent label may be missing; the text is set only when the component is found.
            if (null != labelPercent) {
                labelPercent.text = ((int)(slierValue * 100)).ToString() + "%";
            }

            UILabel levelLab = rootFrame.transform.FindChild("Anchor_LT/PlayerAInfo/playerA_Icon/Label").gameObject.GetComponent<UILabel>();
            levelLab.text = LocalUserData.GetInstance().userListData.level.ToString();

            string headIcon = UtilForFrame.GetPlayerHeadIcon();
            UITextureWrap playerHeadIcon = rootFrame.transform.Find("Anchor_LT/PlayerAInfo/playerA_Icon/icon").GetComponent("UITextureWrap") as UITextureWrap;
            playerHeadIcon.textureFileName = headIcon;
        }

        protected virtual void OnBack2Home(GameObject go, UnityEngine.Object obj, string command) {

            // Map flags are reset before StageHome switches the view back to the home.
            ResetMapUI();
            StageHome.GetInstance().ShowMap2Home();
        }

        private void OnHome2Quest(GameObject go, UnityEngine.Object obj, string command) {
            // When UnlockNewFeature reports the quest feature locked, the quest frame is not
            // opened.
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHomeQuest, true)) {
                return;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)UIFrame.eFrameQuest, false);
        }

        /// <summary>
        /// 克隆一份当前的flag放到island下
        /// </summary>
        /// <param name="parent"> 当前island</param>
        protected virtual void CloneAndHangFlag2Island(Transform parent, bool showLock = true) {
            // Needs a UserDataForLevel with a prefab on the island; otherwise nothing changes.
            Transform child = null;
            UserDataForLevel uft = (parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel);
            if (null != uft && null != uft.prefab) {
                Transform parentTran = uft.prefab.transform.FindChild("root");
                // Looks for an existing clone with the island's name under the prefab's "root"
                // node, so repeated resets reuse one clone per island.
                if (null == (child = parentTran.FindChild(parent.gameObject.name))) {
                    GameObject cloneGo = GameObject.Instantiate(parent.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    child = cloneGo.transform;
                    child.name = parent.gameObject.name;
                    child.parent = parentTran;
                    // World position is copied after reparenting, so the clone sits where the
                    // original island was.
                    child.position = parent.position;
                }

                //刷新一下child节点上挂载的levelData
                UserDataForLevel levelData = (child.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel);
                // Clears level data; AddFlag2Island with a StageListData sets it again.
                levelData.stageListData = null;

                //largePve
                Transform flagPveTran = child.FindChild(flagChildPoint + "/flag_pve_level_island");
                if (null != flagPveTran) {
                    flagPveTran.gameObject.SetActiveRecursively(false);
                }
                //lock
                flagPveTran = child.FindChild("Island_lock");
                if (null != flagPveTran) {
                    // ResetMapUI passes false for last-map islands and the default true for
                    // current-map islands.
                    flagPveTran.gameObject.SetActiveRecursively(showLock);

                }

                //BossPve
                flagPveTran = child.FindChild(bossChildPoint + "/flag_pve_occupied_boss_island");
                if (null != flagPveTran) {
                    flagPveTran.gameObject.SetActiveRecursively(false);
                    // Zero stars disables all star sprites and the star background.
                    ShowStar(0, flagPveTran);
                }

                // The clone is grayed; ShowIslandColored with true restores color.
                EnableIsland(child, false);
                //将原位置可见性设为false
                parent.gameObject.SetActiveRecursively(false);

                FreshPveLevel(child);
            }
        }

        /// <summary>
        /// Returns true only when the island's container is hidden for hard difficulty. For a clone
        /// made above, the parent is the "root" node and the grandparent is the prefab whose name
        /// must contain pveLevelName; the parent must have a parent for the name check to run.
        /// </summary>
        public bool FreshPveLevel(Transform pveLevelTran) {
            if (null == pveLevelTran || !pveLevelTran.parent.parent.name.Contains(pveLevelName)) {
                return false;
            }
            EStageDifficulty curMapDifficulty = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            // Hard hides the whole "root" container; normal shows it.
            if (curMapDifficulty == EStageDifficulty.eHard) {
                pveLevelTran.parent.gameObject.SetActive(false);
                return true;
            }
            else if (curMapDifficulty == EStageDifficulty.eNormal) {
                pveLevelTran.parent.gameObject.SetActive(true);
                return false;
            }
            else {
                // Any other difficulty logs an assertion and leaves the container's active state
                // unchanged.
                Logger.Assert(false, " wrong Difficulty! ");
                return false;
            }
        }

        /// <summary>
        /// Stars are children star1 to star3. Example: starNum 2 enables star1 and star2 and
        /// disables star3, and starbg shows. Values above 3 light all three, and missing star
        /// children are skipped.
        /// </summary>
        protected void ShowStar(int starNum, Transform flagTran) {
            for (int i = 1; i <= 3; ++i) {
                Transform staTran = flagTran.FindChild("star" + i.ToString());
                if (null == staTran) {
                    continue;
                }
                UISprite sp = staTran.GetComponent<UISprite>();
                sp.enabled = i <= starNum;
            }
            //没星的时候， 隐藏star底图
            Transform starTran = flagTran.FindChild("starbg");
            if (null != starTran) {
                UISprite sp = starTran.GetComponent<UISprite>();
                sp.enabled = starNum > 0;
            }
        }

        /// <summary>
        /// Hangs a flag on the island's clone under the prefab's "root" node. If the island has no
        /// UserDataForLevel prefab, or no clone exists yet, child stays null and the FindChild call
        /// below throws NullReferenceException.
        /// </summary>
        protected void AddFlag2Island(string resPath, Transform parent, out GameObject flagGo, out Transform cloneParent, string child_point = "", int vertical_offset = 0) {
            Transform child = null;
            UserDataForLevel uft = (parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel);
            if (null != uft && null != uft.prefab) {
                Transform parentTran = uft.prefab.transform.FindChild("root");
                child = parentTran.FindChild(parent.gameObject.name);
            }

            Transform flagTran = null;
            GameObject cloneFlagGo = null;
            // An empty child_point searches directly under the clone. Otherwise the path gets a
            // trailing slash, e.g. "uiPoint/flagPoint/".
            string childPath = string.IsNullOrEmpty(child_point) ? string.Empty : child_point + "/";
            // The flag is found by the resource's file name without extension, e.g.
            // "UI/Prefab/Map/flagA.prefab" looks for "flagA", so an existing flag is reused
            // instead of instantiated again.
            if (null == (flagTran = child.FindChild(childPath + System.IO.Path.GetFileNameWithoutExtension(resPath)))) {
                AssetRef flagAsset = IResFact.Inst().LoadAssetImmediately(resPath, true);

                cloneFlagGo = GameObject.Instantiate(flagAsset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                // Naming the instance after the asset lets the next call find it, as long as the
                // asset name equals the file name.
                cloneFlagGo.name = flagAsset.Asset.name;
                flagTran = cloneFlagGo.transform;
            }
            cloneFlagGo = flagTran.gameObject;
            // Reactivates a reused flag that CloneAndHangFlag2Island may have hidden.
            cloneFlagGo.SetActiveRecursively(true);

            Transform childTransform = child;
            // If the child_point node is not found, the flag hangs directly on the clone.
            if (!string.IsNullOrEmpty(child_point)) {
                Transform findTransform = child.FindChild(child_point);
                if (null != findTransform) {
                    childTransform = findTransform;
                }
            }
            cloneFlagGo.transform.parent = childTransform;
            // Offset is in the parent's local space, only on the vertical axis.
            cloneFlagGo.transform.localPosition = new Vector3(0, vertical_offset, 0);
            cloneParent = child;
            flagGo = cloneFlagGo;
        }

        /// <summary>
        /// 为island添加一个地图挂点
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="parent">挂载到的island节点</param>
        protected GameObject AddFlag2Island(string resPath, Transform parent, StageListData levelData, string child_point = "", int vertical_offset = 0) {
            GameObject cloneFlagGo = null;
            Transform cloneParent = null;
            AddFlag2Island(resPath, parent, out cloneFlagGo, out cloneParent, child_point, vertical_offset);
            UserDataForLevel levelData2 = (cloneParent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel);
            levelData2.stageListData = levelData;
            //off lock
            Transform lockTran = cloneParent.FindChild("Island_lock");
            lockTran.gameObject.SetActiveRecursively(false);

            BoxCollider box = cloneParent.GetComponent(typeof(BoxCollider)) as BoxCollider;
            box.enabled = true;
            return cloneFlagGo;
        }

        /// <summary>
        /// Hangs a flag without touching level data, lock or collider.
        /// </summary>
        protected GameObject AddNewFeature2Island(string resPath, Transform parent, string child_point = "", int vertical_offset = 0) {
            GameObject cloneFlagGo = null;
            Transform cloneParent = null;
            AddFlag2Island(resPath, parent, out cloneFlagGo, out cloneParent, child_point, vertical_offset);
            return cloneFlagGo;
        }

        /// <summary>
        /// 添加一个地图挂点
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="parent">挂载到的节点</param>
        protected GameObject AddFlag(string resPath, Transform parent, StageListData levelData) {
            AssetRef flagAsset = IResFact.Inst().LoadAssetImmediately(resPath, true);
            flagAsset.AddRef();

            GameObject levelObj = GameObject.Instantiate(flagAsset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            levelObj.transform.parent = parent.transform;
            levelObj.transform.localPosition = Vector3.zero;

            UserDataForLevel userDataForLevel = levelObj.GetComponent<UserDataForLevel>();
            userDataForLevel.stageListData = levelData;
            return levelObj;
        }

        /// <summary>
        /// Only changes color: false grays the island's prefab, true colors it.
        /// </summary>
        protected void EnableIsland(Transform parent, bool aEnable) {
            ShowIslandColored(parent, aEnable);
        }

        protected void ShowIslandColored(Transform parent, bool colored) {
            UserDataForLevel uft = parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            // Requires UserDataForLevel on the node; the color change applies to its prefab.
            StageHome.GetInstance().ChangeBuildingColor(uft.prefab, colored ? StageHome.EBuildColor.eColor : StageHome.EBuildColor.eGray);
        }

        /// <summary>
        /// 返回主城或者进入新地图时需要重置地图上的挂点
        /// </summary>
        public virtual void ResetMapUI() {
            // Returns early when the assertion reports that the current stage is not StageHome.
            StageHome stage = StageMgr.GetInstance().GetCurStage() as StageHome;
            if (!Logger.Assert(!(null == stage), "error! now is not in StageHome!")) {
                return;
            }
            int lastMap = IGameMapFactory.GetInstance().GetLastMap();

            // Map nodes are named "map" plus the number, e.g. map 3 is "Levels_Group/map3".
            Transform mapViewTran = stage.GetMapRootGo().transform.FindChild("Levels_Group/map" + lastMap);

            if (null != mapViewTran) {
                int questChildNum = mapViewTran.GetChildCount();
                for (int i = 0; i < questChildNum; i++) {
                    Transform childTransform = mapViewTran.GetChild(i);
                    // Last-map islands are reset with their lock hidden.
                    CloneAndHangFlag2Island(childTransform, false);
                }
            }
            else {
                Logger.LogWarning("Warning! Last map[" + lastMap + "] Levels_Group/map" + lastMap + " not exist!");
            }

            int curMap = IGameMapFactory.GetInstance().GetCurMap();
            mapViewTran = stage.GetMapRootGo().transform.FindChild("Levels_Group/map" + curMap);
            if (mapViewTran) {
                int childCount = mapViewTran.GetChildCount();
                // Cleared first so entries from a previous map do not remain.
                posDict.Clear();
                for (int i = 0; i < childCount; ++i) {
                    Transform childTransform = mapViewTran.GetChild(i);
                    // Island names must have a 7-character prefix followed by an integer. Shorter
                    // names throw ArgumentOutOfRangeException, and a non-numeric or empty
                    // remainder throws FormatException.
                    int pos = System.Convert.ToInt32(childTransform.name.Substring(7));
                    posDict.Add(pos, childTransform);
                }
                // Islands are processed in dictionary enumeration order, not sorted by number,
                // with the lock shown by default.
                foreach (KeyValuePair<int, Transform> tranVal in posDict) {
                    CloneAndHangFlag2Island(tranVal.Value);
                }
            }
            else {
                Logger.Assert(false, "error! not found Levels_Group/map" + curMap);
            }
        }
        protected void PlayGetGoldAnim() {
            GameObject rootFrame = GetRoot();
            Animation anim = rootFrame.transform.Find(gold).gameObject.GetComponent<Animation>();
            AnimationState state = anim["GoldNewGet"];
            // GoldNewGet is set to play once, not loop, before Play starts the component's default
            // animation.
            state.wrapMode = WrapMode.Once;
            anim.Play();
        }
        protected void PlayGetGemAnim() {
            GameObject rootFrame = GetRoot();
            Animation anim = rootFrame.transform.Find(gem).gameObject.GetComponent<Animation>();
            AnimationState state = anim["GemNewGet"];
            // Same as the gold animation, using the GemNewGet state.
            state.wrapMode = WrapMode.Once;
            anim.Play();
        }


        /// <summary>
        /// A VIP level-up redraws the whole panel, including the VIP label.
        /// </summary>
        void OnDataChange_Meta(EventDataBase data) {
            RefreshUI();
        }

        private void OnHomeBuyPvpTime(GameObject go, UnityEngine.Object obj, string command) {
            string message = string.Empty;
            // GetBuyPvpTimeMes fills the message. On true, an OK/Cancel box is shown whose confirm
            // callback is MapHandler.OnDetermineBuyPVPTimesYes; otherwise the message appears as a
            // tip.
            if (Formula_cs.GetBuyPvpTimeMes(ref message)) {
                MessageBox.Show(message, EMsgBoxType.eOkAndCancelBtn, new MessageBox.OnClickMsgBtnCB(MapHandler.OnDetermineBuyPVPTimesYes), null);
            } else {
                MessageBox.Show(message, EMsgBoxType.eTips, null, null);
            }
        }
        #endregion
    }
}

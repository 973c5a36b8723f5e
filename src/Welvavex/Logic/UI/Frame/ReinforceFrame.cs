/*
 * Shows the pre-battle formation screen with a scrolling list of reinforcement candidates from the
 * server, and starts the stage with the picked one. Two prefabs load asynchronously: the frame
 * root and a separately instantiated scroll root that carries its own UI camera. The frame counts
 * as ready only once both have arrived. On activation it wires the drag camera and loads the list
 * item prefab, then requests the candidate list, whose reply fills, sorts and draws reinforceList.
 * Clicking an item stores its index and player id in mecenaryIndex and curFriendPlayerID.
 * Confirming sends a start request with that id and hands the chosen ReinforceData and the
 * returned card to BattleData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using Welvavex.Base;
using Welvavex.Base.NetWork;
using Welvavex.Base.MLan;
using Welvavex.Base.Event;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;


namespace Welvavex.Logic.UI.Frame
{
    public class ReinforceFrame : CommonChangeRoleFrame
    {
        /// <summary>
        /// Asset paths for the frame, the scroll root, one list row, and a square card. The first
        /// three are loaded by OnLoadAsset and LoadListItem.
        /// </summary>
        public string framePath = "UI/Prefab/Layer_Background/ReinforceFrame.prefab";
        public string scrollRootPath = "UI/Prefab/Layer_Background/ReinforceRootScroll.prefab";
        public string listItemPath = "UI/Prefab/Layer_Background/SquareReinforce.prefab";
        public string squareCardPath = "UI/Prefab/Icon/SquareCardCommon.prefab";

        /// <summary>
        /// Paths searched under the frame root by OnLoadFinished; the two transforms found there
        /// become the corners of the scroll viewport in SetDragCameraInfo.
        /// </summary>
        public string drageLeftTopPath = "Window/Bottom/TopLeft";
        public string drageRightBottomPath = "Window/Bottom/BottomRight";
        /// <summary>
        /// Format string with one {0} placeholder, returned through mGoPath_ChangeBtn.
        /// </summary>
        public string playerRoleDataPath = "Grid/Grid{0}/CardBack/background/cardPos";


        private AssetRef frameRef = null;
        private AssetRef scrollRootRef = null;
        private AssetRef listItemRef = null;
        /// <summary>
        /// Instance of the scroll root prefab. It is not parented to the frame root, so OnRelease
        /// must destroy it on its own.
        /// </summary>
        private GameObject scrollRootGo = null;
        private UICamera scrollRootCamera = null;
        private Transform drageLeftTop = null;
        private Transform drageRightBottom = null;
        /// <summary>
        /// Sent unchanged in the start requests of OnSelectReinforceOK; nothing in this class
        /// assigns them.
        /// </summary>
        public int ctsMapID;
        public int ctsStageID;
        /// <summary>
        /// Index into reinforceList of the picked candidate; -1 means none. A reply that rebuilds
        /// the list sets it back to -1 before calling UpdateMecenary.
        /// </summary>
        public int mecenaryIndex = -1;
        public List<ReinforceData> reinforceList = new List<ReinforceData>();
        /// <summary>
        /// Player id sent as ReinforceID when the battle starts. It holds "0" until ShowMecenary
        /// copies the id of a clicked candidate, and the list reply and OnRelease set it back to
        /// "0".
        /// </summary>
        private string curFriendPlayerID = "0";
        private string poketTextGoPath = "patterns";
        /// <summary>
        /// Stage type and data held across the destroy and restart of a running stage battle in
        /// OnGetPveStartOk.
        /// </summary>
        private ELevelType tempStageType = ELevelType.eMax;
        private StageListData tempStageData = null;

        /// <summary>
        /// One loaded card prefab per quality path, filled by AddIcon so each path loads only once;
        /// OnRelease releases every entry.
        /// </summary>
        private Dictionary<string, AssetRef> cardAssetRef = new Dictionary<string, AssetRef>();


        public ReinforceFrame(int id) : base(id)
        {
        }
        /// <summary>
        /// Both async callbacks must have run first: scrollRootRef and scrollRootCamera are set
        /// only in OnLoadRootScrollFinished, and OnActive relies on that camera through
        /// SetDragCameraInfo.
        /// </summary>
        override public bool OnIsReadyActive()
        {
            bool retValue = base.OnIsReadyActive()
                && null != scrollRootRef
                && null != scrollRootCamera
                ;
         
         return retValue;
        }

        public override void OnInitOnce()
        {
            // Registers the judge that InitRemind queries with ERemindType.eFormBeforeBattle; runs
            // once per frame instance, not on every activation.
            RemindJudge.GetInstance().RegisterRemindJudge_FormBeforeBattle();
        }

        public override void OnActive()
        {
            base.OnActive();

            UnityEngine.GameObject root = GetRoot();

            // Needs the scroll camera from OnLoadRootScrollFinished and the corner transforms from
            // OnLoadFinished, so it runs only after both loads, which OnIsReadyActive ensures.
            SetDragCameraInfo();

            // Must come before InitMecenaryData, because ActiveMercenaryAsset returns without
            // drawing rows when listItemRef is null.
            LoadListItem();
            // When the feature is still locked, the arrows and the scroll list are hidden, the
            // unlock text is appended to the label, and no list request is sent.
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eReinforcements, false))
            {
                root.transform.Find("Window/Arrow_left").gameObject.SetActive(false);
                root.transform.Find("Window/Arrow_right").gameObject.SetActive(false);
                GameObject.Find("ReinforceRootScroll(Clone)").SetActive(false);
                string text = UICommonUtil.GetUnlockNewFeature(EHomeFeature.eReinforcements);
                root.transform.Find("Window/unlock_label").gameObject.GetComponent<UILabel>().text += text;
            }
            else
            {
                root.transform.Find("Window/unlock_label").gameObject.GetComponent<UILabel>().text = string.Empty;
                InitMecenaryData();
            }

            LoadFormCard();

            // Each handler added here is removed in OnDeactive; a second activation without a
            // deactivation in between would subscribe it twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectedReinforceItem] += OnReinforceSelected;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eConfirmReinforceItem] += OnSelectReinforceOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCancelReinforce] += OnReinforceCancel;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameChangeTeam] += this.OnFormChangeTeam;


            Logger.LogMsg("Reinfroce Active Ok!!!");
            // The tutorial assistant appears only while the feature still counts as never clicked;
            // the server is told of the first click later, on selection, confirmation or
            // deactivation.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReinforcements))
            {
                int msgid = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eReinforcements);
                UICommonUtil.ShowAssistant(msgid, true);
            }
        }

        public override void OnDeactive()
        {
            // Unsubscribes before base.OnDeactive, so no click on a leftover item reaches this
            // frame after it is hidden.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectedReinforceItem] -= OnReinforceSelected;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eConfirmReinforceItem] -= OnSelectReinforceOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormFrameChangeTeam] -= this.OnFormChangeTeam;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCancelReinforce] -= OnReinforceCancel;

            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReinforcements))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eReinforcements);
            }
            base.OnDeactive();
            Logger.LogMsg("Logger.LogMsg (\"Reinfroce Active Ok!!!\");");
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callbacks are passed by name as strings, so they must keep matching the method
            // names below.
            IResFact.Inst().LoadAssetAsync(framePath, this, "OnLoadFinished", true);
            IResFact.Inst().LoadAssetAsync(scrollRootPath, this, "OnLoadRootScrollFinished", true);
        }

        void OnLoadFinished(string name, AssetRef asset)
        {
            frameRef = asset;
            frameRef.AddRef();
            // Makes the loaded prefab this frame's root; the drag corner paths below are searched
            // under it.
            UnityEngine.GameObject frameRoot = InstantiateFrame(asset.Asset);
            SetRoot(frameRoot);

            UpdateRes(frameRoot);
            drageLeftTop = frameRoot.transform.FindChild(drageLeftTopPath);
            drageRightBottom = frameRoot.transform.FindChild(drageRightBottomPath);
        }

        private void OnLoadRootScrollFinished(string name, AssetRef asset)
        {
            scrollRootRef = asset;
            scrollRootRef.AddRef();
            // Instantiated on its own rather than under the frame root, which is why
            // SetDragCameraInfo and OnRelease treat it separately.
            scrollRootGo = UnityEngine.Object.Instantiate(asset.Asset) as GameObject;
            Logger.Assert(null != scrollRootGo, "Instance Reinforce RootScrollGo  Failed!!");
            // The camera is searched anywhere below the scroll root; OnIsReadyActive keeps the
            // frame inactive until it has been found.
            scrollRootCamera = scrollRootGo.GetComponentInChildren(typeof(UICamera)) as UICamera;
            Logger.Assert(null != scrollRootCamera, "scrollRootCamera is null!!!");
        }

        /// <summary>
        /// Fired by the cards built in AddIcon, whose EventMsg is the role's page number.
        /// </summary>
        private void OnFormChangeTeam(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int roleIndex = -1;
            // int.TryParse writes 0 when parsing fails, so the check below stops only a command
            // that parses as -1; any other text goes on as index 0.
            int.TryParse(command, out roleIndex);
            if (roleIndex == -1)
            {
                return;
            }
            Logger.LogMsg("------------OnFormChangeTeam : " + roleIndex.ToString());
            // OnClickEmptyBtn belongs to the base frame and gets the parsed page number.
            OnClickEmptyBtn(roleIndex);
        }

        /// <summary>
        /// Fired by a list row built in InitItem, whose EventMsg is its index in the sorted
        /// reinforceList.
        /// </summary>
        private void OnReinforceSelected(GameObject go, UnityEngine.Object obj, string command)
        {
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReinforcements))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eReinforcements);
            }

            if (string.IsNullOrEmpty(command))
            {
                // Asserts only when command is null; an empty string returns quietly.
                Logger.Assert(false == (null == command), "command is null!!!");
                return;
            }

            int nFriendIndex = -1;
            // A command that fails to parse becomes 0 here and selects the first row; only
            // negative numbers are dropped.
            int.TryParse(command, out nFriendIndex);
            if (0 > nFriendIndex)
            {
                return;
            }
            UpdateMecenary(nFriendIndex);
        }

        private void OnSelectReinforceOK(GameObject go, UnityEngine.Object obj, string command)
        {
			if(LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReinforcements))
			{
				UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eReinforcements);
			}

            // In the eNative login state the battle starts at once, with no request sent and no
            // reinforcement data set.
            if(LocalUserData.GetInstance().CurUserLogionState == EUserLoginState.eNative)
            {
                EventSystem.Instance().DispatchEvent("battle", null);
            }
            else
            {

            // Activity stages use their own request type without a map id; every other stage type
            // sends MapID and StageID together.
            if (BattleData.GetInstance().stageType == ELevelType.ePveActivity)
            {
                UIUtil.BlockScreenForWaiting(true);
                CTSactivityStageStart ctsStart = new CTSactivityStageStart();
                ctsStart.StageID = ctsStageID;
                // "0" goes out when no candidate has been clicked since the last list load.
                ctsStart.ReinforceID = curFriendPlayerID;
                SocketClient.ShareInstance().SendMsg(ctsStart, (JsonObject jd) =>
                    {
                        STCactivityStageStart stcStart = new STCactivityStageStart();
                        Logger.LogError( "pveStart : " + jd.ToString());
                        stcStart.Parse(jd);
                        // The waiting block is lifted only on ErrorCode.OK; any other code is sent
                        // to the "nethint" event.
                        if (stcStart.code == ErrorCode.OK)
                        {
                            UIUtil.BlockScreenForWaiting(false);
                            OnGetPveStartOk(stcStart);
                        }
                        else
                        {
                            EventSystem.Instance().DispatchEvent("nethint", stcStart.code);
                        }
                    }
                    );
            }
            else
            {
                    
                UIUtil.BlockScreenForWaiting(true);
                CTSpveStart ctsStart = new CTSpveStart();                
                ctsStart.MapID = ctsMapID;
                ctsStart.StageID = ctsStageID;
                ctsStart.ReinforceID = curFriendPlayerID;
                SocketClient.ShareInstance().SendMsg(ctsStart, (JsonObject jd) =>
                {
                    STCpveStart stcStart = new STCpveStart();
                    Logger.LogWarning( "pveStart : " + jd.ToString());
                    stcStart.Parse(jd);
                    if (stcStart.code == ErrorCode.OK)
                    {
                        UIUtil.BlockScreenForWaiting(false);
                        OnGetPveStartOk(stcStart);
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", stcStart.code);
                    }
                }
                );
             }
            }
        }

        /// <summary>
        /// Saves the returned formation. If a stage battle is already the current stage, that
        /// battle is destroyed, the reinforcement is recorded, and the battle restarts in place.
        /// Otherwise the reinforcement is recorded and the "battle" event starts one.
        /// </summary>
        private void OnGetPveStartOk(STCpveStart stc)
        {
            LocalUserData.GetInstance().UpDataFormData(stc.Forms);
            if (IsInTheBattleScene())
            {
                // The stage type and data are read before Destroy and written back with
                // SetStageInfo afterwards, so Start runs with the same stage that was being
                // played.
                tempStageType = BattleData.GetInstance().stageType;
                tempStageData = BattleData.GetInstance().stageData;
                // SetReinforceData indexes this copy with mecenaryIndex, so the entry passed on is
                // the one the list held before Destroy.
                List<ReinforceData> oldReinforceList = new List<ReinforceData>();
                oldReinforceList.AddRange(reinforceList);
                StageBattleFactory.GetCurStageBattle().Destroy();
                SetReinforceData(stc.ReinforceCard, oldReinforceList);
                BattleData.GetInstance().SetStageInfo(tempStageType, tempStageData);

                // The formation frame is destroyed before the battle restarts.
                GUIFrameMgrFactory.GetInstance().DestroyFrame( (int)GUIFrameID.eFormationFrame);
                StageBattleFactory.GetCurStageBattle().Start(null);
            }
            else
            {
                SetReinforceData(stc.ReinforceCard, this.reinforceList);
                Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("battle", null);
            }

            Logger.LogMsg("goto_battle!!!!");
        }
        /// <summary>
        /// Activity stages always take the "battle" event path; there is no in-place restart here.
        /// </summary>
        private void OnGetPveStartOk(STCactivityStageStart stc)
        {
            LocalUserData.GetInstance().UpDataFormData(stc.Forms);
            SetReinforceData(stc.ReinforceCard, this.reinforceList);
            Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("battle", null);
        }

        /// <summary>
        /// True only when a stage battle exists and is the stage StageMgr holds as current.
        /// </summary>
        private bool IsInTheBattleScene()
        {
            if (StageBattleFactory.GetCurStageBattle() == null
                || StageBattleFactory.GetCurStageBattle() != StageMgr.GetInstance().GetCurStage())
                return false;
            return true;
        }

        private void OnReinforceCancel(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Stores a valid index and copies that candidate's player id through ShowMecenary. An
        /// out-of-range index asserts and leaves the previous pick untouched.
        /// </summary>
        private void UpdateMecenary(int friendIndex)
        {
            // The -1 set by each list load reaches this check and asserts, so mecenaryIndex
            // stays -1 and no candidate is shown.
            if( 0 > friendIndex 
                || friendIndex >= this.reinforceList.Count)
            {
                Logger.Assert(false, "friendIndex selected Wrong!");
                return  ;
            }
            this.mecenaryIndex = friendIndex ;
            ShowMecenary(this.reinforceList[this.mecenaryIndex]);
        }

        /// <summary>
        /// Pairs the picked list entry with the role built from the server's card. Example:
        /// mecenaryIndex 2 with three entries passes the third entry; mecenaryIndex -1 or an empty
        /// list passes null. A null card gives a null role.
        /// </summary>
        private void SetReinforceData(playerCard pCard, List<ReinforceData> dataList)
        {
            RoleData rdInfo = null == pCard ? null : Formula_cs.GetRoleDataByCardInfo(pCard);
            ReinforceData reinforceData = null;
            if (0 <= this.mecenaryIndex && null != dataList && this.mecenaryIndex < dataList.Count)
            {
                reinforceData = dataList[this.mecenaryIndex];
            }
            SetReinforceData(reinforceData, rdInfo);
        }
        private void SetReinforceData(ReinforceData data, RoleData rd)
        {
            BattleData.GetInstance().SetReinforceData(data, rd);
        }

        /// <summary>
        /// In single mode no request is sent and the list stays as it was. Otherwise the list is
        /// cleared at once and refilled from the reply, one ReinforceData per friend entry.
        /// </summary>
        protected virtual void InitMecenaryData()
        {
            if (SysUtil.isSingle)
            {
                return;
            }
            reinforceList.Clear();
            UIUtil.BlockScreenForWaiting(true);
            SocketClient.ShareInstance().SendMsg(new CTSlistReinforcements(),
                (JsonObject jd) =>
                {
                    // The waiting block is lifted on every reply, before the code is checked, so a
                    // failed reply does not leave the screen blocked.
                    UIUtil.BlockScreenForWaiting(false);
                    STClistReinforcements stcList = new STClistReinforcements();
                    Logger.LogMsg("list Friend jd : " + jd.ToString());
                    stcList.Parse(jd);
                    if (stcList.code == ErrorCode.OK)
                    {
                        if (null != stcList.Reinforcements)
                        {
                            foreach (playerFriend pFriend in stcList.Reinforcements)
                            {
                                reinforceList.Add(Formula_cs.GetReinforceDataByFriendInfo(pFriend));
                            }
                        }
                        // Sorting happens inside ActiveMercenaryAsset, before the rows get their
                        // indices, so row indices and list positions agree.
                        ActiveMercenaryAsset();
                        this.mecenaryIndex = -1;
                        this.curFriendPlayerID = "0";
                        UpdateMecenary(this.mecenaryIndex);
                    }
                }
               );
        }

        public override void LoadFormCard()
        {
            ShowPlayerLegions();
            InitRemind();
        }

        private void InitRemind()
        {
            // One reminder per formation slot, for slots 1 to 5, each attached to that slot's
            // RemindRoot.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eFormBeforeBattle, new HeroPosRemindParam(1), GetRoot().transform.FindChild("Grid/Grid1/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eFormBeforeBattle, new HeroPosRemindParam(2), GetRoot().transform.FindChild("Grid/Grid2/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eFormBeforeBattle, new HeroPosRemindParam(3), GetRoot().transform.FindChild("Grid/Grid3/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eFormBeforeBattle, new HeroPosRemindParam(4), GetRoot().transform.FindChild("Grid/Grid4/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eFormBeforeBattle, new HeroPosRemindParam(5), GetRoot().transform.FindChild("Grid/Grid5/RemindRoot").gameObject, false);
        }

        /// <summary>
        /// Returns early if the frame root is missing; otherwise the base class builds the team and
        /// refreshes the cards, which reach ReFreshCard below.
        /// </summary>
        private void ShowPlayerLegions()
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, this.GetType().ToString() + " FrameRoot is null!!!");
                return;
            }
            int bitFlagGridPlayer = InitBattleTeam();

            ReFreshUIPoker();
        }

        protected override string GetPokerTextGoPath()
        {
            return poketTextGoPath;
        }
        protected override void ReFreshCard(GameObject leGoRoot, RoleData rd)
        {
            AddIcon(leGoRoot.transform, rd);
        }
        


        #region Private Methods
        private void UpdateRes(GameObject frameRoot)
        {

        }

        private void ShowMecenary(  ReinforceData data)
        {
            this.curFriendPlayerID = data.pFriend.player_id;
        }

        /// <summary>
        /// Picks a card prefab by quality: 1 white, 2 green, 3 blue, 4 purple. It then instantiates
        /// the prefab under parent, fills it from the role, and makes a click on it raise
        /// eFormFrameChangeTeam with the role's page.
        /// </summary>
        private void AddIcon(Transform parent, RoleData rd)
        {
            if(null == rd 
                || null == rd.cardListData)
            {
                Logger.Assert(false, " roleData is null! ");
                return;
            }
            string prefabPath = string.Empty;
            int quality = rd.cardListData.quality;
            if(1 == quality)
            {
                prefabPath = prefab_WhiteCardPath;
            }
            else if(2 == quality)
            {
                prefabPath = prefab_GreenCardPath;
            }
            else if(3 == quality)
            {
                prefabPath = prefab_BlueCardPath ;
            }
            else if(4 == quality)
            {
                prefabPath = prefab_PupleCardPath;
            }

            AssetRef ar = null;
            // The first use of a path loads it synchronously and caches it; later cards of the
            // same quality reuse the cached AssetRef.
            if(cardAssetRef.ContainsKey(prefabPath))
            {
                ar = cardAssetRef[prefabPath];
            }
            else
            {
                ar = IResFact.Inst().LoadAssetImmediately(prefabPath, true);
                this.cardAssetRef.Add(prefabPath , ar);
            }
            GameObject square = UnityEngine.Object.Instantiate(ar.Asset) as GameObject;
            BtnMonoHandler btnMH = square.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            btnMH.EventMsg = rd.page.ToString();
            btnMH.eventID = GUIFrameEventID.eFormFrameChangeTeam;
            UtilForFrame.AddParent(square, parent);

            UtilForFrame.MakeCard(rd, square.transform, -1);
            // Clears the card's status text on this screen.
            square.transform.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = string.Empty;
        }

        private void LoadListItem()
        {
            // Loaded synchronously on each activation and released only in OnRelease.
            listItemRef = IResFact.Inst().LoadAssetImmediately(listItemPath, true);
            Logger.Assert(null != (System.Object)listItemRef, "listItemRef is null!!!");
        }

        private void ActiveMercenaryAsset()
        {
            // Any missing piece makes this return before rows are drawn, though the list itself is
            // already filled.
            if (null == (System.Object)listItemRef
                || null == scrollRootGo
                || null == scrollRootCamera)
            {

                return;
            }

            UIGrid scrollGrid = scrollRootGo.GetComponentInChildren(typeof(UIGrid)) as UIGrid;
            Transform tableTran = scrollGrid.transform;
            if (null == tableTran)
            {
                Logger.Assert(null != tableTran, "tableTran is null!!!");
                return;
            }
            // Reordering here changes which entry each index refers to; rows are built after this,
            // and clicks return those indices.
            reinforceList.Sort(SortReinfoceData);
            GameObject itemGo = null;
            // Each row is parented to the grid with unit scale and zero position, and Reposition
            // below then lays all rows out.
            for (int ci = 0, cend = reinforceList.Count; ci < cend; ci++)
            {
                itemGo = UnityEngine.Object.Instantiate(listItemRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                itemGo.transform.parent = tableTran;
                itemGo.transform.localScale = Vector3.one;
                itemGo.transform.localPosition = Vector3.zero ;
                InitItem(itemGo, ci);
            }

            scrollGrid.Reposition();

            UIAnchor anchor = scrollRootGo.transform.FindChild("Anchor").GetComponent(typeof(UIAnchor)) as UIAnchor;
            // Scales the scroll anchor by the current resolution scale; z stays 1.
            anchor.transform.localScale = new Vector3(assetResoType.resolutionScale.x, 
                assetResoType.resolutionScale.y, 
                1.0f);
        }

        /// <summary>
        /// Ranks friends first, then higher show_force. Each side gets 2 for being a friend plus 1
        /// if its force is strictly greater. Example: a friend with force 100 against a non-friend
        /// with 200 gives m1 2 and m2 1, so the friend sorts first. Two friends with 300 and 200
        /// give 3 against 2.
        /// </summary>
        private int SortReinfoceData(ReinforceData d1, ReinforceData d2)
        {
            int m1 = 0, m2 = 0;
            if(1 == d1.pFriend.isfriend)
            {
                m1++;
            }
            if(1 == d2.pFriend.isfriend )
            {
                m2++;
            }
            m1 <<= 1;
            m2 <<= 1;
            if(d1.pFriend.show_force > d2.pFriend.show_force)
            {
                m1 ++;
            }
            else if(d1.pFriend.show_force < d2.pFriend.show_force)
            {
                m2 ++;
            }
            // A larger score returns -1 and sorts earlier, so List.Sort yields descending rank;
            // equal scores return 0.
            if(m1 > m2)
                return -1;
            else if(m1 < m2)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Fills one row from reinforceList[index]: head icon, quality colours, name, level, friend
        /// text, suit and star. It then wires the click event, the drag camera and the radio group.
        /// </summary>
        private void InitItem(GameObject itemGo, int index)
        {
            if(0 > index 
                || reinforceList.Count <= index)
            {
                Logger.Assert(false, "wrong reinforceList index!");
                return ;
            }
            ReinforceData data = this.reinforceList[index];
            UITextureWrap uvMap = itemGo.transform.FindChild("Friend_Icon/Army_Icon").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            uvMap.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(data.heroInfo.icon_name
                , UtilForFrame.EHeadIconSize.eLarge);
            Component[] uvAggregates = itemGo.GetComponentsInChildren(typeof(CardUnderColorMono));
            CardUnderColorMono underMono = null;
            if(null != uvAggregates)
            {
                foreach(Component uva in uvAggregates)
                {
                    if(null == uva)
                    {
                        continue;
                    }
                    underMono = uva as CardUnderColorMono;
                    //1矩形 2方形 3圆形
                    underMono.SetUnderColor(data.pFriend.quality, 1);
                }
            }
            CardUnderColorMono bgColor = itemGo.transform.FindChild("Background/under").GetComponent(typeof(CardUnderColorMono)) as CardUnderColorMono;
            bgColor.SetUnderColor(data.pFriend.quality, 1);
            UILabel nameLabel = itemGo.transform.FindChild("info/name").GetComponent(typeof(UILabel)) as UILabel;
            nameLabel.text = data.pFriend.player_name;
            UILabel levelLabel = itemGo.transform.FindChild("info/level").GetComponent(typeof(UILabel)) as UILabel;
            levelLabel.text = data.pFriend.level.ToString();
            levelLabel = itemGo.transform.FindChild("info/army_kind").GetComponent(typeof(UILabel)) as UILabel;
            // The text id depends only on the isfriend flag being 1.
            int textID = 1==data.pFriend.isfriend? 70031 : 70032;
            levelLabel.text = MLangMgr.Inst().GetText(textID);
            UISprite suitSprite = UtilForFrame.GetComponentX(itemGo, "Friend_Icon/suit", typeof(UISprite)) as UISprite;
            suitSprite.spriteName = CardUtils.ConvertSuits4id(data.showCardInfo.suits);
            UILabel suitLabel = UtilForFrame.GetComponentX(itemGo, "Friend_Icon/suit_num", typeof(UILabel)) as UILabel;
            // A card number of zero or less is shown as "1".
            suitLabel.text = data.showCardInfo.number <= 0 ? "1" : data.showCardInfo.number.ToString();
            UtilForFrame.ShowCardStart( itemGo.transform.FindChild("Friend_Icon").gameObject, data.pFriend.star );
            BtnMonoHandler btnMH = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            btnMH.eventID = GUIFrameEventID.eSelectedReinforceItem;
            btnMH.obj = itemGo;
            // OnReinforceSelected parses this index back, so it must match the row's position in
            // the sorted list.
            btnMH.EventMsg = index.ToString();
            UIDragCamera udc = itemGo.GetComponent(typeof(UIDragCamera)) as UIDragCamera;
            Logger.Assert(null != udc, this.GetType().ToString() + " item_drag is null!!!");
            // Dragging on a row moves the scroll camera instead of being lost on the row.
            udc.draggableCamera = scrollRootCamera.GetComponent(typeof(UIDraggableCamera)) as UIDraggableCamera;
            UICheckbox checkBox = itemGo.GetComponent(typeof(UICheckbox)) as UICheckbox;
            
            Logger.Assert(null != checkBox, this.GetType().ToString() + " checkBox is null!!!");
            checkBox.isChecked = false;
            // With the grid as radioButtonRoot, NGUI keeps at most one row in that grid checked at
            // a time; every row starts unchecked.
            checkBox.radioButtonRoot = itemGo.transform.parent;
        }

        private void SetDragCameraInfo()
        {
            if (null == scrollRootCamera)
            {
                return;
            }
            // Points the scroll root's anchor and viewport at the main UI root's camera. The drag
            // bounds come from the grid, and the visible area is the rectangle between the frame's
            // TopLeft and BottomRight transforms.
            Transform mainRoot = NGUITools.GetRoot(GetRoot()).transform;
            UIDraggableCamera dragCamera = scrollRootCamera.GetComponent(typeof(UIDraggableCamera)) as UIDraggableCamera;
            Logger.Assert(null != dragCamera, this.GetType().ToString() + " drageCamera is null!!!");
            UIAnchor anchor = scrollRootGo.transform.FindChild("Anchor").GetComponent(typeof(UIAnchor)) as UIAnchor;
            // Places the anchor relative to the camera found below the main UI root.
            anchor.uiCamera = mainRoot.GetComponentInChildren(typeof(Camera)) as Camera;
            Transform tableRoot = (scrollRootGo.GetComponentInChildren(typeof(UIGrid)) as UIGrid).transform;
            dragCamera.rootForBounds = tableRoot;
            UIViewport uiViewPort = dragCamera.GetComponent(typeof(UIViewport)) as UIViewport;
            Logger.Assert(null != uiViewPort, this.GetType().ToString() + " uiViewPort is null!!!");
            // The viewport maps the frame's two corner transforms through this camera to set where
            // the scroll camera renders.
            uiViewPort.sourceCamera = mainRoot.FindChild("Camera").GetComponent(typeof(Camera)) as Camera;
            uiViewPort.topLeft = drageLeftTop;
            uiViewPort.bottomRight = drageRightBottom;
        }
        #endregion
        /// <summary>
        /// Releases every asset reference taken on load and destroys the separate scroll root
        /// instance; the frame root itself is left to base.OnRelease.
        /// </summary>
        public override void OnRelease()
        {
            base.OnRelease();
            if (frameRef != null)
            {
                frameRef.Release();
                frameRef = null;
            }
            if (null != scrollRootGo)
            {
                UnityEngine.Object.DestroyImmediate(scrollRootGo);
                scrollRootGo = null;
            }

            if (scrollRootRef != null)
            {
                scrollRootRef.Release();
                scrollRootRef = null;
            }
            if (listItemRef != null)
            {
                listItemRef.Release();
                listItemRef = null;
            }

            if(null != cardAssetRef
                && 0 < cardAssetRef.Count)
            {
                foreach(AssetRef ar in cardAssetRef.Values)
                {
                    if(null == ar)
                        continue;
                    ar.Release();
                }
                cardAssetRef.Clear();
            }
            


            // The picked id and the list are reset here; mecenaryIndex is reset when the next
            // list load replies.
            curFriendPlayerID = "0";
            reinforceList.Clear();
        }
        /// <summary>
        /// Gives the base class the row path above for locating each slot's change button.
        /// </summary>
        protected override string mGoPath_ChangeBtn
        {
            get { return playerRoleDataPath; }
        }

    }
}

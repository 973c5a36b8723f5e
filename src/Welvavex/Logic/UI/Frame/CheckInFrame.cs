/*
 * Shows the monthly daily check-in reward list and sends the sign-in request. On activation it
 * registers three button events and an "updataMeta" listener, rebuilds LocalUserData's
 * dailyGiftList from the check-in table for the current month, and instantiates a scroll view with
 * one cell per gift. A cell's index is stored in its event message. OnCheckIn sends a sign-in
 * request only when today is not 1 and the index equals daily_gift_count; otherwise it previews
 * the gift. On success, the count goes up, today becomes 1, the cell and the count label are
 * updated, the reward frame opens, and "updataMeta" makes the home frame refresh.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Db;
    using Welvavex.Base.Event;
    using Welvavex.Base.MLan;
    using Welvavex.Base.NetWork;
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Base.Util;
    using Welvavex.Logic.UData;
    using SimpleJson;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class CheckInFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Scroll list instance created outside the frame root. It is destroyed by hand before each
        /// rebuild and in OnRelease.
        /// </summary>
        private GameObject scroll;

        public CheckInFrame(int id) : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eCheckIn] += new GUIEventMgr.EventFunction(this.OnCheckIn);
            GUIEventMgr.funcs[GUIFrameEventID.eCloseCheckIn] += new GUIEventMgr.EventFunction(this.OnClose);
            GUIEventMgr.funcs[GUIFrameEventID.eClickCheckInHelp] += new GUIEventMgr.EventFunction(this.OnClickCheckInHelp);
            EventSystem.Instance().RegistEventListener("updataMeta", new EventSystem.EventCallback(this.updataUIMeta));
            this.GetDatas();
            this.UpdateDailyGiftList();
        }

        private void DisenableGiftBackground(GameObject root)
        {
        }

        /// <summary>
        /// Turns the taken and top sprites of a gift cell on or off together; true shows the cell
        /// as claimed. Both children must exist, or reading gameObject from Find's null result
        /// throws.
        /// </summary>
        private void DisenableToken(GameObject root, bool b)
        {
            GameObject gameObject = root.transform.Find("taken").gameObject;
            UISprite component = gameObject.GetComponent<UISprite>();
            component.enabled = b;
            GameObject top = root.transform.Find("top").gameObject;
            UISprite topSprite = top.GetComponent<UISprite>();
            topSprite.enabled = b;
        }

        /// <summary>
        /// Rebuilds the shared dailyGiftList from scratch for sign.daily_gift_month. A gift is
        /// taken when its count is at most daily_gift_count. For example, with daily_gift_count 3,
        /// entries with count 1, 2 and 3 are marked taken and count 4 is not.
        /// </summary>
        private void GetDatas()
        {
            LocalUserData.GetInstance().dailyGiftList.Clear();
            List<checkin_info.checkin_info_data> checkInInfoList = Formula_cs.GetCheckInInfoList(LocalUserData.GetInstance().sign.daily_gift_month);
            foreach (checkin_info.checkin_info_data data in checkInInfoList)
            {
                DailyGift item = new DailyGift {
                    data = data
                };
                if (data.count <= LocalUserData.GetInstance().sign.daily_gift_count)
                {
                    item.gotit = true;
                }
                LocalUserData.GetInstance().dailyGiftList.Add(item);
            }
        }

        /// <summary>
        /// Opens GetGiftFrame as a modal, then passes it the reward item id and amount.
        /// </summary>
        private void GoToGetGiftFrame(int id, int num)
        {
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetGiftFrame, true);
            GetGiftFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetGiftFrame) as GetGiftFrame;
            frame.MakeGift(id, num, 1);
        }

        /// <summary>
        /// command is the cell index that UpdateDailyGiftList stored as EventMsg. Convert.ToInt32
        /// throws FormatException on non-numeric text, and the list indexer throws when the index
        /// is out of range.
        /// </summary>
        private void OnCheckIn(GameObject go, UnityEngine.Object obj, string command)
        {
            int num = Convert.ToInt32(command);
            DailyGift dg = LocalUserData.GetInstance().dailyGiftList[num];
            // If the player already signed today, or the clicked cell is not the next one, only a
            // preview of that gift is shown and no request is sent.
            if (LocalUserData.GetInstance().sign.today == 1)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGiftFrame, true);
                GiftFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGiftFrame) as GiftFrame;
                frame.MakeGift(dg);
            }
            else if (num != LocalUserData.GetInstance().sign.daily_gift_count)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGiftFrame, true);
                GiftFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGiftFrame) as GiftFrame;
                frame.MakeGift(dg);
            }
            else
            {
                // The screen is blocked while the reply is awaited; the OK branch below lifts the
                // block.
                UIUtil.BlockScreenForWaiting(true);
                CTSsignMonthly cts = new CTSsignMonthly();
                SocketClient.ShareInstance().SendMsg(cts, delegate (JsonObject jd) {
                    STCsignMonthly stcsignMonthly = new STCsignMonthly();
                    stcsignMonthly.Parse(jd);
                    if (stcsignMonthly.code == ErrorCode.OK)
                    {
                        UIUtil.BlockScreenForWaiting(false);
                        // Mirrors the server locally: the count rises by one and today becomes 1.
                        // A later rebuild would therefore mark this gift taken and disable every
                        // cell.
                        LocalUserData.GetInstance().sign.daily_gift_count++;
                        LocalUserData.GetInstance().sign.today = 1;
                        this.UpdateCount();
                        // go is the clicked cell. Showing its taken sprites and clearing its event
                        // id matches how UpdateDailyGiftList sets up cells that are not clickable.
                        this.DisenableToken(go, true);
                        BtnMonoHandler component = go.GetComponent<BtnMonoHandler>();
                        BtnPressMonoHandler pressHandler = go.GetComponent<BtnPressMonoHandler>();
                        component.eventID = GUIFrameEventID.eNone;
                        pressHandler.open = true;
                        this.GoToGetGiftFrame(dg.data.item, dg.data.num);
                        // Dispatching "updataMeta" runs updataUIMeta on every registered listener,
                        // this frame included.
                        EventSystem.Instance().DispatchEvent("updataMeta", null);
                    }
                    else
                    {
                        // For a non-OK code, the code is broadcast as the payload of "nethint".
                        EventSystem.Instance().DispatchEvent("nethint", stcsignMonthly.code);
                    }
                });
            }
        }

        /// <summary>
        /// Opens the help frame as a modal; CheckInHelpFrame closes it by releasing all modals.
        /// </summary>
        private void OnClickCheckInHelp(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eCheckInHelpFrame, true);
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            Logger.LogError("error! CloseGiftFrame");
        }

        /// <summary>
        /// Mirrors the registrations made in OnActive, so none of these handlers run while the
        /// frame is inactive.
        /// </summary>
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eCheckIn] -= new GUIEventMgr.EventFunction(this.OnCheckIn);
            GUIEventMgr.funcs[GUIFrameEventID.eCloseCheckIn] -= new GUIEventMgr.EventFunction(this.OnClose);
            GUIEventMgr.funcs[GUIFrameEventID.eClickCheckInHelp] -= new GUIEventMgr.EventFunction(this.OnClickCheckInHelp);
            EventSystem.Instance().UnregistEventListener("updataMeta", new EventSystem.EventCallback(this.updataUIMeta));
        }

        /// <summary>
        /// Unlike the other frames here, it takes the asset reference before instantiating and
        /// builds the root with InstantiateFrame instead of plain Instantiate.
        /// </summary>
        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject root = this.InstantiateFrame(asset.Asset);
            base.SetRoot(root);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ActivityReward/CheckIn/ActivityDailyGiftFrame.prefab", this, "OnLoadFinished", true);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            // The scroll does not sit under the frame root, so it is destroyed here explicitly.
            UnityEngine.Object.Destroy(this.scroll);
        }

        /// <summary>
        /// Refreshes only the count label after a successful sign-in; the list is not rebuilt.
        /// </summary>
        private void UpdateCount()
        {
            GameObject gameObject = base.GetRoot().transform.Find("CheckIn/num").gameObject;
            UILabel component = gameObject.GetComponent<UILabel>();
            component.text = LocalUserData.GetInstance().sign.daily_gift_count.ToString();
        }

        /// <summary>
        /// Loads the scroll prefab and replaces any earlier instance. It wires the anchor and
        /// viewport to the default UI camera and to the TopLeft and BottomRight markers of the
        /// frame's main node, adds one cell per gift under Offset, and lets UIGrid lay the cells
        /// out.
        /// </summary>
        private void UpdateDailyGiftList()
        {
            AssetRef t = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ActivityReward/CheckIn/ActivityDailyGiftListScroll.prefab", true);
            if (this.scroll != null)
            {
                UnityEngine.Object.Destroy(this.scroll);
            }
            this.scroll = UnityEngine.Object.Instantiate(t.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject root = this.scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor anchor = root.GetComponent<UIAnchor>();
            Camera defaultUICamera = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            anchor.uiCamera = defaultUICamera;
            GameObject go = root.transform.FindChild("Offset").gameObject;
            GameObject viewCamera = this.scroll.transform.FindChild("Anchor/View Camera").gameObject;
            UIViewport viewport = viewCamera.GetComponent<UIViewport>();
            viewport.sourceCamera = defaultUICamera;
            GameObject main = base.GetRoot().transform.FindChild("main").gameObject;
            UIDragCamera dragCamera = main.GetComponent<UIDragCamera>();
            UIDraggableCamera draggableCamera = viewCamera.GetComponent<UIDraggableCamera>();
            // Dragging on main, or on any cell (see below), moves the same draggable view camera.
            dragCamera.draggableCamera = draggableCamera;
            viewport.topLeft = main.transform.FindChild("TopLeft");
            viewport.bottomRight = main.transform.FindChild("BottomRight");
            List<DailyGift> dailyGiftList = LocalUserData.GetInstance().dailyGiftList;
            base.GetRoot().transform.Find("CheckIn/num").gameObject.GetComponent<UILabel>().text = LocalUserData.GetInstance().sign.daily_gift_count.ToString();
            base.GetRoot().transform.Find("CheckIn/month").gameObject.GetComponent<UILabel>().text = LocalUserData.GetInstance().sign.daily_gift_month.ToString();
            int num = 0;
            foreach (DailyGift gift in dailyGiftList)
            {
                // The cell prefab is loaded inside the loop, once per gift.
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ActivityReward/CheckIn/ActivityDailyGift.prefab", true);
                GameObject gameObject = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                if (!gift.gotit)
                {
                    this.DisenableToken(gameObject, false);
                }
                int id = gift.data.item;
                int itemNum = gift.data.num;
                BtnMonoHandler handler = gameObject.GetComponent<BtnMonoHandler>();
                BtnPressMonoHandler pressHandler = gameObject.GetComponent<BtnPressMonoHandler>();
                // The index goes into EventMsg for OnCheckIn to parse; check_index is the same
                // index plus one. For example, the third gift gets EventMsg "2" and check_index 3.
                handler.EventMsg = num.ToString();
                pressHandler.check_index = num + 1;
                // When today is not 1, only the cell whose index equals daily_gift_count keeps its
                // event. For example, with a count of 4, only index 4 (the fifth gift) stays
                // active. When today is 1, every cell is disabled.
                if (LocalUserData.GetInstance().sign.today != 1)
                {
                    if (num != LocalUserData.GetInstance().sign.daily_gift_count)
                    {
                        handler.eventID = GUIFrameEventID.eNone;
                        pressHandler.open = true;
                    }
                }
                else
                {
                    handler.eventID = GUIFrameEventID.eNone;
                    pressHandler.open = true;
                }
                // num advances only after both of its uses as this cell's index.
                num++;
                EIDType type = Formula_cs.GetIdType(id);
                this.DisenableGiftBackground(gameObject);
                UICommonUtil.DrawGiftByType(type, id, itemNum, gameObject);
                gameObject.transform.parent = go.transform;
                gameObject.transform.localScale = Vector3.one;
                UIDragCamera cellDragCamera = gameObject.GetComponent<UIDragCamera>();
                cellDragCamera.draggableCamera = draggableCamera;
            }
            UIGrid grid = go.GetComponent<UIGrid>();
            grid.Reposition();
            // The Anchor is scaled by the resolution scale after layout, with z kept at 1.
            root.transform.localScale = new Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1f);
        }

        /// <summary>
        /// Runs on "updataMeta" and reaches into the home frame to refresh its counters and
        /// the check-in button.
        /// </summary>
        public void updataUIMeta(EventBase eb)
        {
            // The frame is cast with as, so a missing or different frame gives null and the next
            // call throws.
            HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
            frame.UpdateBaseMeta();
            frame.ChangeCheckInBtnStatus();
        }
    }
}

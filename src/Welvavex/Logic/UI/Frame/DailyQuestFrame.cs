/*
 * Shows the daily quest list and handles reward claiming. OnActive subscribes to the click, close
 * and go-to events and to the global refresh callback, then builds the list. OnDeactive removes
 * these subscriptions and, on the first visit to the feature, notifies the server. UpdateQuestList
 * rebuilds a scroll view from scratch from LocalUserData.dailyMissions, hiding quests above the
 * player's level and adding completed quests before uncompleted ones. Clicking a completed quest
 * sends a claim request. On success it opens a gift popup, rebuilds the local mission list and
 * dictionary from the server's reply, and redraws the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 日常任务frame
    /// </summary>
    public class DailyQuestFrame : GUIFrameDefaultImpl
    {

        public DailyQuestFrame(int id)
            : base(id)
        {

        }

        /// <summary>
        /// The instantiated scroll view is owned by this frame. It is replaced on every rebuild and
        /// destroyed in OnRelease.
        /// </summary>
        GameObject scroll;

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[GUIFrameEventID.eClickDailyQuestDone] += OnClickDone;
            GUIEventMgr.funcs[GUIFrameEventID.eClickDailyQuestUndone] += OnClickUndone;
            GUIEventMgr.funcs[GUIFrameEventID.eDailyQuestClose] += OnClose;
            GUIEventMgr.funcs[GUIFrameEventID.eDailyQuestGoTo] += OnDailyQuestGoTo;

            // While the frame is active, any global UI refresh redraws the quest list through this
            // subscription.
            GUIEventMgr.EventRefreshUICB += UpdateQuestList;
            UpdateQuestList();

            //新功能查看
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDailyQuest))
            {
                // On the first visit to this feature, the assistant shows the feature's unlock
                // tutorial message.
                int idx = UData.Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eDailyQuest);
                UICommonUtil.ShowAssistant(idx, true);
            }
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eClickDailyQuestDone] -= OnClickDone;
            GUIEventMgr.funcs[GUIFrameEventID.eClickDailyQuestUndone] -= OnClickUndone;
            GUIEventMgr.funcs[GUIFrameEventID.eDailyQuestClose] -= OnClose;
            GUIEventMgr.funcs[GUIFrameEventID.eDailyQuestGoTo] -= OnDailyQuestGoTo;

            GUIEventMgr.EventRefreshUICB -= UpdateQuestList;

            //新功能查看
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDailyQuest))
            {
                // This uses the same first-visit check as OnActive; here the server is notified of
                // the visit as the frame closes.
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eDailyQuest);
            }

            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/DailyQuestFrame.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject ig = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
            SetRoot(ig);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            GameObject.Destroy(scroll);
        }

        private void UpdateQuestList()
        {
            if (null != scroll)
            {
                // DestroyImmediate removes the old scroll at once, so its items are gone before
                // the replacement is instantiated in the same call.
                GameObject.DestroyImmediate(scroll);
            }

            // The prefab is loaded synchronously because the list is filled immediately
            // afterwards.
            AssetRef scrollPrb = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Quest/DailyQuestListScroll.prefab", true);
            scroll = (GameObject)GameObject.Instantiate(scrollPrb.Asset, Vector3.zero, Quaternion.identity);

            GameObject anchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor uiAnchor = anchor.GetComponent<UIAnchor>();
            // The anchor and viewport are tied to the default UI camera. The viewport bounds come
            // from the TopLeft and BottomRight markers under the frame's "main" child, so
            // scrolling is clipped to that area.
            uiAnchor.uiCamera = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            GameObject offset = anchor.transform.FindChild("Offset").gameObject;
            GameObject viewCamera = uiAnchor.transform.FindChild("View Camera").gameObject;
            UIViewport viewport = viewCamera.GetComponent<UIViewport>();
            viewport.sourceCamera = uiAnchor.uiCamera;
            GameObject root = GetRoot().transform.FindChild("main").gameObject;
            UIDraggableCamera udraggablecamera = viewCamera.GetComponent<UIDraggableCamera>();

            viewport.topLeft = root.transform.FindChild("TopLeft");
            viewport.bottomRight = root.transform.FindChild("BottomRight");

            List<DailyMissionData> doneList = new List<DailyMissionData>();
            List<DailyMissionData> undoneList = new List<DailyMissionData>();
            doneList.Clear();
            undoneList.Clear();
            foreach(DailyMissionData dmd in LocalUserData.GetInstance().dailyMissions)
            {      
                int levelID = dmd.data.open_level;
                // Quests whose open_level is above the player's level are hidden; for example,
                // open_level 10 is hidden at player level 8.
                if (levelID > LocalUserData.GetInstance().userListData.level)
                {
                    continue;
                }
                
                // The login quest stays hidden until its mission.done is nonzero. Other quests
                // appear whether or not they are done.
                if (dmd.data.id == (int)EDailyMissionID.eLogin)
                {
                    if (dmd.mission.done == 0)//未完成的登录
                    { 
                        continue;
                    }
                }
                
                // The stored done flag, computed by Formula_cs.DailyMissionDone when the data was
                // built, decides which group a quest joins.
                if (dmd.done)
                {
                    doneList.Add(dmd);
                }
                else
                {
                    undoneList.Add(dmd);
                }
            }
            
            // Completed quests are instantiated under the table before uncompleted ones, and each
            // group is sorted separately by sort_id.
            if (doneList.Count > 0)
            {
                ShowQuestList(doneList, offset, udraggablecamera);
            }
            if (undoneList.Count > 0)
            {
                ShowQuestList(undoneList, offset, udraggablecamera);
            }

            UITable table = offset.GetComponent<UITable>();
            // Reposition lays out the table once all items have been added as children.
            table.Reposition();

            // The anchor is scaled by the resolution scale on x and y, and z stays 1.
            uiAnchor.transform.localScale = new Vector3(
              assetResoType.resolutionScale.x,
              assetResoType.resolutionScale.y, 1);
        }

        private void OnDailyQuestGoTo(GameObject go, Object obj, string command)
        {
        }

        private void OnClose(GameObject go, Object obj, string command)
        {
            // Returns to the previous frame, then shows any newly unlocked feature in the home
            // context.
            GUIFrameMgrFactory.GetInstance().BackFrame();
            UICommonUtil.ShowNewFeature(NewFeatureUnlockFrame.EInWhere.eInHome);
        }
        //当点击可完成任务
        private void OnClickDone(GameObject go, Object obj, string command)
        {
            // The command is the mission ID string stored as EventMsg in ShowQuestList. A
            // non-numeric string or an ID missing from the dictionary throws here.
            int id = int.Parse(command);
            DailyMissionData __data = LocalUserData.GetInstance().dailyMissionsDic[id];
                
            int level_upgradeType = __data.data.id1;
            int num_goldOrdiamond = __data.data.num1;

            CTSgetDailyGift cts = new CTSgetDailyGift();
            cts.DailyID = id;//每日任务ID
            // Before the reply arrives, __data is captured, so the gift popup receives the mission
            // entry from before the local data is rebuilt.
            SocketClient.ShareInstance().SendMsg(cts, (jd) =>
            {
                STCgetDailyGift csb = new STCgetDailyGift();
                csb.Parse(jd);
                if (csb.code == ErrorCode.OK)
                {
                    //弹出框
                    GoToGetGiftFrame(__data);

                    //更新LocalUserData里的每日任务
                    LocalUserData.GetInstance().dailyMissions.Clear();
                    // The list and the dictionary are cleared together and refilled from
                    // csb.Daily, keyed by mission ID. Dictionary.Add throws if the reply repeats
                    // an ID.
                    LocalUserData.GetInstance().dailyMissionsDic.Clear();
                    if (csb.Daily.Count > 0)
                    {
                        foreach (playerMission tmp in csb.Daily)
                        {
                            // Each server mission is joined with its static quest info by ID, and
                            // its done flag is recomputed.
                            daily_reward_info.daily_reward_info_data data = Formula_cs.GetAllDailyQuestInfoById(tmp.id);
                            DailyMissionData dmdata = new DailyMissionData();
                            dmdata.mission = tmp;
                            dmdata.data = data;
                            dmdata.done = Formula_cs.DailyMissionDone(dmdata);
                            LocalUserData.GetInstance().dailyMissions.Add(dmdata);
                            LocalUserData.GetInstance().dailyMissionsDic.Add(dmdata.mission.id,dmdata);
                        }
                    }
                    // Redraws the scroll from the rebuilt data.
                    UpdateQuestList();
                    return;
                }
                // Any other code is dispatched as a "nethint" event carrying the code, and local
                // data is left unchanged.
                EventSystem.Instance().DispatchEvent("nethint", csb.code);
            });
        }

        private void GoToGetGiftFrame(DailyMissionData _data)
        {
            // While this flag is set, OnClickUndone returns without showing its tip.
            UICommonUtil.PREVENT_ONCLICK=true;

            // The gift count selects one of four popup frames. Counts outside 1 to 4 open no
            // frame.
            int gift_count=Formula_cs.MissionHowManyGifts(_data);
            if (gift_count == 1)
            {
                // Each branch shows the matching modal frame, fetches that frame by ID, and passes
                // it the mission so it can build the gifts.
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetOneGiftsFrame);
                GetOneGiftFrame tmp = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetOneGiftsFrame) as GetOneGiftFrame;
                tmp.MakeGift(_data);
            }
            else if (gift_count == 2)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetTwoGiftsFrame);
                GetTwoGiftFrame tmp = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetTwoGiftsFrame) as GetTwoGiftFrame;
                tmp.MakeGift(_data);
            }
            else if (gift_count == 3)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetThreeGiftsFrame);
                GetThreeGiftFrame tmp = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetThreeGiftsFrame) as GetThreeGiftFrame;
                tmp.MakeGift(_data);
            }
            else if (gift_count == 4)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetFourGiftsFrame);
                GetFourGiftFrame tmp = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetFourGiftsFrame) as GetFourGiftFrame;
                tmp.MakeGift(_data);
            }
        }

        private void ShowQuestList(List<DailyMissionData> list,
            GameObject offset, UIDraggableCamera udraggablecamera)
        {
            // Sorts the group in place, ascending by sort_id.
            list.Sort(SortDailyQuests);

            foreach (DailyMissionData discoverdata in list)
            {
                AssetRef refasset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Quest/DailyQuest.prefab", true);
                GameObject obj = (GameObject)GameObject.Instantiate(refasset.Asset, Vector3.zero, Quaternion.identity);
                // Items are parented under Offset so its UITable lays them out. Local scale is
                // reset to one after parenting.
                obj.transform.parent = offset.transform;
                obj.transform.localScale = Vector3.one;
                UIDragCamera dragCamera = obj.GetComponent<UIDragCamera>();
                // Linking the item to the draggable camera lets a drag that starts on an item
                // scroll the list.
                dragCamera.draggableCamera = udraggablecamera;

                UICommonUtil.MakeDailyQuest(discoverdata, obj);

                BtnMonoHandler bmh = obj.GetComponent<BtnMonoHandler>();
                // This ID string is passed back as the command argument to OnClickDone.
                bmh.EventMsg =discoverdata.mission.id.ToString();
                // The click event is chosen by recomputing DailyMissionDone rather than reading
                // the stored done flag.
                if (Formula_cs.DailyMissionDone(discoverdata))
                {
                    bmh.eventID = GUIFrameEventID.eClickDailyQuestDone;
                }
                else
                {
                    bmh.eventID = GUIFrameEventID.eClickDailyQuestUndone;
                }
            }
        }

        private void OnClickUndone(GameObject go, Object obj, string command)
        {
            if (UICommonUtil.PREVENT_ONCLICK)
            {
                return;
            }
            // Shows a tip whose text is looked up by error-string ID.
            MessageBox.Show(Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null);
        }

        /// <summary>
        /// Orders quests ascending by sort_id and returns 0 for equal values. Because List.Sort is
        /// not stable, quests with equal sort_id keep no guaranteed order.
        /// </summary>
        public int SortDailyQuests(DailyMissionData a, DailyMissionData b)
        {
            int aV = a.data.sort_id;
            int bV = b.data.sort_id;
            if (aV == bV)
            {
                return 0;
            }
            else if (aV > bV)
            {
                return 1;
            }
            else if (aV < bV)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}

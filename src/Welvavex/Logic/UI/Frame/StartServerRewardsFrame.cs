/*
 * Shows a scrolling list of server-start activity quests and lets the player claim the reward of a
 * quest whose progress has reached its target. OnActive subscribes the claim and undone button
 * events and builds the list through RefreshRewards. RefreshRewards instantiates a fresh scroll
 * prefab, wires its anchor and viewport to the default UI camera and to the root's bot corners,
 * and adds one row for each quest whose obj_type is 18. A claim sends CTSgetMissionGift. On an OK
 * reply, a gift popup chosen by gift count is opened, the returned quest goes to AddActivityQuest,
 * and the scroll is destroyed and rebuilt. The scroll GameObject is the shared state:
 * RefreshRewards creates it, and OnActive, the claim reply and OnRelease destroy it.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.MLan;
using Welvavex.Base.Db;
using UnityEngine;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using SimpleJson;


namespace Welvavex.Logic.UI.Frame
{
    public class StartServerRewardsFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// List scroll created by RefreshRewards with no parent, so the frame must destroy it
        /// before each rebuild and on release.
        /// </summary>
        private GameObject scroll;

        public StartServerRewardsFrame(int id) : base(id)
        {
        }

        public override void OnRelease()
        {
            // Destroyed explicitly because RefreshRewards instantiates it outside the frame root.
            GameObject.Destroy(scroll);
            base.OnRelease();
        }
        public override void OnActive()
        {
            base.OnActive();
            // Handlers are added on each activation and removed in OnDeactive. Without the
            // matching removal, a re-activated frame would run each handler once per activation.
            GUIEventMgr.funcs[(int)GUIEventID.START_SRVER_REWARD_GET_GIFT] += OnGetStartServerQuestGift;
            GUIEventMgr.funcs[(int)GUIEventID.START_SRVER_REWARD_UNDONE] += OnClickUndone;
            // A scroll left from an earlier activation is removed before a new one is built, so
            // only one list exists at a time.
            if (scroll != null)
                GameObject.Destroy(scroll);
            RefreshRewards();
        }


        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIEventID.START_SRVER_REWARD_GET_GIFT] -= OnGetStartServerQuestGift;
            GUIEventMgr.funcs[(int)GUIEventID.START_SRVER_REWARD_UNDONE] -= OnClickUndone;
            base.OnDeactive();
        }

        private void OnClickUndone(GameObject go, UnityEngine.Object obj, string command)
        {
            // Handler for START_SRVER_REWARD_UNDONE, which only shows a tip built from error
            // string 70164.
            MessageBox.Show(Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null);
        }

        private void OnGetStartServerQuestGift(GameObject go, UnityEngine.Object obj, string command)
        {
            // The button's EventMsg holds the quest id as a decimal string, set in RefreshRewards.
            // int.Parse throws on any other text, and the lookup expects the id to be present.
            int quetId = int.Parse(command);
            // The quest is captured before the request so that the reply handler can open the
            // popup from its data.
            ActivityQuestData quest = LocalUserData.GetInstance().ActivityQuestsDic[quetId];
            CTSgetMissionGift req = new CTSgetMissionGift();
            req.MissionID = quetId;

            // Everything that follows a successful claim runs in this reply callback, not after
            // SendMsg returns.
            SocketClient.ShareInstance().SendMsg(req, (JsonObject jd) =>
            {
                STCgetMissionGift retdata = new STCgetMissionGift();
                retdata.Parse(jd);
                if (retdata.code == ErrorCode.OK)
                {
                    // The popup is filled from the captured data. The reply's quest is then stored
                    // before the list is rebuilt, so the new rows read the updated progress.
                    GoToGetGiftFrame(quest.data);
                    LocalUserData.GetInstance().AddActivityQuest(retdata.Act_quest);
                    GameObject.Destroy(scroll);
                    RefreshRewards();
                    
                    // The home frame is fetched by id and cast so that its sign UI can be
                    // refreshed after the claim.
                    HomeFrame hFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
                    hFrame.OnEventRefreshSignUICB();
                    
                    UICommonUtil.UpdateHomeInfo();
                }
                else
                {
                    // A failure code is passed to the nethint event, and the list is left as it
                    // was.
                    EventSystem.Instance().DispatchEvent("nethint",retdata.code );
                }
            });
        }

        /// <summary>
        /// Picks a popup by the count from MissionHowManyGifts. For example, a count of 2 opens
        /// eGetTwoGiftFrame; any count outside 1 to 4 opens nothing. Each branch shows the frame
        /// modally first and then fetches it to call MakeGift.
        /// </summary>
        private void GoToGetGiftFrame(quest_activity_info.quest_activity_info_data data)
        {
            int i = Formula_cs.MissionHowManyGifts(data);
            if (i == 1)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetOneGiftFrame, true);
                GetOneGiftFrame of1 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetOneGiftFrame) as GetOneGiftFrame;
                of1.MakeGift(data);
            }
            else if (i == 2)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetTwoGiftFrame, true);
                GetTwoGiftFrame ft2 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetTwoGiftFrame) as GetTwoGiftFrame;
                ft2.MakeGift(data);
            }
            else if (i == 3)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetThreeGiftFrame, true);
                GetThreeGiftFrame of3 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetThreeGiftFrame) as GetThreeGiftFrame;
                of3.MakeGift(data);
            }
            else if (i == 4)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetFourGiftFrame, true);
                GetFourGiftFrame ft4 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetFourGiftFrame) as GetFourGiftFrame;
                ft4.MakeGift(data);
            }
        }


        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The prefab loads asynchronously, and the resource system calls back the method named
            // by the string, which must stay OnLoadFinished.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ActivityReward/Quest/StartServerRewards.prefab", this, "OnLoadFinished", true);
        }
        /// <summary>
        /// Makes the instantiated prefab the frame root, where RefreshRewards later looks for the
        /// bot child.
        /// </summary>
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject root = InstantiateFrame(asset.Asset);
            SetRoot(root);
        }

        private void RefreshRewards()
        {

            // Loaded synchronously, so the whole list exists when RefreshRewards returns.
            AssetRef resobj = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ActivityReward/Quest/StartServerRewardsListScroll.prefab", true);
            scroll = UnityEngine.Object.Instantiate(resobj.Asset, Vector3.zero, Quaternion.identity) as GameObject;

            // The scroll prefab must contain Anchor with the Offset and View Camera children.
            // Offset is the row parent carrying the UITable, and View Camera carries the viewport
            // and the draggable camera.
            GameObject anchorGO = (scroll.transform.FindChild("Anchor")).gameObject;
            UIAnchor anchor = anchorGO.GetComponent<UIAnchor>();
            UnityEngine.Camera uicmr = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            anchor.uiCamera = uicmr;

            GameObject offsetGO = anchorGO.transform.FindChild("Offset").gameObject;

            GameObject viewGO = anchor.transform.FindChild("View Camera").gameObject;
            UIViewport viewport = viewGO.GetComponent<UIViewport>();
            viewport.sourceCamera = uicmr;

            // The viewport rectangle comes from the TopLeft and BottomRight markers under the
            // root's bot child, so the list is clipped to that area.
            GameObject botGO = (GetRoot().transform.FindChild("bot")).gameObject;
            UIDraggableCamera draggable = viewGO.GetComponent<UIDraggableCamera>();
            viewport.topLeft = botGO.transform.FindChild("TopLeft");
            viewport.bottomRight = botGO.transform.FindChild("BottomRight");

            foreach (KeyValuePair<int, ActivityQuestData> pair in LocalUserData.GetInstance().ActivityQuestsDic)
            {
                if (pair.Value.data.obj_type != 18)
                    continue;
                bool canGetGift = false;
                // A quest is claimable once done reaches obj_num. For example, with obj_num 5,
                // done values of 5 or 6 are claimable and 4 is not.
                if (pair.Value.data.obj_num <= pair.Value.mission.done)
                {
                    canGetGift = true;
                }

                // Each row is parented under Offset at unit scale so that the UITable can lay it
                // out.
                AssetRef resobj2 = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ActivityReward/Quest/ActivityQuestFrame.prefab", true);
                GameObject item = UnityEngine.Object.Instantiate(resobj2.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                item.transform.parent = offsetGO.transform;
                item.transform.localScale = Vector3.one;

                // The row's main area drags the shared list camera, so swiping a row scrolls the
                // list.
                UIDragCamera dragCamera = ((item.transform.Find("main")).gameObject).GetComponent<UIDragCamera>();
                dragCamera.draggableCamera = draggable;

                UILabel label = ((item.transform.Find("icon/text")).gameObject).GetComponent<UILabel>();
                label.text = MLangMgr.Inst().GetText(pair.Value.data.task_name);

                UILabel label2 = ((item.transform.Find("title/text")).gameObject).GetComponent<UILabel>();
                // The objective text takes obj_num as its single format argument.
                label2.text = MLangMgr.Inst().GetTextById(pair.Value.data.task_obj, new string[] { pair.Value.data.obj_num.ToString() });

                // Unclaimable rows hide the claim button. Claimable rows clear the main area's
                // event, and their button carries the quest id that OnGetStartServerQuestGift
                // parses.
                if (!canGetGift)
                {
                    ((item.transform.Find("btn")).gameObject).SetActive(false);
                }
                else
                {
                    ((item.transform.Find("main")).gameObject).GetComponent<BtnMonoHandler>
                     ().eventID = GUIFrameEventID.eNone;

                    ((item.transform.Find("btn")).gameObject).GetComponent<BtnMonoHandler>
                     ().EventMsg = pair.Value.data.id.ToString();
                }
                
                // There are up to four reward slots. A zero id leaves slot item/itemN untouched;
                // otherwise the id's type decides how DrawGiftByType draws the id and amount.
                if (pair.Value.data.id1 != 0)
                {
                    EIDType eidType = Formula_cs.GetIdType(pair.Value.data.id1);
                    UICommonUtil.DrawGiftByType(eidType, pair.Value.data.id1, pair.Value.data.num1, (item.transform.Find("item/item1")).gameObject);
                }
                if (pair.Value.data.id2 != 0)
                {
                    EIDType eidType = Formula_cs.GetIdType(pair.Value.data.id2);
                    UICommonUtil.DrawGiftByType(eidType, pair.Value.data.id2, pair.Value.data.num2, (item.transform.Find("item/item2")).gameObject);
                }
                if (pair.Value.data.id3 != 0)
                {
                    EIDType eidType = Formula_cs.GetIdType(pair.Value.data.id3);
                    UICommonUtil.DrawGiftByType(eidType, pair.Value.data.id3, pair.Value.data.num3, (item.transform.Find("item/item3")).gameObject);
                }
                if (pair.Value.data.id4 != 0)
                {
                    EIDType eidType = Formula_cs.GetIdType(pair.Value.data.id4);
                    UICommonUtil.DrawGiftByType(eidType, pair.Value.data.id4, pair.Value.data.num4, (item.transform.Find("item/item4")).gameObject);
                }
            }
            // Rows are laid out only after all of them are added. The anchor is then scaled by the
            // resolution scale on x and y, with z kept at 1.
            UITable table = offsetGO.GetComponent<UITable>();
            table.Reposition();
            anchor.transform.localScale =new Vector3 (assetResoType.resolutionScale.x,assetResoType.resolutionScale.y,1);
        }

    }
}

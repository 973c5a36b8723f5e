/*
 * A quest list frame built from LocalUserData.missions. On each activation, it subscribes four
 * click handlers and builds a separate scroll view object whose anchor and viewport are tied to
 * the default UI camera and to corner markers under the root's "main" child. Missions the player's
 * level has unlocked are split into done and undone groups, each sorted by sort_id and added as
 * buttons carrying the mission id. Clicking a done quest sends a gift claim to the server. On
 * success, it shows a gift popup, updates both missions and missionsDic from the reply, and
 * rebuilds the scroll view. The go-to button closes the frame and navigates by quest type.
 */
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using System.Collections.Generic;
using Welvavex.Logic.Scene;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using System;
using SimpleJson;
using static Welvavex.Base.Db.quest_info;



namespace Welvavex.Logic.UI.Frame
{
    public class QuestFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// This scroll view is instantiated on its own and is not parented under the frame root, so
        /// it has to be destroyed explicitly; OnRelease and the claim success path both do that.
        /// </summary>
        private GameObject scroll;

        public QuestFrame(int id) : base(id) { }

        public override void OnActive()
        {
            base.OnActive();

            // Each handler added here has a matching removal in OnDeactive, so repeated activation
            // does not stack handlers.
            GUIEventMgr.funcs[GUIFrameEventID.eClickQuestDone] += OnClickDone;
            GUIEventMgr.funcs[GUIFrameEventID.eClickQuestUndone] += OnClickUndone;
            GUIEventMgr.funcs[GUIFrameEventID.eBackTopFrame] += OnClose;

            GUIEventMgr.funcs[GUIFrameEventID.eClickQuestGoTo] += OnQuestGoTo;

            UpdateQuestList();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eClickQuestDone] -= OnClickDone;
            GUIEventMgr.funcs[GUIFrameEventID.eClickQuestUndone] -= OnClickUndone;
            GUIEventMgr.funcs[GUIFrameEventID.eBackTopFrame] -= OnClose;
            GUIEventMgr.funcs[GUIFrameEventID.eClickQuestGoTo] -= OnQuestGoTo;

            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/QuestFrame.prefab", this, "OnLoadFinished", true);

        }

        void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            this.SetRoot(go);
        }

        public override void OnRelease()
        {
            // The scroll is destroyed before base release because it lives outside the root's
            // hierarchy.
            UnityEngine.GameObject.Destroy(scroll);
            base.OnRelease();
        }

        /// <summary>
        /// 更新任务列表
        /// </summary>
        void UpdateQuestList()
        {
            //创建滚动条
            AssetRef asset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Quest/QuestListScroll.prefab", true);
            // The prefab is loaded synchronously, so the whole list is built within OnActive;
            // UpdateQuestList also reads GetRoot(), so the frame's root must already exist.
            scroll = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject anchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor uAnchor = anchor.GetComponent<UIAnchor>();
            Camera cam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            uAnchor.uiCamera = cam;

            GameObject offset = anchor.transform.FindChild("Offset").gameObject;

            GameObject view = uAnchor.transform.FindChild("View Camera").gameObject;
            UIViewport uVp = view.GetComponent<UIViewport>();
            uVp.sourceCamera = cam;
            GameObject mainSlot = GetRoot().transform.FindChild("main").gameObject;
            UIDraggableCamera dragCamera = view.GetComponent<UIDraggableCamera>();
            // The viewport's corners come from marker transforms in the frame prefab, so the
            // scroll view's visible area follows the frame's "main" layout.
            uVp.topLeft = mainSlot.transform.FindChild("TopLeft");
            uVp.bottomRight= mainSlot.transform.FindChild("BottomRight");

            //解析任务
            List<MissionData> doneList = new List<MissionData>();
            List<MissionData> undoneList = new List<MissionData>();
            doneList.Clear();
            undoneList.Clear();
            // A mission is listed only when open_level is at or below the player's level. For
            // example, with the player at level 10, a mission needing level 12 is skipped, and one
            // needing level 10 goes into the done or undone list by its done flag.
            foreach (MissionData md in LocalUserData.GetInstance().missions)
            {
                int needLvl = md.data.open_level;
                if (needLvl > LocalUserData.GetInstance().userListData.level)
                {
                    continue;
                }

                if (md.done)
                {
                    doneList.Add(md);
                    continue;
                }

                undoneList.Add(md);
                continue;
            }

            // Done quests are added first and undone ones after, so completed quests come before
            // unfinished ones under the same Offset parent.
            if (doneList.Count > 0)
            {
                ShowQuestList(doneList, offset, dragCamera);
            }

            if (undoneList.Count > 0)
            {
                ShowQuestList(undoneList, offset, dragCamera);
            }

            //重新排序
            UITable uTable = offset.GetComponent<UITable>();
            // Reposition lays out the entries just added under Offset.
            uTable.Reposition();

            // The anchor is scaled only in x and y by the shared resolution scale.
            anchor.transform.localScale = new Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1);

        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// 点击GO TO
        /// </summary>
        /// <param name="command">任务ID</param>
        void OnQuestGoTo(GameObject go, UnityEngine.Object obj, string command)
        {
            // The command is the mission id that ShowQuestList stored in the button's EventMsg. A
            // non-numeric command throws in int.Parse, and an id not in missionsDic throws on the
            // lookup.
            int missionID = int.Parse(command);
            MissionData md = LocalUserData.GetInstance().missionsDic[missionID];

            // The quest frame is closed before any navigation, so a quest type with no matching
            // branch below just closes the frame.
            GUIFrameMgrFactory.GetInstance().BackFrame();

            // obj_type selects the destination; for the level quest types, obj_num is read as the
            // level id, and the map comes from that level's PVE story entry.
            QuestType type = (QuestType) md.data.obj_type;
            if (type == QuestType.eFinishHardLevel)
            {
                int level_id = md.data.obj_num;
                int map_id = Formula_cs.GetPVEStoryById(level_id).map_id;

                UICommonUtil.GoToMapLevel(level_id, map_id, EStageDifficulty.eHard);
            }

            if (type == QuestType.eFinishEasyLevel)
            {
                int level_id = md.data.obj_num;
                int map_id = Formula_cs.GetPVEStoryById(level_id).map_id;

                UICommonUtil.GoToMapLevel(level_id, map_id, EStageDifficulty.eNormal);
            }

            if (type == QuestType.eFinishHardLevelTimes)
            {
                //切换难度
                IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);

                int map_id = IGameMapFactory.GetInstance().GetLatestMap();
                UICommonUtil.GoToMap(map_id, EStageDifficulty.eHard);
                
            }

            if (type == QuestType.eFinishEasyLevelTimes)
            {
                //切换难度
                IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);

                int map_id = IGameMapFactory.GetInstance().GetLatestMap();
                UICommonUtil.GoToMap(map_id, EStageDifficulty.eNormal);
            }

            if (type == QuestType.eDiamondGachaTimes)
            {
                UICommonUtil.GoToGacha(GachaFrame.EWhereToGo.eDiamond);
            }

            if (type == QuestType.eFreeGachaTimes)
            {
                UICommonUtil.GoToGacha(GachaFrame.EWhereToGo.eFree);
            }

            if (type == QuestType.eFaithGachaTimes)
            {
                UICommonUtil.GoToGacha(GachaFrame.EWhereToGo.eFaith);
            }

            // All three evolve quest types lead to the same hero advance screen.
            if (type == QuestType.eFinishHeroBlueEvolveNum || 
                type == QuestType.eFinishHeroGreenEvolveNum ||
                type == QuestType.eFinishHeroPurpleEvolveNum)
            {
                UICommonUtil.GoToAdvanceHero();
            }


        }

        /// <summary>
        /// 点击完成任务
        /// </summary>
        void OnClickDone(GameObject go, UnityEngine.Object obj, string command)
        {
            //领取任务奖励
            //消息监听
            int _index = int.Parse(command);
            // The command is the mission id; the mission is looked up now and captured by the
            // reply callback below.
            MissionData _mission = LocalUserData.GetInstance().missionsDic[_index];

            int id = _mission.data.id1;
            int num = _mission.data.num1;
            CTSgetMissionGift _msg = new CTSgetMissionGift();
            _msg.MissionID = _index;
            // The reply is handled in this callback. Local mission data changes only when the
            // server returns ErrorCode.OK; any other code is passed to the "nethint" event and the
            // list stays as it was.
            SocketClient.ShareInstance().SendMsg(_msg, jd =>
            {
                STCgetMissionGift _stc = new STCgetMissionGift();
                _stc.Parse(jd);
                if (_stc.code == ErrorCode.OK)
                {
                    GoToGetGiftFrame(_mission);

                    #region 刷新UserData数据
                    // The claimed mission is removed from both the dictionary and the list, which
                    // the rest of this frame keeps in step.
                    LocalUserData.GetInstance().missionsDic.Remove(_index);
                    LocalUserData.GetInstance().missions.Remove(_mission);


                    //重新更新任务数据
                    if (_stc.Mission.Count > 0)
                    {
                        foreach (playerMission pm in _stc.Mission)
                        {
                            quest_info_data ai = Formula_cs.GetAllQuestInfoById(pm.id);
                            // Missions in the reply either update an existing entry or are added
                            // to both collections. For an existing entry, the server's done value
                            // is copied and MissionData.done is recomputed. A new entry, for
                            // example a follow-up mission id not seen before, is built with its
                            // quest_info row, added to the list and registered under its id. The
                            // ContainsKey check keeps the dictionary Add from throwing on a
                            // duplicate.
                            if(LocalUserData.GetInstance().missionsDic.ContainsKey(pm.id))
                            {
                                MissionData newData = LocalUserData.GetInstance().missionsDic[pm.id];
                                newData.mission.done = pm.done;
                                newData.done = Formula_cs.MissionDone(newData);
                            }
                            else
                            {
                                MissionData m = new MissionData();
                                m.mission = pm;
                                m.data = ai;
                                m.done = Formula_cs.MissionDone(m);

                                LocalUserData.GetInstance().missions.Add(m);
                                LocalUserData.GetInstance().missionsDic.Add(m.mission.id, m);
                            }
                        }
                        
                    }

                    #endregion

                    #region update UI
                    // The old scroll view is destroyed and a new one is built, which re-filters
                    // and re-sorts the missions that have just changed.
                    UnityEngine.Object.Destroy(scroll);
                    UpdateQuestList();
                    #endregion

                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", _stc.code);
                }

            }
            );
       
        }

        void GoToGetGiftFrame(MissionData _data)
        {
            // The shared flag that OnClickUndone checks is set here, so clicks on undone quests
            // show no tip while it stays true.
            UICommonUtil.PREVENT_ONCLICK = true;
            int num = Formula_cs.MissionHowManyGifts(_data);
            // The number of gift slots picks one of four popup frames. Each popup is shown as
            // modal, then fetched and filled from the mission; a count outside 1 to 4 shows no
            // popup.
            if (num == 1)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpGetOneGiftFrame, true);
                GetOneGiftFrame ogf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpGetOneGiftFrame) as GetOneGiftFrame;
                ogf.MakeGift(_data);
            }
            else if(num == 2)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpGetTwoGiftFrame, true);
                GetTwoGiftFrame tgf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpGetTwoGiftFrame) as GetTwoGiftFrame;
                tgf.MakeGift(_data);
            }
            else if(num == 3)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpGetThreeGiftFrame, true);
                GetThreeGiftFrame tgf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpGetThreeGiftFrame) as GetThreeGiftFrame;
                tgf.MakeGift(_data);
            }
            else if(num == 4)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpGetFourGiftFrame, true);
                GetFourGiftFrame fgf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpGetFourGiftFrame) as GetFourGiftFrame;
                fgf.MakeGift(_data);
            }
        }

        void ShowQuestList(List<MissionData> list, GameObject offset, UIDraggableCamera udraggablecamera)
        {
            // The list is sorted in place by sort_id before its entries are created, so the
            // entries are added under Offset in ascending sort_id order.
            list.Sort(SortQuests);
            foreach (MissionData md in list)
            {
                //创建单个Quest
                AssetRef a = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Quest/quest.prefab", true);
                GameObject theQuest = GameObject.Instantiate(a.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                // Setting the parent keeps the world transform, which can change the local scale.
                // The scale is therefore reset to one after parenting, so the entry keeps its
                // prefab size.
                theQuest.transform.parent = offset.transform;
                theQuest.transform.localScale = Vector3.one;

                UIDragCamera dragCamera = theQuest.GetComponent<UIDragCamera>();
                // This links the entry to the scroll view's draggable camera, so dragging on an
                // entry scrolls the list.
                dragCamera.draggableCamera = udraggablecamera;

                UICommonUtil.MakeQuest(md, theQuest);

                BtnMonoHandler btnMono = theQuest.GetComponent<BtnMonoHandler>();
                // The mission id is stored as the button message; the chosen event id routes the
                // click to OnClickDone for done missions and to OnClickUndone for the others.
                btnMono.EventMsg = md.mission.id.ToString();
                if (md.done)
                {
                    btnMono.eventID = GUIFrameEventID.eClickQuestDone;
                }
                else
                {
                    btnMono.eventID = GUIFrameEventID.eClickQuestUndone;
                }
            }
        }

        void OnClickUndone(GameObject go, UnityEngine.Object obj, string command)
        {
            // While the flag set by GoToGetGiftFrame is on, clicks on unfinished quests are
            // ignored.
            if (UICommonUtil.PREVENT_ONCLICK)
            {
                return;
            }

            MessageBox.Show(Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null);
        }

        /// <summary>
        /// The comparison orders quests by ascending sort_id; sort_id 3 against 7 returns -1, so 3
        /// comes first. List.Sort is not stable, so quests with equal sort_id can appear in any
        /// order.
        /// </summary>
        public int SortQuests(MissionData a, MissionData b)
        {
            int a_sortID = a.data.sort_id;
            int b_sortID = b.data.sort_id;

            if (a_sortID == b_sortID)
            {
                return 0;
            }
            else if (a_sortID > b_sortID)
            {
                return 1;
            }
            else if (a_sortID < b_sortID)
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

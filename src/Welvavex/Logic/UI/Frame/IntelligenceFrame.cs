/*
 * Shows a two-pane list of battle reports held in LocalUserData. The left pane is a scroll view
 * with one row per report and an unread/total counter, and the right pane shows the details of the
 * row clicked. The frame prefab is loaded asynchronously and becomes the root in OnLoadFinished.
 * OnActive subscribes the item and revenge click handlers on the shared GUIEventMgr table,
 * rebuilds the list and hides the detail pane; OnDeactive unsubscribes both handlers. A row click
 * fills the details and, for an unread report, marks it read locally, hides its new-marker, tells
 * the server and recounts. A revenge click starts a battle on the report's story map.
 */
namespace Welvavex.Logic.UI.Frame
{
    using System.Collections.Generic;
    using Welvavex.Base.Db;
    using Welvavex.Base.Util;
    using UnityEngine;
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Base.NetWork;
    using SimpleJson;
    using Welvavex.Logic.UData;
    using Welvavex.Logic.NetWork;
    using Welvavex.Base.MLan;

    public class IntelligenceFrame : GUIFrameDefaultImpl, TabContentFrameBase
    {
        /// <summary>
        /// Id of the report last clicked, parsed from the row's EventMsg. It is the key into both
        /// LocalUserData's intelligenceListsDic and intelligenceGoDic.
        /// </summary>
        private int page;
        /// <summary>
        /// Scroll view instance built by updateIntelligenceList, held so that the next rebuild and
        /// OnRelease can destroy it.
        /// </summary>
        private GameObject scroll;
        protected TabWidgets tabWidget;
        /// <summary>
        /// Maps each report id to its row object in the current scroll, and OnClickIntelligenceItem
        /// reads it to hide that row's new-marker. It is cleared and refilled on every list
        /// rebuild, and a duplicate id keeps only the last row built for it.
        /// </summary>
        public Dictionary<int, GameObject> intelligenceGoDic = new Dictionary<int, GameObject>();

        public IntelligenceFrame(int id)
            : base(id)
        {
        }

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // Handlers are added with += on every activation and removed in OnDeactive. Each
            // activation therefore needs its matching deactivation, or a single click would reach
            // the handler twice.
            GUIEventMgr.funcs[GUIFrameEventID.eClickIntelligenceItem] += OnClickIntelligenceItem;
            GUIEventMgr.funcs[GUIFrameEventID.eClickIntelligenceRevenge] += OnClickIntelligenceRevenge;
            // The list is rebuilt first and the detail pane and revenge button are hidden
            // afterwards, so activation starts with no report selected.
            updateIntelligenceList();
            ClearIntelligenceContent();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eClickIntelligenceItem] -= new GUIEventMgr.EventFunction(OnClickIntelligenceItem);
            GUIEventMgr.funcs[GUIFrameEventID.eClickIntelligenceRevenge] -= new GUIEventMgr.EventFunction(OnClickIntelligenceRevenge);
        }

        private void OnClickIntelligenceItem(GameObject go, UnityEngine.Object obj, string command)
        {
            // command is the report id that updateIntelligenceList wrote into the row's EventMsg
            // as a string; for example, "42" gives page 42.
            page = int.Parse(command);
            updateIntelligenceContent(page);
            IntelligenceData intelligence = LocalUserData.GetInstance().intelligenceListsDic[page];
            // Only a click on an unread report changes state. The flag is flipped locally before
            // the server is told, so the count that UpdateCount recomputes already includes the
            // change. A repeat click only redraws the details.
            if (intelligence.Intelligence_data.isread == 0)
            {
                intelligence.Intelligence_data.isread = 1;
                UpdateNew(intelligenceGoDic[page], false);
                IntelligenceStatusSync(page);
                UpdateCount();
            }
        }

        private void OnClickIntelligenceRevenge(GameObject go, UnityEngine.Object obj, string command)
        {
            // command is the report id that EnableBtn stored in the button's EventMsg when the
            // details were filled.
            int intelligenceListsDicId = int.Parse(command);
            IntelligenceData intelligence = LocalUserData.GetInstance().intelligenceListsDic[intelligenceListsDicId];
            int storyId = intelligence.Intelligence_data.sid;
            // The report's sid is a story id, and PvpStart receives that story's map_id together
            // with the same story id.
            int mapId = Formula_cs.GetPVEStoryById(storyId).map_id;
            MapHandler.PvpStart(mapId, storyId);
        }

        /// <summary>
        /// Builds a fresh scroll view with one row per report and writes the "unread/total"
        /// counter. Each call destroys the previous scroll and instantiates a new one; OnRelease destroys the one held last.
        /// </summary>
        public void updateIntelligenceList()
        {
            if (scroll != null)
            {
                UnityEngine.Object.Destroy(scroll);
            }
            AssetRef textRes = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Intelligence/IntelligenceScroll.prefab", true);
            scroll = UnityEngine.Object.Instantiate(textRes.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // Wires the new scroll to this frame. The anchor and viewport use the default UI
            // camera, and the viewport corners are the TopLeft and BottomRight markers under the
            // frame's left pane, so the visible area follows that pane.
            GameObject anchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor uia = anchor.GetComponent<UIAnchor>();
            Camera cam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            uia.uiCamera = cam;
            GameObject grid = anchor.transform.FindChild("Offset").gameObject;
            GameObject viewCam = uia.transform.FindChild("View Camera").gameObject;
            UIViewport vp = viewCam.GetComponent<UIViewport>();
            vp.sourceCamera = cam;
            GameObject left = GetRoot().transform.FindChild("left").gameObject;
            UIDraggableCamera dra = viewCam.GetComponent<UIDraggableCamera>();
            vp.topLeft = left.transform.FindChild("TopLeft");
            vp.bottomRight = left.transform.FindChild("BottomRight");
            List<IntelligenceData> ild = LocalUserData.GetInstance().intelligenceLists;
            int id = 0;
            int total = ild.Count;
            int notWatched = 0;
            // Cleared before the loop so that no id keeps pointing at a row destroyed along with
            // the old scroll.
            intelligenceGoDic.Clear();
            foreach (IntelligenceData item in ild)
            {
                id = item.Intelligence_data.id;
                // Each report gets its own prefab instance. Every row's checkbox uses the grid as
                // its radio root, so all the rows form one radio group.
                AssetRef prefab = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Intelligence/Intelligence.prefab", true);
                GameObject scrollItem = UnityEngine.Object.Instantiate(prefab.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                if (!intelligenceGoDic.ContainsKey(id))
                {
                    intelligenceGoDic.Add(id, scrollItem);
                }
                else
                {
                    intelligenceGoDic[id] = scrollItem;
                }
                UICheckbox uiCB = scrollItem.GetComponent<UICheckbox>();
                uiCB.radioButtonRoot = grid.transform;
                int pType = item.Intelligence_data.p_type;
                int type = item.Intelligence_data.type;
                int result = item.Intelligence_data.result;
                int isRead = item.Intelligence_data.isread;
                EIntelligenceTitle titleType = EIntelligenceTitle.eNone;
                EIntelligenceSubTitle subTitleType = EIntelligenceSubTitle.eNone;
                // Title and subtitle come from result, pType and type. For example, result 0 with
                // pType 0 gives eDefenseFailure, result 1 with pType 1 gives eAttackSucceed, and
                // type 1 or 2 picks the gold-mine or gem-mine subtitle. Any other value leaves
                // eNone, whose int value is still passed to GetText.
                if (result == 0)
                {
                    if (pType == 0)
                    {
                        titleType = EIntelligenceTitle.eDefenseFailure;
                    }
                    else if (pType == 1)
                    {
                        titleType = EIntelligenceTitle.eAttackFailure;
                    }
                    if (type == 1)
                    {
                        subTitleType = EIntelligenceSubTitle.eGoldMineAttacked;
                    }
                    else if (type == 2)
                    {
                        subTitleType = EIntelligenceSubTitle.eGemMineAttacked;
                    }
                }
                else if (result == 1)
                {
                    if (pType == 0)
                    {
                        titleType = EIntelligenceTitle.eDefenseSucceed;
                    }
                    else if (pType == 1)
                    {
                        titleType = EIntelligenceTitle.eAttackSucceed;
                    }
                    if (type == 1)
                    {
                        subTitleType = EIntelligenceSubTitle.eAttackGoldMine;
                    }
                    else if (type == 2)
                    {
                        subTitleType = EIntelligenceSubTitle.eAttackGemMine;
                    }
                }
                scrollItem.transform.FindChild("GameObject/name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText((int)titleType);
                scrollItem.transform.FindChild("GameObject/content").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText((int)subTitleType);
                // Only isread 0 counts as unread and shows the marker. A value other than 0 or 1
                // leaves the prefab's marker state as it was.
                if (isRead == 0)
                {
                    notWatched++;
                    UpdateNew(scrollItem, true);
                }
                else if (isRead == 1)
                {
                    UpdateNew(scrollItem, false);
                }
                scrollItem.transform.FindChild("GameObject/time").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetUnixTimeStamp(item.Intelligence_data.gapTime);
                // Rows are reparented under the grid with their local scale reset to one.
                // UITable.Reposition after the loop then lays them out.
                scrollItem.transform.parent = grid.transform;
                scrollItem.transform.localScale = Vector3.one;
                UIDragCamera uidc = scrollItem.GetComponent<UIDragCamera>();
                uidc.draggableCamera = dra;
                // A row click carries its report id as a string and raises eClickIntelligenceItem,
                // which the subscription in OnActive routes to OnClickIntelligenceItem.
                scrollItem.GetComponent<BtnMonoHandler>().EventMsg = string.Empty + id;
                scrollItem.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eClickIntelligenceItem;
            }
            UITable uit = grid.GetComponent<UITable>();
            uit.Reposition();
            // The anchor is scaled by the current resolution factor on x and y, with z kept at 1.
            uia.transform.localScale = new Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1);
            // The counter reads unread over total; for example, 3 unread reports out of 10 shows
            // "3/10".
            root.transform.FindChild("left/num").gameObject.GetComponent<UILabel>().text = notWatched.ToString() + "/" + total.ToString();
        }

        /// <summary>
        /// Shows or hides a row's new-marker label and its backing sprite together; b is true for
        /// an unread report.
        /// </summary>
        private void UpdateNew(GameObject go, bool b)
        {
            if (b)
            {
                go.transform.FindChild("GameObject/newa").gameObject.GetComponent<UILabel>().enabled = true;
                go.transform.FindChild("GameObject/under_black").gameObject.GetComponent<UISprite>().enabled = true;
            }
            else
            {
                go.transform.FindChild("GameObject/newa").gameObject.GetComponent<UILabel>().enabled = false;
                go.transform.FindChild("GameObject/under_black").gameObject.GetComponent<UISprite>().enabled = false;
            }
        }

        /// <summary>
        /// Hides the detail pane and the revenge button, which leaves no report shown as selected.
        /// </summary>
        private void ClearIntelligenceContent()
        {
            SetActiveIntelligenceContent();
            EnableBtn(false);
        }

        private void SetActiveIntelligenceContent(bool b = false)
        {
            // SetActiveRecursively also switches every child, so the labels filled by
            // updateIntelligenceContent are hidden or shown with the pane.
            GetRoot().transform.Find("right/background").gameObject.SetActiveRecursively(b);
        }

        private void EnableBtn(bool b, int id = -1)
        {
            if (b)
            {
                root.transform.FindChild("right/Button").gameObject.SetActiveRecursively(b);
                root.transform.FindChild("right/Button").gameObject.GetComponent<BtnMonoHandler>().EventMsg = id.ToString();
            }
            else
            {
                root.transform.FindChild("right/Button").gameObject.SetActiveRecursively(b);
            }
        }

        private void updateIntelligenceContent(int id)
        {
            // The pane is switched on only when it is off, so the first click after
            // ClearIntelligenceContent reveals it and later clicks only refill it.
            if (!GetRoot().transform.Find("right/background").gameObject.active)
            {
                GetRoot().transform.Find("right/background").gameObject.SetActiveRecursively(true);
            }
            IntelligenceData intelligence = LocalUserData.GetInstance().intelligenceListsDic[id];
            EIntelligenceTitle titleType = EIntelligenceTitle.eNone;
            int pType = intelligence.Intelligence_data.p_type;
            int type = intelligence.Intelligence_data.type;
            int result = intelligence.Intelligence_data.result;
            // The title is chosen the same way as in the list row, so the row and the details
            // agree. Here type picks the output and robbed-resource captions instead of a
            // subtitle.
            if (result == 0)
            {
                if (pType == 0)
                {
                    titleType = EIntelligenceTitle.eDefenseFailure;
                }
                else if (pType == 1)
                {
                    titleType = EIntelligenceTitle.eAttackFailure;
                }
            }
            else if (result == 1)
            {
                if (pType == 0)
                {
                    titleType = EIntelligenceTitle.eDefenseSucceed;
                }
                else if (pType == 1)
                {
                    titleType = EIntelligenceTitle.eAttackSucceed;
                }
            }
            root.transform.FindChild("right/background/Intelligence_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText((int)titleType);
            // Mine name and hourly output come from the PVE story named by sid, which is the same
            // story a revenge click starts.
            root.transform.FindChild("right/background/Mine_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetPVEStoryById(intelligence.Intelligence_data.sid).name);
            if (type == 1)
            {
                root.transform.FindChild("right/background/Mine_Output_Hour").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(9004);
            }
            else if (type == 2)
            {
                root.transform.FindChild("right/background/Mine_Output_Hour").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(9005);
            }
            root.transform.FindChild("right/background/Mine_Output_Hour_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetPVEStoryById(intelligence.Intelligence_data.sid).output_num.ToString();
            root.transform.FindChild("right/background/Enemy_Name").gameObject.GetComponent<UILabel>().text = intelligence.Intelligence_data.opp_name;
            root.transform.FindChild("right/background/Enemy_Force_Num").gameObject.GetComponent<UILabel>().text = intelligence.Intelligence_data.force.ToString();
            if (type == 1)
            {
                root.transform.FindChild("right/background/Res_Robbed").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(9001);
            }
            else if (type == 2)
            {
                root.transform.FindChild("right/background/Res_Robbed").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(9002);
            }
            root.transform.FindChild("right/background/Res_Robbed_Num").gameObject.GetComponent<UILabel>().text = intelligence.Intelligence_data.res.ToString();
            // The revenge button is on, carrying the report id, only for a lost defence.
            EnableBtn(pType == 0 && result == 0, id);
            // The portrait path goes from card_id to the card's hero_id, then to that role's icon
            // name plus "_L". For example, icon name "X" yields "UI/Textures/Potrait/X_L".
            root.transform.FindChild("right/background/Army_Icon/Army_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/Potrait/" + Formula_cs.GetRoleInfo(Formula_cs.GetAllCardsInfoById(intelligence.Intelligence_data.card_id).hero_id).icon_name + "_L";
            // pType also swaps the Enemy and Res captions. Any other value leaves the text from
            // the previously shown report.
            if (pType == 0)
            {
                root.transform.FindChild("right/background/Enemy").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(70033);
                root.transform.FindChild("right/background/Res").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(70036);
            }
            else if (pType == 1)
            {
                root.transform.FindChild("right/background/Enemy").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(70034);
                root.transform.FindChild("right/background/Res").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(70035);
            }
        }

        /// <summary>
        /// Recounts unread reports over the whole list instead of adjusting the label, so the
        /// counter matches the data after any single report is marked read.
        /// </summary>
        private void UpdateCount()
        {
            int notWatched = 0;
            foreach (IntelligenceData item in LocalUserData.GetInstance().intelligenceLists)
            {
                if (item.Intelligence_data.isread == 0)
                {
                    notWatched++;
                }
            }
            root.transform.FindChild("left/num").gameObject.GetComponent<UILabel>().text = notWatched.ToString() + "/" + LocalUserData.GetInstance().intelligenceLists.Count.ToString();
        }

        /// <summary>
        /// Tells the server that report id has been read. No reply handler is passed, so the local
        /// flag set before the send stays as it is whatever the server answers.
        /// </summary>
        private void IntelligenceStatusSync(int id)
        {
            CTSreadPvpHistory cTSreadPvpHistory = new CTSreadPvpHistory();
            cTSreadPvpHistory.Id = id;
            SocketClient.ShareInstance().SendMsg(cTSreadPvpHistory);
        }

        public void SetTabBaseFrame(GUIFrame frame)
        {
		}

        public void SetWidget(TabWidgets aWidget)
        {
            tabWidget = aWidget;
        }

        /// <summary>
        /// Passes the refresh request on to the tab widget stored by SetWidget, and does nothing
        /// while none is set.
        /// </summary>
        public void ReFresh()
        {
            Logger.LogMsg("ReFresh RoleAttribute");
            if (tabWidget != null)
            {
                tabWidget.ReFreshSomething();
            }
        }

        public override void OnRelease()
        {
            base.OnRelease();
            // Destroys the last scroll built, and the rows go with it because they are its
            // children.
            UnityEngine.Object.Destroy(scroll);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The loader calls OnLoadFinished by its name, so that method's name and signature
            // must stay as they are.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Intelligence/IntelligenceFrame.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            // The instance becomes the frame root, and every transform lookup in this class
            // searches under it.
            GameObject go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(go);
        }
    }
}

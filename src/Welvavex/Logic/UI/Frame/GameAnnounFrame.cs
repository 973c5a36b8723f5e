/*
 * Shows the game announcement window: a scrollable list of announcement titles on the left and the
 * selected announcement's text on the right, all read from GameNoticeData. OnLoadAsset starts two
 * async loads, the frame prefab and a separate scroll-root prefab with its own camera, and
 * OnIsReadyActive holds activation until the scroll side is ready. On activation the drag camera
 * and viewport are tied to the frame's corner markers, the row prefab is loaded, the rows are
 * rebuilt and the first announcement is shown. Row clicks carry the row index as their command
 * string, which OnClickListItem turns back into an index into listData. OnRelease gives back the
 * asset references and destroys the scroll root.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Welvavex.Base.Res;
using Welvavex.Base.Db;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class GameAnnounFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Frame, scroll-root and list-row prefabs; the first two load asynchronously in
        /// OnLoadAsset, the row prefab synchronously in LoadListItem.
        /// </summary>
        public string framePath = "UI/Prefab/Layer_Background/ActivityReward/GameNote/ActivityGameNoteInfo.prefab";
        public string scrollRootPath = "UI/Prefab/Layer_Background/ActivityReward/GameNote/ActivityGameNoteTitleListScroll.prefab";
        public string listItemPath = "UI/Prefab/Layer_Background/ActivityReward/GameNote/ActivityGameNoteInfo_Item.prefab";

        /// <summary>
        /// Child paths in the frame prefab whose transforms become the viewport's top-left and
        /// bottom-right corners.
        /// </summary>
        public string drageLeftTopPath = "left/TopLeft";
        public string drageRightBottomPath = "left/BottomRight";
        private string timeGoPath = "right/time";
        private string titleGoPath = "right/title";
        /// <summary>
        /// Path of the label that SetContentInfo writes the announcement body into.
        /// </summary>
        private string contentGoPath = "right/ContentPanel/Text/text";
        private string okBtnGoPath = "okBtn";

        private AssetRef frameRef;
        private AssetRef scrollRootRef;
        private AssetRef listItemRef;
        
        /// <summary>
        /// The scroll root is its own instance, not a child of the frame root, so OnRelease
        /// destroys it explicitly.
        /// </summary>
        private GameObject scrollRootGo;
        private UICamera scrollRootCamera;
        private Transform drageLeftTop;
        private Transform drageRightBottom;
        /// <summary>
        /// -1 until a row is clicked, then the index into listData of the shown announcement; the
        /// first item shown on activation does not set it.
        /// </summary>
        public int curNoticeIndex = -1;
        private string curFriendPlayerID = "0";
        /// <summary>
        /// OnRelease releases each non-null entry and clears the dictionary.
        /// </summary>
        private Dictionary<string, AssetRef> cardAssetRef = new Dictionary<string, AssetRef>();

        public GameAnnounFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Rows send their position as the command, so command "2" selects listData[2] and shows
        /// its content; an empty command is rejected with an assert.
        /// </summary>
        void OnClickListItem(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (String.IsNullOrEmpty(command))
            {
                Logger.Assert(false, string.Empty);
                return;
            }
            int tempId = -1;
            int.TryParse(command, out tempId);
            if (tempId == -1)
            {
                Logger.Assert(false, "tempId false");
                return;
            }
            curNoticeIndex = tempId;
            GameAnnounItemData gameAnnounItem = listData[curNoticeIndex];
            SetContentInfo(gameAnnounItem);
        }

        public override bool OnIsReadyActive()
        {
            // The two async loads finish in no fixed order; activation waits until the scroll
            // prefab is loaded and its camera found, since OnActive builds the drag setup from
            // them.
            bool bOk = base.OnIsReadyActive()
                && null != scrollRootRef
                && null != scrollRootCamera;

            return bOk;
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(framePath, this, "OnLoadFinished");
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(scrollRootPath, this, "OnLoadRootScrollFinished");
        }

        private void LoadListItem()
        {
            // Loaded immediately on each activation because ActiveAnnounInfo needs the row prefab
            // right after and returns false without it.
            listItemRef = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(listItemPath);
            Logger.Assert(null != listItemRef, "listItemRef is null!!!");
        }

        public void OnLoadFinished(string name, AssetRef asset)
        {
            frameRef = asset;
            // AddRef keeps the prefab loaded until OnRelease calls Release.
            frameRef.AddRef();
            GameObject initGO = InstantiateFrame(asset.Asset);
            SetRoot(initGO);
            // The drag corners are read here, so SetDragCameraInfo depends on this load having
            // completed.
            drageLeftTop = initGO.transform.FindChild(drageLeftTopPath);
            drageRightBottom = initGO.transform.FindChild(drageRightBottomPath);
        }

        public void OnLoadRootScrollFinished(string name, AssetRef asset)
        {
            scrollRootRef = asset;
            scrollRootRef.AddRef();
            scrollRootGo = GameObject.Instantiate(asset.Asset) as GameObject;
            Logger.Assert(null != scrollRootGo, "Instance Reinforce RootScrollGo  Failed!!");
            // The camera inside the scroll prefab is the one that renders and drags the list.
            scrollRootCamera = scrollRootGo.GetComponentInChildren(typeof(UICamera)) as UICamera;
            Logger.Assert(null != scrollRootCamera, "scrollRootCamera is null!!!");
        }

        /// <summary>
        /// Ties the scroll prefab into the frame: its anchor follows the UI root's camera, the
        /// draggable camera's bounds are the grid, and the viewport clips rendering to the
        /// rectangle between the frame's two corner markers. Returns without change if the scroll
        /// camera is missing.
        /// </summary>
        private void SetDragCameraInfo() 
        {
            if (null == scrollRootCamera)
            {
                return;
            }

            Transform cameraRoot = NGUITools.GetRoot(GetRoot()).transform;
            UIDraggableCamera drageCamera = scrollRootCamera.GetComponent(typeof(UIDraggableCamera)) as UIDraggableCamera;
            Logger.Assert(null != drageCamera, this.GetType().ToString()+" drageCamera is null!!!");

            UIAnchor drageAnchor = scrollRootGo.transform.FindChild("Anchor").GetComponent(typeof(UIAnchor)) as UIAnchor;
            drageAnchor.uiCamera = cameraRoot.GetComponentInChildren(typeof(Camera)) as Camera;

            drageCamera.rootForBounds = (scrollRootGo.GetComponentInChildren(typeof(UIGrid)) as UIGrid).transform;

            UIViewport uiViewPort = drageCamera.GetComponent(typeof(UIViewport)) as UIViewport;
            Logger.Assert(null != uiViewPort, this.GetType().ToString()+" uiViewPort is null!!!");
            uiViewPort.sourceCamera = cameraRoot.FindChild("Camera").GetComponent(typeof(Camera)) as Camera;
            uiViewPort.topLeft = drageLeftTop;
            uiViewPort.bottomRight = drageRightBottom;
        }

        /// <summary>
        /// Back click deactivates the frame registered as FrameDefine.Game_Exit.
        /// </summary>
        public virtual void BackBottom(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)FrameDefine.Game_Exit, true);
        }

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[(int)Welvavex.Base.UI.GUIFrameEventID.eOnClickBack] += BackBottom;
            GUIEventMgr.funcs[(int)Welvavex.Base.UI.GUIFrameEventID.eOnClickAnnounListItem] += OnClickListItem;

            // Camera setup and row loading come before ActiveAnnounInfo, which returns false
            // without the row prefab or the scroll objects.
            SetDragCameraInfo();
            LoadListItem();
            
            ActiveAnnounInfo();
        }

        private bool CloseAnnounceFrame()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)FrameDefine.Game_Exit, true);
            return true;
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[(int)Welvavex.Base.UI.GUIFrameEventID.eOnClickBack] -= BackBottom;
            GUIEventMgr.funcs[(int)Welvavex.Base.UI.GUIFrameEventID.eOnClickAnnounListItem] -= OnClickListItem;
        }

        public override void OnRelease()
        {
            base.OnRelease();

            if (null != frameRef)
            {
                frameRef.Release();
                frameRef = null;
            }
            if (null != scrollRootGo)
            {
                GameObject.DestroyImmediate(scrollRootGo);
                scrollRootGo = null;
            }
            if (null != scrollRootRef)
            {
                scrollRootRef.Release();
                scrollRootRef = null;
            }
            if (null != listItemRef)
            {
                listItemRef.Release();
                listItemRef = null;
            }
            

            if (null != cardAssetRef
                && 0 < cardAssetRef.Count)
            {
                foreach (AssetRef refInfo in cardAssetRef.Values)
                {
                    if (null == refInfo)
                    {
                        continue;
                    }
                    refInfo.Release();
                }
                cardAssetRef.Clear();
            }
        }

        /// <summary>
        /// Rebuilds the list and shows the first announcement. Returns false, changing nothing,
        /// when the frame root is missing, an asset is not loaded, or there is no announcement
        /// data.
        /// </summary>
        private bool ActiveAnnounInfo()
        {
            if (null == GetRoot())//界面不存在不处理
            {
                return false;
            }
            if (null == listItemRef
                || null == scrollRootGo
                || null == scrollRootCamera)
            {
                return false;
            }
            if (null == listData
                || 0 >= listData.Count)
            {
                Logger.Assert(false, " no data for Announ List! ");
                return false;
            }

            UIGrid uiGrid = scrollRootGo.GetComponentInChildren(typeof(UIGrid)) as UIGrid;//事先Awake调用的程序那初始化了预设中的UIGrid组件
            Transform tableTran = uiGrid.transform;
            if (null == tableTran)
            {
                Logger.Assert(null != tableTran, "tableTran is null!!!");
                return false;
            }
            
            GameObject listItemGo = null;
            // Each row is parented under the grid at scale 1 and then placed by Reposition; rows
            // from an earlier activation are removed first.
            for (int k = tableTran.childCount - 1; k >= 0; k--)
            {
                // Iterating from the last child keeps the remaining indices valid, as
                // DestroyImmediate removes each child at once.
                GameObject.DestroyImmediate(tableTran.GetChild(k).gameObject);
            }
            for (int i = 0, j = listData.Count; i < j; i++)
            {
                listItemGo = GameObject.Instantiate(listItemRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                listItemGo.transform.parent = tableTran;
                listItemGo.transform.localScale = Vector3.one;
                listItemGo.transform.localPosition = Vector3.zero;

                // Row i gets index i as its click command.
                FreshGameNoteListItem(listItemGo, listData[i], i);
            }

            // Reposition lays the rows out in grid order once all are added.
            uiGrid.Reposition();

            UIAnchor drageAnchor = scrollRootGo.transform.FindChild("Anchor").GetComponent(typeof(UIAnchor)) as UIAnchor;
            // The anchor is scaled by the resolution scale in x and y, leaving z at 1.
            drageAnchor.transform.localScale = new Vector3(assetResoType.resolutionScale.x, 
                assetResoType.resolutionScale.y, 1);

            ///////////////活动信息//////////////////////////////////////////////
            List<GameAnnounItemData> listValue = listData;
            GameAnnounItemData itemData = listValue[0];
            GameObject goRoot = GetRoot();
            
            long numLong = 1;
            // Builds a date text from the first item's server time string; fields are not
            // zero-padded, so 9:05 becomes 9:5.
            string time = itemData.GetServerTime();
            long.TryParse(time, out numLong);
            DateTime dateTimeInfo = Formula_cs.GetLongToDateTime(numLong);
            string text = dateTimeInfo.Year.ToString() + "/" + dateTimeInfo.Month.ToString() + "/" + dateTimeInfo.Day.ToString()
                + "    " + dateTimeInfo.Hour.ToString() + ":" + dateTimeInfo.Minute.ToString();
            // The first announcement is shown by default, matching row 0 being checked in
            // FreshGameNoteListItem.
            SetContentInfo(itemData);

            return true;
        }

        private void SetContentInfo(GameAnnounItemData iData)
        {
            GameObject goRoot = GetRoot();
            UILabel contenLabel = UtilForFrame.GetComponentX(goRoot, contentGoPath, typeof(UILabel)) as UILabel;
            contenLabel.text = iData.GetContent();
        }

        /// <summary>
        /// Sets up one row: its click event and index message, its title, its drag camera and its
        /// radio-group checkbox.
        /// </summary>
        public void FreshGameNoteListItem(GameObject itemGo, GameAnnounItemData iData, int i)
        {
            BtnMonoHandler btnMono = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            btnMono.eventID = Welvavex.Base.UI.GUIFrameEventID.eOnClickAnnounListItem;
            btnMono.EventMsg = i.ToString();

            UILabel itemLabel = itemGo.GetComponentInChildren(typeof(UILabel)) as UILabel;
            itemLabel.text = iData.GetListTitle();

            UIDragCamera drage = itemGo.GetComponent(typeof(UIDragCamera)) as UIDragCamera; //需要在这里赋值，在预设中赋值无效
            Logger.Assert(null != drage, this.GetType().ToString() + " item_drag is null!!!");
            // Dragging a row scrolls the list through the scroll root's draggable camera.
            drage.draggableCamera = scrollRootCamera.GetComponent(typeof(UIDraggableCamera)) as UIDraggableCamera; ;

            UICheckbox tableCheckBox = itemGo.GetComponent(typeof(UICheckbox)) as UICheckbox;
            Logger.Assert(null != tableCheckBox, this.GetType().ToString() + " checkBox is null!!!");
            // Using the grid as radio root makes all rows one group, so checking one unchecks the
            // others; row 0 starts checked.
            tableCheckBox.radioButtonRoot = itemGo.transform.parent;
            if (0 == i)
            {
                tableCheckBox.isChecked = true;
            }
        }

        /// <summary>
        /// Read from GameNoticeData on each access, so the list reflects that store's current data.
        /// </summary>
        public List<GameAnnounItemData> listData
        {
            get {
                return GameNoticeData.GetInstance().GetListData();
            }
        }
    }
}

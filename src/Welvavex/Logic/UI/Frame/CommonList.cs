/*
 * Wraps a scroll-list prefab. LoadListAssetRef loads it asynchronously, and OnLoadListFinish
 * instantiates listScrollGo and calls the caller's callback. FreshListCameraSetting, AddItem and
 * GetScrollListCamera all read listScrollGo, so they only work after that callback. AddItem
 * parents each item under the item root, wires radio grouping and drag scrolling, and repositions
 * the grid. Release destroys the instance and drops both asset references.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Base.Util;

    using UnityEngine;

    /*
     * 通用列表
     */
    public class CommonList
    {
        /// <summary>
        /// The scroll asset is referenced in OnLoadListFinish; the item asset is loaded lazily by
        /// the first AddItem call that creates its own item.
        /// </summary>
        private AssetRef listScrollAssetRef;
        private AssetRef listItemAssetRef;

        //List滚动容器的Root
        private GameObject listScrollGo;
        private string listScrollPrefabPath;
        private string listItem;
        private string listScrollCamera;
        private string listItemRoot;
        private string frameTopLeft;
        private string frameBottomRight;
        /// <summary>
        /// Called with the new list root once loading finishes.
        /// </summary>
        private Void_GameObject loadCB;

        /// <summary>
        /// The camera and item-root paths are looked up under the list root; the corner paths are
        /// looked up under the frame passed to FreshListCameraSetting.
        /// </summary>
        public CommonList(string aListScrollPrefab, string aListItemPrefab,
        string aListScrollCameraGoPath, string aListItemRootGoPath,
        string aFrameTopLeftGoPath, string aFrameBottomRightGoPath)
        {
            this.listScrollPrefabPath = aListScrollPrefab;
            this.listItem = aListItemPrefab;
            this.listScrollCamera = aListScrollCameraGoPath;
            this.listItemRoot = aListItemRootGoPath;
            this.frameTopLeft = aFrameTopLeftGoPath;
            this.frameBottomRight = aFrameBottomRightGoPath;
        }

        /// <summary>
        /// 获取预设ref
        /// </summary>
        /// <returns>void</returns>
        public void LoadListAssetRef(Void_GameObject cb, bool useLocal = true)
        {
            this.loadCB = cb;
            // The callback is named as a string that matches OnLoadListFinish below.
            IResFact.Inst().LoadAssetAsync(this.listScrollPrefabPath, this, "OnLoadListFinish", useLocal);
        }

        //这里和自身的tabFrame耦合过紧，注意一下
        public void FreshListCameraSetting(GameObject rootFrame)
        {
            if (null == rootFrame)
            {
                Logger.Assert(false, " CommonList Root is Null! ");
                return;
            }

            // Requires listScrollGo to be loaded; only rootFrame is checked above.
            UIDraggableCamera dragCamera = this.listScrollGo.GetComponentInChildren(typeof(UIDraggableCamera)) as UIDraggableCamera;
            Logger.Assert(null != dragCamera, GetType().ToString() + " drageCamera is null!!!");

            // 刷新drageCamera的锚点
            UIAnchor camAnchor = (this.listScrollGo.transform.FindChild("Anchor").GetComponent(typeof(UIAnchor))) as UIAnchor;
            // The anchor and the viewport both use the camera under the UI root, so the list lines
            // up with the rest of the UI.
            camAnchor.uiCamera = GUIFrameMgrFactory.GetInstance().GetUIRoot().GetComponentInChildren(typeof(Camera)) as Camera;

            // Drag bounds follow the grid, so scrolling stops at the edge of the items.
            dragCamera.rootForBounds = (this.listScrollGo.GetComponentInChildren(typeof(UIGrid)) as UIGrid).transform;

            // 刷新drageCamera的可见区域
            UIViewport camView = dragCamera.GetComponent(typeof(UIViewport)) as UIViewport;
            Logger.Assert(null != camView, GetType().ToString() + " uiViewPort is null!!!");

            camView.sourceCamera = GUIFrameMgrFactory.GetInstance().GetUIRoot().GetComponentInChildren(typeof(Camera)) as Camera;
            camView.topLeft = rootFrame.transform.FindChild(this.frameTopLeft);
            camView.bottomRight = rootFrame.transform.FindChild(this.frameBottomRight);
        }

        /// <summary>
        /// 释放的内部资源
        /// </summary>
        /// <returns>void</returns>
        public void Release()
        {
            // Each field is nulled after release, so a second call does nothing.
            if (null != this.listScrollGo)
            {
                GameObject.DestroyImmediate(this.listScrollGo);
                this.listScrollGo = null;
            }

            if (null != this.listScrollAssetRef)
            {
                this.listScrollAssetRef.Release();
                this.listScrollAssetRef = null;
            }

            if(null != listItemAssetRef)
            {
                listItemAssetRef.Release();
                listItemAssetRef = null;
            }
        }

        /// <summary>
        /// 添加一个条目到'ScrollList'
        /// </summary>
        /// <param name="itemGo">条目，为空时由预设创建</param>
        public GameObject AddItem(GameObject itemGo = null, bool isUseLocal = true)
        {
            if(null == itemGo)
            {
                // The item prefab is loaded once and reused for later items.
                if(null == listItemAssetRef)
                    listItemAssetRef = IResFact.Inst().LoadAssetImmediately(listItem, isUseLocal);
                if(null == listItemAssetRef)
                {
                    Logger.Assert(false, " listItemAssertRef is Null! ");
                    return null;
                }
                itemGo = UnityEngine.GameObject.Instantiate(listItemAssetRef.Asset) as GameObject;
            }

            if(null == this.listScrollGo || null == itemGo)
            {
                Logger.Assert(null != this.listScrollGo, " listScroll is null! ");
                Logger.Assert(null != itemGo, " itemGo is null! ");
                return null;
            }

            Transform listItemRootTran = this.listScrollGo.transform.FindChild(this.listItemRoot);

            Logger.Assert(null != listItemRootTran, " itemRootTran is Null! ");
            // Local position and scale are reset after reparenting so the grid controls the
            // layout.
            itemGo.transform.parent = listItemRootTran;
            itemGo.transform.localPosition = Vector3.zero;
            itemGo.transform.localScale = Vector3.one;

            UICheckbox checkBox = itemGo.GetComponent(typeof(UICheckbox)) as UICheckbox;
            // Checkboxes sharing this root act as one radio group across the list.
            if (null != checkBox)
                checkBox.radioButtonRoot = listItemRootTran;

            //drag
            UIDragCamera dragCamera = itemGo.GetComponent(typeof(UIDragCamera)) as UIDragCamera;
            // Adds UIDragCamera when the prefab lacks it, so dragging an item scrolls the list.
            if (null == dragCamera)
                dragCamera = itemGo.AddComponent(typeof(UIDragCamera)) as UIDragCamera;
            dragCamera.draggableCamera = GetScrollListCamera();

            // 刷新grid
            UIGrid listGrid = this.listScrollGo.GetComponentInChildren(typeof(UIGrid)) as UIGrid;
            // Repositions after every add so the new item takes its grid place.
            if (null != listGrid)
                listGrid.Reposition();

            return itemGo;
        }

        /// <summary>
        /// Gets the scroll list camera.
        /// </summary>
        /// <returns>The scroll list camera.</returns>
        public UIDraggableCamera GetScrollListCamera()
        {
            // Returns null if the list is not loaded yet or the camera path is missing.
            if (null == this.listScrollGo)
            {
                Logger.Assert(false, "listScrollGo is null!");
                return null;
            }
            Transform listScrollCameraTransform = this.listScrollGo.transform.FindChild(this.listScrollCamera);
            if (null == listScrollCameraTransform)
            {
                Logger.Assert(false, " UICamera not found! ");
                return null;
            }
            UIDraggableCamera listDraggableCamera
              = listScrollCameraTransform.GetComponent(typeof(UIDraggableCamera)) as UIDraggableCamera;
            return listDraggableCamera;
        }

        /// <summary>
        /// 获取滚动列表根目录
        /// </summary>
        /// <returns></returns>
        public GameObject GetScrollListRoot()
        {
            return this.listScrollGo;
        }

        private void OnLoadListFinish(string name, AssetRef asset)
        {
            // On a failed load the callback is never invoked.
            if (null == asset)
            {
                Logger.Assert(false, " Load Asset Failed! ");
                return;
            }
            this.listScrollAssetRef = asset;
            this.listScrollAssetRef.AddRef();
            listScrollGo = GameObject.Instantiate(listScrollAssetRef.Asset) as GameObject;
            if(null != loadCB)
                loadCB.Invoke(listScrollGo);
        }
    }

}

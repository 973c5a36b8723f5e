/*
 * Shop screen that lists the products of the selected tab as cells in a scrolling view. When the
 * Shop prefab finishes loading it becomes the root, the banner button for the current tab is
 * checked, and the list is built; clicking a category rebuilds the list only when the tab changes.
 * A rebuild destroys the previous scroll prefab instance, makes a new one bound to the default UI
 * camera and the root's content area, then creates one cell per product and lets a UITable lay
 * them out. Button handlers and the "updataShop" listener follow OnActive/OnDeactive, while
 * "openshop" lasts from OnInitOnce to OnDestroy. Subclasses can replace the data list, item
 * prefab, cell filling and base UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Pay;
using Welvavex.Logic.Util;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Base.MLan;
using Welvavex.Base.Time;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UI.Frame {
    public class ShopFrame : GUIFrameDefaultImpl
    {
        private GameObject scroll;
        private GameObject viewCamera;
        private GameObject shopOriginalParent;
        private UIDraggableCamera udraggablecamera;
        /// <summary>
        /// Selected category index, starting at 0; it picks the checked banner button, selects the
        /// products in GetShopDataList, controls the price display, and makes buy show a tips box
        /// when it is 0.
        /// </summary>
        private int tab;
        public ShopFrame(int id)
            : base(id)
        {
        }

        public override void OnInitOnce()
        {
            // Kept from initialisation until OnDestroy, unlike the listeners added in OnActive and
            // removed in OnDeactive.
            EventSystem.Instance().RegistEventListener("openshop", OpenShop);
        }

        public override void OnDestroy()
        {
            EventSystem.Instance().UnregistEventListener("openshop", OpenShop);
        }

        public override void OnActive()
        {
            base.OnActive();
            // Each += here has a matching -= in OnDeactive; without it, delegates would pile up
            // across activations and the handlers would fire several times.
            GUIEventMgr.funcs[(int)EUIEvent.eShopHomeBtn] += On2Home;
            GUIEventMgr.funcs[(int)EUIEvent.eShopBackBtn] += OnShopBack;
            GUIEventMgr.funcs[(int)EUIEvent.eShopCategory] += OnShopCategory;
            EventSystem.Instance().RegistEventListener("updataShop", updataMeta);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)EUIEvent.eShopHomeBtn] -= On2Home;
            GUIEventMgr.funcs[(int)EUIEvent.eShopBackBtn] -= OnShopBack;
            GUIEventMgr.funcs[(int)EUIEvent.eShopCategory] -= OnShopCategory;
            EventSystem.Instance().UnregistEventListener("updataShop", updataMeta);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Shop/Shop.prefab", this, "OnLoadFinished", true);
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
            // Banner buttons are named BannerBtn plus the tab index, so tab 2 finds
            // "Banner/BannerBtn2".
            UICheckbox btn = go.transform.FindChild("Banner/BannerBtn" + tab).gameObject.GetComponent<UICheckbox>();
            btn.startsChecked = true;
            UpdateBaseUI(GetRoot());
            updataMeta(null);
            // updataScroll builds a first scroll instance, and UpdataUIList then destroys it and
            // builds another before filling in cells.
            updataScroll();
            UpdataUIList();
        }

        public void OpenShop(EventBase eb)
        {
            int task = (int)eb.eventValue;
            // Opens ePayFrame.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame);
        }

        protected virtual void On2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        protected virtual void OnShopBack(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        private void OnShopCategory(GameObject go, UnityEngine.Object obj, string command)
        {
            // command carries the tab index as text, and Convert.ToInt32 throws on non-numeric
            // text; clicking the current tab again does not rebuild the list.
            if (tab != System.Convert.ToInt32(command))
            {
                tab = System.Convert.ToInt32(command);
                UpdataUIList();
            }
        }

        public void buy(string msg)
        {
            // msg is the product id that UpdateOneListItem stored in the cell's
            // BtnMonoHandler.EventMsg.
            int id = System.Convert.ToInt32(msg);
            Debug.Log("id  -------------->   " + id);
            if (tab == 0)
            {
				MessageBox.Show(Formula_cs.GetErrorStringByID(70158),EMsgBoxType.eTips);
            }
		}

        private void updataMeta(EventBase eb)
        {
        }

        private void updataScroll()
        {
            // Loaded synchronously on every list rebuild; the anchor and the viewport's source
            // camera both use the default UI camera.
            AssetRef ar = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/shop/HorizontalScroll.prefab", true);
            scroll = UnityEngine.Object.Instantiate(ar.Asset, Vector3.zero, Quaternion.identity) as GameObject;

            GameObject objAnchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor anchor = objAnchor.GetComponent<UIAnchor>();
            Camera cam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            anchor.uiCamera = cam;

            GameObject objPanel = objAnchor.transform.FindChild("Offset").gameObject;

            GameObject objViewCamera = objAnchor.transform.FindChild("View Camera").gameObject;
            viewCamera = objViewCamera;
            UIViewport viewport = objViewCamera.GetComponent<UIViewport>();
            viewport.sourceCamera = cam;

            // The root's content object drives scrolling: its UIDragCamera moves this scroll's
            // draggable camera, and its TopLeft and BottomRight children set the viewport bounds.
            GameObject objBackground = GetRoot().transform.FindChild("content").gameObject;
            UIDragCamera bgDragCamera = objBackground.GetComponent<UIDragCamera>();
            UIDraggableCamera draggablecamera = objViewCamera.GetComponent<UIDraggableCamera>();
            udraggablecamera = draggablecamera;
            bgDragCamera.draggableCamera = draggablecamera;
            viewport.topLeft = objBackground.transform.FindChild("TopLeft");
            viewport.bottomRight = objBackground.transform.FindChild("BottomRight");

            scroll.transform.localPosition = new Vector3(0f, 0f, -10f);
            // Cells built by UpdataUIList are parented to this Offset object, whose UITable lays
            // them out.
            shopOriginalParent = objPanel;
        }

        private void UpdataUIList()
        {
            // Destroying the old instance also removes the cells parented inside it, so switching
            // tabs leaves no old cells behind.
            UnityEngine.Object.Destroy(scroll);
            updataScroll();
            ArrayList datalist = GetShopDataList();
            // A null list leaves the new scroll empty.
            if (datalist == null)
                return;
            List<GameObject> mDraglist = new List<GameObject>();
            foreach (object data in datalist)
            {
                AssetRef ar = IResFact.Inst().LoadAssetImmediately(GetItemPrefabPath(), true);
                GameObject cell = UnityEngine.Object.Instantiate(ar.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                mDraglist.Add(cell);
                cell.transform.parent = shopOriginalParent.transform;


                cell.transform.localScale = Vector3.one;

                // Every cell's Button gets a UIDragCamera bound to the shared draggable camera, so
                // a drag that starts on a cell still scrolls the view.
                UIDragCamera cellDragCamera = cell.transform.FindChild("Button").gameObject.AddComponent<UIDragCamera>();
                cellDragCamera.draggableCamera = udraggablecamera;
                UpdateOneListItem(cell, data);
            }

            UITable tb = shopOriginalParent.GetComponent<UITable>();
            // The table is asked to reposition, and each cell keeps its x and y but has its z set
            // to 0.
            tb.repositionNow = true;

            foreach (GameObject go in mDraglist)
            {
                Vector3 temp = go.transform.localPosition;
                go.transform.localPosition = new Vector3(temp.x, temp.y, 0f);
            }

            if (null != shopOriginalParent.transform.parent)
            {
                // The Offset's parent is scaled by the resolution scale in x and y, with z left at
                // 1.
                shopOriginalParent.transform.parent.localScale = new Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1f);
            }
        }

        public override void OnRelease()
        {
            base.OnRelease();
            // The scroll instance is never parented under the frame root, so it is destroyed here
            // on its own.
            GameObject.Destroy(scroll);
        }

        protected virtual ArrayList GetShopDataList()
        {
            // Copies the current tab's products into an ArrayList; an override that returns null
            // makes UpdataUIList show no cells.
            return new ArrayList(PaymentFactory.GetInstance().GetProductsbyTab(tab));
        }

        protected virtual void UpdateBaseUI(GameObject frameRoot)
        {
        }

        protected virtual string GetItemPrefabPath()
        {
            return "UI/Prefab/Layer_Background/shopCell.prefab";
        }

        protected virtual void UpdateOneListItem(GameObject cell, object data)
        {
            Welvavex.Base.Plat.Product product = (Welvavex.Base.Plat.Product)data;
            UILabel lab = cell.transform.FindChild("num").GetComponent<UILabel>();
            lab.text = product.data.num + "";
            lab = cell.transform.FindChild("description").GetComponent<UILabel>();
            lab.text = MLangMgr.Inst().GetText(product.data.description);
            lab = cell.transform.FindChild("item_name").GetComponent<UILabel>();
            lab.text = MLangMgr.Inst().GetText(product.data.name);
            UISprite priceType = cell.transform.FindChild("Button/pricetype").GetComponent<UISprite>();
            lab = cell.transform.FindChild("Button/Label").GetComponent<UILabel>();
			// On tab 0 the price sprite and label keep their prefab values; otherwise diamond >= 0
			// shows GEM with the diamond count, and anything else shows gold, so diamond -1 with
			// gold 300 shows the gold sprite and 300.
			if (tab == 0) {
			}
			else if (product.data.diamond > -1)
            {
                priceType.spriteName = "GEM";
				lab.text = product.data.diamond.ToString();
            }
            else
            {
                priceType.spriteName = "gold";
				lab.text = product.data.gold.ToString();
            }
            UISprite sp = cell.transform.FindChild("icon").GetComponent<UISprite>();
            sp.spriteName = product.data.s_icon;
            sp.depth = 10;
            // Looks for a BtnMonoHandler on the Button child and, if there is none, adds one to
            // the cell root; clicks then pass the product id to buy.
            BtnMonoHandler btn = cell.transform.FindChild("Button").gameObject.GetComponent<BtnMonoHandler>();
            if (null == btn)
            {
                btn = cell.AddComponent<BtnMonoHandler>();
            }
            btn.EventMsg = product.data.id + "";
            btn.Attach(buy);
        }
    }
}

/*
 * Shows the top-up shop and, on the same screen, switches back and forth to a VIP privilege view.
 * OnLoadAsset loads the frame prefab asynchronously, and OnLoadFinished makes the instance the
 * root. On each activation the frame rebuilds the product list from a second prefab, binds the VIP
 * labels, fills them from LocalUserData, and hides the VIP widgets when VIP is off. Each product
 * cell carries its product id as the event message, so a click raises eBuyProduct. That event
 * reaches ForbidPay or BuyProduct, depending on the purchase config value read at activation. The
 * title text serves as the toggle state for OnPayOrVIP and ClickOK, and the scroll field is shared
 * by the rebuild, the toggle and the close handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using Welvavex.Base.Plat;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Pay;
using Welvavex.Base.MLan;
using Welvavex.Base.Db;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Base.Res;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class PayFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// This text id is looked up through MLangMgr and shown as the title while the shop list is
        /// visible. OnPayOrVIP compares the title against it to tell which view is showing.
        /// </summary>
        private const int pay_id = 101137;//click to top up
        /// <summary>
        /// This text id is the title while the privilege view is showing. The two ids swap between
        /// the title and the button on each toggle.
        /// </summary>
        private const int privilege_id = 101162;// vip privilege
        /// <summary>
        /// Holds the frame prefab reference taken in OnLoadFinished after AddRef, so OnRelease can
        /// release it once and clear it.
        /// </summary>
        protected AssetRef assetRef;

        //convenient operation
        private GameObject viewCamera;// for drag

        /// <summary>
        /// The list's Offset object; UpdataUIList parents every product cell under it.
        /// </summary>
        private GameObject shopOriginalParent;
        /// <summary>
        /// The draggable camera on the list's View Camera. It is handed to the frame's main area
        /// and to each cell, so dragging on either scrolls the list.
        /// </summary>
        private UIDraggableCamera udraggablecamera;
        /// <summary>
        /// Its resolutionScale x and y become the list anchor's scale; z stays 1.
        /// </summary>
        public GUIAssetType assetResoType = new GUIAssetType();
        

        /// <summary>
        /// The list instance. updataScroll replaces it, the toggle hides or shows it, and the close
        /// handler destroys it.
        /// </summary>
        private GameObject scroll;
        /// <summary>
        /// Selects which product group GetProductsbyTab returns for the list.
        /// </summary>
        private int tab;

        //gui control
        private UILabel title;
        private UILabel btn_name;
        private UILabel cur_vip;
        private UILabel cur_gem;
        private UILabel next_gem;
        private UILabel next;
        /// <summary>
        /// Holds the next label's first text, captured once by UpdateText. It is reused as the '#'
        /// template so later refreshes don't substitute into already filled-in text.
        /// </summary>
        private string nextTemplate;
        private UISlider slider;

        private int vip;
        /// <summary>
        /// The VIP table row for the level after the current one. Its gem_num is the target shown
        /// and the slider's denominator.
        /// </summary>
        private Welvavex.Base.Db.vip_info.vip_info_data data;

        public PayFrame(int id): base(id){
            
        }
        public override void OnRelease(){
            base.OnRelease();

            if( assetRef != null ){
                assetRef.Release();
                assetRef = null;
            }
        }

        public override void OnActive (){
            base.OnActive();
			// Every handler added here is removed again in OnDeactive, so repeated activations
			// don't stack handlers.
			GUIEventMgr.funcs[GUIFrameEventID.ePayOrVIP] +=OnPayOrVIP;
            GUIEventMgr.funcs[GUIFrameEventID.eCloseVipFrame] +=OnClosePayFrame;
           // A purchase value of 0 routes every buy click to ForbidPay, which only shows a
           // message. Any other value routes it to BuyProduct.
           if(LocalUserData.GetInstance().currGameConfig.purchase==0)
            {
                GUIEventMgr.funcs[GUIFrameEventID.eBuyProduct] +=ForbidPay;
            }
            else
            {
                GUIEventMgr.funcs[GUIFrameEventID.eBuyProduct] +=BuyProduct;
            }
            // Rebuilds the product list first, then binds the labels. InitText must run before
            // UpdateText, which writes to those labels.
            updataScroll();
            InitText();
            UpdateText();
            NoVipHiden();
        }

        private void NoVipHiden()
        {
            // With VIP off, the toggle button, the progress area and the next-level text are
            // hidden, leaving only the shop list.
            if(VIPData.GetInstance().IsOpenVIP == false)
            {
               
                HidenObject(GetRoot().transform.Find("Btn_one"));
                HidenObject(GetRoot().transform.Find("Exp"));
                HidenObject(GetRoot().transform.Find("text"));
            }
        }
        private void HidenObject(Transform trans)
        {
            // A missing child only triggers an assert, and the caller goes on to hide the
            // remaining objects.
            if (trans != null && trans.gameObject != null)
            {
                trans.gameObject.SetActive(false);
            }
            else
            {
                Logger.Assert(false, "PayFrame.cs ob is null");
            }
        }

        public override void OnDeactive ()
        {
			GUIEventMgr.funcs[GUIFrameEventID.ePayOrVIP] -=OnPayOrVIP;
			GUIEventMgr.funcs[GUIFrameEventID.eCloseVipFrame] -=OnClosePayFrame;
            // Uses the same config test as OnActive to choose which buy handler to detach.
            if (LocalUserData.GetInstance().currGameConfig.purchase == 0)
            {
                GUIEventMgr.funcs[GUIFrameEventID.eBuyProduct] -= ForbidPay;
            }
            else
            {
                GUIEventMgr.funcs[GUIFrameEventID.eBuyProduct] -= BuyProduct;
            }
	        base.OnDeactive ();
        }

        public override void OnLoadAsset()
        {//load prefab
            base.OnLoadAsset();
            // The callback name string matches OnLoadFinished below, which receives the loaded
            // asset.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Pay_Frame.prefab", this, "OnLoadFinished", true);
        }
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject root = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // The added reference stays in assetRef until OnRelease gives it back.
            asset.AddRef();
            assetRef = asset;
            SetRoot(root);
        }
        private void OnPayOrVIP(GameObject go, UnityEngine.Object obj, string command)
        {
            // The title text is the toggle state. On the first click after opening, the title
            // equals the pay_id text, so the title becomes the privilege_id text, the button
            // becomes the pay_id text, the list hides and the VIP frame activates. The next click
            // reverses all four.
            if( title.text.Equals(MLangMgr.Inst().GetText(pay_id)) )
            {//change pay frame to vip privilege frame
                title.text = MLangMgr.Inst().GetText(privilege_id);
                btn_name.text = MLangMgr.Inst().GetText(pay_id);
                ShowHidenShopList(false);
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eVip);//Active vip frame
            }
            else
            {
                title.text = MLangMgr.Inst().GetText(pay_id);
                btn_name.text = MLangMgr.Inst().GetText(privilege_id);
                ShowHidenShopList(true);
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eVip, true);//deactive vip frame
            }
        }
        private void ShowHidenShopList(bool show)
        {
            if(scroll != null)
            {
                scroll.SetActive(show); 
            }
            else
            {
                Logger.Assert(false,"Error:PayFrame.cs  Shop list(scroll) is null");
            }
        }

        private void OnClosePayFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            // Both frames are closed and the list instance is destroyed; the next OnActive builds
            // a fresh list.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eVip,true);
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePay,true);
            if(scroll != null)
            {
                GameObject.Destroy(scroll);
            }
            else
            {
                Logger.Assert(false,"Error:PayFrame.cs ClosepayFrame Shop list(scroll) is null");
            }
        }


#region vip

        /// <summary>
        /// vip
        /// </summary>
        public void InitText()
        {
            // Each path must match the prefab hierarchy exactly. If a child is renamed, Find
            // returns null and the chained gameObject access throws.
            title = GetRoot().transform.Find("title").gameObject.GetComponent<UILabel>();
            btn_name = GetRoot().transform.Find("Btn_one/btn_vip").gameObject.GetComponent<UILabel>();
            cur_vip = GetRoot().transform.Find("Exp/level/num").gameObject.GetComponent<UILabel>();
            cur_gem = GetRoot().transform.Find("Exp/num1").gameObject.GetComponent<UILabel>();
            next_gem = GetRoot().transform.Find("Exp/num2").gameObject.GetComponent<UILabel>();
            next = GetRoot().transform.Find("text/Label").gameObject.GetComponent<UILabel>();
            slider = GetRoot().transform.Find("Exp/Progress Bar").gameObject.GetComponent<UISlider>();
        }

        /// <summary>
        /// open pay frame showing vip privilege
        /// </summary>
        public static void ClickOK()
        {
            // The frame is activated before GetFrame and the label lookups, which read its root.
            // The steps that follow repeat the privilege branch of OnPayOrVIP, so a later toggle
            // click sees the privilege title and returns to the shop.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePay);
            PayFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePay) as PayFrame;
            UILabel title = frame.GetRoot().transform.Find("title").gameObject.GetComponent<UILabel>();
            UILabel btn_name = frame.GetRoot().transform.Find("Btn_one/btn_vip").gameObject.GetComponent<UILabel>();
            title.text = MLangMgr.Inst().GetText(privilege_id);
            btn_name.text = MLangMgr.Inst().GetText(pay_id);
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eVip);
            if(frame.scroll != null)
            {
                frame.scroll.SetActive(false);
            }
            else
            {
                Logger.Assert(false,"Error:PayFrame.cs  Shop list(frame.scroll) is null");
            }
        }

        /// <summary>
        /// update
        /// </summary>
        public void UpdateText()
        {
            if (nextTemplate == null)
            {
                // Only the first call stores the template; later calls keep it.
                nextTemplate = next.text;
            }
            vip = LocalUserData.GetInstance().userListData.vip;
            cur_vip.text = vip.ToString();
            cur_gem.text = LocalUserData.GetInstance().gem_top_up.ToString();
            // The next level, used to pick the target row and to fill the message.
            int tmp = vip + 1;
            // At or past MaxVip, the level is pinned to MaxVip so the test below blanks the
            // next-level message.
            if (vip >= VIPData.GetInstance().MaxVip)
            {
                vip = VIPData.GetInstance().MaxVip;
            }
            data = Formula_cs.GetVIPData(tmp);
            next_gem.text = data.gem_num.ToString();
            // The fraction of the target reached. For example, 300 topped-up gems against a
            // gem_num of 1000 gives 0.3.
            slider.sliderValue = (float)LocalUserData.GetInstance().gem_top_up/(float)data.gem_num;
            if(vip == VIPData.GetInstance().MaxVip){
                next.text = string.Empty;
            }
            else
            {
                // The values supplied for '#' are the gems still needed and the next level. With
                // 300 topped up, a gem_num of 1000 and VIP 2, they are "700" and "3".
                next.text = MLangMgr.StringReplace(nextTemplate, "#", new string[]{ (data.gem_num - LocalUserData.GetInstance().gem_top_up).ToString(), tmp.ToString()});
            }
        }
#endregion

#region shopping
        #region

        //UI factory
        private void updataScroll()
        {
            // A new list is built on every activation. Any previous instance still present is
            // destroyed first.
            if (this.scroll != null)
            {
                // Any earlier list instance is destroyed before a new one is made.
                GameObject.Destroy(this.scroll);
            }
            // Loaded synchronously, unlike the frame prefab, so the list exists before the wiring
            // below runs.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/PayListScroll.prefab",true);

            GameObject scroll = GameObject.Instantiate(assetRef.Asset,Vector3.zero,Quaternion.identity) as GameObject;
            this.scroll = scroll; 

            // The anchor and the viewport both take the default UI camera as their reference.
            GameObject anchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor uianchor = anchor.GetComponent<UIAnchor>();
            Camera camera = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            uianchor.uiCamera = camera;

            //Prepare for update, to get Original parent
            GameObject offset = anchor.transform.FindChild("Offset").gameObject;
            this.viewCamera = anchor.transform.FindChild("View Camera").gameObject;
            UIViewport uiviewport = viewCamera.GetComponent<UIViewport>();
            uiviewport.sourceCamera = camera;

            //Keypoint:
            GameObject main = GetRoot().transform.FindChild("main").gameObject;
            // The frame's main area forwards drags to the list's draggable camera, so dragging
            // over the frame scrolls the list.
            UIDragCamera uidragcamera = main.GetComponent<UIDragCamera>();

            udraggablecamera = viewCamera.GetComponent<UIDraggableCamera>();
            uidragcamera.draggableCamera = udraggablecamera;
           
            // The viewport's visible region is bounded by the TopLeft and BottomRight objects
            // under main.
            uiviewport.topLeft = main.transform.FindChild("TopLeft");
            uiviewport.bottomRight = main.transform.FindChild("BottomRight");

            scroll.transform.localPosition = new Vector3(0,0, -10);
            // Stored after the cameras are wired. UpdataUIList runs last because it needs both
            // this parent and udraggablecamera.
            this.shopOriginalParent = offset;
            anchor.transform.localScale = new Vector3(this.assetResoType.resolutionScale.x, this.assetResoType.resolutionScale.y, 1.0f);
            UpdataUIList();
        }
        

        private void UpdataUIList()
        {
            // A null result asserts and leaves the list without cells; an empty list simply adds
            // none.
            List<Product> curShow = PaymentFactory.GetInstance().GetProductsbyTab(tab);
            if( curShow == null ) {
                Logger.Assert( false, "Error: PayFrame.cs curShow is null,shop list is null");
                return;
            }
            
            foreach (Product data in curShow)
            {
                // Each product gets its own cell from the item prefab, placed at the Offset origin
                // with scale one.
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Pay_Item.prefab",true);
                GameObject cell = GameObject.Instantiate(assetRef.Asset,Vector3.zero,Quaternion.identity) as GameObject;
                cell.transform.parent = this.shopOriginalParent.transform;
                cell.transform.localPosition = Vector3.zero;
                cell.transform.localScale = Vector3.one;
                //keypoint
                cell.transform.GetComponent<UIDragCamera>().draggableCamera = udraggablecamera;

                //put product into template
                UpdateOneListItem(cell, data);
            }
        }
        /// <summary>
        /// Fills one cell with the product's localized description, name and price, and tags it
        /// with the product id for the buy event.
        /// </summary>
        protected void UpdateOneListItem(GameObject cell, Product data)
        {
            //update product object
            UILabel label = cell.transform.FindChild("text").GetComponent<UILabel>();
            label.text = MLangMgr.Inst().GetText(data.data.description);

            label = cell.transform.FindChild("fight/goods").GetComponent<UILabel>();
            label.text = MLangMgr.Inst().GetText(data.data.name);

            label = cell.transform.FindChild("fight/money").GetComponent<UILabel>();
            string num = MLangMgr.Inst().GetText(data.data.money);
            string currency = MLangMgr.Inst().GetText(data.data.currency);
            // The price is the localized amount followed directly by the localized currency, with
            // no separator.
            label.text = num+currency;

            BtnMonoHandler btnHandler = cell.GetComponent<BtnMonoHandler>();
            // The click handler, and its event id, are added only when the cell lacks one.
            // EventMsg is set every time, so the command that reaches BuyProduct is this product's
            // id.
            if (null == btnHandler)
            {
                btnHandler = cell.AddComponent<BtnMonoHandler>();
                btnHandler.eventID = GUIFrameEventID.eBuyProduct;
            }
            btnHandler.EventMsg = data.data.id.ToString();
        }
        /// <summary>
        /// Asks the server for a new order first; only a successful reply starts the platform
        /// purchase.
        /// </summary>
        public void BuyProduct(GameObject go, UnityEngine.Object obj, string command)
        {
            Debug.Log("=========buy log:star");
            CTSapplyNewOrderForSelf ctsOBJ = new CTSapplyNewOrderForSelf() ;
            ctsOBJ.Pf = PlatformFactory.GetInstance().GetPlatformName();
            SocketClient.ShareInstance().SendMsg(ctsOBJ, (SimpleJson.JsonObject jd) =>
            {
                STCapplyNewOrderForSelf stcOBJ = new STCapplyNewOrderForSelf();
                stcOBJ.Parse(jd);
                
                if (stcOBJ.code == ErrorCode.OK)
                {
                    int gooodID = 0;
                    // command is the product id string set by UpdateOneListItem. A non-numeric
                    // value asserts and drops the purchase.
                    if (!int.TryParse(command, out gooodID))
                    {
                        Logger.Assert(false, "Error: click shop item,gooodid is not num???command=" + command);
                        return;
                    }
                    // The server's order id and the parsed product id go into GetBuySendData, and
                    // its result is passed to PaymentFactory.Buy.
                    PaymentFactory.GetInstance().Buy(PlatformFactory.GetInstance().GetBuySendData(0, stcOBJ.OrderID, 0, string.Empty, 0, gooodID));
                }
                else
                {
                    // Failure codes are sent out as a nethint event instead of buying.
                    EventSystem.Instance().DispatchEvent("nethint", stcOBJ.code);
                }
            });
            Debug.Log("=========buy log:end");
        }
#endregion
        public void ForbidPay(GameObject go, UnityEngine.Object obj, string command)
        {
            // Shows text id 70158 in an OK-only message box; no order is requested.
            MessageBox.Show(MLangMgr.Inst().GetText(70158),EMsgBoxType.eOkBtn);
        }
#endregion
    }
}

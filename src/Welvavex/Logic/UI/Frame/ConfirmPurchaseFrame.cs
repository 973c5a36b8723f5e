/*
 * A modal confirmation box for buying gold or energy. OnLoadAsset loads the BuyBox prefab
 * asynchronously, and OnLoadFinished instantiates it as the frame root. UpdateUI then stores the
 * good type, price, count and purchase counters and fills the labels, so it needs the root to
 * exist already. While the frame is active, the OK and Cancel GUI events go to OnOK and OnCancel.
 * OnOK sends a buy request for the stored type, and both handlers close the frame either by
 * deactivating it by ID, when is_show_mode is set, or by returning to the previous frame.
 */
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using SimpleJson;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class ConfirmPurchaseFrame : GUIFrameDefaultImpl
    {
        private EHomeGoodType type;
        private int price=0;
        private int count;
        private int buyIndex;
        private int buyMaxIndex;
        /// <summary>
        /// When true, closing deactivates this frame by its own ID and resets the flag to false.
        /// When false, closing pops back to the previous frame. Callers set it before showing the
        /// frame.
        /// </summary>
        public bool is_show_mode=false;
        public ConfirmPurchaseFrame(int id) : base(id)
        {

        }
        public override void OnActive()
        {
            base.OnActive();
            // Handlers are attached here and removed in OnDeactive, so button events reach this
            // frame only while it is shown and do not stack up across repeated activations.
            GUIEventMgr.funcs[GUIFrameEventID.eConfirmPurchaseFrameOK] += OnOK;
            GUIEventMgr.funcs[GUIFrameEventID.eConfirmPurchaseFrameCancel] += OnCancel;
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[GUIFrameEventID.eConfirmPurchaseFrameOK] -= OnOK;
            GUIEventMgr.funcs[GUIFrameEventID.eConfirmPurchaseFrameCancel] -= OnCancel;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(
                "UI/Prefab/Layer_Background/BuyBox.prefab", this, "OnLoadFinished", true);

        }
        public void UpdateUI(EHomeGoodType _type, int _price,int _count,int current, int sum)
        {
            type = _type;
            price = _price;
            count = _count;
            buyIndex = current;
            buyMaxIndex = sum;

            // The root is used without a null check, so UpdateUI only works after OnLoadFinished
            // has set the root.
            root.transform.Find("num1").gameObject.GetComponent<UILabel>().text = current.ToString();
            root.transform.Find("num2").gameObject.GetComponent<UILabel>().text = sum.ToString();
            // The good type's integer value is used as the text ID. Price, count and remaining
            // purchases are the format arguments; for example sum 5 and current 2 give 3.
            root.transform.Find("Label_in").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById((int)_type, _price.ToString(), _count.ToString(), (buyMaxIndex - buyIndex).ToString());
        }
        private void OnOK(GameObject go, Object obj, string command)
        {
            if (type == EHomeGoodType.eBuyGold)
            {
                // Input is blocked while the request is pending. The reply callback unblocks it on
                // success or on the not-enough-diamond code.
                UIUtil.BlockScreenForWaiting(true);
                CTSbuyGold ss = new CTSbuyGold();
                SocketClient.ShareInstance().SendMsg(ss, (jd) =>
                {
                    STCbuyGold jsb = new STCbuyGold();
                    jsb.Parse(jd);

                    if (jsb.code == ErrorCode.OK)
                    {
                        UIUtil.BlockScreenForWaiting(false);
                        // On success the shop status returned by the server is stored locally, and
                        // updataUIMeta then asks any registered listener to refresh.
                        LocalUserData.GetInstance().UpdateShopStatus(jsb.Shop);
                        updataUIMeta(null);
                        return;
                     }
                    else if(jsb.code==ErrorCode.HOME_SHOP_GOLD_NOT_ENOUGH_DIAMOND)
                    {
                        UIUtil.BlockScreenForWaiting(false);
                        Debug.Log("HOME_SIGN_MONTHLY_SIGNED");
                        // Not having enough diamonds is reported to the player as the
                        // not-enough-gem error.
                        ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughGem, null);
                    }
                });
            }
            else if (type == EHomeGoodType.eBuyPower)
            {
                UIUtil.BlockScreenForWaiting(true);

                CTSbuyEnergy cs = new CTSbuyEnergy();
                SocketClient.ShareInstance().SendMsg(cs, (jd) =>
                {
                    STCbuyEnergy jse = new STCbuyEnergy();
                    jse.Parse(jd);

                    if (jse.code == ErrorCode.OK)
                    {

                        UIUtil.BlockScreenForWaiting(false);
                        LocalUserData.GetInstance().UpdateShopStatus(jse.Shop);
                        updataUIMeta(null);
                        return;
                    }
                    else if (jse.code == ErrorCode.HOME_SHOP_ENERGY_NOT_ENOUGH_DIAMOND)
                    {
                        UIUtil.BlockScreenForWaiting(false);
                        ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughGem, null);
                    }
                });
            }
            // This runs right after the request is sent, without waiting for the reply, so the
            // frame closes immediately and the callback updates data and UI later. For any other
            // good type no request is sent and the frame just closes.
            Deactive(null);
        }


        /// <summary>
        /// Invokes the refresh-after-buy callback only when a subscriber is registered. The event
        /// argument is not used.
        /// </summary>
        public void updataUIMeta(EventBase eb)
        {
            if (GUIEventMgr.EventRefreshUIAfterBuyCB != null)
            {
                GUIEventMgr.EventRefreshUIAfterBuyCB();
            }
        }
        public void Deactive(EventBase eb)
        {
            if (is_show_mode)
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eConfirmPurchaseFrame);
                is_show_mode = false;

            }
            else
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
        }
        /// <summary>
        /// Uses the same closing logic as Deactive and sends no request.
        /// </summary>
        private void OnCancel(GameObject go, Object obj, string command)
        {
            if (is_show_mode)
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eConfirmPurchaseFrame);
                is_show_mode = false;

            }
            else
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            // The asset's reference count is raised so the loaded prefab stays referenced while
            // the instantiated copy is in use.
            asset.AddRef();
            GameObject ig = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
            SetRoot(ig);
        }

    }
}

/*
 * Shows a two-tab screen whose tab 1 opens the mail frame and tab 2 opens the intelligence frame.
 * ContentType chooses the tab that opens on each activation. While active, the frame handles the
 * back, exit and buy-gold clicks. It also refreshes the gold and diamond labels after a purchase.
 * Handlers are added in OnActive and removed in OnDeactive, so every activation must be paired
 * with a deactivation.
 */
using System;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame {
    public class MailCommonTabFrame : TabFrameBase{
        /// <summary>
        /// Holds a tab id as registered in OnInitOnce: 1 is mail and 2 is intelligence. Set it
        /// before activation, because OnActive reads it once through ChangeTab.
        /// </summary>
        protected int contentType = 1;
        public int ContentType{
            get{return contentType;}
            set{contentType = value;}
        }
        public MailCommonTabFrame(int _id) : base(_id) {
            this.prefabFileName = "UI/Prefab/Layer_Background/Intelligence/MailCommon.prefab";
        }
        public override void OnInitOnce(){
            base.OnInitOnce();
            // These ids are the values ContentType must hold; any other value passed to ChangeTab
            // has no tab registered here.
            this.AddTab(1, GUIFrameID.eMailFrame, "1");
            this.AddTab(2, GUIFrameID.eIntelligenceFrame, "2");
            TabWidgetFact.GetInstance().Widgets = new MyWidgets();
        }
        public override void OnActive(){
            base.OnActive();
            // Each += here has a matching -= in OnDeactive. Without it, a frame shown twice would
            // run OnBack and OnClose twice per click.
            GUIEventMgr.funcs[(int)EventIDClient.click_Back] += this.OnBack;
            GUIEventMgr.funcs[(int)EventIDClient.click_ExitFrame] += this.OnClose;
            GUIEventMgr.funcs[(int)EventIDClient.click_BuyGold] += UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB += this.RefreshRes;
            // Switches tabs only after the handlers are in place, so the chosen tab opens with the
            // title buttons already live.
            this.ChangeTab(this.ContentType);
        }
        public override void OnDeactive(){
            base.OnDeactive();
            GUIEventMgr.funcs[(int)EventIDClient.click_Back] -= this.OnBack;
            GUIEventMgr.funcs[(int)EventIDClient.click_ExitFrame] -= this.OnClose;
            GUIEventMgr.funcs[(int)EventIDClient.click_BuyGold] -= UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB -= this.RefreshRes;
        }
        public override void OnRelease(){
            base.OnRelease();
        }
        public override void OnDestroy(){
            base.OnDestroy();
        }
        protected override void ReFreshTabContent(){
            base.ReFreshTabContent();
        }
        /// <summary>
        /// 返回上级页面
        /// </summary>
        private void OnBack(GameObject go, UnityEngine.Object obj, string command){
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        /// <summary>
        /// 退出界面
        /// </summary>
        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }
        /// <summary>
        /// Runs on EventRefreshUIAfterBuyCB. It copies the current gold and diamond totals from
        /// LocalUserData into the title labels, found by path under the root.
        /// </summary>
        public void RefreshRes()
        {
            UILabel goldLabel = this.GetRoot().transform.FindChild("Title/Gold/num").gameObject.GetComponent<UILabel>();
            goldLabel.text = LocalUserData.GetInstance().userListData.gold.ToString();

            UILabel diaLabel = this.GetRoot().transform.FindChild("Title/diamond/num").gameObject.GetComponent<UILabel>();
            diaLabel.text = LocalUserData.GetInstance().userListData.diamond.ToString();
        }
    }
}

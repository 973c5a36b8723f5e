/*
 * Drives the login screen, whose prefab loads asynchronously and becomes the frame root when
 * loading ends. showState picks one of two button layouts: new-account (quick play, account) or
 * ready-to-enter (server, enter, logout). On activation the frame subscribes six button handlers
 * and the "OnUpdataServers" event, then draws the layout and version labels. The server button
 * label and status indicator come from ServerData, both in the ready layout and whenever servers
 * update. Logout asks for confirmation first, and stand-alone play marks the session native and
 * single before dispatching "onGotoGame".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.NetWork;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;
using Welvavex.Logic.NetWork;
using Welvavex.Base.Event;
using Welvavex.Base.Plat;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame {
    public class StageLoginFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Chooses the button layout in RefreshShow and gates OnWitching through
        /// ServerData.IsShowLogin. Set it before activation, because OnActive draws the layout
        /// once.
        /// </summary>
        private ServerData.EState _showState;
        public StageLoginFrame(int id) : base(id){}

        public ServerData.EState showState {
            get {
                return  _showState;
            }
            set {
                _showState = value;
            }
        }
        private UIPopupList uiPopupList;
        public List<string> serveritems;
        private Dictionary<string, serverStatus> serverdict = new Dictionary<string, serverStatus>();

        public override void OnInitOnce(){
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)EventIDClient.click_LoginHomePage] += this.OnLogin2Home;
            GUIEventMgr.funcs[(int)EventIDClient.click_QuickLogin] += this.OnQuickGame;
            GUIEventMgr.funcs[(int)EventIDClient.click_Witching] += this.OnWitching;
            GUIEventMgr.funcs[(int)EventIDClient.click_SelectServer] += this.OnSelectServer;
            GUIEventMgr.funcs[(int)EventIDClient.click_EntryGame] += this.OnEntryGame;
            GUIEventMgr.funcs[(int)EventIDClient.click_UserLogout] += this.OnUserLogout;
            // Removed in OnDeactive with the same event name and delegate; both must stay in step.
            EventSystem.Instance().RegistEventListener("OnUpdataServers",this.UpDataServer);

            // Both refreshes read the root. RefreshShow does not check it for null, so the prefab
            // must have finished loading before activation.
            RefreshShow();
            ReFreshVersion();
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)EventIDClient.click_LoginHomePage] -= this.OnLogin2Home;
            GUIEventMgr.funcs[(int)EventIDClient.click_QuickLogin] -= this.OnQuickGame;
            GUIEventMgr.funcs[(int)EventIDClient.click_Witching] -= this.OnWitching;
            GUIEventMgr.funcs[(int)EventIDClient.click_SelectServer] -= this.OnSelectServer;
            GUIEventMgr.funcs[(int)EventIDClient.click_EntryGame] -= this.OnEntryGame;
            GUIEventMgr.funcs[(int)EventIDClient.click_UserLogout] -= this.OnUserLogout;
            EventSystem.Instance().UnregistEventListener("OnUpdataServers", this.UpDataServer);
        }

        public override void OnLoadAsset(){
            base.OnLoadAsset();
            // The callback is given by name as a string, so it must keep matching OnLoadFinished
            // exactly.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Login/login.prefab", this, "OnLoadFinished", true);
        }
        private void OnLoadFinished(string name, AssetRef asset){
            // Until this runs, GetRoot returns nothing useful; ReFreshVersion and SetServerName
            // guard against that.
            GameObject NewGo = this.InstantiateFrame(asset.Asset);
            this.SetRoot(NewGo);
        }

        public override void OnRelease() {
            base.OnRelease();
            GUIEventMgr.funcs[(int)EventIDClient.click_LoginHomePage] -= this.OnLogin2Home;
        }
        /// <summary>
        /// 刷新显示内容
        /// </summary>
        public void ReFreshVersion()
        {
            // Returns quietly while the prefab is still loading, leaving the labels unset.
            if (null == GetRoot()) return;
            // The three labels show the local code, resource and data versions, in that order, as
            // reported by the version checker.
            GetRoot().transform.FindChild("info/DBversion").gameObject.GetComponent<UILabel>().text
                = Welvavex.GameLib.VersChkrFact.Inst().GetLocalVersCode(GameLib.EVerType.eCodeVer);
            GetRoot().transform.FindChild("info/version").gameObject.GetComponent<UILabel>().text
                = Welvavex.GameLib.VersChkrFact.Inst().GetLocalVersCode(GameLib.EVerType.eResVer);
            (GetRoot().transform.FindChild("info/versionInfo_Ver").gameObject.
                GetComponent(typeof(UILabel)) as UILabel).text
                = Welvavex.GameLib.VersChkrFact.Inst().GetLocalVersCode(GameLib.EVerType.eDataVer);

        }
        public void RefreshShow(){
             GameObject go = this.GetRoot();
             // Both states toggle the same five buttons to opposite visibility. Any other state
             // leaves the buttons exactly as the prefab or an earlier call set them.
             switch (this._showState)
             {
                 case ServerData.EState.eCreateNewAccount:
                        go.transform.FindChild("Btn_Server").gameObject.SetActiveRecursively(false);
                        go.transform.FindChild("Btn_quick").gameObject.SetActiveRecursively(true);
                        go.transform.FindChild("Btn_account").gameObject.SetActiveRecursively(true);
                        go.transform.FindChild("Btn_enter").gameObject.SetActiveRecursively(false);
                        go.transform.FindChild("Btn_logout").gameObject.SetActiveRecursively(false);
                         break;
                 case ServerData.EState.eReadyEnterGame:
                        go.transform.FindChild("Btn_Server").gameObject.SetActiveRecursively(true);
                        go.transform.FindChild("Btn_quick").gameObject.SetActiveRecursively(false);
                        go.transform.FindChild("Btn_account").gameObject.SetActiveRecursively(false);
                        go.transform.FindChild("Btn_enter").gameObject.SetActiveRecursively(true);
                        go.transform.FindChild("Btn_logout").gameObject.SetActiveRecursively(true);

                        // On a third-party platform the logout button stays visible to show the
                        // account. Its icon is hidden and its scale effect and collider are
                        // disabled, so it no longer reacts to clicks.
                        if (PlatformFactory.GetInstance().Is3rdParty())
                        {
                            go.transform.FindChild("Btn_logout/Label1").GetComponent<UISprite>().
                                gameObject.SetActiveRecursively(false);
                            go.transform.FindChild("Btn_logout").GetComponent<UIButtonScale>().enabled = false; 
                            BoxCollider logoutBc = go.transform.FindChild("Btn_logout")
                                .GetComponent(typeof(BoxCollider)) as BoxCollider;
                            if (logoutBc != null)
                                logoutBc.enabled = false;
                            else
                                Logger.Assert(false, "Error:Btn_logout BoxCollider is null");
                        }

                        UILabel userLabel = go.transform.FindChild("Btn_logout/user_account")
                            .GetComponent(typeof(UILabel)) as UILabel;
                        // Falls back to the user id when the account name is null or empty. For
                        // example, with userAccount "" and userid "1001" the label reads "1001".
                        if (string.IsNullOrEmpty(LocalUserData.GetInstance().userAccount))
                        {
                            userLabel.text =LocalUserData.GetInstance().userid;
                        }
                        else
                        {
                            userLabel.text =LocalUserData.GetInstance().userAccount;
                        }

                        // FirstServerName is a server record, not a string: its server_name fills
                        // the label and its status drives the indicator.
                        if (ServerData.GetInstance().FirstServerName != null)
                            this.SetServerName(ServerData.GetInstance().FirstServerName.server_name,
                                ServerData.GetInstance().FirstServerName);
                        else
                            Logger.Assert(false, "Error:  ServerData.GetInstance().FirstServerName is null at File:SelectServer function:updataServer");
                        break;
                 default:
                     break;
                }
        }
        private void SetServerName(string serName, serverStatus curSrvData)
        {
            // Does nothing before the root exists, so an early server update is lost until the
            // next RefreshShow or update event.
            if (null != this.GetRoot())
            {
                UILabel serverNamelable =
                    (this.GetRoot().transform.FindChild("Btn_Server/Label")
                    .GetComponent(typeof(UILabel)) as UILabel);
                serverNamelable.text = serName;
                EquipUnderHandler eQUH = (this.GetRoot().transform.
                    FindChild("Btn_Server/Label1").GetComponent(typeof(EquipUnderHandler)))
                    as EquipUnderHandler;
                Logger.Assert(null != eQUH, " UnderHandler is Null!");
                // With no server record, the label is still overwritten, possibly with an empty
                // name, but the indicator keeps its previous state.
                if (null != curSrvData)
                    eQUH.SetState(curSrvData.status);
            }
        }
        private void OnLogin2Home(GameObject go, UnityEngine.Object obj, string command){
            // Stand-alone play: local data loads and the login state becomes native before
            // "onGotoGame" is dispatched. SysUtil.isSingle is set only after the dispatch returns.
            LocalUserData.GetInstance().LoadDataForStandAlone();
            LocalUserData.GetInstance().CurUserLogionState = EUserLoginState.eNative;
            EventSystem.Instance().DispatchEvent("onGotoGame", null);
            SysUtil.isSingle = true;
        }
        private void OnQuickGame(GameObject go, UnityEngine.Object obj, string command){
            StageLogin.GetInstance().QuickEnterGame();
        }
        private void OnEntryGame(GameObject go, UnityEngine.Object obj, string command)
        {
            LoginHandler.EntryGame();
        }
        private void OnWitching(GameObject go, UnityEngine.Object obj, string command) {
            // The switch-account frame opens only when ServerData allows it for the current layout
            // state; otherwise an assertion is logged and nothing opens.
            if (ServerData.GetInstance().IsShowLogin(_showState))
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eLogin, true);
            }
            else
            {
                Logger.Assert(false, "not exist account not show");
            }
        }
        private void  OnSelectServer(GameObject go, UnityEngine.Object obj, string command){
            // The server picker opens as a modal only when at least one server is known; with zero
            // servers only an assertion is logged.
            if (ServerData.GetInstance().GetServerCount() > 0)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eSelectServer, true);
            }
            else
            {
                Logger.Assert(false,"Error:OnSelectServer servers count is 0");
            }
        }
        void OnUserLogout(GameObject go, UnityEngine.Object obj, string command)
        {
            // Shows a localized confirmation with OK and Cancel. OK runs LogoutOK, and Cancel runs
            // LogoutCancel, which does nothing, so the screen stays as it is.
            string curMsg = MLangMgr.Inst().GetText(70245);
            MessageBox.Show(curMsg, EMsgBoxType.eOkAndCancelBtn, 
                LogoutOK, LogoutCancel);
        }
        private void LogoutOK()
        {
            StageLogin.GetInstance().Logout(false);
        }
        private void LogoutCancel()
        {

        }
        /// <summary>
        /// 刷新当前选中服务器名字
        /// </summary>
        public void UpDataServer(EventBase eb = null)
        {
            // Resolves the current server id to its record. If none exists, curServerName stays
            // empty, so SetServerName clears the label and leaves the indicator untouched. The
            // default null argument lets this method serve both as the event listener and as a
            // direct call.
            int id = ServerData.GetInstance().currentServerId;
            string curServerName = string.Empty;
            serverStatus curSrvData  = ServerData.GetInstance().GetServerData(id);
            if (null != curSrvData)
            {
                curServerName = curSrvData.server_name;

            }
            SetServerName(curServerName, curSrvData);
        }
    }
}

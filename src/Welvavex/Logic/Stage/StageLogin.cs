/*
 * Runs the login stage as a small state machine driven by SwitchState. Start builds the login UI
 * and enters platform login; the platform callback leads to a server announcement, and when that
 * closes the flow goes either to a platform-token login or to the locally stored token. With no
 * token the account frame is shown for register, account login or quick entry; with one, an
 * automatic login runs. Every successful login ends in OnLoginSucceed, which moves to the
 * ready-to-enter frame. A later eGameEntry network event raises onGotoGame, which starts the
 * newbie guide or moves to the home stage.
 */
using UnityEngine;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UData;
using Welvavex.Base.Plat;
using Welvavex.Logic.UI.Frame;
using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.UI;
using Welvavex.Logic.UI;
using Welvavex.Base.MLan;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.NewbieGuide;


namespace Welvavex.Logic.Stage
{
    /// <summary>
    /// Created only through GetInstance and reused, so its fields survive between runs of the
    /// stage; Shutdown resets them.
    /// </summary>
    public class StageLogin : StageBase
    {
        public event ChangeStageCB changeStage;
        /// <summary>
        /// SwitchState has a case for every value except LS_ACCOUNT_LOGIN and LS_FAST_LOGIN, which
        /// reach its assert instead.
        /// </summary>
        enum EState
        {
            LS_PLATFORM_LOGIN = 0,//平台登陆
            LS_GET_LOCAL_USERINFO,//取得本地用户信息
            LS_CREATE_NEW_ACCOUNT,//创建新账号
            LS_ACCOUNT_LOGIN,//账号登陆
            LS_FAST_LOGIN,//去除游客帐号登陆
            LS_ALREADY_HAVE_ACCOUNT,//已经有账号
            LS_GET_SERVERLIST,//获取服务器状态列表
            LS_READY_LOGIN,//登陆就绪
            LS_ANNONCE,//公告状态
            LS_CREATE_NEW_PLAYER,//创建新游戏账号
        };

        /// <summary>
        /// Written by SwitchState before it dispatches, and put back to the first state by
        /// Shutdown.
        /// </summary>
        EState curState;

        /// <summary>
        /// Records which path produced the last successful login or registration; each network
        /// success callback assigns it.
        /// </summary>
        enum EEnterType
        {
            eNone,
            eEntryWithPlatform,
            eEntryWithLocalAccount,
            eEntryWithQuickGame,
            eEntryWithNewAccount,
            eEntryWithOldAccount,
            eMax
        }

        private static StageLogin instance = null;
        private EEnterType _curEnterType = EEnterType.eNone;
        
        private EEnterType curEnterType
        {
            get { return _curEnterType; }
            set { _curEnterType = value; }
        }
        public StageLogin(int id)
                : base(id)
        {
            
        }


        /// <summary>
        /// Builds the instance with the eStageLogin id on the first call and returns that same
        /// object afterwards.
        /// </summary>
        public static StageLogin GetInstance()
        {
            if (instance == null)
            {
                instance = new StageLogin((int)EStageType.eStageLogin);
            }
            return instance;
        }

        /// <summary>
        /// base.Start runs first. The login UI must exist before the first SwitchState, because
        /// later states fetch its frame and cast it to StageLoginFrame.
        /// </summary>
        public override void Start(StageParam param)
        {
            base.Start(param);
            SysUtil.DumpLastTimeInterval("do : StageLogin Start!");

            PlatformFactory.GetInstance().RegisterLogoutCB(OnPlatformLogoutAccount);
            SysUtil.DumpLastTimeInterval("do : PlatformFactory Start");

            AudioMgr.GetInstance().Play("bgm_home", 0.6f, true);
            SysUtil.DumpLastTimeInterval("do : Audio Play bgm_home");

            // These two registrations are removed again in Destroy; the platform logout callback
            // is not.
            EventSystem.Instance().RegistEventListener("onGotoGame", onGotoGame);
            IEventFactory.GetInstance().RegisterEvent((int)EEventTypeNet.eGameEntry, OnEntryGame);
            GUIFrameFact.Build_LoginUI();
            SysUtil.DumpLastTimeInterval("do : Build_LoginUI");

            SwitchState(EState.LS_PLATFORM_LOGIN);
        }

        /// <summary>
        /// Resets the state fields so that the reused singleton starts from platform login with no
        /// entry type on its next Start.
        /// </summary>
        public override void Shutdown()
        {
            curState = EState.LS_PLATFORM_LOGIN;
            curEnterType = EEnterType.eNone;
            PlatformFactory.GetInstance().Shutdown();
            base.Shutdown();
        }

        /// <summary>
        /// Calls Logout with only set to true so the state machine is left alone, then sends
        /// eGameReentry.
        /// </summary>
        void OnPlatformLogoutAccount()
        {
            this.Logout(true);
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(new EventDataBase((int)EEventTypeNet.eGameReentry));
            Welvavex.Base.Util.Logger.LogMsg("platformWantReloginGame OnPlatformLogoutAccount");
        }

        /// <summary>
        /// Sends the stored token and user id. Success stores the returned servers and finishes the
        /// login; a missing or mismatched token restarts from the local check; any other code goes
        /// to the "nethint" listener.
        /// </summary>
        public void LoginWithLocalAccount()
        {
            CTSlogin login = new CTSlogin();
            login.Platform = Device.getPublishPlatform();
            login.Os = Device.OS;
            login.Device = Device.device;
            login.Token = LocalUserData.GetInstance().token;
            login.Userid = LocalUserData.GetInstance().userid;
            Logger.LogMsg("============== SendMsg CTSlogin");

            SocketClient.ShareInstance().SendMsg(login, (JsonObject jd) =>
            {
                STClogin slogin = new STClogin();
                slogin.Parse(jd);
                if (slogin.code == ErrorCode.OK)
                {
                    //后台自动登录，不需要获取账号信息
                    ServerData.GetInstance().AddServerInfo(slogin.Servers);
                    curEnterType = EEnterType.eEntryWithLocalAccount;
                    OnLoginSucceed();
                }
                else if (slogin.code == ErrorCode.ACCOUNT_ENTER_TOKEN_NONEXISTENT || slogin.code == ErrorCode.ACCOUNT_ENTER_TOKEN_UNMATCH)
                {
                    //账号登陆发生的错误，请重新登陆
                    Logger.LogMsg("=========== ACCOUNT_ENTER_TOKEN_NONEXISTENT ");
                    LocalUserData.GetInstance().RemoveLocalToken();
                    SwitchState(EState.LS_GET_LOCAL_USERINFO);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", slogin.code);
                }

            });
        }

        /// <summary>
        /// Empty input is rejected before any request is sent. okCb is used only in the "account
        /// does not exist" dialog, which formats text 70122 with the account name.
        /// </summary>
        public void LoginAccount(string account, string password, MessageBox.OnClickMsgBtnCB okCb = null)
        {
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
            {
                UData.ErrorMessageBox.GetInstance().MsgBox(UData.ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild, null);
                return;
            }
            CTSloginAccount login = new CTSloginAccount();
            login.Account = account;
            login.Password = password;
            login.Os = Device.OS;
            login.Device = Device.device;
            login.Platform = Device.getPublishPlatform();
            SocketClient.ShareInstance().SendMsg(login, (JsonObject jd) =>
            {
                STCloginAccount sloginAccount = new STCloginAccount();
                sloginAccount.Parse(jd);
                if (sloginAccount.code == ErrorCode.OK)
                {
                    ServerData.GetInstance().AddServerInfo(sloginAccount.Servers);
                    // The saved token is what a later LS_GET_LOCAL_USERINFO reloads to log in
                    // automatically.
                    LocalUserData.GetInstance().SaveToken(sloginAccount.Userid, sloginAccount.Token, sloginAccount.Username);
                    curEnterType = EEnterType.eEntryWithOldAccount;
                    OnLoginSucceed();
                }
                else if (sloginAccount.code == ErrorCode.ACCOUNT_LOGIN_ACCOUNT_NOT_EXISTED)
                {
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70122, new string[] { account }), EMsgBoxType.eOkAndCancelBtn, okCb, null);//账号不存在
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", sloginAccount.code);
                }
            });
        }

        /// <summary>
        /// The screen is blocked while the request is pending. The callback unblocks it before
        /// checking the code, so failures unblock it as well.
        /// </summary>
        public void RegisterAccount(string account, string password)
        {
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
            {
                UData.ErrorMessageBox.GetInstance().MsgBox(UData.ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild, null);
                return;
            }
            UIUtil.BlockScreenForWaiting(true);
            CTSaccount account_new = new CTSaccount();
            account_new.Account = account;
            account_new.Password = password;
            account_new.Os = Device.OS;
            account_new.Platform = Device.getPublishPlatform();
            account_new.Uuid = Device.UUID;
            SocketClient.ShareInstance().SendMsg(account_new, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false);
                STCaccount sAccount = new STCaccount();
                sAccount.Parse(jd);
                if (sAccount.code == ErrorCode.OK)//注册成功
                {
                    // Success does not finish the login here. The saved token is reloaded in
                    // LS_GET_LOCAL_USERINFO, and LoginWithLocalAccount then runs, so
                    // eEntryWithNewAccount is replaced by eEntryWithLocalAccount once that second
                    // request succeeds.
                    LocalUserData.GetInstance().SaveToken(sAccount.Userid, sAccount.Token, sAccount.Username);
                    curEnterType = EEnterType.eEntryWithNewAccount;
                    SwitchState( EState.LS_GET_LOCAL_USERINFO);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", sAccount.code);
                }
            });
        }

        /// <summary>
        /// Registers or finds the user by the device UUID. It takes no input check and does not
        /// block the screen, but follows the same success path as RegisterAccount: save the token,
        /// then log in through the local check.
        /// </summary>
        public void QuickEnterGame()
        {
            CTSuuid cuuid = new CTSuuid();
            cuuid.Os = Device.OS;
            cuuid.Platform = Device.getPublishPlatform();
            cuuid.Uuid = Device.UUID;
            SocketClient.ShareInstance().SendMsg(cuuid, (JsonObject jd) =>
            {
                STCuuid sCuuid = new STCuuid();
                sCuuid.Parse(jd);
                if (sCuuid.code == ErrorCode.OK)//注册成功
                {
                    LocalUserData.GetInstance().SaveToken(sCuuid.Userid, sCuuid.Token, sCuuid.Username);
                    curEnterType = EEnterType.eEntryWithQuickGame;
                    SwitchState(EState.LS_GET_LOCAL_USERINFO);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", sCuuid.code);
                }
            });
        }

        /// <summary>
        /// Turns the network eGameEntry event into the "onGotoGame" event that this stage listens
        /// for.
        /// </summary>
        public void OnEntryGame(EventDataBase data)
        {
            EventSystem.Instance().DispatchEvent("onGotoGame", null);
        }

        /// <summary>
        /// The local token is removed at once, without waiting for the server's reply; UserLogOut
        /// runs only when that reply is OK. With only false, the flow goes back to the local check,
        /// which then sees the token after its removal.
        /// </summary>
        public void Logout(bool only = false)
        {
            SocketClient.ShareInstance().SendMsg(new CTSlogout(), (JsonObject jd) =>
            {
                STClogout slogout = new STClogout();
                slogout.Parse(jd);
                if (slogout.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().UserLogOut();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", slogout.code);
                }
            });
            LocalUserData.GetInstance().RemoveLocalToken();
            if (!only)
            {
                SwitchState(EState.LS_GET_LOCAL_USERINFO);
            }
        }

        //切换状态
        private void SwitchState(EState next)
        {
            // Dispatch is synchronous, and handlers call SwitchState again. For example,
            // GetLocalUserInfo leads to AlreadyHaveAccount, and OnLoginSucceed leads to
            // GetServerList and then ReadyLogin, so chains run in one call and curState ends as
            // the last state reached.
            curState = next;
            switch (curState)
            {
                case EState.LS_PLATFORM_LOGIN:
                    Logger.LogMsg("===========LS_PLATFORM_LOGIN");
                    State_PlatformLogin();
                    break;
                case EState.LS_GET_LOCAL_USERINFO:
                    Logger.LogMsg("===========LS_GET_LOCAL_USERINFO");
                    State_GetLocalUserInfo();
                    break;
                case EState.LS_CREATE_NEW_ACCOUNT:
                    Logger.LogMsg("===========LS_CREATE_NEW_ACCOUNT");
                    State_CreateNewAccount();
                    break;
                case EState.LS_ALREADY_HAVE_ACCOUNT:
                    Logger.LogMsg("===========LS_ALREADY_HAVE_ACCOUNT");
                    State_AlreadyHaveAccount();
                    break;
                case EState.LS_GET_SERVERLIST:
                    Logger.LogMsg("===========LS_GET_SERVERLIST");
                    State_GetServerList();
                    break;
                case EState.LS_READY_LOGIN:
                    Logger.LogMsg("===========LS_READY_LOGIN");
                    State_ReadyLogin();
                    break;
                case EState.LS_ANNONCE:
                    Logger.LogMsg("===========LS_ANNONCE");
                    // The exit callback is set before the announcement is shown, so that closing
                    // it reaches OnAnnounceCB.
                    AnnounceTools.GetInstance().onAnnounceExit = OnAnnounceCB;
                    AnnounceTools.GetInstance().ShowServerFixAnnounce();
                    break;
                case EState.LS_CREATE_NEW_PLAYER:
                    Logger.LogMsg("===========LS_CREATE_NEW_PLAYER");
                    State_CreateNewPlayer();
                    break;
                default:
                    Logger.Assert(false, "error! unknown state=" + next + "in StageLogin!");
                    break;
            }
        }

        /// <summary>
        /// Control returns through OnPlatformLoginCB when the platform reports a result.
        /// </summary>
        private void State_PlatformLogin()
        {
            PlatformFactory.GetInstance().Login(OnPlatformLoginCB);
        }

        /// <summary>
        /// Decides only on whether the reloaded token is null or empty: empty goes to account
        /// creation, anything else to automatic login.
        /// </summary>
        private void State_GetLocalUserInfo()
        {
            LocalUserData.GetInstance().LoadLocalToken();

            if (string.IsNullOrEmpty(LocalUserData.GetInstance().token))
            {
                SwitchState(EState.LS_CREATE_NEW_ACCOUNT);
            }
            else SwitchState(EState.LS_ALREADY_HAVE_ACCOUNT);

        }
        /// <summary>
        /// showState is set first so that both branches show the create-account view; an active
        /// frame is refreshed, otherwise it is brought forward.
        /// </summary>
        private void State_CreateNewAccount()
        {
            StageLoginFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)EHomeID.eAccountRegisterNLogin) as StageLoginFrame;
            frame.showState = ServerData.EState.eCreateNewAccount;
            if (GUIFrameMgrFactory.GetInstance().IsActive((int)EHomeID.eAccountRegisterNLogin))
            {
                frame.RefreshShow();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EHomeID.eAccountRegisterNLogin, true);
            }
        }
        private void State_AlreadyHaveAccount()
        {
            LoginWithLocalAccount();
        }

        /// <summary>
        /// This is the shared tail of the local, account and platform logins: it marks the user as
        /// logged in and moves on.
        /// </summary>
        private void OnLoginSucceed()
        {
            LocalUserData.GetInstance().LoginSucceed();
            SwitchState(EState.LS_GET_SERVERLIST);
        }

        /// <summary>
        /// The server list is already stored from the login response, so this state does nothing
        /// but advance.
        /// </summary>
        private void State_GetServerList() 
        {
            SwitchState(EState.LS_READY_LOGIN);
        }

        /// <summary>
        /// Same pattern as State_CreateNewAccount, but with eReadyEnterGame.
        /// </summary>
        private void State_ReadyLogin()
        {
            StageLoginFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)EHomeID.eAccountRegisterNLogin) as StageLoginFrame;
            frame.showState = ServerData.EState.eReadyEnterGame;
            if (GUIFrameMgrFactory.GetInstance().IsActive((int)EHomeID.eAccountRegisterNLogin))
            {
                frame.RefreshShow();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EHomeID.eAccountRegisterNLogin, true);
            }
        }
        private void State_CreateNewPlayer()
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EHomeID.eCreateUser, true);
        }

        /// <summary>
        /// platformRespData decides the path taken after the announcement: null means local login,
        /// otherwise platform-token login. platformWantReloginGame is cleared once it has been
        /// used.
        /// </summary>
        bool platformWantReloginGame = false;
        LoginResponseData platformRespData = null;
        /// <summary>
        /// A null result clears platformRespData, so OnAnnounceCB later falls back to the local
        /// token. The callback returns true in every case.
        /// </summary>
        bool OnPlatformLoginCB(EventDataBase data)
        {
            Logger.LogMsg("===========OnPlatformLoginCB");
            if (null == data)
            {
                platformRespData = null;
                SwitchState(EState.LS_ANNONCE);
            }
            else
            {
                platformRespData = (LoginResponseData)data;
                // When a relogin is pending, the stage does not show the announcement again. It
                // logs out without a state change and sends eGameReentry.
                if (platformWantReloginGame)
                {
                    Logger.LogMsg("platformWantReloginGame");
                    platformWantReloginGame = false;
                    Logout(true);
                    Logger.LogMsg("platformWantReloginGame Logout");
                    IEventFactory.GetInstance().SendEvent(new EventDataBase((int)EEventTypeNet.eGameReentry));
                    Logger.LogMsg("platformWantReloginGame SendEvent eGameReentry");
                }
                else
                {
                    SwitchState(EState.LS_ANNONCE);
                }

            }


            return true;
        }
        /// <summary>
        /// Takes the platform's prebuilt request and overwrites its token with the platform's
        /// token. It relies on platformRespData being non-null, which OnAnnounceCB checks before
        /// calling it.
        /// </summary>
        void PlatformLogin()
        {
            CTSloginAccount login = PlatformFactory.GetInstance().GetLoginAccountData();
            Logger.LogError("TTTTTTTTTTTTTTTToken received");
            login.Token = platformRespData.GetToken();
            SocketClient.ShareInstance().SendMsg(login, (JsonObject jd) =>
            {
                STCloginAccount sloginAccount = new STCloginAccount();
                sloginAccount.Parse(jd);
                if (sloginAccount.code == ErrorCode.OK)
                {
                    ServerData.GetInstance().AddServerInfo(sloginAccount.Servers);
                    LocalUserData.GetInstance().SaveToken(sloginAccount.Userid, sloginAccount.Token, sloginAccount.Username);
                    curEnterType = EEnterType.eEntryWithPlatform;
                    OnLoginSucceed();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", sloginAccount.code);
                }
            });
            return;
        }

        /// <summary>
        /// Closing the announcement, showing its web page, or having nothing to show all continue
        /// the login; eQuitGame and any other value leave the flow stopped.
        /// </summary>
        void OnAnnounceCB(EAnnounceEndType eType)
        {
            switch (eType)
            {
                case EAnnounceEndType.eNothing:
                case EAnnounceEndType.eCloseAnnounceFrame:
                case EAnnounceEndType.eShowWeb:
                    if (null == platformRespData)
                        SwitchState(EState.LS_GET_LOCAL_USERINFO);
                    else
                        PlatformLogin();
                    break;
                case EAnnounceEndType.eQuitGame:
                    break;
            	default:
                        break;
            }
        }

        /// <summary>
        /// Undoes Start: it tears down the login UI, stops the music and removes both listeners
        /// before base.Destroy.
        /// </summary>
        public override void Destroy()
        {
            GUIFrameFact.Destroy_LoginUI();
            AudioMgr.GetInstance().Stop();
            EventSystem.Instance().UnregistEventListener("onGotoGame", onGotoGame);
            IEventFactory.GetInstance().UnregisterEvent((int)EEventTypeNet.eGameEntry, OnEntryGame);
            base.Destroy();
        }

        /// <summary>
        /// A guide_id from 1 to 11 resumes the newbie guide; for example, 5 calls StartGuide(5). A
        /// value of 0, a negative value or 12 and above goes straight to the home stage.
        /// </summary>
        private void onGotoGame(EventBase eb) 
        {
            int guideId = UData.LocalUserData.GetInstance().userListData.guide_id;
            LoggerFactory.GetInstance().LogError("guide_id : " + guideId.ToString());
            if (guideId > 0 && guideId < 12)
            {
                NewbieGuideStepMgr.GetInstance().StartGuide(guideId);
            }
            else
            {
                NextStage(EStageType.eStageHome);
            }
        }

        /// <summary>
        /// This stage handles no input actions.
        /// </summary>
        protected override void InputCallBack(InputAction inAct)
        {

        }
    }
}

/*
 * Reconnects and re-authenticates in the background, then resends messages that were cached while
 * disconnected. LoginBackground registers OnNetConnected for Net_Connected and asks the network
 * layer to connect. When connected, the handler removes itself and chains CheckVer, Login and
 * Entry, each called only from the previous step's OK callback. The chain stops early when the
 * stored login state shows the user had not already logged in or entered, so the background path
 * only restores an existing session. Cached messages are resent only after Entry succeeds.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Util;
using Welvavex.Base.Event;


namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// 游戏网络相关工具函数
    /// </summary>
    public class GameNetTools
    {
        /// <summary>
        /// Lazily created on the first GetInstance call, with no locking.
        /// </summary>
        static GameNetTools instance;

        GameNetTools()
        {

        }

        /// <summary>
        /// 直接登录到app中
        /// 游戏开始时自动登录处理
        /// </summary>
        public void LoginBackground()
        {
            // Removing before adding keeps a single registration of this handler when
            // LoginBackground is called more than once.
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent(EEventID.Net_Connected, OnNetConnected);
            Welvavex.Base.Event.IEventFactory.GetInstance().RegisterEvent(EEventID.Net_Connected, OnNetConnected);
            
            // Registration comes before Connect, so the handler is already in place when
            // Net_Connected is raised.
            IGameNetFactory.GetInstance().Connect();
        }

        void OnNetConnected(EventDataBase eData)
        {
            // The handler removes itself, so a later connection does not rerun the chain unless
            // LoginBackground is called again.
            Welvavex.Base.Event.IEventFactory.GetInstance().UnregisterEvent(EEventID.Net_Connected, OnNetConnected);
            IGameNetFactory.GetInstance().CheckVer
                (
                (ErrorCode jo_checkver) =>
                {
                    if (jo_checkver == ErrorCode.OK)
                    {
                        // The version check passed, but the user had neither logged in nor
                        // entered, so stop without logging in.
                        if(LocalUserData.GetInstance().eUserLoginState != ELoginState.eLoginAlready
                            && LocalUserData.GetInstance().eUserLoginState != ELoginState.eEntryAlready)
                        {
                            return;
                        }
                        IGameNetFactory.GetInstance().Login
                            (
                            (ErrorCode jo_login) =>
                            {
                                if (jo_login == ErrorCode.OK)
                                {
                                    // Entry is redone only when the user had already entered; a
                                    // user who had only logged in stops after Login.
                                    if(LocalUserData.GetInstance().eUserLoginState != ELoginState.eEntryAlready)
                                    {
                                        return;
                                    }
                                    IGameNetFactory.GetInstance().Entry(
                                        (ErrorCode jo_entry) =>
                                        {
                                            if (jo_entry == ErrorCode.OK)
                                            {
                                                Base.Util.Logger.LogMsg("Auto LoginBg Succeed!");
                                                SendCachedMsg();
                                            }
                                        }
                                        );
                                }
                            });
                    }
                });
        }

        public static GameNetTools GetInstance()
        {
            if (instance == null)
            {
                instance = new GameNetTools();
            }
            return instance;
        }

        /// <summary>
        /// 重连之后将缓存消息发送到服务器
        /// </summary>
        void SendCachedMsg()
        {
            // Works on a copy and clears the shared cache before resending, so the loop never
            // walks the list being emptied.
            List<object> cacheListCpy = NetChkrFact.Inst().GetCachedMsgCpy();
            NetChkrFact.Inst().ClearCachedMsg();
            for (int i = 0, imax = cacheListCpy.Count; i < imax; ++i)
            {
                // Each entry must be a CachedMsgData whose cb is an Action<JsonObject>; any other
                // type throws InvalidCastException here.
                CachedMsgData cCache = (CachedMsgData)cacheListCpy[i];
                CTSObject cts = cCache.msgObj;
                Action<JsonObject> cb = (Action<JsonObject>)cCache.cb;
                Base.Util.Logger.LogWarning( "ZZZZZ SendCachedMsg " + cts.route );
                SocketClient.ShareInstance().SendMsg(cts, cb);
            }
            
        }
    }
}

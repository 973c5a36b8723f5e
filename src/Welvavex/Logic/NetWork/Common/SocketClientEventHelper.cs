/*
 * Keeps one connection state for the game socket and reacts to each change of it. Low-level events
 * from IEventFactory and game events from EventSystem are mapped to ESocketEventState values.
 * ChangeState filters each request through ReturnChange, cancels the pending timeout timer and
 * runs the new state's action. Sent messages are cached by route until a reply clears them, and a
 * send-timeout event leads through an 8-second timer and a ping check to a resend error box. A
 * disconnect leads to a ping and then to a reconnect loop with growing delays and a retry limit.
 * The instance is a lazy singleton: its constructor registers the handlers and Release removes
 * them.
 */
using System;
using Welvavex.Base.NetWork;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UI;
using Welvavex.Base.Time;

namespace Welvavex.Logic.NetWork.Common
{

    /// <summary>
    /// Socket 状态和事件的联系
    /// </summary>
    public class SocketClientEventHelper
    {
        /// <summary>
        /// Current connection state. ChangeState is the path that also cancels timers and runs the
        /// state's action, while Init and the public _eState setter write it directly without
        /// either.
        /// </summary>
        ESocketEventState mState;

        /// <summary>
        /// Setting this skips ReturnChange and the switch in ChangeState, so no timer is started or
        /// cancelled, and the next ChangeState compares against whatever value was written here.
        /// </summary>
        public ESocketEventState _eState
        {
            get { return mState; }
            set { mState = value; }
        }

        /// <summary>
        /// Keyed by message route, so only one pending message per route is held: AddCache keeps
        /// the first one and ignores later ones until a reply for that route removes it.
        /// </summary>
        Dictionary<string, HelperMessageCache> cacheDic = new Dictionary<string, HelperMessageCache>(); //缓存信息列表，发送超时或者失败时使用
        #region Timer
        /// <summary>
        /// One id shared by the send (5 s), resend (8 s) and reconnect timers. Each start
        /// overwrites it through the out parameter, so ClearTimer only cancels the most recently
        /// started of them; it is never set back to -1.
        /// </summary>
        int timeOutTimerId = -1;    //timer表示断开或者连接超时，
        int timeOutDelay = 1;
        #endregion
        /// <summary>
        /// ReconnectServer increments reConnectTimes before comparing with this limit, so with 3 a
        /// cycle makes two connection attempts (counts 1 and 2) and gives up on the third call.
        /// </summary>
        private int MaxReConnectTime = 3;     // 重连次数上限
        protected static SocketClientEventHelper instance = null;

        /// <summary>
        /// The last message and callback reported by eSendData; OnNoResponse re-adds them to the
        /// cache when a send timeout arrives.
        /// </summary>
        CTSObject cacheCtsObj;
        Action<JsonObject> cacheAction;
        /// <summary>
        /// Attempts made in the current reconnect cycle; set to zero by ReSetReConnect, which many
        /// paths call.
        /// </summary>
        int reConnectTimes;

        bool pingSucceed;
        /// <summary>
        /// The Ping in flight. CheckPing only creates a new one when this is null or done, and
        /// OnPingLoop destroys and clears it once it reports a result.
        /// </summary>
        UnityEngine.Ping testPing;
        int pingTimes;
        /// <summary>
        /// Built afresh by each CheckPing with its resultType, then filled with result by
        /// OnPingLoop and sent through IEventFactory; OnPingEnd reads it back as Event_PingResult.
        /// </summary>
        Event_PingResult pingResultEvent;
        /// <summary>
        /// Id of the 1-second ping polling timer, kept apart from timeOutTimerId; ClearState,
        /// SetPlayerReLogin and ReSetPingTime remove it.
        /// </summary>
        int tempPingTimerId = -1;
        /// <summary>
        /// Polls allowed before a ping counts as failed; see the comparison in OnPingLoop.
        /// </summary>
        int pingMaxTime = 3;

        /// <summary>
        /// Creates the helper on first call. That constructor call is what registers every handler,
        /// so nothing below reacts to events until GetInstance has run once. After Release, a new
        /// call builds and registers a fresh instance.
        /// </summary>
        public static SocketClientEventHelper GetInstance() 
        {
            if (instance == null)
            {
                instance = new SocketClientEventHelper();
            }
            return instance;
        }

        /// <summary>
        /// private Constructor
        /// </summary>
        private SocketClientEventHelper()
        {
            // Event regist IEventFactory
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eServerTimeout, OnHeartBeatTimeOut);
            // Each handler registered in this constructor, on IEventFactory and on EventSystem, is
            // removed by a matching line in Release, so a handler added here needs its counterpart
            // there.
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.ePollfailed, OnPollFailed);
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eConnected, this.OnSocketConnected);
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eConnectFailed, this.OnSocketConnectFailed);

            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eStartHandShake, OnStartHandShake);

            IEventFactory.GetInstance().RegisterEvent(ENetEventType.ePingEnd, this.OnPingEnd);
            // A send timeout re-caches the last message and starts the 8-second resend wait;
            // eSendData and eReceiveData below add and clear cache entries by route.
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eSendTimeout, this.OnNoResponse);
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eSendData, this.OnSocketSendMsg);
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eReceiveData, this.OnSocketResponseMsg);
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eSendfailed, this.OnScoketWriteWrong);
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eNetDisconnect, this.OnSocketDisConnect);    // 连接失败，通常是由于超时引起
            // eHandle_LinkDown is handled as a manual reconnect, which disconnects and starts a
            // ping check.
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.eHandle_LinkDown, ManualReConnect);

            // Being kicked and being logged in elsewhere both end in eSetPlayerReLogin, which
            // stops timers and shows the server-closed box.
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.DoKick, this.SetToLogin);
            IEventFactory.GetInstance().RegisterEvent(ENetEventType.DoOtherPlace, this.SetToLogin);

            IEventFactory.GetInstance().RegisterEvent(ENetEventType.ReSendPrepareOK, this.OnReSendPrepareOk);

            // Event bubbling , make state EventSystem
            EventSystem.Instance().RegistEventListener(GameEvent.eQuiteGame, quitGameDlg);
            // These two listeners are what actually block and unblock the screen when this class
            // dispatches OPEN_WAITINGBLOCK or CLOSE_WAITINGBLOCK; SetRemindMode can remove and
            // re-add them.
            EventSystem.Instance().RegistEventListener(GameEvent.OPEN_WAITINGBLOCK, ShowWaitingBlock);
            EventSystem.Instance().RegistEventListener(GameEvent.CLOSE_WAITINGBLOCK, CloseWaitingBlock);
            // StartPingTimer and ReSendMsg start a ping by dispatching NET_PING with an
            // ESocketEventState value, which CheckPing unboxes; a value of any other type would
            // fail the cast there.
            EventSystem.Instance().RegistEventListener(GameEvent.NET_PING, CheckPing);
            EventSystem.Instance().RegistEventListener(GameEvent.errorNet, netErrorDlg);
            EventSystem.Instance().RegistEventListener(GameEvent.SERVER_CLOSE_SOCKET, OnServerCloseSocket);

            ErrMgrFact.Inst();
            // Init runs after all listeners are in place, so the CLOSE_WAITINGBLOCK it dispatches
            // through InitConnectHelper already reaches CloseWaitingBlock.
            Init();
        }


        private void Init()
        {
            mState = ESocketEventState.eNone;
            InitConnectHelper();
        }

        public void Release()
        {
            // Moving to eWaitReConnect cancels the timeout timer, and through ReturnChange it
            // makes later disconnect reports ignored; the switch has no case for it, so no further
            // action runs. If the state is already eWaitReConnect, the call is rejected and the
            // timer is not cleared.
            ChangeState(ESocketEventState.eWaitReConnect);
            // Cleared before the handlers are removed, so the next GetInstance builds a new helper
            // with fresh state and an empty cache.
            instance = null;
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eServerTimeout, OnHeartBeatTimeOut);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.ePollfailed, OnPollFailed);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eConnected, this.OnSocketConnected);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eConnectFailed, this.OnSocketConnectFailed);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eStartHandShake, OnStartHandShake);

            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.ePingEnd, this.OnPingEnd);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eSendTimeout, this.OnNoResponse);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eSendData, this.OnSocketSendMsg);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eReceiveData, this.OnSocketResponseMsg);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eSendfailed, this.OnScoketWriteWrong);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eNetDisconnect, this.OnSocketDisConnect);    // 连接失败，通常是由于超时引起
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.eHandle_LinkDown, ManualReConnect);

            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.DoKick, this.SetToLogin);
            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.DoOtherPlace, this.SetToLogin);

            IEventFactory.GetInstance().UnregisterEvent(ENetEventType.ReSendPrepareOK, this.OnReSendPrepareOk);

            EventSystem.Instance().UnregistEventListener(GameEvent.eQuiteGame, quitGameDlg);
            EventSystem.Instance().UnregistEventListener(GameEvent.OPEN_WAITINGBLOCK, ShowWaitingBlock);
            EventSystem.Instance().UnregistEventListener(GameEvent.CLOSE_WAITINGBLOCK, CloseWaitingBlock);
            EventSystem.Instance().UnregistEventListener(GameEvent.NET_PING, CheckPing);
            EventSystem.Instance().UnregistEventListener(GameEvent.errorNet, netErrorDlg);
            EventSystem.Instance().UnregistEventListener(GameEvent.SERVER_CLOSE_SOCKET, OnServerCloseSocket);

            ErrMgrFact.ShutDown();
        }

        #region remind mode
        ENetRemindMode curRemode;
        /// <summary>
        /// Switching to eLazySilence removes the waiting-block listeners, so
        /// OPEN/CLOSE_WAITINGBLOCK dispatched from here no longer block the screen; eNormal adds
        /// them back. A repeated mode returns early, so the listeners are not registered again for
        /// the same mode.
        /// </summary>
        public void SetRemindMode(ENetRemindMode mode)
        {
            if (curRemode == mode)
            {
                Logger.LogMsg("remind mode is same! return!");
                return;
            }

            curRemode = mode;
            FreshRemindMode();
        }

        private void FreshRemindMode()
        {
            // Modes other than these two leave the listeners as they are.
            switch (curRemode)
            {
                case ENetRemindMode.eNormal: // normal mode
                    EventSystem.Instance().RegistEventListener(GameEvent.OPEN_WAITINGBLOCK, ShowWaitingBlock);
                    EventSystem.Instance().RegistEventListener(GameEvent.CLOSE_WAITINGBLOCK, CloseWaitingBlock);    
                    break;

                case ENetRemindMode.eLazySilence:
                    EventSystem.Instance().UnregistEventListener(GameEvent.OPEN_WAITINGBLOCK, ShowWaitingBlock);
                    EventSystem.Instance().UnregistEventListener(GameEvent.CLOSE_WAITINGBLOCK, CloseWaitingBlock);
                    break;
            }
        }

        #endregion

        #region Change State
        /// <summary>
        /// event call back
        /// </summary>
        /// <param name="eData"></param>
        private void OnSocketConnected(EventDataBase eData)
        {
            Logger.LogWarning("------- Connected!!!");
            // eConnected makes ChangeState call the parameterless OnSocketConnected overload,
            // which registers update and push data and resets the reconnect helper; it also stops
            // ping polling.
            ChangeState(ESocketEventState.eConnected);
        }


        private void OnStartHandShake(EventDataBase nData)
        {
            Logger.LogWarning("------- StartHandShake!!");
            ChangeState(ESocketEventState.eStartHandShake);
        }

        /// <summary>
        /// 写入错误
        /// </summary>
        /// <param name="eData"></param>
        private void OnScoketWriteWrong(EventDataBase eData)
        {
        }

        /// <summary>
        /// Poll失败
        /// </summary>
        /// <param name="eData"></param>
        private void OnPollFailed(EventDataBase eData)
        {
        }

        /// <summary>
        /// 心跳超时
        /// </summary>
        /// <param name="eData"></param>
        private void OnHeartBeatTimeOut(EventDataBase eData)
        {
            Logger.LogWarning(" ---------On HeartBeat TimeOut !");
        }

        /// <summary>
        /// Socket连接失败
        /// </summary>
        /// <param name="eData"></param>
        private void OnSocketConnectFailed(EventDataBase eData)
        {
            Logger.LogWarning("--------------Socket ConnectFailed!");
            // From eNone or eSending this leads to SetPlayerReLogin. While a ping or reconnect
            // cycle is running (ePingSucceed, ePingFailed), ReturnChange drops it so the cycle
            // continues.
            ChangeState(ESocketEventState.eSocketConnectFailed);
        }

        /// <summary>
        /// 响应Ping 类型是web版本检查
        /// </summary>
        /// <param name="eData"></param>
        private void OnResponsePing(EventDataBase eData)
        {
            Logger.LogWarning(" --------------Response Ping ");
            ChangeState(ESocketEventState.eResponsePing);
        }

        /// <summary>
        /// 响应Ping 类型检查网络
        /// </summary>
        /// <param name="eData"></param>
        private void OnPingEnd(EventDataBase eData)
        {
            // The cast assumes the ePingEnd payload is an Event_PingResult, as built in CheckPing.
            Event_PingResult pResult = (Event_PingResult)eData;
            Logger.LogWarning(" --------- Ping baidu " + pResult.result.ToString() + "------pResult.resultType" + pResult.resultType.ToString());
            // resultType comes from the NET_PING value. eResponsePing (sent by ReSendMsg) maps to
            // eSendTimeout and ends in the manual resend box whatever the ping result.
            // eSocketDisconnect maps to eNetDisconnect and chooses between reconnecting and the
            // no-network box.
            if (pResult.resultType == ENetEventType.eSendTimeout)
            {
                ChangeState(ESocketEventState.eManualReSendMsg);
            }
            else if (pResult.resultType == ENetEventType.eNetDisconnect)
            {
                if (pResult.result)     // Ping值正常
                {
                    // Ping后重新连接次数达上限需重置
                    if (reConnectTimes >= MaxReConnectTime)
                    {
                        ReSetReConnect();
                    }
                    ChangeState(ESocketEventState.ePingSucceed);
                }
                else
                {
                    ChangeState(ESocketEventState.ePingFailed);
                }
            }
        }

        /// <summary>
        /// Ping失败
        /// </summary>
        /// <param name="eData"></param>
        private void OnPingFailed(EventDataBase eData)
        {
            Logger.LogWarning("----------Ping baidu Failed!");
            ChangeState(ESocketEventState.ePingFailed);
        }

        /// <summary>
        /// Socket断开
        /// </summary>
        /// <param name="eData"></param>
        private void OnSocketDisConnect(EventDataBase eData)
        {
            Logger.LogWarning(" -----------SocketDisconnect! ");
            ChangeState(ESocketEventState.eSocketDisconnect);
        }

        /// <summary>
        /// 手动重新连接
        /// </summary>
        /// <param name="eData"></param>
        private void ManualReConnect(EventDataBase eData)
        {
            Logger.LogWarning(" ----------------Manual ReConnect!");
            ChangeState(ESocketEventState.eManualReConnect);
        }

        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="eData"></param>
        private void OnSocketSendMsg(EventDataBase eData)
        {
            Logger.LogWarning("-----------Socket SendMsg!");
            Event_SocketSendMsg ssm = (Event_SocketSendMsg)eData;
            // Stored as the last message so OnNoResponse can re-add it; the cache entry is added
            // even when ChangeState below is rejected.
            cacheCtsObj = ssm.cts;
            cacheAction = ssm.cb;
            AddCache(cacheCtsObj, cacheAction);
            // In eNoResponse this is rejected and the 8-second resend timer keeps running. In
            // eSending it is rejected as a same-state change, so a second send does not restart
            // the 5-second timer.
            ChangeState(ESocketEventState.eSending);
        }

        /// <summary>
        /// Socket请求
        /// </summary>
        /// <param name="eData"></param>
        public void SetToLogin(EventDataBase eData = null)
        {
            // Takes an optional argument so it can be called directly as well as from DoKick and
            // DoOtherPlace.
            Logger.LogWarning("-----------Socket SetToLogin!");
            ChangeState(ESocketEventState.eSetPlayerReLogin);
        }

        /// <summary>
        /// Socket请求
        /// </summary>
        /// <param name="eData"></param>
        private void OnSocketResponseMsg(EventDataBase eData)
        {
            Event_SocketResponseMsg esrm = (Event_SocketResponseMsg)eData;
            Logger.LogWarning(" ------------Response Msg! " + esrm.sendRoute);
            // 返回成功 有可能是初次连接的AuthPlayer 也有可能是之后的信息返回
            ClearCache(esrm.sendRoute);
            // eSocketResponse cancels timers, resets the reconnect count, stops ping polling and
            // hides the waiting block. When the state is already eSocketResponse, only the cache
            // line above takes effect.
            ChangeState(ESocketEventState.eSocketResponse);
        }

        /// <summary>
        /// Socket请求
        /// </summary>
        /// <param name="eData"></param>
        private void OnNoResponse(EventDataBase eData)
        {
            Logger.LogWarning(" ------------- No Msg Response!");
            // AddCache ignores this when the route is still cached, which is the usual case since
            // no reply removed it.
            AddCache(cacheCtsObj, cacheAction);
            // eNoResponse starts an 8-second timer whose ReSendMsg dispatches a ping tagged
            // eResponsePing; its result moves to eManualReSendMsg and the send error box.
            ChangeState(ESocketEventState.eNoResponse);
        }

        /// <summary>
        /// 改变状态主函数 (不允许在其他地方调用改变其状态)
        /// </summary>
        /// <param name="eState"></param>
        private void ChangeState(ESocketEventState eState)
        {
            Logger.LogWarning(" Before ReturnChange! eState " + eState.ToString());
            // Order matters: the request is filtered first, then the pending timeout timer is
            // cancelled before the state is set, so the action below is the only one that can
            // start a new timer. ClearState then sees the new state.
            if (ReturnChange(eState))
            {         
                return;
            }
            ClearTimer();
            mState = eState;

            ClearState();

            Logger.LogWarning(" ChangeState mState:" + mState.ToString());
            switch (this.mState)
            {
                // Manual reconnect and disconnect both disconnect, show the waiting block, reset
                // the reconnect count and dispatch a ping tagged eSocketDisconnect.
                case ESocketEventState.eManualReConnect:
                    StartPingTimer(ESocketEventState.eSocketDisconnect);
                    break;

                // A failed connect goes straight to SetPlayerReLogin, whose SERVER_CLOSE_SOCKET
                // dispatch shows the anomaly box through OnServerCloseSocket.
                case ESocketEventState.eSocketConnectFailed:
                    SetPlayerReLogin();
                    break;

                case ESocketEventState.eCheckVersionFailed:

                    break;

                case ESocketEventState.eSocketDisconnect:
                    StartPingTimer(ESocketEventState.eSocketDisconnect);
                    break;

                // The ping check failed: this hides the waiting block and shows the fatal
                // no-network box, and no retry timer is started.
                case ESocketEventState.ePingFailed: // 无法连接，可能网络异常，服务端异常
                    CanNotConnectNet();
                    break;

               
                // The ping check succeeded: this starts the reconnect loop, which reschedules
                // itself with a growing delay until the limit.
                case ESocketEventState.ePingSucceed:
                    StartReConnectTimer();
                    break;

                // Calls the parameterless overload, not the event handler.
                case ESocketEventState.eConnected:
                    OnSocketConnected();
                    break;

                // Starts a 5-second wait for a reply; a reply on any route moves to
                // eSocketResponse and cancels it.
                case ESocketEventState.eSending:
                    StartSendTimer();
                    break;

                case ESocketEventState.eSocketResponse:
                    InitConnectHelper(); //变为空状态，清定时器，清状态，清重连记录
                    break;

                case ESocketEventState.eNoResponse:
                    StartReSendMsgTimer();
                    break;

                case ESocketEventState.eResponsePing:
                    // StartPingTimer dispatches eSocketDisconnect whatever state is passed, so
                    // this ping result is handled as a disconnect check, not a send timeout.
                    StartPingTimer(ESocketEventState.eResponsePing);
                    break;
                // Clears the reconnect count and timer, then SendCacheMsg disconnects the socket
                // client; cacheDic entries are left in place.
                case ESocketEventState.eReSendPrepareOK:
                    ReSetReConnect();
                    SendCacheMsg();
                    break;
                // Reached only from OnPingEnd after a send-timeout ping; shows the send error box.
                case ESocketEventState.eManualReSendMsg:
                    NeedManualReSendMsg();
                    break;
                case ESocketEventState.eSetPlayerReLogin:
                    SetPlayerReLogin();
                    break;

                case ESocketEventState.eSocketWriteWrong:
                    Logger.Assert(false," SocketWriteWrong!!! ");
                    break;
                case ESocketEventState.eStartHandShake:
                    break;
                default:
                    break;
            }
        }

        private void ClearState()
        {
            // Reaching eConnected or eSocketResponse stops the ping polling timer, so no ping
            // result follows once the link is known to be up.
            if (mState == ESocketEventState.eConnected || mState == ESocketEventState.eSocketResponse)
            {
                TimerFactory.GetInstance().Remove(tempPingTimerId);
            }
        }

        /// <summary>
        ///      判断是否是异常状态转移，若是则不允许
        /// </summary>
        /// <param name="eState"></param>
        /// <returns></returns>
        private bool ReturnChange(ESocketEventState eState)
        {
            if (eState == mState)
                return true;

            if (mState == ESocketEventState.eManualReConnect || mState == ESocketEventState.eManualReSendMsg)
            {
                if (eState == ESocketEventState.eSocketDisconnect)
                    return true;
            }

            if (mState == ESocketEventState.eConnected)
            {
                if (eState == ESocketEventState.eManualReConnect)
                    return true;
            }

            if (mState == ESocketEventState.ePingSucceed || mState == ESocketEventState.ePingFailed || mState == ESocketEventState.eSocketConnectFailed)
            {
                if (eState == ESocketEventState.eSocketConnectFailed || eState == ESocketEventState.eSocketDisconnect)
                    return true;
            }

            if (mState == ESocketEventState.eNoResponse && eState == ESocketEventState.eSending)
            {
                return true;
            }


            if(mState == ESocketEventState.eSetPlayerReLogin && eState == ESocketEventState.eSocketDisconnect)
            {
                return true;
            }

            if (mState == ESocketEventState.eWaitReConnect && eState == ESocketEventState.eSocketDisconnect)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Cache

        // 添加缓存信息
        private bool AddCache(CTSObject cacheCtsObj, Action<JsonObject> cacheAction)
        {
            if (cacheCtsObj == null)
                return false;

            if (cacheDic.ContainsKey(cacheCtsObj.route))
                return false;
            HelperMessageCache hmCache = new HelperMessageCache(cacheCtsObj, cacheAction);

            cacheDic.Add(cacheCtsObj.route, hmCache);
            return true;
        }

        /// <summary>
        /// 显示是否有缓存消息要处理
        /// </summary>
        /// <returns></returns>
        bool NeedReSendMsg()
        {
            if (cacheDic != null && 0 < cacheDic.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes one route's pending entry; a route that is not cached is ignored.
        /// </summary>
        public void ClearCache(String aRoute)
        {
            if (cacheDic != null)
            {
                if (cacheDic.ContainsKey(aRoute))
                {
                    cacheDic.Remove(aRoute);
                }
            }
        }

        private void ClearCache()
        {
            if (cacheDic != null)
            {
                cacheDic.Clear();
            }
        }
        #endregion

        #region Is Connected
        /// <summary>
        /// Delay in seconds for the next reconnect, nonzero only in ePingSucceed: reConnectTimes *
        /// 2 + 4, so after the first attempt (count 1) the wait is 6 s and after the second (count
        /// 2) it is 8 s.
        /// </summary>
        private int GetReConnectTime()
        {
            if (mState == ESocketEventState.ePingSucceed)
            {
                return reConnectTimes * 2 + 4;
            }
            return 0;
        }

        /// <summary>
        /// 检查Socket是否在连接状态
        /// </summary>
        /// <returns></returns>
        public bool CheckSocketIsConnect()
        {
            // Only reports the underlying client's flag; mState is not consulted.
            bool pomeloConnect = SocketClientFactory.GetInstance().IsPomeloConnect();
            Logger.LogWarning(" pomeloIsConnect : " + pomeloConnect.ToString());
            return pomeloConnect;
        }
        #endregion

        /// <summary>
        ///  初始化重连参数
        /// </summary>
        private void InitConnectHelper()
        {
            // Leaves mState and the cache unchanged; it cancels the timeout timer, zeroes the
            // reconnect count and hides the waiting block.
            ClearTimer();
            ReSetReConnect();
            // 隐藏WaitingBlock
            EventSystem.Instance().DispatchEvent(GameEvent.CLOSE_WAITINGBLOCK, null);
        }

        #region ReConnect

        /// <summary>
        /// 重置重连次数
        /// </summary>
        private void ReSetReConnect()
        {
            // Also cancels the timeout timer, so every caller of this stops a pending send, resend
            // or reconnect timer.
            ClearTimer();
            reConnectTimes = 0;
        }

        private void ClearTimer()
        {
            // The id is not reset after removal.
            if (timeOutTimerId != -1)
                TimerFactory.GetInstance().Remove(timeOutTimerId);
        }

        /// <summary>
        /// 断开网络连接
        /// </summary>
        public void DisconnectServer()
        {
            IGameNetFactory.GetInstance().DisConnect();
        }


        /// <summary>
        /// 重置玩家上线
        /// </summary>
        private void SetPlayerReLogin()
        {
            // Stops the timeout timer and ping polling before dispatching SERVER_CLOSE_SOCKET,
            // which OnServerCloseSocket turns into the anomaly box; the cache is kept.
            ClearTimer();
            ReSetReConnect();
            ReSetPingTime();
            EventSystem.Instance().DispatchEvent(GameEvent.SERVER_CLOSE_SOCKET, null);
        }

        #region Ping 测试网络

        /// <summary>
        /// 开启Ping定时器
        /// </summary>
        private void StartPingTimer(ESocketEventState eventS)
        {
            Logger.LogWarning("  StartPingTimer ");
            // Disconnects, shows the waiting block, resets the reconnect count (cancelling the
            // timeout timer) and asks CheckPing for a ping tagged eSocketDisconnect. No timer is
            // created here, and eventS does not affect the value sent.
            DisconnectServer();
            EventSystem.Instance().DispatchEvent(GameEvent.OPEN_WAITINGBLOCK, null);
            ReSetReConnect();
            Logger.LogWarning(" DispatchEvent Ping! ");
            EventSystem.Instance().DispatchEvent(GameEvent.NET_PING, ESocketEventState.eSocketDisconnect);
        }


        /// <summary>
        /// 开启重连定时器
        /// </summary>
        private void StartReConnectTimer()
        {
            // Each run makes one attempt through ReconnectServer and, if allowed, schedules itself
            // again. Trace from ePingSucceed with count 0: attempt 1 then a 6 s wait, attempt 2
            // then an 8 s wait, and the third call reaches the limit, shows the error and stops.
            // Any state change cancels the pending run through ClearTimer.
            if (!ReconnectServer())
            {
                return;
            }
            // 重连连次数逐次增加
            int timeDelay = GetReConnectTime();
            
            Logger.LogWarning(" ReconnectTimer TimeDelay : " + timeDelay.ToString());
            TimerFactory.GetInstance().CreateAndStart(timeDelay * 1000, StartReConnectTimer, out timeOutTimerId, false, true, true);
        }

        /// <summary>
        /// 开启发送timer
        /// </summary>
        private void StartSendTimer()
        {
            // 5000 ms until NoResponseCb; a reply or any other state change cancels it first.
            TimerFactory.GetInstance().CreateAndStart(5000, NoResponseCb, out timeOutTimerId, false, true, true);
        }


        /// <summary>
        /// 无响应
        /// 一般出现在进入游戏后切换网络，或进入游戏后无任何操作的情况
        /// </summary>
        void NoResponseCb()
        {
            // Blocks the screen and raises Event_NoResponse through IEventFactory; mState is not
            // changed here.
            EventSystem.Instance().DispatchEvent(GameEvent.OPEN_WAITINGBLOCK, null);
            //   只有进游戏后，无任何操作才会出现
            IEventFactory.GetInstance().SendEvent(new Event_NoResponse());
        }
        #endregion



        /// <summary>
        /// 发送缓存信息
        /// </summary>
        void SendCacheMsg()
        {
            Logger.LogWarning("ZZZZZ SendCacheMsg");

            //重新连接
            SocketClient.ShareInstance().DisconnectServer();
        }

        #region ReSend Msg Time 重新发送消息

        /// <summary>
        /// 开启重发送timer
        /// </summary>
        private void StartReSendMsgTimer()
        {
            // 8000 ms wait in eNoResponse before the ping check.
            TimerFactory.GetInstance().CreateAndStart(8000, ReSendMsg, out timeOutTimerId, false, true, true);
        }

        /// <summary>
        /// 进行重新发送信息操作
        /// </summary>
        private void ReSendMsg()
        {
            // The timer is cleared before the ping is dispatched; the eResponsePing tag makes
            // OnPingEnd treat the result as a send timeout.
            ClearTimer();   //清除了，然后才执行Ping 操作

            // 如果没有回复则再次尝试连接
            EventSystem.Instance().DispatchEvent(GameEvent.NET_PING, ESocketEventState.eResponsePing);
        }
        #endregion

        #endregion


        #region Events Trigger
        /// <summary>
        /// 直接Dispatch了一个EventSystem
        /// </summary>
        public void CanNotConnectNet()
        {
            // Hides the waiting block before the fatal box so it is not left covering the dialog.
            EventSystem.Instance().DispatchEvent(GameEvent.CLOSE_WAITINGBLOCK, null);
            Logger.LogWarning(" Can not Connect to Internet! ");

            ErrorMessageBox.GetInstance().MsgBox
            (ELogicErrorCode.eNetDisconnectr_FATALERRORPING, null);
            return;
        }


        /// <summary>
        /// Socket连接成功（发送AuthPlayer后的效果）
        /// </summary>
        void OnSocketConnected()
        {
            // Registers update and server-push data, then resets timers, the reconnect count and
            // the waiting block.
            Formula_cs.RegisterUpdateData();
            ServerPushNotify.GetInstance().RegisterPushData();
            InitConnectHelper();
        }

        #endregion

        #region Event Trigger
        /// <summary>
        /// 重新连接服务器
        /// </summary>
        /// <returns></returns>
        public bool ReconnectServer()
        {
            Logger.LogWarning("----- ReConnectServer! -----");
            //Do ReConnect资源准备操作
            reConnectTimes++;
            // 超过次数，直接提示错误，清空定时器准备（Ping ...
            if (reConnectTimes >= MaxReConnectTime)
            {
                CanNotConnectServer();
                ClearTimer();
                return false;
            }
            // An open socket is closed first and timed-out messages are cleared before a
            // background login starts the new connection.
            if (SocketClientFactory.GetInstance().IsPomeloConnect())
            {
                DisconnectServer();
            }

            SocketClientFactory.GetInstance().ClearTimeOutMsg();
            //清空原先的超时时间 其他方法要在发送消息时自己加
            ConnectServer();

            return true;
        }

        public void ConnectServer()
        {
            GameNetTools.GetInstance().LoginBackground();
        }

        /// <summary>
        /// 直接Dispatch了一个EventSystem  TimerFactory中调用
        /// </summary>
        public void CanNotConnectServer()
        {
            EventSystem.Instance().DispatchEvent(GameEvent.CLOSE_WAITINGBLOCK, null);
            Logger.LogWarning(" ConnectServer Over Time! ");

            // errorNet with a null value takes the fatal-error branch in netErrorDlg.
            EventSystem.Instance().DispatchEvent(GameEvent.errorNet, null);
            return;
        }

        #endregion

        #region Error Event

        /// <summary>
        /// 网络错误
        /// </summary>
        private void netErrorDlg(EventBase eb)
        {
            // 谁敢保证处理时隐藏了loading遮罩？不如显式隐藏了
            UIUtil.BlockScreenForWaiting(false);

            // A null event or value shows the fatal box. The string "kick" shows the kick box,
            // "transfer" disconnects without a box, and other values only unblock the screen.
            if (null == eb || null == eb.eventValue)
            {
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNetDisconnectr_FATALERROR, null);
            }
            else
            {
                Logger.Assert(null != eb.eventValue, "netLogicError value can't null" + eb.sEventName);
                if ("kick".Equals(eb.eventValue))
                {
                    // 账号被挤爆
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNetDisconnect_KICK, null);
                }
                else if ("transfer".Equals(eb.eventValue))
                {
                    // 切换场景断开连接，这里处理是为了把前端2001请求自动断开逻辑告知reconnectserver脚本别继续reconnect
                    SocketClientFactory.GetInstance().DisconnectServer();
                }
            }
        }

        /// <summary>
        /// netLogicError 处理
        /// </summary>
        /// <param name="eb"> EventBase </param>
        private void netLogicErrorHandle(EventBase eb)
        {
            // 鉴于接的太广泛，认为不会有不能通过这里关闭ui的情况 由于功能叠加，这里require的关闭ui语句，放到errormsg逻辑中
            UIUtil.BlockScreenForWaiting(false);
            Logger.Assert(null != eb.eventValue, "netLogicError value can't null" + eb.sEventName);


            ErrorCode errorCode = (ErrorCode)(int)eb.eventValue;

            // 1600xxx 属于结算异常错误码[需跳转至login]
            // 交由统一处理 eg. kick
            ErrorMessageBox.GetInstance().MsgBox(
            (ErrorCode)(int)eb.eventValue
            , EMsgBoxType.eTips);
        }
        #endregion

        #region Ping
        /// <summary>
        /// A Ping already in flight is reused, so pingTimes is reset only when a new one starts.
        /// The event value must be a boxed ESocketEventState or the unboxing cast throws; values
        /// other than the two tags leave resultType at its default. Any running poll timer is
        /// removed before a new one starts, so at most one polling loop runs.
        /// </summary>
        void CheckPing(EventBase eb)
        {
            Logger.Assert(false, "------ Ping------ ");
            //新开线程ping
            if (testPing == null || testPing.isDone)
            {
                pingSucceed = true;
                pingTimes = 0;
                // The ping goes to a fixed external host; its outcome decides between reconnecting
                // and the no-network box.
                testPing = new UnityEngine.Ping("www.baidu.com");
            }

            // A new result event on each call, so a result from an earlier call is not reused.
            pingResultEvent = new Event_PingResult();

            // Event 携带值，然后给好参数
            if ((ESocketEventState)eb.eventValue == ESocketEventState.eResponsePing)
            {
                pingResultEvent.resultType = ENetEventType.eSendTimeout;
            }
            else if ((ESocketEventState)eb.eventValue == ESocketEventState.eSocketDisconnect)
            {
                pingResultEvent.resultType = ENetEventType.eNetDisconnect;
            }

            if (TimerFactory.GetInstance().IsRunning(tempPingTimerId))
            {
                TimerFactory.GetInstance().Remove(tempPingTimerId);
            }

            // 每秒查看一次Ping是否OK
            TimerFactory.GetInstance().CreateAndStart(1000, OnPingLoop, out tempPingTimerId, true, true, true);
        }

        /// <summary>
        /// Ping检查是否OK
        /// </summary>
        void OnPingLoop()
        {
            if (testPing == null)
            {
                Logger.Assert(false, " Ping is Null!! ");
                TimerFactory.GetInstance().Remove(tempPingTimerId);
                pingSucceed = true;
            }
            else
            {
                if (testPing.isDone)
                {
                    pingSucceed = true;
                }
                else
                {
                    pingSucceed = false;
                }
            }

            pingSucceed = true;

            // On a result, the polling timer is removed before the event is sent, then the Ping is
            // destroyed and cleared so the next CheckPing creates a new one.
            if (pingSucceed)
            {
                UnityEngine.Debug.Log("Ping Baidu OK");
                ReSetPingTime();
                pingResultEvent.result = true;
                IEventFactory.GetInstance().SendEvent(pingResultEvent);

                testPing.DestroyPing();
                testPing = null;
            }
            else if (pingTimes++ > pingMaxTime)
            {
                // over max time
                UnityEngine.Debug.Log("Ping Baidu is Not Ok!");
                ReSetPingTime();
                pingResultEvent.result = false;
                IEventFactory.GetInstance().SendEvent(pingResultEvent);

                testPing.DestroyPing();
                testPing = null;
            }
        }

        /// <summary>
        /// 重置Ping
        /// </summary>
        void ReSetPingTime()
        {
            // Only stops polling; testPing and pingTimes are left as they are.
            TimerFactory.GetInstance().Remove(tempPingTimerId);
        }
        #endregion

        #region send msg Fail

        /// <summary>
        /// 进行重新发送信息操作
        /// </summary>
        public void NeedManualReSendMsg()
        {
            // Only shows the send error box; cached messages stay until a reply clears their
            // routes.
            ErrorMessageBox.GetInstance().MsgBox(
            ELogicErrorCode.eSendMsgError, null);
        }

        #endregion

        #region set waiting Event

        /// <summary>
        ///  显示 断开网络等待领域
        /// </summary>
        /// <param name="eb"></param>
        void ShowWaitingBlock(EventBase eb)
        {
            // SetRemindMode registers and removes this listener, so in eLazySilence it is not
            // called.
            UIUtil.BlockScreenForWaiting(true);
            Logger.LogWarning(" Waiting Open! ");
        }

        /// <summary>
        /// 关闭 断开网络等待领域
        /// </summary>
        /// <param name="eb"></param>
        void CloseWaitingBlock(EventBase eb)
        {
            UIUtil.BlockScreenForWaiting(false);
            Logger.LogWarning(" Waiting Close! ");
        }
        #endregion

        #region Event Call Back
        // Server is close
        private void OnServerCloseSocket(EventBase eb)
        {
            // Reached through SetPlayerReLogin's dispatch, after a failed connect, a kick or a
            // login elsewhere.
            ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNetDisconnectr_ANOMALY, null);
        }

        private void OnReSendPrepareOk(EventDataBase nData)
        {
            // Through ChangeState this clears the reconnect count and runs SendCacheMsg.
            ChangeState(ESocketEventState.eReSendPrepareOK);
        }
        #endregion

        #region 接收硬性退出命令
        /// <summary>
        /// 接收退出命令
        /// </summary>
        private void quitGameDlg(EventBase eb)
        {
            Logger.LogError("quiteGameDlg --!");

            // Unblocks the screen first so the fatal box is not covered.
            UIUtil.BlockScreenForWaiting(false);
            ErrorMessageBox.GetInstance().MsgBox(
            ELogicErrorCode.eNetDisconnectr_FATALERRORPING, null);

        }
        #endregion
    }
}

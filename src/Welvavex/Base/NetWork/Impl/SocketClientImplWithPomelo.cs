/*
 * Wraps a PomeloClient so game code can connect, send requests and receive server pushes. Replies
 * and pushes are queued and run later, when Update is called. Connecting runs on a separate thread
 * started by ConnectServer, which creates the client, opens the socket and starts the handshake.
 * Request replies are stored in lEvents and pushes in broadcastEvents, each keyed by route, all
 * under objForLock. Update then pairs each stored payload with its registered callback and invokes
 * it. Connection changes are reported as events through IEventFactory, some of them passed first
 * through EventSystem's SEND_SOCKET_EVENT listener.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJson;
using System.Threading;
using System.Timers;
using System.Net.Sockets;
using Pomelo.DotNetClient;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;

namespace Welvavex.Base.NetWork.Impl
{
    public class SocketClientImplWithPomelo : ISocketClient
    {
        /// <summary>
        /// Created lazily on the connect thread and set to null in Shutdown. SendMsg and
        /// RegisterBroadcastEvent call it directly, so they need a prior connect.
        /// </summary>
        private PomeloClient pc;
        private System.Threading.Thread thread;

        private object lockObj = new object();

        /// <summary>
        /// Pending request callbacks by route; at most one per route, as SendMsg enforces.
        /// </summary>
        private Dictionary<string, Action<SimpleJson.JsonObject>> registedCallbacks = new Dictionary<string, Action<SimpleJson.JsonObject>>();
        /// <summary>
        /// Replies that have arrived but have not yet been handed to their callback by Update.
        /// </summary>
        private Dictionary<string, SimpleJson.JsonObject> lEvents = new Dictionary<string, SimpleJson.JsonObject>();

        /// <summary>
        /// Push callbacks by route. Unlike request callbacks they stay registered after being
        /// invoked.
        /// </summary>
        private Dictionary<string, Action<SimpleJson.JsonObject>> broadCastRegistedCb = new Dictionary<string, Action<SimpleJson.JsonObject>>();
        private Dictionary<string, SimpleJson.JsonObject> broadCastEvents = new Dictionary<string, SimpleJson.JsonObject>();
        public enum EDicOperateType
        {
            eAdd = 0,
            eClear,
            eRemove,
            eInvoke,
        }

        private Welvavex.Logic.NetWork.Common.SocketClientEventHelper sEventHelper;

        private ConnectState state;

        /// <summary>
        /// Guards all four dictionaries. Reply and push handlers write them, while Update reads and
        /// clears them.
        /// </summary>
        private object objForLock = new object();

        /// <summary>
        /// Holds the route of the last request or a connect-progress string.
        /// </summary>
        public static string lastMsg = string.Empty;

        /// <summary>
        /// Init SocketCliet
        /// </summary>
        public SocketClientImplWithPomelo()
        {
            state = ConnectState.eUnConnect;

            sEventHelper = Welvavex.Logic.NetWork.Common.SocketClientEventHelper.GetInstance();

            // Paired with the unregister in Shutdown. SendEDBByEventSys relies on this listener to
            // forward events.
            Welvavex.Base.Event.EventSystem.Instance().RegistEventListener("SEND_SOCKET_EVENT", OnSendSocketEvent);
        }

        /// <summary>
        /// Shutdown Socket Client
        /// </summary>
        public void Shutdown()
        {
            // Order matters: pending callbacks are dropped before the disconnect and thread join,
            // and pc is cleared last.
            Welvavex.Base.Event.EventSystem.Instance().UnregistEventListener("SEND_SOCKET_EVENT", OnSendSocketEvent);

            if (sEventHelper != null)
            {
                sEventHelper.Release();
                sEventHelper = null;
            }

            ClearTimeOutMsg();
            DisconnectServer();

            if (pc != null)
            {
                pc = null;
            }
        }

        /// <summary>
        /// Reconnect Server
        /// </summary>
        public void ReconnectServerByHand()
        {
            // Does not disconnect first. If a connect thread is still running this does nothing.
            ConnectServer();
        }

        public void ReconnectServer()
        {
            // Tears down the socket and waits for the connect thread, so ConnectServer's alive
            // check passes and a new attempt starts.
            DisconnectServer();
            ConnectServer();
        }

        /// <summary>
        /// Connect Server
        /// </summary>
        public void ConnectServer()
        {
            // 防止Thread没结束继续，重复到此函数
            if (thread != null && thread.IsAlive)
            {
                // A second call while the connect thread runs would otherwise start a parallel
                // attempt on the same client.
                return;
            }

            if (thread != null)
            {
                // Reached when a finished thread object was never cleared by killThread; it is
                // only logged, then replaced.
                Welvavex.Base.Util.Logger.LogError(" is thread alive:" + thread.IsAlive.ToString());
            }

            thread = new Thread(new ThreadStart(secondThreadConnectServer));
            thread.Start();
        }

        /// <summary>
        /// Disconnect Server
        /// </summary>
        public void DisconnectServer()
        {
            if (pc != null)
            {
                pc.disconnect();
            }

            killThread();
        }

        /// <summary>
        /// Sends a heartbeat when connected. If the client is missing or not connected, it disposes
        /// the client and raises a disconnect event.
        /// </summary>
        public void CheckConnect()
        {
            if (pc != null && pc.IsConnect())
            {
                pc.HeartBeat();
            }

            // Checked again after the heartbeat, so a connection lost during HeartBeat is also
            // reported.
            if (pc == null || !pc.IsConnect())
            {
                Welvavex.Base.Util.Logger.LogWarning("---Pomelo disConnect!--- on Check Connect!");

                if (pc != null)
                {
                    pc.Dispose();
                }

                IEventFactory.GetInstance().SendEvent(new Event_SocketDisConnect());
            }


        }

        /// <summary>
        /// Pomelo is connected
        /// </summary>
        /// <returns></returns>
        public bool IsPomeloConnect()
        {
            if (pc == null || !pc.IsConnect())
            {
                return false;
            }
            return true;
        }

        public void RecordLastCTS(CTSObject cts)
        {
            RecordLastCTS(cts.route);
        }

        public void RecordLastCTS(string str)
        {
            lastMsg = str;
        }

        /// <summary>
        /// Send Message
        /// </summary>
        /// <param name="cts"></param>
        public void SendMsg(CTSObject cts)
        {
            // A fire-and-forget send: no callback is registered and no reply is queued.
            RecordLastCTS(cts);

            pc.notify(cts.route, cts.SerializeObject());
        }

        /// <summary>
        /// Send Message
        /// </summary>
        /// <param name="cts"></param>
        /// <param name="cb"></param>
        public void SendMsg(CTSObject cts, Action<SimpleJson.JsonObject> cb)
        {
            RecordLastCTS(cts);

            lock (objForLock)
            {
                // A second request on a route that still awaits its reply is dropped, not queued.
                // A null callback is rejected the same way.
                if (registedCallbacks.ContainsKey(cts.route) || cb == null)
                {
                    Welvavex.Base.Util.Logger.LogError("Repeat SendMsg " + cts.route);

                    return;
                }
            }

            Welvavex.Base.Util.Logger.LogWarning("SendMsg = " + cts.route);

            Event_SocketSendMsg eSend = new Event_SocketSendMsg();
            eSend.cts = cts;
            eSend.cb = cb;

            // The message is cached before the request goes out. SyncDicOperate removes it by
            // route once the reply is dispatched.
            NetChkrFact.Inst().AddCacheMsg(new CachedMsgData(cts, cb));
            Welvavex.Base.Util.Logger.LogWarning("ZZZZZ NetChkrFact.Inst ().AddCacheMsg = " + cts.route);
            IEventFactory.GetInstance().SendEvent(eSend);

            lock (objForLock)
            {
                // Registered before pc.request so a fast reply finds its route already present.
                registedCallbacks.Add(cts.route, cb);
            }

            try
            {
                // The reply handler only records the payload. The callback itself runs later, when
                // Update is called.
                pc.request(cts.route, cts.SerializeObject(), delegate (string route, SimpleJson.JsonObject jo)
                {
                    Event_SocketResponseMsg eResponse = new Event_SocketResponseMsg();
                    eResponse.sendRoute = route;
                    IEventFactory.GetInstance().SendEvent(eResponse);

                    lock (objForLock)
                    {
                        // If ClearTimeOutMsg removed the route in the meantime, the reply is
                        // discarded.
                        if (registedCallbacks.ContainsKey(route))
                        {
                            SyncDicOperate(lEvents, null, route, jo, EDicOperateType.eAdd);
                            Welvavex.Base.Util.Logger.LogMsg("Receive Msg route : " + route + " jo :" + jo.ToString());
                        }
                    }
                });
            }
            catch (Exception ee)
            {
                Welvavex.Logic.UI.Frame.MessageBox.Show("Net protocol not match! " + ee.Message, Logic.UI.Frame.EMsgBoxType.eOkBtn);
            }
        }

        public void Update()
        {
            // Request callbacks are removed as they run, making them one-shot. Push callbacks are
            // kept by passing false.
            SyncDicOperate(lEvents, registedCallbacks, string.Empty, null, EDicOperateType.eInvoke);
            SyncDicOperate(broadCastEvents, broadCastRegistedCb, string.Empty, null, EDicOperateType.eInvoke, false);
        }

        public T ParseNetMsg<T>(object obj) where T : STCObject
        {
            // Throws if obj is not a JsonObject. T is built with its parameterless constructor and
            // then fills itself through Parse.
            JsonObject jo = (JsonObject)obj;

            T t = System.Activator.CreateInstance(typeof(T)) as T;
            t.Parse(jo);
            return t;
        }

        public void RegisterBroadcastEvent(string aroute, Action<SimpleJson.JsonObject> cb)
        {
            lock (objForLock)
            {
                // Re-registering a route replaces its callback rather than adding a second one.
                if (broadCastRegistedCb.ContainsKey(aroute))
                {
                    broadCastRegistedCb.Remove(aroute);
                }

                broadCastRegistedCb.Add(aroute, cb);
            }
            pc.on(aroute, delegate (SimpleJson.JsonObject jo)
            {
                Debug.Log("BroadCase Event! route : " + aroute + "  jo : " + jo.ToString());

                lock (objForLock)
                {
                    if (broadCastRegistedCb.ContainsKey(aroute))
                    {
                        // Only the latest push per route is kept. Two pushes on one route before
                        // Update deliver only the second.
                        SyncDicOperate(broadCastEvents, null, aroute, jo, EDicOperateType.eAdd);
                        Debug.Log("Get BroadCase Event! route : " + aroute + "  jo : " + jo.ToString());
                    }
                }
            });
        }

        /// <summary>
        /// Applies one operation to a route-keyed payload table under objForLock. Invoke also needs
        /// the matching callback table.
        /// </summary>
        public void SyncDicOperate(Dictionary<string, SimpleJson.JsonObject> srcDic, Dictionary<string, Action<SimpleJson.JsonObject>> actionDic, string keyStr,
                                    SimpleJson.JsonObject jsonObj, EDicOperateType eoType, bool removeCb = true)
        {
            if (srcDic == null)
            {
                return;
            }

            lock (objForLock)
            {
                switch (eoType)
                {
                    case EDicOperateType.eAdd:
                        {
                            // Overwrites an existing entry, so a newer payload for a route
                            // replaces an undelivered older one.
                            if (srcDic.ContainsKey(keyStr))
                            {
                                srcDic[keyStr] = jsonObj;
                            }
                            else
                            {
                                srcDic.Add(keyStr, jsonObj);
                            }
                        }
                        break;
                    case EDicOperateType.eClear:
                        {
                            srcDic.Clear();
                        }
                        break;
                    case EDicOperateType.eRemove:
                        {
                            if (srcDic.ContainsKey(keyStr))
                            {
                                srcDic.Remove(keyStr);
                            }
                        }
                        break;
                    case EDicOperateType.eInvoke:
                        {
                            if (srcDic.Count == 0)
                            {
                                return;
                            }

                            // Callbacks run while objForLock is held. A callback that sends a new
                            // request re-enters the lock on the same thread.
                            foreach (KeyValuePair<string, SimpleJson.JsonObject> keyValue in srcDic)
                            {
                                // A payload with no callback, or a null payload, is skipped and
                                // then lost in the Clear below.
                                if (!actionDic.ContainsKey(keyValue.Key) || keyValue.Value == null)
                                {
                                    continue;
                                }

                                try
                                {
                                    System.Action<SimpleJson.JsonObject> actionToInvoke = actionDic[keyValue.Key];

                                    // The callback is removed before invoking, so a callback that
                                    // re-sends on its own route passes SendMsg's duplicate check.
                                    if (removeCb)
                                    {
                                        actionDic.Remove(keyValue.Key);
                                    }

                                    NetChkrFact.Inst().RemoveCachedMsg(keyValue.Key);

                                    // An exception here is logged per route, and the remaining
                                    // entries still run.
                                    actionToInvoke.Invoke(keyValue.Value);
                                }
                                catch (Exception e)
                                {
                                    Welvavex.Base.Util.Logger.LogError("Net Cb Exception  " + e.ToString() + " route key:" + keyValue.Key);
                                }
                            }

                            // Every payload is dropped after one pass, whether or not a callback
                            // took it.
                            srcDic.Clear();
                        }
                        break;
                    default:
                        {
                            Welvavex.Base.Util.Logger.Assert(false, "EDicOperateType :" + eoType.ToString() + " not found! ");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Get Connect State
        /// </summary>
        /// <returns></returns>
        public ConnectState GetConnectState()
        {
            // Written by the connect thread and by onDisconnect.
            return state;
        }

        #region PrivateMethods

        private void killThread()
        {
            if (thread == null)
            {
                return;
            }

            // Thread.Abort ends the connect thread wherever it is. Thread is nulled so
            // ConnectServer can start a new one.
            // (.NET has no Thread.Abort: the connect thread, bounded by the connect timeout, is waited for.)
            if (thread.IsAlive && thread != Thread.CurrentThread) thread.Join();
            // Join is skipped on the connect thread itself, since a thread waiting on itself never
            // returns.
            thread = null;
        }

        private void secondThreadConnectServer()
        {
            Welvavex.Base.Util.Logger.LogMsg(" Init Client! ");

            // Stays eConnecting if the early return below is taken.
            state = ConnectState.eConnecting;

            if (pc == null)
            {
                pc = new PomeloClient();
            }

            if (pc.IsConnect())
            {
                Welvavex.Base.Util.Logger.Assert(false, " pomelo is Connected! ");
                return;
            }

            string nstrIp = GateServerConnector.GetInstance()._gameServerIP;
            int nPort = GateServerConnector.GetInstance()._gameServerPort;
            // Host and port come from GateServerConnector, read at each attempt.
            bool bConnected = pc.initClient(nstrIp, nPort);
            RecordLastCTS("pcConnect succeed:" + bConnected.ToString());

            if (bConnected)
            {
                pc.on("disconnect", onDisconnect);

                IEventFactory.GetInstance().SendEvent(new Event_ConnectToServer());
                Welvavex.Base.Util.Logger.LogMsg(" Connect To Server! ");

                IEventFactory.GetInstance().SendEvent(new Welvavex.Base.Event.EventDataBase(Welvavex.Logic.Util.EEvent.SOCKET_CONNECTED_START_HANDSHAKE));

                RecordLastCTS("pcConnect StartHandShake!");
                // The completion callback goes through EventSystem via SendEDBByEventSys instead
                // of straight to IEventFactory.
                pc.connect(null, data=>{
                    SendEDBByEventSys(new Event_SocketConnected());
                    RecordLastCTS("pcConnect Connected!!!");
                });
            }
            else
            {
                // Only initClient failure sets this, which triggers the failure event just below.
                state = ConnectState.eConectFailure;
            }

            if (state == ConnectState.eConectFailure)
            {
                IEventFactory.GetInstance().SendEvent(new Event_SocketConnectFailed());
            }

            Welvavex.Base.Util.Logger.LogMsg(" Init Client End! ");
        }

        void onDisconnect(JsonObject result)
        {
            Welvavex.Base.Util.Logger.LogMsg("disconnect------------------------>");

            RecordLastCTS("pcConnect disconnect!!!");
            state = ConnectState.eUnConnect;

            // With dispose type eReceiveNothing, a relogin event is sent instead. Pending
            // callbacks are kept and no disconnect event is raised.
            if (pc != null && pc.eDisposeType == EDisposeType.eReceiveNothing)
            {
                SendEDBByEventSys(new SetPlayerReLogin());
                return;
            }

            ClearTimeOutMsg();
            IEventFactory.GetInstance().SendEvent(new Event_SocketDisConnect());
        }

        //超时移除
        public void ClearTimeOutMsg()
        {
            // Removes each callback whose reply has not arrived. With A and B pending and only A's
            // reply queued, A stays so Update still delivers it.
            lock (objForLock)
            {
            if (registedCallbacks != null)
            {
                List<string> rmKeys = new List<string>();
                foreach (KeyValuePair<string, Action<JsonObject>> keyValue in registedCallbacks)
                {
                    if (lEvents.ContainsKey(keyValue.Key))
                    {
                        continue;
                    }
                    else
                    {
                        rmKeys.Add(keyValue.Key);
                    }
                }
                if (rmKeys.Count > 0)
                {
                    foreach (string rm in rmKeys)
                    {
                        registedCallbacks.Remove(rm);
                    }
                }
            }
            // The same rule applies to pushes, so push routes without a queued payload must be
            // registered again afterwards.
            if (broadCastRegistedCb != null)
            {
                List<string> rmKeys = new List<string>();
                foreach (KeyValuePair<string, Action<JsonObject>> keyValue in broadCastRegistedCb)
                {
                    if (broadCastEvents.ContainsKey(keyValue.Key))
                    {
                        continue;
                    }
                    else
                    {
                        rmKeys.Add(keyValue.Key);
                    }
                }
                if (rmKeys.Count > 0)
                {
                    foreach (string rm in rmKeys)
                    {
                        broadCastRegistedCb.Remove(rm);
                    }
                }
            }
            }
        }


        void SendEDBByEventSys(Welvavex.Base.Event.EventDataBase eDb)
        {
            // Together with OnSendSocketEvent, this sends eDb to IEventFactory by way of the
            // EventSystem listener.
            EventSystem.Instance().DispatchEvent("SEND_SOCKET_EVENT", eDb);
        }

        void OnSendSocketEvent(EventBase eb)
        {
            if (eb == null || eb.eventValue == null)
            {
                return;
            }

            // A value that is not an EventDataBase becomes null before SendEvent.
            Welvavex.Base.Event.EventDataBase eDb = eb.eventValue as Welvavex.Base.Event.EventDataBase;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(eDb);
        }
        #endregion
    }

}

/*
 * Network facade: Start picks a platform checker from Application.platform. IsNetAvailable and
 * CanSendMsg ask that checker whether the network type has switched. Messages that cannot be sent
 * may be cached, with at most one entry per route, until they are removed or cleared. Start must
 * run before IsNetAvailable or CanSendMsg, because both use platBase, which stays unset until
 * Start runs and stays unset after it on an unknown platform.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork.Impl
{
    public class NetChkrImp : NetChkr
    {
        /// <summary>
        /// Set only by Start; Reset checks it for null before use, but IsNetAvailable does not.
        /// </summary>
        private NetChkrPlatBase platBase; //平台相关
        /// <summary>
        /// Holds CachedMsgData objects; AddCacheMsg keeps route values unique in it.
        /// </summary>
        private List<object> cacheMsg = new List<object>(); //缓存的消息列表
        
        public NetChkrImp()
        {
        }

        //  必须先设置才能进行后续操作
        public void Start()
        {
            // Android, iPhone, and the Windows and OSX editors each get their own checker; any
            // other platform only logs an error.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    platBase = new NetChkrAnd();                   
                    Logger.LogWarning("ZZZZZ NetChkrImp.Start new NetChkrAnd ");
                    break;
                case RuntimePlatform.IPhonePlayer:
                    platBase = new NetChkrIOS();                   
                    Logger.LogWarning("ZZZZZ NetChkrImp.Start new NetChkrIOS ");
                    break;
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                    platBase = new NetChkrEditor();                   
                    Logger.LogWarning("ZZZZZ NetChkrImp.Start new NetChkrEditor ");
                    break;
                default:
                    Logger.LogError("error! unknown platform =" + Application.platform.ToString());
                    break;
            }

           
        }

        //  程序关闭时需要回收的资源
        public void ShutDown()
        {
            cacheMsg.Clear();
            Logger.LogWarning("ZZZZZ NetChkrImp.ShutDown");
        }

        //  网络状态需要重置
        public void Reset()
        {
            // The null check lets Reset be called safely before Start.
            if (platBase != null)
            {
                platBase.Reset();
            }
            Logger.LogWarning("ZZZZZ NetChkrImp.Reset");
        }

        //  网络是否可用
        public bool IsNetAvailable()
        {
            // The result is true unless a switch is reported. Example: last Wi-Fi and now mobile
            // makes IsNetSwitched true, so this returns false. With no network IsNetSwitched
            // returns false, so this returns true.
            bool ret = !(platBase.IsNetSwitched());
            Logger.LogWarning("ZZZZZ NetChkrImp.IsNetAvailable = " + ret );
           
            return ret;
        }

        public bool CanSendMsg(object obj, bool cache)
        {
            //如果有网络,可以发送消息
            if (IsNetAvailable())
            {
                Logger.LogWarning("ZZZZZ NetChkrImp.CanSendMsg.IsNetAvailable = true");
                return true;
            }
                        
            // Caching is up to the caller, but the socket client is disconnected either way.
            if (cache)
            {
                AddCacheMsg(obj);    //没有网络就把消息缓存起来
            }
            SocketClientFactory.GetInstance().DisconnectServer();   //断开socket客户端   
            Logger.LogWarning("ZZZZZ NetChkrImp.CanSendMsg returen = false");
            return false;
        }

        //  获取缓存的消息列表
        public List<object> GetCachedMsgCpy()
        {
            // Returns a copy, so callers can iterate over it while the cache changes.
            return new List<object>(cacheMsg);
        }

        //  清理缓存的消息
        public void ClearCachedMsg()
        {
            cacheMsg.Clear();
            Logger.LogWarning("ZZZZZ NetChkrImp.ClearCachedMsg");
        }

        public void AddCacheMsg(object obj)
        {
            // A non-null object that is not a CachedMsgData throws here; null passes the cast and
            // the method returns.
            CachedMsgData newMsg = (CachedMsgData)obj;

            if (newMsg == null)
                return;

            // Deduplicated by route: a later message with the same route is dropped and the first
            // one is kept.
            for (int i = 0, max = cacheMsg.Count; i < max; i++)
            {
                if (IsSameMsg(obj, cacheMsg[i]))
                {
                    return;
                }
            }

            cacheMsg.Add(obj);
            Logger.LogWarning("ZZZZZ NetChkrImp.AddCacheMsg =" + newMsg.msgObj.route);
           
        }

        //移除缓存的消息
        public void RemoveCachedMsg(object obj)
        {
            // Removes the first entry whose route matches. The break right after RemoveAt stops
            // the loop before it reaches the stale max count.
            for (int i = 0, max = cacheMsg.Count; i < max; i++)
            {
                if (!IsSameMsg(obj, cacheMsg[i]))
                {
                    continue;
                }
                else
                {                    
                    cacheMsg.RemoveAt(i);
                }

                break;
            }
        }

        /// <summary>
        /// Same as above but matches a route string; the log line is written whether or not
        /// anything was removed.
        /// </summary>
        public void RemoveCachedMsg(string route)
        {
            for (int i = 0, max = cacheMsg.Count; i < max; i++)
            {
                if (!IsSameMsg(route, cacheMsg[i]))
                {
                    continue;
                }
                else
                {
                    cacheMsg.RemoveAt(i);
                }

                break;
            }
            Logger.LogWarning("ZZZZZ NetChkrFact.Inst ().RemoveCachedMsg = " + route);
        }

        /// <summary>
        /// Two messages count as the same when their msgObj.route strings are equal. Both must be
        /// CachedMsgData with a non-null msgObj.
        /// </summary>
        public bool IsSameMsg(object msg1, object msg2)
        {
            CachedMsgData objData1 = (CachedMsgData)msg1;
            string route1 = objData1.msgObj.route;
            CachedMsgData objData2 = (CachedMsgData)msg2;
            string route2 = objData2.msgObj.route;

            return route1 == route2;
        }

        public bool IsSameMsg(string route, object msg1)
        {
            CachedMsgData objData1 = (CachedMsgData)msg1;
            string route1 = objData1.msgObj.route;
            return route1 == route;
        }
    }
}

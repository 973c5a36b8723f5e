/*
 * Holds static connection data: a list of server statuses, a lookup of server status by integer
 * key, and the shared connection state. The client object itself comes from SocketClientFactory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Socket Client.
    /// </summary>
    public class SocketClient
    {
        public static List<serverStatus> servers = new List<serverStatus>();
        public static Dictionary<Int32, serverStatus> serverDict = new Dictionary<Int32, serverStatus>();
        public static ConnectState state;
        public SocketClient() { }

        /// <summary>
        /// Static, so callers need no SocketClient object; each call returns whatever
        /// SocketClientFactory.GetInstance gives.
        /// </summary>
        public static ISocketClient ShareInstance()
        {
            return SocketClientFactory.GetInstance();
        }

        public void CheckInternetReachability()
        {
            // Unity reports no network, mobile carrier data, or local area network (LAN or Wi-Fi).
            NetworkReachability netStatus = Application.internetReachability;
            switch (netStatus)
            {
                case NetworkReachability.NotReachable:
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    break;
                default:
                    break;
            }
        }
    }
}

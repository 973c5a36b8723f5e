using System;
using SimpleJson;
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.NetWork.Common
{
    /// <summary>
    /// A request and its reply handler, kept by SocketClientEventHelper to send again after a
    /// send timeout or a lost connection.
    /// </summary>
    public class HelperMessageCache
    {
        public CTSObject cts;
        public Action<JsonObject> cb;

        public HelperMessageCache(CTSObject aCts, Action<JsonObject> aCb)
        {
            cts = aCts;
            cb = aCb;
        }
    }
}

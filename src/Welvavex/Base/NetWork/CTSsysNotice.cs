/*
 * Sends a request with no parameters on the connector's sysNotice route. SerializeObject returns
 * an empty JsonObject, so only the route matters.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  系统通知
    /// Entity CTSsysNotice
    /// </summary>
    public class CTSsysNotice : CTSObject
    {
        public CTSsysNotice() : base("connector.initHandler.sysNotice")
        {
        }

        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();

            return jo;
        }
    } // end CTSsysNotice

}

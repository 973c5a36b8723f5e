/*
 * Sends the registration-time request on the connector's uuid route. Callers fill three strings,
 * and SerializeObject sends them under uuid, os and platform, in that order.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  创号时上传移动设备机器码、系统、平台名称
    /// Entity CTSuuid
    /// </summary>
    public class CTSuuid : CTSObject
    {
        /// <summary>
        /// 移动设备机器码
        /// </summary>
        private string uuid;
        /// <summary>
        /// 移动设备操作系统
        /// </summary>
        private string os;
        /// <summary>
        /// 运营商平台名称
        /// </summary>
        private string platform;


        public CTSuuid() : base("connector.registerHandler.uuid")
        {
        }

        /// <summary>
        /// No field is checked or normalized here. Each unset string is added as a null value
        /// rather than omitted, so the body always has all three keys.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("uuid", uuid);
            jo.Add("os", os);
            jo.Add("platform", platform);
            
            return jo;
        }

        public string Uuid
        {
            get { return uuid; }
            set { uuid = value; }
        }

        public string Os
        {
            get { return os; }
            set { os = value; }
        }

        public string Platform
        {
            get { return platform; }
            set { platform = value; }
        }
    } // end CTSuuid

}

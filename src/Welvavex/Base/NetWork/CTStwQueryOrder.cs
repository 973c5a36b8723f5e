/*
 * Builds the request body for querying an order on the twQueryOrder route. Callers set the app id,
 * the order id and the SDK version string, and SerializeObject copies all three into a new
 * JsonObject.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  海外平台查询订单
    /// Entity CTStwQueryOrder
    /// </summary>
    public class CTStwQueryOrder : CTSObject
    {
        /// <summary>
        /// 	游戏AppId(json配置的id，不是idx)
        /// </summary>
        private int appId;
        /// <summary>
        /// 	游戏订单号
        /// </summary>
        private string orderid;
        /// <summary>
        /// 	sdk版本号(Android or IOS)
        /// </summary>
        private string sdkVersion;


        public CTStwQueryOrder() : base("backend.orderHandler.twQueryOrder")
        {
        }

        /// <summary>
        /// appId is an int and goes out as a number. orderid and sdkVersion are strings and go out
        /// as null when unset. None of the three is checked here.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("appId", appId);
            jo.Add("orderid", orderid);
            jo.Add("sdkVersion", sdkVersion);
            
            return jo;
        }

        public int AppId
        {
            get { return appId; }
            set { appId = value; }
        }

        public string Orderid
        {
            get { return orderid; }
            set { orderid = value; }
        }

        public string SdkVersion
        {
            get { return sdkVersion; }
            set { sdkVersion = value; }
        }
    } // end CTStwQueryOrder

}

using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// 对外接口基类
    /// </summary>
    public abstract class CTSObject
    {
        /// <summary>
        /// 路由地址
        /// </summary>
        private string mRoute = string.Empty;
        /// <summary>
        /// Each subclass builds the request body here.
        /// </summary>
        public abstract JsonObject SerializeObject();

        /// <summary>
        /// The route is fixed at construction and exposed read-only through route.
        /// </summary>
        public CTSObject(string route)
        {
            mRoute = route;
        }

        public string route
        {
            get { return mRoute; }
        }
    } // end CTSObject
}

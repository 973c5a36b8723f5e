/*
 * Builds the request body that carries one feedback message on the submitAdvise route.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  提交意见信息
    /// Entity CTSsubmitAdvise
    /// </summary>
    public class CTSsubmitAdvise : CTSObject
    {
        /// <summary>
        /// 建议反馈
        /// </summary>
        private string msg;


        public CTSsubmitAdvise() : base("backend.adviseHandler.submitAdvise")
        {
        }

        /// <summary>
        /// Msg goes out exactly as set, with no length or emptiness check here. If Msg was never
        /// set, the msg key holds null.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("msg", msg);
            
            return jo;
        }

        public string Msg
        {
            get { return msg; }
            set { msg = value; }
        }
    } // end CTSsubmitAdvise

}

/*
 * Builds the request body that reports the player's current status string on the updateStatus
 * route.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  更新玩家状态
    /// Entity CTSupdateStatus
    /// </summary>
    public class CTSupdateStatus : CTSObject
    {
        /// <summary>
        /// 玩家即时状态
        /// </summary>
        private string self_status;


        public CTSupdateStatus() : base("backend.homeHandler.updateStatus")
        {
        }

        /// <summary>
        /// Self_status is passed through unchanged, so its format is whatever the caller builds. An
        /// unset value sends a null self_status.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("self_status", self_status);
            
            return jo;
        }

        public string Self_status
        {
            get { return self_status; }
            set { self_status = value; }
        }
    } // end CTSupdateStatus

}

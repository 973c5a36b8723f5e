/*
 * Builds the request body for merging into a target card, sent on the cardHandler unite route with
 * a single target_id.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  合并卡片。
    /// Entity CTSunite
    /// </summary>
    public class CTSunite : CTSObject
    {
        /// <summary>
        /// 目标卡的id
        /// </summary>
        private int target_id;


        public CTSunite() : base("backend.cardHandler.unite")
        {
        }

        /// <summary>
        /// Only the target id is sent. If Target_id is never set, the body is target_id 0.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("target_id", target_id);
            
            return jo;
        }

        public int Target_id
        {
            get { return target_id; }
            set { target_id = value; }
        }
    } // end CTSunite

}

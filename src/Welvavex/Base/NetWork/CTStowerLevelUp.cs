/*
 * Builds the request body for the towerLevelUp route. It carries a list of soulInfo entries, and
 * each entry is turned into JSON by its own toJsonObject.
 */
using System.Collections.Generic;

using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  装备碎片叠加升阶
    /// Entity CTStowerLevelUp
    /// </summary>
    public class CTStowerLevelUp : CTSObject
    {
        /// <summary>
        /// 消耗的其他装备碎片
        /// </summary>
        private List<soulInfo> souls = new List<soulInfo>();


        public CTStowerLevelUp() : base("backend.towerHandler.towerLevelUp")
        {
        }

        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // A null Souls list drops the souls key. A null entry inside the list throws here, and
            // SerializeObject doesn't catch that exception.
            if (souls != null)
            {
                // Builds a new list so the body doesn't share state with Souls.
                List<object> lists_souls = new List<object>();
                foreach (soulInfo o in souls)
                {
                    lists_souls.Add(o.toJsonObject());
                }
                jo.Add("souls", lists_souls);
            }	
            
            return jo;
        }

        public List<soulInfo> Souls
        {
            get { return souls; }
            set { souls = value; }
        }
    } // end CTStowerLevelUp

}

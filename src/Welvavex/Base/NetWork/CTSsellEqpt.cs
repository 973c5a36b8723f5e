/*
 * Builds the request body for selling equipment: a list of equipment ids plus the type flag,
 * serialized by SerializeObject for the sellEqpt route.
 */
using System.Collections.Generic;

using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  出售装备。
    /// Entity CTSsellEqpt
    /// </summary>
    public class CTSsellEqpt : CTSObject
    {
        /// <summary>
        /// 所需出售装备ID
        /// </summary>
        private List<int> eqpt_ids = new List<int>();
        /// <summary>
        /// 出售类型 1：单个出售，0：批量出售
        /// </summary>
        private int type;


        public CTSsellEqpt() : base("backend.equipmentHandler.sellEqpt")
        {
        }

        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // If Eqpt_ids is set to null, the eqpt_ids key is left out of the body entirely; an
            // empty list sends an empty array instead.
            if (eqpt_ids != null)
            {
                // Ids are boxed into a new list, so editing Eqpt_ids after this call doesn't
                // change the returned body. For example, ids {5, 9} with Type 0 give eqpt_ids [5,
                // 9] and type 0.
                List<object> lists_eqpt_ids = new List<object>();
                foreach (int o in eqpt_ids)
                {
                    lists_eqpt_ids.Add(o);
                }
                jo.Add("eqpt_ids", lists_eqpt_ids);
            }	
            jo.Add("type", type);
            
            return jo;
        }

        public List<int> Eqpt_ids
        {
            get { return eqpt_ids; }
            set { eqpt_ids = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }
    } // end CTSsellEqpt

}

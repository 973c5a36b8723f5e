/*
 * Builds the request body for selling a quantity of one prop, routed to sellProp. SerializeObject
 * writes prop_id and quantity unchanged from the properties.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  出售物品道具
    /// Entity CTSsellProp
    /// </summary>
    public class CTSsellProp : CTSObject
    {
        /// <summary>
        /// 该道具ID
        /// </summary>
        private int prop_id;
        /// <summary>
        /// 出售数量
        /// </summary>
        private int quantity;


        public CTSsellProp() : base("backend.equipmentHandler.sellProp")
        {
        }

        /// <summary>
        /// Both ints default to 0 when unset and are sent as they stand, with no range check here.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("prop_id", prop_id);
            jo.Add("quantity", quantity);
            
            return jo;
        }

        public int Prop_id
        {
            get { return prop_id; }
            set { prop_id = value; }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
    } // end CTSsellProp

}

/*
 * Builds the request body for selling a quantity of one equipment chip. The constructor sets the
 * route, and SerializeObject writes eqptChipID and quantity as given.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  出售装备碎片
    /// Entity CTSsellEqptChip
    /// </summary>
    public class CTSsellEqptChip : CTSObject
    {
        /// <summary>
        /// 该碎片ID
        /// </summary>
        private int eqptChipID;
        /// <summary>
        /// 出售数量
        /// </summary>
        private int quantity;


        public CTSsellEqptChip() : base("backend.equipmentHandler.sellEqptChip")
        {
        }

        /// <summary>
        /// Neither value is checked here. A Quantity left at its default goes out as 0, and a
        /// negative one is sent unchanged.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("eqptChipID", eqptChipID);
            jo.Add("quantity", quantity);
            
            return jo;
        }

        public int EqptChipID
        {
            get { return eqptChipID; }
            set { eqptChipID = value; }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
    } // end CTSsellEqptChip

}

/*
 * Builds the request body for upgrading one piece of equipment, sending only eqpt_id on the
 * upgradeEqpt route.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  升级装备
    /// Entity CTSupgradeEqpt
    /// </summary>
    public class CTSupgradeEqpt : CTSObject
    {
        /// <summary>
        /// 装备ID
        /// </summary>
        private int eqpt_id;


        public CTSupgradeEqpt() : base("backend.equipmentHandler.upgradeEqpt")
        {
        }

        /// <summary>
        /// The body has the same shape as CTSupgradeEqpt1Key's; only the route differs, so both
        /// serialize an identical single eqpt_id.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("eqpt_id", eqpt_id);
            
            return jo;
        }

        public int Eqpt_id
        {
            get { return eqpt_id; }
            set { eqpt_id = value; }
        }
    } // end CTSupgradeEqpt

}

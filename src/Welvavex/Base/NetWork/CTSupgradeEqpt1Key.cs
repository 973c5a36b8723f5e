/*
 * Builds the same body as CTSupgradeEqpt, a single eqpt_id, but for the upgradeEqpt1Key route. The
 * route alone decides which server handler runs.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  批量升级装备
    /// Entity CTSupgradeEqpt1Key
    /// </summary>
    public class CTSupgradeEqpt1Key : CTSObject
    {
        /// <summary>
        /// 装备ID
        /// </summary>
        private int eqpt_id;


        public CTSupgradeEqpt1Key() : base("backend.equipmentHandler.upgradeEqpt1Key")
        {
        }

        /// <summary>
        /// An unset Eqpt_id goes out as 0, with no check here.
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
    } // end CTSupgradeEqpt1Key

}

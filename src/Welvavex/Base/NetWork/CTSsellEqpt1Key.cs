/*
 * Sends a sell-all request with no parameters. SerializeObject always returns an empty JsonObject,
 * so only the route set in the constructor tells the server what to do.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  批量出售装备
    /// Entity CTSsellEqpt1Key
    /// </summary>
    public class CTSsellEqpt1Key : CTSObject
    {
        public CTSsellEqpt1Key() : base("backend.equipmentHandler.sellEqpt1Key")
        {
        }

        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            
            return jo;
        }
    } // end CTSsellEqpt1Key

}

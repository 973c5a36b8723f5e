/*
 * Sends a sign-in request with no parameters. SerializeObject returns an empty object on every
 * call, so the signMonthly route alone carries the meaning.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  签到。
    /// Entity CTSsignMonthly
    /// </summary>
    public class CTSsignMonthly : CTSObject
    {
        public CTSsignMonthly() : base("backend.homeHandler.signMonthly")
        {
        }

        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();

            return jo;
        }
    } // end CTSsignMonthly

}

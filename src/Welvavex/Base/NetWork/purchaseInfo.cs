using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// What the player has topped up.
    /// </summary>
    public class purchaseInfo
    {
        public int diamonds;

        public purchaseInfo()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static purchaseInfo Parse(JsonObject jo)
        {
            purchaseInfo tmpObj = new purchaseInfo();
            try
            {
                if (jo.ContainsKey("diamonds"))
                    tmpObj.diamonds = Convert.ToInt32(jo["diamonds"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

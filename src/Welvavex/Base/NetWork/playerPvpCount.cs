using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Today's PvP tries left and the diamond price of buying more.
    /// </summary>
    public class playerPvpCount
    {
        public int count;
        public int buyTimesCost;

        public playerPvpCount()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerPvpCount Parse(JsonObject jo)
        {
            playerPvpCount tmpObj = new playerPvpCount();
            try
            {
                if (jo.ContainsKey("count"))
                    tmpObj.count = Convert.ToInt32(jo["count"]);
                if (jo.ContainsKey("buyTimesCost"))
                    tmpObj.buyTimesCost = Convert.ToInt32(jo["buyTimesCost"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

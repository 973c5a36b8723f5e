using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// A rune the player holds and how many.
    /// </summary>
    public class playerRune
    {
        public int id;
        public int num;

        public playerRune()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerRune Parse(JsonObject jo)
        {
            playerRune tmpObj = new playerRune();
            try
            {
                if (jo.ContainsKey("id"))
                    tmpObj.id = Convert.ToInt32(jo["id"]);
                if (jo.ContainsKey("num"))
                    tmpObj.num = Convert.ToInt32(jo["num"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

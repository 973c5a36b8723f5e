using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Monthly check-in: the month, the days signed and whether today is signed.
    /// </summary>
    public class playerSign
    {
        public int month;
        public int cnt;
        public int today;

        public playerSign()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerSign Parse(JsonObject jo)
        {
            playerSign tmpObj = new playerSign();
            try
            {
                if (jo.ContainsKey("month"))
                    tmpObj.month = Convert.ToInt32(jo["month"]);
                if (jo.ContainsKey("cnt"))
                    tmpObj.cnt = Convert.ToInt32(jo["cnt"]);
                if (jo.ContainsKey("today"))
                    tmpObj.today = Convert.ToInt32(jo["today"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

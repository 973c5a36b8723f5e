using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// One quest, daily or activity quest and how far it is done.
    /// </summary>
    public class playerMission
    {
        public int id;
        public int done;

        public playerMission()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerMission Parse(JsonObject jo)
        {
            playerMission tmpObj = new playerMission();
            try
            {
                if (jo.ContainsKey("id"))
                    tmpObj.id = Convert.ToInt32(jo["id"]);
                if (jo.ContainsKey("done"))
                    tmpObj.done = Convert.ToInt32(jo["done"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

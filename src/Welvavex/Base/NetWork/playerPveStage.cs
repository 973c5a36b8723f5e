using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// A PvE stage the player has opened: stars, plays today, resets and the story ends seen.
    /// </summary>
    public class playerPveStage
    {
        public int id;
        public int stars;
        public int times;
        public int reset;
        public int resetCost;
        public int end1;
        public int end2;
        public int end3;

        public playerPveStage()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerPveStage Parse(JsonObject jo)
        {
            playerPveStage tmpObj = new playerPveStage();
            try
            {
                if (jo.ContainsKey("id"))
                    tmpObj.id = Convert.ToInt32(jo["id"]);
                if (jo.ContainsKey("stars"))
                    tmpObj.stars = Convert.ToInt32(jo["stars"]);
                if (jo.ContainsKey("times"))
                    tmpObj.times = Convert.ToInt32(jo["times"]);
                if (jo.ContainsKey("reset"))
                    tmpObj.reset = Convert.ToInt32(jo["reset"]);
                if (jo.ContainsKey("resetCost"))
                    tmpObj.resetCost = Convert.ToInt32(jo["resetCost"]);
                if (jo.ContainsKey("end1"))
                    tmpObj.end1 = Convert.ToInt32(jo["end1"]);
                if (jo.ContainsKey("end2"))
                    tmpObj.end2 = Convert.ToInt32(jo["end2"]);
                if (jo.ContainsKey("end3"))
                    tmpObj.end3 = Convert.ToInt32(jo["end3"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

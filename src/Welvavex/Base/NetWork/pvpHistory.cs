/*
 * Reads one PvP report from a JSON object into flat public fields named after its keys. The values
 * are stored as sent, with no checks between them, so type, p_type, result and isread hold
 * whatever codes the server uses. A failed conversion stops the reading at that key, leaving it
 * and the keys after it at their defaults.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// One PvP report (intelligence): who attacked which mine and what was lost or won.
    /// </summary>
    public class pvpHistory
    {
        public int id;
        public int sid;
        public int type;
        public int p_type;
        public int result;
        public int isread;
        public int gapTime;
        public string opp_name;
        public int force;
        public int res;
        public int card_id;

        public pvpHistory()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static pvpHistory Parse(JsonObject jo)
        {
            pvpHistory tmpObj = new pvpHistory();
            try
            {
                if (jo.ContainsKey("id"))
                    tmpObj.id = Convert.ToInt32(jo["id"]);
                if (jo.ContainsKey("sid"))
                    tmpObj.sid = Convert.ToInt32(jo["sid"]);
                if (jo.ContainsKey("type"))
                    tmpObj.type = Convert.ToInt32(jo["type"]);
                if (jo.ContainsKey("p_type"))
                    tmpObj.p_type = Convert.ToInt32(jo["p_type"]);
                if (jo.ContainsKey("result"))
                    tmpObj.result = Convert.ToInt32(jo["result"]);
                if (jo.ContainsKey("isread"))
                    tmpObj.isread = Convert.ToInt32(jo["isread"]);
                // gapTime is read as an int like the other numbers. A value with a fraction is
                // rounded to the nearest even integer, so 7.5 becomes 8.
                if (jo.ContainsKey("gapTime"))
                    tmpObj.gapTime = Convert.ToInt32(jo["gapTime"]);
                // opp_name is the one text field: an absent key leaves it null, and a JSON null
                // gives an empty string.
                if (jo.ContainsKey("opp_name"))
                    tmpObj.opp_name = Convert.ToString(jo["opp_name"]);
                if (jo.ContainsKey("force"))
                    tmpObj.force = Convert.ToInt32(jo["force"]);
                if (jo.ContainsKey("res"))
                    tmpObj.res = Convert.ToInt32(jo["res"]);
                if (jo.ContainsKey("card_id"))
                    tmpObj.card_id = Convert.ToInt32(jo["card_id"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

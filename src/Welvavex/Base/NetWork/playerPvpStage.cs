/*
 * Reads one PvP stage entry from a JSON object into flat public fields, one key per field under
 * the same name. The integers are stored as the server sends them; status, outcome, revolt and the
 * time fields are not interpreted here. Keys are read in declaration order, so a conversion
 * failure leaves that field and every later one at its default.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// A PvP stage (mine) on the map: who holds it, its state and timers.
    /// </summary>
    public class playerPvpStage
    {
        public int id;
        public int status;
        public int level;
        /// <summary>
        /// The two strings stay null when their keys are absent. A key that is present with a JSON
        /// null becomes an empty string through Convert.ToString.
        /// </summary>
        public string s_player_name;
        public string player_id;
        public int outcome;
        public int player_role_id;
        public int player_force;
        public int refill_duration;
        public int revolt;
        public int revolt_time;
        public int protect_time;
        public int refresh_times;

        public playerPvpStage()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerPvpStage Parse(JsonObject jo)
        {
            playerPvpStage tmpObj = new playerPvpStage();
            try
            {
                // A JSON null under any integer key gives 0 through Convert.ToInt32, the same
                // result as an absent key.
                if (jo.ContainsKey("id"))
                    tmpObj.id = Convert.ToInt32(jo["id"]);
                if (jo.ContainsKey("status"))
                    tmpObj.status = Convert.ToInt32(jo["status"]);
                if (jo.ContainsKey("level"))
                    tmpObj.level = Convert.ToInt32(jo["level"]);
                if (jo.ContainsKey("s_player_name"))
                    tmpObj.s_player_name = Convert.ToString(jo["s_player_name"]);
                // player_id is kept as text although the other ids here are integers. A numeric
                // value becomes its digits, so 12345 is stored as "12345".
                if (jo.ContainsKey("player_id"))
                    tmpObj.player_id = Convert.ToString(jo["player_id"]);
                if (jo.ContainsKey("outcome"))
                    tmpObj.outcome = Convert.ToInt32(jo["outcome"]);
                if (jo.ContainsKey("player_role_id"))
                    tmpObj.player_role_id = Convert.ToInt32(jo["player_role_id"]);
                if (jo.ContainsKey("player_force"))
                    tmpObj.player_force = Convert.ToInt32(jo["player_force"]);
                if (jo.ContainsKey("refill_duration"))
                    tmpObj.refill_duration = Convert.ToInt32(jo["refill_duration"]);
                if (jo.ContainsKey("revolt"))
                    tmpObj.revolt = Convert.ToInt32(jo["revolt"]);
                if (jo.ContainsKey("revolt_time"))
                    tmpObj.revolt_time = Convert.ToInt32(jo["revolt_time"]);
                if (jo.ContainsKey("protect_time"))
                    tmpObj.protect_time = Convert.ToInt32(jo["protect_time"]);
                if (jo.ContainsKey("refresh_times"))
                    tmpObj.refresh_times = Convert.ToInt32(jo["refresh_times"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

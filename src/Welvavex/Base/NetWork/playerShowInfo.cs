using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Another player as a target list shows him: name, level, force and cards.
    /// </summary>
    public class playerShowInfo
    {
        public string player_id;
        public string player_name;
        public int level;
        public int show_force;
        public List<playerCard> cards = new List<playerCard>();

        public playerShowInfo()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerShowInfo Parse(JsonObject jo)
        {
            playerShowInfo tmpObj = new playerShowInfo();
            try
            {
                if (jo.ContainsKey("player_id"))
                    tmpObj.player_id = Convert.ToString(jo["player_id"]);
                if (jo.ContainsKey("player_name"))
                    tmpObj.player_name = Convert.ToString(jo["player_name"]);
                if (jo.ContainsKey("level"))
                    tmpObj.level = Convert.ToInt32(jo["level"]);
                if (jo.ContainsKey("show_force"))
                    tmpObj.show_force = Convert.ToInt32(jo["show_force"]);
                if (jo.ContainsKey("cards"))
                {
                    List<object> ls = jo["cards"] as List<object>;
                    foreach (JsonObject j in ls)
                    {
                        tmpObj.cards.Add(playerCard.Parse(j));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

/*
 * Builds one friend-list entry from a JSON object by copying twelve keys into public fields,
 * strings through Convert.ToString and numbers through Convert.ToInt32. Every read sits in one try
 * block whose catch only logs. The object is returned however far the reads got.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// A friend, an applicant or a recommended player as the friend messages carry it.
    /// </summary>
    public class playerFriend
    {
        public string player_id;
        public string player_name;
        public int level;
        public int quality;
        public int star;
        public int show_force;
        public int show_hero_id;
        public int show_army_id;
        public int show_card_id;
        /// <summary>
        /// isfriend and gift are kept as the raw integers from the server; nothing here maps them
        /// to flags.
        /// </summary>
        public int isfriend;
        public int gift;
        public string self_status;

        public playerFriend()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerFriend Parse(JsonObject jo)
        {
            // Created before the try, so a failure still yields a usable object. A null jo makes
            // ContainsKey throw at once, and an all-default entry is returned.
            playerFriend tmpObj = new playerFriend();
            try
            {
                if (jo.ContainsKey("player_id"))
                    tmpObj.player_id = Convert.ToString(jo["player_id"]);
                if (jo.ContainsKey("player_name"))
                    tmpObj.player_name = Convert.ToString(jo["player_name"]);
                // Keys are read in declaration order. For example, {"player_id":"a","level":"x"}
                // sets player_id, fails on level with a FormatException, and leaves level and
                // every later field at its default.
                if (jo.ContainsKey("level"))
                    tmpObj.level = Convert.ToInt32(jo["level"]);
                if (jo.ContainsKey("quality"))
                    tmpObj.quality = Convert.ToInt32(jo["quality"]);
                if (jo.ContainsKey("star"))
                    tmpObj.star = Convert.ToInt32(jo["star"]);
                if (jo.ContainsKey("show_force"))
                    tmpObj.show_force = Convert.ToInt32(jo["show_force"]);
                if (jo.ContainsKey("show_hero_id"))
                    tmpObj.show_hero_id = Convert.ToInt32(jo["show_hero_id"]);
                if (jo.ContainsKey("show_army_id"))
                    tmpObj.show_army_id = Convert.ToInt32(jo["show_army_id"]);
                if (jo.ContainsKey("show_card_id"))
                    tmpObj.show_card_id = Convert.ToInt32(jo["show_card_id"]);
                if (jo.ContainsKey("isfriend"))
                    tmpObj.isfriend = Convert.ToInt32(jo["isfriend"]);
                if (jo.ContainsKey("gift"))
                    tmpObj.gift = Convert.ToInt32(jo["gift"]);
                if (jo.ContainsKey("self_status"))
                    tmpObj.self_status = Convert.ToString(jo["self_status"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

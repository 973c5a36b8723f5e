using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// A ring skill: its type, id, slot and the cards it is bound to.
    /// </summary>
    public class playerSkill
    {
        public int active;
        public int skill_type;
        public int skill_id;
        public int pos;
        public int card1;
        public int card2;
        public int card3;
        public int card4;
        public int card5;

        public playerSkill()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerSkill Parse(JsonObject jo)
        {
            playerSkill tmpObj = new playerSkill();
            try
            {
                if (jo.ContainsKey("active"))
                    tmpObj.active = Convert.ToInt32(jo["active"]);
                if (jo.ContainsKey("skill_type"))
                    tmpObj.skill_type = Convert.ToInt32(jo["skill_type"]);
                if (jo.ContainsKey("skill_id"))
                    tmpObj.skill_id = Convert.ToInt32(jo["skill_id"]);
                if (jo.ContainsKey("pos"))
                    tmpObj.pos = Convert.ToInt32(jo["pos"]);
                if (jo.ContainsKey("card1"))
                    tmpObj.card1 = Convert.ToInt32(jo["card1"]);
                if (jo.ContainsKey("card2"))
                    tmpObj.card2 = Convert.ToInt32(jo["card2"]);
                if (jo.ContainsKey("card3"))
                    tmpObj.card3 = Convert.ToInt32(jo["card3"]);
                if (jo.ContainsKey("card4"))
                    tmpObj.card4 = Convert.ToInt32(jo["card4"]);
                if (jo.ContainsKey("card5"))
                    tmpObj.card5 = Convert.ToInt32(jo["card5"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

/*
 * Builds the player's own state from a JSON object holding up to seventeen keys: two strings
 * through Convert.ToString and the rest through Convert.ToInt32. Each key is optional and read in
 * the order the fields are declared. One try block covers every read. An error is logged, and the
 * object is returned with the fields read so far.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// The player's own figures: level, money, energy, guide step and the rest.
    /// </summary>
    public class playerMeta
    {
        public string player_name;
        public string self_status;
        public int level;
        public int exp;
        public int energy;
        /// <summary>
        /// Money values are Int32, so they range up to 2,147,483,647; a larger number from the
        /// server fails the conversion.
        /// </summary>
        public int gold;
        public int diamond;
        public int show_force;
        public int show_card_id;
        public int guide_id;
        public int vip;
        public int gacha_cnt;
        public int gacha_credit;
        public int arenaCoin;
        public int staminaRecoveryTime;
        public int stamina;
        public int gloryMoney;

        public playerMeta()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerMeta Parse(JsonObject jo)
        {
            // Allocated outside the try, so the caller receives an object, never null, even when
            // jo itself is null.
            playerMeta tmpObj = new playerMeta();
            try
            {
                if (jo.ContainsKey("player_name"))
                    tmpObj.player_name = Convert.ToString(jo["player_name"]);
                if (jo.ContainsKey("self_status"))
                    tmpObj.self_status = Convert.ToString(jo["self_status"]);
                if (jo.ContainsKey("level"))
                    tmpObj.level = Convert.ToInt32(jo["level"]);
                if (jo.ContainsKey("exp"))
                    tmpObj.exp = Convert.ToInt32(jo["exp"]);
                if (jo.ContainsKey("energy"))
                    tmpObj.energy = Convert.ToInt32(jo["energy"]);
                // For example, gold 3000000000 throws an OverflowException here. player_name
                // through energy keep their values, while gold and every field after it, down to
                // gloryMoney, stay 0.
                if (jo.ContainsKey("gold"))
                    tmpObj.gold = Convert.ToInt32(jo["gold"]);
                if (jo.ContainsKey("diamond"))
                    tmpObj.diamond = Convert.ToInt32(jo["diamond"]);
                if (jo.ContainsKey("show_force"))
                    tmpObj.show_force = Convert.ToInt32(jo["show_force"]);
                if (jo.ContainsKey("show_card_id"))
                    tmpObj.show_card_id = Convert.ToInt32(jo["show_card_id"]);
                if (jo.ContainsKey("guide_id"))
                    tmpObj.guide_id = Convert.ToInt32(jo["guide_id"]);
                if (jo.ContainsKey("vip"))
                    tmpObj.vip = Convert.ToInt32(jo["vip"]);
                if (jo.ContainsKey("gacha_cnt"))
                    tmpObj.gacha_cnt = Convert.ToInt32(jo["gacha_cnt"]);
                if (jo.ContainsKey("gacha_credit"))
                    tmpObj.gacha_credit = Convert.ToInt32(jo["gacha_credit"]);
                if (jo.ContainsKey("arenaCoin"))
                    tmpObj.arenaCoin = Convert.ToInt32(jo["arenaCoin"]);
                // staminaRecoveryTime is stored as the raw integer sent; this code applies no unit
                // or clock to it.
                if (jo.ContainsKey("staminaRecoveryTime"))
                    tmpObj.staminaRecoveryTime = Convert.ToInt32(jo["staminaRecoveryTime"]);
                if (jo.ContainsKey("stamina"))
                    tmpObj.stamina = Convert.ToInt32(jo["stamina"]);
                if (jo.ContainsKey("gloryMoney"))
                    tmpObj.gloryMoney = Convert.ToInt32(jo["gloryMoney"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}

/*
 * Holds three int figures, written by toJsonObject and read back by Parse under the same key
 * names.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity cardGloryInfo
    /// </summary>
    public class cardGloryInfo
    {
        /// <summary>
        /// 英雄hp
        /// </summary>
        public int hp;
        /// <summary>
        /// 神兽数量
        /// </summary>
        public int am_num;
        /// <summary>
        /// 神兽hp
        /// </summary>
        public int am_hp;

        public cardGloryInfo()
        {
        }

        public JsonObject toJsonObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("hp", hp);
            jo.Add("am_num", am_num);
            jo.Add("am_hp", am_hp);

            return jo;
        }

        /// <summary>
        /// Reads hp, am_num and am_hp without ContainsKey checks. The first lookup or conversion
        /// that throws is logged and ends parsing; for example, if am_num fails, only hp keeps its
        /// value.
        /// </summary>
        public static cardGloryInfo Parse(JsonObject jo)
        {
            cardGloryInfo rec = new cardGloryInfo();
            try
            {
                // A null jo fails here, and the all-zero record is returned.
                rec.hp = System.Convert.ToInt32(jo["hp"]);
                rec.am_num = System.Convert.ToInt32(jo["am_num"]);
                rec.am_hp = System.Convert.ToInt32(jo["am_hp"]);
            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end cardGloryInfo
}

/*
 * Holds a card description of seven ints, written out by toJsonObject and parsed back by Parse
 * under matching keys.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity cardInfo
    /// </summary>
    public class cardInfo
    {
        /// <summary>
        /// 卡片ID，一级ID区分不了卡片
        /// </summary>
        public int card_id;
        /// <summary>
        /// 品质
        /// </summary>
        public int quality;
        /// <summary>
        /// 英雄外观ID
        /// </summary>
        public int hero_id;
        /// <summary>
        /// 兵营ID
        /// </summary>
        public int army_id;
        /// <summary>
        /// 星级
        /// </summary>
        public int star;
        /// <summary>
        /// 星阶
        /// </summary>
        public int grade;
        /// <summary>
        /// 等级
        /// </summary>
        public int level;

        public cardInfo()
        {
        }

        public JsonObject toJsonObject()
        {
            // Keys are written in field order, and all seven always appear.
            JsonObject jo = new JsonObject();
            jo.Add("card_id", card_id);
            jo.Add("quality", quality);
            jo.Add("hero_id", hero_id);
            jo.Add("army_id", army_id);
            jo.Add("star", star);
            jo.Add("grade", grade);
            jo.Add("level", level);

            return jo;
        }

        /// <summary>
        /// All seven keys are read without guards, in field order. The first lookup or conversion
        /// to throw is logged, and the record returns with earlier fields set and the rest at 0; a
        /// null jo therefore gives a record of all zeros.
        /// </summary>
        public static cardInfo Parse(JsonObject jo)
        {
            cardInfo rec = new cardInfo();
            try
            {
                // Convert.ToInt32 takes the long or double that SimpleJson yields. A level of 9.5
                // would round to 10, and a JSON null becomes 0 without error.
                rec.card_id = System.Convert.ToInt32(jo["card_id"]);
                rec.quality = System.Convert.ToInt32(jo["quality"]);
                rec.hero_id = System.Convert.ToInt32(jo["hero_id"]);
                rec.army_id = System.Convert.ToInt32(jo["army_id"]);
                rec.star = System.Convert.ToInt32(jo["star"]);
                rec.grade = System.Convert.ToInt32(jo["grade"]);
                rec.level = System.Convert.ToInt32(jo["level"]);
            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end cardInfo
}

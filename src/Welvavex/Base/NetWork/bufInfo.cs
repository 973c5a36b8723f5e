/*
 * Holds five stat enhancement values that round-trip through the same key names: toJsonObject
 * writes them out and Parse reads them back.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity bufInfo
    /// </summary>
    public class bufInfo
    {
        /// <summary>
        /// 物理攻击
        /// </summary>
        public int ph_atk_enhance;
        /// <summary>
        /// 魔法攻击
        /// </summary>
        public int mg_atk_enhance;
        /// <summary>
        /// 魔法防御
        /// </summary>
        public int mg_def_enhance;
        /// <summary>
        /// 物理防御
        /// </summary>
        public int ph_def_enhance;
        /// <summary>
        /// 生命
        /// </summary>
        public int hp_enhance;

        public bufInfo()
        {
        }

        public JsonObject toJsonObject()
        {
            // Always writes all five keys, zeros included.
            JsonObject jo = new JsonObject();
            jo.Add("ph_atk_enhance", ph_atk_enhance);
            jo.Add("mg_atk_enhance", mg_atk_enhance);
            jo.Add("mg_def_enhance", mg_def_enhance);
            jo.Add("ph_def_enhance", ph_def_enhance);
            jo.Add("hp_enhance", hp_enhance);

            return jo;
        }

        /// <summary>
        /// Unlike the parsers guarded by ContainsKey, this one reads every key directly, so all
        /// five keys are expected. Any exception from a lookup or conversion stops the sequence and
        /// is logged; fields already read keep their values and later ones stay 0.
        /// </summary>
        public static bufInfo Parse(JsonObject jo)
        {
            bufInfo rec = new bufInfo();
            try
            {
                // Order matters for partial results. For example, if mg_def_enhance fails,
                // ph_atk_enhance and mg_atk_enhance are kept and the last two stay 0.
                rec.ph_atk_enhance = System.Convert.ToInt32(jo["ph_atk_enhance"]);
                rec.mg_atk_enhance = System.Convert.ToInt32(jo["mg_atk_enhance"]);
                rec.mg_def_enhance = System.Convert.ToInt32(jo["mg_def_enhance"]);
                rec.ph_def_enhance = System.Convert.ToInt32(jo["ph_def_enhance"]);
                rec.hp_enhance = System.Convert.ToInt32(jo["hp_enhance"]);
            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end bufInfo
}

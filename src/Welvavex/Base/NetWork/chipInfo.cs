/*
 * Holds a card id plus its list of chip entries, each a cellMap. Parse requires id but treats
 * chips as optional.
 */
using System.Collections.Generic;

using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity chipInfo
    /// </summary>
    public class chipInfo
    {
        /// <summary>
        /// 卡片ID，可区分该碎片对应的卡片
        /// </summary>
        public int id;
        /// <summary>
        /// 碎片具体信息
        /// </summary>
        public List<cellMap> chips = new List<cellMap>();

        public chipInfo()
        {
        }

        public JsonObject toJsonObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("id", id);
            jo.Add("chips", chips);

            return jo;
        }

        public static chipInfo Parse(JsonObject jo)
        {
            chipInfo rec = new chipInfo();
            try
            {
                // id is read without a ContainsKey guard. If that read fails, the exception skips
                // the chips block and both fields stay at their defaults.
                rec.id = System.Convert.ToInt32(jo["id"]);
                if (jo.ContainsKey("chips"))
                {
                    // A chips value that isn't an array makes grid null, and the foreach throws. A
                    // non-object element throws too, leaving the earlier chips in the list.
                    List<object> grid = jo["chips"] as List<object>;
                    foreach (JsonObject e in grid)
                    {
                        rec.chips.Add(cellMap.Parse(e));
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end chipInfo
}

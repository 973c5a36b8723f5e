/*
 * Holds an id and count pair, used inside the lists of activityStage and chipInfo. toJsonObject
 * and Parse map it to and from the keys id and num.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity cellMap
    /// </summary>
    public class cellMap
    {
        /// <summary>
        /// 物品ID
        /// </summary>
        public int id;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int num;

        public cellMap()
        {
        }

        public JsonObject toJsonObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("id", id);
            jo.Add("num", num);

            return jo;
        }

        /// <summary>
        /// Both keys are read without checks. A failure is caught and logged here, so callers
        /// looping over arrays still get a cellMap, with id kept if only num failed.
        /// </summary>
        public static cellMap Parse(JsonObject jo)
        {
            cellMap rec = new cellMap();
            try
            {
                rec.id = System.Convert.ToInt32(jo["id"]);
                rec.num = System.Convert.ToInt32(jo["num"]);
            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end cellMap
}

/*
 * Holds one arena battle record of three strings and four ints. toJsonObject writes the record
 * out, and Parse reads it back, setting only the keys that are present and keeping the rest at
 * their defaults.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity arenaHistory
    /// </summary>
    public class arenaHistory
    {
        /// <summary>
        /// 对手ID
        /// </summary>
        public string targetID;
        /// <summary>
        /// 记录类型，1: 挑战  2：被挑战
        /// </summary>
        public int type;
        /// <summary>
        /// 战斗结果，1:成功  0：失败
        /// </summary>
        public int result;
        /// <summary>
        /// 记录结束时间
        /// </summary>
        public int endTime;
        /// <summary>
        /// 本次战斗造成的排名变化
        /// </summary>
        public int rankChange;
        /// <summary>
        /// 对手名字
        /// </summary>
        public string targetName;
        /// <summary>
        /// 对手的出奇制胜卡牌编号
        /// </summary>
        public string showCardID;

        public arenaHistory()
        {
        }

        public JsonObject toJsonObject()
        {
            // Every field is written, so null strings appear as null values rather than as missing
            // keys.
            JsonObject jo = new JsonObject();
            jo.Add("targetID", targetID);
            jo.Add("type", type);
            jo.Add("result", result);
            jo.Add("endTime", endTime);
            jo.Add("rankChange", rankChange);
            jo.Add("targetName", targetName);
            jo.Add("showCardID", showCardID);

            return jo;
        }

        /// <summary>
        /// Missing keys leave strings null and ints 0. A null jo is caught and logged, and a record
        /// with all defaults is returned.
        /// </summary>
        public static arenaHistory Parse(JsonObject jo)
        {
            arenaHistory rec = new arenaHistory();
            try
            {

				if(jo.ContainsKey("targetID"))
				{
					// The as cast never throws: a number or other non-string value here silently
					// becomes null. By contrast, a bad value in an int field throws and ends
					// parsing.
					rec.targetID = jo["targetID"] as string;
				}

				if(jo.ContainsKey("type"))
				{
                	rec.type = System.Convert.ToInt32(jo["type"]);
				}

				if(jo.ContainsKey("result"))
				{
                	rec.result = System.Convert.ToInt32(jo["result"]);
				}

				if(jo.ContainsKey("endTime"))
				{
                	// endTime is read as a 32-bit int. A value past int.MaxValue (2147483647)
                	// throws OverflowException, is logged, and leaves rankChange and the later
                	// fields at their defaults.
                	rec.endTime = System.Convert.ToInt32(jo["endTime"]);
				}

				if(jo.ContainsKey("rankChange"))
				{
                	rec.rankChange = System.Convert.ToInt32(jo["rankChange"]);
				}

				if(jo.ContainsKey("targetName"))
				{
					rec.targetName = jo["targetName"] as string;
				}

				if(jo.ContainsKey("showCardID"))
				{
					rec.showCardID = jo["showCardID"] as string;
				}

            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end arenaHistory
}

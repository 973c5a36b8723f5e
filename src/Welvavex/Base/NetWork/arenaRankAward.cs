/*
 * Holds one rank band with up to four award slots: two int bounds and four pairs of award id and
 * count, where ids are strings and counts are ints. toJsonObject writes all ten fields. Parse
 * reads back the keys present, and at the first exception it logs and stops.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity arenaRankAward
    /// </summary>
    public class arenaRankAward
    {
        /// <summary>
        /// 该排名段上限
        /// </summary>
        public int limitRank;
        /// <summary>
        /// 该排名段下限
        /// </summary>
        public int capsRank;
        /// <summary>
        /// 该排名段看到的奖励1物品id
        /// </summary>
        public string awardID1;
        /// <summary>
        /// 奖励1物品数量
        /// </summary>
        public int awardNum1;
        /// <summary>
        /// 该排名段看到的奖励2物品id
        /// </summary>
        public string awardID2;
        /// <summary>
        /// 奖励2物品数量
        /// </summary>
        public int awardNum2;
        /// <summary>
        /// 该排名段看到的奖励3物品id
        /// </summary>
        public string awardID3;
        /// <summary>
        /// 奖励3物品数量
        /// </summary>
        public int awardNum3;
        /// <summary>
        /// 该排名段看到的奖励4物品id
        /// </summary>
        public string awardID4;
        /// <summary>
        /// 奖励4物品数量
        /// </summary>
        public int awardNum4;

        public arenaRankAward()
        {
        }

        public JsonObject toJsonObject()
        {
            // All ten keys are always written; an unset award id goes out as null and its count as
            // 0.
            JsonObject jo = new JsonObject();
            jo.Add("limitRank", limitRank);
            jo.Add("capsRank", capsRank);
            jo.Add("awardID1", awardID1);
            jo.Add("awardNum1", awardNum1);
            jo.Add("awardID2", awardID2);
            jo.Add("awardNum2", awardNum2);
            jo.Add("awardID3", awardID3);
            jo.Add("awardNum3", awardNum3);
            jo.Add("awardID4", awardID4);
            jo.Add("awardNum4", awardNum4);

            return jo;
        }

        /// <summary>
        /// arenaRank.Parse calls this with a value that may be null. A null jo throws on the first
        /// ContainsKey, which is caught here and logged, so an all-default record comes back.
        /// </summary>
        public static arenaRankAward Parse(JsonObject jo)
        {
            arenaRankAward rec = new arenaRankAward();
            try
            {

				if(jo.ContainsKey("limitRank"))
				{
                	// limitRank and capsRank are copied as sent; nothing here checks how the two
                	// bounds relate.
                	rec.limitRank = System.Convert.ToInt32(jo["limitRank"]);
				}

				if(jo.ContainsKey("capsRank"))
				{
                	rec.capsRank = System.Convert.ToInt32(jo["capsRank"]);
				}

				if(jo.ContainsKey("awardID1"))
				{
					// Award ids are read with as string, so a numeric id in the JSON yields null
					// instead of a string or an error.
					rec.awardID1 = jo["awardID1"] as string;
				}

				if(jo.ContainsKey("awardNum1"))
				{
                	// Counts use Convert.ToInt32: 7.5 rounds to 8 and null becomes 0. A
                	// non-numeric string throws, ending the parse with the later fields at their
                	// defaults.
                	rec.awardNum1 = System.Convert.ToInt32(jo["awardNum1"]);
				}

				if(jo.ContainsKey("awardID2"))
				{
					rec.awardID2 = jo["awardID2"] as string;
				}

				if(jo.ContainsKey("awardNum2"))
				{
                	rec.awardNum2 = System.Convert.ToInt32(jo["awardNum2"]);
				}

				if(jo.ContainsKey("awardID3"))
				{
					rec.awardID3 = jo["awardID3"] as string;
				}

				if(jo.ContainsKey("awardNum3"))
				{
                	rec.awardNum3 = System.Convert.ToInt32(jo["awardNum3"]);
				}

				if(jo.ContainsKey("awardID4"))
				{
					rec.awardID4 = jo["awardID4"] as string;
				}

				if(jo.ContainsKey("awardNum4"))
				{
                	rec.awardNum4 = System.Convert.ToInt32(jo["awardNum4"]);
				}

            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end arenaRankAward
}

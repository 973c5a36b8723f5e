/*
 * Holds one player's arena standing: attempt counts, wait time, purchase figures and a nested
 * arenaRankAward. toJsonObject writes every field. Parse reads each key only if it is present,
 * hands rankAward to arenaRankAward.Parse, and logs any exception while returning the partly
 * filled record.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity arenaRank
    /// </summary>
    public class arenaRank
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public string player_id;
        /// <summary>
        /// 玩家主城位置
        /// </summary>
        public int rank;
        /// <summary>
        /// 已用战斗次数
        /// </summary>
        public int usedTimes;
        /// <summary>
        /// 购买增加的次数
        /// </summary>
        public int addTimes;
        /// <summary>
        /// 战斗次数上限(包括购买的次数)
        /// </summary>
        public int totalTimes;
        /// <summary>
        /// 下次战斗所需要的时间，0表示不用等待
        /// </summary>
        public int nextFightTime;
        /// <summary>
        /// 玩家本周排名奖励荣耀币
        /// </summary>
        public int mr;
        /// <summary>
        /// 本周预计奖励详情
        /// </summary>
        public arenaRankAward rankAward;
        /// <summary>
        /// 当前已购买次数
        /// </summary>
        public int buy_cnt;
        /// <summary>
        /// 战斗次数上限(包括购买的次数)
        /// </summary>
        public int buyTotalTimes;
        /// <summary>
        /// 下次购买所需要的钻石数量
        /// </summary>
        public int buyCost;

        public arenaRank()
        {
        }

        public JsonObject toJsonObject()
        {
            // Writes all eleven keys, even when a field is still 0 or null.
            JsonObject jo = new JsonObject();
            jo.Add("player_id", player_id);
            jo.Add("rank", rank);
            jo.Add("usedTimes", usedTimes);
            jo.Add("addTimes", addTimes);
            jo.Add("totalTimes", totalTimes);
            jo.Add("nextFightTime", nextFightTime);
            jo.Add("mr", mr);
            jo.Add("rankAward", rankAward);
            jo.Add("buy_cnt", buy_cnt);
            jo.Add("buyTotalTimes", buyTotalTimes);
            jo.Add("buyCost", buyCost);

            return jo;
        }

        /// <summary>
        /// Each key is optional, and its field keeps its default, 0 or null, when the key is
        /// absent. A null jo throws on the first ContainsKey, is logged, and yields an all-default
        /// record rather than null.
        /// </summary>
        public static arenaRank Parse(JsonObject jo)
        {
            arenaRank rec = new arenaRank();
            try
            {

				if(jo.ContainsKey("player_id"))
				{
					// A non-string player_id becomes null through the as cast, without any error.
					rec.player_id = jo["player_id"] as string;
				}

				if(jo.ContainsKey("rank"))
				{
                	// Numeric fields go through Convert.ToInt32. A double like 12.5 rounds to 12
                	// and 13.5 rounds to 14, and a JSON null gives 0. A value beyond the int range
                	// throws, leaving this field and every later field at its default.
                	rec.rank = System.Convert.ToInt32(jo["rank"]);
				}

				if(jo.ContainsKey("usedTimes"))
				{
                	rec.usedTimes = System.Convert.ToInt32(jo["usedTimes"]);
				}

				if(jo.ContainsKey("addTimes"))
				{
                	rec.addTimes = System.Convert.ToInt32(jo["addTimes"]);
				}

				if(jo.ContainsKey("totalTimes"))
				{
                	rec.totalTimes = System.Convert.ToInt32(jo["totalTimes"]);
				}

				if(jo.ContainsKey("nextFightTime"))
				{
                	// Since 0 means no wait, a missing nextFightTime key reads the same as no
                	// wait.
                	rec.nextFightTime = System.Convert.ToInt32(jo["nextFightTime"]);
				}

				if(jo.ContainsKey("mr"))
				{
                	rec.mr = System.Convert.ToInt32(jo["mr"]);
				}

				if(jo.ContainsKey("rankAward"))
				{
                	// If rankAward is not an object, rankAwardJo is null; arenaRankAward.Parse then
                	// throws on ContainsKey and logs the error, so rankAward ends up as an empty
                	// record.
                	JsonObject rankAwardJo = jo["rankAward"] as JsonObject;
                	// rankAward is replaced only when the key exists; without the key the field
                	// stays null, not an empty award.
                	rec.rankAward = arenaRankAward.Parse(rankAwardJo);
				}

				if(jo.ContainsKey("buy_cnt"))
				{
                	rec.buy_cnt = System.Convert.ToInt32(jo["buy_cnt"]);
				}

				if(jo.ContainsKey("buyTotalTimes"))
				{
                	rec.buyTotalTimes = System.Convert.ToInt32(jo["buyTotalTimes"]);
				}

				if(jo.ContainsKey("buyCost"))
				{
                	rec.buyCost = System.Convert.ToInt32(jo["buyCost"]);
				}

            }
            catch (System.Exception e)
            {
                // Parse returns rec on both paths, so a failure shows only in the log.
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end arenaRank
}

/*
 * Holds an award record with four pairs of award id and count. toJsonObject writes all eight ints.
 * Parse reads back whichever keys are present into a new record; if any step throws, it logs the
 * error and returns what it has so far.
 */
using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity activationAward
    /// </summary>
    public class activationAward
    {
        /// <summary>
        /// 奖励物品ID
        /// </summary>
        public int awardID1;
        /// <summary>
        /// 该类奖励物品数量
        /// </summary>
        public int num1;
        /// <summary>
        /// 奖励物品ID
        /// </summary>
        public int awardID2;
        /// <summary>
        /// 该类奖励物品数量
        /// </summary>
        public int num2;
        /// <summary>
        /// 奖励物品ID
        /// </summary>
        public int awardID3;
        /// <summary>
        /// 该类奖励物品数量
        /// </summary>
        public int num3;
        /// <summary>
        /// 奖励物品ID
        /// </summary>
        public int awardID4;
        /// <summary>
        /// 该类奖励物品数量
        /// </summary>
        public int num4;

        public activationAward()
        {
        }

        public JsonObject toJsonObject()
        {
            // Writes every field, including pairs still at 0, so the output always has all eight
            // keys.
            JsonObject jo = new JsonObject();
            jo.Add("awardID1", awardID1);
            jo.Add("num1", num1);
            jo.Add("awardID2", awardID2);
            jo.Add("num2", num2);
            jo.Add("awardID3", awardID3);
            jo.Add("num3", num3);
            jo.Add("awardID4", awardID4);
            jo.Add("num4", num4);

            return jo;
        }

        /// <summary>
        /// Each key is optional, and a missing one leaves its field at 0. If jo is null, the first
        /// ContainsKey throws; the exception is logged and an all-zero record is returned instead
        /// of null.
        /// </summary>
        public static activationAward Parse(JsonObject jo)
        {
            activationAward rec = new activationAward();
            try
            {

				if(jo.ContainsKey("awardID1"))
				{
                	// Convert.ToInt32 accepts the numbers SimpleJson produces as well as numeric
                	// strings. A fractional 2.5 rounds to 2 and 3.5 rounds to 4, a null value
                	// yields 0, and a value outside the int range throws.
                	rec.awardID1 = System.Convert.ToInt32(jo["awardID1"]);
				}

				if(jo.ContainsKey("num1"))
				{
                	rec.num1 = System.Convert.ToInt32(jo["num1"]);
				}

				if(jo.ContainsKey("awardID2"))
				{
                	rec.awardID2 = System.Convert.ToInt32(jo["awardID2"]);
				}

				if(jo.ContainsKey("num2"))
				{
                	rec.num2 = System.Convert.ToInt32(jo["num2"]);
				}

				if(jo.ContainsKey("awardID3"))
				{
                	rec.awardID3 = System.Convert.ToInt32(jo["awardID3"]);
				}

				if(jo.ContainsKey("num3"))
				{
                	rec.num3 = System.Convert.ToInt32(jo["num3"]);
				}

				if(jo.ContainsKey("awardID4"))
				{
                	rec.awardID4 = System.Convert.ToInt32(jo["awardID4"]);
				}

				if(jo.ContainsKey("num4"))
				{
                	rec.num4 = System.Convert.ToInt32(jo["num4"]);
				}

            }
            catch (System.Exception e)
            {
                // Fields parsed before the failing key keep their values; the rest stay 0.
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end activationAward
}

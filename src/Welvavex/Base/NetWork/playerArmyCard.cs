/*
 * Moves two integers, id and num, to and from a JsonObject. Both keys are read unconditionally,
 * and a failure on "num" still returns the object with its id set and num 0.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class playerArmyCard
    {
        public int id;
        public int num;

        public playerArmyCard()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("id", id);
            json.Add("num", num);
            
            return json;
        }
        public static playerArmyCard Parse(JsonObject jo)
        {
			playerArmyCard tmpObj = new playerArmyCard();
			try{
				tmpObj.id = System.Convert.ToInt32(jo["id"]);
				tmpObj.num = System.Convert.ToInt32(jo["num"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

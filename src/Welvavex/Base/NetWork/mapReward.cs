/*
 * Moves three integer fields, mapID, difficult and boxIndex, to and from a JsonObject under keys
 * equal to their names.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class mapReward
    {
        public int mapID;
        public int difficult;
        public int boxIndex;

        public mapReward()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("mapID", mapID);
            json.Add("difficult", difficult);
            json.Add("boxIndex", boxIndex);
            
            return json;
        }
        public static mapReward Parse(JsonObject jo)
        {
			mapReward tmpObj = new mapReward();
			try{
				// Every key is optional here, so an empty JsonObject yields an object with all
				// three fields 0 and nothing logged.
				if(jo.ContainsKey("mapID"))
					tmpObj.mapID = System.Convert.ToInt32(jo["mapID"]);
				if(jo.ContainsKey("difficult"))
					tmpObj.difficult = System.Convert.ToInt32(jo["difficult"]);
				if(jo.ContainsKey("boxIndex"))
					tmpObj.boxIndex = System.Convert.ToInt32(jo["boxIndex"]);
			}
			catch(Exception ex){
				// With every key guarded, logging happens only when a present value fails to
				// convert, such as a non-numeric string.
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

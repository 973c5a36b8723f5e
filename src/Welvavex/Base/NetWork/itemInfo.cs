/*
 * Carries three integer fields, type, item_id and num, between an object and a JsonObject with
 * keys equal to the field names.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class itemInfo
    {
        public int type;
        public int item_id;
        public int num;

        public itemInfo()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("type", type);
            json.Add("item_id", item_id);
            json.Add("num", num);
            
            return json;
        }
        public static itemInfo Parse(JsonObject jo)
        {
			itemInfo tmpObj = new itemInfo();
			try{
				tmpObj.type = System.Convert.ToInt32(jo["type"]);
				// Only "type" is read unconditionally. item_id and num stay 0 when their keys are
				// absent, and toJsonObject still writes them as 0.
				if(jo.ContainsKey("item_id"))
					tmpObj.item_id = System.Convert.ToInt32(jo["item_id"]);
				if(jo.ContainsKey("num"))
					tmpObj.num = System.Convert.ToInt32(jo["num"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

/*
 * Wraps a single integer id, written to and read from the JsonObject key "id". If that key cannot
 * be read or converted, Parse logs the exception and returns an object with id 0.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class fragment
    {
        public int id;

        public fragment()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("id", id);
            
            return json;
        }
        public static fragment Parse(JsonObject jo)
        {
			fragment tmpObj = new fragment();
			try{
				tmpObj.id = System.Convert.ToInt32(jo["id"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

/*
 * Moves one string field to and from a JsonObject under the key "operatingQQ", through
 * toJsonObject and Parse.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class entryInfo
    {
        public string operatingQQ;

        public entryInfo()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("operatingQQ", operatingQQ);
            
            return json;
        }
        public static entryInfo Parse(JsonObject jo)
        {
			entryInfo tmpObj = new entryInfo();
			try{
				// The as cast gives null rather than throwing when the stored value is not a
				// string.
				tmpObj.operatingQQ = (jo["operatingQQ"] as string);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

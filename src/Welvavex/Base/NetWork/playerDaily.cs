/*
 * Moves two integers, id and done, to and from a JsonObject. Both keys are read unconditionally,
 * so a failure on "id" logs it and returns an object with both fields 0.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class playerDaily
    {
        public int id;
        public int done;

        public playerDaily()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("id", id);
            json.Add("done", done);
            
            return json;
        }
        public static playerDaily Parse(JsonObject jo)
        {
			playerDaily tmpObj = new playerDaily();
			try{
				tmpObj.id = System.Convert.ToInt32(jo["id"]);
				tmpObj.done = System.Convert.ToInt32(jo["done"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

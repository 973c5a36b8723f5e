/*
 * Pairs an integer id with a list of integers, moved to and from a JsonObject whose "supply" entry
 * is an array.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class glorySupply
    {
        public int id;
        /// <summary>
        /// Initialised here, so the list is empty rather than null when "supply" is absent or
        /// parsing stops early.
        /// </summary>
        public List<int> supply = new List<int>();

        public glorySupply()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("id", id);
            json.Add("supply", supply);
            
            return json;
        }
        public static glorySupply Parse(JsonObject jo)
        {
			glorySupply tmpObj = new glorySupply();
			try{
				tmpObj.id = System.Convert.ToInt32(jo["id"]);
				if(jo.ContainsKey("supply"))
				{
					var arraysupply = jo["supply"] as List<object>;
					foreach(var i in arraysupply)
					{
						// Each element goes through Convert.ToInt32. One bad element stops the
						// loop, and the elements added before it are kept.
						tmpObj.supply.Add(System.Convert.ToInt32(i));
					}//end foreach
				}//end if
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

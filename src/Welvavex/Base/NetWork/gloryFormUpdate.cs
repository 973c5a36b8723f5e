/*
 * Carries four integer fields between an object and a JsonObject. Parse and toJsonObject use
 * matching keys, so a round trip keeps every value.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class gloryFormUpdate
    {
        public int hero_hp;
        public int from_id;
        public int am_num;
        public int am_hp;

        public gloryFormUpdate()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("hero_hp", hero_hp);
            // The field from_id is written under the key "form_id", and Parse reads that same key
            // back into from_id, so both spellings must change together.
            json.Add("form_id", from_id);
            json.Add("am_num", am_num);
            json.Add("am_hp", am_hp);
            
            return json;
        }
        public static gloryFormUpdate Parse(JsonObject jo)
        {
			gloryFormUpdate tmpObj = new gloryFormUpdate();
			try{
				tmpObj.hero_hp = System.Convert.ToInt32(jo["hero_hp"]);
				tmpObj.from_id = System.Convert.ToInt32(jo["form_id"]);
				tmpObj.am_num = System.Convert.ToInt32(jo["am_num"]);
				tmpObj.am_hp = System.Convert.ToInt32(jo["am_hp"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

/*
 * Converts a record of seventeen integer fields to and from a JsonObject, using keys equal to the
 * field names. Parse fills a new object in declaration order. The first key that cannot be read or
 * converted throws inside the try, and the catch logs it. The partly filled object is still
 * returned, so fields after the failure stay 0.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class equipment
    {
        public int id;
        public int eid;
        public int exp;
        public int cid;
        public int ph_atk;
        public int mg_atk;
        public int ph_def;
        public int mg_def;
        public int hp;
        public int ph_atk_ehc;
        public int mg_atk_ehc;
        public int ph_def_ehc;
        public int mg_def_ehc;
        public int hp_ehc;
        public int skill_ehc;
        public int team_index;
        public int level;

        public equipment()
        {
            // do nothing 
        }


        /// <summary>
        /// Writes all seventeen fields unconditionally, so an object whose exp key was absent
        /// during Parse goes out with exp 0.
        /// </summary>
        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("id", id);
            json.Add("eid", eid);
            json.Add("exp", exp);
            json.Add("cid", cid);
            json.Add("ph_atk", ph_atk);
            json.Add("mg_atk", mg_atk);
            json.Add("ph_def", ph_def);
            json.Add("mg_def", mg_def);
            json.Add("hp", hp);
            json.Add("ph_atk_ehc", ph_atk_ehc);
            json.Add("mg_atk_ehc", mg_atk_ehc);
            json.Add("ph_def_ehc", ph_def_ehc);
            json.Add("mg_def_ehc", mg_def_ehc);
            json.Add("hp_ehc", hp_ehc);
            json.Add("skill_ehc", skill_ehc);
            json.Add("team_index", team_index);
            json.Add("level", level);
            
            return json;
        }
        public static equipment Parse(JsonObject jo)
        {
			equipment tmpObj = new equipment();
			try{
				// Convert.ToInt32 takes boxed integers, doubles and numeric strings. A double such
				// as 2.5 rounds to the even value 2, and an out-of-range value throws
				// OverflowException.
				tmpObj.id = System.Convert.ToInt32(jo["id"]);
				tmpObj.eid = System.Convert.ToInt32(jo["eid"]);
				// exp is the only optional key here; when it is missing, exp stays 0 and reading
				// goes on to cid.
				if(jo.ContainsKey("exp"))
					tmpObj.exp = System.Convert.ToInt32(jo["exp"]);
				tmpObj.cid = System.Convert.ToInt32(jo["cid"]);
				tmpObj.ph_atk = System.Convert.ToInt32(jo["ph_atk"]);
				tmpObj.mg_atk = System.Convert.ToInt32(jo["mg_atk"]);
				tmpObj.ph_def = System.Convert.ToInt32(jo["ph_def"]);
				tmpObj.mg_def = System.Convert.ToInt32(jo["mg_def"]);
				tmpObj.hp = System.Convert.ToInt32(jo["hp"]);
				tmpObj.ph_atk_ehc = System.Convert.ToInt32(jo["ph_atk_ehc"]);
				tmpObj.mg_atk_ehc = System.Convert.ToInt32(jo["mg_atk_ehc"]);
				tmpObj.ph_def_ehc = System.Convert.ToInt32(jo["ph_def_ehc"]);
				tmpObj.mg_def_ehc = System.Convert.ToInt32(jo["mg_def_ehc"]);
				tmpObj.hp_ehc = System.Convert.ToInt32(jo["hp_ehc"]);
				tmpObj.skill_ehc = System.Convert.ToInt32(jo["skill_ehc"]);
				tmpObj.team_index = System.Convert.ToInt32(jo["team_index"]);
				tmpObj.level = System.Convert.ToInt32(jo["level"]);
			}
			catch(Exception ex){
				// For example, if "cid" fails, id, eid and exp keep their values and every field
				// from cid on is 0.
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

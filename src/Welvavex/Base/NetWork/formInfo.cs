/*
 * Converts a layout record of twenty-one integer fields to and from a JsonObject with keys equal
 * to the field names. playerArenaRank and playerDetailShow call Parse once per element of their
 * "npcForms" arrays. Parse assigns fields in declaration order inside one try. A failing key ends
 * the reading and leaves every later field at 0, and the caller still receives the object.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class formInfo
    {
        public int team_type;
        public int team_shape;
        public int member_num;
        public int pos_x;
        public int pos_y;
        public int pos_z;
        public int hero_id;
        public int army_id;
        public int card_id;
        public int suits;
        public int num;
        public int level;
        public int quality;
        public int grade;
        public int hero_pos_x;
        public int hero_pos_y;
        public int hero_pos_z;
        public int status;
        public int wave;
        public int star;
        public int show_type;

        public formInfo()
        {
            // do nothing 
        }


        /// <summary>
        /// Emits every field, star included, so a star that Parse skipped is sent as 0.
        /// </summary>
        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("team_type", team_type);
            json.Add("team_shape", team_shape);
            json.Add("member_num", member_num);
            json.Add("pos_x", pos_x);
            json.Add("pos_y", pos_y);
            json.Add("pos_z", pos_z);
            json.Add("hero_id", hero_id);
            json.Add("army_id", army_id);
            json.Add("card_id", card_id);
            json.Add("suits", suits);
            json.Add("num", num);
            json.Add("level", level);
            json.Add("quality", quality);
            json.Add("grade", grade);
            json.Add("hero_pos_x", hero_pos_x);
            json.Add("hero_pos_y", hero_pos_y);
            json.Add("hero_pos_z", hero_pos_z);
            json.Add("status", status);
            json.Add("wave", wave);
            json.Add("star", star);
            json.Add("show_type", show_type);
            
            return json;
        }
        public static formInfo Parse(JsonObject jo)
        {
			formInfo tmpObj = new formInfo();
			try{
				// Every key except "star" is read unconditionally; a failure here throws and skips
				// the rest of the block.
				tmpObj.team_type = System.Convert.ToInt32(jo["team_type"]);
				tmpObj.team_shape = System.Convert.ToInt32(jo["team_shape"]);
				tmpObj.member_num = System.Convert.ToInt32(jo["member_num"]);
				tmpObj.pos_x = System.Convert.ToInt32(jo["pos_x"]);
				tmpObj.pos_y = System.Convert.ToInt32(jo["pos_y"]);
				tmpObj.pos_z = System.Convert.ToInt32(jo["pos_z"]);
				tmpObj.hero_id = System.Convert.ToInt32(jo["hero_id"]);
				tmpObj.army_id = System.Convert.ToInt32(jo["army_id"]);
				tmpObj.card_id = System.Convert.ToInt32(jo["card_id"]);
				tmpObj.suits = System.Convert.ToInt32(jo["suits"]);
				tmpObj.num = System.Convert.ToInt32(jo["num"]);
				tmpObj.level = System.Convert.ToInt32(jo["level"]);
				tmpObj.quality = System.Convert.ToInt32(jo["quality"]);
				tmpObj.grade = System.Convert.ToInt32(jo["grade"]);
				tmpObj.hero_pos_x = System.Convert.ToInt32(jo["hero_pos_x"]);
				tmpObj.hero_pos_y = System.Convert.ToInt32(jo["hero_pos_y"]);
				tmpObj.hero_pos_z = System.Convert.ToInt32(jo["hero_pos_z"]);
				tmpObj.status = System.Convert.ToInt32(jo["status"]);
				tmpObj.wave = System.Convert.ToInt32(jo["wave"]);
				// star is optional; when the key is absent it keeps its default 0 and show_type is
				// still read.
				if(jo.ContainsKey("star"))
					tmpObj.star = System.Convert.ToInt32(jo["star"]);
				// show_type is read last, so a star value that is present but not convertible
				// leaves show_type at 0 as well.
				tmpObj.show_type = System.Convert.ToInt32(jo["show_type"]);
			}
			catch(Exception ex){
				// The exception is logged and swallowed. A caller gets an object either way and
				// cannot tell a full parse from a partial one by the return value.
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

/*
 * Converts a card record to and from a JsonObject: twenty-four integer fields plus an optional
 * gloryInfo object parsed by cardGloryInfo.Parse. playerArenaRank and playerDetailShow call Parse
 * for each element of their "cards" arrays. Parse reads keys in declaration order inside one try.
 * The first failing key stops reading, and the object is returned with the remaining fields at
 * their defaults.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class playerCard
    {
        public int card_id;
        public int quality;
        public int grade;
        public int hero_id;
        public int army_id;
        public int used_by;
        public int level;
        public int grade_exp;
        public int member_num;
        public int ph_atk;
        public int mg_atk;
        public int ph_def;
        public int mg_def;
        public int hp;
        public int am_ph_atk;
        public int am_mg_atk;
        public int am_ph_def;
        public int am_mg_def;
        public int am_hp;
        public int force;
        public int soul_num;
        public int has_card;
        public int star;
        public cardGloryInfo gloryInfo;
        public int id;

        public playerCard()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("card_id", card_id);
            json.Add("quality", quality);
            json.Add("grade", grade);
            json.Add("hero_id", hero_id);
            json.Add("army_id", army_id);
            json.Add("used_by", used_by);
            json.Add("level", level);
            json.Add("grade_exp", grade_exp);
            json.Add("member_num", member_num);
            json.Add("ph_atk", ph_atk);
            json.Add("mg_atk", mg_atk);
            json.Add("ph_def", ph_def);
            json.Add("mg_def", mg_def);
            json.Add("hp", hp);
            json.Add("am_ph_atk", am_ph_atk);
            json.Add("am_mg_atk", am_mg_atk);
            json.Add("am_ph_def", am_ph_def);
            json.Add("am_mg_def", am_mg_def);
            json.Add("am_hp", am_hp);
            json.Add("force", force);
            json.Add("soul_num", soul_num);
            json.Add("has_card", has_card);
            json.Add("star", star);
            // gloryInfo is stored as the object reference itself, or as null when Parse found no
            // such key.
            json.Add("gloryInfo", gloryInfo);
            json.Add("id", id);
            
            return json;
        }
        public static playerCard Parse(JsonObject jo)
        {
			playerCard tmpObj = new playerCard();
			try{
				// Every integer key is read unconditionally, "star" included, whereas formInfo
				// treats star as optional.
				tmpObj.card_id = System.Convert.ToInt32(jo["card_id"]);
				tmpObj.quality = System.Convert.ToInt32(jo["quality"]);
				tmpObj.grade = System.Convert.ToInt32(jo["grade"]);
				tmpObj.hero_id = System.Convert.ToInt32(jo["hero_id"]);
				tmpObj.army_id = System.Convert.ToInt32(jo["army_id"]);
				tmpObj.used_by = System.Convert.ToInt32(jo["used_by"]);
				tmpObj.level = System.Convert.ToInt32(jo["level"]);
				tmpObj.grade_exp = System.Convert.ToInt32(jo["grade_exp"]);
				tmpObj.member_num = System.Convert.ToInt32(jo["member_num"]);
				tmpObj.ph_atk = System.Convert.ToInt32(jo["ph_atk"]);
				tmpObj.mg_atk = System.Convert.ToInt32(jo["mg_atk"]);
				tmpObj.ph_def = System.Convert.ToInt32(jo["ph_def"]);
				tmpObj.mg_def = System.Convert.ToInt32(jo["mg_def"]);
				tmpObj.hp = System.Convert.ToInt32(jo["hp"]);
				tmpObj.am_ph_atk = System.Convert.ToInt32(jo["am_ph_atk"]);
				tmpObj.am_mg_atk = System.Convert.ToInt32(jo["am_mg_atk"]);
				tmpObj.am_ph_def = System.Convert.ToInt32(jo["am_ph_def"]);
				tmpObj.am_mg_def = System.Convert.ToInt32(jo["am_mg_def"]);
				tmpObj.am_hp = System.Convert.ToInt32(jo["am_hp"]);
				tmpObj.force = System.Convert.ToInt32(jo["force"]);
				tmpObj.soul_num = System.Convert.ToInt32(jo["soul_num"]);
				tmpObj.has_card = System.Convert.ToInt32(jo["has_card"]);
				tmpObj.star = System.Convert.ToInt32(jo["star"]);
				// gloryInfo is the only optional key; when it is absent the field stays null and
				// parsing goes on to id.
				if(jo.ContainsKey("gloryInfo"))
				{
					// A non-object value becomes null through the as cast before it reaches
					// cardGloryInfo.Parse.
					var gloryInfo = jo["gloryInfo"] as JsonObject;
					tmpObj.gloryInfo = cardGloryInfo.Parse(gloryInfo);
				}//end if
				// id is read last, after gloryInfo, so any earlier failure leaves id at 0 even
				// when the "id" key is present.
				tmpObj.id = System.Convert.ToInt32(jo["id"]);
			}
			catch(Exception ex){
				// A "level" value of 7.5 rounds to 8 in Convert.ToInt32 and parsing continues. A
				// level of "abc" throws FormatException and leaves level through id at their
				// defaults.
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

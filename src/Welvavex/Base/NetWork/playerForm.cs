/*
 * Converts a twelve-field integer record to and from a JsonObject with keys equal to the field
 * names. playerArenaRank and playerDetailShow parse each element of their "form" arrays with it.
 * Every key is read unconditionally, in declaration order.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class playerForm
    {
        public int form_id;
        public int team_type;
        public int card_id;
        public int team_shape;
        public int pos_x;
        public int pos_y;
        public int pos_z;
        public int hero_pos_x;
        public int hero_pos_y;
        public int hero_pos_z;
        public int status;
        public int idx;

        public playerForm()
        {
            // do nothing 
        }


        /// <summary>
        /// Writes the fields under the same keys Parse reads, so a round trip through toJsonObject
        /// and Parse keeps all twelve values.
        /// </summary>
        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("form_id", form_id);
            json.Add("team_type", team_type);
            json.Add("card_id", card_id);
            json.Add("team_shape", team_shape);
            json.Add("pos_x", pos_x);
            json.Add("pos_y", pos_y);
            json.Add("pos_z", pos_z);
            json.Add("hero_pos_x", hero_pos_x);
            json.Add("hero_pos_y", hero_pos_y);
            json.Add("hero_pos_z", hero_pos_z);
            json.Add("status", status);
            json.Add("idx", idx);
            
            return json;
        }
        public static playerForm Parse(JsonObject jo)
        {
			playerForm tmpObj = new playerForm();
			try{
				tmpObj.form_id = System.Convert.ToInt32(jo["form_id"]);
				tmpObj.team_type = System.Convert.ToInt32(jo["team_type"]);
				tmpObj.card_id = System.Convert.ToInt32(jo["card_id"]);
				tmpObj.team_shape = System.Convert.ToInt32(jo["team_shape"]);
				tmpObj.pos_x = System.Convert.ToInt32(jo["pos_x"]);
				tmpObj.pos_y = System.Convert.ToInt32(jo["pos_y"]);
				tmpObj.pos_z = System.Convert.ToInt32(jo["pos_z"]);
				tmpObj.hero_pos_x = System.Convert.ToInt32(jo["hero_pos_x"]);
				tmpObj.hero_pos_y = System.Convert.ToInt32(jo["hero_pos_y"]);
				tmpObj.hero_pos_z = System.Convert.ToInt32(jo["hero_pos_z"]);
				tmpObj.status = System.Convert.ToInt32(jo["status"]);
				tmpObj.idx = System.Convert.ToInt32(jo["idx"]);
			}
			catch(Exception ex){
				// On the first failing key the catch logs it and the method returns what it has. A
				// bad "pos_y", for example, keeps form_id through pos_x and leaves pos_y through
				// idx at 0.
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

/*
 * Builds a player profile from a JsonObject in order: scalar keys first, then the "cards", "form"
 * and "npcForms" arrays, then level, unionName and vip. Each array element is parsed by
 * playerCard.Parse, playerForm.Parse or formInfo.Parse. Each nested Parse has its own catch, so a
 * bad field inside one card affects only that card. A non-object element, by contrast, throws here
 * and stops the outer parse.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class playerDetailShow
    {
        public string player_id;
        public int force;
        public int show_card_id;
        public string player_name;
        /// <summary>
        /// Lists start empty, so absent arrays leave them empty rather than null.
        /// </summary>
        public List<playerCard> cards = new List<playerCard>();
        public List<playerForm> form = new List<playerForm>();
        public List<formInfo> npcForms = new List<formInfo>();
        public int level;
        public string unionName;
        public int vip;

        public playerDetailShow()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("player_id", player_id);
            json.Add("force", force);
            json.Add("show_card_id", show_card_id);
            json.Add("player_name", player_name);
            json.Add("cards", cards);
            json.Add("form", form);
            json.Add("npcForms", npcForms);
            json.Add("level", level);
            json.Add("unionName", unionName);
            json.Add("vip", vip);
            
            return json;
        }
        public static playerDetailShow Parse(JsonObject jo)
        {
			playerDetailShow tmpObj = new playerDetailShow();
			try{
				// player_id, force, show_card_id, player_name and level are read unconditionally;
				// the arrays, unionName and vip may be absent.
				tmpObj.player_id = (jo["player_id"] as string);
				tmpObj.force = System.Convert.ToInt32(jo["force"]);
				tmpObj.show_card_id = System.Convert.ToInt32(jo["show_card_id"]);
				tmpObj.player_name = (jo["player_name"] as string);
				if(jo.ContainsKey("cards"))
				{
					var arraycards = jo["cards"] as List<object>;
					foreach(var i in arraycards)
					{
						var obj = (JsonObject)i;
						tmpObj.cards.Add(playerCard.Parse(obj));
					}//end foreach
				}//end if
				if(jo.ContainsKey("form"))
				{
					var arrayform = jo["form"] as List<object>;
					foreach(var i in arrayform)
					{
						var obj = (JsonObject)i;
						tmpObj.form.Add(playerForm.Parse(obj));
					}//end foreach
				}//end if
				if(jo.ContainsKey("npcForms"))
				{
					var arraynpcForms = jo["npcForms"] as List<object>;
					foreach(var i in arraynpcForms)
					{
						var obj = (JsonObject)i;
						tmpObj.npcForms.Add(formInfo.Parse(obj));
					}//end foreach
				}//end if
				// level is read after the arrays. A failure in an array loop, such as a non-object
				// element, therefore leaves level, unionName and vip at their defaults.
				tmpObj.level = System.Convert.ToInt32(jo["level"]);
				if(jo.ContainsKey("unionName"))
					tmpObj.unionName = (jo["unionName"] as string);
				if(jo.ContainsKey("vip"))
					tmpObj.vip = System.Convert.ToInt32(jo["vip"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

/*
 * Builds a ranking entry that nests other records. Parse reads the scalar keys, then hands
 * "building" to playerBuilding.Parse. It passes each element of its four arrays to
 * playerCard.Parse, formInfo.Parse, playerForm.Parse or bufInfo.Parse. The playerBuilding,
 * playerCard, formInfo and playerForm Parse methods catch their own errors. A failure in this
 * method's own steps, such as a non-object array element, stops everything after it. toJsonObject
 * puts the nested objects and lists in as they are, without calling their toJsonObject.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class playerArenaRank
    {
        public string playerID;
        public string playerName;
        public string force;
        public int show_card_id;
        public string rank;
        public string mr;
        public int level;
        public playerBuilding building;
        /// <summary>
        /// The four lists start empty, so a missing array key leaves an empty list, never null.
        /// </summary>
        public List<playerCard> cards = new List<playerCard>();
        public List<formInfo> npcForms = new List<formInfo>();
        public List<playerForm> form = new List<playerForm>();
        public List<bufInfo> eqptsBuf = new List<bufInfo>();

        public playerArenaRank()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("playerID", playerID);
            json.Add("playerName", playerName);
            json.Add("force", force);
            json.Add("show_card_id", show_card_id);
            json.Add("rank", rank);
            json.Add("mr", mr);
            json.Add("level", level);
            json.Add("building", building);
            json.Add("cards", cards);
            json.Add("npcForms", npcForms);
            json.Add("form", form);
            json.Add("eqptsBuf", eqptsBuf);
            
            return json;
        }
        public static playerArenaRank Parse(JsonObject jo)
        {
			playerArenaRank tmpObj = new playerArenaRank();
			try{
				// Only "playerID" and "mr" are read without a ContainsKey check; every other key
				// may be absent.
				tmpObj.playerID = (jo["playerID"] as string);
				if(jo.ContainsKey("playerName"))
					tmpObj.playerName = (jo["playerName"] as string);
				if(jo.ContainsKey("force"))
					tmpObj.force = (jo["force"] as string);
				if(jo.ContainsKey("show_card_id"))
					tmpObj.show_card_id = System.Convert.ToInt32(jo["show_card_id"]);
				if(jo.ContainsKey("rank"))
					tmpObj.rank = (jo["rank"] as string);
				tmpObj.mr = (jo["mr"] as string);
				if(jo.ContainsKey("level"))
					tmpObj.level = System.Convert.ToInt32(jo["level"]);
				if(jo.ContainsKey("building"))
				{
					// If "building" holds a non-object, the as cast passes null to
					// playerBuilding.Parse. Its first read then throws inside its own try, and it
					// returns a building with all fields 0.
					var building = jo["building"] as JsonObject;
					tmpObj.building = playerBuilding.Parse(building);
				}//end if
				if(jo.ContainsKey("cards"))
				{
					var arraycards = jo["cards"] as List<object>;
					foreach(var i in arraycards)
					{
						// This is a direct cast, unlike the as casts. A non-object element throws
						// InvalidCastException here, which ends the parse and leaves the later
						// arrays empty.
						var obj = (JsonObject)i;
						tmpObj.cards.Add(playerCard.Parse(obj));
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
				if(jo.ContainsKey("form"))
				{
					var arrayform = jo["form"] as List<object>;
					foreach(var i in arrayform)
					{
						var obj = (JsonObject)i;
						tmpObj.form.Add(playerForm.Parse(obj));
					}//end foreach
				}//end if
				if(jo.ContainsKey("eqptsBuf"))
				{
					var arrayeqptsBuf = jo["eqptsBuf"] as List<object>;
					foreach(var i in arrayeqptsBuf)
					{
						var obj = (JsonObject)i;
						tmpObj.eqptsBuf.Add(bufInfo.Parse(obj));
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

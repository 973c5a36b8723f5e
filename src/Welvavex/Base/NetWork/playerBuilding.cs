/*
 * Carries seven integer fields between an object and a JsonObject under keys equal to the field
 * names. playerArenaRank.Parse uses this Parse for its "building" entry.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class playerBuilding
    {
        public int kind;
        public int level;
        public int attack;
        public int health;
        public int defense;
        public int exp;
        public int force;

        public playerBuilding()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("kind", kind);
            json.Add("level", level);
            json.Add("attack", attack);
            json.Add("health", health);
            json.Add("defense", defense);
            json.Add("exp", exp);
            json.Add("force", force);
            
            return json;
        }
        public static playerBuilding Parse(JsonObject jo)
        {
			playerBuilding tmpObj = new playerBuilding();
			try{
				// Every key is read in declaration order, and the first failure leaves that field
				// and all later ones at 0. A bad "health", for instance, keeps kind, level and
				// attack. Called with null, the first read throws and the catch returns an
				// all-zero building.
				tmpObj.kind = System.Convert.ToInt32(jo["kind"]);
				tmpObj.level = System.Convert.ToInt32(jo["level"]);
				tmpObj.attack = System.Convert.ToInt32(jo["attack"]);
				tmpObj.health = System.Convert.ToInt32(jo["health"]);
				tmpObj.defense = System.Convert.ToInt32(jo["defense"]);
				tmpObj.exp = System.Convert.ToInt32(jo["exp"]);
				tmpObj.force = System.Convert.ToInt32(jo["force"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

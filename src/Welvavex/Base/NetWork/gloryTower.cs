/*
 * Moves three integer fields, hp, defence and attack, to and from a JsonObject under keys equal to
 * their names.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class gloryTower
    {
        public int hp;
        public int defence;
        public int attack;

        public gloryTower()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("hp", hp);
            json.Add("defence", defence);
            json.Add("attack", attack);
            
            return json;
        }
        public static gloryTower Parse(JsonObject jo)
        {
			gloryTower tmpObj = new gloryTower();
			try{
				// All three keys are read unconditionally. A failure on "defence" leaves hp set
				// and defence and attack at 0, after the catch logs it.
				tmpObj.hp = System.Convert.ToInt32(jo["hp"]);
				tmpObj.defence = System.Convert.ToInt32(jo["defence"]);
				tmpObj.attack = System.Convert.ToInt32(jo["attack"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

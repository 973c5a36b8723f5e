/*
 * Carries four integer settings between an object and a JsonObject, each under a key equal to its
 * field name.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class gameConfig
    {
        public int vip;
        public int purchase;
        public int coupon;
        public int broadcast;

        public gameConfig()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("vip", vip);
            json.Add("purchase", purchase);
            json.Add("coupon", coupon);
            json.Add("broadcast", broadcast);
            
            return json;
        }
        public static gameConfig Parse(JsonObject jo)
        {
			gameConfig tmpObj = new gameConfig();
			try{
				// All four keys are read in the order vip, purchase, coupon, broadcast. If
				// "coupon" fails, for instance, vip and purchase are kept, while coupon and
				// broadcast stay 0.
				tmpObj.vip = System.Convert.ToInt32(jo["vip"]);
				tmpObj.purchase = System.Convert.ToInt32(jo["purchase"]);
				tmpObj.coupon = System.Convert.ToInt32(jo["coupon"]);
				tmpObj.broadcast = System.Convert.ToInt32(jo["broadcast"]);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

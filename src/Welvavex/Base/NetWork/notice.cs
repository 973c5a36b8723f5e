/*
 * Carries a record of two integers and three strings between an object and a JsonObject, with keys
 * matching the field names.
 */
using System;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    public class notice
    {
        public int noticeType;
        public string title;
        public string content;
        public int newFlag;
        public string active;

        public notice()
        {
            // do nothing 
        }


        public JsonObject toJsonObject()
        {
            JsonObject json = new JsonObject();
            json.Add("noticeType", noticeType);
            json.Add("title", title);
            json.Add("content", content);
            json.Add("newFlag", newFlag);
            json.Add("active", active);
            
            return json;
        }
        public static notice Parse(JsonObject jo)
        {
			notice tmpObj = new notice();
			try{
				tmpObj.noticeType = System.Convert.ToInt32(jo["noticeType"]);
				// title and content become null, without an exception, when their values are not
				// strings.
				tmpObj.title = (jo["title"] as string);
				tmpObj.content = (jo["content"] as string);
				tmpObj.newFlag = System.Convert.ToInt32(jo["newFlag"]);
				// active is the only optional key; when it is absent it stays null, and
				// toJsonObject then writes null under "active".
				if(jo.ContainsKey("active"))
					tmpObj.active = (jo["active"] as string);
			}
			catch(Exception ex){
				Logger.LogError("TOC Parse exception  " + ex.ToString());
			}
			return tmpObj;
		}
    }
}

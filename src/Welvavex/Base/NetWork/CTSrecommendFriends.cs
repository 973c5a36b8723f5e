/*
 * Asks the friend handler for recommended friends; no parameters, so the payload is an empty
 * object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSrecommendFriends:CTSObject
	{
		//no param
		public CTSrecommendFriends():base("backend.friendHandler.recommendFriends"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

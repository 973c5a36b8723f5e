/*
 * Friend list request with no parameters; SerializeObject returns an empty object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSlistFriends:CTSObject
	{
		//no param
		public CTSlistFriends():base("backend.friendHandler.listFriends"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

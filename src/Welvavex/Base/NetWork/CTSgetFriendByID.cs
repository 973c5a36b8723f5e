/*
 * Friend lookup by numeric id; unlike the string player ids used by other friend requests, userId
 * is an unsigned integer and is serialized as one.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetFriendByID:CTSObject
	{
		private uint userId;  //好友ID
		public CTSgetFriendByID():base("backend.friendHandler.getFriendByID"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("userId", userId);
			return data;
		}
		
		public uint UserId {
			get { return userId; }
			set { userId = value; }
		}
	}
}

/*
 * Declines a friend request from the player named by a string id, which SerializeObject sends
 * under playerId even when null.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSrefuseFriendRequest:CTSObject
	{
		private string playerId;  //玩家ID
		public CTSrefuseFriendRequest():base("backend.friendHandler.refuseFriendRequest"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("playerId", playerId);
			return data;
		}
		
		public string PlayerId {
			get { return playerId; }
			set { playerId = value; }
		}
	}
}

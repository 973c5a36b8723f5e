/*
 * Sends energy to a friend, named by a string player id that SerializeObject writes unchanged
 * under playerId.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgiftEnergy:CTSObject
	{
		private string playerId;  //玩家ID
		public CTSgiftEnergy():base("backend.friendHandler.giftEnergy"){
			
			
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

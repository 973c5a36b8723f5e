/*
 * Friend search by nickname: PlayerName is stored as given and serialized under playerName.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetFriendByNickname:CTSObject
	{
		private string playerName;  //玩家昵称
		public CTSgetFriendByNickname():base("backend.friendHandler.getFriendByNickname"){
			
			
		}
		
		/// <summary>
		/// The name is added even when null or empty; no trimming or empty check is done here.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("playerName", playerName);
			return data;
		}
		
		public string PlayerName {
			get { return playerName; }
			set { playerName = value; }
		}
	}
}

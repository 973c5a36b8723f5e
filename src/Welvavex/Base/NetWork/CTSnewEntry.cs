/*
 * Character creation request on the connector route: server id and player name are sent on every
 * call, and a status string is added only when set.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSnewEntry:CTSObject
	{
		private int serverid;  //所在服务器id，前两位为类型
		private string playerName;  //玩家昵称
		private string status;  //点击创建角色/跳过时传的状态（tap/skip）
		public CTSnewEntry():base("connector.loginHandler.newEntry"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("serverid", serverid);
			data.Add("playerName", playerName);
			// A null or empty status keeps the key out of the payload entirely, so no status field
			// appears rather than an empty one.
			if(!string.IsNullOrEmpty(status)){
				data.Add("status", status);
			}
			return data;
		}
		
		public int Serverid {
			get { return serverid; }
			set { serverid = value; }
		}
		
		public string PlayerName {
			get { return playerName; }
			set { playerName = value; }
		}
		
		public string Status {
			get { return status; }
			set { status = value; }
		}
	}
}

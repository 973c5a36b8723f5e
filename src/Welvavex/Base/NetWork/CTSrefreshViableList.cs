/*
 * Arena opponent list request: the player's current rank and a refresh flag are both sent as
 * integers on the arena route.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSrefreshViableList:CTSObject
	{
		private int rank;  //当前名次
		private int refresh;  //0:不刷新, 1:刷新
		public CTSrefreshViableList():base("backend.arenaHandler.refreshViableList"){
			
			
		}
		
		/// <summary>
		/// refresh is not limited to 0 or 1 here; any integer set through Refresh is passed through
		/// as is.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("rank", rank);
			data.Add("refresh", refresh);
			return data;
		}
		
		public int Rank {
			get { return rank; }
			set { rank = value; }
		}
		
		public int Refresh {
			get { return refresh; }
			set { refresh = value; }
		}
	}
}

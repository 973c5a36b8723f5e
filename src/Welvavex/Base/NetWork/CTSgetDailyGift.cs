/*
 * Claims a daily-task gift; the request carries one integer, dailyID, which SerializeObject places
 * under the key of the same name.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetDailyGift:CTSObject
	{
		private int dailyID;  //每日任务的ID
		public CTSgetDailyGift():base("backend.homeHandler.getDailyGift"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("dailyID", dailyID);
			return data;
		}
		
		public int DailyID {
			get { return dailyID; }
			set { dailyID = value; }
		}
	}
}

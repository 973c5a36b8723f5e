/*
 * Claims a mission reward; the mission is named only by missionID, which SerializeObject writes as
 * a single integer key.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetMissionGift:CTSObject
	{
		private int missionID;  //任务的id，方便通讯传输
		public CTSgetMissionGift():base("backend.homeHandler.getMissionGift"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("missionID", missionID);
			return data;
		}
		
		public int MissionID {
			get { return missionID; }
			set { missionID = value; }
		}
	}
}

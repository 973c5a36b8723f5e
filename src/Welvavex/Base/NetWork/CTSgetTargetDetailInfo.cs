/*
 * Home handler request for another player's detailed info; the target id is a string and is added
 * to the payload even if null.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetTargetDetailInfo:CTSObject
	{
		private string targetID;  //别人的ID
		public CTSgetTargetDetailInfo():base("backend.homeHandler.getTargetDetailInfo"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("targetID", targetID);
			return data;
		}
		
		public string TargetID {
			get { return targetID; }
			set { targetID = value; }
		}
	}
}

/*
 * Arena version of the detail request: the same string targetID field and key, but sent on the
 * arena handler route.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetTargetInfo:CTSObject
	{
		private string targetID;  //别人的ID
		public CTSgetTargetInfo():base("backend.arenaHandler.getTargetInfo"){
			
			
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

/*
 * Claims a glory stage's box reward; SerializeObject sends only the gloryStageID set through
 * GloryStageID, which is 0 if never assigned.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgainBoxReward:CTSObject
	{
		private int gloryStageID;  //关卡Id
		public CTSgainBoxReward():base("backend.gloryHandler.gainBoxReward"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("gloryStageID", gloryStageID);
			return data;
		}
		
		public int GloryStageID {
			get { return gloryStageID; }
			set { gloryStageID = value; }
		}
	}
}

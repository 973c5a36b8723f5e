/*
 * Fetches information about one glory stage; GloryStageID is the only input and is serialized
 * under gloryStageID.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetStageInfo:CTSObject
	{
		private int gloryStageID;  //英雄关卡ID
		public CTSgetStageInfo():base("backend.gloryHandler.getStageInfo"){
			
			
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

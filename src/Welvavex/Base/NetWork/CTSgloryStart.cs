/*
 * Starts a glory stage fight, sending only the stage id; the gloryEnd request uses the same
 * gloryStageID key.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgloryStart:CTSObject
	{
		private int gloryStageID;  //关卡Id
		public CTSgloryStart():base("backend.gloryHandler.gloryStart"){
			
			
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

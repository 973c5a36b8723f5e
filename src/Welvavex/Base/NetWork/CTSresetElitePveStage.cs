/*
 * Resets an elite PvE stage, picked by its stage index; that single integer is the whole payload.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSresetElitePveStage:CTSObject
	{
		private int stageID;  //关卡索引
		public CTSresetElitePveStage():base("backend.mapHandler.resetElitePveStage"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("stageID", stageID);
			return data;
		}
		
		public int StageID {
			get { return stageID; }
			set { stageID = value; }
		}
	}
}

/*
 * Refreshes a PvP stage on the map handler; only the stage index is sent, with no map id, unlike
 * the PvP start request.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSrefreshPvpStage:CTSObject
	{
		private int stageID;  //关卡索引
		public CTSrefreshPvpStage():base("backend.mapHandler.refreshPvpStage"){
			
			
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

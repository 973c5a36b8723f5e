/*
 * Single-stage gather request: map id, stage id and gathered quantity sit in private fields, are
 * set through read/write properties, and are written by SerializeObject as three integer keys for
 * the mapHandler route.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgatherStage:CTSObject
	{
		private int mapID;  //地图id
		private int stageID;  //采集关卡的id
		private int quantity;  //采集的数量
		public CTSgatherStage():base("backend.mapHandler.gatherStage"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("mapID", mapID);
			data.Add("stageID", stageID);
			data.Add("quantity", quantity);
			return data;
		}
		
		public int MapID {
			get { return mapID; }
			set { mapID = value; }
		}
		
		public int StageID {
			get { return stageID; }
			set { stageID = value; }
		}
		
		public int Quantity {
			get { return quantity; }
			set { quantity = value; }
		}
	}
}

/*
 * Begins a PvP stage on the map handler, sending map id and stage index as integers; unlike the
 * PvE start, no reinforcement id is included.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSpvpStart:CTSObject
	{
		private int mapID;  //地图ID
		private int stageID;  //关卡索引
		public CTSpvpStart():base("backend.mapHandler.pvpStart"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("mapID", mapID);
			data.Add("stageID", stageID);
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
	}
}

/*
 * Begins a PvE stage: map and stage ids plus the string id of a chosen reinforcement are sent to
 * the map handler.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSpveStart:CTSObject
	{
		private int mapID;  //地图ID
		private int stageID;  //关卡索引
		private string reinforceID;  //援军ID
		public CTSpveStart():base("backend.mapHandler.pveStart"){
			
			
		}
		
		/// <summary>
		/// reinforceID is added even when null, so a start without a helper still carries the key
		/// with a null value.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("mapID", mapID);
			data.Add("stageID", stageID);
			data.Add("reinforceID", reinforceID);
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
		
		public string ReinforceID {
			get { return reinforceID; }
			set { reinforceID = value; }
		}
	}
}

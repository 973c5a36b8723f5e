/*
 * Reports a PvP stage result with map id, stage index and an integer outcome code.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSpvpEnd:CTSObject
	{
		private int mapID;  //地图ID
		private int stageID;  //关卡索引
		private int result;  //战斗结果，1勝，2負
		public CTSpvpEnd():base("backend.mapHandler.pvpEnd"){
			
			
		}
		
		/// <summary>
		/// The listed result codes start at 1, so the default 0 is neither outcome; the value is
		/// sent exactly as set.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("mapID", mapID);
			data.Add("stageID", stageID);
			data.Add("result", result);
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
		
		public int Result {
			get { return result; }
			set { result = value; }
		}
	}
}

/*
 * Reports a finished PvE stage with map id, stage index and star rating, serialized as three
 * integers.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSpveEnd:CTSObject
	{
		private int mapID;  //地图ID
		private int stageID;  //关卡索引
		private int stars;  //评价星数(胜利的星数)，如果为0或失败则按战斗失败处理
		public CTSpveEnd():base("backend.mapHandler.pveEnd"){
			
			
		}
		
		/// <summary>
		/// There is no separate result field; the star count alone carries the outcome, so leaving
		/// Stars at 0 reports a loss.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("mapID", mapID);
			data.Add("stageID", stageID);
			data.Add("stars", stars);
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
		
		public int Stars {
			get { return stars; }
			set { stars = value; }
		}
	}
}

/*
 * Claims a map reward box: the map, the difficulty level and the box index together pick the box,
 * and SerializeObject sends all three as integers.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetMapReward:CTSObject
	{
		private int mapID;  //地图id
		private int difficult;  //难度
		private int boxIndex;  //奖励宝箱的索引
		public CTSgetMapReward():base("backend.mapHandler.getMapReward"){
			
			
		}
		
		/// <summary>
		/// All three keys go out on every call; the difficulty key is the literal string difficult,
		/// the same as the field name.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("mapID", mapID);
			data.Add("difficult", difficult);
			data.Add("boxIndex", boxIndex);
			return data;
		}
		
		public int MapID {
			get { return mapID; }
			set { mapID = value; }
		}
		
		public int Difficult {
			get { return difficult; }
			set { difficult = value; }
		}
		
		public int BoxIndex {
			get { return boxIndex; }
			set { boxIndex = value; }
		}
	}
}

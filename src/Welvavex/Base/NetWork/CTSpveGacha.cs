/*
 * Post-stage PvE card pick: map id and stage index locate the stage, and clickIndex names the
 * chosen cell.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSpveGacha:CTSObject
	{
		private int mapID;  //地图ID
		private int stageID;  //关卡索引
		private int clickIndex;  //选中的格子的索引, 取值范围[0, 4]
		public CTSpveGacha():base("backend.mapHandler.pveGacha"){
			
			
		}
		
		/// <summary>
		/// The three integers are added unconditionally, so an unset clickIndex sends the first
		/// cell, 0.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("mapID", mapID);
			data.Add("stageID", stageID);
			data.Add("clickIndex", clickIndex);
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
		
		public int ClickIndex {
			get { return clickIndex; }
			set { clickIndex = value; }
		}
	}
}

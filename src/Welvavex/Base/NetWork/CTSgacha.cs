/*
 * Gacha draw request: the caller sets ClickIndex and GachaType, then SerializeObject writes both
 * as integer keys for the gachaHandler route.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgacha:CTSObject
	{
		private int clickIndex;  //选中的格子的索引,取值范围[0, 4]
		private int gachaType;  //抽卡类型, 0:銅抽 1:鋼抽 2:金剛石抽
		public CTSgacha():base("backend.gachaHandler.gacha"){
			
			
		}
		
		/// <summary>
		/// Both keys are written on every call, so unset fields go out as 0, which the field
		/// comments give as the first cell and the lowest draw type.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("clickIndex", clickIndex);
			data.Add("gachaType", gachaType);
			return data;
		}
		
		public int ClickIndex {
			get { return clickIndex; }
			set { clickIndex = value; }
		}
		
		public int GachaType {
			get { return gachaType; }
			set { gachaType = value; }
		}
	}
}

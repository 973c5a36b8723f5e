/*
 * Gacha preview request: like the draw request it sends the clicked cell and the draw type, plus a
 * count of previews, all as integers for the peekGacha route.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSpeekGacha:CTSObject
	{
		private int clickIndex;  //选中的格子的索引,取值范围[0, 4]
		private int gachaType;  //抽卡类型, 0:銅抽 1:鋼抽 2:金剛石抽
		private int count;  //预览次数
		public CTSpeekGacha():base("backend.gachaHandler.peekGacha"){
			
			
		}
		
		/// <summary>
		/// All three keys are always present; defaults of 0 give the first cell and the first draw
		/// type with a count of 0.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("clickIndex", clickIndex);
			data.Add("gachaType", gachaType);
			data.Add("count", count);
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
		
		public int Count {
			get { return count; }
			set { count = value; }
		}
	}
}

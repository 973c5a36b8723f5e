/*
 * Opens a gacha preview for one draw type; only gachaType is sent, without the cell index and
 * count that the peekGacha request adds.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSpeekGachaStart:CTSObject
	{
		private int gachaType;  //抽卡类型, 0:銅抽 1:鋼抽 2:金剛石抽
		public CTSpeekGachaStart():base("backend.gachaHandler.peekGachaStart"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("gachaType", gachaType);
			return data;
		}
		
		public int GachaType {
			get { return gachaType; }
			set { gachaType = value; }
		}
	}
}

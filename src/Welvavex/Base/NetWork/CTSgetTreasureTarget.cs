/*
 * Equipment request keyed by a treasure chip id; SerializeObject emits that one integer, so the
 * route and this key are the whole message.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetTreasureTarget:CTSObject
	{
		private int treasureChipID;  //宝珠碎片的ID
		public CTSgetTreasureTarget():base("backend.equipmentHandler.getTreasureTarget"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("treasureChipID", treasureChipID);
			return data;
		}
		
		public int TreasureChipID {
			get { return treasureChipID; }
			set { treasureChipID = value; }
		}
	}
}

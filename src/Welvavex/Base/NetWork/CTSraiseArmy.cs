/*
 * Card handler raiseArmy request; the card is named by one integer sent under the key id.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSraiseArmy:CTSObject
	{
		private int id;  //卡牌ID
		public CTSraiseArmy():base("backend.cardHandler.raiseArmy"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("id", id);
			return data;
		}
		
		public int Id {
			get { return id; }
			set { id = value; }
		}
	}
}

/*
 * Card star-growth request; one integer is sent under the key target_id, which keeps the field's
 * underscore spelling.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgrowStar:CTSObject
	{
		private int target_id;  //投入孔雀Index
		public CTSgrowStar():base("backend.cardHandler.growStar"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("target_id", target_id);
			return data;
		}
		
		public int Target_id {
			get { return target_id; }
			set { target_id = value; }
		}
	}
}

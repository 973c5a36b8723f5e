/*
 * Fetches the mail list; this request has no fields and serializes to an empty object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetMail:CTSObject
	{
		//no param
		public CTSgetMail():base("backend.mailHandler.getMail"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

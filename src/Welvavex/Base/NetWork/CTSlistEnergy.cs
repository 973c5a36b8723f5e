/*
 * Friend handler request listing energy gifts; no fields, so the JSON payload is empty.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSlistEnergy:CTSObject
	{
		//no param
		public CTSlistEnergy():base("backend.friendHandler.listEnergy"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

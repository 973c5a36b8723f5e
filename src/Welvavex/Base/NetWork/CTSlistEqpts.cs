/*
 * Equipment list request; it has no parameters and serializes to an empty object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSlistEqpts:CTSObject
	{
		//no param
		public CTSlistEqpts():base("backend.equipmentHandler.listEqpts"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

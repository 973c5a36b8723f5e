/*
 * Map handler query for the valid activity types; it takes no input and serializes to an empty
 * object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetValidActivityType:CTSObject
	{
		//no param
		public CTSgetValidActivityType():base("backend.mapHandler.getValidActivityType"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

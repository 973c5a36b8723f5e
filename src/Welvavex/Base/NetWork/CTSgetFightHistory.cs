/*
 * Parameterless arena request for fight history; the constructor supplies the route and
 * SerializeObject returns an empty object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetFightHistory:CTSObject
	{
		//no param
		public CTSgetFightHistory():base("backend.arenaHandler.getFightHistory"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

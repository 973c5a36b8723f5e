/*
 * Arena resetFightValidTime request; it carries no parameters and serializes to an empty object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSresetFightValidTime:CTSObject
	{
		//no param
		public CTSresetFightValidTime():base("backend.arenaHandler.resetFightValidTime"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

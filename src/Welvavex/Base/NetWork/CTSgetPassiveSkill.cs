/*
 * Parameterless tower request for passive skills; the payload is an empty JSON object on every
 * call.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetPassiveSkill:CTSObject
	{
		//no param
		public CTSgetPassiveSkill():base("backend.towerHandler.getPassiveSkill"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

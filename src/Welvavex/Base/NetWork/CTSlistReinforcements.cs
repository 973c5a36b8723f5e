/*
 * Requests reinforcement candidates from the friend handler; it carries no data, so the payload is
 * empty.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSlistReinforcements:CTSObject
	{
		//no param
		public CTSlistReinforcements():base("backend.friendHandler.listReinforcements"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

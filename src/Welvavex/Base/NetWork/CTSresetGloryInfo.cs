/*
 * Resets glory info through the glory handler; no fields, so the serialized payload is empty.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSresetGloryInfo:CTSObject
	{
		//no param
		public CTSresetGloryInfo():base("backend.gloryHandler.resetGloryInfo"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

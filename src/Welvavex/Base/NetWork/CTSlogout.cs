/*
 * Connector logout request; it takes no parameters and sends an empty object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSlogout:CTSObject
	{
		//no param
		public CTSlogout():base("connector.loginHandler.logout"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

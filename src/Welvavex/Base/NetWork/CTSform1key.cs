/*
 * Builds the parameterless form1key card request: the route goes to the base class and the payload
 * stays an empty JSON object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSform1key:CTSObject
	{
		//no param
		public CTSform1key():base("backend.cardHandler.form1key"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

/*
 * Requests the glory ranking list; it has no parameters, so serialization gives an empty JSON
 * object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetGloryRankList:CTSObject
	{
		//no param
		public CTSgetGloryRankList():base("backend.gloryHandler.getGloryRankList"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

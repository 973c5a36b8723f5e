/*
 * Arena rank list request with no parameters; SerializeObject just returns a new empty object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetRankList:CTSObject
	{
		//no param
		public CTSgetRankList():base("backend.arenaHandler.getRankList"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			
			return data;
		}
		
		
	}
}

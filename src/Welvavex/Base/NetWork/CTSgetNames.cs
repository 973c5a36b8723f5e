/*
 * Connector login-stage request getNames, sending one integer server id; it goes to the connector
 * route rather than the backend handlers.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetNames:CTSObject
	{
		private int serverid;  //所在服务器id，前两位为类型
		public CTSgetNames():base("connector.loginHandler.getNames"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("serverid", serverid);
			return data;
		}
		
		public int Serverid {
			get { return serverid; }
			set { serverid = value; }
		}
	}
}

/*
 * Opens one PvP battle report through the mail handler, picking it by an integer message id sent
 * under id.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSreadPvpHistory:CTSObject
	{
		private int id;  //查看PVP历史战报， id为消息的唯一id
		public CTSreadPvpHistory():base("backend.mailHandler.readPvpHistory"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("id", id);
			return data;
		}
		
		public int Id {
			get { return id; }
			set { id = value; }
		}
	}
}

/*
 * Connector login request: user id, token, OS name, device info and platform are gathered and
 * serialized, with the device nested as its own JSON object.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSlogin:CTSObject
	{
		private string userid;  //用户唯一ID,接SDK时唯一小黑标识
		private string token;  //当前用户token, 接SDK时唯一小黑标识
		private string os;  //操作系统
		/// <summary>
		/// Starts as a fresh deviceInfo so serialization works without the caller assigning Device.
		/// </summary>
		private deviceInfo device=new deviceInfo ();
		private string platform;  //指定所登录的平台
		public CTSlogin():base("connector.loginHandler.login"){
			
			
		}
		
		/// <summary>
		/// Every key is written; string fields never set go out as null rather than being dropped.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("userid", userid);
			data.Add("token", token);
			data.Add("os", os);
			data.Add("device", device.toJsonObject());
			data.Add("platform", platform);
			return data;
		}
		
		public string Userid {
			get { return userid; }
			set { userid = value; }
		}
		
		public string Token {
			get { return token; }
			set { token = value; }
		}
		
		public string Os {
			get { return os; }
			set { os = value; }
		}
		
		public deviceInfo Device {
			get { return device; }
			set { device = value; }
		}
		
		public string Platform {
			get { return platform; }
			set { platform = value; }
		}
	}
}

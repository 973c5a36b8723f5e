/*
 * Account login on the connector route with optional credentials: OS, device, platform, channel id
 * and user id are sent on every call, while account, password, token and session id are added only
 * when non-empty. So one message shape serves callers that hold only some of these credentials,
 * without blank values in the payload.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSloginAccount:CTSObject
	{
		private string os;  //操作系统
		private deviceInfo device=new deviceInfo ();
		private string platform;  //平台标识
		private string account;  //通行证帐號，可選
		private string password;  //通行证密碼，可選
		private string token;  //当前用户token，可选
		private int channelID;  //渠道ID
		/// <summary>
		/// Unlike CTSlogin, the user id here is an int, so it is serialized as a number.
		/// </summary>
		private int userid;  //用户ID，通过SDK异步获取，可选參數
		private string sessionID;  //游戏会话编号，可选參數
		public CTSloginAccount():base("connector.loginHandler.loginAccount"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("os", os);
			data.Add("device", device.toJsonObject());
			data.Add("platform", platform);
			// IsNullOrEmpty treats null and "" alike, so a caller who sets Account to an empty
			// string gets the same payload as one who never set it.
			if(!string.IsNullOrEmpty(account)){
				data.Add("account", account);
			}
			if(!string.IsNullOrEmpty(password)){
				data.Add("password", password);
			}
			if(!string.IsNullOrEmpty(token)){
				data.Add("token", token);
			}
			// channelID and userid have no omission rule; left unset they are sent as 0.
			data.Add("channelID", channelID);
			data.Add("userid", userid);
			if(!string.IsNullOrEmpty(sessionID)){
				data.Add("sessionID", sessionID);
			}
			return data;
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
		
		public string Account {
			get { return account; }
			set { account = value; }
		}
		
		public string Password {
			get { return password; }
			set { password = value; }
		}
		
		public string Token {
			get { return token; }
			set { token = value; }
		}
		
		public int ChannelID {
			get { return channelID; }
			set { channelID = value; }
		}
		
		public int Userid {
			get { return userid; }
			set { userid = value; }
		}
		
		public string SessionID {
			get { return sessionID; }
			set { sessionID = value; }
		}
	}
}

/*
 * Marks a mail as read by its index in the mail list; it uses the same mailIndex key as the
 * gift-claim request.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSreadMail:CTSObject
	{
		private int mailIndex;  //邮件的索引
		public CTSreadMail():base("backend.mailHandler.readMail"){
			
			
		}
		
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("mailIndex", mailIndex);
			return data;
		}
		
		public int MailIndex {
			get { return mailIndex; }
			set { mailIndex = value; }
		}
	}
}

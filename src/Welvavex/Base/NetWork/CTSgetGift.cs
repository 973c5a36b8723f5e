/*
 * Claims the gift attached to a mail, picked by its index in the mail list; that index is the only
 * payload key.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetGift:CTSObject
	{
		private int mailIndex;  //邮件的索引
		public CTSgetGift():base("backend.mailHandler.getGift"){
			
			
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

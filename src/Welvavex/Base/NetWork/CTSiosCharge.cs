/*
 * In-app purchase report to the order handler: product id, store receipt, amount and transaction
 * id are set by the caller and all four go into the payload.
 */
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSiosCharge:CTSObject
	{
		private string productID;  //产品ID
		private string receipt;  //付款收据
		private int quantity;  //充值数量, 货币单位:元
		private string transactionID;  //用于防止提交重复收据
		public CTSiosCharge():base("backend.orderHandler.iosCharge"){
			
			
		}
		
		/// <summary>
		/// Every key is written even if its value is null; quantity is an int, so only whole
		/// amounts can be sent.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("productID", productID);
			data.Add("receipt", receipt);
			data.Add("quantity", quantity);
			data.Add("transactionID", transactionID);
			return data;
		}
		
		public string ProductID {
			get { return productID; }
			set { productID = value; }
		}
		
		public string Receipt {
			get { return receipt; }
			set { receipt = value; }
		}
		
		public int Quantity {
			get { return quantity; }
			set { quantity = value; }
		}
		
		public string TransactionID {
			get { return transactionID; }
			set { transactionID = value; }
		}
	}
}

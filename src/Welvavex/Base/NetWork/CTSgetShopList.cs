/*
 * Shop list request: Type picks the shop and Refresh asks for a reroll, both sent as integers.
 */
using System;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
	public class CTSgetShopList:CTSObject
	{
		private int type;  //商店类型, 1:普通商店, 2:高级商店
		private int refresh;  //0:不刷新, 1:刷新
		public CTSgetShopList():base("backend.shopHandler.getShopList"){
			
			
		}
		
		/// <summary>
		/// Both fields default to 0; for type that is not one of the listed shop kinds, while for
		/// refresh it means no refresh.
		/// </summary>
		override public JsonObject SerializeObject(){
			JsonObject data=new JsonObject();
			data.Add("type", type);
			data.Add("refresh", refresh);
			return data;
		}
		
		public int Type {
			get { return type; }
			set { type = value; }
		}
		
		public int Refresh {
			get { return refresh; }
			set { refresh = value; }
		}
	}
}

/*
 * Turns the server's reply to a shop purchase into a result code plus the bought item ID, the
 * count and how many more may be bought. Parse must run before the getters return anything but
 * defaults.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCbuyShopItem:STCObject
	{
		
		private int itemID;//购买道具ID
		private int num;//道具数量
		private int leftBuy;//剩余可购买道具数

		public STCbuyShopItem ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				// Item fields are read only on success. An absent key leaves its field at 0, so a
				// 0 can mean either missing or a real zero.
				if (code == ErrorCode.OK) {
					if(jo.ContainsKey("itemID")){
						this.itemID = Convert.ToInt32(jo["itemID"]);
					}
					if(jo.ContainsKey("num")){
						this.num = Convert.ToInt32(jo["num"]);
					}
					if(jo.ContainsKey("leftBuy")){
						this.leftBuy = Convert.ToInt32(jo["leftBuy"]);
					}
					
				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public int ItemID {
			get { return this.itemID; }
		}
		
		public int Num {
			get { return this.num; }
		}
		
		public int LeftBuy {
			get { return this.leftBuy; }
		}
	}
}

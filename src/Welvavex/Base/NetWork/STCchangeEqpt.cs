/*
 * Reads the reply to an equipment change, keeping the changed card and the original card as parsed
 * objects once the result code is OK.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCchangeEqpt:STCObject
	{
		
		private playerCard card;//修改后的装备
		private playerCard origin_card;//原卡

		public STCchangeEqpt ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				// Either card stays null if its key is absent. A value that is not a JSON object
				// reaches playerCard.Parse as null through the as cast.
				if (code == ErrorCode.OK) {
					if (jo.ContainsKey ("card")) {
						JsonObject card = jo ["card"] as JsonObject;
						this.card = playerCard.Parse (card);
					}
					if (jo.ContainsKey ("origin_card")) {
						JsonObject origin_card = jo ["origin_card"] as JsonObject;
						this.origin_card = playerCard.Parse (origin_card);
					}
				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public playerCard Card {
			get { return this.card; }
		}
		
		public playerCard Origin_card {
			get { return this.origin_card; }
		}
	}
}

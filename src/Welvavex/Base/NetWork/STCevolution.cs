/*
 * Reads the reply to an evolution request, keeping only the player's meta object when the result
 * code is OK.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCevolution:STCObject
	{
		
		private playerMeta meta;
		
		public STCevolution ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
				
					// If meta is absent the field stays null, so callers must check it even on an
					// OK code.
					if (jo.ContainsKey ("meta")) {
						JsonObject m = jo ["meta"] as JsonObject;
						this.meta = playerMeta.Parse (m);
					}
				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public playerMeta Meta {
			get { return this.meta; }
		}
	}
}

/*
 * Parses the reply to removing a friend, keeping the returned player id on success.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCdeleteFriend:STCObject
	{
		private string playerId;//好友玩家id

		public STCdeleteFriend ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					// Read without a ContainsKey check. The as cast gives null when the value is
					// not a string, for example a numeric id.
					playerId = jo["playerId"] as string;

				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public string PlayerId {
			get { return this.playerId; }
		}
	}
}

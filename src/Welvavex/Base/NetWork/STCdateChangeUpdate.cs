/*
 * Reads the sign-in list sent on a date change, turning each JSON object under the sign key into a
 * playerSign appended to the list.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCdateChangeUpdate:STCObject
	{
		private List<playerSign> sign=new List<playerSign>();//玩家签到
		public STCdateChangeUpdate ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					// This key is read without a ContainsKey check. A success reply without it
					// throws into the KeyNotFoundException handler and leaves the list empty.
					List<object> ls = jo ["sign"] as List<object>;
					foreach (JsonObject j in ls) {
						sign.Add(playerSign.Parse(j));				
					}

				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public List<playerSign> Sign {
			get { return this.sign; }
		}
	}
}

/*
 * Parses the reply to an equipment chip combine, which carries only a result code. The OK branch
 * reads nothing, and a conversion error is logged while Parse returns whatever code holds.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCcombineEqptChip:STCObject
	{


		public STCcombineEqptChip ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
	}
}

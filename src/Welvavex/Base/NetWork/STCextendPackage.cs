/*
 * Parses the reply to a package extension, keeping the integer returned under max.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCextendPackage:STCObject
	{


		
		public STCextendPackage ()
		{
		}

		private int max;
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					// max stays 0 when the code is not OK or the key is absent. A non-numeric
					// value throws, is logged, and leaves it at 0.
					if (jo.ContainsKey ("max")) {
						this.max = Convert.ToInt32 (jo ["max"]);
					}
				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}

		public int Max {
			get { return this.max; }
		}
	}
}

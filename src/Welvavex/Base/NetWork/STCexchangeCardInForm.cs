/*
 * Parses the reply to swapping cards within a formation, keeping the attack and defence formations
 * as separate playerForm objects.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCexchangeCardInForm:STCObject
	{
		
		private playerForm attForm;//攻守阵型
		private playerForm defForm;

		public STCexchangeCardInForm ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					// Each formation is optional and parsed on its own. A reply carrying only one
					// leaves the other null.
					if (jo.ContainsKey ("attForm")) {
						JsonObject aF = jo ["attForm"] as JsonObject;
						attForm = playerForm.Parse (aF);
					}
					if (jo.ContainsKey ("defForm")) {
						JsonObject dF = jo ["defForm"] as JsonObject;
						defForm = playerForm.Parse (dF);
					}
				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public playerForm AttForm {
			get { return this.attForm; }
		}
		
		public playerForm DefForm {
			get { return this.defForm; }
		}
	}
}

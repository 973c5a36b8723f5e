/*
 * Parses the reply to a one-tap equip action into a list of equipment objects, one for each JSON
 * object in the eqpts array.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCequip1Key:STCObject
	{
		
		private List<equipment> eqpts = new List<equipment> ();
		
		public STCequip1Key ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
				
					if (jo.ContainsKey ("eqpts")) {
						// An eqpts value that is not an array gives null here, and the loop throws
						// into the general handler. Elements parsed before that stay in the list.
						List<object> ls = jo ["eqpts"] as List<object>;
						foreach (JsonObject j in ls) {
						
							eqpts.Add (equipment.Parse (j));
						}
					}
				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public List<equipment> Eqpts {
			get { return this.eqpts; }
		}
	}
}

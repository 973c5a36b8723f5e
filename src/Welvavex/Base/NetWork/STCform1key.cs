/*
 * Parses the reply to a one-tap formation setup into the updated formations, the player's meta and
 * the isFormChanged flag, each read only when its key is present.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCform1key:STCObject
	{
		/// <summary>
		/// Appended to during Parse, so it holds exactly one reply's formations only if Parse runs
		/// once per instance.
		/// </summary>
		private List<playerForm> form = new List<playerForm> ();
		private playerMeta meta;
		private int isFormChanged;//如果有替换角色返回1否则返回0
		
		public STCform1key ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					if (jo.ContainsKey ("form")) {
						List<object> ls = jo ["form"] as List<object>;
						foreach (JsonObject j in ls) {
							form.Add (playerForm.Parse (j));
						}
					}
					if (jo.ContainsKey ("meta")) {
						JsonObject m = jo ["meta"] as JsonObject;
						this.meta = playerMeta.Parse (m);
					}
					if (jo.ContainsKey ("isFormChanged")) {
						// Stays 0 when the key is missing, which reads the same as an explicit 0
						// from the server.
						this.isFormChanged = Convert.ToInt32 (jo ["isFormChanged"]);
					}

				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			
			return code;
		}
		
		public List<playerForm> Form {
			get { return this.form; }
		}
		
		public playerMeta Meta {
			get { return this.meta; }
		}
		
		public int IsFormChanged {
			get { return this.isFormChanged; }
		}
	}
}

/*
 * Parses a feature-open reply into a list of integer feature ids taken from the features array.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCfeatureOpen:STCObject
	{
		
		private List<int> features = new List<int>();

		public STCfeatureOpen ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					if (jo.ContainsKey("features")) {
						List<object> ls = jo ["features"] as List<object>;
						// Elements are read as plain objects since they are numbers.
						// Convert.ToInt32 turns a JSON long such as 12 into 12 and throws on
						// out-of-range or non-numeric values, which the handlers log.
						foreach (object j in ls) {
							features.Add(Convert.ToInt32(j));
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
		
		public List<int> Features {
			get { return this.features; }
		}
	}
}

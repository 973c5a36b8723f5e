/*
 * Parses the reply to claiming a box reward into the reward entries, as cellMap objects, and the
 * new stage id.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCgainBoxReward:STCObject
	{
		private List<cellMap> rewardItems=new List<cellMap>();//宝箱奖励物品
		private int newStageID;//新的stageID

		public STCgainBoxReward ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				if (code == ErrorCode.OK) {
					if (jo.ContainsKey ("rewardItems")) {
						// Each element of rewardItems must be a JSON object. Otherwise the cast in
						// the foreach throws, the general handler logs it, and newStageID is never
						// read.
						List<object> ls = jo ["rewardItems"] as List<object>;
						foreach (JsonObject j in ls) {
							rewardItems.Add(cellMap.Parse(j));				
						}
					}
					if (jo.ContainsKey ("newStageID")) {
						// Left at 0 when the key is missing or parsing stopped earlier.
						this.newStageID = Convert.ToInt32 (jo ["newStageID"]);
					}

				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public List<cellMap> RewardItems {
			get { return this.rewardItems; }
		}
		
		public int NewStageID {
			get { return this.newStageID; }
		}
	}
}

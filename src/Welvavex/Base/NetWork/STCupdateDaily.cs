/*
 * Collects the playerMission entries of the daily array into the Daily list when the code is OK;
 * an absent daily key leaves the list empty.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.34 每日任务
    public class STCupdateDaily : STCObject
    {
        /// <summary>
        /// Only appended to, so parsing twice on one instance accumulates entries.
        /// </summary>
        private List<playerMission> daily = new List<playerMission>();

        public STCupdateDaily()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("daily"))
                    {
                        List<object> ldaily = jo["daily"] as List<object>;
                        // A daily value that is not an array becomes null through the as-cast, and
                        // the foreach then throws; the error is logged and the list stays empty.
                        foreach (JsonObject jdaily in ldaily)
                        {
                            daily.Add(playerMission.Parse(jdaily));
                        }
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (System.Exception ex)
            {
                Logger.LogError("STC Parse exception  " + ex.ToString());

            }
            return this.code;
        }

        public List<playerMission> Daily
        {
            get { return this.daily; }
        }
    }
}

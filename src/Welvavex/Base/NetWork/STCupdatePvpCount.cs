/*
 * Reads the pvpCount array into playerPvpCount entries when the code is OK and exposes them as
 * PvpCount.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.48--通知客户端复仇次数更新
    public class STCupdatePvpCount : STCObject
    {
        /// <summary>
        /// Only appended to, so a reused instance accumulates entries.
        /// </summary>
        private List<playerPvpCount> pvpCount = new List<playerPvpCount>();

        public STCupdatePvpCount()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // This key has no ContainsKey check, so a missing pvpCount throws and is
                    // logged; the list stays empty while the OK code is still returned.
                    List<object> lpvpCount = jo["pvpCount"] as List<object>;
                    foreach (JsonObject jpvpCount in lpvpCount)
                    {
                        pvpCount.Add(playerPvpCount.Parse(jpvpCount));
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

        public List<playerPvpCount> PvpCount
        {
            get { return this.pvpCount; }
        }
    }

}

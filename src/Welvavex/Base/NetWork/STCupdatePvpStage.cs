/*
 * Reads the pvpStage array into playerPvpStage entries when the code is OK and exposes them as
 * PvpStage.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.47--通知客户端竞技场打败的玩家信息
    public class STCupdatePvpStage : STCObject
    {
        /// <summary>
        /// Only appended to, so a reused instance accumulates entries.
        /// </summary>
        private List<playerPvpStage> pvpStage = new List<playerPvpStage>();

        public STCupdatePvpStage()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // This key has no ContainsKey check, so a missing pvpStage throws and is
                    // logged; the list stays empty while the OK code is still returned.
                    List<object> lpvpStage = jo["pvpStage"] as List<object>;
                    foreach (JsonObject jpvpStage in lpvpStage)
                    {
                        pvpStage.Add(playerPvpStage.Parse(jpvpStage));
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

        public List<playerPvpStage> PvpStage
        {
            get { return this.pvpStage; }
        }
    }

}

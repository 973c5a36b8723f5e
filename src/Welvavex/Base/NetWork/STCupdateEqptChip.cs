/*
 * Reads the eqptChip array into cellMap entries when the code is OK and exposes them as EqptChip.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.52--更新碎片信息
    public class STCupdateEqptChip : STCObject
    {
        /// <summary>
        /// Only appended to, so a reused instance accumulates entries.
        /// </summary>
        private List<cellMap> eqptChip = new List<cellMap>();

        public STCupdateEqptChip()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // This key has no ContainsKey check, so a missing eqptChip throws and is
                    // logged; the list stays empty while the OK code is still returned.
                    List<object> leqptChip = jo["eqptChip"] as List<object>;
                    foreach (JsonObject jeqptChip in leqptChip)
                    {
                        eqptChip.Add(cellMap.Parse(jeqptChip));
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

        public List<cellMap> EqptChip
        {
            get { return this.eqptChip; }
        }
    }

}

/*
 * Reads the optional eqpt array into equipment entries when the code is OK and exposes them as
 * Eqpt.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.54--更新装备信息
    public class STCupdateEquipment : STCObject
    {
        /// <summary>
        /// Only appended to, so a second Parse on one instance adds to the earlier entries.
        /// </summary>
        private List<equipment> eqpt = new List<equipment>();

        public STCupdateEquipment()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("eqpt"))
                    {
                        List<object> leqpt = jo["eqpt"] as List<object>;
                        // Each element must be a JsonObject; a bad one throws, is logged, and
                        // keeps the entries parsed before it.
                        foreach (JsonObject jeqpt in leqpt)
                        {
                            eqpt.Add(equipment.Parse(jeqpt));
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

        public List<equipment> Eqpt
        {
            get { return this.eqpt; }
        }
    }

}

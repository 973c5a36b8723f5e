/*
 * Reads the optional prop array into cellMap entries when the code is OK and exposes them as Prop.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.24 更新道具信息
    public class STCupdateProp : STCObject
    {
        /// <summary>
        /// Only appended to, so a second Parse on one instance adds to the earlier entries.
        /// </summary>
        private List<cellMap> prop = new List<cellMap>();

        public STCupdateProp()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("prop"))
                    {
                        List<object> lprop = jo["prop"] as List<object>;
                        // Each element must be a JsonObject; a bad element throws, is logged, and
                        // keeps the entries parsed before it.
                        foreach (JsonObject jprop in lprop)
                        {
                            prop.Add(cellMap.Parse(jprop));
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

        public List<cellMap> Prop
        {
            get { return this.prop; }
        }
    }

}

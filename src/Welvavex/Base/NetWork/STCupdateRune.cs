/*
 * Reads the optional rune array into playerRune entries when the code is OK and exposes them as
 * Rune.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.258--更新符文信息
    public class STCupdateRune : STCObject
    {
        /// <summary>
        /// Only appended to, so a second Parse on one instance adds to the earlier runes.
        /// </summary>
        private List<playerRune> rune = new List<playerRune>();

        public STCupdateRune()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("rune"))
                    {
                        List<object> lrune = jo["rune"] as List<object>;
                        // Each element must be a JsonObject; a bad element throws, is logged, and
                        // keeps the runes added before it.
                        foreach (JsonObject jrune in lrune)
                        {
                            rune.Add(playerRune.Parse(jrune));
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

        public List<playerRune> Rune
        {
            get { return this.rune; }
        }
    }

}

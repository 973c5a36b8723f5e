/*
 * Reads a server reply holding two gathered amounts, diamond and gold, as integers. Parse stores
 * the result code, then copies each amount whose key is present, but only on ErrorCode.OK. Absent
 * keys leave their field untouched.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgatherAll : STCObject
    {
        private int gatheredDiamond;
        private int gatheredGold;

        public STCgatherAll() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // If this lookup or conversion throws, code is never assigned here, so the value
                // returned below is the one the field already held.
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("gatheredDiamond"))
                    {
                        gatheredDiamond = Convert.ToInt32(jo["gatheredDiamond"]);
                    }
                    if (jo.ContainsKey("gatheredGold"))
                    {
                        gatheredGold = Convert.ToInt32(jo["gatheredGold"]);
                    }
                }
            } catch (KeyNotFoundException e)
            {
                // Neither handler rethrows. The failure goes only to the log, and the method still
                // returns the code field.
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public int GatheredDiamond
        {
            get { return gatheredDiamond; }
        }

        public int GatheredGold
        {
            get { return gatheredGold; }
        }
    }
}

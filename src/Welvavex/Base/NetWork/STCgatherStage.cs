/*
 * Reads a server reply carrying one gathered-resource count. Parse records the result code and
 * converts gatheredResource to an int only when the code equals ErrorCode.OK and that key exists;
 * otherwise the field keeps its prior value.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgatherStage : STCObject
    {
        private int gatheredResource;

        public STCgatherStage() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("gatheredResource"))
                    {
                        gatheredResource = Convert.ToInt32(jo["gatheredResource"]);
                    }
                }
            } catch (KeyNotFoundException e)
            {
                // A caught exception is logged and swallowed, so the caller sees only the returned
                // code.
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public int GatheredResource
        {
            get { return gatheredResource; }
        }
    }
}

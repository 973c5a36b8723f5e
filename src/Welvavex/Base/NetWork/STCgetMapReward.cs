/*
 * Reads a server reply that carries nothing but its result code. Parse reads and casts the code,
 * catches and logs any exception without rethrowing, and returns the code field.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetMapReward : STCObject
    {

        public STCgetMapReward() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // A missing or unconvertible code leaves the field as it was before this call.
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                }
            } catch (KeyNotFoundException e)
            {
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }
    }
}

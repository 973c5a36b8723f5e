/*
 * Reads the sellEqpt reply's status code and nothing more, returning it to the caller.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to sellEqpt.
    /// </summary>
    public class STCsellEqpt : STCObject
    {
        public STCsellEqpt()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // If "code" is absent or cannot be converted, the exception is logged and the code
                // field is returned with the value it already had.
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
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
    }
}

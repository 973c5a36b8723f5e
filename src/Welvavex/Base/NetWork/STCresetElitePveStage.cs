using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to resetElitePveStage: the stage with its new tries.
    /// </summary>
    public class STCresetElitePveStage : STCObject
    {
        private playerPveStage pveStage;

        public STCresetElitePveStage()
        {
        }

        /// <summary>
        /// The fields are read only on an OK code, and each is optional.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("pveStage"))
                    {
                        this.pveStage = playerPveStage.Parse(jo["pveStage"] as JsonObject);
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

        public playerPveStage PveStage
        {
            get { return this.pveStage; }
        }
    }
}

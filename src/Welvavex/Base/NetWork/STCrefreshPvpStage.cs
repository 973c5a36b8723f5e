using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to refreshPvpStage: the mine with its new holder.
    /// </summary>
    public class STCrefreshPvpStage : STCObject
    {
        private playerPvpStage pvpStage;

        public STCrefreshPvpStage()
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
                    if (jo.ContainsKey("pvpStage"))
                    {
                        this.pvpStage = playerPvpStage.Parse(jo["pvpStage"] as JsonObject);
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

        public playerPvpStage PvpStage
        {
            get { return this.pvpStage; }
        }
    }
}

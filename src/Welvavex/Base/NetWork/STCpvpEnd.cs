/*
 * Reads the JSON reply to pvpEnd into the mine's stage after the fight and the type and amount of
 * resource taken. Each of the three keys is optional and read only on an OK code. Exceptions are
 * logged, not thrown, and the code already read is returned.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to pvpEnd: the mine after the fight and the resource taken.
    /// </summary>
    public class STCpvpEnd : STCObject
    {
        private playerPvpStage pvpStage;
        /// <summary>
        /// resourceType and resourceQuantity are plain integers copied from the reply, 0 when
        /// absent, and the class checks neither of them.
        /// </summary>
        private int resourceType;
        private int resourceQuantity;

        public STCpvpEnd()
        {
        }

        /// <summary>
        /// The fields are read only on an OK code, and each is optional.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // Any code other than OK skips every field, leaving pvpStage null and both numbers
                // at 0.
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("pvpStage"))
                    {
                        this.pvpStage = playerPvpStage.Parse(jo["pvpStage"] as JsonObject);
                    }
                    if (jo.ContainsKey("resourceType"))
                    {
                        // Convert.ToInt32 rounds a fractional JSON number to the nearest integer,
                        // with ties going to the even one. It throws for text that is not a
                        // number, and the general catch logs that.
                        this.resourceType = Convert.ToInt32(jo["resourceType"]);
                    }
                    if (jo.ContainsKey("resourceQuantity"))
                    {
                        this.resourceQuantity = Convert.ToInt32(jo["resourceQuantity"]);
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

        public int ResourceType
        {
            get { return this.resourceType; }
        }

        public int ResourceQuantity
        {
            get { return this.resourceQuantity; }
        }
    }
}

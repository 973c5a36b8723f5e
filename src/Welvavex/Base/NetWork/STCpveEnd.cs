/*
 * Reads the JSON reply to pveEnd into the updated pve stage, an optional pvp stage and the items
 * won. Nested objects go to their own Parse methods, and each list element goes to itemInfo.Parse.
 * Only an OK code fills anything. Exceptions are logged and the code read so far is returned.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to pveEnd: the stage after the fight, a mine it opened, and the items won.
    /// </summary>
    public class STCpveEnd : STCObject
    {
        /// <summary>
        /// Both stages stay null when their key is missing, so callers must check for null before
        /// using them.
        /// </summary>
        private playerPveStage pveStage;
        private playerPvpStage pvpStage;
        private List<itemInfo> items = new List<itemInfo>();

        public STCpveEnd()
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
                        // pveStage is read before pvpStage and items, so an exception here leaves
                        // pvpStage null and items empty.
                        this.pveStage = playerPveStage.Parse(jo["pveStage"] as JsonObject);
                    }
                    if (jo.ContainsKey("pvpStage"))
                    {
                        this.pvpStage = playerPvpStage.Parse(jo["pvpStage"] as JsonObject);
                    }
                    if (jo.ContainsKey("items"))
                    {
                        // Each element must be a JSON object, or the cast in the foreach throws.
                        // Items added before that element stay in the list, and items is appended
                        // to without being cleared.
                        List<object> ls = jo["items"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            items.Add(itemInfo.Parse(j));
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

        public playerPveStage PveStage
        {
            get { return this.pveStage; }
        }

        public playerPvpStage PvpStage
        {
            get { return this.pvpStage; }
        }

        public List<itemInfo> Items
        {
            get { return this.items; }
        }
    }
}

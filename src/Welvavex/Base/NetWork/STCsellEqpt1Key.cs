/*
 * Parses the reply to a one-key equipment sale. On an OK code it takes the updated playerPackage
 * and the gold earned, each only when its key is present.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to sellEqpt1Key: the bags after the sale and the gold it made.
    /// </summary>
    public class STCsellEqpt1Key : STCObject
    {
        private playerPackage package;
        /// <summary>
        /// Stays 0 when the code is not OK or soldGold is missing, so 0 can mean an absent value as
        /// well as a sale that earned nothing.
        /// </summary>
        private int soldGold;

        public STCsellEqpt1Key()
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
                    if (jo.ContainsKey("package"))
                    {
                        this.package = playerPackage.Parse(jo["package"] as JsonObject);
                    }
                    // Read after package, so an exception while parsing the package skips this
                    // read and leaves SoldGold at 0.
                    if (jo.ContainsKey("soldGold"))
                    {
                        this.soldGold = Convert.ToInt32(jo["soldGold"]);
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

        public playerPackage Package
        {
            get { return this.package; }
        }

        public int SoldGold
        {
            get { return this.soldGold; }
        }
    }
}

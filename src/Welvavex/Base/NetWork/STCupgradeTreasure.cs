/*
 * Reads one treasure object into an equipment when the code is OK and exposes it as Treasure.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.255--升级法宝成功
    public class STCupgradeTreasure : STCObject
    {
        private equipment treasure;

        public STCupgradeTreasure()
        {

        }
        /// <summary>
        /// Exceptions are logged and swallowed; the returned code is whatever was read before any
        /// failure. Treasure stays null when the key is absent.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("treasure"))
                    {
                        JsonObject jtreasure = jo["treasure"] as JsonObject;
                    	this.treasure = equipment.Parse(jtreasure);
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

        public equipment Treasure
        {
            get { return this.treasure; }
        }
    }

}

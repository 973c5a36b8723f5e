/*
 * Turns a JSON message into its error code and, when the code is OK, one playerMeta read from the
 * optional meta key and exposed as Meta.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.10--通知玩家元数据更新
    public class STCupdateMeta : STCObject
    {
        private playerMeta meta;

        public STCupdateMeta()
        {

        }
        /// <summary>
        /// Exceptions are logged and swallowed; the returned code is whatever was read before any
        /// failure. Meta stays null when the key is absent.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("meta"))
                    {
                        JsonObject jmeta = jo["meta"] as JsonObject;
                    	this.meta = playerMeta.Parse(jmeta);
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

        public playerMeta Meta
        {
            get { return this.meta; }
        }
    }

}

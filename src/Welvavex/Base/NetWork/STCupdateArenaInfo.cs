/*
 * Turns a JSON message into its error code and, when the code is OK, one arenaRank read from the
 * arenaInfo key and exposed as ArenaInfo.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.68--通知客户端更新竞技场信息
    public class STCupdateArenaInfo : STCObject
    {
        private arenaRank arenaInfo;

        public STCupdateArenaInfo()
        {

        }
        /// <summary>
        /// Exceptions are logged and swallowed, and the returned code is whatever was set before
        /// the failure; if code itself cannot be read, it keeps its earlier value. An absent
        /// arenaInfo key leaves ArenaInfo null.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("arenaInfo"))
                    {
                        JsonObject jarenaInfo = jo["arenaInfo"] as JsonObject;
                    	this.arenaInfo = arenaRank.Parse(jarenaInfo);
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

        public arenaRank ArenaInfo
        {
            get { return this.arenaInfo; }
        }
    }
}

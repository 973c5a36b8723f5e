/*
 * Reads a single playerId string when the code is OK and exposes it as PlayerId.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.77--删除好友成功
    public class STCupdateRemoveFriend : STCObject
    {
        private string playerId;

        public STCupdateRemoveFriend()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // This key is required: if it is missing, the lookup throws and is logged. A
                    // value that is not a string yields null through the as-cast.
                    this.playerId = jo["playerId"] as string;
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

        public string PlayerId
        {
            get { return this.playerId; }
        }
    }

}

/*
 * Reads only the error code; the OK branch takes nothing else from the message.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.8--通知客户端账号初始化状态
    public class STCupdateStatus : STCObject
    {

        public STCupdateStatus()
        {

        }
        /// <summary>
        /// Exceptions are logged and swallowed, so a failure to read code returns the value it held
        /// before.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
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
    }

}

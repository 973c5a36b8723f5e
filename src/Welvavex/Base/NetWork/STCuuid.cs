/*
 * Reads three optional strings, userid, token and username, when the code is OK.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.6--返回玩家账户信息
    public class STCuuid : STCObject
    {
        /// <summary>
        /// These fields stay null until Parse finds their keys.
        /// </summary>
        private string userid;
        private string token;
        private string username;

        public STCuuid()
        {

        }
        /// <summary>
        /// Each key is checked on its own, so any subset may be present. A value that is not a
        /// string becomes null through the as-cast.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("userid"))
                    {
                        this.userid = jo["userid"] as string;
                    }
                    if (jo.ContainsKey("token"))
                    {
                        this.token = jo["token"] as string;
                    }
                    if (jo.ContainsKey("username"))
                    {
                        this.username = jo["username"] as string;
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

        public string Userid
        {
            get { return this.userid; }
        }
        public string Token
        {
            get { return this.token; }
        }
        public string Username
        {
            get { return this.username; }
        }
    }

}

/*
 * Reads the JSON reply to loginAccount into the server list and the account's userid, token and
 * username. Parse checks the code first and reads the four optional keys only on OK. Exceptions
 * are caught and logged, so the caller decides success from the returned code and from which
 * fields are set.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to loginAccount: the server list and the account's user id, token and name.
    /// </summary>
    public class STCloginAccount : STCObject
    {
        private List<serverStatus> servers = new List<serverStatus>();
        /// <summary>
        /// The three strings stay null unless their key is present and the code is OK.
        /// </summary>
        private string userid;
        private string token;
        private string username;

        public STCloginAccount()
        {
        }

        /// <summary>
        /// The fields are read only on an OK code, and each is optional.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // A missing code key is caught as KeyNotFoundException and only logged, so the
                // method returns whatever code held before this call.
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("servers"))
                    {
                        List<object> ls = jo["servers"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            servers.Add(serverStatus.Parse(j));
                        }
                    }
                    // servers is read first, so a bad servers value leaves userid, token and
                    // username null even with an OK code.
                    if (jo.ContainsKey("userid"))
                    {
                        // Convert.ToString accepts a number as well as a string, so a numeric
                        // userid arrives in its text form.
                        this.userid = Convert.ToString(jo["userid"]);
                    }
                    if (jo.ContainsKey("token"))
                    {
                        this.token = Convert.ToString(jo["token"]);
                    }
                    if (jo.ContainsKey("username"))
                    {
                        this.username = Convert.ToString(jo["username"]);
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

        public List<serverStatus> Servers
        {
            get { return this.servers; }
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

/*
 * Reads the JSON reply to login into a list of server entries, each built by serverStatus.Parse.
 * Only an OK code fills the list. Errors are logged and the code is still returned.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to login: the server list.
    /// </summary>
    public class STClogin : STCObject
    {
        private List<serverStatus> servers = new List<serverStatus>();

        public STClogin()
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
                    if (jo.ContainsKey("servers"))
                    {
                        // If servers is not an array, ls is null and the foreach throws into the
                        // general catch. The list is then left empty while the OK code already
                        // read is still returned.
                        List<object> ls = jo["servers"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            servers.Add(serverStatus.Parse(j));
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

        public List<serverStatus> Servers
        {
            get { return this.servers; }
        }
    }
}

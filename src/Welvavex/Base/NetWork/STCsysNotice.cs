/*
 * Parses the sysNotice reply. On an OK code it keeps the server time as text and turns each
 * element of "notices" into a notice object, reading the time first.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to sysNotice: the notices and the server time.
    /// </summary>
    public class STCsysNotice : STCObject
    {
        /// <summary>
        /// Kept as a string: Convert.ToString turns a numeric serverTime into its text form, so
        /// callers must parse it themselves.
        /// </summary>
        private string serverTime;
        /// <summary>
        /// Created with the instance and appended to by Parse, so it is empty rather than null when
        /// no notices arrive.
        /// </summary>
        private List<notice> notices = new List<notice>();

        public STCsysNotice()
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
                    if (jo.ContainsKey("serverTime"))
                    {
                        this.serverTime = Convert.ToString(jo["serverTime"]);
                    }
                    // Read after serverTime, so a bad notices entry still leaves the time set, and
                    // the notices before it stay in the list.
                    if (jo.ContainsKey("notices"))
                    {
                        List<object> ls = jo["notices"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            notices.Add(notice.Parse(j));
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

        public string ServerTime
        {
            get { return this.serverTime; }
        }

        public List<notice> Notices
        {
            get { return this.notices; }
        }
    }
}

/*
 * Reads the JSON reply to pass1Key into the list of what each sweep run gave and the stage's
 * remaining tries. Both keys are optional and are read only on an OK code. Exceptions are logged,
 * and the code read so far is returned.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to pass1Key (sweep): what each run gave and the stage's tries after it.
    /// </summary>
    public class STCpass1Key : STCObject
    {
        /// <summary>
        /// The list has one entry per wipeItem object in the reply, in the server's order. It is
        /// appended to and never cleared.
        /// </summary>
        private List<wipeItem> wipeItems = new List<wipeItem>();
        private int times;

        public STCpass1Key()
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
                    if (jo.ContainsKey("wipeItems"))
                    {
                        List<object> ls = jo["wipeItems"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            wipeItems.Add(wipeItem.Parse(j));
                        }
                    }
                    if (jo.ContainsKey("times"))
                    {
                        // times keeps 0 if the key is absent. It also keeps 0 if parsing wipeItems
                        // throws first, since that throw skips this read.
                        this.times = Convert.ToInt32(jo["times"]);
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

        public List<wipeItem> WipeItems
        {
            get { return this.wipeItems; }
        }

        public int Times
        {
            get { return this.times; }
        }
    }
}

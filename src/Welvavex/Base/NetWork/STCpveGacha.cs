using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to pveGacha: the items of the luck draw after a won stage.
    /// </summary>
    public class STCpveGacha : STCObject
    {
        private List<itemInfo> items = new List<itemInfo>();

        public STCpveGacha()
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
                    if (jo.ContainsKey("items"))
                    {
                        List<object> ls = jo["items"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            items.Add(itemInfo.Parse(j));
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

        public List<itemInfo> Items
        {
            get { return this.items; }
        }
    }
}

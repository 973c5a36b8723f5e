/*
 * Turns the server's refreshViableList reply into an ErrorCode and, on success, a list of
 * playerArenaRank entries. Each element of "newList" goes through playerArenaRank.Parse in the
 * order received.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to refreshViableList: a new list of arena opponents.
    /// </summary>
    public class STCrefreshViableList : STCObject
    {
        /// <summary>
        /// Created with the instance, so NewList is never null. Parse appends to it, so parsing
        /// twice on one object would hold both results.
        /// </summary>
        private List<playerArenaRank> newList = new List<playerArenaRank>();

        public STCrefreshViableList()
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
                    if (jo.ContainsKey("newList"))
                    {
                        List<object> ls = jo["newList"] as List<object>;
                        // Each element is cast to JsonObject. A non-object element throws, the
                        // catch below logs it, and entries added before it stay in the list.
                        foreach (JsonObject j in ls)
                        {
                            newList.Add(playerArenaRank.Parse(j));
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

        public List<playerArenaRank> NewList
        {
            get { return this.newList; }
        }
    }
}

/*
 * Reads a server reply holding a glory rank list. When the code equals ErrorCode.OK, Parse
 * converts each object of the ranks array with rankInfo.Parse and appends it to ranks. The Ranks
 * property returns that same list instance.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetGloryRankList : STCObject
    {
        /// <summary>
        /// The list is never cleared, so a second Parse on the same instance appends after the
        /// entries from the first.
        /// </summary>
        private List<rankInfo> ranks = new List<rankInfo>();

        public STCgetGloryRankList() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("ranks"))
                    {
                        List<object> json_ranks = jo["ranks"] as List<object>;
                        foreach (JsonObject joObj in json_ranks)
                        {
                            ranks.Add(rankInfo.Parse(joObj));
                        }
                    }
                }
            } catch (KeyNotFoundException e)
            {
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public List<rankInfo> Ranks
        {
            get { return ranks; }
        }
    }
}

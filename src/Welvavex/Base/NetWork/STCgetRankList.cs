/*
 * Reads a server reply holding an arena rank list. Parse keeps the result code and, on
 * ErrorCode.OK, builds list by passing each object of the list array to playerArenaRank.Parse.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetRankList : STCObject
    {
        private List<playerArenaRank> list = new List<playerArenaRank>();

        public STCgetRankList() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("list"))
                    {
                        // A list key whose value is not an array gives null here, and iterating it
                        // throws into the general handler.
                        List<object> json_list = jo["list"] as List<object>;
                        foreach (JsonObject joObj in json_list)
                        {
                            list.Add(playerArenaRank.Parse(joObj));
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

        /// <summary>
        /// Returns the internal list itself, so a caller's changes are seen by anyone else holding
        /// this reply.
        /// </summary>
        public List<playerArenaRank> List
        {
            get { return list; }
        }
    }
}

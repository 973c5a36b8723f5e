/*
 * Reads a server reply holding arena fight history. Parse keeps the result code and, on
 * ErrorCode.OK, converts each object in the history array with arenaHistory.Parse. The results go
 * into the history list in the order the server sent them.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetFightHistory : STCObject
    {
        private List<arenaHistory> history = new List<arenaHistory>();

        public STCgetFightHistory() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("history"))
                    {
                        // When history is present but not an array, the as cast yields null. The
                        // foreach below then throws, and the general handler logs it.
                        List<object> json_history = jo["history"] as List<object>;
                        foreach (JsonObject joObj in json_history)
                        {
                            history.Add(arenaHistory.Parse(joObj));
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

        public List<arenaHistory> History
        {
            get { return history; }
        }
    }
}

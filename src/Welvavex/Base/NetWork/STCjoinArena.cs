/*
 * Reads the server reply to joining the arena, holding one arenaRank record. When the code equals
 * ErrorCode.OK and arenaInfo is present, Parse passes that object to arenaRank.Parse and stores
 * the result for ArenaInfo.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCjoinArena : STCObject
    {
        private arenaRank arenaInfo;

        public STCjoinArena() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("arenaInfo"))
                    {
                        JsonObject json_arenaInfo = jo["arenaInfo"] as JsonObject;
                        arenaInfo = arenaRank.Parse(json_arenaInfo);
                    }
                }
            } catch (KeyNotFoundException e)
            {
                // Only the log records a failure. The returned code and ArenaInfo are whatever had
                // been set before the exception.
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public arenaRank ArenaInfo
        {
            get { return arenaInfo; }
        }
    }
}

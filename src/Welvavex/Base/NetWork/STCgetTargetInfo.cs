/*
 * Reads a server reply holding one arena target as a playerArenaRank. Parse records the code and
 * stores playerArenaRank.Parse of the info object, but only when the code equals ErrorCode.OK and
 * the info key exists.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetTargetInfo : STCObject
    {
        private playerArenaRank info;

        public STCgetTargetInfo() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("info"))
                    {
                        JsonObject json_info = jo["info"] as JsonObject;
                        info = playerArenaRank.Parse(json_info);
                    }
                }
            } catch (KeyNotFoundException e)
            {
                // Failures are logged, not rethrown, so info can keep its previous value while the
                // returned code reads OK.
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public playerArenaRank Info
        {
            get { return info; }
        }
    }
}

/*
 * Reads a server reply carrying a player meta record. Parse takes the code and, on ErrorCode.OK
 * with a meta key, stores playerMeta.Parse of that object. Meta returns that object, or the prior
 * value if the key was absent or the code was not OK.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgrowStar : STCObject
    {
        private playerMeta meta;

        public STCgrowStar() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("meta"))
                    {
                        // A meta value that is not a JSON object becomes null through the as cast.
                        JsonObject json_meta = jo["meta"] as JsonObject;
                        meta = playerMeta.Parse(json_meta);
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

        public playerMeta Meta
        {
            get { return meta; }
        }
    }
}

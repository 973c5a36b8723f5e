/*
 * Reads a server reply holding one player's detail view. On ErrorCode.OK with a present detailInfo
 * key, Parse hands that object to playerDetailShow.Parse and keeps the result for DetailInfo.
 * Otherwise the field stays as it was, which is null on a fresh instance.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetTargetDetailInfo : STCObject
    {
        private playerDetailShow detailInfo;

        public STCgetTargetDetailInfo() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("detailInfo"))
                    {
                        // The as cast yields null for a value that is not a JSON object, and that
                        // null is passed on as is.
                        JsonObject json_detailInfo = jo["detailInfo"] as JsonObject;
                        detailInfo = playerDetailShow.Parse(json_detailInfo);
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

        public playerDetailShow DetailInfo
        {
            get { return detailInfo; }
        }
    }
}

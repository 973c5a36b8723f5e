/*
 * Reads a server reply listing daily missions. On ErrorCode.OK, Parse walks the daily array and
 * hands each element to playerMission.Parse. It appends the results to a list that the Daily
 * property returns directly rather than copying.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetDailyGift : STCObject
    {
        private List<playerMission> daily = new List<playerMission>();

        public STCgetDailyGift() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("daily"))
                    {
                        List<object> json_daily = jo["daily"] as List<object>;
                        // Each element is cast to JsonObject. A non-object element throws
                        // InvalidCastException, and entries added before it remain in the list.
                        foreach (JsonObject joObj in json_daily)
                        {
                            daily.Add(playerMission.Parse(joObj));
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

        public List<playerMission> Daily
        {
            get { return daily; }
        }
    }
}

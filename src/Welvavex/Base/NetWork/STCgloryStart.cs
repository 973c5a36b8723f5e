/*
 * Reads the server reply that starts a glory run, with reward items as cellMap entries and
 * supplies as shopList entries. On ErrorCode.OK, Parse fills rewardItem and then supply from their
 * arrays, each only if its key exists. Both loops share one try block, so a failure in the first
 * leaves supply untouched.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgloryStart : STCObject
    {
        private List<cellMap> rewardItem = new List<cellMap>();
        /// <summary>
        /// Holds shopList entries, the same type the shop list reply uses, not glorySupply.
        /// </summary>
        private List<shopList> supply = new List<shopList>();

        public STCgloryStart() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("rewardItem"))
                    {
                        List<object> json_rewardItem = jo["rewardItem"] as List<object>;
                        foreach (JsonObject joObj in json_rewardItem)
                        {
                            rewardItem.Add(cellMap.Parse(joObj));
                        }
                    }
                    if (jo.ContainsKey("supply"))
                    {
                        List<object> json_supply = jo["supply"] as List<object>;
                        // Each element must be a JSON object; any other element throws
                        // InvalidCastException into the general handler.
                        foreach (JsonObject joObj in json_supply)
                        {
                            supply.Add(shopList.Parse(joObj));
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

        public List<cellMap> RewardItem
        {
            get { return rewardItem; }
        }

        public List<shopList> Supply
        {
            get { return supply; }
        }
    }
}

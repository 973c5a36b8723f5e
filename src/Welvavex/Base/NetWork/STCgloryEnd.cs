/*
 * Reads the server reply that ends a glory run: a new stage ID, gold, glory and experience
 * rewards, and a list of reward items. Parse reads the code and, only on ErrorCode.OK, reads each
 * field whose key exists, in declaration order, ending with items built by itemInfo.Parse. All
 * reads share one try block, so an exception stops at the failing field and leaves every later one
 * at its previous value.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgloryEnd : STCObject
    {
        private int newStageID;
        private int rewardGold;
        private int rewardGlory;
        private int rewardExp;
        private List<itemInfo> items = new List<itemInfo>();

        public STCgloryEnd() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("newStageID"))
                    {
                        // For example, a reply with code OK, newStageID 12 and rewardGold 300 but
                        // no rewardGlory or rewardExp leaves those two at 0 on a fresh instance.
                        newStageID = Convert.ToInt32(jo["newStageID"]);
                    }
                    if (jo.ContainsKey("rewardGold"))
                    {
                        rewardGold = Convert.ToInt32(jo["rewardGold"]);
                    }
                    if (jo.ContainsKey("rewardGlory"))
                    {
                        rewardGlory = Convert.ToInt32(jo["rewardGlory"]);
                    }
                    if (jo.ContainsKey("rewardExp"))
                    {
                        rewardExp = Convert.ToInt32(jo["rewardExp"]);
                    }
                    if (jo.ContainsKey("items"))
                    {
                        List<object> json_items = jo["items"] as List<object>;
                        // A missing items key and an empty array both leave Items empty on a fresh
                        // instance.
                        foreach (JsonObject joObj in json_items)
                        {
                            items.Add(itemInfo.Parse(joObj));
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

        public int NewStageID
        {
            get { return newStageID; }
        }

        public int RewardGold
        {
            get { return rewardGold; }
        }

        public int RewardGlory
        {
            get { return rewardGlory; }
        }

        public int RewardExp
        {
            get { return rewardExp; }
        }

        public List<itemInfo> Items
        {
            get { return items; }
        }
    }
}

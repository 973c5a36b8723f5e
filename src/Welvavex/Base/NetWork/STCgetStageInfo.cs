/*
 * Reads a server reply describing a stage, with box rewards as cellMap entries and supplies as
 * glorySupply entries. Parse reads the code first and, only on ErrorCode.OK, fills boxReward and
 * then supply from their arrays, each guarded by its own key check. An exception in the first loop
 * skips the second, since both sit in one try block.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetStageInfo : STCObject
    {
        /// <summary>
        /// Both lists start empty and are only appended to, never replaced or cleared.
        /// </summary>
        private List<cellMap> boxReward = new List<cellMap>();
        private List<glorySupply> supply = new List<glorySupply>();

        public STCgetStageInfo() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("boxReward"))
                    {
                        List<object> json_boxReward = jo["boxReward"] as List<object>;
                        foreach (JsonObject joObj in json_boxReward)
                        {
                            boxReward.Add(cellMap.Parse(joObj));
                        }
                    }
                    if (jo.ContainsKey("supply"))
                    {
                        List<object> json_supply = jo["supply"] as List<object>;
                        foreach (JsonObject joObj in json_supply)
                        {
                            // supply elements go through glorySupply.Parse here, unlike the supply
                            // list of the glory start reply, which uses shopList.Parse.
                            supply.Add(glorySupply.Parse(joObj));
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

        public List<cellMap> BoxReward
        {
            get { return boxReward; }
        }

        public List<glorySupply> Supply
        {
            get { return supply; }
        }
    }
}

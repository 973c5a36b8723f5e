/*
 * Reads a server reply offering treasure targets together with success chances. On ErrorCode.OK,
 * Parse fills targets through playerShowInfo.Parse and then fills successChance by converting each
 * element to an int. The two lists are read separately, and nothing ties their lengths together.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetTreasureTarget : STCObject
    {
        private List<playerShowInfo> targets = new List<playerShowInfo>();
        /// <summary>
        /// Filled in array order, one int per element of successChance. A fractional value such as
        /// 62.5 rounds to the even neighbour, 62.
        /// </summary>
        private List<int> successChance = new List<int>();

        public STCgetTreasureTarget() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("targets"))
                    {
                        List<object> json_targets = jo["targets"] as List<object>;
                        foreach (JsonObject joObj in json_targets)
                        {
                            targets.Add(playerShowInfo.Parse(joObj));
                        }
                    }
                    if (jo.ContainsKey("successChance"))
                    {
                        List<object> json_successChance = jo["successChance"] as List<object>;
                        // If the targets loop threw, this loop never runs and successChance stays
                        // as it was.
                        foreach (object joObj in json_successChance)
                        {
                            successChance.Add(Convert.ToInt32(joObj));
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

        public List<playerShowInfo> Targets
        {
            get { return targets; }
        }

        public List<int> SuccessChance
        {
            get { return successChance; }
        }
    }
}

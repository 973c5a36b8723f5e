using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to listReinforcements: the players whose card can be taken into a stage.
    /// </summary>
    public class STClistReinforcements : STCObject
    {
        private List<playerFriend> reinforcements = new List<playerFriend>();

        public STClistReinforcements()
        {
        }

        /// <summary>
        /// The fields are read only on an OK code, and each is optional.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("reinforcements"))
                    {
                        List<object> ls = jo["reinforcements"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            reinforcements.Add(playerFriend.Parse(j));
                        }
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (System.Exception ex)
            {
                Logger.LogError("STC Parse exception  " + ex.ToString());
            }
            return this.code;
        }

        public List<playerFriend> Reinforcements
        {
            get { return this.reinforcements; }
        }
    }
}

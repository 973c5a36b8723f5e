/*
 * Reads the data array into playerGlory entries when the code is OK and exposes them as Data.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.251 更新玩家荣誉勋章
    public class STCupdatePlayerGlory : STCObject
    {
        /// <summary>
        /// Only appended to, so parsing twice on one instance accumulates entries.
        /// </summary>
        private List<playerGlory> data = new List<playerGlory>();

        public STCupdatePlayerGlory()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // This key has no ContainsKey check, so a missing data key throws and is
                    // logged; the list stays empty but the OK code is returned.
                    List<object> ldata = jo["data"] as List<object>;
                    foreach (JsonObject jdata in ldata)
                    {
                        data.Add(playerGlory.Parse(jdata));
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

        public List<playerGlory> Data
        {
            get { return this.data; }
        }
    }

}

/*
 * Turns a JSON message into its error code and, when the code is OK, one playerBuilding read from
 * the building key and exposed as Building.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.89--通知玩家某个建筑更新
    public class STCupdateBuilding : STCObject
    {
        private playerBuilding building;

        public STCupdateBuilding()
        {

        }
        /// <summary>
        /// Exceptions are logged, not thrown, so callers see only the returned code. The payload is
        /// read only on OK, and an absent building key leaves Building null.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("building"))
                    {
                        JsonObject jbuilding = jo["building"] as JsonObject;
                    	this.building = playerBuilding.Parse(jbuilding);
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

        public playerBuilding Building
        {
            get { return this.building; }
        }
    }

}

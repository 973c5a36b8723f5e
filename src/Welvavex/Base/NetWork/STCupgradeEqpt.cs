/*
 * Reads one integer, levelUp, when the code is OK and exposes it as LevelUp.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.57--进阶成功，返回当前装备等级
    public class STCupgradeEqpt : STCObject
    {
        private int levelUp;

        public STCupgradeEqpt()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // This key is optional, and when it is absent LevelUp stays 0 on a new
                    // instance. Convert.ToInt32 throws on a value it cannot convert, and that is
                    // logged.
                    if (jo.ContainsKey("levelUp"))
                    {
                        this.levelUp = Convert.ToInt32(jo["levelUp"]);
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

        public int LevelUp
        {
            get { return this.levelUp; }
        }
    }

}

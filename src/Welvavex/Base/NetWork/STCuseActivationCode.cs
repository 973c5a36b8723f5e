/*
 * Reads one awardInfo object into an activationAward when the code is OK and exposes it as
 * AwardInfo.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.278--使用激活码成能回复中奖信息
    public class STCuseActivationCode : STCObject
    {
        private activationAward awardInfo;

        public STCuseActivationCode()
        {

        }
        /// <summary>
        /// Exceptions are logged and swallowed; the returned code is whatever was read before any
        /// failure. AwardInfo stays null when the key is absent.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("awardInfo"))
                    {
                        JsonObject jawardInfo = jo["awardInfo"] as JsonObject;
                    	this.awardInfo = activationAward.Parse(jawardInfo);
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

        public activationAward AwardInfo
        {
            get { return this.awardInfo; }
        }
    }

}

/*
 * Base for the platform network checkers. GetNetType defaults to Wi-Fi. IsNetSwitched compares the
 * current type against lastAvailType, the last usable type it saw, and Reset clears that back to
 * no network.
 */
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork.Impl
{
    public abstract class NetChkrPlatBase
    {
        /// <summary>
        /// Updated only by IsNetSwitched and Reset; no-network readings never overwrite it.
        /// </summary>
        protected  ENetType lastAvailType;

        protected NetChkrPlatBase()
        {
        }

        public virtual void Start()
        { 
        }

        public virtual void Reset()
        {
            lastAvailType = ENetType.eNoUsableNet;
            Logger.LogWarning("ZZZZZ NetChkrIOS.Reset");
        }

        public  virtual bool IsNetUsable()
        {
            return !(ENetType.eNoUsableNet == GetNetType()); 
        }

        /// <summary>
        /// Example: the first usable reading of Wi-Fi is recorded and returns false. A later mobile
        /// reading returns true and records mobile. A no-network reading in between returns false
        /// and changes nothing, so Wi-Fi, then none, then mobile still counts as a switch.
        /// </summary>
        public virtual bool IsNetSwitched()
        {
            ENetType curNetType = GetNetType();

            //  第一条件
            if (ENetType.eNoUsableNet == curNetType)
            {   
                Logger.LogWarning("ZZZZZ NetChkrIOS.IsNetSwitched =false: ENetType.eNoUsableNet == curNetType");
                return false;
            }

            //  第二条件
            if (ENetType.eNoUsableNet == lastAvailType)
            {
                lastAvailType = curNetType;
                Logger.LogWarning("ZZZZZ NetChkrIOS.IsNetSwitched =false: ENetType.eNoUsableNet == lastAvailType");
                return false;
            }
            
            //  第三条件
            if( ( lastAvailType != curNetType ) && ENetType.eNoUsableNet != curNetType )
            {
                Logger.LogWarning("ZZZZZ NetChkrIOS.IsNetSwitched =true:" + lastAvailType + " != " + curNetType );
                lastAvailType = curNetType;
                return true;
            }
            
           

            return false;
        }
        public virtual ENetType GetNetType()
        {
            return ENetType.eWifi;
        }
    }
}

/*
 * iOS network check that maps Unity's Application.internetReachability onto ENetType. NotReachable
 * gives no network, carrier data gives mobile and local area network gives Wi-Fi.
 */
using UnityEngine;

namespace Welvavex.Base.NetWork.Impl
{
    public class NetChkrIOS : NetChkrPlatBase
    {
        public NetChkrIOS()
            : base()
        {
        }

        public override ENetType GetNetType()
        {
            ENetType retType = ENetType.eNoUsableNet;

            // Any value not listed here keeps the eNoUsableNet set above.
            switch (Application.internetReachability)
            {
                case NetworkReachability.NotReachable:
                    retType = ENetType.eNoUsableNet;
                    break;

                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    retType = ENetType.eMobileNet;
                    break;

                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    retType = ENetType.eWifi;
                    break;
            }
            return retType;
        }
    }
}

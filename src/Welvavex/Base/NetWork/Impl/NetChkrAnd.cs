/*
 * Android network check: Start gets the current Unity activity and finds or adds a NetChkrMono
 * component on the scene object named "Main". GetNetType then asks the UI thread to run a Java
 * NetworkChecker against that activity. It converts the integer netType stored on the component
 * into an ENetType. Start must run first, because GetNetType uses both fields that Start sets.
 */
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork.Impl
{
    public class NetChkrAnd : NetChkrPlatBase
    {
        private  AndroidJavaObject activity;
        private  NetChkrMono monoHandle; 

        public NetChkrAnd()
            : base()
        {
        }

        public override void Start()
        {
            AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Kept so runOnUiThread can post work to it and hand it to the Java checker.
            activity = jcls.GetStatic<AndroidJavaObject>("currentActivity");
            GameObject mainObj = GameObject.Find("Main");

            // With no "Main" object, Start asserts and returns, so monoHandle stays null.
            if (null == mainObj)
            {
                Logger.Assert(false, "error! not found Main Go in Scene!");
                return;
            }

            // GetComponent comes first so that a component already on Main is reused rather than
            // added a second time.
            monoHandle = mainObj.GetComponent<NetChkrMono>();
            
            if (null == monoHandle)
            {
                monoHandle = mainObj.AddComponent<NetChkrMono>();
            }
        }

        public override ENetType GetNetType()
        {
            ENetType retType = ENetType.eNoUsableNet;

            // The call is only posted; the switch below reads whatever netType the component holds
            // when it runs.
            activity.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));

            // Mapping: 0 gives no network, 1 gives Wi-Fi and 2 gives mobile; any other value
            // asserts and returns eNoUsableNet.
            switch (monoHandle.netType)
            {
                case 0:
                    retType = ENetType.eNoUsableNet;
                    break;
                case 1:
                    retType = ENetType.eWifi;                
                    break;
                case 2:
                    retType = ENetType.eMobileNet;
                    break;
                default :
                    Logger.Assert(false, "error! unknown netType=" + monoHandle.netType );
                    break;
            }
            return retType;
        }

        private void runOnUiThread()
        {
            // The using block disposes the Java object once the call returns.
            using (AndroidJavaObject runner = new AndroidJavaObject("com.example.checknetstage.NetworkChecker"))
            {
                        
                if (runner != null)
                {                    
                    runner.Call("isNetworkConnected", this.activity);                    
                }
            }
        }
    }
}

/*
 * Lazily created singleton that shows one guide-sign prefab instance under a given root and can
 * hide it again after a delay. The loaded AssetRef and the instantiated GameObject are cached, so
 * repeated shows only reparent the same object. DeavtiveSign destroys the object and releases the
 * asset, so the next show loads it again. signSerial counts show calls, so a delayed hide only
 * acts when no later show has happened since its own call.
 */
using Welvavex.Base.Res;
using Welvavex.Base.Time;
using Welvavex.Base.Util;

using UnityEngine;

namespace Welvavex.Logic.UI
{
    public class ActiveGuideSign
    {
        private string signPrefabFileName = string.Empty;
        private AssetRef signAssetRef = null;
        private GameObject signGo = null;

        static ActiveGuideSign instance = null;
        private int tempTimerId = -1;
        /// <summary>
        /// Incremented on every successful show call and compared by each pending timer callback.
        /// </summary>
        private int signSerial = 0;

        private ActiveGuideSign()
        {
        }

        /// <summary>
        /// With the default time of -1 no timer is created, and the sign stays until DeavtiveSign
        /// is called.
        /// </summary>
        public void ActiveSign_NeedCallDeative(GameObject signRootGo, int time = -1)
        {
            // A null root returns before signSerial changes, so pending timers are not affected.
            if (null == signRootGo)
            {
                Logger.Assert(false, " ActiveSign Root is Null! ");
                return;
            }
            signSerial++;
            if (time != -1)
            {
                // Each timed call overwrites tempTimerId; an earlier timer only hides the sign if no
                // later call has shown it since.
                int serial = signSerial;
                // Example: a call with time set captures serial 1, then a plain call raises
                // signSerial to 2; when the first timer fires, 1 != 2 and the sign is left
                // visible.
                TimerFactory.GetInstance().CreateAndStart(time, () => { if (serial == signSerial) { this.DeavtiveSign(); } }, out tempTimerId, false);
            }

            ShowSign(signRootGo);
        }

        public void DeavtiveSign()
        {
            if (null != signGo)
            {
                GameObject.DestroyImmediate(signGo);
                signGo = null;
            }

            if (null != signAssetRef)
            {
                signAssetRef.Release();
                signAssetRef = null;
            }
        }

        private void ShowSign(GameObject signRootGo)
        {
            // The existing instance is reused across calls; only its parent and transform change.
            if (null == signGo)
            {
                if (null == signAssetRef)
                {
                    signAssetRef = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(signPrefabFileName, true);
                    Welvavex.Base.Util.Logger.Assert(null != signAssetRef, " signAssetRef is Null for prefab :  " + signPrefabFileName);
                }
                //静态资源认为只能实例化一次
                signGo = GameObject.Instantiate(signAssetRef.Asset) as GameObject;
            }
            // The sign moves under the new root at local z -10 with unit scale.
            signGo.transform.parent = signRootGo.transform;
            signGo.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
            signGo.transform.localScale = Vector3.one;
        }

        public static ActiveGuideSign GetInstance()
        {
            if (instance == null)
            {
                instance = new ActiveGuideSign();
            }
            return instance;
        }
    }
}

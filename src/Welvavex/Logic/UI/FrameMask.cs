/*
 * Singleton that blocks UI input for a while by placing a large trigger BoxCollider on the UI
 * layer in front of the default UI camera. ShowMask creates the mask and starts a timer, or
 * restarts the timer if the mask is already showing. When the timer fires, OnShowOver destroys the
 * mask and clears showing. HiddenMask cancels the timer and ends the mask early. showing and
 * timerId are the shared state that keeps these calls consistent.
 */
using UnityEngine;

using Welvavex.Base.Time;
using Welvavex.Base.UI;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UI
{
    public class FrameMask
    {

        private static FrameMask instance = null;

        private bool showing = false;
        private GameObject maskGo = null;

        /// <summary>
        /// Holds -1 until the first timer is created; afterwards it keeps the last timer's id.
        /// </summary>
        private int timerId = -1;

        private FrameMask()
        {
        }

        public void ShowMask(int time)
        {
            // While showing, the timer is replaced, so the mask lasts time units from the latest
            // call, e.g. ShowMask(1000) and then ShowMask(1000) 500 units later ends at 1500.
            if (showing)
            {
                TimerFactory.GetInstance().Remove(timerId);
                TimerFactory.GetInstance().CreateAndStart(time, this.OnShowOver, out timerId, false);
            }
            else
            {
                // If there is no UI camera, no timer starts but showing is still set, so the mask
                // then ends only through HiddenMask or a later ShowMask's timer.
                if (CreateMask())
                {
                    TimerFactory.GetInstance().CreateAndStart(time, new Welvavex.Base.Util.Void_Void(OnShowOver), out timerId, false);
                }
                showing = true;
            }
        }

        private bool CreateMask()
        {
            // A destroyed maskGo compares equal to null under Unity's overloaded ==, so a new
            // object is created after DestroyMask.
            if (null == maskGo)
            {
                maskGo = new GameObject("FrameTools_Mask");
            }
            maskGo.layer = LayerMask.NameToLayer("UI");
            BoxCollider boxCollider = maskGo.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (null == boxCollider)
            {
                boxCollider = maskGo.AddComponent(typeof(BoxCollider)) as BoxCollider;
            }
            // The 5000 by 5000 trigger is large enough to catch touches across the whole UI.
            boxCollider.size = new Vector3(5000, 5000, 1);
            boxCollider.isTrigger = true;
            Camera camera= GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            if(null==camera){
                return false;
            }
            Vector3 temp = camera.transform.position;
            // World z is moved from the camera position by the near clip distance plus one.
            temp = new Vector3(temp.x, temp.y, temp.z + camera.near + 1);
            maskGo.transform.position = temp;
            return true;
        }

        private void DestroyMask()
        {
            if (null != maskGo)
            {
                GameObject.Destroy(maskGo);
            }
        }

        private void OnShowOver()
        {
            // The guard means a second call, or a call after the timer has fired, does nothing.
            if (!showing) return;

            DestroyMask();
            showing = false;
        }

        #region 外部类型的方法

        public void HiddenMask()
        {
            TimerFactory.GetInstance().Remove(timerId);
           
            OnShowOver();
        }
        #endregion

        #region 工厂方法
        public static FrameMask GetInstance()
        {
            if (instance == null)
            {
                instance = new FrameMask();
            }
            return instance;
        }
        #endregion
    }
}

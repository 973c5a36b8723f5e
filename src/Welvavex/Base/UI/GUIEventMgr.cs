using UnityEngine;

namespace Welvavex.Base.UI
{
    /// <summary>
    /// Global UI callback hooks that any code can set or clear.
    /// </summary>
    public partial class GUIEventMgr
    {
        public delegate void EventRefreshUI();
        public static EventRefreshUI EventRefreshUICB;

        public delegate void EventRefreshUIAfterBuy();
        public static EventRefreshUIAfterBuy EventRefreshUIAfterBuyCB;

        public delegate void EventFunction(GameObject go, UnityEngine.Object obj, string command);
        /// <summary>
        /// Hooks are looked up by GUIFrameEventID. Slots eFrameActived and eFrameDeactived fire
        /// when a frame is activated and deactivated; empty slots are skipped.
        /// </summary>
        public static EventFuncTable funcs = new EventFuncTable(840); 
    }
}

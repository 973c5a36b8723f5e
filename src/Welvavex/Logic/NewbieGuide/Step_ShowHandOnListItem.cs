/*
 * Puts a hand marker on item _index of list list_name and waits for the GUI frame event in
 * frameEventId; the step ends on that event when onGUIFrameEvent is unset or returns true, and
 * otherwise keeps waiting. Unlike the assistant variant, it shows no popup and passes an empty
 * root to ManageList.
 */
using Welvavex.Base.Time;
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ShowHandOnListItem : Step
    {
        public string list_name = string.Empty;
        public int _index = 1;

        public Base.Util.Bool_Void onGUIFrameEvent;
        public float w;
        public float h;
        public float z;

        private GameObject hand = null;

        /// <summary>
        /// Slot in GUIEventMgr.funcs used by both Enter and Exit; keep it unchanged while the step
        /// runs so that Exit removes the same handler.
        /// </summary>
        private GUIFrameEventID _frameEventId = GUIFrameEventID.eNone;

        public GUIFrameEventID frameEventId
        {
            get { return _frameEventId; }
            set { _frameEventId = value; }
        }

        public override void Enter()
        {
            base.Enter();
            GUIEventMgr.funcs[(int)_frameEventId] += OnEventCB;

            hand = UI.Frame.UICommonUtil.ManageList(_index, list_name, w, h, z, string.Empty);
        }


        public override void Exit()
        {
            GUIEventMgr.funcs[(int)_frameEventId] -= OnEventCB;

            if (hand != null)
            {
                Destroy(hand);
                hand = null;
            }
            Welvavex.Base.Util.Logger.LogMsg("Step_BtnClickEventListener Exit");
            base.Exit();
        }

        private void OnEventCB(GameObject go, UnityEngine.Object obj, string command)
        {
            if (onGUIFrameEvent == null)
            {
                Exit();
                return;
            }
            if (onGUIFrameEvent())
            {
                Exit();
            }
        }
    }
}

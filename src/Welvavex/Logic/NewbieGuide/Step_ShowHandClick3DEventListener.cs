/*
 * Points a guide hand at a 3D stage object and waits for an IEventFactory event before ending the
 * step. Enter checks that the id lies strictly between eBegin and eEnd, then places the hand
 * through UICommonUtil.GuideHandPos using the stage object, Camera.mainCamera and the root of
 * frame _frame. It also registers OnEventCB and blocks camera panning, and Exit destroys the hand,
 * unregisters and allows panning again.
 */
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Stage;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    //显示手指 等待ui事件触发
    public class Step_ShowHandClick3DEventListener : Step
    {
        public EEventID desEventId
        {
            get { return _desEventId; }
            set { _desEventId = value; }
        }

        EEventID _desEventId;

        public string _name = string.Empty;//场景中物体的名称
        public GUIFrameID _frame = GUIFrameID.eNone;
        public string _name_go_stage = string.Empty;////~transform
        Transform _tran_3D;
        Camera _camera;
        Transform _tran_ui;
        GameObject hand = null;

        public Bool_EventDataBase onReceiveEvent;

        public override void Enter()
        {
            // An invalid id exits before any hand or registration exists, and that Exit still
            // turns camera panning on.
            if (EEventID.eBegin >= _desEventId || _desEventId >= EEventID.eEnd)
            {
                Exit();
                return;
            }
            _tran_3D = StageMgr.GetInstance().GetGameObject(_name_go_stage).transform;
            _camera = Camera.mainCamera;
            _tran_ui = GUIFrameMgrFactory.GetInstance().GetFrame((int)_frame).GetRoot().transform;
            hand = UICommonUtil.GuideHandPos(_name, _tran_3D, _camera, _tran_ui);

            IEventFactory.GetInstance().RegisterEvent((int)desEventId, OnEventCB);
            StageMgr.GetInstance().EnableCameraPan(false);
        }

        public override void Exit()
        {
            if (hand != null)
            {
                GameObject.Destroy(hand);
                hand = null;
            }

            IEventFactory.GetInstance().UnregisterEvent((int)desEventId, OnEventCB);
            StageMgr.GetInstance().EnableCameraPan(true);
            base.Exit();
        }

        private void OnEventCB(EventDataBase data)
        {
            if (null == onReceiveEvent)
            {
                Exit();
                return;
            }

            // Only a true result ends the step; false keeps the hand shown for later events.
            if (onReceiveEvent(data))
            {
                Exit();
            }
        }
    }
}

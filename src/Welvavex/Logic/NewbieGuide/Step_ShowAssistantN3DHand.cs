//
// 非模态 不判断条件 写死的3手指 需五个参数
// 育 字符提示框 + 手指(指向3D物体显示位置) 转圈
// 参数1:提示请求
// 参数2:再加手指的描述，方便改动，也可不填
// 参数3:3D物体的路径 把那手指放在3D物体的指定部位进行显示，
//     最好要把objectRight和objectLeft的锚点进行修改,就在3D上确定1小点 可参照块体的写法
// 参数4:ui界面的名字，尽量填写有手指的名字，可不填我已填
// 参数5:事件ID
//

using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Stage;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using UnityEngine;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Shows the assistant pop-up together with a guide hand placed over a 3D stage object, and
    /// ends when a chosen event is accepted. Exit removes the hand, closes the pop-up unless
    /// click-to-deactivate is set, and lets the camera pan again.
    /// </summary>
    public class Step_ShowAssistantN3DHand : Step
    {
        bool lastUIInput = false;

        public int langTextId
        {
            get { return _langTextId; }
            set { _langTextId = value; }
        }

        public bool frameTransparent
        {
            get { return _frameTransparent; }
            set { _frameTransparent = value; }
        }

        public bool mClickToDeactive
        {
            get { return _clickToDeactive; }
            set { _clickToDeactive = value; }
        }

        public bool right;
        public bool show_mode;
        int _langTextId = 0;
        bool _frameTransparent = true;
        bool _clickToDeactive = false;

        /// <summary>
        /// Must lie strictly between eBegin and eEnd; otherwise Enter stops right after showing the
        /// frame.
        /// </summary>
        public EEventID desEventId
        {
            get { return _desEventId; }
            set { _desEventId = value; }
        }

        EEventID _desEventId;

        /// <summary>
        /// Passed to UICommonUtil.GuideHandPos as its first argument when the hand is created.
        /// </summary>
        public string _name = string.Empty;//场景中物体的名称
        public GUIFrameID _frame = GUIFrameID.eNone;
        /// <summary>
        /// Name looked up through StageMgr.GetGameObject to get the 3D transform passed to
        /// GuideHandPos.
        /// </summary>
        public string _name_go_stage = string.Empty;////~transform
        Transform _tran_3D;
        Camera _camera;
        Transform _tran_ui;
        GameObject hand = null;

        public Bool_EventDataBase onReceiveEvent;

        public override void Enter()
        {
            base.Enter();
            // right picks the right-side frame, and show_mode picks ShowModal over Active; the
            // text and mClickToDeactive are set before either call.
            if (!right)
            {
                AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.AssistantPopUpFrame) as AssistantPopUpFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;
                if (!show_mode)
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.AssistantPopUpFrame);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.AssistantPopUpFrame, true);
                }
            }
            else
            {
                AssistantPopUpRightFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.AssistantPopUpRightFrame) as AssistantPopUpRightFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;
                if (!show_mode)
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.AssistantPopUpRightFrame);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.AssistantPopUpRightFrame, true);
                }
            }

            // The frame is already open at this point, so an invalid id runs Exit at once. That
            // closes the frame again unless _clickToDeactive is set, and no hand is made.
            if (EEventID.eBegin >= _desEventId || _desEventId >= EEventID.eEnd)
            {
                Exit();
                return;
            }
            // Gathers the stage object's transform, the main camera from StageMgr and the root of
            // frame _frame. GuideHandPos uses all of them and returns the hand object, which is
            // kept so that Exit can destroy it.
            _tran_3D = StageMgr.GetInstance().GetGameObject(_name_go_stage).transform;
            _camera = StageMgr.GetInstance().GetMainCamera();
            _tran_ui = GUIFrameMgrFactory.GetInstance().GetFrame((int)_frame).GetRoot().transform;
            hand = UICommonUtil.GuideHandPos(_name, _tran_3D, _camera, _tran_ui);

            IEventFactory.GetInstance().RegisterEvent((int)desEventId, OnEventCB);
            // Camera panning stays off while the step waits, and Exit turns it back on.
            StageMgr.GetInstance().EnableCameraPan(false);
        }

        public override void Exit()
        {
            if (hand != null)
            {
                GameObject.Destroy(hand);
                hand = null;
            }
            // With _clickToDeactive set, the pop-up is left open when the step ends.
            if (!_clickToDeactive)
            {
                if (!right)
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.AssistantPopUpFrame);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.AssistantPopUpRightFrame);
                }
            }
            IEventFactory.GetInstance().UnregisterEvent((int)desEventId, OnEventCB);
            // Runs on every Exit, including the early exit for an invalid id, so panning is
            // enabled even when Enter never turned it off.
            StageMgr.GetInstance().EnableCameraPan(true);
            base.Exit();
        }

        private void OnEventCB(EventDataBase data)
        {
            // A missing onReceiveEvent ends the step on the first event; otherwise only a true
            // result does.
            if (null == onReceiveEvent)
            {
                Exit();
                return;
            }

            if (onReceiveEvent(data))
            {
                Exit();
            }
        }
    }
}

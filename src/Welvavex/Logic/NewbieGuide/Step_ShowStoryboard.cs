/*
 * Sets the session and transparency on the story frame, shows it modally and ends the step from
 * the frame's deactivate callback.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Plays one storyboard session in the story frame and ends when the frame closes; onEvent is
    /// called first.
    /// </summary>
    public class Step_ShowStoryboard : Step
    {
        public bool frameTransparent = false;
        public int sessionId = 0;
        public Void_Void onEvent;

        public override void Enter()
        {
            base.Enter();
            StoryBoardFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStoryBoardFrame) as StoryBoardFrame;
            // Without the frame the step ends at once, still running onEvent, so the guide does
            // not stall.
            if (null == frame)
            {
                OnStoryEnd();
                return;
            }
            frame.SetSessionId(sessionId);
            frame.SetTransparent(frameTransparent);
            // Assigned rather than added, so it replaces any handler an earlier step left on the
            // frame.
            frame.onFrameDeactive = OnStoryEnd;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryBoardFrame, true);
        }

        private void OnStoryEnd()
        {
            if (null != onEvent)
            {
                onEvent();
            }
            Exit();
        }
    }
}

/*
 * Builds guide 12 as two step groups. The first group only moves from login to home. The second
 * waits for the home frame, syncs the guide ID, waits 4000 (in the delay step's units), then shows
 * message 70222 with OK and Cancel buttons. After the box, time is paused, the guide waits for an
 * eIKown event, and time is resumed, so the pause spans exactly that wait. OnOk and OnClear are
 * the box's callbacks.
 */
using Welvavex.Base.Event;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_Fight0 : GuideBase
    {
        public const int GUIDE_ID = 12;

		public Guide_Fight0 ()
			:base(GUIDE_ID)
		{
			stepMgr.AppendGroup();

			Step_Login2Home login2Home=new Step_Login2Home();
			stepMgr.AppendStep(login2Home);

			stepMgr.AppendGroup();

			Step_FrameOpenListener step_Home=new Step_FrameOpenListener();
			step_Home.destFrameId=(int)GUIFrameID.eHomeFrame;
			step_Home.onDestFrameAfterActived=null;
			stepMgr.AppendStep(step_Home);

            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));

			Step_DelayTime step4=new Step_DelayTime();
			step4.delayTime=4000;
			stepMgr.AppendStep(step4);

			Step_ShowMessageBox msgBox=new Step_ShowMessageBox();
			msgBox.msg_id=70222;
			msgBox.type=EMsgBoxType.eOkAndCancelBtn;
			// OK opens the move-teaching frame prepared by OnOk. Cancel calls OnClear, which sends
			// an Event_IKown; event_Clear below waits for eIKown.
			msgBox.okCb=OnOk;
			msgBox.noCb=OnClear;
			stepMgr.AppendStep(msgBox);

			Step_PauseTime pauseTimeReq=new Step_PauseTime();
			pauseTimeReq.timePauseOrRun=true;
			stepMgr.AppendStep(pauseTimeReq);

			Step_EventListener event_Clear=new Step_EventListener();
			event_Clear.desEventId=EEventID.eIKown;
			stepMgr.AppendStep(event_Clear);

			Step_PauseTime pauseTimeRelease=new Step_PauseTime();
			pauseTimeRelease.timePauseOrRun=false;
			stepMgr.AppendStep(pauseTimeRelease);
        }
        
        private void OnOk()
        {
            TeachMoveFrame frame =
                    GUIFrameMgrFactory.GetInstance().GetFrame((int) GUIFrameID.eTeachMoveFrame) as
                        TeachMoveFrame;
            // The frame is fetched and its fields set before Active, so it activates with begin 3,
            // end 4, index 3 and close type 2 already in place.
            frame.begin = 3;
            frame.end = 4;
            frame.index = 3;
            frame.close_type = 2;
            GUIFrameMgrFactory.GetInstance().Active((int) GUIFrameID.eTeachMoveFrame);
        }

        private void OnClear()
        {
            var clearEvent = new Event_IKown();
		    IEventFactory.GetInstance().SendEvent(clearEvent);
        }
	}
}

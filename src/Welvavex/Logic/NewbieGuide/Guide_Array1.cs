/*
 * Builds newbie guide 13: after Step_Login2Home and a wait for the home frame, it applies
 * Step_ChangeForm with argument 2 and syncs the guide id.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_Array1 : GuideBase
    {
        public const int GUIDE_ID = 13;
        public Guide_Array1()
            : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            Step_Login2Home s1 = new Step_Login2Home();
            stepMgr.AppendStep(s1);
            
            stepMgr.AppendGroup();
            Step_FrameOpenListener s2 = new Step_FrameOpenListener();
            s2.destFrameId = GUIFrameID.eStageHomeFrame;
            s2.onDestFrameAfterActived = null;
            stepMgr.AppendStep(s2);

            stepMgr.AppendStep(new Step_ChangeForm(2));
            // The sync is the last step; this guide appends no Step_Goto.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        bool AutoForm()
        {
            return true;
        }
    }
}

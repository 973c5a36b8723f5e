/*
 * Builds guide 3. After the login group, it waits for the home frame, activates the novice
 * teaching card frame, and waits for the home frame again. It then shows message 100835 with an OK
 * button and waits for that OK click. The guide id is synced only after the OK click.
 */
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_GetHero1 : GuideBase
	{	
		public const int GUIDE_ID = 3;	
		public Guide_GetHero1() : base(GUIDE_ID)
		{			
			// 1、引导登录进入首页
			stepMgr.AppendGroup();			
			Step_Login2Home s2h = new Step_Login2Home();
			stepMgr.AppendStep(s2h);
				
			stepMgr.AppendGroup();
				
			Step_FrameOpenListener sfo1 = new Step_FrameOpenListener();
			sfo1.destFrameId = GUIFrameID.eStageHomeFrame;
			sfo1.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo1);

			Step_ActiveFrame af1 = new Step_ActiveFrame();
			af1._frame = GUIFrameID.eNoviceTeachingCard;
			stepMgr.AppendStep(af1);
			
			// The second home-frame listener makes the message box wait until the teaching card
			// frame has been left and home is showing again.
			Step_FrameOpenListener sfo2 = new Step_FrameOpenListener();
			sfo2.destFrameId = GUIFrameID.eStageHomeFrame;
			sfo2.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo2);
			
			Step_ShowMessageBox smb1 = new Step_ShowMessageBox();
			smb1.msg_id = 100835;
			smb1.type = EMsgBoxType.eOkBtn;
			// AutoForm is bound as the OK callback of the message box.
			smb1.okCb = new Welvavex.Logic.UI.Frame.MessageBox.OnClickMsgBtnCB(this.AutoForm);
			stepMgr.AppendStep(smb1);
			
			// Collider mode type 2 is set before the step that waits for the message box OK.
			Step_EnableColliders se1 = new Step_EnableColliders();
			se1.type = 2;
			stepMgr.AppendStep(se1);

			// Waits for eMessageBoxOk; the sync step after it runs only after that click.
			Step_BtnClickEventListener se2 = new Step_BtnClickEventListener();
			se2.frameEventId = GUIFrameEventID.eMessageBoxOk;
			stepMgr.AppendStep(se2);
			
			Step_SyncGuideID s1 = new Step_SyncGuideID(GUIDE_ID);
			stepMgr.AppendStep(s1);
		}
		
		private void AutoForm()
		{
		}
	}
}

/*
 * Builds guide 9 with the same sequence as guide 6, except that the stage to clear comes from
 * record 11 of feature_unlock_info. The guide waits for that stage clear, syncs its id, and then,
 * on the new-feature unlock frame, changes Cancelbtn and points the hand at OKbtn until the frame
 * reports going home.
 */
using Welvavex.Logic.Util;
using Welvavex.Base.UI;
using Welvavex.Base.Db;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_ForceGoHome2 : GuideBase
	{	
		public const int GUIDE_ID = 9;
		public Guide_ForceGoHome2() : base(GUIDE_ID)
		{
			int unlock_level = feature_unlock_info.GetDataById(11).unlock_level;
			stepMgr.AppendGroup();
			Step_Login2Home s2h = new Step_Login2Home();
			stepMgr.AppendStep(s2h);
			
			stepMgr.AppendGroup();
			Step_LevelClear sfo1 = new Step_LevelClear();
			sfo1.stage_id = unlock_level; 
			stepMgr.AppendStep(sfo1);
			
			// The sync happens as soon as the level clear step passes, before the frame and button
			// steps.
			Step_SyncGuideID ssgid2 = new Step_SyncGuideID(GUIDE_ID);
			stepMgr.AppendStep(ssgid2);
			
			Step_FrameOpenListener sfo4 = new Step_FrameOpenListener();
			sfo4.destFrameId = GUIFrameID.eSelectMapFrame;
			sfo4.onDestFrameAfterActived = null;
			stepMgr.AppendStep(sfo4);
			
			Step_EnableColliders sc1 = new Step_EnableColliders();
			sc1.type = 2;
			stepMgr.AppendStep(sc1);
			
			Step_EventListener se1 = new Step_EventListener();
			se1.desEventId = EEventID.eNewFeatureGoHome;
			stepMgr.AppendStep(se1);
			
			// Same Cancelbtn step as in guide 6; only OKbtn gets the hand.
			Step_EnableBtn seb1 = new Step_EnableBtn();
			seb1.b = false;
			seb1._frame = GUIFrameID.eNewFeatureUnlockFrame;
			seb1.name = "Cancelbtn";
			stepMgr.AppendStep(seb1);	

			Step_ShowHandBtnClickEventListener sha1 = new Step_ShowHandBtnClickEventListener();
			sha1.frameEventId = GUIFrameEventID.eNewFeatureUnlockFrame2Home;
			sha1._frameID = GUIFrameID.eNewFeatureUnlockFrame;
			sha1.hand_root = "OKbtn";
			stepMgr.AppendStep(sha1);		
			
		}
	}
}

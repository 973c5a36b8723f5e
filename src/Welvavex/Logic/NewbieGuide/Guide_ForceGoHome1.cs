/*
 * Builds guide 6, which sends the player back home once a feature's unlock level is cleared. The
 * stage id comes from record 13 of feature_unlock_info. After the login group, a second group
 * waits for that stage to clear and syncs the guide id. It then waits for the map-select frame and
 * the go-home event. Finally, it changes the Cancel button on the unlock frame and points the hand
 * at OK.
 */
using Welvavex.Logic.Util;
using Welvavex.Base.UI;
using Welvavex.Base.Db;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_ForceGoHome1 : GuideBase
	{
		public const int GUIDE_ID = 6;
		public Guide_ForceGoHome1() : base(GUIDE_ID)
		{
			// Read once when the guide is built, so the Step_LevelClear below holds a fixed stage
			// id.
			int unlock_level = feature_unlock_info.GetDataById(13).unlock_level;
			stepMgr.AppendGroup();
			Step_Login2Home s2h = new Step_Login2Home();
			stepMgr.AppendStep(s2h);
			
			stepMgr.AppendGroup();
			Step_LevelClear sfo1 = new Step_LevelClear();
			sfo1.stage_id = unlock_level;
			stepMgr.AppendStep(sfo1);
			
			// The sync comes right after the level clear, before any of the prompts that follow.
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
			
			// Passes false for Cancelbtn so the hand step on OKbtn that follows is the one
			// offered.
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

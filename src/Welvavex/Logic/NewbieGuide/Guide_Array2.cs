/*
 * Defines guide 14 as two step groups on stepMgr: a Step_Login2Home group, then a group that
 * reacts to frame 2, applies Step_ChangeForm(3), shows assistant text 21092 and syncs the guide
 * id.
 */
namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_Array2 : GuideBase
	{
		public const int GUIDE_ID = 14;
		public Guide_Array2() : base(GUIDE_ID)
		{
			stepMgr.AppendGroup();
            new Step_Login2Home(){}.AppendTo(stepMgr);
            
			stepMgr.AppendGroup();
			var onBtnClickFrameEvent_TeachOpenFrame = new Step_FrameOpenListener() { destFrameId = 2 };
			onBtnClickFrameEvent_TeachOpenFrame.AppendTo(stepMgr);
			
			var changeForm = new Step_ChangeForm(3);
			changeForm.AppendTo(stepMgr);

			var showAssistantPopUpFrame = new Step_ShowAssistantFrame() { langTextId = 21092 , mClickToDeactive = true };
			showAssistantPopUpFrame.AppendTo(stepMgr);
		
			// Passing GUIDE_ID keeps the synced id equal to the id given to the base constructor.
			var step_showHand_onBtnClick_TeachOpenFrameBack = new Step_SyncGuideID(GUIDE_ID);
			step_showHand_onBtnClick_TeachOpenFrameBack.AppendTo(stepMgr);
		}
		
		private bool AutoForm()
		{
			return true;
		}
	}
}

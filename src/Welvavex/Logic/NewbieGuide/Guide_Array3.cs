/*
 * Defines guide 15 with the same two-group layout as Guide_Array2, but with Step_ChangeForm(4) and
 * assistant text 21093; GUIDE_ID feeds both the base constructor and the final sync step.
 */
namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_Array3 : GuideBase
	{
		public const int GUIDE_ID = 15;

		public Guide_Array3() : base(GUIDE_ID)
		{
			stepMgr.AppendGroup();
			new Step_Login2Home(){}.AppendTo(stepMgr);
			
			stepMgr.AppendGroup();
			var onBtnClickFrameEvent_TeachOpenFrame = new Step_FrameOpenListener() { destFrameId = 2 };
			onBtnClickFrameEvent_TeachOpenFrame.AppendTo(stepMgr);
			
			var changeForm = new Step_ChangeForm(4);
			changeForm.AppendTo(stepMgr);

			var showAssistantPopUpFrame = new Step_ShowAssistantFrame() { langTextId = 21093 , mClickToDeactive = true };
			showAssistantPopUpFrame.AppendTo(stepMgr);
		
			var step_showHand_onBtnClick_TeachOpenFrameBack = new Step_SyncGuideID(GUIDE_ID);
			step_showHand_onBtnClick_TeachOpenFrameBack.AppendTo(stepMgr);
		}
		
		private bool AutoForm()
		{
			return true;
		}
	}
}

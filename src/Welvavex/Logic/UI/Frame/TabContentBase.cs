/*
 * Wraps one GUI frame, looked up by id, as the content of a tab. Construction fetches the frame
 * and gives it the widget set TabWidgetFact holds at that moment, and Enable activates or
 * deactivates the frame through the frame manager.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UI.Frame {
	public class TabContentBase
	{
		private TabContentFrameBase frame = null;
		private string tabName = @"tab";
		private GUIFrameID tabFrameID = GUIFrameID.eNone;
		public TabContentBase(GUIFrameID _id)
		{
			tabFrameID = _id;
			// If the frame is missing or is not a TabContentFrameBase, the cast yields null and
			// SetWidget throws.
			frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)tabFrameID) as TabContentFrameBase;
			frame.SetWidget (TabWidgetFact.GetInstance().Widgets);
		}
		public TabContentFrameBase GetFrame()
		{
			return frame;
		}
		public virtual void Enable(bool enable)
		{
			if (null != frame)
            {
                if (enable)
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)tabFrameID);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)tabFrameID);
                }
            }
		}
		public virtual void ReFresh()
		{
			if (frame != null)
			{
				frame.ReFresh();
			}
		}
		public virtual void Destroy()
		{
			// Only drops this reference. The frame itself remains with the frame manager.
			frame = null;
		}
	}
}

using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Fires the handlers on the event id as if the button were clicked, with null sender and an
    /// empty command.
    /// </summary>
    public class Step_ClickBtnAuto : Step
    {
        private GUIFrameEventID _frameEventId = GUIFrameEventID.eNone;

        public GUIFrameEventID frameEventId
        {
            get { return _frameEventId; }
            set { _frameEventId = value; }
        }

        public override void Enter()
        {
            base.Enter();

			// With no handler attached there is nothing to fire, and the step still ends.
			if (GUIEventMgr.funcs[(int)_frameEventId] != null)
			{
				GUIEventMgr.funcs[(int)_frameEventId](null,null,string.Empty);
			}
			Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}

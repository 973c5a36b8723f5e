using Welvavex.Base.UI;
using Welvavex.Logic.NewbieGuide;
using Xunit;

namespace Welvavex.Tests
{
    public class GuideTests
    {
        [Fact]
        public void NewPlayerEntersTheGuidesPerformBattle()
        {
            using (GameRun run = GameRun.ToLogin())
            {
                run.Do("event eLoginQuickGame", "run 60");
                // The server has no player of this account yet (1301): guide 1, then guide 2, whose
                // stage group switches to the perform battle while its friend group waits in it.
                run.Do("event eEntryGame");
                run.WaitFor("level: Battle_Scene_20", 300);
                lock (run.Log) Assert.Contains("NewbieGuideStepMgr StartGuide 2", run.Log.ToString());
            }
        }

        [Fact]
        public void AnAutoClickStepEndsWhenNoHandlerIsOnItsEvent()
        {
            bool finished = false;
            Step_ClickBtnAuto step = new Step_ClickBtnAuto();
            step.frameEventId = GUIFrameEventID.eNewBieGuideBtnEvent;
            step.onFinished = s => finished = true;
            step.Enter();
            Assert.True(finished);
        }
    }
}

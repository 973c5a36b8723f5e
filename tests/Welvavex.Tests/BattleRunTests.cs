using Xunit;

namespace Welvavex.Tests
{
    public class BattleRunTests
    {
        /// <summary>
        /// A new player's first battle (guide 2's perform battle: five legions and a reinforcement against
        /// two waves of four) runs to its end as the guide leads it, and the game's own end opens the
        /// create-player frame, whose name is then sent to the server with the guide's end.
        /// </summary>
        [Fact]
        public void TheGuidesPerformBattleRunsToItsEndAndOpensTheCreatePlayerFrame()
        {
            using (GameRun run = GameRun.ToLogin())
            {
                run.Do("event eLoginQuickGame", "run 60");
                run.Do("event eEntryGame");
                // Energy 4: time stops and the guide's hand points at the first legion's hero skill.
                run.WaitFor("AssistantPopUpRightFrame", 1200);
                run.Do("event eBattleSelected BattleMainUI_Tutorial(Clone)/Bottom/Layer1/GroupSelectSoldierBtn/Button1/root 1");
                // A legion falls, the reinforcement comes in and the friend's message stops time again.
                run.WaitFor("eMessageBoxFrame", 900);
                run.Do("event eMsgBoxOK");
                run.WaitFor("eTeachMove114", 60);
                run.Do("event eIKown");
                run.WaitFor("eTeachMove133", 60);
                run.Do("event eCloseAssistant");
                string screen = run.WaitFor("eCreatePlayerFrame", 1800);
                Assert.DoesNotContain("AssistantPopUpRightFrame", screen);
                lock (run.Log)
                {
                    string log = run.Log.ToString();
                    Assert.Contains(" --------------------------UseHeroSkill-------- : Cost : 1", log);
                    Assert.Contains("OnTeamDie  >ePlayerB <<<   legionId+>>>  8", log);   // the second wave came and fell
                    Assert.Contains("OneGroupAllDie >> ePlayerB", log);                    // side B was wiped out: side A won
                }

                run.Do("event eCreatePlayerNextName", "run 10");
                run.Do("event eCreatePlayerEntry", "run 60");
                lock (run.Log) Assert.Contains("backend.homeHandler.guideEnd {\"guideStep\":2} -> 200", run.Log.ToString());
                Assert.Contains("level: Home", run.WaitFor("eNoviceTeachingCardFrame", 600));   // home, where the next guide goes on
            }
        }
    }
}

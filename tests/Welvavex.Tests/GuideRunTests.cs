using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    public class GuideRunTests
    {
        /// <summary>
        /// A player who left at guide 3 logs in: the teaching card shows, its skip goes back home, the
        /// guide's box is confirmed and guide 3's end reaches the server; guide 4 follows on the home
        /// screen with its assistant, and the summon building it points at opens the gacha frame. The next
        /// login goes on with guide 4.
        /// </summary>
        [Fact]
        public void GuideThreeRunsToItsEndAndGuideFourLeadsToTheGacha()
        {
            using (GameRun run = GameRun.Enter(GameRun.PlayerJson(data => data["player"]["meta"]["guide_id"] = 3)))
            {
                run.WaitFor("eNoviceTeachingCardFrame", 600);
                run.Do("run 100", "event eSkipTeachingGetCard", "run 30");
                Assert.Contains("MessageBox(Clone)/Label_in = \"Text 100835\"", run.WaitFor("eMessageBoxFrame", 60));
                run.Do("event eMsgBoxOK");
                string screen = run.WaitFor("AssistantPopUpRightFrame", 120);
                Assert.Contains("eStageHomeFrame", screen);
                lock (run.Log)
                {
                    Assert.Contains("backend.homeHandler.guideEnd {\"guideStep\":3} -> 200", run.Log.ToString());
                    Assert.Contains("NewbieGuideStepMgr StartGuide 4", run.Log.ToString());
                }
                Assert.Contains("eGachaFrame", run.Do("tap Home_LD/Summon", "run 60"));

                // Back another time, the player resumes at guide 4, not at the guide already done.
                run.StopPlayer();
                lock (run.Log) run.Log.Clear();
                run.StartPlayer();
                run.WaitFor("Server 1", 600);
                run.Do("event eEntryGame");
                screen = run.WaitFor("AssistantPopUpRightFrame", 600);
                Assert.DoesNotContain("eNoviceTeachingCardFrame", screen);
                lock (run.Log) Assert.Contains("guide_id : 4", run.Log.ToString());
            }
        }

        /// <summary>Guide 7 has no guide class: its player goes on into guide 8, home with its assistant.</summary>
        [Fact]
        public void AGuideIdWithNoGuideGoesOnIntoTheNext()
        {
            using (GameRun run = GameRun.Enter(GameRun.PlayerJson(data => data["player"]["meta"]["guide_id"] = 7)))
            {
                Assert.Contains("eStageHomeFrame", run.WaitFor("eAssistantPopFrame", 600));
                lock (run.Log) Assert.Contains("NewbieGuideStepMgr StartGuide 8", run.Log.ToString());
            }
        }
    }
}

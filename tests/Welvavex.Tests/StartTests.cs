using Xunit;

namespace Welvavex.Tests
{
    public class StartTests
    {
        [Fact]
        public void QuickStartThenTokenLoginOnTheNextRun()
        {
            using (GameRun run = GameRun.ToLogin())
            {
                string screen = run.Do("event eLoginQuickGame", "run 60");
                Assert.Contains("Server 1", screen);
                Assert.Contains("guest", screen);

                run.StopPlayer();
                run.StartPlayer();
                screen = run.WaitFor("Server 1", 600);
                Assert.Contains("guest", screen);
            }
        }

        /// <summary>
        /// The login frame's offline button with the server gone: the standalone data comes from the database and
        /// the code's offline player (guide_id 2) goes on to the guide's perform battle, played with no server.
        /// </summary>
        [Fact]
        public void TheOfflineButtonPlaysOnWithTheServerStopped()
        {
            using (GameRun run = GameRun.ToLogin())
            {
                run.StopServer();
                run.Do("run 30", "event eLogin2Home eStageLoginFrame");
                string screen = run.WaitFor("eStageBattleFrame", 600);
                Assert.Contains("level: Battle_Scene_20", screen);
                lock (run.Log) Assert.DoesNotContain("LoadDataForStandAlone", run.Log.ToString());   // no exception on the way
            }
        }
    }
}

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
    }
}

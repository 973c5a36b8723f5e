using Xunit;

namespace Welvavex.Tests
{
    public class AccountTests
    {
        [Fact]
        public void AccountLoginEntersTheHomeScreen()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do();
                Assert.Contains("eStageHomeFrame", screen);
                Assert.Contains("gold/num = \"200000\"", screen);
            }
        }
    }
}

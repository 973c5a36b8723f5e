/*
 * Tapping the NewMap building on the home screen opens the map selection and leaves the stage home
 * frame unopened.
 */
using Xunit;

namespace Welvavex.Tests
{
    public class PveTests
    {
        [Fact]
        public void TheExploreBuildingOpensTheMap()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do("tap NewMap", "run 60");
                Assert.Contains("SELECT_MAP", screen);
                Assert.DoesNotContain("eStageHomeFrame", screen);
            }
        }
    }
}

using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// The server's resource version (2) is newer than the packaged one (1): the check names it and its
        /// pack, the player agrees to the download box, the zip is fetched, its md5 checked and its files
        /// unzipped into the local resources, and the boot goes on to the login screen at version 2.
        /// </summary>
        [Fact]
        public void ANewerResourceVersionIsDownloadedAndUnzippedBeforeLogin()
        {
            using (GameRun run = new GameRun())
            {
                run.StartServer(GameRun.PlayerJson(data => data["resourceVer"] = "2"));
                run.StartPlayer();
                run.WaitFor("eDetermineFrame", 600);
                run.Do("event eDetermineFrameYes");
                string screen = run.WaitFor("eStageLoginFrame", 600);
                Assert.Contains("info/version = \"2\"", screen);
                lock (run.Log)
                {
                    Assert.Contains("UPDATE! unzip file [checksum]", run.Log.ToString());
                }
                Assert.Equal("RES_VERSION=2", File.ReadAllText(Path.Combine(run.Root, "client/data/LocalRes/checksum")).Trim());
            }
        }
    }
}

using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    public class AccountTests
    {
        /// <summary>The server stand-in's starting data with one value changed.</summary>
        static string Data(string key, string value)
        {
            // Sets a top-level key of the starting data to a string value, so Data("force", "1")
            // stores the text "1" and not a number.
            return GameRun.PlayerJson(data => data[key] = value);
        }

        [Fact]
        public void AForcedUpdateStopsTheBootWithItsMessage()
        {
            using (GameRun run = new GameRun())
            {
                run.StartServer(Data("force", "1"));
                run.StartPlayer();
                // The message box has to appear while the boot loading frame is still on screen.
                string screen = run.WaitFor("eMessageBoxFrame", 600);
                Assert.Contains("eGUIFrameBootLoading", screen);
                // Running 90 more shows the boot never moves on to the login stage.
                screen = run.Do("run 90");
                Assert.DoesNotContain("eStageLoginFrame", screen);
            }
        }

        [Fact]
        public void AnOlderServerAppVersionOnlyWarns()
        {
            // The run still reaches the login screen, and the message box is found there.
            using (GameRun run = GameRun.ToLogin(Data("appVer", "0.9.0")))
            {
                Assert.Contains("eMessageBoxFrame", run.Do());
            }
        }

        [Fact]
        public void AccountLoginEntersTheHomeScreen()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // 200000 is the starting data's gold, so seeing it means the home screen was
                // filled from the account.
                Assert.Contains("gold/num = \"200000\"", run.Do());
            }
        }

        [Fact]
        public void RegisterSelectAServerAndLogOut()
        {
            using (GameRun run = GameRun.ToLogin())
            {
                run.Do("event eLoginSwitching", "run 5");
                run.Do("type account/LabelInput/Label newbie1", "type password/Label secret", "event eLoginRegister");
                // The account name appears only after registration; the first server, Server 1, is
                // the one preselected.
                string screen = run.WaitFor("user_account = \"newbie1\"");
                Assert.Contains("Btn_Server/Label = \"Server 1\"", screen);

                screen = run.Do("event eLoginSelectServer", "run 5");
                Assert.Contains("Btn_serverCell2/Label = \"Server 2\"", screen);
                screen = run.Do("click servers/Btn_serverCell2", "run 5");
                Assert.Contains("Btn_Server/Label = \"Server 2\"", screen);

                // Logout asks for confirmation, and user_account is gone only after
                // eDetermineFrameYes.
                run.Do("event eLoginUserLogout", "run 5");
                screen = run.Do("event eDetermineFrameYes", "run 30");
                Assert.DoesNotContain("user_account", screen);
            }
        }

        /// <summary>Ten servers: the list's second page shows the ninth and the tenth in its first cells.</summary>
        [Fact]
        public void TheServerListPagesByItsEightCells()
        {
            // The starting data already holds Server 1 and Server 2; i = 3..10 adds eight more,
            // ten in all, so with eight cells per page the second page starts at Server 9.
            string data = GameRun.PlayerJson(d =>
            {
                for (int i = 3; i <= 10; i++) d["servers"].AsArray().Add(JsonNode.Parse("{\"server_id\":" + i + ",\"server_name\":\"Server " + i + "\",\"status\":0}"));
            });
            using (GameRun run = GameRun.ToLogin(data))
            {
                run.Do("event eLoginSwitching", "run 5");
                run.Do("type account/LabelInput/Label newbie1", "type password/Label secret", "event eLoginRegister");
                run.WaitFor("user_account = \"newbie1\"");
                run.Do("event eLoginSelectServer", "run 5");
                string screen = run.Do("click Btn_next", "run 5");
                Assert.Contains("Btn_serverCell1/Label = \"Server 9\"", screen);
                Assert.Contains("Btn_serverCell2/Label = \"Server 10\"", screen);
            }
        }

        [Fact]
        public void AnEmptyOrTakenAccountShowsTheCodesMessage()
        {
            using (GameRun run = GameRun.ToLogin())
            {
                run.Do("event eLoginSwitching", "run 5");
                // The account field is left empty, so registration is refused with one tip.
                string screen = run.Do("type password/Label secret", "event eLoginRegister", "run 10");
                Assert.Contains("ScreenTips(Clone)(Clone) = \"Text 70123\"", screen);
                // player1 is the starting data's account, so registering it again is refused with
                // a different tip.
                screen = run.Do("run 120", "type account/LabelInput/Label player1", "event eLoginRegister", "run 30");
                Assert.Contains("ScreenTips(Clone)(Clone) = \"Text 70118\"", screen);
            }
        }

        [Fact]
        public void ATokenTheServerNoLongerKnowsIsDroppedForTheLoginScreen()
        {
            using (GameRun run = GameRun.ToLogin())
            {
                // A quick game logs in as a guest, and that guest account is what the restarted
                // server will not know.
                Assert.Contains("guest", run.Do("event eLoginQuickGame", "run 60"));
                // The player and the server are stopped before the server's folder is deleted.
                run.StopPlayer();
                run.StopServer();
                // A server with fresh state: the guest's token is unknown to it.
                if (Directory.Exists(Path.Combine(run.Root, "server"))) Directory.Delete(Path.Combine(run.Root, "server"), true);
                // No data is passed here, so the server starts from its plain starting state.
                run.StartServer();
                run.StartPlayer();
                run.WaitFor("eStageLoginFrame", 600);
                // Once back at the login screen, no account is shown: the stored token was
                // dropped.
                Assert.DoesNotContain("user_account", run.Do("run 60"));
            }
        }
    }
}

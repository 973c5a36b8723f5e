using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    public class HomeTests
    {
        /// <summary>The server stand-in's starting data with one value of the starting player's meta changed.</summary>
        static string WithMeta(string key, int value)
        {
            JsonObject data = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Repo, "stubs/GameServer/player.json"))).AsObject();
            data["player"]["meta"][key] = value;
            return data.ToJsonString();
        }

        [Fact]
        public void HomeShowsTheNoticeAndThePlayer()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do("run 10");
                Assert.Contains("GAME_ANNOUN", screen);
                Assert.Contains("This is a local game server stand-in.", screen);

                screen = run.Do("event EPlayerInfo eStageHomeFrame", "run 30");
                Assert.Contains("PlayerName/Name = \"Player1\"", screen);
                Assert.Contains("PlayerId/Number = \"10001\"", screen);
                Assert.Contains("PlayerLevel/Number = \"1\"", screen);
            }
        }

        [Fact]
        public void BuyGoldAndEnergyWithDiamonds()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do("event eBuyGold eStageHomeFrame", "run 30");
                Assert.Contains("eConfirmPurchaseFrame", screen);
                screen = run.Do("event eConfirmPurchaseFrameOK", "run 30");
                Assert.Contains("gold/num = \"210000\"", screen);
                Assert.Contains("gem/test = \"9990\"", screen);

                run.Do("event eBuyPower eStageHomeFrame", "run 30");
                screen = run.Do("event eConfirmPurchaseFrameOK", "run 30");
                Assert.Contains("vitality/Label = \"160/", screen);
                Assert.Contains("gem/test = \"9970\"", screen);
            }
        }

        [Fact]
        public void BuyGoldWithoutDiamondsShowsTheMessage()
        {
            using (GameRun run = GameRun.ToHome(WithMeta("diamond", 5)))
            {
                run.Do("event eBuyGold eStageHomeFrame", "run 30");
                string screen = run.Do("event eConfirmPurchaseFrameOK", "run 30");
                Assert.Contains("gold/num = \"200000\"", screen);
                Assert.Contains("Text 70179", screen);
            }
        }

        [Fact]
        public void ALockedFeatureShowsItsUnlockMessage()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do("event eHome2DailyQuest eStageHomeFrame", "run 30");
                Assert.Contains("Feature unlock msg", screen);
                Assert.DoesNotContain("eDailyQuestFrame", screen);
            }
        }

        [Fact]
        public void MailIsReadAndItsGiftClaimed()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do("event eHome2Mail eStageHomeFrame", "run 30");
                Assert.Contains("mail_title = \"Welcome\"", screen);
                Assert.Contains("left/num = \"0/1\"", screen);

                run.Do("event eMaillGetGift eMailFrame", "run 30");
                screen = run.Do("event eFrame_Back eMailInFrame", "run 30");
                Assert.Contains("gold/num = \"201000\"", screen);
            }
        }

        [Fact]
        public void FriendsListShowsTheFriend()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do("event eHome2Social eStageHomeFrame", "run 30");
                Assert.Contains("eFriendListFrame", screen);
                Assert.Contains("FriendList(Clone)/right/num = \"1\"", screen);
                Assert.Contains("Stars/level_Num = \"5\"", screen);
            }
        }

        [Fact]
        public void TheSignatureIsSavedAndFeedbackSent()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("event EPlayerInfo eStageHomeFrame", "run 30");
                run.Do("type Window_Up/Player_Info/PlayerNote/Label Hello there", "event ePlayerIfOK ePlayerInfoFrame", "run 30");

                // The feedback field is there once the frame has looked it up (the first send, empty, sends nothing).
                run.Do("event ePlayerGM ePlayerInfoFrame", "run 30", "event eSendGM", "run 5");
                string screen = run.Do("type Window_Up/Text/Text/Label The map is great", "event eSendGM", "run 60");
                Assert.Contains("Text 70163", screen);

                // The next run of the game shows the signature the server kept.
                run.StopPlayer();
                run.StartPlayer();
                run.WaitFor("user_account = \"player1\"", 600);
                run.Do("event eEntryGame");
                run.WaitFor("eStageHomeFrame", 600);
                screen = run.Do("event EPlayerInfo eStageHomeFrame", "run 30");
                Assert.Contains("PlayerNote/Label = \"Hello there\"", screen);
            }
        }
    }
}

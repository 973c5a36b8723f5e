using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>The arena's and the treasure rob's fights, from the challenge through the battle to its end and result.</summary>
    public class ArenaFightTests
    {
        /// <summary>The server stand-in's starting player at level 10 (the arena and the activities are open).</summary>
        static string Level10(Action<JsonNode> change = null)
        {
            return GameRun.PlayerJson(data =>
            {
                data["player"]["meta"]["level"] = 10;
                change?.Invoke(data["player"]);
            });
        }

        /// <summary>The player (rank 100) challenges the first opponent (Cato, rank 20), starts the fight on the
        /// formation frame and breaks the enemy base: the win frame opens after arenaEnd, and back in the arena the
        /// new best rank opens HighHistory.</summary>
        [Fact]
        public void AnArenaChallengeRunsToItsEndAndANewBestRankShowsTheHighHistory()
        {
            using (GameRun run = GameRun.ToHome(Level10()))
            {
                run.Do("tap Home_LD/Arena");
                run.WaitFor("eArenaFrame", 150);
                run.Do("event eFormAnchorChallenge eArenaFrame 0");
                run.WaitFor("eStageBattleFrameEm", 300);
                run.Fight();
                run.WaitFor("eBattleWinResultFrame", 1800);
                lock (run.Log) Assert.Contains("backend.arenaHandler.arenaEnd {\"targetID\":\"20003\",\"result\":1} -> 200", run.Log.ToString());
                run.Do("event eBattleClear eBattleWinResultFrame GoHome");
                string screen = run.WaitFor("eHighHistory", 300);
                Assert.Contains("Arena(Clone)/Arematext/rank_num = \"20\"", screen);
                Assert.Contains("Arena(Clone)/Arematext/RemainTime = \"4\"", screen);
                Assert.Contains("Window/rank_highest_num = \"20\"", screen);
            }
        }

        /// <summary>A row of the rank list asks getTargetInfo for that player and shows their team in TeamDetailedPop.</summary>
        [Fact]
        public void ARankListRowShowsThePlayersTeam()
        {
            using (GameRun run = GameRun.ToHome(Level10()))
            {
                run.Do("tap Home_LD/Arena");
                run.WaitFor("eArenaFrame", 150);
                run.Do("event eFormRank eArenaFrame");
                run.WaitFor("eRankList", 150);
                run.Do("event eRankShowPop eRankList 20003");
                run.WaitFor("eArenaDetailed", 60);
            }
        }

        /// <summary>A raid on a target for the missing fragment runs to its end: robTreasureChipEnd answers whether the
        /// fragment was taken (the stand-in's chance is one in two) and PvpRobWinAndLoseFrame shows that answer.</summary>
        [Fact]
        public void ATreasureRaidRunsToItsEndAndTheResultShowsWhetherTheFragmentWasTaken()
        {
            string data = Level10(p => p["x"]["treasureChips"] = JsonNode.Parse("[{\"id\":3001,\"chips\":[{\"id\":30011,\"num\":1}]}]"));
            using (GameRun run = GameRun.ToHome(data))
            {
                run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 2", "run 30", "event eJoinActivity eActivTackFrame");
                run.WaitFor("eTreaSyntheticFrame", 60);
                run.Do("event eRobTreaInfo eTreaSyntheticFrame 30012", "run 30", "event eRobFragTarget eRobFragInfo");
                run.WaitFor("eRobArenaFrame", 60);
                run.Do("event eFormAnchorChallenge eRobArenaFrame 0");
                run.WaitFor("eStageBattleFrameEm", 300);
                run.Fight();
                string screen = run.WaitFor("eRobWinAndLoseFrame", 1800);
                Assert.Contains("background/box_upLab = gui_battle_result_victory", screen);
                string log;
                lock (run.Log) log = run.Log.ToString();
                Assert.Contains("backend.equipmentHandler.robTreasureChipEnd {\"targetPlayerID\":\"20001\",\"treasureChipID\":30012,\"result\":1} -> 200", log);
                bool got = log.Contains("robTreasureChipEnd jo :{\"code\":200,\"isGot\":1}");
                Assert.Equal(got, screen.Contains("robfragtext/get/fragname = \"Equipment 1\""));
            }
        }

        /// <summary>A raid costs 2 stamina: with 1 left, robTreasureChipStart answers 9162 and the code shows its tip.</summary>
        [Fact]
        public void ARaidWithTooLittleStaminaShowsTheCodesTip()
        {
            string data = Level10(p =>
            {
                p["meta"]["stamina"] = 1;
                p["x"]["treasureChips"] = JsonNode.Parse("[{\"id\":3001,\"chips\":[{\"id\":30011,\"num\":1}]}]");
            });
            using (GameRun run = GameRun.ToHome(data))
            {
                run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 2", "run 30", "event eJoinActivity eActivTackFrame");
                run.WaitFor("eTreaSyntheticFrame", 60);
                run.Do("event eRobTreaInfo eTreaSyntheticFrame 30012", "run 30", "event eRobFragTarget eRobFragInfo");
                run.WaitFor("eRobArenaFrame", 60);
                run.Do("event eFormAnchorChallenge eRobArenaFrame 0");
                Assert.DoesNotContain("Battle_Scene", run.WaitFor("ScreenTips(Clone)(Clone) = \"Text 101228\"", 60));
            }
        }
    }
}

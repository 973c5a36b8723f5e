using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>The PvP places of the home town, reached as a person does: a finger on the building.</summary>
    public class PvpTests
    {
        /// <summary>The server stand-in's starting data with the starting player at a level, so the features that
        /// unlock by level are open.</summary>
        static string PlayerAtLevel(int level, Action<JsonNode> change = null)
        {
            string d = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "Welvavex.sln"))) d = Path.GetDirectoryName(d);
            JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(d, "stubs/GameServer/player.json")));
            data["player"]["meta"]["level"] = level;
            change?.Invoke(data["player"]);
            return data.ToJsonString();
        }

        [Fact]
        public void TheMineOpensThePvpMapWithTheTriesLeft()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("tap Home_LD/coin");
                string screen = run.WaitFor("eSelectPvpMapFrame", 150);
                Assert.Contains("Map_Info/RemainTime = \"10\"", screen);
            }
        }

        [Fact]
        public void TheArenaListsOpponentsAndTheRankList()
        {
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10)))
            {
                run.Do("tap Home_LD/Arena");
                string screen = run.WaitFor("eArenaFrame", 150);
                Assert.Contains("opponent1/name = \"Cato\"", screen);
                Assert.Contains("Arematext/rank_num = \"100\"", screen);
                run.Do("event eFormRank eArenaFrame");
                run.WaitFor("eRankList", 150);
            }
        }
    

        [Fact]
        public void NoArenaTriesLeftOffersToBuyOneAndTheBoughtTryCounts()
        {
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10, p => p["arenaInfo"]["usedTimes"] = 5)))
            {
                run.Do("tap Home_LD/Arena");
                Assert.Contains("Arematext/RemainTime = \"0\"", run.WaitFor("eArenaFrame", 150));
                run.Do("event eFormAnchorChallenge eArenaFrame 0");
                run.WaitFor("Label_in = \"Text 70186\"", 60);
                run.Do("event eDetermineFrameYes");
                run.WaitFor("Arematext/RemainTime = \"1\"", 60);
            }
        }

        [Fact]
        public void AVipResetsTheArenaCooldown()
        {
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10, p => { p["arenaInfo"]["nextFightTime"] = 600; p["meta"]["vip"] = 2; })))
            {
                run.Do("tap Home_LD/Arena");
                Assert.Contains("Arematext/Arena_time = \"09:", run.WaitFor("eArenaFrame", 150));
                run.Do("event eResetCooling eArenaFrame");
                run.WaitFor("Label_in = \"Text 70182\"", 60);
                run.Do("event eDetermineFrameYes");
                run.WaitFor("Arematext/RemainTime = \"5\"", 60);
            }
        }

        [Fact]
        public void TheArenaShopSellsForArenaCoinsAndTheRecordsOpen()
        {
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10)))
            {
                run.Do("tap Home_LD/Arena");
                run.WaitFor("eArenaFrame", 150);
                run.Do("event eShowArenaShop eArenaFrame");
                Assert.Contains("ArenaShop(Clone)/token/num = \"1000\"", run.WaitFor("eArenaShop", 60));
                run.Do("event eBugArenaShop eArenaShop 1", "run 10", "event eDetermineFrameYes");
                run.WaitFor("ArenaShop(Clone)/token/num = \"900\"", 60);
                run.Do("event eArenaRecord eArenaFrame");
                run.WaitFor("eChallengeRecord", 60);
            }
        }
    }
}

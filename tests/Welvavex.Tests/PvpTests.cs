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
        static string PlayerAtLevel(int level)
        {
            string d = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "Welvavex.sln"))) d = Path.GetDirectoryName(d);
            JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(d, "stubs/GameServer/player.json")));
            data["player"]["meta"]["level"] = level;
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
    }
}

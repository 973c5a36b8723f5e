/*
 * Drives the home town's PvP features through GameRun. Each test taps a building or sends UI
 * events, waits for a frame name or label text to appear in the screen dump, and checks labels
 * such as tries left, rank, coin counts and tip texts. Every test except the mine test starts from
 * PlayerAtLevel(10), sometimes with more player fields changed.
 */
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
            // The level is set on player.meta first and the player node is then passed to the
            // optional change, so a change may also override the level.
            return GameRun.PlayerJson(data =>
            {
                data["player"]["meta"]["level"] = level;
                change?.Invoke(data["player"]);
            });
        }

        [Fact]
        public void TheMineOpensThePvpMapWithTheTriesLeft()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // The mine is reached by tapping Home_LD/coin; with the default data, the PvP map
                // frame shows 10 tries left.
                run.Do("tap Home_LD/coin");
                string screen = run.WaitFor("eSelectPvpMapFrame", 150);
                Assert.Contains("Map_Info/RemainTime = \"10\"", screen);
            }
        }

        [Fact]
        public void TheArenaListsOpponentsAndTheRankList()
        {
            // With the starting data, the arena frame lists the opponent Cato and rank 100; the
            // eFormRank event then opens the rank list.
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
            // With usedTimes at 5 the frame shows 0 tries left; a challenge then brings up tip
            // 70186, and accepting it leaves 1 try, the bought one.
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
            // With vip at 2 and nextFightTime at 600, the frame shows a countdown beginning "09:";
            // accepting tip 70182 clears it, and the tries left show 5.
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
            // The shop opens with 1000 arena coins, and buying item 1 and confirming leaves 900,
            // so that item costs 100; the challenge records open afterwards.
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10)))
            {
                run.Do("tap Home_LD/Arena");
                run.WaitFor("eArenaFrame", 150);
                run.Do("event eShowArenaShop eArenaFrame");
                Assert.Contains("ArenaShopCell(Clone)/item_name = \"Equipment 1\"", run.WaitFor("ArenaShop(Clone)/token/num = \"1000\"", 60));
                run.Do("event eBugArenaShop eArenaShop 1", "run 10", "event eDetermineFrameYes");
                run.WaitFor("ArenaShop(Clone)/token/num = \"900\"", 60);
                run.Do("event eArenaRecord eArenaFrame");
                run.WaitFor("eChallengeRecord", 60);
            }
        }
    

        [Fact]
        public void TheGloryRoadOpensFromTheActivitiesWithItsShopAndRanking()
        {
            // Entry 1 of the activity list is the glory road; its shop shows the 200 gloryMoney
            // set here as its token count, and its ranking pop-up for entry 1 shows the name Cato.
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10, p => p["meta"]["gloryMoney"] = 200)))
            {
                run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 1", "run 30", "event eJoinActivity");
                run.WaitFor("eDottFrame", 60);
                run.Do("event eOpenGloryShop eDottFrame");
                Assert.Contains("ArenaShop(Clone)/token/num = \"200\"", run.WaitFor("eArenaShop", 60));
                run.Do("event eFrame_Back eArenaShop", "run 10", "event eOpenDottRank eDottFrame");
                run.WaitFor("eDottRankFrame", 60);
                run.Do("event eRankShowPop eDottRankFrame 1");
                run.WaitFor("Title/name = \"Cato\"", 60);
            }
        }
    

        [Fact]
        public void TheTreasureRobWithNoFragmentsShowsTheCodesTip()
        {
            // Entry 2 of the activity list leads to the treasure rob; with no fragments held,
            // joining it brings up tip 101220.
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10)))
            {
                run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 2");
                run.WaitFor("eActivTackFrame", 60);
                run.Do("event eJoinActivity eActivTackFrame");
                run.WaitFor("= \"Text 101220\"", 60);
            }
        }
    

        [Fact]
        public void TheTreasureRobListsTargetsForAMissingFragmentAndStartsTheRaid()
        {
            // The player holds one of fragment 30011 for treasure 3001, so the synthesis frame
            // shows 1 for the first fragment and 0 for the second. Asking for targets for the
            // missing 30012 lists Aldric, whose challenge loads the Battle_Scene_02 level.
            string data = PlayerAtLevel(10, p => p["x"]["treasureChips"] = JsonNode.Parse("[{\"id\":3001,\"chips\":[{\"id\":30011,\"num\":1}]}]"));
            using (GameRun run = GameRun.ToHome(data))
            {
                run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 2", "run 30", "event eJoinActivity eActivTackFrame");
                string screen = run.WaitFor("eTreaSyntheticFrame", 60);
                Assert.Contains("cimelia_frag1/frag/label = \"1\"", screen);
                Assert.Contains("cimelia_frag2/frag/label = \"0\"", screen);
                run.Do("event eRobTreaInfo eTreaSyntheticFrame 30012", "run 30", "event eRobFragTarget eRobFragInfo");
                Assert.Contains("RobTreasureArena(Clone)/opponent1/name = \"Aldric\"", run.WaitFor("eRobArenaFrame", 60));
                run.Do("event eFormAnchorChallenge eRobArenaFrame 0");
                run.WaitFor("level: Battle_Scene_02", 150);
            }
        }
    

        [Fact]
        public void TheGloryRoadFightGoesThroughItsFormToTheBattle()
        {
            // The glory road fight passes through its own form frame before the battle level
            // loads.
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10)))
            {
                run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 1", "run 30", "event eJoinActivity");
                run.WaitFor("eDottFrame", 60);
                run.Do("event eDottFight eDottFrame");
                run.WaitFor("eDottFormFrame", 60);
                run.Do("event eDottStartFight eDottFormFrame");
                run.WaitFor("level: Battle_Scene_02", 150);
            }
        }
    

        [Fact]
        public void AGloryRoadSupplyAheadOfTheCurrentStageShowsTheCodesTip()
        {
            // Entry 2 of the glory road's enemy list opens a supply frame, and choosing goods 1
            // there brings up tip 101105.
            using (GameRun run = GameRun.ToHome(PlayerAtLevel(10)))
            {
                run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 1", "run 30", "event eJoinActivity");
                run.WaitFor("eDottFrame", 60);
                run.Do("event eClickDottEnemyItem eDottFrame 2");
                run.WaitFor("eDottSupplyFrame", 60);
                run.Do("event eChooseOnGoods eDottSupplyFrame 1");
                run.WaitFor("= \"Text 101105\"", 60);
            }
        }
    }
}

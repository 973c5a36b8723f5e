/*
 * Drives the game from its home screen against player data prepared by GameRun.PlayerJson, in
 * which a level-10 player has PVP stage 1301 held by Aldric and one unread history report (id 7)
 * about it. Each test sends commands through run.Do and run.WaitFor and checks two things: the
 * screen text those calls return, and the backend call lines in run.Log. Data builds the JSON,
 * with an optional edit per test. ToIntelligence opens mail's second tab. Log copies the call log
 * for the assertions.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>
    /// The PVP map's stages reached without the map's islands: the intelligence list (mail's second tab) holds a
    /// report on mine 1301, held by Aldric, and its revenge raids that stage.
    /// </summary>
    public class PvpMapTests
    {
        /// <summary>The server stand-in's starting data at level 10, with mine 1301 held by Aldric and his report.</summary>
        static string Data(Action<JsonObject> change = null)
        {
            // PlayerJson passes the parsed default data to the callback, so only the fields named
            // here differ from the defaults.
            return GameRun.PlayerJson(data =>
            {
                JsonObject p = data["player"].AsObject();
                p["meta"]["level"] = 10;
                // Status 2, level 5 and force 300 describe a stage held by Aldric; later tests
                // change status and outcome through the change callback.
                p["pvp_stage"] = JsonNode.Parse("[{\"id\":1301,\"status\":2,\"level\":5,\"s_player_name\":\"Aldric\",\"player_id\":\"20001\",\"outcome\":0,"
                    + "\"player_role_id\":2,\"player_force\":300,\"refill_duration\":0,\"revolt\":0,\"revolt_time\":0,\"protect_time\":0,\"refresh_times\":0}]");
                // The report's id 7 is the argument every click event below passes, and its sid
                // 1301 is the stage a revenge raid targets; res 150 is what the detail panel shows
                // as robbed.
                p["pvp_history"] = JsonNode.Parse("[{\"id\":7,\"sid\":1301,\"type\":1,\"p_type\":0,\"result\":0,\"isread\":0,\"gapTime\":3600,"
                    + "\"opp_name\":\"Aldric\",\"force\":300,\"res\":150,\"card_id\":2}]");
                // The edit runs after the defaults are written, so a test can overwrite any of
                // them, such as pvp_stage[0].status or pvpCount.
                if (change != null) change(p);
            });
        }

        static string ToIntelligence(GameRun run)
        {
            run.Do("event eHome2Mail eStageHomeFrame", "run 60");
            // Only the second Do's screen is returned, taken after the switch to tab 2.
            return run.Do("event eOperateCard_Tab eMailCommonTabFrame 2", "run 60");
        }

        static string Log(GameRun run)
        {
            // Locks on the log object before copying it, so the text is read as one snapshot.
            lock (run.Log) return run.Log.ToString();
        }

        [Fact]
        public void TheIntelligenceListShowsAReportAndReadingItMarksItRead()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                string screen = ToIntelligence(run);
                // The counter starts at 1/1 because the only report has isread 0; after reading it
                // drops to 0/1.
                Assert.Contains("IntelligenceFrame(Clone)/left/num = \"1/1\"", screen);
                Assert.Contains("Intelligence(Clone)/GameObject/name = \"Text 100308\"", screen);   // a lost defence
                Assert.Contains("Intelligence(Clone)/GameObject/content = \"Text 100311\"", screen); // of a gold mine

                // Clicking report 7 fills the right-hand detail panel from the report's opp_name
                // and res.
                screen = run.Do("event eClickIntelligenceItem eIntelligenceFrame 7", "run 30");
                Assert.Contains("right/background/Enemy_Name = \"Aldric\"", screen);
                Assert.Contains("right/background/Res_Robbed_Num = \"150\"", screen);
                Assert.Contains("IntelligenceFrame(Clone)/left/num = \"0/1\"", screen);
                // Opening the report also sends readPvpHistory with its id, and the server answers
                // 200.
                Assert.Contains("backend.mailHandler.readPvpHistory {\"id\":7} -> 200", Log(run));
            }
        }

        [Fact]
        public void ARevengeRaidsTheEnemyStageToTheWinFrame()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                ToIntelligence(run);
                // Revenge straight from list item 7, without opening its detail panel first.
                run.Do("event eClickIntelligenceRevenge eIntelligenceFrame 7");
                run.WaitFor("eStageBattleFrameEm", 600);
                // Map 13 and stage 1301 come from the report's sid; the start is logged before the
                // battle frame appears.
                Assert.Contains("backend.mapHandler.pvpStart {\"mapID\":13,\"stageID\":1301} -> 200", Log(run));
                run.Fight();
                string screen = run.WaitFor("ePvpBattleWinResultFrame", 2400);
                Assert.Contains("PvpBattleWinResult(Clone)/Award/pipe1/attack_txt2 = \"1/500\"", screen);   // the stage's output, now ours
                // After Fight, the end call reports result 1 for the same map and stage.
                Assert.Contains("backend.mapHandler.pvpEnd {\"mapID\":13,\"stageID\":1301,\"result\":1} -> 200", Log(run));
            }
        }

        [Fact]
        public void TheLostDefencesRevengeButtonRaidsItsStage()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                ToIntelligence(run);
                // This time the report is opened first, and the revenge button on its right panel
                // is addressed by object path, not by frame name.
                run.Do("event eClickIntelligenceItem eIntelligenceFrame 7", "run 30", "event eClickIntelligenceRevenge IntelligenceFrame(Clone)/right/Button");
                run.WaitFor("eStageBattleFrameEm", 600);
                Assert.Contains("backend.mapHandler.pvpStart {\"mapID\":13,\"stageID\":1301} -> 200", Log(run));
            }
        }

        [Fact]
        public void ThePvpMapBuysATry()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                run.Do("tap Home_LD/coin");
                // The default data leaves 10 tries; the bought one raises it to 11 once the
                // confirmation is accepted.
                Assert.Contains("Map_Info/RemainTime = \"10\"", run.WaitFor("eSelectPvpMapFrame", 150));
                run.Do("event eHomeBuyPvpTime eSelectPvpMapFrame");
                run.WaitFor("Label_in = \"Text 70198\"", 30);
                run.Do("event eDetermineFrameYes");
                run.WaitFor("Map_Info/RemainTime = \"11\"", 60);
            }
        }

        [Fact]
        public void NoMoreBuysShowsTheCodesTip()
        {
            using (GameRun run = GameRun.ToHome(Data(p => p["pvpCount"]["buyTimesCost"] = -1)))
            {
                run.Do("tap Home_LD/coin");
                run.WaitFor("eSelectPvpMapFrame", 150);
                run.Do("event eHomeBuyPvpTime eSelectPvpMapFrame");
                string screen = run.WaitFor("= \"Text 50040\"", 30);
                Assert.DoesNotContain("eDetermineFrame", screen);
            }
        }

        [Fact]
        public void TheMapsCollectButtonGathersAndSoDoesTheEmptyPanels()
        {
            // Status 1 with outcome 500 gives the stage 500 gold waiting to be collected.
            using (GameRun run = GameRun.ToHome(Data(p => { p["pvp_stage"][0]["status"] = 1; p["pvp_stage"][0]["outcome"] = 500; })))
            {
                run.Do("tap Home_LD/coin");
                run.WaitFor("eSelectPvpMapFrame", 150);
                run.Do("event eHomeOneKeyGetGold eSelectPvpMapFrame", "run 30");   // no gems stored: their panel opens
                run.Do("event eHomeResGather ehomeResInfoFrame", "run 30");
                // The shown gold is 200500, the player's gold plus the 500 collected.
                Assert.Contains("gold/num = \"200500\"", run.Do("event eFrame_Back ehomeResInfoFrame", "run 30"));
                // One-key collect gathers the 500 gold; the gems panel's own gather then sends a
                // second gatherAll with both quantities 0.
                Assert.Contains("gatherAll {\"goldQuantity\":500,\"diamondQuantity\":0} -> 200", Log(run));
                Assert.Contains("gatherAll {\"goldQuantity\":0,\"diamondQuantity\":0} -> 200", Log(run));
            }
        }

        [Fact]
        public void ARaidWithNoTriesLeftOffersToBuyOneAndTheBoughtTryStartsIt()
        {
            // With count 0 the first revenge fails, and the buy offer opens instead of a battle.
            using (GameRun run = GameRun.ToHome(Data(p => p["pvpCount"]["count"] = 0)))
            {
                ToIntelligence(run);
                run.Do("event eClickIntelligenceRevenge eIntelligenceFrame 7");
                run.WaitFor("Label_in = \"Text 70198\"", 150);
                run.Do("event eDetermineFrameYes", "run 60");
                run.Do("event eClickIntelligenceRevenge eIntelligenceFrame 7");
                run.WaitFor("eStageBattleFrameEm", 600);
                string log = Log(run);
                // The first pvpStart is answered 2015, which brings up the offer; after
                // buyPvpTimes succeeds, the second revenge starts the battle.
                Assert.Contains("backend.mapHandler.pvpStart {\"mapID\":13,\"stageID\":1301} -> 2015", log);
                Assert.Contains("backend.mapHandler.buyPvpTimes {} -> 200", log);
            }
        }
    }
}

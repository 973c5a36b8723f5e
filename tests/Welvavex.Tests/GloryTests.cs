/*
 * Drives the glory road end to end through a GameRun. Each test builds the starting player JSON
 * with Player, often adding AtStage's glory data, then enters the road with ToRoad. It then sends
 * UI events and waits for frames or screen text. Player sets level 10 before the test's change
 * runs, so a change can still override it. Every road event needs ToRoad to have reached
 * eDottFrame first. Assertions match the screen dump by object paths under Road, and one test also
 * reads the run's log.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>The glory road (the tower defence of the activities): its road of stages, boxes, supplies, form and fight.</summary>
    public class GloryTests
    {
        /// <summary>
        /// Path prefix of the road frame in the screen dump; the road assertions append a child
        /// path to it.
        /// </summary>
        const string Road = "GuardTowerUI(Clone)/";

        /// <summary>The server stand-in's starting player at level 10 (the road is open), with a change to its data.</summary>
        static string Player(Action<JsonNode> change)
        {
            return GameRun.PlayerJson(data =>
            {
                data["player"]["meta"]["level"] = 10;
                // Only the player node is passed on, so the changes index p["glory"] or p["card"]
                // relative to it.
                change(data["player"]);
            });
        }

        /// <summary>The road's glory data: the current stage and card 2 in the road's form.</summary>
        static Action<JsonNode> AtStage(int stage)
        {
            return p =>
            {
                p["glory"]["curStage"] = stage;
                // Replaces the whole forms array with this one entry for card 2, so the test sees
                // only this form whatever the starting data held.
                p["glory"]["forms"] = JsonNode.Parse("[{\"form_id\":1,\"team_type\":1,\"card_id\":2,\"team_shape\":1,\"pos_x\":0,\"pos_y\":0,\"pos_z\":0,"
                    + "\"hero_pos_x\":0,\"hero_pos_y\":0,\"hero_pos_z\":0,\"status\":1,\"idx\":1}]");
            };
        }

        static GameRun ToRoad(string player)
        {
            GameRun run = GameRun.ToHome(player);
            // Goes from home to the activity list, clicks the first item and joins it; the run
            // steps between events give each frame time to open before the next event.
            run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 1", "run 30", "event eJoinActivity");
            // Callers get the run only once the road frame is showing, waiting at most 60.
            run.WaitFor("eDottFrame", 60);
            return run;
        }

        [Fact]
        public void TheRoadShowsTheStagesAheadAndAResetStartsItAgainForOneTry()
        {
            using (GameRun run = ToRoad(Player(AtStage(3))))
            {
                string screen = run.Do("run 10");
                Assert.Contains(Road + "dottNameLa = \"3\"", screen);
                Assert.Contains(Road + "reSetTimes = \"3/3\"", screen);
                Assert.Contains(Road + "Unit/Unit2/SquareCard(Clone)/suit = Heart", screen);
                run.Do("event eDottReset eDottFrame");
                // A reset sends the stage label back to 1 and spends one of the three resets, so
                // 3/3 becomes 2/3.
                screen = run.WaitFor(Road + "dottNameLa = \"1\"", 60);
                Assert.Contains(Road + "reSetTimes = \"2/3\"", screen);
                // Slot 4 lay past the last stage before the reset; after it, it shows stage 4.
                Assert.Contains(Road + "Unit/Unit4/SquareCard(Clone)/suit = Heart", screen);
            }
        }

        [Fact]
        public void TheCurrentBoxGivesItsRewardAndTheRoadGoesOn()
        {
            using (GameRun run = ToRoad(Player(AtStage(3))))
            {
                // At stage 3, clicking slot 3 opens the current box; once the gift frame shows,
                // the stage label has moved on to 4.
                run.Do("event eClickDottEnemyItem eDottFrame 3");
                string screen = run.WaitFor("eGetOneGiftFrame", 60);
                Assert.Contains(Road + "dottNameLa = \"4\"", screen);
            }
        }

        [Fact]
        public void TheCurrentSupplyRestoresTheTowerAndTheRoadGoesOn()
        {
            using (GameRun run = ToRoad(Player(AtStage(2))))
            {
                run.Do("event eClickDottEnemyItem eDottFrame 2");
                run.WaitFor("eDottSupplyFrame", 60);
                run.Do("event eChooseOnGoods eDottSupplyFrame 1");
                // Waits for the supply's text line to appear before checking that the stage went
                // from 2 to 3.
                string screen = run.WaitFor("= \"Text 70228 20\"", 60);
                Assert.Contains(Road + "dottNameLa = \"3\"", screen);
            }
        }

        [Fact]
        public void TheRoadsFormTakesACard()
        {
            using (GameRun run = ToRoad(Player(p => { })))
            {
                run.Do("event eDottFight eDottFrame");
                run.WaitFor("eDottFormFrame", 60);
                run.Do("event eFormFrameChangeTeam eDottFormFrame 1", "run 30", "event eCardListCardSelect CardListScroll(Clone)/ItemNode#0 0");
                run.WaitFor("GuardTowerEmbattle(Clone)/Grid/Grid1/CardBack/background/cardPos/White_Prefab(Clone)/title/army_name = \"Card 2\"", 60);
            }
        }

        [Fact]
        public void ACardWithNoLifeLeftCannotJoinTheRoadsForm()
        {
            // Gives the card list's second entry zero hp and no soldiers, so selecting it in the
            // form is refused.
            using (GameRun run = ToRoad(Player(p => p["card"][1]["gloryInfo"] = JsonNode.Parse("{\"hp\":0,\"am_num\":0,\"am_hp\":0}"))))
            {
                run.Do("event eDottFight eDottFrame");
                run.WaitFor("eDottFormFrame", 60);
                run.Do("event eFormFrameChangeTeam eDottFormFrame 1", "run 30", "event eCardListCardSelect CardListScroll(Clone)/ItemNode#0 0");
                string screen = run.WaitFor("= \"Text 70241\"", 60);
                // After the refusal the form's first slot must show no card name.
                Assert.DoesNotContain("Grid/Grid1/CardBack/background/cardPos/White_Prefab(Clone)/title/army_name", screen);
            }
        }

        [Fact]
        public void TheFightHeldToItsEndIsWonAndReported()
        {
            using (GameRun run = ToRoad(Player(AtStage(1))))
            {
                run.Do("event eDottFight eDottFrame");
                run.WaitFor("eDottFormFrame", 60);
                run.Do("event eDottStartFight eDottFormFrame");
                run.WaitFor("eStageBattleFrameEm", 300);
                // The battle must run to its end, hence a wait far longer than the others.
                run.Fight();
                string screen = run.WaitFor("eBattleWinDott", 4500);
                Assert.Contains("TVEBattleResultWin(Clone)/Army/Army1/SquareCard(Clone)/suit = Club", screen);
                // The log is locked while it is read; the gloryEnd request must carry stage 1 with
                // result 1.
                lock (run.Log) Assert.Contains("backend.gloryHandler.gloryEnd {\"gloryStageID\":1,\"result\":1", run.Log.ToString());
            }
        }
    }
}

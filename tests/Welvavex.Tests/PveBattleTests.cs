using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>
    /// A PVE stage reached without the map's islands: the quest list's go button (a quest to clear stage 1101)
    /// opens the stage's info frame, as the card drop info does.
    /// </summary>
    public class PveBattleTests
    {
        /// <summary>The server stand-in's starting data with the stage quest (2) given and the player changed.</summary>
        static string Data(Action<JsonObject> change = null)
        {
            return GameRun.PlayerJson(data =>
            {
                data["player"]["mission"].AsArray().Add(JsonNode.Parse("{\"id\":2,\"done\":0}"));
                if (change != null) change(data["player"].AsObject());
            });
        }

        static string ToStage(GameRun run)
        {
            run.Do("event eHome2Quest eStageHomeFrame", "run 30");
            return run.Do("event eClickQuestGoTo eQuestFrame 2", "run 60");
        }

        /// <summary>The stage from the quest, its start with the first reinforcement, and the fight begun.</summary>
        static void ToFight(GameRun run)
        {
            ToStage(run);
            run.Do("event eSelectMapPlay eStageInfo", "run 60", "event eSelectedReinforceItem eRinforceFrame 0", "run 10", "event eConfirmReinforceItem eRinforceFrame");
            run.WaitFor("eStageBattleFrameEm", 600);
            run.Fight();
        }

        [Fact]
        public void AStageIsFoughtFromItsInfoToTheWinFrameAndTheLevelUp()
        {
            // 60 experience: the stage's 50 raise the player to level 2. Card 3 joins the form in a new place.
            using (GameRun run = GameRun.ToHome(Data(p =>
            {
                p["meta"]["exp"] = 60;
                JsonObject c = p["card"][1].DeepClone().AsObject();
                c["id"] = 3;
                c["card_id"] = 3;
                c["used_by"] = 0;
                p["card"].AsArray().Add(c);
            })))
            {
                string screen = ToStage(run);
                Assert.Contains("PvE_GameLevelInfo(Clone)/background/Tittle_Name = \"Stage 1\"", screen);
                Assert.Contains("PvE_GameLevelInfo(Clone)/Enemy/enemy_army/army1/SquareCard(Clone)/suit = Heart", screen);
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/drop/drop2/SquareCard(Clone)/suit = Club", screen);
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/FightTimeNum = \"3 / 3\"", screen);

                screen = run.Do("event eSelectMapPlay eStageInfo", "run 60");
                Assert.Contains("ReinforceFrame(Clone)/Grid/Grid1/CardBack/background/cardPos/White_Prefab(Clone)/title/army_name = \"Card 1\"", screen);

                run.Do("event eFormFrameChangeTeam eRinforceFrame 3", "run 30", "event eCardListCardSelect CardListScroll(Clone)/ItemNode#0 0", "run 30");
                run.Do("event eSelectedReinforceItem eRinforceFrame 0", "run 10", "event eConfirmReinforceItem eRinforceFrame");
                run.WaitFor("eStageBattleFrameEm", 600);
                run.Fight();
                run.WaitFor("eBattleWinResultFrame", 3600);
                screen = run.WaitFor("ePlayerLvUpFrame", 120);
                Assert.Contains("BattleResultWin(Clone)/Award/Level_num = \"2\"", screen);
                Assert.Contains("BattleResultWin(Clone)/SourceGo/Gold_Num/numberLabel = \"100\"", screen);   // the counted rewards
                Assert.Contains("BattleResultWin(Clone)/SourceGo/Exp_Num/numberLabel = \"50\"", screen);
                Assert.Contains("PlayerLvUpFrame(Clone)/armygrp_lv_pre = \"1\"", screen);
                Assert.Contains("PlayerLvUpFrame(Clone)/armygrp_lv_after = \"2\"", screen);
                lock (run.Log)
                {
                    string log = run.Log.ToString();
                    Assert.Contains("\"idx\":3}]} -> 200", log);   // the fight saves the whole lineup (arrangeForm), place 3 too
                    Assert.Contains("OneGroupAllDie >> ePlayerB", log);
                    Assert.Contains("backend.mapHandler.pveEnd jo :{\"code\":200,\"pveStage\":{\"id\":1101,\"stars\":3,\"times\":1", log);
                }
            }
        }
        /// <summary>The battle frame's replay, pressed as the enemy falls, plays the fight's recorded actions again.</summary>
        [Fact]
        public void TheReplayPlaysTheWonFightsRecordedActions()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                ToFight(run);
                for (int i = 0; i < 600 && run.Count("OneGroupAllDie >> ePlayerB") == 0; i++) run.Do("run 6");
                run.Do("event eBattleRePlay eStageBattleFrame", "run 10");
                lock (run.Log)
                {
                    Assert.Matches("Actions List : [1-9]", run.Log.ToString());
                    Assert.DoesNotContain("ActionRecord.StartAction", run.Log.ToString());   // each record finds its actor
                }
            }
        }
        /// <summary>With 28 enemy soldiers (the server's stage form) the first clash does not decide the fight, so the
        /// enemy hero's skill plays at its first energy point; after it the battle frame shows again and its
        /// all-teams attack ends the fight in the win frame with pveEnd.</summary>
        [Fact]
        public void AfterTheEnemyHerosSkillTheBattleFrameReturnsAndTheFightEnds()
        {
            using (GameRun run = GameRun.ToHome(GameRun.PlayerJson(d =>
            {
                d["player"]["mission"].AsArray().Add(JsonNode.Parse("{\"id\":2,\"done\":0}"));
                d["stageForms"]["1101"][0]["member_num"] = 28;
            })))
            {
                ToFight(run);
                for (int i = 0; i < 100 && run.Count("ePlayerB------hero skill_id") == 0; i++) run.Do("run 6");
                Assert.Equal(1, run.Count("ePlayerB------hero skill_id"));
                run.WaitFor("eStageBattleFrame (", 300);
                run.Do("event eBattleAllTeamCmd eStageBattleFrame Offense");
                run.WaitFor("eBattleWinResultFrame", 1800);
                Assert.Equal(1, run.Count("backend.mapHandler.pveEnd {\"mapID\":1,\"stageID\":1101,\"stars\":3} -> 200"));
            }
        }
        /// <summary>Stage 1101 cleared with three stars (the sweep's condition), with the sweep tickets (prop 7001) and VIP level given.</summary>
        static string ThreeStars(int tickets, int vip)
        {
            return Data(p =>
            {
                p["pve_stage"][0]["stars"] = 3;
                p["meta"]["vip"] = vip;
                if (tickets > 0) p["player_pkg"]["props"].AsArray().Add(JsonNode.Parse("{\"id\":7001,\"num\":" + tickets + "}"));
            });
        }

        [Fact]
        public void TicketsSweepAThreeStarStageAndTheResultsShow()
        {
            using (GameRun run = GameRun.ToHome(ThreeStars(5, 0)))
            {
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/QuickFight_Num = \"5\"", ToStage(run));
                string screen = run.Do("event eQuickFight eStageInfo 2", "run 60");
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/QuickFight_Num = \"3\"", screen);
                Assert.Contains("QuickFightResultScroll(Clone)/Fight/QuickFight(Clone)/Gold_Num = \"100\"", screen);
                Assert.Contains("QuickFightResultScroll(Clone)/Fight/QuickFight(Clone)/Exp_Num = \"50\"", screen);
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/FightTimeNum = \"1 / 3\"", screen);
            }
        }

        /// <summary>Without tickets a sweep costs diamonds, a right of the VIP levels with quick_gem (VIP 2 here):
        /// below it the tip names the level (101160); at it the price is asked (70227: 1 diamond for the 1 run) and the sweep is paid.</summary>
        [Fact]
        public void TheDiamondSweepWaitsForItsVipLevel()
        {
            using (GameRun run = GameRun.ToHome(ThreeStars(0, 0)))
            {
                ToStage(run);
                Assert.Contains("ScreenTips(Clone)(Clone) = \"Text 101160\"", run.Do("event eQuickFight eStageInfo 1", "run 30"));
            }
            using (GameRun run = GameRun.ToHome(ThreeStars(0, 2)))
            {
                ToStage(run);
                Assert.Contains("Determine(Clone)/Label_in = \"Text 70227 1 1\"", run.Do("event eQuickFight eStageInfo 1", "run 30"));
                string screen = run.Do("event eDetermineFrameYes eDetermineFrame", "run 60");
                Assert.Contains("QuickFightResultScroll(Clone)/Fight/QuickFight(Clone)/Gold_Num = \"100\"", screen);
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/FightTimeNum = \"2 / 3\"", screen);
            }
        }
        /// <summary>An elite (hard) stage with no tries left, reached by the quest to clear it (3); resets used as given.</summary>
        static string SpentElite(int resets)
        {
            return Data(p =>
            {
                p["mission"].AsArray().Add(JsonNode.Parse("{\"id\":3,\"done\":0}"));
                p["pve_stage"].AsArray().Add(JsonNode.Parse("{\"id\":1203,\"stars\":3,\"times\":3,\"reset\":" + resets + ",\"resetCost\":20,\"end1\":0,\"end2\":0,\"end3\":0}"));
            });
        }

        /// <summary>The reset asks (101163) and gives the tries back; with the day's resets used, the code offers a higher VIP level (101159).</summary>
        [Fact]
        public void AnEliteStageIsResetUntilItsResetsAreUsed()
        {
            string[] reset = { "event eHome2Quest eStageHomeFrame", "run 30", "event eClickQuestGoTo eQuestFrame 3", "run 60", "event eBuyHardTime eStageInfo", "run 30" };
            using (GameRun run = GameRun.ToHome(SpentElite(0)))
            {
                string screen = run.Do(reset);
                Assert.Contains("PvE_GameLevelInfo(Clone)/background/Tittle_Name = \"Stage 3\"", screen);
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/FightTimeNum = \"0 / 3\"", screen);
                Assert.Contains("Determine(Clone)/Label_in = \"Text 101163\"", screen);
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/FightTimeNum = \"3 / 3\"", run.Do("event eDetermineFrameYes eDetermineFrame", "run 60"));
            }
            using (GameRun run = GameRun.ToHome(SpentElite(3)))
            {
                run.Do(reset);
                string screen = run.Do("event eDetermineFrameYes eDetermineFrame", "run 60");
                Assert.Contains("Determine(Clone)/Label_in = \"Text 101159\"", screen);
                Assert.Contains("PvE_GameLevelInfo(Clone)/Award/FightTimeNum = \"0 / 3\"", screen);
            }
        }

        /// <summary>With less energy than the stage takes, the server refuses the start and the code offers to buy energy.</summary>
        [Fact]
        public void WithoutEnergyTheStartOffersToBuyEnergy()
        {
            using (GameRun run = GameRun.ToHome(Data(p => p["meta"]["energy"] = 3)))
            {
                ToStage(run);
                run.Do("event eSelectMapPlay eStageInfo", "run 60", "event eSelectedReinforceItem eRinforceFrame 0", "run 10");
                string screen = run.Do("event eConfirmReinforceItem eRinforceFrame", "run 60");
                Assert.Contains("eConfirmPurchaseFrame", screen);
                Assert.Contains("BuyBox(Clone)/num1 = \"2\"", screen);
                Assert.Contains("level: Home", screen);
            }
        }
    }
}

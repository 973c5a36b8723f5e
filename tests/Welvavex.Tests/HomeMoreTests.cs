using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>The notices, the feature unlock and the mine output of the home town.</summary>
    public class HomeMoreTests
    {
        /// <summary>The server stand-in's starting data, changed.</summary>
        static string Data(Action<JsonObject> change)
        {
            return GameRun.PlayerJson(change);
        }

        [Fact]
        public void TheGatesMaintenanceNoticeShowsBeforeTheLogin()
        {
            using (GameRun run = new GameRun())
            {
                run.StartServer(Data(d => d["gateMsg"] = "Down for maintenance until 16:00."));
                run.StartPlayer();
                string screen = run.WaitFor("eServerFixAnnounFrame", 600);
                Assert.Contains("SystemInfo(Clone)/main/textRoot/text = \"Down for maintenance until 16:00.\"", screen);
                Assert.DoesNotContain("eStageLoginFrame", screen);

                run.Do("event eOnClickSystemFixAnnounOk");
                run.WaitFor("eStageLoginFrame", 300);
            }
        }

        /// <summary>
        /// Level 2 with 150 exp, the quest's reward 100 exp: the claim raises the player to level 3, which unlocks
        /// feature 6; features 4 (the tower) and 6 are not opened yet (0), the rest are.
        /// </summary>
        [Fact]
        public void ALevelUpAnnouncesTheNewFeatureAndTheFirstVisitOpensOne()
        {
            string data = Data(d =>
            {
                d["player"]["meta"]["level"] = 2;
                d["player"]["meta"]["exp"] = 150;
                d["prices"]["questRewardId"] = 9004;
                JsonArray f = new JsonArray();
                for (int i = 1; i <= 65; i++) f.Add(i == 4 || i == 6 ? 0 : 1);
                d["player"]["features"] = f;
            });
            using (GameRun run = GameRun.ToHome(data))
            {
                run.Do("event eHome2Quest eStageHomeFrame", "run 30");
                string screen = run.Do("event eClickQuestDone eQuestFrame 1", "run 30");
                Assert.Contains("PlayerLvUpFrame(Clone)/armygrp_lv_after = \"3\"", screen);
                run.Do("event eClosePlayerLvUpFrame ePlayerLvUpFrame", "run 10", "event eCloseGetGift eGetOneGiftFrame", "run 10", "event eBackTopFrame eQuestFrame", "run 30");

                run.Do("tap Home_LD/FaithTower", "run 60");
                lock (run.Log) Assert.Contains("backend.homeHandler.featureOpen {\"id\":4} -> 200", run.Log.ToString());

                // Home again: the feature the level unlocked is announced.
                screen = run.Do("event eFrame_Back eTowerInfoFrame", "run 60");
                Assert.Contains("FeatureUnlockFrame(Clone)/deblock/deblocking_details = \"Feature unlocked\"", screen);
            }
        }

        [Fact]
        public void ThePushedNotifyShowsItsMessageBox()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // The server answers the feedback with a notify of its own.
                run.Do("event EPlayerInfo eStageHomeFrame", "run 30", "event ePlayerGM ePlayerInfoFrame", "run 30", "event eSendGM", "run 5");
                string screen = run.Do("type Window_Up/Text/Text/Label Nice", "event eSendGM", "run 60");
                Assert.Contains("MessageBox(Clone)/Label_in = \"Thank you, your advice was received.\"", screen);
            }
        }

        [Fact]
        public void ALiveMessageScrollsInTheHomesMarquee()
        {
            // The server tells everyone of a new card drawn; player1 lacks card 3, the only one in the pool.
            using (GameRun run = GameRun.ToHome(Data(d => d["gachaPool"] = JsonNode.Parse("[{\"type\":1,\"item_id\":3,\"num\":1}]"))))
            {
                run.Do("event eOpenGachaDrawFrame eStageHomeFrame", "run 60", "event eGachaSelect eGachaFrame 1", "run 60");
                run.Do("event eLuckyDraw eGachaFrame 2", "run 120");
                run.WaitFor("eNoviceTeachingCardFrame", 60);
                // The drawn card's frame takes a touch after three seconds; two backs leave the gacha.
                run.Do("run 100", "event eSkipTeachingGetCard eNoviceTeachingCardFrame", "run 30", "event eFrame_Back eGachaFrame", "run 10");
                string screen = run.Do("event eFrame_Back eGachaFrame", "run 30");
                Assert.Contains("StageHomeUInew(Clone)/Anchor_CT/MarqueeParent/Marquee(Clone)/BroadCast = \"Player1 drew a new card!\"", screen);
            }
        }
    }
}

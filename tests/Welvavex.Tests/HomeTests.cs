/*
 * Plays the game end to end against a local game server through GameRun. Each test reaches the
 * home screen, sometimes with the starting player data changed first. It then sends frame events,
 * clicks and typed text with Do and checks the text dump of the screen that Do returns or that
 * WaitFor waits for. Assertions match pieces of that dump, mostly a widget path and its quoted
 * value or a message's text id. The class has no collection attribute, because each GameRun works
 * in its own processes and can run beside the in-process tests.
 */
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>
    /// The player starts with 200000 gold and 10000 diamonds, as the purchase tests show through
    /// their differences.
    /// </summary>
    public class HomeTests
    {
        /// <summary>The server stand-in's starting data with one value of the starting player's meta changed.</summary>
        static string WithMeta(string key, int value)
        {
            // PlayerJson hands the starting data to the lambda as a JSON node, which here sets
            // player.meta[key].
            return GameRun.PlayerJson(data => data["player"]["meta"][key] = value);
        }

        [Fact]
        public void HomeShowsTheNoticeAndThePlayer()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // The notice is shown on the home screen without any input.
                string screen = run.Do("run 10");
                Assert.Contains("GAME_ANNOUN", screen);
                Assert.Contains("This is a local game server stand-in.", screen);

                // Opening the player info frame shows the starting player's name, id and level.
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
                // The trailing space in the expected text keeps the match from running on into a
                // longer number.
                Assert.Contains("Label_in = \"Text 101114 10 10000 ", screen);
                screen = run.Do("event eConfirmPurchaseFrameOK", "run 30");
                // The purchase adds 10000 gold: 200000 + 10000.
                Assert.Contains("gold/num = \"210000\"", screen);
                // The purchase costs 10 diamonds: 10000 - 10.
                Assert.Contains("gem/test = \"9990\"", screen);

                run.Do("event eBuyPower eStageHomeFrame", "run 30");
                screen = run.Do("event eConfirmPurchaseFrameOK", "run 30");
                // Only the current energy is checked, not the maximum after the slash.
                Assert.Contains("vitality/Label = \"160/", screen);
                // The energy costs 20 more diamonds: 9990 - 20 = 9970.
                Assert.Contains("gem/test = \"9970\"", screen);
            }
        }

        [Fact]
        public void BuyGoldWithoutDiamondsShowsTheMessage()
        {
            // With 5 diamonds, fewer than the 10 that the gold costs, the gold stays at 200000 and
            // message 70179 is shown.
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
                // At the starting level the daily quest is locked, while at level 20 the same
                // event opens it.
                string screen = run.Do("event eHome2DailyQuest eStageHomeFrame", "run 30");
                Assert.Contains("Feature unlock msg", screen);
                // The daily quest frame never opens.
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
                // The counter reads 0/1 for the single mail.
                Assert.Contains("left/num = \"0/1\"", screen);

                run.Do("event eMaillGetGift eMailFrame", "run 30");
                screen = run.Do("event eFrame_Back eMailInFrame", "run 30");
                // The mail's gift adds 1000 gold: 200000 + 1000.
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
                // Checks the friend's level as shown in the list.
                Assert.Contains("Stars/level_Num = \"5\"", screen);
            }
        }

        [Fact]
        public void TheSignatureIsSavedAndFeedbackSent()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("event EPlayerInfo eStageHomeFrame", "run 30");
                // The text goes into the note label before OK saves it.
                run.Do("type Window_Up/Player_Info/PlayerNote/Label Hello there", "event ePlayerIfOK ePlayerInfoFrame", "run 30");

                // The feedback field is there once the frame has looked it up (the first send, empty, sends nothing).
                run.Do("event ePlayerGM ePlayerInfoFrame", "run 30", "event eSendGM", "run 5");
                string screen = run.Do("type Window_Up/Text/Text/Label The map is great", "event eSendGM", "run 60");
                // Message 70163 confirms the feedback was sent.
                Assert.Contains("Text 70163", screen);

                // The next run of the game shows the signature the server kept.
                run.StopPlayer();
                run.StartPlayer();
                // The account appears once the login screen is back, and the player then enters
                // the game again.
                run.WaitFor("user_account = \"player1\"", 600);
                run.Do("event eEntryGame");
                run.WaitFor("eStageHomeFrame", 600);
                screen = run.Do("event EPlayerInfo eStageHomeFrame", "run 30");
                Assert.Contains("PlayerNote/Label = \"Hello there\"", screen);
            }
        }

        [Fact]
        public void AReachedQuestIsClaimedAndLeavesTheList()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do("event eHome2Quest eStageHomeFrame", "run 30");
                // Quest 1 starts with its goal reached, 1/1.
                Assert.Contains("quest(Clone)/GameObject/progress = \"1/1\"", screen);

                // The trailing 1 is the quest id. The claim shows a 100 gold gift, brings gold to
                // 200100 and removes the quest from the list.
                screen = run.Do("event eClickQuestDone eQuestFrame 1", "run 30");
                Assert.Contains("GetDailyGiftFrame1(Clone)/main/DailyGift/Gift1/gift_num = \"100\"", screen);
                Assert.Contains("gold/num = \"200100\"", screen);
                Assert.DoesNotContain("quest(Clone)", screen);
            }
        }

        [Fact]
        public void TheDailyQuestIsClaimedAtItsLevel()
        {
            // Level 20 unlocks the daily quest, which ALockedFeatureShowsItsUnlockMessage shows as
            // locked at the starting level.
            using (GameRun run = GameRun.ToHome(WithMeta("level", 20)))
            {
                string screen = run.Do("event eHome2DailyQuest eStageHomeFrame", "run 30");
                Assert.Contains("DailyQuest(Clone)/GameObject/name = \"Quest 1\"", screen);

                screen = run.Do("event eClickDailyQuestDone eDailyQuestFrame 1", "run 30");
                Assert.Contains("GetDailyGiftFrame1(Clone)/main/DailyGift/Gift1/gift_num = \"100\"", screen);
                Assert.Contains("gold/num = \"200100\"", screen);
                Assert.DoesNotContain("DailyQuest(Clone)", screen);
            }
        }

        [Fact]
        public void CheckInTakesTodaysGift()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // Activity tab 2 is check-in, with no days checked in yet.
                string screen = run.Do("event eActTabClick ACTITREWDCONL_FRAME 2", "run 30");
                Assert.Contains("CheckIn/num = \"0\"", screen);
                Assert.Contains("ActivityDailyGift(Clone)/SquareGold(Clone)/Label = \"200\"", screen);

                // The check-in event goes to the first gift row, index 0, and raises the count to
                // 1 with 100 gold.
                screen = run.Do("event eCheckIn ActivityDailyGiftListScroll(Clone)/Anchor/Offset/ActivityDailyGift(Clone) 0", "run 30");
                Assert.Contains("CheckIn/num = \"1\"", screen);
                Assert.Contains("gold/num = \"200100\"", screen);
                Assert.Contains("DailyGetGift(Clone)/main/num = \"100\"", screen);
            }
        }

        [Fact]
        public void ACodeGivesItsGiftsAndAWrongOneShowsTheMessage()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // The code field is there once the frame has looked it up (the first send, empty, sends nothing).
                run.Do("event eActTabClick ACTITREWDCONL_FRAME 3", "run 30", "event eSendExchangeCode eExchangeCodeFrame", "run 5");
                // A wrong code shows message 70159 and gives nothing.
                string screen = run.Do("type input/Label NOPE", "event eSendExchangeCode eExchangeCodeFrame", "run 30");
                Assert.Contains("ScreenTips(Clone)(Clone) = \"Text 70159\"", screen);

                // WELCOME opens the four-gift frame, and the first gift is 1000.
                screen = run.Do("type input/Label WELCOME", "event eSendExchangeCode eExchangeCodeFrame", "run 30");
                Assert.Contains("eGetFourGiftsFrame", screen);
                Assert.Contains("Gift1/gift_num = \"x1000\"", screen);
            }
        }

        [Fact]
        public void TheLaunchRewardIsClaimed()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // Tab 4 lists the launch rewards, the first of them worth 100 gold.
                string screen = run.Do("event eActTabClick ACTITREWDCONL_FRAME 4", "run 30");
                Assert.Contains("ActivityQuestFrame(Clone)/item/item1/SquareGold(Clone)/Label = \"100\"", screen);

                // Claiming reward 101 adds 100 gold and closes the list.
                screen = run.Do("event eGetStartServerQuestGift eStartServerRewardsFrame 101", "run 30");
                Assert.Contains("gold/num = \"200100\"", screen);
                Assert.DoesNotContain("ActivityQuestFrame(Clone)", screen);
            }
        }

        [Fact]
        public void TheTimedEventShowsItsTriesAndStages()
        {
            // Level 20 makes the timed event available.
            using (GameRun run = GameRun.ToHome(WithMeta("level", 20)))
            {
                string screen = run.Do("event eHome2Activity eStageHomeFrame", "run 40");
                // The event allows three tries, and all three are left.
                Assert.Contains("ActivityInfo(Clone)/lable/time1 = \"3/3\"", screen);

                run.Do("event eJoinActivity eActivityBattleFrame", "run 30");
                // Picking stage 1301 opens its info, where the tries show with spaces around the
                // slash.
                screen = run.Do("event eOnActivityStageItemClick eTimeLimitBattleBaseFrame 1301", "run 30");
                Assert.Contains("eActStageInfo", screen);
                Assert.Contains("Award/FightTimeNum = \"3 / 3\"", screen);
            }
        }

        [Fact]
        public void AFriendIsGivenEnergyAndDeleted()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("event eHome2Social eStageHomeFrame", "run 30");
                // Gives energy to the one listed friend.
                run.Do("click FriendRootScrolllist(Clone)/Anchor/Offset/FriendScroll(Clone)/GiveButton", "run 30");
                // Tab 4 is the energy tab, and its count reads 1.
                string screen = run.Do("event eOperateCard_Tab eSocialCommonFrame 4", "run 30");
                Assert.Contains("socialprower(Clone)/left/InputID/Label = \"1\"", screen);

                run.Do("event eOperateCard_Tab eSocialCommonFrame 1", "run 30");
                // Deleting friend 20001 asks for confirmation first, with message 70128.
                screen = run.Do("event eDeleteFriend eFriendListFrame 20001", "run 30");
                Assert.Contains("Determine(Clone)/Label_in = \"Text 70128\"", screen);
                // After confirming, the friend list is empty.
                screen = run.Do("event eDetermineFrameYes", "run 30");
                Assert.Contains("FriendList(Clone)/right/num = \"0\"", screen);
            }
        }

        [Fact]
        public void AddFriendFindsByNameAndIdAndSendsTheRequest()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("event eHome2Social eStageHomeFrame", "run 30");
                // Tab 2 suggests both Berit and Cato before any search.
                string screen = run.Do("event eOperateCard_Tab eSocialCommonFrame 2", "run 30");
                Assert.Contains("FindFriend(Clone)/name = \"Berit\"", screen);
                Assert.Contains("FindFriend(Clone)/name = \"Cato\"", screen);

                // The search fields are there once the frame has looked them up (the first searches, empty, find no one).
                run.Do("click left/NameButton", "run 30", "click left/IDButton", "run 30");
                // The name search reads the field under InputID, so the name Cato goes there, and
                // the search leaves Berit out.
                screen = run.Do("type left/InputID/Label Cato", "click left/NameButton", "run 30");
                Assert.DoesNotContain("FindFriend(Clone)/name = \"Berit\"", screen);
                // The id search reads the field under InputName, and id 20002 finds Berit alone.
                screen = run.Do("type left/InputName/Label 20002", "click left/IDButton", "run 30");
                Assert.Contains("FindFriend(Clone)/name = \"Berit\"", screen);
                Assert.DoesNotContain("FindFriend(Clone)/name = \"Cato\"", screen);

                // Sending the request shows message 70169 and clears the found list.
                screen = run.Do("click FriendRootScroll_add(Clone)/Anchor/Offset/FindFriend(Clone)/Button", "run 30");
                Assert.Contains("Text 70169", screen);
                Assert.DoesNotContain("FindFriend(Clone)/name", screen);
            }
        }

        [Fact]
        public void AFriendRequestIsAccepted()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("event eHome2Social eStageHomeFrame", "run 30");
                // Tab 3 lists the friend requests, and Berit's is the one pending.
                string screen = run.Do("event eOperateCard_Tab eSocialCommonFrame 3", "run 30");
                Assert.Contains("ApplyFriend(Clone)/name = \"Berit\"", screen);

                screen = run.Do("click left/YesButton", "run 30");
                // Accepting empties the request list.
                Assert.Contains("ApplyList(Clone)/right/num = \"0\"", screen);
                screen = run.Do("event eOperateCard_Tab eSocialCommonFrame 1", "run 30");
                // The friend list grows from 1 to 2 with Berit added.
                Assert.Contains("FriendList(Clone)/right/num = \"2\"", screen);
            }
        }

        [Fact]
        public void EnergyIsTakenAndGivenBackThenNoneIsLeft()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("event eHome2Social eStageHomeFrame", "run 30");
                string screen = run.Do("event eOperateCard_Tab eSocialCommonFrame 4", "run 30");
                // One friend's energy is waiting to be taken.
                Assert.Contains("socialprower(Clone)/left/InputName/Label = \"1\"", screen);

                // Taking it and giving it back drops the count to 0 with message 100107.
                screen = run.Do("click FriendRootScrollPower(Clone)/Anchor/Offset/FindFriendpower(Clone)/GiveButton", "run 30");
                Assert.Contains("socialprower(Clone)/left/InputName/Label = \"0\"", screen);
                Assert.Contains("Text 100107", screen);

                // With nothing left, the other button shows message 100108.
                screen = run.Do("click right/Button", "run 30");
                Assert.Contains("Text 100108", screen);
            }
        }

        [Fact]
        public void EnergyIsGivenBackToAPlayerWhoIsNoFriend()
        {
            // Berit (20002) sent energy but is not on the friend list.
            using (GameRun run = GameRun.ToHome(GameRun.PlayerJson(data => data["player"]["x"]["energyIn"] = new JsonArray("20001", "20002"))))
            {
                run.Do("event eHome2Social eStageHomeFrame", "run 30");
                string screen = run.Do("event eOperateCard_Tab eSocialCommonFrame 4", "run 30");
                // Both senders are counted, 2, the friend and the player who is not a friend.
                Assert.Contains("socialprower(Clone)/left/InputName/Label = \"2\"", screen);

                // The button chosen with the #1 suffix belongs to Berit's row, as the logged call
                // for 20002 shows.
                run.Do("click FriendRootScrollPower(Clone)/Anchor/Offset/FindFriendpower(Clone)/GiveButton#1", "run 30");
                // The run keeps writing the log while the test reads it, so the read is done under
                // the log's lock.
                lock (run.Log) Assert.Contains("backend.friendHandler.acceptEnergyAndGiveBack {\"playerId\":\"20002\"} -> 200", run.Log.ToString());
            }
        }

        [Fact]
        public void TheStoreListsItsGoodsAndABuyShowsTheTabsMessage()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // The market opens on its first tab with the shipped item.
                Assert.Contains("shopCell(Clone)/item_name = \"Shop item 1\"", run.Do("event eHome2Market eStageHomeFrame", "run 60"));
                run.Do("click shopCell(Clone)/Button");
                // A buy on this tab shows message 70158, which is waited for because it can come
                // after several frames.
                run.WaitFor("= \"Text 70158\"", 30);
            }
        }

        /// <summary>A good on the second tab priced in gold (no diamond price, -1) shows its gold price.</summary>
        [Fact]
        public void TheStoresGoldGoodShowsItsGoldPrice()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // The player's database again, from the shipped SQL and the one good more (newer than the SQL, so kept).
                run.StopPlayer();
                string sql = Path.Combine(run.Root, "shop.sql");
                // The added row has tab 1, a gold price of 300 and a diamond price of -1.
                File.WriteAllText(sql, File.ReadAllText(Welvavex.Base.Db.StaticDbBuilder.ShippedSqlPath()) + "\nINSERT INTO shop_info_ios (id, tab, name, s_icon, description, num, gold, diamond) VALUES (2, 1, 20, 'gold_1', 20, 1, 300, -1);\n");
                // The file is written where the player's client reads its static database under
                // the run's root.
                Welvavex.Base.Db.StaticDbBuilder.Build(sql, Path.Combine(run.Root, "client/data/LocalRes/static_client.bytes"));
                // The new start reads the rebuilt database, then logs in and reaches home as the
                // first start did.
                run.StartPlayer();
                run.WaitFor("user_account = \"player1\"", 600);
                run.Do("event eEntryGame");
                run.WaitFor("eStageHomeFrame", 600);

                run.Do("event eHome2Market eStageHomeFrame", "run 60");
                // Category 1 is the second tab, where the added good is listed with its gold price
                // of 300.
                string screen = run.Do("event eShopCategory eShopFrame 1", "run 30");
                Assert.Contains("shopCell(Clone)/Button/Label = \"300\"", screen);
            }
        }
    }
}

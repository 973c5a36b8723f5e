/*
 * Checks the shop, a top-up and the VIP pages, the gacha's draws and peek, the card list and a
 * card's level-up, each starting at the home screen from data built by PlayerJson. Data narrows
 * the gacha pool to card 3 alone, which player1 does not yet own, so the first draw grants the
 * card and a later one turns into souls. Data also sets the player's level. WithMeta changes one
 * number in the player's meta, such as gold or diamonds, to bring a purchase below its price.
 */
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    public class CardTests
    {
        /// <summary>The server stand-in's starting data: the gacha draws only card 3 (which player1 lacks), at the player level given.</summary>
        static string Data(int playerLevel = 1)
        {
            return GameRun.PlayerJson(data =>
            {
                // With one entry in the pool, every draw gives card 3.
                data["gachaPool"] = JsonNode.Parse("[{\"type\":1,\"item_id\":3,\"num\":1}]");
                // The level is what decides whether a card can level up: at 1 the card is at the
                // player's level and is refused, at 5 it levels.
                data["player"]["meta"]["level"] = playerLevel;
            });
        }

        /// <summary>The server stand-in's starting data with one value of the starting player's meta changed.</summary>
        static string WithMeta(string key, int value)
        {
            return GameRun.PlayerJson(data => data["player"]["meta"][key] = value);
        }

        [Fact]
        public void TheShopSellsForGoldAndRefreshesForDiamonds()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("tap Home_LD/Shop");
                // The shop opens with a cell labelled "200"; buying the first item brings the gold
                // from 200000 to 199900.
                Assert.Contains("ArenaShopCell(Clone)/Button/Label = \"200\"", run.WaitFor("eArenaShop", 90));
                run.Do("event eBugArenaShop eArenaShop 1", "run 10", "event eDetermineFrameYes");
                run.WaitFor("gold/num = \"199900\"", 60);
                // A refresh is paid in diamonds, and the gem count then reads 9980.
                run.Do("event eRefArenaShop eArenaShop", "run 10", "event eDetermineFrameYes");
                run.WaitFor("gem/test = \"9980\"", 60);
            }
        }

        [Fact]
        public void BuyingWithoutGoldOffersGold()
        {
            // With only 50 gold the item can't be bought, so the purchase frame for gold opens and
            // the gold stays 50.
            using (GameRun run = GameRun.ToHome(WithMeta("gold", 50)))
            {
                run.Do("tap Home_LD/Shop");
                run.WaitFor("eArenaShop", 90);
                run.Do("event eBugArenaShop eArenaShop 1", "run 10", "event eDetermineFrameYes");
                Assert.Contains("gold/num = \"50\"", run.WaitFor("eConfirmPurchaseFrame", 60));
            }
        }

        [Fact]
        public void ATopUpStaysUnpaidAndTheVipPagesShow()
        {
            // With only 5 diamonds, buying gold leads on to the pay frame.
            using (GameRun run = GameRun.ToHome(WithMeta("diamond", 5)))
            {
                run.Do("event eBuyGold eStageHomeFrame", "run 30", "event eConfirmPurchaseFrameOK", "run 30", "event eDetermineFrameYes");
                string screen = run.WaitFor("ePayFrame", 60);
                Assert.Contains("Pay_Item(Clone)/fight/goods = \"Shop item 1\"", screen);
                Assert.Contains("fight/money = \"6 CNY\"", screen);

                // The order is made, the billing answers unpaid: nothing is credited.
                Assert.Contains("gem/test = \"5\"", run.Do("event eBuyProduct ePayFrame 1", "run 60"));
                // The log is read inside lock (run.Log), as every log read in these tests does.
                lock (run.Log) Assert.Contains("billing answers unpaid, order ORDER-10001-", run.Log.ToString());

                // ePayOrVIP is sent twice; the VIP frame then shows page 1, and eVIPRight moves it
                // to page 2.
                run.Do("event ePayOrVIP ePayFrame", "run 10", "event ePayOrVIP ePayFrame");
                Assert.Contains("VIP_info(Clone)/Btn_two/vip2 = \"VIP2\"", run.WaitFor("main/num = \"1\"", 60));
                run.Do("event eVIPRight eVIPFrame");
                run.WaitFor("main/num = \"2\"", 30);
            }
        }

        [Fact]
        public void GachaDrawGrantsTheClickedCardThenTurnsItToSouls()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                string screen = run.Do("event eOpenGachaDrawFrame eStageHomeFrame", "run 60");
                Assert.Contains("GachaCard1/CardBack/gacha_timelimit = \"Gacha timelimit 5\"", screen);

                run.Do("event eGachaSelect eGachaFrame 1", "run 60");
                // Drawing card slot 2 reveals card 3 there and opens its card frame, since the
                // player did not have it.
                screen = run.Do("event eLuckyDraw eGachaFrame 2", "run 120");
                Assert.Contains("GachaCard2/GachaCard/CardFore/3DCard(Clone)/CharacterInfo/suit_num = \"3\"", screen);
                Assert.Contains("eNoviceTeachingCardFrame", screen);
                Assert.Contains("Label_PlayerName = \"Card 3\"", screen);

                run.Do("event eGachaTry eGachaFrame", "run 60");
                // Card 3 is owned now, so the next draw shows a tip instead of a new card.
                screen = run.Do("event eLuckyDraw eGachaFrame 3", "run 120");
                Assert.Contains("ScreenTips(Clone)(Clone) = \"Text 101041X10\"", screen);
            }
        }

        [Fact]
        public void GachaPeekThenMultiDrawRaisesThePrice()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                run.Do("event eOpenGachaDrawFrame eStageHomeFrame", "run 60");
                run.Do("event eGachaSelect eGachaFrame 1", "run 60");
                // The peek shows card 3 face up in slot 4.
                string screen = run.Do("event ePeepBtn eGachaFrame", "run 150");
                Assert.Contains("GachaCard4/GachaCard/CardFore/White_Prefab(Clone)/title/army_name = \"Card 3\"", screen);

                run.Do("event eStartContiDrawBtn eGachaFrame", "run 60");
                // After the multi-draw is started, a draw shows the 3D card in slot 4, and slot
                // 1's price reads 20000.
                screen = run.Do("event eLuckyDraw eGachaFrame 4", "run 90");
                Assert.Contains("GachaCard4/GachaCard/CardFore/3DCard(Clone)", screen);
                Assert.Contains("GachaCard1/GachaCard_ForeFrame/CardBack/Button/num = \"20000\"", screen);
            }
        }

        [Fact]
        public void TheCardListShowsTheCardsAndTheSouls()
        {
            using (GameRun run = GameRun.ToHome())
            {
                string screen = run.Do("event eHome2Troops eStageHomeFrame", "run 60");
                // player1 owns Card 1, shown as "Card 1 + 1", while Card 3 appears only as a soul
                // entry at 0 of 10.
                Assert.Contains("list   CardListScroll(Clone)/ItemNode/White_Prefab(Clone)/army_name = \"Card 1 + 1\"", screen);
                Assert.Contains("list   CardListScroll(Clone)/ItemNode/Soul_Prefab(Clone)/army_name = \"Card 3\"", screen);
                Assert.Contains("Soul_Prefab(Clone)/title_soul_num = \"0 / 10\"", screen);
            }
        }

        [Fact]
        public void LevelUpACard()
        {
            using (GameRun run = GameRun.ToHome(Data(5)))
            {
                run.Do("event eHome2Troops eStageHomeFrame", "run 60");
                string screen = run.Do("event eCardListCardSelect eOperateCard 0", "run 60");
                // At level 5, one level-up raises HP from 1000 to 1100 and the next price from 100
                // to 200 gold.
                Assert.Contains("NewLevelUp(Clone)/Property/HP/value = \"1000\"", screen);
                Assert.Contains("UpdateExpend/gold_num = \"100\"", screen);

                screen = run.Do("event eLevelUpConfirm eLevelUpFrame", "run 60");
                Assert.Contains("NewLevelUp(Clone)/Property/HP/value = \"1100\"", screen);
                Assert.Contains("UpdateExpend/gold_num = \"200\"", screen);
            }
        }

        [Fact]
        public void ACardAtThePlayersLevelShowsTheMessage()
        {
            using (GameRun run = GameRun.ToHome(Data(1)))
            {
                run.Do("event eHome2Troops eStageHomeFrame", "run 60");
                run.Do("event eCardListCardSelect eOperateCard 0", "run 60");
                string screen = run.Do("event eLevelUpConfirm eLevelUpFrame", "run 60");
                // At player level 1 the level-up is refused with a tip, and HP stays at 1000.
                Assert.Contains("ScreenTips(Clone)(Clone) = \"Text 100828\"", screen);
                Assert.Contains("NewLevelUp(Clone)/Property/HP/value = \"1000\"", screen);
            }
        }
    }
}

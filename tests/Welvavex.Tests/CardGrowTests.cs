/*
 * Checks that a card grows on the hero frame's tabs and that a soul entry with enough souls
 * becomes a card. Each test starts at home from Data's level-5 player, with an optional change to
 * the player object. ToTab opens the card list, picks a card and switches to a tab: 2 adds
 * soldiers, 3 evolves, 4 adds a star. The tests compare the screen before and after the tab's
 * confirm event. Two tests check refusals, one by the server's price and one by missing souls,
 * where the card's values must stay as they were.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>A card grows on the hero frame's tabs (soldiers, evolve, star), a soul becomes a card, the passive skills show.</summary>
    public class CardGrowTests
    {
        /// <summary>The server stand-in's starting data at player level 5 (the hero tabs unlocked), changed by the caller.</summary>
        static string Data(Action<JsonObject> change = null)
        {
            return GameRun.PlayerJson(data =>
            {
                // Level 5 is what unlocks the hero tabs; at a lower level the tab events would
                // find them shut.
                data["player"]["meta"]["level"] = 5;
                change?.Invoke(data["player"].AsObject());
            });
        }

        /// <summary>Opens the card list and clicks the item (Card 2 sorts before Card 1), then the hero frame's tab.</summary>
        static string ToTab(GameRun run, int item, int tab)
        {
            // The list has to be open before its item can be clicked, and the tab event goes to
            // the hero frame that the click opened.
            run.Do("event eHome2Troops eStageHomeFrame", "run 60");
            run.Do("click White_Prefab(Clone)#" + item, "run 60");
            return run.Do("event eOperateCard_Tab eTabFrameBaseImple " + tab, "run 60");
        }

        [Fact]
        public void SoldiersAreAddedForSoldierCardsAndGold()
        {
            // member_num is set to 2, so the soldiers tab starts from two soldiers.
            using (GameRun run = GameRun.ToHome(Data(p => p["card"][0]["member_num"] = 2)))
            {
                string screen = ToTab(run, 1, 2);
                Assert.Contains("AddSoldier(Clone)/Property/ArmyNum/value = \"2\"", screen);
                Assert.Contains("AddSoldier(Clone)/PromotionInfo/UpdateExpend/gold_num = \"300\"", screen);

                // One add moves the soldiers from 2 to 3 and the next price from 300 to 400 gold.
                screen = run.Do("event eAddSoldier eAddSoldierFrame", "run 60");
                Assert.Contains("AddSoldier(Clone)/Property/ArmyNum/value = \"3\"", screen);
                Assert.Contains("AddSoldier(Clone)/PromotionInfo/Exp/text1 = \"17\"", screen);
                Assert.Contains("AddSoldier(Clone)/PromotionInfo/UpdateExpend/gold_num = \"400\"", screen);
            }
        }

        [Fact]
        public void EvolveTakesRunesAndGoldToTheNextQuality()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                // Before evolving, the card shows a +1 grade to come and a price of 1000 gold.
                string screen = ToTab(run, 1, 3);
                Assert.Contains("Evolve(Clone)/Property/hero_grade = \"+1\"", screen);
                Assert.Contains("Evolve(Clone)/PromotionInfo/Exp/text3 = \"10\"", screen);
                Assert.Contains("Evolve(Clone)/PromotionInfo/UpdateExpend/gold_num = \"1000\"", screen);

                // After the evolve, the grade mark is empty and the next step costs 2000.
                screen = run.Do("event eEvolutionConfirm eEvolveFrame", "run 60");
                Assert.Contains("Evolve(Clone)/Property/hero_grade = \"\"", screen);
                Assert.Contains("Evolve(Clone)/PromotionInfo/Exp/text1 = \"10\"", screen);
                Assert.Contains("Evolve(Clone)/PromotionInfo/UpdateExpend/gold_num = \"2000\"", screen);
            }
        }

        [Fact]
        public void ARefusedEvolveLeavesTheCardAtItsRank()
        {
            // The server asks more gold than the player has (its price, not the client's), so it refuses.
            string json = GameRun.PlayerJson(data => { data["player"]["meta"]["level"] = 5; data["prices"]["evolveGold"] = 300000; });
            using (GameRun run = GameRun.ToHome(json))
            {
                ToTab(run, 1, 3);
                run.Do("event eEvolutionConfirm eEvolveFrame", "run 60");
                // Switching to the soldiers tab and back rebuilds the evolve tab from the card's
                // state, so an unchanged +1 and 1000 show the refusal left the card as it was.
                string screen = run.Do("event eOperateCard_Tab eTabFrameBaseImple 2", "run 30", "event eOperateCard_Tab eTabFrameBaseImple 3", "run 30");
                Assert.Contains("Evolve(Clone)/Property/hero_grade = \"+1\"", screen);
                Assert.Contains("Evolve(Clone)/PromotionInfo/UpdateExpend/gold_num = \"1000\"", screen);
            }
        }

        [Fact]
        public void AStarTakesTheCardsSouls()
        {
            // With 15 souls, the star takes 10 of them (15 becomes 5), the next star needs 20, and
            // its gold goes from 2000 to 4000.
            using (GameRun run = GameRun.ToHome(Data(p => p["card"][0]["soul_num"] = 15)))
            {
                string screen = ToTab(run, 1, 4);
                Assert.Contains("AddStar(Clone)/PromotionInfo/Exp/text1 = \"15\"", screen);
                Assert.Contains("AddStar(Clone)/PromotionInfo/UpdateExpend/gold_num = \"2000\"", screen);

                screen = run.Do("event eGrowStarConfirm eAddStarFrame", "run 60");
                Assert.Contains("AddStar(Clone)/PromotionInfo/Exp/text1 = \"5\"", screen);
                Assert.Contains("AddStar(Clone)/PromotionInfo/Exp/text3 = \"20\"", screen);
                Assert.Contains("AddStar(Clone)/PromotionInfo/UpdateExpend/gold_num = \"4000\"", screen);
            }
        }

        [Fact]
        public void AStarWithoutTheSoulsShowsTheMessage()
        {
            // The starting card has no souls, so confirming shows the tip and the count stays at
            // 0.
            using (GameRun run = GameRun.ToHome(Data()))
            {
                ToTab(run, 1, 4);
                string screen = run.Do("event eGrowStarConfirm eAddStarFrame", "run 30");
                Assert.Contains("ScreenTips(Clone)(Clone) = \"Text 70112\"", screen);
                Assert.Contains("AddStar(Clone)/PromotionInfo/Exp/text1 = \"0\"", screen);
            }
        }

        [Fact]
        public void EnoughSoulsRecruitTheCard()
        {
            using (GameRun run = GameRun.ToHome(Data(p =>
            {
                // The second card is deep-cloned so that editing the copy leaves the original
                // entry alone; the copy becomes card 3 with only souls, 10 of 10.
                JsonObject soul = p["card"][1].DeepClone().AsObject();
                foreach (string key in new[] { "id", "card_id", "hero_id" })
                {
                    soul[key] = 3;
                }
                soul["has_card"] = 0;
                soul["soul_num"] = 10;
                p["card"].AsArray().Add(soul);
            })))
            {
                string screen = run.Do("event eHome2Troops eStageHomeFrame", "run 60");
                Assert.Contains("Soul_Prefab(Clone)/title/soul_num = \"10 / 10\"", screen);

                // Clicking the soul opens the call frame; confirming recruits Card 3, shows its
                // card frame and adds "Card 3 + 1" to the list.
                run.Do("click Soul_Prefab(Clone)", "run 30");
                screen = run.Do("event eCallHeroCardYes eCallHeroCardFrame", "run 60");
                Assert.Contains("noviceTeachingCard02(Clone)/property/Left/root/Label_PlayerName = \"Card 3\"", screen);
                Assert.Contains("White_Prefab(Clone)/army_name = \"Card 3 + 1\"", screen);
            }
        }
    }
}

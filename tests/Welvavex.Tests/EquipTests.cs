using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>Equipment, package, props and the formation, driven from home as a person would.</summary>
    public class EquipTests
    {
        /// <summary>The server stand-in's starting data with the starting player changed.</summary>
        static string Data(Action<JsonObject> change)
        {
            // Only the "player" object of the starting data is handed to the change, so callers
            // edit player fields directly.
            return GameRun.PlayerJson(data => change(data["player"].AsObject()));
        }

        /// <summary>
        /// Gives the player twelve fragments of id 2001 and sets eqpt_max to max. With 50 a
        /// combined piece fits; with 1 the package is already full, since the starting player holds
        /// one piece (pkgWeight "1").
        /// </summary>
        static string WithChips(int max)
        {
            return Data(p =>
            {
                p["player_pkg"]["eqpt_chips"] = JsonNode.Parse("[{\"id\":2001,\"num\":12}]");
                p["player_pkg"]["eqpt_max"] = max;
            });
        }

        /// <summary>
        /// Opens the package from home; tests follow it with "run 30" so its frame is built before
        /// the first screen.
        /// </summary>
        const string Package = "event eHome2Package eStageHomeFrame";

        [Fact]
        public void ThePackageExpandsAndQuickSells()
        {
            using (GameRun run = GameRun.ToHome())
            {
                // The starting package has room for 50 and holds one piece.
                string screen = run.Do(Package, "run 30");
                Assert.Contains("pkgCap = \"50\"", screen);
                Assert.Contains("pkgWeight = \"1\"", screen);

                run.Do("event ePackageExpand eEquipListFrame", "run 10");
                // Expanding waits on the confirm frame, and only its yes raises the cap, here by
                // ten (50 to 60).
                screen = run.Do("event eDetermineFrameYes eDetermineFrame", "run 20");
                Assert.Contains("pkgCap = \"60\"", screen);

                run.Do("event eQuickSell eEquipListFrame", "run 10");
                // Quick sell also needs the confirm; it sells the one piece, taking the weight
                // from 1 to 0.
                screen = run.Do("event eDetermineFrameYes eDetermineFrame", "run 20");
                Assert.Contains("pkgWeight = \"0\"", screen);
            }
        }

        [Fact]
        public void TheControlFrameSellsAPiece()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do(Package, "run 30");
                // Index 0 is the first card in the list, the starting piece; selecting it opens
                // its control frame.
                string screen = run.Do("event eEquipCardSelected eEquipListFrame 0", "run 20");
                Assert.Contains("eControlEquipFrame", screen);
                run.Do("event eEquipSell eControlEquipFrame", "run 10");
                screen = run.Do("event eDetermineFrameYes eDetermineFrame", "run 20");
                // The confirmed sale closes the control frame as well as emptying the package.
                Assert.DoesNotContain("eControlEquipFrame", screen);
                Assert.Contains("pkgWeight = \"0\"", screen);
            }
        }

        [Fact]
        public void FragmentsCombineIntoAPieceAndSell()
        {
            using (GameRun run = GameRun.ToHome(WithChips(50)))
            {
                // Tab 3 lists fragments and tab 2 lists pieces, as the asserts after each switch
                // show.
                run.Do(Package, "run 30", "event eCommonTabSelected eEquipListFrame 3", "run 10");
                string screen = run.Do("event eFragCardSelected eEquipListFrame 0", "run 20");
                Assert.Contains("eFragConl", screen);
                run.Do("event eFragSynthetic eFragInfoFrame 2001", "run 20");
                screen = run.Do("event eCommonTabSelected eEquipListFrame 2", "run 10");
                // Combining used ten of the twelve fragments for one piece, so the weight goes
                // from 1 to 2.
                Assert.Contains("pkgWeight = \"2\"", screen);

                // 2 fragments are left of 12; one is sold.
                run.Do("event eCommonTabSelected eEquipListFrame 3", "run 10", "event eFragCardSelected eEquipListFrame 0", "run 20");
                screen = run.Do("event ePropConl eFragInfoFrame", "run 20");
                // "1 / 2" reads as one chosen for sale out of the two fragments left; after that
                // one is sold it reads "1 / 1".
                Assert.Contains("ItemBatchUse(Clone)/Up/EquipDesc = \"1 / 2\"", screen);
                run.Do("event eBatchUseSell ePropFrame", "run 20");
                run.Do("event eFragCardSelected eEquipListFrame 0", "run 20");
                screen = run.Do("event ePropConl eFragInfoFrame", "run 20");
                Assert.Contains("ItemBatchUse(Clone)/Up/EquipDesc = \"1 / 1\"", screen);
            }
        }

        [Fact]
        public void AFullPackageShowsItsPopupOnCombining()
        {
            using (GameRun run = GameRun.ToHome(WithChips(1)))
            {
                run.Do(Package, "run 30", "event eCommonTabSelected eEquipListFrame 3", "run 10", "event eFragCardSelected eEquipListFrame 0", "run 20");
                string screen = run.Do("event eFragSynthetic eFragInfoFrame 2001", "run 20");
                Assert.Contains("eEquipPop", screen);
            }
        }

        [Fact]
        public void PropsSell()
        {
            // Adds four of prop 1002 to the starting props, so the list holds more than the prop
            // sold below.
            using (GameRun run = GameRun.ToHome(Data(p => p["player_pkg"]["props"].AsArray().Add(JsonNode.Parse("{\"id\":1002,\"num\":4}")))))
            {
                run.Do(Package, "run 30", "event eCommonTabSelected eEquipListFrame 1", "run 10");
                string screen = run.Do("event eSuit1 eEquipListFrame 1001", "run 20");
                Assert.Contains("SquareItem(Clone)/Label = \"5\"", screen);
                // The plus raises the batch from one to two before the sale.
                run.Do("event ePropConl ePropInfoFrame", "run 20", "event eBatchUsePlusAndMinus ePropFrame 1", "run 3");
                screen = run.Do("event eBatchUseSell ePropFrame", "run 20");
                Assert.DoesNotContain("ePropInfoConl", screen);
                Assert.Contains("ItemCard_Green(Clone)/name = \"Item 2\"", screen);   // the other props stay listed
                screen = run.Do("event eSuit1 eEquipListFrame 1001", "run 20");
                // Selling the batch of two takes prop 1001 from 5 to 3.
                Assert.Contains("SquareItem(Clone)/Label = \"3\"", screen);
            }
        }

        [Fact]
        public void StrengtheningCostsGold()
        {
            // Level 10 opens strengthening, which the test after this one shows is locked at the
            // starting player's level.
            using (GameRun run = GameRun.ToHome(Data(p => p["meta"]["level"] = 10)))
            {
                run.Do(Package, "run 30", "event eEquipCardSelected eEquipListFrame 0", "run 20");
                string screen = run.Do("event eEquipControlFrameClickStrengthen eControlEquipFrame", "run 20");
                Assert.Contains("eEquipStrenthen", screen);
                // Once from level 1 (100 gold), then to the top: ten levels more, 200 to 1100 gold.
                run.Do("event eEquipStrengthenOnce eEquipStrenthen", "run 20", "event eEquipStrengthenTop eEquipStrenthen", "run 60");
                screen = run.Do("event eFrameBottom eEquipStrenthen", "run 40");
                // Once plus to the top spends 100 + (200 + 300 + … + 1100) = 100 + 6500 = 6600
                // gold, which the asserted balance has to reflect.
                Assert.Contains("gold/num = \"193400\"", screen);
            }
        }

        [Fact]
        public void StrengtheningIsLockedBelowItsLevel()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do(Package, "run 30", "event eEquipCardSelected eEquipListFrame 0", "run 20");
                string screen = run.Do("event eEquipControlFrameClickStrengthen eControlEquipFrame", "run 20");
                Assert.DoesNotContain("eEquipStrenthen", screen);
                Assert.Contains("Feature unlocked", screen);
            }
        }

        [Fact]
        public void ACardWearsPiecesByOneKeyAndBySlot()
        {
            using (GameRun run = GameRun.ToHome())
            {
                run.Do("event eHome2Form eStageHomeFrame", "run 40");
                string screen = run.Do("event eFormFrameShowCardAttr eChangeFormArmy 1", "run 40");
                // Before the quick equip, slot 1 of card 1 shows no level, meaning nothing is worn
                // there.
                Assert.Contains("Item/Item1/level = \"\"", screen);
                screen = run.Do("event eOnQuickEquip eCardAttrWithEquip", "run 30");
                Assert.Contains("Item/Item1/level = \"Lv.1\"", screen);

                // The worn piece opens its control frame; taken off, the slot lists the pieces to wear.
                run.Do("event eOnClickAttrFrameEquip eCardAttrWithEquip 1", "run 30", "event eEquipTakeOff eControlEquipFrame", "run 30");
                screen = run.Do("event eOnClickAttrFrameEquip eCardAttrWithEquip 1", "run 30");
                Assert.Contains("eEquipListFrame", screen);
                screen = run.Do("event eEquipCardSelected eEquipListFrame 0", "run 30");
                Assert.Contains("eCardAttrWithEquipFrame", screen);
                Assert.Contains("Item/Item1/level = \"Lv.1\"", screen);
            }
        }

        /// <summary>
        /// Adds a third card, a copy of the second with every id set to 3, used_by 0 so it starts
        /// outside the form, and force 500.
        /// </summary>
        static readonly string ThreeCards = Data(p =>
        {
            JsonObject c = p["card"][1].DeepClone().AsObject();
            c["id"] = 3;
            c["card_id"] = 3;
            c["hero_id"] = 3;
            c["used_by"] = 0;
            c["force"] = 500;
            p["card"].AsArray().Add(c);
        });

        /// <summary>
        /// {0} is the form's grid place and {1} the card number shown in that place's name.
        /// </summary>
        const string Slot = "EditBattleForm(Clone)/Grid/Grid{0}/CardBack/background/cardPos/White_Prefab(Clone)/title/army_name = \"Card {1}\"";

        [Fact]
        public void TheFormFillsWithTheStrongest()
        {
            using (GameRun run = GameRun.ToHome(ThreeCards))
            {
                string screen = run.Do("event eHome2Form eStageHomeFrame", "run 40");
                Assert.Contains(string.Format(Slot, 1, 1), screen);
                // The fast fill puts card 3 in place 1 and moves card 1 to place 2.
                screen = run.Do("event eFormFrameFastChangeTeam eChangeFormArmy", "run 20");
                Assert.Contains(string.Format(Slot, 1, 3), screen);
                Assert.Contains(string.Format(Slot, 2, 1), screen);
            }
        }

        [Fact]
        public void TheFormTakesACardInAndOff()
        {
            using (GameRun run = GameRun.ToHome(ThreeCards))
            {
                run.Do("event eHome2Form eStageHomeFrame", "run 40", "event eFormFrameChangeTeam eChangeFormArmy 3", "run 30");
                // The card list: card 3 (free) first.
                string screen = run.Do("event eCardListCardSelect CardListScroll(Clone)/ItemNode#0 0", "run 30");
                Assert.Contains(string.Format(Slot, 3, 3), screen);

                // Place 2's list: the take-off item first, then the cards; one already in the form is refused.
                run.Do("event eFormFrameChangeTeam eChangeFormArmy 2", "run 30");
                // Item 1 of place 2's list is a card already in the form: the list stays open and
                // shows the refusal text.
                screen = run.Do("event eCardListCardSelect CardListScroll(Clone)/ItemNode#1 0", "run 30");
                Assert.Contains("eRoleListForBattle", screen);
                Assert.Contains("Text 70131", screen);
                // Item 0 is the take-off entry: place 2 empties while card 3 stays in place 3.
                screen = run.Do("event eCardListCardSelect CardListScroll(Clone)/ItemNode#0 0", "run 30");
                Assert.DoesNotContain("Grid/Grid2/CardBack/background/cardPos/White_Prefab(Clone)/title/army_name", screen);
                Assert.Contains(string.Format(Slot, 3, 3), screen);
            }
        }
    }
}

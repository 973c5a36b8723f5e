/*
 * Drives the running game through GameRun sessions to check the faith tower's level, health and
 * ring-skill screens, and the combining and strengthening of treasures. Each test builds the
 * player JSON through AtLevel10, which sets level 10 and then applies the test's own change. It
 * then starts a run at home with that data, sends event, tap and run commands through Do, and
 * asserts on the screen text that Do or WaitFor returns. WithChips layers a treasureChips list
 * over AtLevel10. ToSynthetic walks from home to the combine frame, so it needs a run already at
 * home.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>The faith tower with its ring skills, and the treasures combined and strengthened, driven from home.</summary>
    public class TowerTests
    {
        /// <summary>The server stand-in's starting data with the starting player at level 10 (the ring slots and the
        /// treasure strengthening unlock there) and changed as given.</summary>
        static string AtLevel10(Action<JsonObject> change = null)
        {
            return GameRun.PlayerJson(data =>
            {
                JsonObject p = data["player"].AsObject();
                p["meta"]["level"] = 10;
                // The change runs after the level is set, so it could overwrite the level. A null
                // change leaves only the level edit.
                change?.Invoke(p);
            });
        }

        static string WithChips(int second)
        {
            // Builds one treasure 3001 with one chip 30011 and `second` chips 30012. For example,
            // WithChips(1) holds one of each.
            return AtLevel10(p => p["x"]["treasureChips"] = JsonNode.Parse("[{\"id\":3001,\"chips\":[{\"id\":30011,\"num\":1},{\"id\":30012,\"num\":" + second + "}]}]"));
        }

        /// <summary>The treasure activity's combine frame, as the treasure rob reaches it.</summary>
        static void ToSynthetic(GameRun run)
        {
            run.Do("event eHome2Activity", "run 60", "event eActivityListItemClick eActivityFrame 2", "run 30", "event eJoinActivity eActivTackFrame");
            // Blocks until the combine frame shows up, so the tests' next events reach that frame.
            run.WaitFor("eTreaSyntheticFrame", 60);
        }

        [Fact]
        public void TheFaithTowerShowsItsLevelAndTakesARingCard()
        {
            using (GameRun run = GameRun.ToHome(AtLevel10()))
            {
                string screen = run.Do("tap Home_LD/FaithTower", "run 60");
                Assert.Contains("TowerLevelup(Clone)/propertyInfo/tower_lv = \"1\"", screen);
                Assert.Contains("TowerLevelup(Clone)/propertyInfo/Health/health_txt2 = \"5000\"", screen);

                screen = run.Do("event eOperateCard_Tab eTowerInfoFrame 2", "run 30");
                Assert.Contains("eHaloListFrame", screen);
                screen = run.Do("event eChangCardForTowerSkill eHaloListFrame 0", "run 30");
                Assert.Contains("eOperateCard", screen);
                // Puts the first card of the list into ring slot 0, the slot that
                // eChangCardForTowerSkill opened.
                run.Do("event eCardListCardSelect CardListScroll(Clone)/ItemNode#0 0", "run 30");
                screen = run.Do("event eOperateCard_Tab eTowerInfoFrame 2", "run 30");
                Assert.Contains("RingFrame(Clone)/Grid/Grid1/CardBack/background/cardPos/White_Prefab(Clone)/title/army_name = \"Card 2\"", screen);
                // The hand (no pair: skill_passive_info 10201's 2%) and the slot's card (5%), as setTowerForm computes them.
                Assert.Contains("RingFrame(Clone)/Skill_Explain/skill_result1 = \"+7%\"", screen);
            }
        }

        [Fact]
        public void FragmentsCombineIntoATreasure()
        {
            using (GameRun run = GameRun.ToHome(WithChips(1)))
            {
                ToSynthetic(run);
                // Combines treasure 3001 from the held chips, then switches tabs so the screen
                // redraws the fragment list.
                run.Do("event eRobsynthetic eTreaSyntheticFrame 3001", "run 60", "event eCommonTabSelected eTreaSyntheticFrame 5", "run 10");
                string screen = run.Do("event eCommonTabSelected eTreaSyntheticFrame 6", "run 10");
                // After the combine, the first fragment has no count label left, because its
                // single chip was used up.
                Assert.DoesNotContain("cimelia_frag1/frag/label", screen);

                run.Do("event eFrame_Back eTreaSyntheticFrame", "run 20", "event eFrame_Back eActivityFrame", "run 20");
                screen = run.Do("event eHome2Package eStageHomeFrame", "run 30", "event eCommonTabSelected eEquipListFrame 4", "run 10");
                // The package's treasure tab now holds one piece, the combined treasure.
                Assert.Contains("pkgWeight = \"1\"", screen);
            }
        }

        [Fact]
        public void CombiningWithAFragmentMissingShowsTheMessage()
        {
            // Only chip 30011 is held, so 30012 is missing and the combine shows text 101223
            // instead.
            using (GameRun run = GameRun.ToHome(AtLevel10(p => p["x"]["treasureChips"] = JsonNode.Parse("[{\"id\":3001,\"chips\":[{\"id\":30011,\"num\":1}]}]"))))
            {
                ToSynthetic(run);
                string screen = run.Do("event eRobsynthetic eTreaSyntheticFrame 3001", "run 30");
                Assert.Contains("Text 101223", screen);
            }
        }

        [Fact]
        public void ATreasureStrengthensByEatingAnother()
        {
            // Two treasures 3001 at level 1, made as the server stand-in makes pieces (its equipTemplate).
            JsonNode piece = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Repo, "stubs/GameServer/player.json")))["equipTemplate"];
            string data = AtLevel10(p =>
            {
                JsonArray ts = new JsonArray();
                foreach (int id in new[] { 101, 102 })
                {
                    // Each treasure is a deep clone because a JsonNode can have only one parent.
                    // Adding the same template twice would throw.
                    JsonObject t = piece.DeepClone().AsObject();
                    t["id"] = id;
                    t["eid"] = 3001;
                    ts.Add(t);
                }
                // Replaces the whole treasure list, so the package holds exactly these two pieces,
                // ids 101 and 102.
                p["player_pkg"]["treasures"] = ts;
            });
            using (GameRun run = GameRun.ToHome(data))
            {
                run.Do("event eHome2Package eStageHomeFrame", "run 30", "event eCommonTabSelected eEquipListFrame 4", "run 10",
                    "event eEquipCardSelected eEquipListFrame 0", "run 20");
                string screen = run.Do("event eEquipControlFrameClickStrengthen eControlEquipFrame", "run 30");
                Assert.Contains("TreasureUpdate(Clone)/stamina/LevelNum = \"1\"", screen);

                // Nothing chosen to eat: the frame's own tip; then the other treasure is eaten.
                screen = run.Do("event eStrengthOnce eTreaStrengthenFrame", "run 30");
                Assert.Contains("Text 101234", screen);
                // Picks the other treasure as food and strengthens once. It then goes back to the
                // control frame, so reopening strengthen reads the new level.
                run.Do("event eOneTreaAdd eTreaStrengthenFrame", "run 10", "event eStrengthOnce eTreaStrengthenFrame", "run 30",
                    "event eFormBackLast eTreaStrengthenFrame", "run 20");
                screen = run.Do("event eEquipControlFrameClickStrengthen eControlEquipFrame", "run 30");
                Assert.Contains("TreasureUpdate(Clone)/stamina/LevelNum = \"2\"", screen);
            }
        }
    }
}

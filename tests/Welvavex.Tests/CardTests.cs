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
            JsonObject data = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Repo, "stubs/GameServer/player.json"))).AsObject();
            data["gachaPool"] = JsonNode.Parse("[{\"type\":1,\"item_id\":3,\"num\":1}]");
            data["player"]["meta"]["level"] = playerLevel;
            return data.ToJsonString();
        }

        [Fact]
        public void GachaDrawGrantsTheClickedCardThenTurnsItToSouls()
        {
            using (GameRun run = GameRun.ToHome(Data()))
            {
                string screen = run.Do("event eOpenGachaDrawFrame eStageHomeFrame", "run 60");
                Assert.Contains("GachaCard1/CardBack/gacha_timelimit = \"Gacha timelimit 5\"", screen);

                run.Do("event eGachaSelect eGachaFrame 1", "run 60");
                screen = run.Do("event eLuckyDraw eGachaFrame 2", "run 120");
                Assert.Contains("GachaCard2/GachaCard/CardFore/3DCard(Clone)/CharacterInfo/suit_num = \"3\"", screen);
                Assert.Contains("eNoviceTeachingCardFrame", screen);
                Assert.Contains("Label_PlayerName = \"Card 3\"", screen);

                run.Do("event eGachaTry eGachaFrame", "run 60");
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
                string screen = run.Do("event ePeepBtn eGachaFrame", "run 150");
                Assert.Contains("GachaCard4/GachaCard/CardFore/White_Prefab(Clone)/title/army_name = \"Card 3\"", screen);

                run.Do("event eStartContiDrawBtn eGachaFrame", "run 60");
                screen = run.Do("event eLuckyDraw eGachaFrame 4", "run 90");
                Assert.Contains("GachaCard4/GachaCard/CardFore/3DCard(Clone)", screen);
                Assert.Contains("GachaCard1/GachaCard_ForeFrame/CardBack/Button/num = \"20000\"", screen);
            }
        }

        [Fact]
        public void LevelUpACard()
        {
            using (GameRun run = GameRun.ToHome(Data(5)))
            {
                run.Do("event eHome2Troops eStageHomeFrame", "run 60");
                string screen = run.Do("event eCardListCardSelect eOperateCard 0", "run 60");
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
                Assert.Contains("ScreenTips(Clone)(Clone) = \"Text 100828\"", screen);
                Assert.Contains("NewLevelUp(Clone)/Property/HP/value = \"1000\"", screen);
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.NetWork;
using Welvavex.Base.Plat;
using Welvavex.Logic.Pay;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>
    /// The game's rules computed from the shipped database rows.
    /// </summary>
    [Collection("InProcess")]
    public class RulesTests
    {
        [Fact]
        public void ErrorTextByCodeFromLangInfoAndAnUnknownCode()
        {
            DbTests.StartDb();
            Assert.Equal("Text 70165", Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerLevelNotEnough));
            // No lang_info row for code 4242: the text lookup answers its four blanks, which are not empty.
            Assert.Equal("    ", Formula_cs.GetErrorStringByErrorCode((ELogicErrorCode)4242));
        }

        [Fact]
        public void CombatPowerOfACard()
        {
            DbTests.StartDb();
            RoleData rd = Formula_cs.GetRoleData(card_list.GetDataById(1));

            // hp 1000 + ph_atk 100 + mg_atk 50 + ph_def 40 + mg_def 30; the row's soldiers have no values yet.
            Assert.Equal(1220, Formula_cs.GetCombatPower(rd, ETeamType.eHero));
            Assert.Equal(0, Formula_cs.GetCombatPower(rd, ETeamType.eSoldier));

            // The legion adds its soldiers' values times their number (10).
            try
            {
                rd.cardListData.am_hp = 20;
                rd.cardListData.am_ph_atk = 5;
                Assert.Equal(1220 + 25 * 10, Formula_cs.GetCombatPower(rd.cardListData, rd));
            }
            finally
            {
                rd.cardListData.am_hp = 0;
                rd.cardListData.am_ph_atk = 0;
            }
        }

        [Fact]
        public void StagesThatDropAnItem()
        {
            DbTests.StartDb();
            List<stage_info.stage_info_data> stages = Formula_cs.GetStageDropItemInfo(1001);
            Assert.Equal(new[] { 1101, 1102, 1103, 1203 }, stages.ConvertAll(s => s.id));
            Assert.Empty(Formula_cs.GetStageDropItemInfo(4242));
        }

        [Fact]
        public void CardLevelUpTakesEachLevelsGoldAndStopsWhenGoldRunsOut()
        {
            DbTests.StartDb();
            user_list.user_list_data user = LocalUserData.GetInstance().userListData;
            user.level = 5;
            user.gold = 350;
            RoleData rd = Formula_cs.GetRoleData(card_list.GetDataById(2));
            card_list.card_list_data diff;

            // Level 1 costs 100, level 2 costs 200, level 3 would cost 300.
            Assert.Equal(ELogicErrorCode.eNotEnoughGold, Formula_cs.ProcessLevelUp_Card(ref rd, out diff, 3));
            Assert.Equal(3, rd.cardListData.level);
            Assert.Equal(50, user.gold);
            Assert.Equal(ELogicErrorCode.eNotEnoughGold, Formula_cs.CardEnableLevelUp(rd));

            // A card never passes its player's level.
            user.gold = 10000;
            Assert.Equal(ELogicErrorCode.eSucceed, Formula_cs.ProcessLevelUp_Card(ref rd, out diff, 2));
            Assert.Equal(ELogicErrorCode.eCardLevelEqualsUserLevel, Formula_cs.CardEnableLevelUp(rd));
            Assert.Equal(10000 - 300 - 400, user.gold);

            // Below the feature's unlock level nothing levels up.
            user.level = 0;
            Assert.Equal(ELogicErrorCode.eFeatureNotEnabled, Formula_cs.CardEnableLevelUp(rd));
        }

        [Fact]
        public void ACardAtTheLastGradeButOneCanEvolveToTheLast()
        {
            DbTests.StartDb();
            LocalUserData.GetInstance().userListData.level = 5;
            RoleData rd = Formula_cs.GetRoleData(card_list.GetDataById(1));
            int quality = rd.cardListData.quality, grade = rd.cardListData.grade;
            try
            {
                // The shipped rows ask no level, gold or runes for quality 4's grades.
                rd.cardListData.quality = 4;
                rd.cardListData.grade = 4;
                Assert.True(Formula_cs.CardCoundBeEvolved(rd));
                rd.cardListData.grade = 5;
                Assert.False(Formula_cs.CardCoundBeEvolved(rd));
            }
            finally
            {
                rd.cardListData.quality = quality;
                rd.cardListData.grade = grade;
            }
        }

        [Fact]
        public void PurchaseEndsUnpaid()
        {
            Platform_Local platform = (Platform_Local)PlatformFactory.GetInstance();
            PaymentFactory.GetInstance().Buy(platform.GetBuySendData(0, "order-7", 0, string.Empty, 0, 3));

            Assert.Equal("order-7", platform.lastPayment.orderId);
            Assert.False(platform.lastPayment.paid);
        }

        /// <summary>The home's quest button: its progress widgets, hidden while no type-2 mission is held, show again when one comes.</summary>
        [Fact]
        public void TheQuestButtonShowsItsProgressAgainWhenATypeTwoMissionComes()
        {
            DbTests.StartDb();
            GameObject root = new GameObject("home"), anchor = new GameObject("Anchor_RT"), btn = new GameObject("QuestBtn"), gift = new GameObject("Gift");
            anchor.transform.parent = root.transform;
            btn.transform.parent = anchor.transform;
            gift.transform.parent = btn.transform;
            GameObject percent = new GameObject("percent"), bar = new GameObject("Progress Bar"), icon = new GameObject("Gift_icon");
            foreach (GameObject go in new[] { percent, bar, icon })
            {
                go.transform.parent = gift.transform;
            }
            UILabel label = percent.AddComponent<UILabel>();
            bar.AddComponent<UISlider>();
            icon.AddComponent<UITextureWrap>();
            List<MissionData> missions = LocalUserData.GetInstance().missions;
            List<MissionData> held = new List<MissionData>(missions);
            missions.Clear();
            try
            {
                UICommonUtil.UpdateQuestBtn(root);
                Assert.False(percent.activeSelf);

                // Quest row 2 is of type 2, with a length of 1.
                missions.Add(new MissionData { mission = new playerMission { id = 2, done = 1 }, data = quest_info.GetDataById(2) });
                UICommonUtil.UpdateQuestBtn(root);
                Assert.Equal("1/1", label.text);
                Assert.True(percent.activeSelf && bar.activeSelf && icon.activeSelf);
            }
            finally
            {
                missions.Clear();
                missions.AddRange(held);
                Object.Destroy(root);
                EngineHost.Step(0f);
            }
        }

        /// <summary>An enemy's hero and soldier icons in a PVE form, on a slot that opens the info window: the form's values go to the window, not to the card row the table keeps.</summary>
        [Fact]
        public void AnEnemysIconsLeaveTheCardRowAsItWas()
        {
            DbTests.StartDb();
            // A PVE form of card 1 (hero 1, soldiers 101) stronger than the card row.
            pve_form_info.pve_form_info_data form = new pve_form_info.pve_form_info_data { card_id = 1, hero_id = 1, army_id = 101, member_num = 10, suits = 1, num = 1, level = 9, star = 3, quality = 2, grade = 2 };
            GameObject root = new GameObject("army1");
            root.AddComponent<BtnPressMonoHandler>();
            try
            {
                // Each icon's lookup is the first of card 1's row, so the table keeps the row it hands back.
                all_cards_info.UnLoadAllData();
                UICommonUtil.MakeHeroCard(form, root);
                Assert.Equal(1, all_cards_info.GetDataById(1).level);
                Assert.Equal(1, all_cards_info.GetDataById(1).star);

                all_cards_info.UnLoadAllData();
                UICommonUtil.MakeSoldierSquareIcon(form, root, true);
                Assert.Equal(1, all_cards_info.GetDataById(1).level);
                Assert.Equal(1, all_cards_info.GetDataById(1).star);
            }
            finally
            {
                Object.Destroy(root);
                EngineHost.Step(0f);
            }
        }
    }
}

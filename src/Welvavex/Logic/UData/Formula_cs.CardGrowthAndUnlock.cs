/*
 * Decides whether a hero card can evolve, gain a star, add soldiers or be called, and reads the
 * costs for each from the card_info, card_grade_info and rune_info tables. Each check reads the
 * local player's state through LocalUserData: level, gold, rune counts, army cards and card data.
 * Most checks first consult feature_unlock_info to see whether the feature is open. Costs come
 * either from per-star switch statements or from reflection on column names built from quality and
 * grade. Other helpers apply server rune updates, compare formation rows, pick shop tab text,
 * query check-in rows and classify numeric ids by range.
 */
using System.Timers;
using System.Collections.Generic;
using Welvavex.Base;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Role;
using Welvavex.Base.Db;
using Welvavex.Logic.Formation;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.UData
{
    public partial class Formula_cs
    {
        /// <summary>
        /// Maps stars 1 to 5 to army_limit1..army_limit5; every other value, including 0, negatives
        /// and anything above 5, falls through to army_limit0. GetRoleArmyLimit differs: it returns
        /// 0 for stars outside 0..5.
        /// </summary>
        public static int GetMaxSoldierCountByArmyLimit(Welvavex.Base.Db.role_info.role_info_data data, int star)
        {
            if (star == 1)
                return data.army_limit1;
            else if (star == 2)
                return data.army_limit2;
            else if (star == 3)
                return data.army_limit3;
            else if (star == 4)
                return data.army_limit4;
            else if (star == 5)
                return data.army_limit5;
            else
                return data.army_limit0;
        }
    
        //PS:更新品质和星级，需要确保card_grade_info.txt，和card_quality_info.txt，有对应id的纪录。
        public static void Evolve(ref int quality, ref int grade)
        {
            // Advances quality and grade by one evolution step, in place. Quality 1 goes to 2 and
            // quality 2 goes to 3, and both reset grade to 0 whatever it was. Quality 3 climbs
            // grades 0..3, and 3/3 becomes 4/0. Quality 4 climbs grades 0..4, so 4/4 becomes 4/5.
            // Quality 4 grade 5 has no next step: it asserts and leaves both values unchanged. A
            // quality outside 1..4 is left unchanged with no assertion.
            if (quality == 1)
            {
                quality = 2;
                grade = 0;
            }
            else if (quality == 2)
            {
                quality = 3;
                grade = 0;
            }
            else if (quality == 3)
            {
                if (grade == 0)
                {
                    grade += 1;
                }
                else if (grade == 1)
                {
                    grade += 1;
                }
                else if (grade == 2)
                {
                    grade += 1;
                }
                else if (grade == 3)
                {
                    quality = 4;
                    grade = 0;
                }
                else
                    Logger.Assert(false, "error! unknown Formula_CS.Evolve grade = !" + grade);
            }
            else if (quality == 4)
            {
                if (grade == 0)
                {
                    grade += 1;
                }
                else if (grade == 1)
                {
                    grade += 1;
                }
                else if (grade == 2)
                {
                    grade += 1;
                }
                else if (grade == 3)
                {
                    grade += 1;
                }
                else if (grade == 4)
                {
                    grade += 1;
                }
                else
                    Logger.Assert(false, "error! unknown Formula_CS.Evolve grade = !" + grade);
            }
        }
        /// <summary>
        /// Reads the rune cost for reaching a given quality and grade by building the field name
        /// from both digits. For example, quality 4 and grade 2 give "rune_grade42". The value is
        /// then read by reflection from the card's card_info row. A two-digit grade would yield a
        /// name such as "rune_grade410", which would hit the missing-column branch.
        /// </summary>
        public static int RuneEvolveNeed(int id, int quality, int grade)
        {
            Welvavex.Base.Db.card_info.card_info_data card_info_Db = GetCardInfoByID(id);
            Logger.LogWarning("warning>>GetGradeFieldValue>>quality>>" + quality + " <<>> " + grade);
            System.Reflection.FieldInfo prop = card_info_Db.GetType().GetField("rune_grade" + quality.ToString() + grade.ToString());
            // A missing column asserts and returns a cost of 0, so the caller treats the step as
            // free rather than failing.
            if (prop == null)
            {
                Logger.Assert(false, "error! card_info_data no column [rune_grade" + quality.ToString() + grade.ToString() + "]");
                return 0;
            }
            // The field value is turned into text and parsed, so any numeric field type works. A
            // null value counts as 0.
            return prop.GetValue(card_info_Db) == null ? 0 : int.Parse(prop.GetValue(card_info_Db).ToString());
        }

        /// <summary>
        /// Same as RuneEvolveNeed, but reads the "gold_grade" + quality + grade column. For
        /// example, 3/1 reads gold_grade31. A missing column or a null value gives 0.
        /// </summary>
        public static int MoneyEvolveNeed(int id, int quality, int grade)
        {
            Welvavex.Base.Db.card_info.card_info_data card_info_Db = GetCardInfoByID(id);
            System.Reflection.FieldInfo prop = card_info_Db.GetType().GetField("gold_grade" + quality.ToString() + grade.ToString());
            if(prop == null)
            {
                Logger.Assert(false, "error! card_info_data no column [gold_grade" + quality.ToString() + grade.ToString() + "]");
                return 0;
            }
            return prop.GetValue(card_info_Db) == null ? 0 : int.Parse(prop.GetValue(card_info_Db).ToString());
        }

        /// <summary>
        /// is funture unlock
        /// then check if RoleData can be evolved
        /// </summary>
        public static bool CardCoundBeEvolved(RoleData roleData)
        {
            //feature unlock
            bool isUnlock = false;
            // Uses the overload that also checks the VIP rule and the unlock type, not only the
            // user level.
            IsFeatureUnlock(EHomeFeature.eHeroEvolve,out isUnlock);
            if (!isUnlock)
            {
                return false;
            }

            //level judge
            int quality = roleData.cardListData.quality;
            int grade = roleData.cardListData.grade;
            // Evolve runs on local copies, so the card itself is unchanged. From here on, quality
            // and grade hold the target step, and the level limit and both costs are looked up for
            // that target. For example, a card at 3/3 becomes 4/0, needs level limit_4, and pays
            // gold_grade40 and rune_grade40.
            Welvavex.Logic.UData.Formula_cs.Evolve(ref quality,ref grade);
            int level_limit = GetCardLevelLimitForEvolve(quality);
            UnityEngine.Debug.Log("level_limit : "+level_limit);
            if (roleData.cardListData.level < level_limit)
            {
                return false;
            }
            //rune judge
            int moneyNeed = MoneyEvolveNeed(roleData.cardListData.card_id, quality, grade);
            int runeNeed = RuneEvolveNeed(roleData.cardListData.card_id, quality, grade);
            int runeId = 0;
            // The rune that pays for evolution is the one whose suits column matches the card's
            // suit. A negative id means no such rune row exists, so the card cannot evolve.
            if (0 > (runeId = Formula_cs.GetRuneId((Welvavex.Logic.Role.CoDef.ESuit)roleData.cardInfoData.suits)))
            {
                return false;
            }

            // Same lookup as GetRuneCount: a rune the player has no entry for counts as 0 owned.
            int runeHave = 0;
            if (LocalUserData.GetInstance().runeListDatasDic.ContainsKey(runeId))
            {
                RuneListData data = LocalUserData.GetInstance().runeListDatasDic[runeId];
                runeHave = data.runeListData.num;
            }
            if (runeNeed > runeHave)
            {
                return false;
            }

            //gold judge
            if (moneyNeed > LocalUserData.GetInstance().userListData.gold)
            {
                return false;
            }

            // A card already at quality 4 grade 5 has no further step; 4/4 may still evolve to it.
            if (CardQualityNGradeMax(roleData))
                return false;

            return true;
        }

        /// <summary>
        /// 是否能够升级英雄星级
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        public static ELogicErrorCode CanCardGrowStar(RoleData rd)
        {
            // Runs the checks in a fixed order and returns the first failing code. The order is
            // feature unlock, star cap, soldier count, soul cost, then gold cost.
            bool isUnlock = false;
            IsFeatureUnlock(EHomeFeature.eHeroGrowStar, out isUnlock);
            if (!isUnlock)
            {
                return ELogicErrorCode.eFeatureNotEnabled;
            }

            int oldStarNum = rd.cardListData.star;

            // Five stars is the cap; the cost tables only have star1..star5 columns.
            if (oldStarNum >= 5)
            {
                return ELogicErrorCode.eCardStarReachedMax;
            }

            // The card must already have the full soldier count allowed at its current star before
            // it can gain the next star.
            if (rd.cardListData.member_num < Formula_cs.GetRoleArmyLimit(rd))
            {
                return ELogicErrorCode.eAddStar_SolNumNotEnough;
            }
           

            int soulNeed = 0;
            // Soul and gold are both priced for the target star, oldStarNum + 1. A negative result
            // from the helper means missing table data, not a shortage.
            if (0 > (soulNeed = Formula_cs.GetSoulNeededForGrowStar(rd, oldStarNum + 1)))
            {
                return ELogicErrorCode.eDataError;
            }

            if (soulNeed > rd.cardListData.soul_num)
            {
                return ELogicErrorCode.eNotEnoughSoul;
            }

            int goldNeed = 0;
            if (0 > (goldNeed = Formula_cs.GetGoldNeededForGrowStar(rd, oldStarNum + 1)))
            {
                return ELogicErrorCode.eDataError;
            }

            int goldHave = LocalUserData.GetInstance().userListData.gold;
            if (goldNeed > goldHave)
            {
                return ELogicErrorCode.eNotEnoughGold;
            }

            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// Returns how many of the card's suit rune the player owns. It returns 0 both when the
        /// suit has no rune row and when the player holds none.
        /// </summary>
        public static int GetRuneBelong(RoleData rd)
        {
            int runeId = 0;
            if (0 > (runeId = Formula_cs.GetRuneId((Welvavex.Logic.Role.CoDef.ESuit)rd.cardInfoData.suits)))
            {
                return 0;
            }

            int runeHave = Formula_cs.GetRuneCount(runeId);

            return runeHave;
        }

        /// <summary>
        /// Reads the player's count for a rune id from runeListDatasDic, giving 0 when the id has
        /// no entry.
        /// </summary>
        public static int GetRuneCount(int runeId)
        {
            int runeHave = 0;
            if (LocalUserData.GetInstance().runeListDatasDic.ContainsKey(runeId))
            {
                RuneListData data = LocalUserData.GetInstance().runeListDatasDic[runeId];
                runeHave = data.runeListData.num;
            }
            return runeHave;
        }

        public static int GetRuneId(Welvavex.Logic.Role.CoDef.ESuit suit)
        {
            // Queries rune_info for rows whose suits column equals the suit's integer value, with
            // every filter value passed as text.
            List<rune_info.rune_info_data> runeList = Welvavex.Base.Db.rune_info.GetDataByQuery(new string[] { "suits" }, new string[] { "=" }, new string[] { ((int)suit).ToString() });
            // When no row matches, the assertion fails and -1 is returned. Callers test for a
            // negative result to detect this.
            if (!Logger.Assert(runeList != null && runeList.Count > 0, "error! not found rune_info suits=" + suit.ToString()))
            {
                return -1;
            }
            // If several rune rows share a suit, only the first returned row is used.
            return runeList[0].id;
        }

        public static List<Welvavex.Base.Db.all_cards_info.all_cards_info_data> GetCardSoul_AllCardInfoByHeroId(int aHeroId)
        {
            // Returns the all_cards_info rows for the hero whose card_soul_id is not 0, i.e. the
            // entries that carry a soul card id.
            return Welvavex.Base.Db.all_cards_info.GetDataByQuery(new string[] { "hero_id", "card_soul_id" }, new string[] { "=", "<>" }, new string[] { aHeroId.ToString(), "0" });

        }

        public static List<Welvavex.Base.Db.all_cards_info.all_cards_info_data> GetCardSoul_AllCardInfoByArmyId(int iArmyId)
        {
            // Filters all_cards_info by army_id and by a card_type not equal to the text
            // EItemType.eSoulCard.ToString() produces. That text is the enum member's name, not
            // its number.
            return Welvavex.Base.Db.all_cards_info.GetDataByQuery(new string[] { "army_id", "card_type" }, new string[] { "=", "<>" }, new string[] { iArmyId.ToString(), EItemType.eSoulCard.ToString() });
        }

        /// <summary>
        /// Resolves the card's suit to its rune row. It returns null when the suit has no rune, or
        /// whatever GetDataById returns for that id.
        /// </summary>
        public static rune_info.rune_info_data GetRuneInfo(RoleData rd)
        {
            int runeId = 0;
            if (0 > (runeId = Formula_cs.GetRuneId((Welvavex.Logic.Role.CoDef.ESuit)rd.cardInfoData.suits)))
            {
                return null;
            }

            rune_info.rune_info_data runeIdData = Welvavex.Base.Db.rune_info.GetDataById(runeId);
            return runeIdData;
        }

        /// <summary>
        /// 根据唯一id获取符文数据
        /// </summary>
        /// <param name="rune_id">为唯一id</param>
        /// <returns></returns>
        public static rune_info.rune_info_data GetRuneInfo(int rune_id)
        {
            rune_info.rune_info_data runeIdData = Welvavex.Base.Db.rune_info.GetDataById(rune_id);
            return runeIdData;
        }

        /// <summary>
        /// 获取升级欲望所需要金币
        /// </summary>
        /// <param name="rd"></param>
        /// <param name="starNum"></param>
        /// <returns></returns>
        public static int GetGoldNeededForGrowStar(RoleData rd,int starNum)
        {
            // Gold cost to reach starNum. A star above 5 and a missing card_info row both return
            // -1. A star of 0 or below matches no case and returns 0.
            if (starNum > 5)
            {
                return -1;
            }
            Welvavex.Base.Db.card_info.card_info_data card_info_Db = Welvavex.Base.Db.card_info.GetDataById(rd.cardListData.card_id);
            if (!Logger.Assert(null != card_info_Db, "error! not found card_info id=" + rd.cardListData.card_id))
            {
                return -1;
            }
            int goldNeed = 0;
            switch (starNum)
            {
                case 1:
                    goldNeed = card_info_Db.gold_star1;
                    break;
                case 2:
                    goldNeed = card_info_Db.gold_star2;
                    break;
                case 3:
                    goldNeed = card_info_Db.gold_star3;
                    break;
                case 4:
                    goldNeed = card_info_Db.gold_star4;
                    break;
                case 5:
                    goldNeed = card_info_Db.gold_star5;
                    break;
            }
            return goldNeed;
        }
        /// <summary>
        /// 获取升级欲望所需要金币
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        public static int GetGoldNeededForGrowStar(RoleData rd)
        {
            // Same lookup as the overload above, but uses the card's current star instead of a
            // target star. For example, a 2-star card reads gold_star2.
            int starNum = rd.cardListData.star;
            if (starNum > 5)
            {
                return -1;
            }
            Welvavex.Base.Db.card_info.card_info_data card_info_Db = Welvavex.Base.Db.card_info.GetDataById(rd.cardListData.card_id);
            if (!Logger.Assert(null != card_info_Db, "error! not found card_info id=" + rd.cardListData.card_id))
            {
                return -1;
            }
            int goldNeed = 0;
            switch (starNum)
            {
                case 1:
                    goldNeed = card_info_Db.gold_star1;
                    break;
                case 2:
                    goldNeed = card_info_Db.gold_star2;
                    break;
                case 3:
                    goldNeed = card_info_Db.gold_star3;
                    break;
                case 4:
                    goldNeed = card_info_Db.gold_star4;
                    break;
                case 5:
                    goldNeed = card_info_Db.gold_star5;
                    break;
            }
            return goldNeed;
        }

        /// <summary>
        /// Rejects targets above 5 with -1, then delegates to SoulNeedForCall, which also returns
        /// -1 for a missing card row.
        /// </summary>
        public static int GetSoulNeededForGrowStar(RoleData rd, int starNum)
        {
            if (starNum > 5)
            {
                return -1;
            }
            return Formula_cs.SoulNeedForCall(rd.cardListData.card_id,starNum);
        }

        /// <summary>
        /// Soul cost for a star from soul_star1..soul_star5. A missing card row returns -1. Any
        /// star outside 1..5 asserts and returns 0.
        /// </summary>
        public static int SoulNeedForCall(int id, int star)
        {
            card_info.card_info_data data = Welvavex.Base.Db.card_info.GetDataById(id);
            if (data == null)
            {
                Logger.Assert(false, "Data Wrong! Not found card_info_data for card_id : " + id);
                return -1;
            }

            int soulNeedForCall = 0;
            switch (star)
            {
                case 1:
                    soulNeedForCall = data.soul_star1;
                    break;
                case 2:
                    soulNeedForCall = data.soul_star2;
                    break;
                case 3:
                    soulNeedForCall = data.soul_star3;
                    break;
                case 4:
                    soulNeedForCall = data.soul_star4;
                    break;
                case 5:
                    soulNeedForCall = data.soul_star5;
                    break;
                default:
                    Logger.Assert(false, " Not found star data for starNum : " + star);
                    break;
            }

            return soulNeedForCall;
        }

        /// <summary>
        /// Same as the id-based overload, but reads the card id and the current star from the
        /// RoleData.
        /// </summary>
        public static int SoulNeedForCall(RoleData rd)
        {
            card_info.card_info_data data = Welvavex.Base.Db.card_info.GetDataById(rd.cardListData.card_id);
            if (data == null)
            {
                Logger.Assert(false, "Data Wrong! Not found card_info_data for card_id : " + rd.cardListData.card_id);
                return -1;
            }

            int soulNeedForCall = 0;
            switch (rd.cardListData.star)
            {
                case 1:
                    soulNeedForCall = data.soul_star1;
                    break;
                case 2:
                    soulNeedForCall = data.soul_star2;
                    break;
                case 3:
                    soulNeedForCall = data.soul_star3;
                    break;
                case 4:
                    soulNeedForCall = data.soul_star4;
                    break;
                case 5:
                    soulNeedForCall = data.soul_star5;
                    break;
                default:
                    Logger.Assert(false, " Not found star data for starNum : " + rd.cardListData.star);
                    break;
            }

            return soulNeedForCall;
        }

        /// <summary>
        /// STC 请求同步 变化的符文数据
        /// </summary>
        public static void ProcessRune(List<playerRune> runes)
        {
            // Applies a server update to local rune counts. Each received num replaces the stored
            // count; it is not added to it.
            for (int i = 0, icnt = runes.Count; i < icnt; i++)
            {
                playerRune rune = runes[i];
                // A rune id that is not already in runeListDatasDic is asserted and skipped, not
                // added, so new rune types are not created here.
                if (!Logger.Assert(LocalUserData.GetInstance().runeListDatasDic.ContainsKey(rune.id), "error! STC playerRune.id=" + rune.id + ", cannot found in localdata!"))
                {
                    continue;
                }

                RuneListData runeListData = LocalUserData.GetInstance().runeListDatasDic[rune.id];
                runeListData.runeListData.num = rune.num;
            }
        }

        /// <summary>
        /// Soldier cap for the card's current star, read from its roleHeroInfo for stars 0..5. Any
        /// other star gives 0, so a member_num of 0 already meets it.
        /// </summary>
        public static int GetRoleArmyLimit(RoleData rdata)
        {
            int star = rdata.cardListData.star;
            int num = 0;
            switch (star)
            {
                case 0:
                    num = rdata.roleHeroInfo.army_limit0;
                    break;
                case 1:
                    num = rdata.roleHeroInfo.army_limit1;
                    break;
                case 2:
                    num = rdata.roleHeroInfo.army_limit2;
                    break;
                case 3:
                    num = rdata.roleHeroInfo.army_limit3;
                    break;
                case 4:
                    num = rdata.roleHeroInfo.army_limit4;
                    break;
                case 5:
                    num = rdata.roleHeroInfo.army_limit5;
                    break;                                   
            }
            return num;
        }
        /// <summary>
        /// A card already owned (has_card == 1) cannot be called. Otherwise it needs at least the
        /// soul cost of its current star, not of the next one.
        /// </summary>
        public static bool CardCoundBeCalled(RoleData rd)
        {
            if (rd.cardListData.has_card == 1)
                return false;

            int soulNeedForCall = SoulNeedForCall(rd.cardListData.card_id, rd.cardListData.star);
            if (rd.cardListData.soul_num >= soulNeedForCall)
                return true;

            return false;
        }
        /// <summary>
        /// Checks, in order, feature unlock, army card ownership, soldier cap, army card count,
        /// then gold. It returns the first failing code.
        /// </summary>
        public static ELogicErrorCode CardEnableAddSoldier(RoleData rd)
        {
            bool isUnlock = false;
            IsFeatureUnlock(EHomeFeature.eHeroAddSoldier, out isUnlock);
            if (!isUnlock)
            {
                return ELogicErrorCode.eFeatureNotEnabled;
            }


            int armyId = rd.cardListData.army_id;
            // Having no entry for the card's army is reported the same way as having too few army
            // cards.
            if (!LocalUserData.GetInstance().armyCardDatasDic.ContainsKey(rd.cardListData.army_id)) return ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier;
            
            // The cap uses GetMaxSoldierCountByArmyLimit, which maps any star outside 1..5 to
            // army_limit0.
            int maxSoldierCount = GetMaxSoldierCountByArmyLimit(rd.roleHeroInfo,rd.cardListData.star);
            SoldierCardData armyCard = LocalUserData.GetInstance().armyCardDatasDic[armyId];
            int curSoldierCount = rd.cardListData.member_num;
            int armyCardCount = armyCard.num;

            if (curSoldierCount >= maxSoldierCount)
                return ELogicErrorCode.eSoldierCountMaxThisQuality;

            // Both costs are priced for the next soldier. For example, with member_num 3 the code
            // checks the army card and gold cost of soldier number 4.
            int armyCardNeeded = GetNeedArmyCardNum(curSoldierCount + 1);
            int goldHave = LocalUserData.GetInstance().userListData.gold;
            int goldNeeded = GetNeedArmyCardMoney(curSoldierCount + 1);

            if (armyCardCount < armyCardNeeded)
                return ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier;
            if (goldHave < goldNeeded)
                return ELogicErrorCode.eNotEnoughMoneyForAddSouldier;

            return  ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// Returns a fixed key string rather than localized text.
        /// </summary>
        public static string GetWordCardBeCalled()
        {
            return "CoundBeCalled";
        }

        /// <summary>
        /// True only at quality 4 grade 5, the final state Evolve can reach. Evolve asserts if
        /// asked to go past it.
        /// </summary>
        public static bool CardQualityNGradeMax(RoleData rd)
        {
            int quality = rd.cardListData.quality;
            int grade = rd.cardListData.grade;
            if (quality == 4 && grade == 5)
                return true;
            return false;
        }
        public static int GetCardLevelLimitForEvolve(int quality)
        {

            // Every level limit is read from the single card_grade_info row with id 1, which holds
            // one limit column per quality.
            Welvavex.Base.Db.card_grade_info.card_grade_info_data card_grade_info_Db = Welvavex.Base.Db.card_grade_info.GetDataById(1);
            if (quality == 1)
            {
                return card_grade_info_Db.limit_1;
            }
            else if (quality == 2)
            {
                return card_grade_info_Db.limit_2;
            }
            else if (quality == 3)
            {
                return card_grade_info_Db.limit_3;
            }
            else if (quality == 4)
            {
                return card_grade_info_Db.limit_4;
            }
            // A quality outside 1..4 gets a limit of 0, so any card level passes the check.
            return 0;
        }

        /// <summary>
        /// Returns 0 when the rows are the same reference or every compared field matches. It
        /// returns 1 when position, team_shape or status differ, and 2 when card_id, idx or
        /// team_type differ.
        /// </summary>
        public static int IsFormDataEquals(form_list.form_list_data f1, form_list.form_list_data f2)
        {
            int comp = 0;
            if (f1 == f2)
            {
                return 0;
            }
            // Positions are compared after truncation to int, so 1.2 and 1.9 both become 1 and
            // count as equal.
            if ((int)f1.hero_pos_x != (int)f2.hero_pos_x || (int)f1.hero_pos_y != (int)f2.hero_pos_y || (int)f1.hero_pos_z != (int)f2.hero_pos_z || f1.team_shape != f2.team_shape || f1.status != f2.status)
            {
                comp = 1;
            }
            // This check runs after the position check, so an identity difference overrides a
            // layout difference and yields 2.
            if (f1.card_id != f2.card_id || f1.idx != f2.idx || f1.team_type != f2.team_type)
            {
                comp = 2;
            }
            return comp;
        }
        /// <summary>
        /// Compares only the user level with unlock_level. Unlike IsFeatureUnlock(EHomeFeature, out
        /// bool), it checks neither the VIP rule nor unlock_type, and showFailMsg is not read. When
        /// no row exists, unLockLv stays 0 and the result is false.
        /// </summary>
        public static bool IsHomeFeatureEnabled(EHomeFeature eFeature, bool showFailMsg, out int unLockLv)
        {
            unLockLv = 0;
            int userLevel = LocalUserData.GetInstance().userListData.level;
            Welvavex.Base.Db.feature_unlock_info.feature_unlock_info_data data = Welvavex.Base.Db.feature_unlock_info.GetDataById((int)eFeature);
            if(data == null)
            {
                return false;
            }
            unLockLv = data.unlock_level;
            return userLevel >= data.unlock_level;
        }

        /// <summary>
        /// Returns the localized tab title for shop types 1..5 and sets the currency icon path only
        /// for types 4 and 5. Any other type reuses the type-5 title with a null icon.
        /// </summary>
        public static string GetShopTypeTab(int type, ref string shopIconName)
        {
            switch (type)
            {
                case 1:
                    shopIconName = null;
                    return MLangMgr.Inst().GetText(100029);
                case 2:
                    shopIconName = null;
                    return MLangMgr.Inst().GetText(100030);                                 
                case 3:
                    shopIconName = null;
                    return MLangMgr.Inst().GetText(100031);
                case 4:
                    shopIconName = "UI/Textures/Activity/arena_money";
                    return MLangMgr.Inst().GetText(100032);
                case 5:
                    shopIconName = "UI/Textures/Activity/honour_money";
                    return MLangMgr.Inst().GetText(100033);
                default:
                    shopIconName = null;
                    return MLangMgr.Inst().GetText(100033);
            }
        }

        /// <summary>
        /// Same level-only check as IsHomeFeatureEnabled, but takes a raw feature_unlock_info id.
        /// </summary>
        public static bool IsFeatureUnlock(int featureId,out int unLockLv)
        {
            unLockLv = 0;
            int userLevel = LocalUserData.GetInstance().userListData.level;
            Welvavex.Base.Db.feature_unlock_info.feature_unlock_info_data data = Welvavex.Base.Db.feature_unlock_info.GetDataById(featureId);
            if(data == null)
            {
                return false;
            }
            unLockLv = data.unlock_level;
            return userLevel >= data.unlock_level;
        }

        /// <summary>
        /// Returns the feature's table row and reports the result through b. b stays false when the
        /// row is missing, in which case null is returned and an error is logged, or when the VIP
        /// judgement rejects it.
        /// </summary>
        public static feature_unlock_info.feature_unlock_info_data IsFeatureUnlock(EHomeFeature eFeature, out bool b)
        {
            b = false;
            feature_unlock_info.feature_unlock_info_data data = feature_unlock_info.GetDataById((int)eFeature);
            if(data == null)
            {
                Logger.LogError("error! can not find id="+(int)eFeature+"in table feature_unlock_info ");
                return null;
            }
            if (VIPData.GetInstance().JudgeUnlock(data, true))
            {
                int unlockType = data.unlock_type;
                int unlockLevel = data.unlock_level;
                // For unlock_type 1, unlock_level is a user level. For any other type, the same
                // column is treated as a PVE stage id and checked with IsPveStageActived.
                if (unlockType == 1)//是否会人物等级开放
                {
                    int userLevel = LocalUserData.GetInstance().userListData.level;
                    if (userLevel >= unlockLevel)
                    {
                        b = true;
                    }
                    else
                        b = false;
                }
                else//是否会pve关卡开放
                {
                    //获取关卡解锁情况
                    if (IGameMapFactory.GetInstance().IsPveStageActived(unlockLevel))
                        b = true;
                    else//未解锁情况
                        b = false;
                }
            }

            return data;
        }

        /// <summary>
        /// Returns the feature's unlock_type, or -1 when the feature has no row.
        /// </summary>
        public static int GetFeatureUnlockType(EHomeFeature eFeature)
        {
            feature_unlock_info.feature_unlock_info_data data = feature_unlock_info.GetDataById((int)eFeature);

            if (data == null)
            {
                return -1;
            }
            return data.unlock_type;
        }
        /// <summary>
        /// Returns unlock_level, which holds a user level or a stage id depending on unlock_type,
        /// or -1 when the feature has no row.
        /// </summary>
        public static int GetFeatureUnlockMsg(EHomeFeature eFeature)
        {
            feature_unlock_info.feature_unlock_info_data data = feature_unlock_info.GetDataById((int)eFeature);

            if (data == null)
            {
                return -1;
            }
            return data.unlock_level;
        }

        /// <summary>
        /// Returns the row's tutorial_msg, or -1 when the feature has no row.
        /// </summary>
        public static int GetFeatureUnlockTutorialMsg(EHomeFeature eFeature)
        {
            feature_unlock_info.feature_unlock_info_data data = feature_unlock_info.GetDataById((int)eFeature);

            if (data == null)
            {
                return -1;
            }
            return data.tutorial_msg;
        }

        /// <summary>
        /// A missing skill row is asserted and shown as NormalAttack. Otherwise show_type is cast
        /// straight to the enum.
        /// </summary>
        public static ESkillShowType GetSkillShowType(int skill_id)
        {
            skill_active_info.skill_active_info_data skilldata = Welvavex.Base.Db.skill_active_info.GetDataById(skill_id);
            if (!Logger.Assert(null != skilldata, "error! skill_active_info not found id=" + skill_id))
            {
                return ESkillShowType.NormalAttack;
            }

            return (ESkillShowType)skilldata.show_type;
        }

        /// <summary>
        /// Builds reinforcement data from the hero, army and card ids the friend displays; each one
        /// is resolved through its own lookup.
        /// </summary>
        public static ReinforceData GetReinforceDataByFriendInfo(playerFriend friend)
        {
            ReinforceData data = new ReinforceData();
            data.pFriend = friend;
            data.heroInfo = GetRoleInfo(data.pFriend.show_hero_id);
            data.armyInfo = GetRoleInfo(data.pFriend.show_army_id);
            data.showCardInfo = GetCardInfo(data.pFriend.show_card_id);
            return data;
        }

        /// <summary>
        /// Convenience wrapper that drops the returned row and keeps only the full unlock result,
        /// including the VIP and unlock-type checks.
        /// </summary>
        public static bool IsFeatureUnlock(EHomeFeature feature)
        {
            bool b = false;
            IsFeatureUnlock(feature, out b);
            return b;
        }


        /// <summary>
        /// Returns the check-in rows whose unit column equals the given value, passed as text.
        /// </summary>
        public static List<checkin_info.checkin_info_data> GetCheckInInfoList(int unit)
        {
            List<checkin_info.checkin_info_data> list = checkin_info.GetDataByQuery(new string[]{"unit"}
            ,new string[]{"="}
            , new string[]{unit.ToString()});

            return list;
        }

        /// <summary>
        /// Classifies an id by range, and the first matching check wins. Because the card range is
        /// tested first, any overlap of 100..UnReachableStarNum with a later range resolves to
        /// eIDTypeCard.
        /// </summary>
        public static Welvavex.Logic.UData.EIDType GetIdType(int id)
        {
            if (100 <= id && id <= UnReachableStarNum)
                return EIDType.eIDTypeCard;
            if (1001 <= id && id <= 1099)
                return EIDType.eIDTypeRole;
            if (1501 <= id && id <= 1599)
                return EIDType.eIDTypeBuilding;
            if (4001 <= id && id <= 4004)
                return EIDType.eIDTypeRune;
            // 7001 is tested before the 7000..7999 item range, so it returns eResIDPeopCard rather
            // than eIDTypeItem.
            if (7001 == id)
                return EIDType.eResIDPeopCard;
            if (7000 <= id && id <= 7999)
                return EIDType.eIDTypeItem;
            if (8001 <= id && id <= 8999)
                return EIDType.eIDTypeEquipment;
			// Inside 9001..9099, only 9001..9004, 9006 and 9007 map to a resource type. 9005 and
			// the rest of the range fall through to eNone.
			if (9001 <= id && id <= 9099)
            {
                if (9001 == id)
                {
                    return EIDType.eResIDTypeGold;
                }
                else if (9002 == id)
                {
                    return EIDType.eResIDTypeGem;
                }
                else if (9003 == id)
                {
                    return EIDType.eResIDTypePower;
                }
                else if (9004 == id)
                {
                    return EIDType.eResIDTypeExp;
                }
                else if (9006 == id)
                {
                    return EIDType.eResIDArenaCion;
                }
                else if (9007 == id)
                {
                    return EIDType.eResIDGloryCion;
                }
            }
            return EIDType.eNone;
        }
    }
}

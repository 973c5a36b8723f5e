/*
 * Static helpers on the partial Formula_cs class turn table rows, the LocalUserData singleton and
 * localized text into values the game logic needs. Card progression lookups pick a column of a
 * card_info or card_grade_info row by quality and grade. Stage, story, guide and resource lookups
 * run equality queries and return the first matching row or all of them. A poker-hand path
 * converts five role cards to Card codes with SuitNNum, sorts them with SortCards and hands them
 * to Formula.CalculateShowHand, and an overload maps an EShowHand to an id. The lineup builders
 * read roleDatasDic and form data from LocalUserData and write page onto the shared RoleData
 * objects they return, so whichever builder ran last decides that field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Base.NetWork;
using Welvavex.Base.MLan;
using Welvavex.Logic.Role.CoDef;
using SimpleJson;
using System;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Logic.UData
{
    public partial class Formula_cs
    {
        /// <summary>
        /// 符文界面栏数量
        /// </summary>
        public static string[] signSpNames = new string[]{"weapon_icon", "armor_icon", "jewellery_icon"
                , "shoes_icon" , "accessory_icon" , "relics_icon"};

        /// <summary>
        /// Upper bound checked by GetCardGradeExpByGrade and GetCardEvolveNeedMoney. Grades above 5
        /// make both return 0, while grades 0 through 5 each select their own table column.
        /// </summary>
        public const int CardGradeMax = 5;

        public const int CardMaxQuality = 4;

        public const int CardStarMax = 5;

        public const int UnReachableStarNum = 999; //不可达

        public const int MAX_BOX_REWARD_COUNT = 4;

        public const int Max_BuyTimes = -1;

        #region 外环技能 具体效果参数串
        private const string ACTIVE_SKILL_POINT = "skill_point"; //点数
        private const string ACTIVE_SKILL_EFFECT_NUM = "effect_num"; //效果值
        private const string ACTIVE_SKILL_DURATION = "duration"; //持续时间
        #endregion 外环技能

        private const float FACTOR_PhDef = 1f;
        private const float FACTOR_HP = 1f;
        private const float FACTOR_MgDef = 1f;


        /// <summary>
        /// Uses the enum's integer value as a text id. When the lookup yields null or an empty
        /// string, the enum member name is returned instead, so the caller gets either the text or
        /// a printable name.
        /// </summary>
        public static string GetErrorStringByErrorCode( ELogicErrorCode error_code)
        {
            string code = Welvavex.Base.MLan.MLangMgr.Inst().GetText((int)error_code);
            if (!string.IsNullOrEmpty(code))
            {
                return code;
            }
            else
            {
                return error_code.ToString();
            }
        }

        /// <summary>
        /// Unlike GetErrorStringByErrorCode there is no fallback here: whatever GetText returns,
        /// including null or an empty string, goes straight back to the caller.
        /// </summary>
        public static string GetErrorStringByID(int error_code)
        {
            return Welvavex.Base.MLan.MLangMgr.Inst().GetText(error_code);
        }

        /// <summary>
        /// 第一波 刷怪方式，怪在下
        /// </summary>
        public const int FIRST_STAGE_ID_NORMAL = 1101;

        /// <summary>
        /// 第一波 刷怪方式，怪在上
        /// </summary>
        public const int FIRST_STAGE_ID_HARD = 1203;

        #region 玩法公式
        /// <summary>
        /// 进化上限
        /// </summary>
        public static int GetCardEvolveLimit(int grade)
        {
            // Shifting by one means grade 0 reads limit_1 and grade 4 reads limit_5. Grade 5
            // becomes 6 and, like any negative grade, matches no branch and returns 0.
            grade = grade + 1; //因为表格里面1是索引，1-5

            // The row with id 1 is read whatever the grade; only the column changes with grade.
            card_grade_info.card_grade_info_data data = card_grade_info.GetDataById(1);

            if (1 == grade)
            {
                return data.limit_1;
            }
            else if (2 == grade)
            {
                return data.limit_2;
            }
            else if (3 == grade)
            {
                return data.limit_3;
            }
            else if (4 == grade)
            {
                return data.limit_4;
            }
            else if (5 == grade)
            {
                return data.limit_5;
            }

            return 0;
        }

        /// <summary>
        /// 根据品质，符文等级 获取此品质符文当前等级的经验。
        /// 如果已经满级，返回0
        /// </summary>
        /// <param name="card_id"></param>
        /// <param name="quality"></param>
        /// <param name="grade"></param>
        /// <returns></returns>
        public static int GetCardGradeExpByGrade(int card_id, int quality, int grade)
        {
            // Grade runs from 0 to CardGradeMax inclusive, and anything larger returns 0. Negative
            // grades pass this guard but still end in 0 because no branch below matches them.
            if (grade > CardGradeMax)
            {
                return 0;
            }

            // Column names follow rune_grade plus a quality digit plus a grade digit, so quality 3
            // at grade 2 reads rune_grade32. Quality values outside 1 to 5 fall through to the
            // final return 0.
            card_info.card_info_data card_info_data = GetCardInfoByID(card_id);

            if (1 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.rune_grade10;
                }
                else if (1 == grade)
                {
                    return card_info_data.rune_grade11;
                }
                else if (2 == grade)
                {
                    return card_info_data.rune_grade12;
                }
                else if (3 == grade)
                {
                    return card_info_data.rune_grade13;
                }
                else if (4 == grade)
                {
                    return card_info_data.rune_grade14;
                }
                else if (5 == grade)
                {
                    return card_info_data.rune_grade15;
                }

                return 0;
            }
            else if (2 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.rune_grade20;
                }
                else if (1 == grade)
                {
                    return card_info_data.rune_grade21;
                }
                else if (2 == grade)
                {
                    return card_info_data.rune_grade22;
                }
                else if (3 == grade)
                {
                    return card_info_data.rune_grade23;
                }
                else if (4 == grade)
                {
                    return card_info_data.rune_grade24;
                }
                else if (5 == grade)
                {
                    return card_info_data.rune_grade25;
                }

                return 0;
            }
            else if (3 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.rune_grade30;
                }
                else if (1 == grade)
                {
                    return card_info_data.rune_grade31;
                }
                else if (2 == grade)
                {
                    return card_info_data.rune_grade32;
                }
                else if (3 == grade)
                {
                    return card_info_data.rune_grade33;
                }
                else if (4 == grade)
                {
                    return card_info_data.rune_grade34;
                }
                else if (5 == grade)
                {
                    return card_info_data.rune_grade35;
                }
                return 0;
            }
            else if (4 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.rune_grade40;
                }
                else if (1 == grade)
                {
                    return card_info_data.rune_grade41;
                }
                else if (2 == grade)
                {
                    return card_info_data.rune_grade42;
                }
                else if (3 == grade)
                {
                    return card_info_data.rune_grade43;
                }
                else if (4 == grade)
                {
                    return card_info_data.rune_grade44;
                }
                else if (5 == grade)
                {
                    return card_info_data.rune_grade45;
                }
                return 0;
            }
            else if (5 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.rune_grade50;
                }
                else if (1 == grade)
                {
                    return card_info_data.rune_grade51;
                }
                else if (2 == grade)
                {
                    return card_info_data.rune_grade52;
                }
                else if (3 == grade)
                {
                    return card_info_data.rune_grade53;
                }
                else if (4 == grade)
                {
                    return card_info_data.rune_grade54;
                }
                else if (5 == grade)
                {
                    return card_info_data.rune_grade55;
                }
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// 符文达成了进化条件，再想变为下一个品质，需要用金币用掉的金币数
        /// </summary>
        public static int GetCardEvolveNeedMoney(int card_id, int quality, int grade)
        {
            // Same guard and the same quality-by-grade branching as GetCardGradeExpByGrade, but
            // reading gold_grade columns. For example, quality 2 at grade 4 returns gold_grade24,
            // and an unmatched quality or grade yields 0.
            if (grade > CardGradeMax)
            {
                return 0;
            }

            card_info.card_info_data card_info_data = GetCardInfoByID(card_id);

            if (1 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.gold_grade10;
                }
                else if (1 == grade)
                {
                    return card_info_data.gold_grade11;
                }
                else if (2 == grade)
                {
                    return card_info_data.gold_grade12;
                }
                else if (3 == grade)
                {
                    return card_info_data.gold_grade13;
                }
                else if (4 == grade)
                {
                    return card_info_data.gold_grade14;
                }
                else if (5 == grade)
                {
                    return card_info_data.gold_grade15;
                }
                return 0;
            }
            else if (2 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.gold_grade20;
                }
                else if (1 == grade)
                {
                    return card_info_data.gold_grade21;
                }
                else if (2 == grade)
                {
                    return card_info_data.gold_grade22;
                }
                else if (3 == grade)
                {
                    return card_info_data.gold_grade23;
                }
                else if (4 == grade)
                {
                    return card_info_data.gold_grade24;
                }
                else if (5 == grade)
                {
                    return card_info_data.gold_grade25;
                }
                return 0;
            }
            else if (3 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.gold_grade30;
                }
                else if (1 == grade)
                {
                    return card_info_data.gold_grade31;
                }
                else if (2 == grade)
                {
                    return card_info_data.gold_grade32;
                }
                else if (3 == grade)
                {
                    return card_info_data.gold_grade33;
                }
                else if (4 == grade)
                {
                    return card_info_data.gold_grade34;
                }
                else if (5 == grade)
                {
                    return card_info_data.gold_grade35;
                }
                return 0;
            }
            else if (4 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.gold_grade40;
                }
                else if (1 == grade)
                {
                    return card_info_data.gold_grade41;
                }
                else if (2 == grade)
                {
                    return card_info_data.gold_grade42;
                }
                else if (3 == grade)
                {
                    return card_info_data.gold_grade43;
                }
                else if (4 == grade)
                {
                    return card_info_data.gold_grade44;
                }
                else if (5 == grade)
                {
                    return card_info_data.gold_grade45;
                }
                return 0;
            }
            else if (5 == quality)
            {
                if (0 == grade)
                {
                    return card_info_data.gold_grade50;
                }
                else if (1 == grade)
                {
                    return card_info_data.gold_grade51;
                }
                else if (2 == grade)
                {
                    return card_info_data.gold_grade52;
                }
                else if (3 == grade)
                {
                    return card_info_data.gold_grade53;
                }
                else if (4 == grade)
                {
                    return card_info_data.gold_grade54;
                }
                else if (5 == grade)
                {
                    return card_info_data.gold_grade55;
                }
                return 0;
            }
            return 0;
        }

        public static stage_info.stage_info_data GetPVEStoryById(int stage_id)
        {
            List<stage_info.stage_info_data> list = null;
            // GetDataByQuery takes parallel arrays of column names, operators and values that line
            // up by position, so the id is passed as a string next to the "id" column and the "="
            // operator.
            list = stage_info.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { System.Convert.ToString(stage_id) });

            // The boolean result of Logger.Assert drives the branch. When it reports false for an
            // empty result, null is returned, so callers must handle null; otherwise the first
            // matching row is used.
            if (!Welvavex.Base.Util.Logger.Assert(list.Count > 0, "error! search table[pve_stage_info] failed, stage_id=" + stage_id))
            {
                return null;
            }

            return list[0];
        }

        /// <summary>
        /// 下次购买PVP次数所需钻石
        /// </summary>
        public static bool GetBuyPvpTimeMes(ref string mes)
        {
            // 下次购买所需钻石
            int cost=LocalUserData.GetInstance().pvpRemainCount.buyTimesCost;
            // A buyTimesCost of -1 ends the offer: mes is filled with the error text for id 50040
            // and false is returned. Any other value, including 0, is treated as a price.
            if (-1==cost)
            {
                mes = Formula.GetErrorStringByID(50040);// 此次不可购买了
                return false;
            }
            else
            {
                // The cost is substituted as the single format argument of text 70198, and
                // returning true tells the caller that a purchase can be offered.
                mes = Welvavex.Base.MLan.MLangMgr.Inst().GetTextById(70198, new string[] {cost.ToString()});//"花费{0}钻石购买一次"
                return true;
            }
        }
        
        #endregion


        /// <summary>
        /// 获取克制职业的额外加成（1为无加成）
        /// </summary>
        public static float GetAtkBuffByCareer(ESoldierCarceer ourCareer, ESoldierCarceer targetCareer)
        {
            // eNone on either side yields the neutral multiplier 1.0 without reading
            // SuitInfoArray.
            if (ESoldierCarceer.eNone == ourCareer || ESoldierCarceer.eNone == targetCareer)
            {
                return 1.0f;
            }
            else
            {
                int tOur = (int)ourCareer;
                int tTarget = (int)targetCareer;

                // Career enum values start at 1 while SuitInfoArray is 0-based, hence the minus
                // one on both axes. The stored integer is scaled by 0.01, so 120 becomes 1.2 and
                // 100 becomes 1.0.
                int value = LocalUserData.GetInstance().SuitInfoArray[tOur - 1, tTarget - 1];
                return value * 0.01f;
            }
        }

        public static ESoldierCarceer GetCounterCareer(ESoldierCarceer ourCareer)
        {
            ESoldierCarceer tTarget = ESoldierCarceer.eNone;
            if (ESoldierCarceer.eNone != ourCareer)
            {
                int tOur = (int)ourCareer;
                // Scans target careers 1 to 4 in order and picks the first whose entry in our row
                // exceeds 100. With a row of 100, 120, 130, 90 the result is career 2, not 3. If
                // nothing exceeds 100, or ourCareer is eNone, eNone is returned.
                for (int i = 1; i <= 4; i++)
                {
                    int value = LocalUserData.GetInstance().SuitInfoArray[tOur - 1, i - 1];
                    if (value > 100)
                    {
                        tTarget = (ESoldierCarceer)i;
                        break;
                    }
                }

            }
            return tTarget;
        }

        public static int GetWordsCount(int session_id)
        {
            // Counts the rows that GetStoryListByStoryId returns for the session.
            return GetStoryListByStoryId(session_id).Count;
        }

        public static string GetCurrencyType(int CurrencyType)
        {
            // Maps a currency code to its lower-case key string; any unrecognized code falls back
            // to "gem".
            switch (CurrencyType)
            {
                case (int)ECurrencyType.eGold:
                    return "gold";
                case (int)ECurrencyType.eGem:
                    return "gem";
                case (int)ECurrencyType.eArena_money:
                    return "arena_money";
                case (int)ECurrencyType.eHonour_money:
                    return "honour_money";
                default:
                    return "gem";
            }
        }

	    public static resource_info.resource_info_data GetResoutce(int id)
        {
            List<resource_info.resource_info_data>list=null;
            // Returns the first row whose id equals the argument.
            list = resource_info.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { System.Convert.ToString(id) });
            return list[0];
        }

        public static List<story_info.story_info_data> GetStoryListByStoryId(int session_id)
        {
            List<story_info.story_info_data> list = null;
            // Returns every story row of the session, not just the first, in the order the query
            // yields them. An empty result is reported through Logger.Assert and turns into null.
            list = story_info.GetDataByQuery(new string[] { "session_id" }, 
                new string[] { "=" }, new string[] { System.Convert.ToString(session_id) });

            if (!Welvavex.Base.Util.Logger.Assert(list.Count > 0, "error! search table[story_info] failed, session_id=" + session_id))
            {
                return null;
            }

            return list;
        }

        /// <summary>
        /// 根据words id和session id定位剧情
        /// </summary>
        public static story_info.story_info_data GetStoryListByWordIdNStoryId(int id, int session_id)
        {
            List<story_info.story_info_data> list = null;
            // Column names, operators and values line up by position: id goes with the first "="
            // and session_id with the second. The first matching row is returned, or null when the
            // assertion reports an empty result.
            list = story_info.GetDataByQuery(new string[] { "id", "session_id" }, new string[] { "=", "=" }, new string[] { System.Convert.ToString(id), System.Convert.ToString(session_id) });

            if (!Welvavex.Base.Util.Logger.Assert(list.Count > 0, "error! search table[story_info] failed, session_id=" + session_id))
            {
                return null;
            }

            return list[0];
        }

        private static int iCurInfo = 1;
        private static int dropItemMaxCount = 10;


        public static List<guide_info.guide_info_data> GetGuideListByGuideId(int guide_id)
        {
            List<guide_info.guide_info_data> list = null;
            // Returns all steps of one guide. An empty result is reported through Logger.Assert
            // and turns into null.
            list = guide_info.GetDataByQuery(new string[] { "guide_id" },
                new string[] { "=" }, new string[] { System.Convert.ToString(guide_id) });

            if (!Welvavex.Base.Util.Logger.Assert(list.Count > 0, "error! search table[guide_info] failed, kind=" + guide_id))
            {
                return null;
            }

            return list;
        }

        public static guide_info.guide_info_data GetGuideByStepIdNGuideId(int step_id, int guide_id)
        {
            List<guide_info.guide_info_data> list = null;
            // Finds one step by its step id together with its guide id. Returns the first match,
            // or null when the query finds nothing.
            list = guide_info.GetDataByQuery(new string[] { "id", "guide_id" }, new string[] { "=", "=" }, new string[] { System.Convert.ToString(step_id) ,System.Convert.ToString(guide_id) });


            if (!Logger.Assert(list.Count > 0, "error! search table[guide_info] failed, step_id=" + step_id + " guild_id="+ guide_id))
            {
                return null;
            }

            return list[0];
        }

         //<!--用于端游ShowHand显示-->
        public static int CalculateShowHand( EShowHand sh)
        {
            // 5000 is kept for any EShowHand value not listed below. The four flush suits share
            // one id, as do the four straight flushes and the four royal flushes, so suit never
            // changes the result. eStraight maps to 5005, between three of a kind at 5004 and
            // flush at 5006.
            int id = 5000;
            switch (sh)
            {
                case EShowHand.eNo_pair:
                    id = 5001;
                    break;
                case EShowHand.eOne_pair:
                    id = 5002;
                    break;
                case EShowHand.eTwo_pairs:
                    id = 5003;
                    break;
                case EShowHand.eThree_of_a_kind:
                    id = 5004;
                    break;
                case EShowHand.eFlush_diamond:
                case EShowHand.eFlush_club:
                case EShowHand.eFlush_heart:
                case EShowHand.eFlush_spade:
                    id = 5006;
                    break;
                case EShowHand.eFull_house:
                    id = 5007;
                    break;
                case EShowHand.eFour_of_a_kind:
                    id = 5008;
                    break;
                case EShowHand.eStraight:
                    id = 5005;
                    break;
                case EShowHand.eStraight_flush_diamond:
                case EShowHand.eStraight_flush_club:
                case EShowHand.eStraight_flush_heart:
                case EShowHand.eStraight_flush_spade:
                    id = 5009;
                    break;
                case EShowHand.eRoyal_flush_diamond:
                case EShowHand.eRoyal_flush_club:
                case EShowHand.eRoyal_flush_heart:
                case EShowHand.eRoyal_flush_spade:
                    id = 5010;
                    break;
            }
            return id;
        }

        public static EShowHand CalculateShowHand ( Dictionary<int, RoleData> cardDatasDic, List<int> cards = null)
        {
            // A wrong card count is only logged. Evaluation still goes ahead with however many
            // cards the dictionary holds.
            if (cardDatasDic.Count != 5)
            {
                Logger.LogError("need 5 cards");
            }
            // A list supplied by the caller is cleared and refilled, so after the call it holds
            // the sorted card codes used for the evaluation. With null, a local list is used and
            // the codes are discarded.
            if (cards != null)
            {
                cards.Clear();
            }
            else
            {
                cards = new List<int>();
            }

            foreach (KeyValuePair<int, RoleData> kvp in cardDatasDic)
            {
                // Each role's table suit and number are converted by SuitNNum. A combination it
                // does not recognize becomes Card.eNone and is still added to the list.
                int suit = kvp.Value.cardInfoData.suits;
                int num = kvp.Value.cardInfoData.number;
                Welvavex.Logic.UData.Card card = SuitNNum(suit, num);
                cards.Add((int)card);
            }
            // Sorting before evaluation orders the codes by their value divided by ten, as
            // SortCards compares them.
            cards.Sort(SortCards);

            // Hands the sorted int codes to Formula.CalculateShowHand, whose EShowHand result is
            // returned unchanged.
            return Formula.CalculateShowHand(cards);
        }

        /// <summary>
        /// Comparison for List.Sort in which only the quotient by ten matters. 23 and 27 compare
        /// equal, and because List.Sort is not stable their order is not guaranteed, while 19 sorts
        /// before 23. Integer division truncates toward zero, so -35 gives -3 and sorts before 12,
        /// which gives 1; values from -9 to 9 all give 0 and tie.
        /// </summary>
        public static int SortCards(int a, int b)
        {
            //不管是正还是负，后面都只有一位数，直接除会把a,b变成一位正数，而不是只有正或负
            int aa = a / 10;
            int bb = b / 10;
            if (aa == bb) return 0;
            if (aa > bb) return 1;
            if (aa < bb) return -1;
            return 0;
        }

        /// <summary>
        /// Suit codes map as 4 spades, 3 hearts, 2 clubs and 1 diamonds, and numbers 1 to 13 map to
        /// ace through king. Each suit also accepts specific negative numbers with their own eN
        /// members: -11 and -9 for spades, -7 for hearts, -5 for clubs and -3 for diamonds.
        /// </summary>
        public static Welvavex.Logic.UData.Card SuitNNum(int suit, int num)
        {
            if (suit == 4)
            {
                if (num == 1)
                {
                    return Welvavex.Logic.UData.Card.eSpadesA;
                }
                else if (num == 2)
                {
                    return Welvavex.Logic.UData.Card.eSpades2;
                }
                else if (num == 3)
                {
                    return Welvavex.Logic.UData.Card.eSpades3;
                }
                else if (num == 4)
                {
                    return Welvavex.Logic.UData.Card.eSpades4;
                }
                else if (num == 5)
                {
                    return Welvavex.Logic.UData.Card.eSpades5;
                }
                else if (num == 6)
                {
                    return Welvavex.Logic.UData.Card.eSpades6;
                }
                else if (num == 7)
                {
                    return Welvavex.Logic.UData.Card.eSpades7;
                }
                else if (num == 8)
                {
                    return Welvavex.Logic.UData.Card.eSpades8;
                }
                else if (num == 9)
                {
                    return Welvavex.Logic.UData.Card.eSpades9;
                }
                else if (num == 10)
                {
                    return Welvavex.Logic.UData.Card.eSpades10;
                }
                else if (num == 11)
                {
                    return Welvavex.Logic.UData.Card.eSpadesJ;
                }
                else if (num == 12)
                {
                    return Welvavex.Logic.UData.Card.eSpadesQ;
                }
                else if (num == 13)
                {
                    return Welvavex.Logic.UData.Card.eSpadesK;
                }
                else if (num == -11)
                {
                    return Welvavex.Logic.UData.Card.eNSpades11;
                }
                else if (num == -9)
                {
                    return Welvavex.Logic.UData.Card.eNSpades9;
                }
            }
            else if (suit == 3)
            {
                if (num == 1)
                {
                    return Welvavex.Logic.UData.Card.eHeartA;
                }
                else if (num == 2)
                {
                    return Welvavex.Logic.UData.Card.eHeart2;
                }
                else if (num == 3)
                {
                    return Welvavex.Logic.UData.Card.eHeart3;
                }
                else if (num == 4)
                {
                    return Welvavex.Logic.UData.Card.eHeart4;
                }
                else if (num == 5)
                {
                    return Welvavex.Logic.UData.Card.eHeart5;
                }
                else if (num == 6)
                {
                    return Welvavex.Logic.UData.Card.eHeart6;
                }
                else if (num == 7)
                {
                    return Welvavex.Logic.UData.Card.eHeart7;
                }
                else if (num == 8)
                {
                    return Welvavex.Logic.UData.Card.eHeart8;
                }
                else if (num == 9)
                {
                    return Welvavex.Logic.UData.Card.eHeart9;
                }
                else if (num == 10)
                {
                    return Welvavex.Logic.UData.Card.eHeart10;
                }
                else if (num == 11)
                {
                    return Welvavex.Logic.UData.Card.eHeartJ;
                }
                else if (num == 12)
                {
                    return Welvavex.Logic.UData.Card.eHeartQ;
                }
                else if (num == 13)
                {
                    return Welvavex.Logic.UData.Card.eHeartK;
                }
                else if (num == -7)
                {
                    return Welvavex.Logic.UData.Card.eNHeart7;
                }
            }
            else if (suit == 2)
            {
                if (num == 1)
                {
                    return Welvavex.Logic.UData.Card.eClubA;
                }
                else if (num == 2)
                {
                    return Welvavex.Logic.UData.Card.eClub2;
                }
                else if (num == 3)
                {
                    return Welvavex.Logic.UData.Card.eClub3;
                }
                else if (num == 4)
                {
                    return Welvavex.Logic.UData.Card.eClub4;
                }
                else if (num == 5)
                {
                    return Welvavex.Logic.UData.Card.eClub5;
                }
                else if (num == 6)
                {
                    return Welvavex.Logic.UData.Card.eClub6;
                }
                else if (num == 7)
                {
                    return Welvavex.Logic.UData.Card.eClub7;
                }
                else if (num == 8)
                {
                    return Welvavex.Logic.UData.Card.eClub8;
                }
                else if (num == 9)
                {
                    return Welvavex.Logic.UData.Card.eClub9;
                }
                else if (num == 10)
                {
                    return Welvavex.Logic.UData.Card.eClub10;
                }
                else if (num == 11)
                {
                    return Welvavex.Logic.UData.Card.eClubJ;
                }
                else if (num == 12)
                {
                    return Welvavex.Logic.UData.Card.eClubQ;
                }
                else if (num == 13)
                {
                    return Welvavex.Logic.UData.Card.eClubK;
                }
                else if (num == -5)
                {
                    return Welvavex.Logic.UData.Card.eNClub5;
                }
            }
            else if (suit == 1)
            {
                if (num == 1)
                {
                    return Welvavex.Logic.UData.Card.eDiamondA;
                }
                else if (num == 2)
                {
                    return Welvavex.Logic.UData.Card.eDiamond2;
                }
                else if (num == 3)
                {
                    return Welvavex.Logic.UData.Card.eDiamond3;
                }
                else if (num == 4)
                {
                    return Welvavex.Logic.UData.Card.eDiamond4;
                }
                else if (num == 5)
                {
                    return Welvavex.Logic.UData.Card.eDiamond5;
                }
                else if (num == 6)
                {
                    return Welvavex.Logic.UData.Card.eDiamond6;
                }
                else if (num == 7)
                {
                    return Welvavex.Logic.UData.Card.eDiamond7;
                }
                else if (num == 8)
                {
                    return Welvavex.Logic.UData.Card.eDiamond8;
                }
                else if (num == 9)
                {
                    return Welvavex.Logic.UData.Card.eDiamond9;
                }
                else if (num == 10)
                {
                    return Welvavex.Logic.UData.Card.eDiamond10;
                }
                else if (num == 11)
                {
                    return Welvavex.Logic.UData.Card.eDiamondJ;
                }
                else if (num == 12)
                {
                    return Welvavex.Logic.UData.Card.eDiamondQ;
                }
                else if (num == 13)
                {
                    return Welvavex.Logic.UData.Card.eDiamondK;
                }
                else if (num == -3)
                {
                    return Welvavex.Logic.UData.Card.eNDiamond3;
                }
            }

            // Reached for an unknown suit or for a number not listed under its suit, including a
            // valid number under an unknown suit.
            return Welvavex.Logic.UData.Card.eNone;
        }

        /// <summary>
        /// Each position i is compared with every position j from i onward, and the two swap
        /// whenever the quotient by ten at i is smaller. The array therefore ends in descending
        /// order of value divided by ten, the reverse of SortCards. Tracing 12, 35, 27: at i=0 it
        /// swaps with 35, giving 35, 12, 27; at i=1 it swaps with 27, giving 35, 27, 12. Entries
        /// with equal quotients are never swapped with each other.
        /// </summary>
        public static void BubbleSort(ref int[] list)
        {

            for (int i = 0; i < list.Length; ++i)
            {
                for (int j = i; j < list.Length; ++j)
                {
                    int tmpA = list[i] / 10;
                    int tmpB = list[j] / 10;
                    if (tmpA < tmpB)
                    {
                        int tmp = list[i];
                        list[i] = list[j];
                        list[j] = tmp;
                    }
                }
            }
        }

        /// <summary>
        /// 根据主动技能ID获取技能等级信息，等级包含此技能具体效果
        /// </summary>
        public static skill_active_level_info.skill_active_level_info_data GetActiveSkillLevelByID(int id)
        {
            // A missing id yields a freshly constructed default row instead of null. Callers can
            // read fields without a null check, but a missing id then looks like a row of default
            // values.
            skill_active_level_info.skill_active_level_info_data skillLevelData = skill_active_level_info.GetDataById(id);
            if (null != skillLevelData)
            {
               return skillLevelData;
            }
            else
            {
                return new skill_active_level_info.skill_active_level_info_data();
            }
        }
        public static skill_passive_level_info.skill_passive_level_info_data GetPassiveLevelSkillByID(int id)
        {
            // Passive skill levels use the same fallback: a null from the table becomes a new
            // default row.
            skill_passive_level_info.skill_passive_level_info_data skillLevelData = skill_passive_level_info.GetDataById(id);
            if (null != skillLevelData)
            {
                return skillLevelData;
            }
            else
            {
                return new skill_passive_level_info.skill_passive_level_info_data();
            }
        }

        public static form_list.form_list_data GetFormListByPlayerForm(playerForm pf)
        {
            // Copies the network playerForm into a form_list table row field by field. A field
            // added to both types is not carried over unless it is added here too.
            form_list.form_list_data ret = new form_list.form_list_data();
            ret.form_id = pf.form_id;
            ret.team_type = pf.team_type;
            ret.card_id = pf.card_id;
            ret.team_shape = pf.team_shape;
            ret.pos_x = pf.pos_x;
            ret.pos_y = pf.pos_y;
            ret.pos_z = pf.pos_z;
            ret.hero_pos_x = pf.hero_pos_x;
            ret.hero_pos_y = pf.hero_pos_y;
            ret.hero_pos_z = pf.hero_pos_z;
            ret.status = pf.status;
            ret.idx = pf.idx;
            return ret;
        }

        public static pve_form_info.pve_form_info_data GetPveFormInfoByTveForm(tve_form_info.tve_form_info_data data)
        {
            // Copies a tve_form_info row into a pve_form_info row. Each target field takes the
            // source field of the same name.
            pve_form_info.pve_form_info_data ret = new pve_form_info.pve_form_info_data()
             {
                 id = data.id,
                 level_id = data.level_id,
                 hero_id = data.hero_id,
                 hero_pos_x = data.hero_pos_x,
                 hero_pos_y = data.hero_pos_y,
                 hero_pos_z = data.hero_pos_z,
                 army_id = data.army_id,
                 team_shape = data.team_shape,
                 member_num = data.member_num,
                 pos_x = data.pos_x,
                 pos_y = data.pos_y,
                 pos_z = data.pos_z,
                 team_type = data.team_type,
                 card_id = data.card_id,
                 suits = data.suits,
                 num = data.num,
                 level = data.level,
                 quality = data.quality,
                 grade = data.grade,
                 star = data.star,
                 status = data.status,
                 wave = data.wave,
                 show_type = data.show_type,
                 skill_order = data.skill_order
             };



            return ret;
        }

        public static List<RoleData> GetBattleTeam()
        {
            // A missing or empty role list asserts and returns null rather than an empty team.
            if (null == LocalUserData.GetInstance().roleDatas || LocalUserData.GetInstance().roleDatas.Count <= 0)
            {
                Logger.Assert(false, "roleData batltleTeam null!!");
                return null;
            }
            List<RoleData> battleTeam = new List<RoleData>();
            // Only the form set stored under key 1 of formDatasDic is read.
            Dictionary<int, FormListData> tmpdt =  LocalUserData.GetInstance().formDatasDic[1];
            RoleData roleData = null;
            Logger.LogMsg("battleTeam 1 Count : " + tmpdt.Count);
            foreach (KeyValuePair<int, FormListData> kvp in tmpdt)
            {
                // Skips entries that are null, that have an idx below 1, or that point at a card
                // id absent from roleDatasDic. An idx of 0 therefore leaves a card out of the
                // team.
                if (kvp.Value == null || 1 > kvp.Value.formListData.idx ||
                     !LocalUserData.GetInstance().roleDatasDic.ContainsKey(kvp.Value.formListData.card_id))
                {
                    continue;
                }
                roleData = LocalUserData.GetInstance().roleDatasDic[kvp.Value.formListData.card_id];

                // page is written on the RoleData object held in roleDatasDic, not on a copy. The
                // value persists after this call, and other lineup builders may overwrite it.
                roleData.page = kvp.Value.formListData.idx;
                battleTeam.Add(roleData);
            }
            Logger.LogMsg("battleTeam 2 Count : " + battleTeam.Count);
            // Sorts ascending by page, so slots with idx 3, 1 and 2 come back in the order 1, 2,
            // 3.
            battleTeam.Sort(SortByFormIndex);
            return battleTeam;
        }

        /// <summary>
        /// Orders by page ascending; equal pages compare as 0.
        /// </summary>
        private static int SortByFormIndex(RoleData rd1, RoleData rd2)
        {
            if (rd1.page > rd2.page)
            {
                return 1;
            }
            else if (rd2.page > rd1.page)
            {
                return -1;
            }

            return 0;
        }

        public static List<RoleData> GetGloryForms()
        {
            List<RoleData> ret = null;
            // GetDottForms yields a non-generic SortedList, read here by index so that iteration
            // follows ascending key order. Each value is cast to FormListData and each key to int.
            SortedList fdicForGlory = LocalUserData.GetInstance().GameActInstance.GetDottForms();
            ret = new List<RoleData>();
            FormListData fData = null;
            RoleData rd = null;
            // A null sorted list returns an empty list, whereas GetBattleTeam and
            // GetTowerFormRoleDatas return null when they have nothing.
            if (null == fdicForGlory)
            {
                return ret;
            }
            // 组建阵容信息
            Logger.LogWarning("dott forms count:" + fdicForGlory.Count);
            for (int i = 0, len = fdicForGlory.Count; i < len; i++)
            {
                fData = (FormListData)fdicForGlory.GetByIndex(i);
                if (null == fData)
                {
                    continue;
                }
                // Card ids missing from roleDatasDic are reported through Logger.Assert and
                // skipped, so the result can be shorter than the sorted list.
                if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(fData.formListData.card_id))
                {
                    Logger.Assert(false, " cardListId not has card,  index:" + fData.formListData.card_id);
                    continue;
                }
                rd = LocalUserData.GetInstance().roleDatasDic[fData.formListData.card_id];
                // Here page is the SortedList key itself, whereas GetGloryFormRdDic writes the
                // 1-based position. Both write to the same shared RoleData.
                rd.page = (int)fdicForGlory.GetKey(i);
                ret.Add(rd);
            }
            return ret;
        }

        /// <summary>
        /// Comparison for sorting role lists. Null entries sort after non-null ones, roles present
        /// in the glory lineup come before those that are not, and ties fall through to
        /// Formula.SortRoleDatas.
        /// </summary>
        public static int SortedCardsByGlory(RoleData rd1, RoleData rd2)
        {
            if (null == rd1)
            {
                return 1;
            }
            else if (null == rd2)
            {
                return -1;
            }
            // Each comparison rebuilds the glory lineup twice through GetGloryForms. That also
            // rewrites page on every role in the lineup while the sort runs.
            int isInit1 = Formula.GetGloryForms().Contains(rd1) ? 1 : 0;
            int isInit2 = Formula.GetGloryForms().Contains(rd2) ? 1 : 0;
            // When rd1 is in the lineup and rd2 is not, the method returns -1 and rd1 goes first.
            if (isInit1 > isInit2)
            {
                return -1;
            }
            else if (isInit1 < isInit2)
            {
                return 1;
            }
            return Formula.SortRoleDatas(rd1, rd2);
        }

        public static Dictionary<int, RoleData> GetGloryFormRdDic()
        {
            Dictionary<int, RoleData> ret = null;
            // Uses the same source and filtering as GetGloryForms, but returns a dictionary keyed
            // by the SortedList key.
            SortedList fdicForGlory = LocalUserData.GetInstance().GameActInstance.GetDottForms();
            ret = new Dictionary<int, RoleData>();
            FormListData fData = null;
            RoleData rd = null;
            if (null == fdicForGlory)
            {
                return ret;
            }
            // 组建阵容信息
            for (int i = 0, len = fdicForGlory.Count; i < len; i++)
            {
                fData = (FormListData)fdicForGlory.GetByIndex(i);
                if (null == fData)
                {
                    continue;
                }
                if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(fData.formListData.card_id))
                {
                    Logger.Assert(false, " fData.card_id:" + fData.formListData.card_id + " not found card for this id! ");
                    continue;
                }
                rd = LocalUserData.GetInstance().roleDatasDic[fData.formListData.card_id];
                // page is the 1-based position in key order, not the key. Keys 2 and 5 give pages
                // 1 and 2, while the dictionary keys stay 2 and 5.
                rd.page = i+1;
                // SortedList keys are unique, so Add meets no duplicate key here.
                ret.Add((int)fdicForGlory.GetKey(i), rd);
            }
            return ret;
        }

        public static Dictionary<int, FormListData> GetGloryFormDic()
        {
            // Returns the FormListData entries themselves rather than RoleData and does not set
            // page. Entries whose card is missing from roleDatasDic are still dropped.
            Dictionary<int, FormListData> ret = new Dictionary<int, FormListData>();
            SortedList fdicForGlory = LocalUserData.GetInstance().GameActInstance.GetDottForms();
            FormListData fData = null;
            if (null == fdicForGlory)
            {
                return ret;
            }
            // 组建阵容信息
            for (int i = 0, len = fdicForGlory.Count; i < len; i++)
            {
                Logger.Assert(false, null == fdicForGlory.GetByIndex(i) ? "null" : fdicForGlory.GetByIndex(i).GetType().ToString());
                fData = (FormListData)fdicForGlory.GetByIndex(i);
                if (null == fData)
                {
                    continue;
                }
                if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(fData.formListData.card_id))
                {
                    Logger.Assert(false, " fData.card_id:" + fData.formListData.card_id + " not found card for this id! ");
                    continue;
                }
                ret.Add((int)fdicForGlory.GetKey(i), fData);
            }
            return ret;
        }


        public static List<RoleData> GetTowerFormRoleDatas()
        {
            // A missing tower form or an empty card list yields null after a warning.
            if (LocalUserData.GetInstance().towerForm.towerform == null || 0 >= LocalUserData.GetInstance().towerForm.towerform.cards.Count)
	        {
                Logger.LogWarning(" No data for Tower form! ");
                return null;
	        }
            List<RoleData> rds = new List<RoleData>();
            RoleData rd = null;
            // The result follows the order of towerform.cards. Ids missing from roleDatasDic are
            // logged as errors and skipped, and null roles are dropped, so the list may be shorter
            // than cards. No page is assigned to tower roles.
            for (int i = 0, len = LocalUserData.GetInstance().towerForm.towerform.cards.Count; i < len; i++)
            {
                if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(LocalUserData.GetInstance().towerForm.towerform.cards[i]))
                {
                    Logger.LogError("roleDatasDic not ContainsKey!" + LocalUserData.GetInstance().towerForm.towerform.cards[i]);
                    continue;
                }
                rd = LocalUserData.GetInstance().roleDatasDic[LocalUserData.GetInstance().towerForm.towerform.cards[i]];
                if (null != rd)
                {
                    rds.Add(rd);
                }
            }
            return rds;
        }

        public static int GetCardSoulIdByCardId(int id)
        {
            // Finds the all_cards_info row whose whole_card_id equals id and returns its card_id.
            // No match asserts and returns -1; GetCardIdBySoulCardId maps the other way.
            List<all_cards_info.all_cards_info_data> datas = all_cards_info.GetDataByQuery(new string[] {"whole_card_id"},
                new string[]{"="}, new string[]{id.ToString()});
            if (null == datas || 0 >= datas.Count)
            {
                Logger.Assert(false, " not found all_cards_info_data for whole_card_id:" + id);
                return -1;
            }
            return datas[0].card_id;
        }

        public static int GetCardIdBySoulCardId(int id)
        {
            // Maps the other way from GetCardSoulIdByCardId: the row found by its own id supplies
            // whole_card_id, and -1 is returned when no row exists.
            all_cards_info.all_cards_info_data data = GetAllCardsInfoById(id);
            if (null == data)
            {
                return -1;
            }
            return data.whole_card_id;
        }

        public static card_list.card_list_data GetCardListById(int id)
        {
            Logger.Assert(LocalUserData.GetInstance().roleDatasDic.ContainsKey(id), "not found cardlist for id " + id);
            return LocalUserData.GetInstance().roleDatasDic[id].cardListData;
        }

	    public static RoleData GetRoleDataByCardInfo(all_cards_info.all_cards_info_data data, Welvavex.Base.NetWork.itemInfo aItemInfo)
	    {
            // card_type 1 builds from card_id and passes 0 where type 2 passes aItemInfo.num, so
            // aItemInfo is not read for type 1. Type 2 builds from whole_card_id with the item
            // count, and any other card_type returns null.
            if (1 == data.card_type)
            {
                return GetRoleDataByAllCardsInfo(data.card_id, data.star, data.hero_id, 
                    data.army_id, data.quality, 0, 1,1);
            }
            else if (2 == data.card_type)
            {
                return GetRoleDataByAllCardsInfo(data.whole_card_id, data.star, data.hero_id,
                    data.army_id, data.quality, aItemInfo.num, 0,1);
            }
		    return null;
	    }
    }
}

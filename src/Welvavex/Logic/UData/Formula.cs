/*
 * Works out the poker hand that five encoded cards form, and holds the numeric formulas the client
 * uses to compute hero and role stats. Each card integer packs the number into the tens and above
 * and the suit into the last digit. The hand test reads adjacent cards, so it expects the list
 * sorted by number. The stat formulas read positional int arrays, apply percentage factors, and
 * truncate the result to int.
 */
using System.Collections.Generic;

namespace Welvavex.Logic.UData{
    public class Formula : Formula_cs
    {
        public Formula()
        {
        }

        /// <summary>
        /// Needs the cards sorted ascending by number; equal numbers must be adjacent and an ace
        /// must be last (value 14).
        /// </summary>
        public static EShowHand CalculateShowHand(List<int> cards)
        {
            // A count other than five is only logged: cards after the fifth are ignored, and fewer
            // than five makes the indexing below throw.
            if (cards.Count != 5)
            {
                Welvavex.Base.Util.Logger.LogError("new skill need 5cards");
            }
            // Card 143 gives suit digit 3 and number 14.
            int _color1 = cards[0] % 10;
            int _color2 = cards[1] % 10;
            int _color3 = cards[2] % 10;
            int _color4 = cards[3] % 10;
            int _color5 = cards[4] % 10;

            int _number1 = cards[0] / 10;
            int _number2 = cards[1] / 10;
            int _number3 = cards[2] / 10;
            int _number4 = cards[3] / 10;
            int _number5 = cards[4] / 10;

            // A flush also needs every number above zero, so a card below 10 can never count
            // toward one.
            bool isFlushed = ((_color1 == _color2) && (_color2 == _color3)
                        && (_color3 == _color4) && (_color4 == _color5) && (_number1 > 0) && (_number2 > 0) && (_number3 > 0) && (_number4 > 0) && (_number5 > 0));

            // Numbers 5,6,7,8,9 pass the chain of steps of one; the second branch accepts the low
            // straight 2,3,4,5,14 with the ace stored last.
            bool isStraight =
                            ((_number5 - _number4) == 1)
                        && ((_number4 - _number3) == 1)
                        && ((_number3 - _number2) == 1)
                        && ((_number2 - _number1) == 1)
                        || (((_number1 == 2) && (_number2 == 3))
                         && ((_number3 == 4) && (_number4 == 5))
                         && (_number5 == 14)); //顺子. 含 A,2,3,4,5

            // In sorted order the four equal cards are either the first four or the last four.
            bool isFourOfKind =
                        (_number1 == _number2)
                        && (_number2 == _number3)
                        && (_number3 == _number4)
                        || (_number2 == _number3)
                        && (_number3 == _number4)
                        && (_number4 == _number5); //四条.

            // Covers a pair then three (3,3,7,7,7) and three then a pair (3,3,3,7,7).
            bool isFullHouse =
                        (_number1 == _number2) && (_number1 != _number3) && (_number3 == _number4) && (_number4 == _number5) //三张带对子
                        || (_number1 == _number2) && (_number2 == _number3) && (_number1 != _number4) && (_number4 == _number5);

            // The three matching cards sit at positions 1–3, 2–4 or 3–5, and the other two must
            // differ from them and from each other.
            bool isThreeOfKind =

                           (_number1 == _number2) && (_number2 == _number3) && (_number1 != _number4) && (_number4 != _number5)
                        || (_number1 != _number2) && (_number2 == _number3) && (_number3 == _number4) && (_number4 != _number5)
                        || (_number1 != _number2) && (_number2 != _number3) && (_number3 == _number4) && (_number4 == _number5); //三条

            // The odd card sits last, first or in the middle, for example 4,4,6,6,9 or 4,4,6,9,9
            // or 2,4,4,9,9.
            bool isTwoPairs =

                           (_number1 == _number2) && (_number2 != _number3) && (_number3 == _number4) && (_number4 != _number5)
                        || (_number1 == _number2) && (_number2 != _number3) && (_number3 != _number4) && (_number4 == _number5)
                        || (_number1 != _number2) && (_number2 == _number3) && (_number3 != _number4) && (_number4 == _number5); //两对.

            bool isNoPair =

                            (_number1 != _number2) && (_number2 != _number3) && (_number3 != _number4) && (_number4 != _number5) && (_number5 != _number4); //杂牌

            // The flush result is checked first, so suit decides between royal, straight flush and
            // plain flush before any grouping test runs.
            if (isFlushed)
            {
                if (isStraight)
                {
                    // A flush straight from 10 to ace is royal; the low-ace straight ends in 14
                    // but starts at 2, so it drops to the straight-flush branch.
                    if ((_number5 == PokerCardData.CARD_A) && (_number1 == PokerCardData.CARD_10))
                    {
                        if (_color1 == PokerCardData.CARD_SPADES)
                        {
                            return EShowHand.eRoyal_flush_spade;
                        }
                        else if (_color1 == PokerCardData.CARD_HEART)
                        {
                            return EShowHand.eRoyal_flush_heart;
                        }
                        else if (_color1 == PokerCardData.CARD_CLUB)
                        {
                            return EShowHand.eRoyal_flush_club;
                        }
                        else if (_color1 == PokerCardData.CARD_DIAMOND)
                        {
                            return EShowHand.eRoyal_flush_diamond;
                        }
                    }
                    else
                    {
                        if (_color1 == PokerCardData.CARD_SPADES)
                        {
                            return EShowHand.eStraight_flush_spade;
                        }
                        else if (_color1 == PokerCardData.CARD_HEART)
                        {
                            return EShowHand.eStraight_flush_heart;
                        }
                        else if (_color1 == PokerCardData.CARD_CLUB)
                        {
                            return EShowHand.eStraight_flush_club;
                        }
                        else if (_color1 == PokerCardData.CARD_DIAMOND)
                        {
                            return EShowHand.eStraight_flush_diamond;
                        }
                    }
                }
                else
                {
                    if (_color1 == PokerCardData.CARD_SPADES)
                    {
                        return EShowHand.eFlush_spade;
                    }
                    else if (_color1 == PokerCardData.CARD_HEART)
                    {
                        return EShowHand.eFlush_heart;
                    }
                    else if (_color1 == PokerCardData.CARD_CLUB)
                    {
                        return EShowHand.eFlush_club;
                    }
                    else if (_color1 == PokerCardData.CARD_DIAMOND)
                    {
                        return EShowHand.eFlush_diamond;
                    }
                }
            }			
            // A flush whose suit digit matches none of the four suit constants falls through to
            // here and is graded by numbers alone.
            if (isStraight)
                return EShowHand.eStraight;
            if (isFourOfKind)
                return EShowHand.eFour_of_a_kind;
            if (isFullHouse)
                return EShowHand.eFull_house;
            if (isThreeOfKind)
                return EShowHand.eThree_of_a_kind;
            if (isTwoPairs)
                return EShowHand.eTwo_pairs;
            if (isNoPair)
                return EShowHand.eNo_pair;
            // Anything that passed no earlier test is scored as exactly one pair.
            return EShowHand.eOne_pair;

        }

        //前端验证用的，最好与服务器端一样
        public static int CalRoleHpByBaseProperty(int[] param)
        {
            //param: eHeroBaseHP       eHeroBaseHPLearn
            return (param[0] * param[1]);
        }

        /// <summary>
        /// Sum of three products in int arithmetic; in the default unchecked context a large
        /// product wraps instead of throwing.
        /// </summary>
        public static int CalRoleAttackByBaseProperty(int[] param)
        {
            //param: eHeroBaseAttack    eHeroBaseAttackLearn       eHeroBaseSkillAttack     eHeroBaseSkillAttackDegree             eHeroBaseModifyAttack               eHeroBaseModifyAttackCoef
            return (param[0] * param[1]
                                           + param[2] * param[3]
                                           + param[4] * param[5]);
        }

        /// <summary>
        /// With p0=100, p1=50, p5=10, p2=3, p3=100, p4=50 and p6=2: 100×0.6=60, plus 2×0.5=1,
        /// giving 61×2=122.
        /// </summary>
        public static int CalcRoleBaseProperty(int[] param)
        {
            return (int)((param[0] * (param[1] * 0.01 + param[5] * 0.01)
                                           + (param[2] - 1) * (param[3] * param[4] * 0.0001)) * param[6]);
        }

		/// <summary>
		/// Two percentage raises in a row, truncated: 200 with 10 and 50 gives 200×1.1×1.5=330.
		/// </summary>
		public static int CalRoleCompleteProperty(int[] param)
        {
            return (int)(param[0] * (1d+ param[1] * 0.01) * (1d+ param[2] * 0.01));
        }

        /// <summary>
        /// The base term uses param[9] beside param[1], and param[8] inside the scaled term; the
        /// result is multiplied by four (1+x%) factors from param[4] to param[7], then truncated
        /// toward zero.
        /// </summary>
        public static int CalcRoleProperty(int[] param)
        {

            //param: eBaseAttack, eLegacyAttack, eSoldierQualityPlusAttack, eSoldierIncressAttack, eHeroMF, eHeroSF, eHeroSFCoef, eEffectAttackModify, eHeroQF, eHeroQFCoef
            return (int)
                ((param[0] * (param[1] * 0.01 + param[9] * 0.01) + (param[2] - 1) * (param[3]*param[8]*0.01*0.01))
                * (1d + param[4] * 0.01) * (1d + param[5] * 0.01) * (1d + param[6] * 0.01) * (1d + param[7] * 0.01));
        }
    }
}

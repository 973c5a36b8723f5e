/*
 * Integer codes for card suits and ranks, kept as static fields. Suits run from spades at 4 down
 * to diamonds at 1.
 */
namespace Welvavex.Logic.UData
{
    //花色对应的值
    public class PokerCardData
    {
  
        public PokerCardData() { }
        public static int CARD_SPADES = 4;//黑桃
        public static int CARD_HEART = 3;//红心
        public static int CARD_CLUB = 2;//梅花
        public static int CARD_DIAMOND = 1;//方块

        /// <summary>
        /// Ace is 14 rather than 1, so a numeric comparison puts it above K (13). Ranks 2 to 10
        /// equal their face value.
        /// </summary>
        public static int CARD_A = 14;//A
        public static int CARD_2 = 2;//2
        public static int CARD_3 = 3;//3
        public static int CARD_4 = 4;//4
        public static int CARD_5 = 5;//5
        public static int CARD_6 = 6;//6
        public static int CARD_7 = 7;//7
        public static int CARD_8 = 8;//8
        public static int CARD_9 = 9;//9
        public static int CARD_10 = 10;//10
        public static int CARD_J = 11;//J
        public static int CARD_Q = 12;//Q
        public static int CARD_K = 13;//K
    }
}

/*
 * Holds three integers for sign-in state: daily_gift_month, daily_gift_count and today.
 */
namespace Welvavex.Logic.UData
{
    public class PlayerSign
    {
        public int daily_gift_month;
        public int daily_gift_count;
        public int today;
    }
}

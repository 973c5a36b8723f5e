/*
 * Holds the price, quantity and current-versus-total purchase counts for gold and for energy, plus
 * an overall purchase count.
 */
namespace Welvavex.Logic.UData
{
    public class GoodData
    {
        public int gold_price;
        public int gold_quantity;
        public int energy_price;
        public int energy_quantity;
        public int gold_current_times;
        public int gold_sum_times;
        public int energy_current_times;
        public int energy_sum_times;
        public int buyTotalTimes;
    }
}

/*
 * Pairs a check-in table row with the gotit flag.
 */
using static Welvavex.Base.Db.checkin_info;

namespace Welvavex.Logic.UData
{
    public class DailyGift
    {
        public checkin_info_data data;
        public bool gotit;
    }
}

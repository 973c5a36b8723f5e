/*
 * Pairs a card's list-table row with its card-definition row.
 */
using static Welvavex.Base.Db.card_info;
using static Welvavex.Base.Db.card_list;

namespace Welvavex.Logic.UData
{
    public class CardListData
    {
        public card_list_data cardListData;
        public card_info_data cardInfoData;
    }

}

/*
 * Pairs formation rows with card rows for the normal and PVP lineups. It also links a PVE
 * formation row to two role-table rows, one for the hero and one for the army.
 */
using static Welvavex.Base.Db.card_list;
using static Welvavex.Base.Db.form_list;

namespace Welvavex.Logic.UData
{
    public class FormListData
    {
        public form_list_data formListData;
        public card_list_data cardListData;
    }

    public class PvpFormListData
    {
        public Welvavex.Base.Db.pvp_form_list.pvp_form_list_data formListData;
        public Welvavex.Base.Db.pvp_card_list.pvp_card_list_data cardListData;
    }

    public class PveFormInfoData
    {
        public Welvavex.Base.Db.pve_form_list.pve_form_list_data pveFormInfoData;
        public Welvavex.Base.Db.role_info.role_info_data heroInfo;
        public Welvavex.Base.Db.role_info.role_info_data armyInfo;
    }    
}

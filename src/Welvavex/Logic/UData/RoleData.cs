/*
 * Bundles the table rows that describe a role: hero and army role rows, card grade, card
 * definition and list, hero level, building definition and level, and a list of combat skill rows.
 * PvpRoleData carries a subset with a PVP card list row. RoleListData pairs a role row with its
 * level row. RuneListData pairs rune list and definition rows with the useable flag.
 */
using static Welvavex.Base.Db.building_info;
using static Welvavex.Base.Db.building_level_info;
using static Welvavex.Base.Db.card_info;
using static Welvavex.Base.Db.card_grade_info;
using static Welvavex.Base.Db.card_list;
using static Welvavex.Base.Db.role_info;
using static Welvavex.Base.Db.role_level_info;

namespace Welvavex.Logic.UData
{
    public class RoleData
    {
        /// <summary>
        /// Both page fields start at -1.
        /// </summary>
        public int ringpage = -1;
        public int page = -1;
        public role_info_data roleHeroInfo;
        public role_info_data roleArmyInfo;
        public card_grade_info_data cardGradeInfo;
        public card_info_data cardInfoData;
        public card_list_data cardListData;
        public role_level_info_data roleHeroLvData;
        public building_info_data buildingInfoData;
        public building_level_info_data buildingLvData;
        /// <summary>
        /// Starts as an empty list, so callers can add skill rows without first creating one.
        /// </summary>
        public System.Collections.Generic.List<Welvavex.Base.Db.skill_active_info.skill_active_info_data> combatSkillData = new System.Collections.Generic.List<Welvavex.Base.Db.skill_active_info.skill_active_info_data>();

    }

    public class PvpRoleData
    {
        public Welvavex.Base.Db.pvp_card_list.pvp_card_list_data cardListData;
        public role_info_data roleHeroInfo;
        public role_info_data roleArmyInfo;
        public card_grade_info_data cardGradeInfo;
        public card_info_data cardInfoData;
    }

    public class RoleListData
    {
        public role_info_data roleInfoData;
        public role_level_info_data roleLvData;
    }

    public class RuneListData
    {
        public Welvavex.Base.Db.rune_list.rune_list_data runeListData;
        public Welvavex.Base.Db.rune_info.rune_info_data runeInfoData;
        public bool useable;
    }
}

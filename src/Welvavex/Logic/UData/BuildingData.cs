/*
 * Groups the building definition, list and level rows for one building. The PVP variant takes its
 * list row from the PVP building table instead.
 */
using static Welvavex.Base.Db.building_info;
using static Welvavex.Base.Db.building_level_info;
using static Welvavex.Base.Db.building_list;

namespace Welvavex.Logic.UData
{
    public class BuildingData
    {
        public building_info_data buildingInfoData;
        public building_list_data buildingListData;
        public building_level_info_data buildingLvData;

    }

    public class PvpBuildingData
    {
		public Welvavex.Base.Db.pvp_building_list.pvp_building_list_data buildingListData;
        public building_info_data buildingInfoData;
        public building_level_info_data buildingLvData;
    }
}

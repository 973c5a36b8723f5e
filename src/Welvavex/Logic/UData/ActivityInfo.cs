/*
 * Pairs an activity table row and a stage-activity table row, each with its own wrapper class.
 */
using static Welvavex.Base.Db.activity_info;
using static Welvavex.Base.Db.stage_activity_info;

namespace Welvavex.Logic.UData
{
    public class ActivityInfo
    {
        public activity_info_data info;
    }

    public class StageActivityInfo
    {
        public stage_activity_info_data stageInfoData;
    }
}

/*
 * Bundles the PVP, PVE and general stage-table rows for one stage, together with the start time of
 * its PVP outcome.
 */
using static Welvavex.Base.Db.stage_info;
using static Welvavex.Base.Db.pve_stage_list;
using static Welvavex.Base.Db.pvp_stage_list;
using Welvavex.Base.Time;

namespace Welvavex.Logic.UData
{
    public class StageListData
    {
        public int outcomeStartTime;
        public pvp_stage_list_data pvpStageListData;
        public stage_info_data stageInfoData;
        public pve_stage_list_data pveStageListData;

        /// <summary>
        /// Does nothing when no PVP row is set. Otherwise it zeroes outcome and refill_duration and
        /// records the current Clock realtime, cast to an int, as outcomeStartTime.
        /// </summary>
        public void ResetPvpOutcome()
        {
            if (null != pvpStageListData)
            {
                pvpStageListData.outcome = 0;
                pvpStageListData.refill_duration = 0;
                outcomeStartTime = (int)Clock.GetInstance().GetRealtimeSinceStartup();
            }
        }
    }
}

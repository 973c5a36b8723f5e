/*
 * Wraps one Dott stage row and exposes its id and type. It returns -1 and eNone when built with
 * null. GetData returns the raw row typed as object, so callers must cast it back.
 */
using static Welvavex.Base.Db.tve_stage_info;

namespace Welvavex.Logic.UData
{
    public class DottEnemyData
    {
        tve_stage_info_data tveStageInfo;

        public DottEnemyData(tve_stage_info_data data)
        {
            tveStageInfo = data;
        }

        public int GetLevelIndex()
        {
            if (tveStageInfo == null)
            {
                return -1;
            }
            return tveStageInfo.id;
        }

        public EDottEnemyType GetEnemyType()
        {
            if (tveStageInfo == null)
            {
                return EDottEnemyType.eNone;
            }
            // The stored integer is cast straight to the enum, so values with no defined member
            // pass through unchanged.
            return (EDottEnemyType)tveStageInfo.type;
        }

        public object GetData()
        {
            return tveStageInfo;
        }
    }
}

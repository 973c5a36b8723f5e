/*
 * Holds one stage-table row in a private field.
 */
using static Welvavex.Base.Db.stage_info;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UData
{
    public class LevelInfo
    {
        stage_info_data levelData;

    }
}

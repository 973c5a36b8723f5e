/*
 * Keys a map reward box by map, difficulty and box index. GenMapBoxKey computes mapId*100 +
 * diff*10 + boxType, so map 3, difficulty 2, box 1 gives 321.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UData
{
    public class MapRewardData
    {
        public mapReward reward;
         
        /// <summary>
        /// A null reward hashes to 0, the same value as map 0, difficulty 0, box 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (reward == null)
            {
                return 0;
            }
            return GenMapBoxKey(reward.mapID, reward.difficult, reward.boxIndex );
        }

        /// <summary>
        /// Keys stay distinct only while diff and boxType are each between 0 and 9.
        /// </summary>
        public static int GenMapBoxKey( int mapId, int diff, int boxType )
        {
            return boxType + diff * 10 + mapId * 100;
        }
    }
}

/*
 * Singleton that remembers one map index per stage difficulty, with NoDiffMapIdRecord (-1) meaning
 * nothing recorded. Reading a difficulty never seen stores and returns -1. FreshCurMapIdx_Diff
 * clears every entry and resets normal and hard to -1.
 */
using System.Collections.Generic;
using Welvavex.Logic.UData;
//procedure:因为存在(0,1)和(1,0)两种break判断,所有把旧的地图切换编号记录转移到此工具类里来了
namespace Welvavex.Logic.Scene
{
	public class GameMapCommonUtil
	{
		public const int NoDiffMapIdRecord = -1;
		private static GameMapCommonUtil instance;

		private Dictionary<EStageDifficulty,int> CurMapIdx_Diff = new Dictionary<EStageDifficulty, int>();
	    private GameMapCommonUtil()
		{
		}

		public static GameMapCommonUtil GetInstance()
		{
			if (instance == null)
			{
				instance = new GameMapCommonUtil();
			}
			return instance;
		}

        public void SetMapIdx_Diff(EStageDifficulty difficul,int mapIdx)
		{
            // Adding -1 first and then overwriting leaves only mapIdx stored, so new and existing
            // keys end the same way.
            if(!CurMapIdx_Diff.ContainsKey(difficul))
            {
                CurMapIdx_Diff.Add(difficul ,NoDiffMapIdRecord);
            }
            CurMapIdx_Diff[difficul] =mapIdx;
		}
        
		public int GetMapIdx_Diff(EStageDifficulty difficul)
		{
			if(!CurMapIdx_Diff.ContainsKey(difficul))
			{
				CurMapIdx_Diff.Add(difficul ,NoDiffMapIdRecord);
			}
			return CurMapIdx_Diff[difficul];
		}
		public void FreshCurMapIdx_Diff()
		{
			CurMapIdx_Diff.Clear();
			SetMapIdx_Diff(EStageDifficulty.eNormal,NoDiffMapIdRecord);
			SetMapIdx_Diff(EStageDifficulty.eHard,NoDiffMapIdRecord);
		}
       

	}
}

/*
 * Tracks the current game map and answers unlock and progress questions for PVE stages. Map ids
 * are classed as home, PVE or PVP by where they fall against EGameMapEnum. Home and PVE share
 * curPveMapId while PVP uses curPvpMapId. SetCurMap updates the matching id, fires the change
 * callback, records the id per difficulty in GameMapCommonUtil and sends Event_ChangeGameMap.
 * Progress queries read the player's stage records from LocalUserData and rows from the stage_info
 * and map_info tables. Many depend on curDifficulty, so checks needing another difficulty set it,
 * call through and restore it; last-stage lookups per map and difficulty are cached in
 * pveStageRecDic.
 */
using System;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Base.Db;
using System.Collections.Generic;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.Scene.Impl
{
    public class GameMapMgr : IGameMap
    {

        /// <summary>
        /// Cache key for the last-stage lookup: map id, difficulty and level type, compared by
        /// value.
        /// </summary>
        public class LastPveStageData
        {
            public int pMapId;
            public int pCurDiff;
            public int pType;

            public LastPveStageData(int apMapId, int apCurDiff, int apType)
            {
                pMapId = apMapId;
                pCurDiff = apCurDiff;
                pType = apType;
            }

            /// <summary>
            /// Equal when the same reference or when all three fields match, so separately built
            /// keys with the same values find the same cache entry.
            /// </summary>
            public override bool Equals(object obj)
            {
                bool isEqual = base.Equals(obj);
                LastPveStageData other = (LastPveStageData)obj;
                isEqual = isEqual 
                        || (other.pMapId == pMapId && other.pCurDiff == pCurDiff && other.pType == pType);
                return isEqual;
            }

            public override int GetHashCode()
            {
                // Concatenates the decimal digits and parses them back; example: map 2, difficulty
                // 1, type 3 give "213" and hash 213, and equal keys always give equal text.
                string strAllkeyValue = pMapId.ToString() + pCurDiff.ToString() + pType.ToString();
                return int.Parse(strAllkeyValue);
            }
        }

        private EMapType curMapType; //当前地图类型
        /// <summary>
        /// Optional listener given the previous and new map ids on every SetCurMap call that passes
        /// the id check.
        /// </summary>
        private Void_Int_Int mapChangeCB;
        /// <summary>
        /// Previous id of the same kind as the newest map, not necessarily the map shown just
        /// before.
        /// </summary>
        private int lastMapId; //前一张地图ID
        private int curMapId; //即将进入的地图ID

        private int curPveMapId = -1; //当前pve地图ID
        private int curPvpMapId = -1; //当前pvp地图ID
        private EStageDifficulty curDifficulty = EStageDifficulty.eNormal; //当前地图难度

        /// <summary>
        /// Holds the descending pos_id stage list per map, difficulty and type so
        /// GetLastPveStageInMap queries the table once per key; empty results are never stored.
        /// </summary>
        private Dictionary<LastPveStageData, List<Base.Db.stage_info.stage_info_data>> pveStageRecDic = new Dictionary<LastPveStageData, List<stage_info.stage_info_data>>();

        public GameMapMgr()
        {
        }


        /// <summary>
        /// 获取当前竞技场的地图id(这个切记切不可用于判断是否打通关卡,可用于判断pvp 地图路径选择)
        /// </summary>
        /// <returns>The latest map.</returns>
        public int GetLatestMap()
        {
            // Falls back to map 1 when no stage of the current difficulty has been cleared.
            int latestMap = 1;
            StageListData data = GetLatestPveStage();
            if (data != null)
            {
                latestMap = data.stageInfoData.map_id;
            }
            return latestMap;
        }

        public void SetCurMap(int mapId)
        {
            // A negative id fails the assert and leaves every field unchanged.
            if (!Logger.Assert(mapId >= 0, "error! SetCurMap(" + mapId + "), id invalid !"))
            {
                return;
            }
            // Both ids are reset first, so an id classed as eNone reports 0 and 0 to the callback.
            lastMapId = 0;
            curMapId = 0;
            EMapType lastMapType = GetMapTypeByMapPosIdx(GetCurMap());
            curMapType = GetMapTypeByMapPosIdx(mapId);

            switch (curMapType)
            {
                case EMapType.eHomeMap:
                case EMapType.ePveMap:
                    // Home and PVE share curPveMapId, so lastMapId is the previous home or PVE id
                    // even if a PVP map was shown in between.
                    lastMapId = curPveMapId;
                    curMapId = mapId;
                    curPveMapId = mapId;
                    break;
                case EMapType.ePvpMap:
                    lastMapId = curPvpMapId;
                    curMapId = mapId;
                    curPvpMapId = mapId;
                    break;
            }
            if (mapChangeCB != null)
            {
                mapChangeCB(lastMapId, curMapId);
            }
            // Map 0 is not written to the per-difficulty record.
            if (mapId != 0)
            {
                GameMapCommonUtil.GetInstance().SetMapIdx_Diff(GetCurMapDifficulty(), mapId);
            }
            // The event carries the requested mapId even when the type was eNone and curMapId
            // stayed 0.
            Event_ChangeGameMap data = new Event_ChangeGameMap();
            data.newMapType = curMapType;
            data.newMapId = mapId;
            IEventFactory.GetInstance().SendEvent(data);
        }

        public EMapType GetCurMapType()
        {
            return curMapType;
        }

        public int GetCurMap()
        {
            // Any type other than home, PVE or PVP gives 0.
            int curMapId = 0;
            
            switch (curMapType)
            {
                case EMapType.eHomeMap:
                case EMapType.ePveMap:
                    curMapId = curPveMapId;
                    break;
                case EMapType.ePvpMap:
                    curMapId = curPvpMapId;
                    break;
                default:
                    
                    break;
            }

            return curMapId;
        }

        /// <summary>
        /// 获取之前一地图ID
        /// </summary>
        /// <returns>The last map.</returns>
        public int GetLastMap()
        {
            return lastMapId;
        }

        public int GetPreviousMap()
        {
            // Steps back one PVE map but not below 1; example: 3 gives 2, 1 stays 1, and 0 or -1
            // come back unchanged.
            return curPveMapId - 1 > 0 ? curPveMapId - 1 : curPveMapId;
        }


        /// <summary>
        /// 获取所有的地图（每张地图以第一个关卡编号为该地图编号） 这里从0开始，作为第一张地图
        /// </summary>
        /// <returns>The main map list.</returns>
        public List<StageListData> GetResIsland()
        {
        
            // Reads every stage row of type 3 ordered by map_id ascending; each row yields one
            // entry.
            List<stage_info.stage_info_data> mapResList = stage_info.GetDataByQuery(new string[] { "type" }, new string[]{"="}, new string[]{3.ToString()}, new string[]{"map_id"}, new string[]{"ASC"});
            List<StageListData> resDataList = new List<StageListData>();
            foreach (var map in mapResList)
            {
                // Uses the player's stored record for the stage when one exists, otherwise wraps
                // the bare table row with no progress data.
                StageListData data = LocalUserData.GetInstance().GetPvpStageDictById(map.id);

                if (data == null)
                {
                    data = new StageListData();
                    data.stageInfoData = map;
                }
                resDataList.Add(data);
            }
            return resDataList;
        }

        /// <summary>
        /// 获取下一张地图ID
        /// </summary>
        /// <returns>The next map.</returns>
        public int GetNextMap()
        {
            int latestMap = GetLatestMap();

            // Advances one PVE map only while below the latest reached map; example: latest 4 and
            // current 2 give 3, current 4 stays 4.
            if (curPveMapId < latestMap)
            {
                return curPveMapId + 1; //这里要加1是外面估计要传进来一个地图编号用的
            }
            else
            {
                return curPveMapId;
            }
        }


        /// <summary>
        /// 将指定地图的PVeStage 数据按照position id 排序，已经解锁的Pve Stage数据，没有解锁的数据应该在主城界面中具体获取
        /// pveStageListData.pos_id;
        /// </summary>
        /// <returns>The main map.</returns>
        public SortedDictionary<int, StageListData> GetCurMapLevelData()
        {
            return GetMapLevelData(curPveMapId);
        }

        public SortedDictionary<int, StageListData> GetMapLevelData(int mapId)
        {
            SortedDictionary<int, StageListData> sortedData = new SortedDictionary<int, StageListData>();
            // myPveStages is keyed by stage id, as IsPveStageActived also uses it, so results are
            // ordered by that key; only records whose table row belongs to mapId are kept.
            SortedList<int, StageListData> finishedLevelDataDic = LocalUserData.GetInstance().myPveStages;
            foreach (var temp in finishedLevelDataDic)
            {
                if (temp.Value.stageInfoData == null || temp.Value.stageInfoData.map_id != mapId)
                {
                    continue;
                }

                sortedData.Add(temp.Key, temp.Value);
            }

            // Callers get null, not an empty dictionary, when the map has no records.
            if (sortedData != null && sortedData.Count > 0)
            {
                return sortedData;
            }

            return null;
        }

        public bool IsPveLevelFinishedInCurMap(int id)
        {
            SortedDictionary<int, StageListData>  sortedData = GetCurMapLevelData();
            if (sortedData == null || !sortedData.ContainsKey(id))
            {
                return false;
            }

            StageListData temp = sortedData[id];
            if (temp.pveStageListData == null)
            {
                return false;
            }

            // A stage counts as finished only with at least one star.
            return temp.pveStageListData.star > 0;
        }


        public EStageDifficulty GetCurMapDifficulty()
        {
            return curDifficulty;
        }

        public void SetCurMapDifficulty(EStageDifficulty diff)
        {
            // Repeating the current value or passing any value at or beyond eSum leaves
            // curDifficulty as it is.
            if (diff == curDifficulty)
            {
                return;
            }
            //避免邪灵难度
            if (diff >= EStageDifficulty.eSum)
            {
                return;
            }
            curDifficulty = diff;
        }

        /// <summary>
        /// 获取所打通的最新一个PvE关卡，[效率优化range]
        /// </summary>
        /// <returns>The latest pve stage.</returns>
        public StageListData GetLatestPveStage()
        {
            int lastPosId = 0;
            int lastMapId = 0;
            StageListData stageListData = null;

            // Keeps the record with the highest map_id and, within that map, the highest pos_id,
            // skipping rows without table data, PVP-type rows and other difficulties; example:
            // (map 1, pos 5), (map 2, pos 1), (map 2, pos 3) end with map 2, pos 3.
            foreach (var numKey in LocalUserData.GetInstance().myPveStages.Values)
            {
                if (numKey.stageInfoData == null) { continue; }
                const int soul_type = (int)ELevelType.ePvpLevel;
                if (numKey.stageInfoData.type == soul_type) { continue; }
                if (numKey.stageInfoData.difficulty != (int)GetCurMapDifficulty()){continue;}

                if (numKey.stageInfoData.map_id > lastMapId)
                {
                    lastMapId = numKey.stageInfoData.map_id;
                    lastPosId = numKey.stageInfoData.pos_id;
                    stageListData = numKey;
                }
                else if (numKey.stageInfoData.map_id < lastMapId)
                {
                    continue;
                }
                else
                {
                    if (numKey.stageInfoData.pos_id > lastPosId)
                    {
                        lastPosId = numKey.stageInfoData.pos_id;
                        stageListData = numKey;
                    }
                }
            }

            // No matching record, or a best record with pos_id 0 or less, yields null.
            if (lastPosId <= 0)
            {
                return null;
            }
            return stageListData;
        }


        /// <summary>
        /// 获取stageId关卡的下一个关卡Id 
        /// </summary>
        /// <returns>The main map next level.</returns>
        /// <param name="stage_id">Level Id.</param>
        public int GetNextPveStageId(int stage_id)
        {
            // Non-positive ids give 0 without a table lookup.
            if (stage_id <= 0)
            {
                return 0;
            }
            stage_info.stage_info_data levelData = Formula_cs.GetPveStageInfoDataByID(stage_id);
            // next_stage comes from the stage table row, not from the player's progress.
            return levelData.next_stage;
        }



        /// <summary>
        /// 获取精英地图的首个stage Id
        /// </summary>
        /// <returns>The first level id.</returns>
        public int GetFirstStageId()
        {
            // Fixed first stage ids for normal and hard; any other difficulty gives 0.
            int firstLevelId = 0;
            switch (curDifficulty)
            {
                case EStageDifficulty.eNormal:
                    firstLevelId = 1101;
                    break;
                case EStageDifficulty.eHard:
                    firstLevelId = 1203;
                    break;
            }

            return firstLevelId;
        }

        /// <summary>
        /// 获取主地图队伍的第一地图的Id
        /// </summary>
        /// <returns>The first map id.</returns>
        private int GetFirstMapId()
        {
            return 1;
        }


        public bool IsPveStageActived(int stage_id)
        {
            if (stage_id == 0)//0 represend the first pve stage.so if stage_id==0,return true;
            {
                return true;
            }
            // A stage with no player record counts as not cleared.
            if (!LocalUserData.GetInstance().myPveStages.ContainsKey(stage_id))
            {
                return false;
            }
            StageListData levelData = LocalUserData.GetInstance().myPveStages[stage_id];
            // A record without pveStageListData counts as not cleared.
            return levelData.pveStageListData != null && levelData.pveStageListData.star > 0;
        }
        public bool IsPvpStageActived(int stage_id)
        {
            
            // Active exactly when the player has a PVP record for the stage.
            if (LocalUserData.GetInstance().GetPvpStageDictById(stage_id) == null)
            {
                return false;
            }
            return true;
        }

        public bool IsCurMapAllCleared()
        {
            // GetLastPveStageInMap(int) reads curDifficulty, so each difficulty is set in turn and
            // the caller's value restored before returning.
            EStageDifficulty curDiff = GetCurMapDifficulty();

            //Normal
            EStageDifficulty diff = EStageDifficulty.eNormal;
            SetCurMapDifficulty(diff);
            int stageId = GetLastPveStageInMap(GetCurMap());
            // If the map has no stages of a difficulty the lookup gives 0, which IsPveStageActived
            // treats as cleared.
            bool isCleared = IsPveStageActived(stageId);

            //Hard
            diff = EStageDifficulty.eHard;
            SetCurMapDifficulty(diff);
            stageId = GetLastPveStageInMap(GetCurMap());
            bool isHardCleared = IsPveStageActived(stageId);

            //Return curMap Diff
            SetCurMapDifficulty(curDiff);
            return isCleared && isHardCleared;
        }

        public ELogicErrorCode CanPveStageBeActived(int stage_id)
        {
            // Zero or negative ids fall back to the first stage of the current difficulty.
            if (0 >= stage_id)
            {
                stage_id = GetFirstStageId();
            }
            ELogicErrorCode errorCode = ELogicErrorCode.eSucceed;
            // Checks run in order and the first failing one returns: map unlock for the current
            // difficulty, then the prerequisite stage, then, for hard stages outside map 1, a full
            // clear of the same map on normal.
            stage_info.stage_info_data levelData = Formula_cs.GetPveStageInfoDataByID(stage_id);

            //只判断下个关卡的地图是否解锁
            if ((errorCode = CanMapBeActived(levelData.map_id)) != ELogicErrorCode.eSucceed)
            {
                Logger.LogMsg(" stage belong map is Locked! ");
                return errorCode;
            }

            //只判断下个关卡的前置关卡是否激活
            if (!IsPveStageActived(levelData.pre_stage))
            {
                Logger.LogMsg(" StageId:" + stage_id + " IsPveStageActived( preStage pass) false! ");
                return ELogicErrorCode.ePrestageNotSatisfy;
            }


            //邪灵 需判断 上一张地图的 普通难度首发通假是否完成
            EStageDifficulty curDiff = GetCurMapDifficulty();
            if (levelData.difficulty == (int)EStageDifficulty.eHard && levelData.map_id != GetFirstMapId())
            {
                // curDifficulty is switched to normal for this check and restored afterwards, so
                // callers see it unchanged; this check sets errorCode without returning early.
                SetCurMapDifficulty(EStageDifficulty.eNormal);
                if (!IsMapAllClear(levelData.map_id, EStageDifficulty.eNormal))
                {
                    Logger.LogWarning("EStageDifficulty.eNormal map not clear!  " + "hard map can't Active!!");
					errorCode = ELogicErrorCode.eNormalMapNotClear;
                }
                SetCurMapDifficulty(curDiff);
            }

            return errorCode;
        }

        public int GetLastPveStageInMap(int map_id)
        {
            return GetLastPveStageInMap(map_id, curDifficulty);
        }

        public int GetLastPveStageInMap(int map_id, EStageDifficulty diff)
        {
            //优化获取精英地图的最终关卡耗时1=================================================
            LastPveStageData data = new LastPveStageData(map_id, (int)diff, (int)ELevelType.ePvpLevel);
            // The cached list is sorted by descending pos_id, so element 0 is the map's last
            // stage.
            if (pveStageRecDic.ContainsKey(data))
            {
                List<stage_info.stage_info_data> lastPveStageDataitem = pveStageRecDic[data];
                if (lastPveStageDataitem != null && lastPveStageDataitem.Count > 0)
                {
                    return lastPveStageDataitem[0].id;
                }
            }
            //优化{最后发现是这条语句耗时}
            List<stage_info.stage_info_data> levelDatas = stage_info.GetDataByQuery(new string[] { "map_id", "difficulty", "type" },
                                                                                    new string[] { "=", "=", "<" },
                                                                                    new string[] { map_id.ToString(), ((int)diff).ToString(), ((int)ELevelType.ePvpLevel).ToString() });
           
            // No matching rows give 0 and nothing is cached, so the query runs again on the next
            // call.
            if (levelDatas == null || levelDatas.Count <= 0)
            {
                return 0;
            }
            // Sorting before caching means the stored list already has the last stage first.
            levelDatas.Sort(SortStageInfoDataByPosId);
            // Only non-empty lists are stored, so reaching here means the key is absent and Add
            // cannot hit a duplicate.
            pveStageRecDic.Add(data, levelDatas);
            return levelDatas[0].id;
        }

        private int SortStageInfoDataByPosId(stage_info.stage_info_data val1, stage_info.stage_info_data val2)
        {
            // Orders by pos_id descending; example: positions 1, 3, 2 sort to 3, 2, 1.
            if (val1.pos_id == val2.pos_id)
            {
                return 0;
            }
            else if (val1.pos_id > val2.pos_id)
            {
                return -1;
            }
            return 1;
        }




        /// <summary>
        /// 地图是否建立完成，不和地图系统挂钩， 可以在这里和PVe系统挂钩
        /// </summary>
        /// <returns>The map actived.</returns>
        public ELogicErrorCode CanMapBeActived(int map_id, int aDifficulty = -1)
        {
            // -1 means use the current difficulty.
            if (aDifficulty == -1)
            {
                aDifficulty = (int)curDifficulty;
            }
            ELogicErrorCode errorCode = ELogicErrorCode.eSucceed;
            List<map_info.map_info_data> mapDatas = map_info.GetDataByQuery(new string[]{"map_id", "difficulty"}, new string[]{"=", "="}, new string[]{map_id.ToString(), aDifficulty.ToString()});
            // No map_info row for this map and difficulty reports eDataError.
            if (mapDatas == null || mapDatas.Count <= 0)
            {
                return ELogicErrorCode. eDataError;
            }
            // Only the first matching row's level limit is checked; the player's level must be at
            // least that limit.
            map_info.map_info_data mapData = mapDatas[0];
            if (LocalUserData.GetInstance().userListData.level < mapData.level_limit)
            {
                Logger.LogMsg(" player level not enough!!  user:" + LocalUserData.GetInstance().userListData.level + " limit:" + mapData.level_limit);
                return ELogicErrorCode.ePlayerLevelNotEnough;
            }

            return errorCode;
        }


        
        /// <summary>
        /// PVP maps report the fixed ePvpMap index; any other type, eHomeMap included, reaches the
        /// assert and gives 0.
        /// </summary>
        public int GetCurMapPosIdxByMapType(EMapType type)
        {
            int curMapIdx = 0;
            switch (type)
            {
                case EMapType.ePveMap:
                    curMapIdx = GetCurMap();
                    break;
                case EMapType.ePvpMap:
                    curMapIdx = (int)EGameMapEnum.ePvpMap;
                    break;
                default:
                    Logger.Assert(false, "error! Unknown EMapType = " + type);
                    break;
            }

            return curMapIdx;
        }

        /// <summary>
        /// Equal to eHomeMap is home, strictly between eHomeMap and ePvpMap is PVE, ePvpMap or
        /// above is PVP, and below eHomeMap is eNone.
        /// </summary>
        public EMapType GetMapTypeByMapPosIdx(int idx)
        {
            if (idx == (int)EGameMapEnum.eHomeMap)
            {
                return EMapType.eHomeMap;
            }
            else if ((int)EGameMapEnum.eHomeMap < idx && idx < (int)EGameMapEnum.ePvpMap)
            {
                return EMapType.ePveMap;
            }
            else if (idx >= (int)EGameMapEnum.ePvpMap)
            {
                return EMapType.ePvpMap;
            }
            return EMapType.eNone;
        }

        public void SetMapChangeCB(Void_Int_Int cb)
        {
            mapChangeCB = cb;
        }

        /// <summary>
        /// Sums stars over the player's records on mapId whose stage difficulty equals diff;
        /// example: 3, 2 and 0 stars give 5, and a map with no records gives 0.
        /// </summary>
        public int GetMapCurStar(int mapId, int diff)
        {
            int sum = 0;
            SortedDictionary<int, StageListData> temp = GetMapLevelData(mapId);
            if (temp == null)
            {
                return sum;
            }
            foreach (var item in temp)
            {
                // stageInfoData is non-null here because GetMapLevelData already dropped records
                // without it.
                if (item.Value == null || item.Value.pveStageListData == null || item.Value.stageInfoData.difficulty != diff)
                {
                    continue;
                }
                else
                {
                    sum += item.Value.pveStageListData.star;
                }
            }
            return sum;
        }


        /// <summary>
        /// 当前地图在 普通 模式下，所有的关卡是否已全部通过
        /// diff 传入EStageDifficulty 判断当前地图难度下的是否通过该地图所有普通难度下的关卡
        /// </summary>
        /// <returns>The map all clear.</returns>
        private bool IsMapAllClear(int mapId, EStageDifficulty diff)
        {
            // The map counts as clear once its highest-position stage of that difficulty has
            // stars; a map with no such stages counts as clear, since id 0 is treated as active.
            int id = GetLastPveStageInMap(mapId, diff);

            bool isNewMap = IsPveStageActived(id);
            //如果满足的开发条件为true 那么 该地图难度下的最终关卡通过状态为激活状态否则表示该地图不可进入处于锁定状态
            return isNewMap;
        }
    }

}

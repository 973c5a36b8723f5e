#define __K__

using System;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.MLan;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.UData
{
    public partial class Formula_cs
    {
        /// <summary>
        /// LongToDateTime
        /// </summary>
        /// <param name="serverTimeLong"></param>
        /// <returns></returns>
        public static DateTime GetLongToDateTime(long serverTimeLong)
        {
            DateTime dataTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			long lTime = long.Parse(serverTimeLong + "0000000");
			TimeSpan toNow = new TimeSpan(lTime);
			DateTime dataTime = dataTimeStart.Add(toNow);
			return dataTime;
        }

        public static bool IsLimitStageOpen(int actId, bool showMsg)
        {
            List<stage_activity_info.stage_activity_info_data> activeData = stage_activity_info.GetDataByQuery(
                new string[] { "activity_id" }, new string[] { "=" }, new string[] { actId.ToString() });

            if (null == activeData || 0 >= activeData.Count)
            {
                return false;
            }

            DateTime curTime = GetLongToDateTime(long.Parse(LocalUserData.GetInstance().serverTime));
            string dayOfWeek = curTime.DayOfWeek.ToString();

            System.Reflection.FieldInfo info = (activeData[0]).GetType().GetField(dayOfWeek);
            if (null == info)
            {
                Logger.Assert(false, "col not found:" + dayOfWeek + " in stage_activity_info");
                return false;
            }

            int open = Convert.ToInt32(info.GetValue(activeData[0]));
            bool isOpen = (1 == open);
            if (!isOpen && showMsg)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(70238) , EMsgBoxType.eTips);
            }

            return isOpen;
        }
        // 根据牌型获取技能id
        public static int GetPassiveSkillIdByShowHandType(EShowHand sh)
        {
            int skillId = 0;
            if (sh == EShowHand.eNo_pair)
            {
                skillId = 10201;
            }
            else if (sh == EShowHand.eOne_pair)
            {
                skillId = 10202;
            }
            else if (sh == EShowHand.eTwo_pairs)
            {
                skillId = 10203;
            }
            else if (sh == EShowHand.eThree_of_a_kind)
            {
                skillId = 10204;
            }
            else if (sh == EShowHand.eStraight)
            {
                skillId = 10205;
            }
            else if (sh == EShowHand.eFull_house)
            {
                skillId = 10206;
            }
            else if (sh == EShowHand.eFlush_diamond)
            {
                skillId = 10207;
            }
            else if (sh == EShowHand.eFlush_club)
            {
                skillId = 10208;
            }
            else if (sh == EShowHand.eFlush_heart)
            {
                skillId = 10209;
            }
            else if (sh == EShowHand.eFlush_spade)
            {
                skillId = 10210;
            }

            else if (sh == EShowHand.eFour_of_a_kind)
            {
                skillId = 10211;
            }
            else if (sh == EShowHand.eStraight_flush_diamond)
            {
                skillId = 10212;
            }
            else if (sh == EShowHand.eStraight_flush_club)
            {
                skillId = 10213;
            }
            else if (sh == EShowHand.eStraight_flush_heart)
            {
                skillId = 10214;
            }
            else if (sh == EShowHand.eStraight_flush_spade)
            {
                skillId = 10215;
            }
            else if (sh == EShowHand.eRoyal_flush_diamond)
            {
                skillId = 10216;
            }
            else if (sh == EShowHand.eRoyal_flush_club)
            {
                skillId = 10217;
            }
            else if (sh == EShowHand.eRoyal_flush_heart)
            {
                skillId = 10218;
            }
            else if (sh == EShowHand.eRoyal_flush_spade)
            {
                skillId = 10219;
            }
            else
            {
                Logger.Assert(false, "error! unknown EShowHand[" + sh + "]");
            }

            return skillId;
        }

        public static void GetTowerFormAddition(out int phyAtk, out int phyDef, out int magicAtk, out int magicDef)
        {
            phyAtk = 0;
            phyDef = 0;
            magicAtk = 0;
            magicDef = 0;
        }

        /// <summary>
        /// 战灵兵符作用后的的最终结果
        /// </summary>
        public static void GetRingSkillProResult(card_list.card_list_data baseData, ref card_list.card_list_data pro)
        {
            if (null == pro)
            {
                Logger.Assert(false," param: card_list result is null! ");
                return;
            }

            pro.hp = (int)(LocalUserData.GetInstance().towerForm.hp_All * 0.01f * baseData.hp);
            pro.ph_atk = (int)(LocalUserData.GetInstance().towerForm.ph_atk_All * 0.01f * baseData.ph_atk);
            pro.ph_def = (int)(LocalUserData.GetInstance().towerForm.ph_def_All * 0.01f * baseData.ph_def);
            pro.mg_atk = (int)(LocalUserData.GetInstance().towerForm.mg_atk_All * 0.01f * baseData.mg_atk);
            pro.mg_def = (int)(LocalUserData.GetInstance().towerForm.mg_def_All * 0.01f * baseData.mg_def);
        }

        /// <summary>
        /// 获取地图宝箱类型前缀 Copper 
        /// </summary>
        /// <returns>The map reward box type prefix.</returns>
        /// <param name="eBoxType">Box type.</param>
        public static string GetMapRewardBoxTypePrefix(EBoxType eBoxType)
        {
            string res = string.Empty;
            switch (eBoxType)
            {
                case EBoxType.eCopBox:
                    res = "cop";
                    break;
                case EBoxType.eSilBox:
                    res = "sil";
                    break;
                case EBoxType.eGoldBox:
                    res = "gold";
                    break;
                default:
                    Logger.Assert(false, " boxType:" + eBoxType.ToString() + " not found! ");
                    break;
            }
            return res;
        }

        /// <summary>
        /// Gets the box reward list.
        /// </summary>
        /// <param name="mapid">Mapid.</param>
        /// <param name="diff">Diff.</param>
        /// <param name="boxType">Box type. copperBox silverBox gold box</param>
        public static void GetBoxRewardList(int mapid, EStageDifficulty diff, EBoxType boxType, out List<int> itemList, out List<int> itemNumList)
        {
            itemList = itemNumList = null;
            map_reward_info.map_reward_info_data curMapData = GetMapRewardInfoById(mapid, (int)diff);
            if (null == curMapData)
            {
                return;
            }
            string boxPrefex = GetMapRewardBoxTypePrefix(boxType);
            if (string.IsNullOrEmpty(boxPrefex))
            {
                return;
            }
            string colItem = "_item{0}";
            string colNum = "_num{0}";
            itemList = new List<int>();
            itemNumList = new List<int>();

            for (int i = 0; i < 4; i++)
            {
                int tmpItem = (int)GetSpeColValue(curMapData, string.Format(boxPrefex + colItem, i + 1));
                int tmpItemNum = (int)GetSpeColValue(curMapData, string.Format(boxPrefex + colNum, i + 1));
                if (0 == tmpItem)
                {
                    continue;
                }
                itemList.Add(tmpItem);
                itemNumList.Add(tmpItemNum);
            }
        }

        /// <summary>
        /// Gets the map reward info by identifier.
        /// </summary>
        /// <returns>The map reward info by identifier.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="diff">Diff.</param>
        public static map_reward_info.map_reward_info_data GetMapRewardInfoById(int id, int diff)
        {
            List<map_reward_info.map_reward_info_data> mapRewardList = map_reward_info.GetDataByQuery(
                new string[] { "map_id", "difficulty" }, new string[] { "=", "=" }, new string[] { id.ToString(), diff.ToString() });
            if (null == mapRewardList || 0 >= mapRewardList.Count)
            {
                return null;
            }
            map_reward_info.map_reward_info_data curMapData = mapRewardList[0];
            return curMapData;
        }

        /// <summary>
        /// 判断宝箱是否可开启 eBoxType:box_copper box_silver box_gold
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="diff"></param>
        /// <param name="eBoxType"></param>
        /// <returns></returns>
        public static EOpenState IsBoxOpenEnable(int mapId, EStageDifficulty diff, EBoxType eBoxType)
        {
            MapRewardData curReward = LocalUserData.GetInstance().GetRewardData(mapId, diff, eBoxType);
            if (null != curReward)
            {
                return EOpenState.eNull;
            }
            int curMapStar = IGameMapFactory.GetInstance().GetMapCurStar(mapId,(int)diff);
            int needStar = GetBoxStarOpenNeeded(mapId, diff, eBoxType);
            if (curMapStar >= needStar)
            {
                return EOpenState.eOpenEnabel;
            }
            return EOpenState.eOpenDisable;
        }

        /// <summary>
        /// 开宝箱需要的星星数
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="diff"></param>
        /// <param name="eBoxType">box_copper box_silver box_gold</param>
        /// <returns></returns>
        public static int GetBoxStarOpenNeeded(int mapId, EStageDifficulty diff, EBoxType eBoxType)
        {
            map_reward_info.map_reward_info_data curMapData = GetMapRewardInfoById(mapId, (int)diff);
            object res = GetSpeColValue(curMapData, "star_" + GetMapRewardBoxTypePrefix(eBoxType));
            int needStar = (null == res) ? (UnReachableStarNum) : ((int)res);
            return needStar;
        }

        /// <summary>
        /// 当前地图星数总计
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="diff"></param>
        /// <returns></returns>
        public static int GetMapTotalStar(int mapId, EStageDifficulty diff)
        {
            map_reward_info.map_reward_info_data curMapData = GetMapRewardInfoById(mapId, (int)diff);
            if (null == curMapData)
            {
                Logger.Assert(false," map_reward_info_data not found data for mapId:" + mapId.ToString() + " difficuly:" + diff.ToString());
                return UnReachableStarNum;
            }
            return curMapData.star_num;
        }

        /// <summary>
        /// GetValue
        /// </summary>
        /// <param name="dataInfo"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        public static object GetSpeColValue(object dataInfo, string colName)
        {
            if (null == dataInfo)
            {
                return null;
            }
            System.Reflection.FieldInfo tmpInfo = dataInfo.GetType().GetField(colName);
            if (null == tmpInfo)
            {
                Logger.LogWarning(dataInfo.GetType().ToString() + " not found the colName:" + colName);
                return null;
            }
            return tmpInfo.GetValue(dataInfo);
        }
        public static gloryTower GetGloryTowerStatus(GroupBattleStatus tStatus)
        {
            if(null == tStatus)
            {
                Logger.Assert(false, " GetGloryTowerStatus tStatus is Null! ");
                return null;
            }
            return tStatus.towerStatus;
        }

        public static List<gloryFormUpdate> GetGloryFormByRoleDatas(List<GroupBattleStatus> legionPro)
        {
            if(null == legionPro || 0 >= legionPro.Count)
            {
                Logger.Assert(false, " legion property is Null! ");
                return null;
            }
            List<gloryFormUpdate> resList = new List<gloryFormUpdate>(); 
            for (int i = 0, max = legionPro.Count; i < max; i++ )
            {
                resList.Add(legionPro[i].formStatus);
            }
            return resList;
        }

        /// <summary>
        /// 获取活动数据
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, ActivityInfo> GetActivityDataDic()
        {
            activity_info.LoadAllData(); 
            if (null == activity_info.dataMap || 0 >= activity_info.dataMap.Count)
            {
                Logger.Assert(false, " no found data for Activity! ");
                return null;
            }
            Dictionary<int, ActivityInfo> resData = new Dictionary<int, ActivityInfo>();
            ActivityInfo tmpAct = null;
            foreach (KeyValuePair<int, activity_info.activity_info_data> tmpKey in activity_info.dataMap)
            {
                if(null == tmpKey.Value)
                {
                    continue;
                }
                tmpAct = new ActivityInfo();
                tmpAct.info = tmpKey.Value;
                if(resData.ContainsKey(tmpAct.info.id))
                {
                    Logger.Assert(false, " duplicate id for activity_info! id:" + tmpKey.Key);
                    continue; 
                }
                resData.Add(tmpAct.info.id, tmpAct);
            }
            activity_info.UnLoadAllData();
            return resData;
        }

        /// <summary>
        /// 获取活动的关卡数据
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, StageActivityInfo> GetAllStageActivityInfo()
        {
            stage_activity_info.LoadAllData();
            Dictionary<int, StageActivityInfo> resData = new Dictionary<int, StageActivityInfo>();
            StageActivityInfo tmpInfo = null;
            foreach(KeyValuePair<int,stage_activity_info.stage_activity_info_data> tmpData in stage_activity_info.dataMap)
            {
                if(resData.ContainsKey(tmpData.Value.stage_id))
                {
                    Logger.LogWarning("duplicate Stage_id in stage_activity_info:" + tmpData.Value.stage_id.ToString());
                    continue;
                }
                tmpInfo = new StageActivityInfo();
                tmpInfo.stageInfoData = tmpData.Value;
                resData.Add(tmpData.Value.stage_id, tmpInfo);
            }
            stage_activity_info.UnLoadAllData();
            return resData;
        }

        /// <summary>
        /// 获取供应表里的id
        /// </summary>
        /// <returns></returns>
        public static List<guard_tower_item_info.guard_tower_item_info_data> GetSupplyItemList(int dottStageId)
        {
            DottEnemyData enemyData = LocalUserData.GetInstance().GameActInstance.GetDottEnemy(dottStageId);
            if (null == enemyData)
            {
                Logger.Assert(false," not found dott enemy data for stageId:" + dottStageId.ToString());
                return null;
            }
            tve_stage_info.tve_stage_info_data tveStageData = (tve_stage_info.tve_stage_info_data)enemyData.GetData();
            List<guard_tower_item_info.guard_tower_item_info_data> resList = guard_tower_item_info.GetDataByQuery(new string[] { "trader_id" }, new string[] { "=" }, new string[] { tveStageData.wave_id.ToString() });
            return resList;
        }

        /// <summary>
        /// 供应菜单管理
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static guard_tower_item_info.guard_tower_item_info_data GetGuardSupplyItem(int index)
        {
            guard_tower_item_info.guard_tower_item_info_data res = guard_tower_item_info.GetDataById(index);
            return res;
        }

        public static stage_activity_info.stage_activity_info_data GetStageActivityInfo_Static(int id)
        {
            stage_activity_info.stage_activity_info_data info = stage_activity_info.GetDataById(id);
            Logger.Assert(null != info, "Not found stage_activity_info_data for id :" + id.ToString());
            return info;
        }

        /// <summary>
        /// 获取活动开启的关卡
        /// </summary>
        /// <param name="actId"></param>
        /// <returns></returns>
        public static Dictionary<int, StageActivityInfo> GetStageActivityInfo(int actId)
        {
            List<stage_activity_info.stage_activity_info_data> stageInfoList = stage_activity_info.GetDataByQuery(
                new string[] { "activity_id" }, new string[] { "=" }, new string[] { actId.ToString() });
            if (null == stageInfoList || 0 >= stageInfoList.Count)
            {
                Logger.Assert(false, " GetStageActivityInfo list is null!!!");
                return null;
            }
            Dictionary<int, StageActivityInfo> resData = new Dictionary<int, StageActivityInfo>();
            StageActivityInfo tmpActInfo = null;
            for (int i = 0, max = stageInfoList.Count; i < max; i++)
            {
                tmpActInfo = new StageActivityInfo();
                tmpActInfo.stageInfoData = stageInfoList[i];
                if(resData.ContainsKey(tmpActInfo.stageInfoData.stage_id))
                {
                    Logger.LogWarning(" stage_activity_info id duplicate:" + tmpActInfo.stageInfoData.stage_id.ToString());
                    continue;
                }
                resData.Add(tmpActInfo.stageInfoData.stage_id, tmpActInfo);
            }
            return resData;
        }

        /// <summary>
        /// 计算卡牌组合
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static float GetCardsComBat(SortedList list)
        {
            #region TAOpen
#if __K__
            return 100001;
#endif
            #endregion
        }

        public static tve_stage_info.tve_stage_info_data GetTveStageInfoById(int stageId)
        {
            return tve_stage_info.GetDataById(stageId);
        }

        /// <summary>
        ///  根据形象索引 获取所有怪物id
        /// </summary>
        /// <param name="formId">Form identifier.</param>
        public static List<pve_form_info.pve_form_info_data> GetPveListByTveFormId(int formId)
        {
            List<tve_form_info.tve_form_info_data> formList = GetTveFormInfoById(formId);
            if(null == formList || 0 >= formList.Count)
            {
                Logger.Assert(false, "list has nothing!");
                return null;
            }
            List<pve_form_info.pve_form_info_data> res = new List<pve_form_info.pve_form_info_data>();
            pve_form_info.pve_form_info_data pveData = null;
            for(int i = 0,max = formList.Count; i < max; i++)
            {
                pveData = GetPveFormInfoByTveForm(formList[i]);
                if(null == pveData)
                {
                    continue;
                }
                res.Add(pveData);
            }
            return res;
        }

        public static void GetEnemyDataByTveStage(tve_stage_info.tve_stage_info_data data)
        {
            switch(data.type)
            {
                case 1: 
                    break;
                case 2:
                    break;
                case 3: 
                    break;
            }
        }

        public static tve_form_info.tve_form_info_data GetTveFormShowIconByTveStage(tve_stage_info.tve_stage_info_data data)
        {
            if(null == data)
            {
                Logger.Assert(false, " data is Null!! GetTveFormShowIconByTveStage! ");
                return null;
            }
            return GetTveFormShowIconByTveStage(data.form_id);
        }

        public static tve_form_info.tve_form_info_data GetTveFormShowIconByTveStage(int formId)
        {
            List<tve_form_info.tve_form_info_data> tveList = GetTveFormInfoById(formId);
            if (null == tveList)
            {
                return null;
            }
            int bossIndex = -1;
            int npcIndex = -1;
            int showType = -1;
            for (int i = 0, max = tveList.Count; i < max; i++)
            {
                showType = tveList[i].show_type;
                if(showType == 2)
                {
                    return tveList[i];
                }
                else if(showType == 1)
                {
                    npcIndex = i;
                }
                else if(showType == 0)
                {
                    bossIndex = i;
                }
            }
            if(npcIndex != -1)
            {
                return tveList[npcIndex];
            }
            if(bossIndex != -1)
            {
                return tveList[bossIndex];
            }
            return tveList[0];
        }

        public static List<tve_form_info.tve_form_info_data> GetTveFormInfoById(int formId)
        {
            List<tve_form_info.tve_form_info_data> res = tve_form_info.GetDataByQuery(
                new string[] { "level_id" }, new string[] { "=" }, new string[] { formId.ToString() }, new string[] { "id" }, new string[] { "ASC" });
            if(null == res || 0 >= res.Count)
            {
                Logger.Assert(false, " list has Nothing! ");
                return null;
            }
            return res;
        }

        public static vip_info.vip_info_data GetVIPData(int vip)
        {
            List<vip_info.vip_info_data> vipList = vip_info.GetDataByQuery(
                new string[] { "vip" }, new string[] { "=" }, new string[] { vip.ToString() });
            if (null == vipList || 0 >= vipList.Count)
            {
                return null;
            }
            vip_info.vip_info_data vipData = vipList[0];

            return vipData;
        }


        /// <summary>
        /// 根据id取item名字
        /// </summary>
        public static int GetLangNameByID(int id)
        {
            int name = 0;
           
            EItemType type = GetItemType( id);
            switch( type) 
            {
                case EItemType.eCard://card
                case EItemType.eSoulCard://soulcard
                case EItemType.eSoldierCard://soldiercard
                    name = all_cards_info.GetDataByQuery( new string[] { "card_id" }, new string[] { "=" }, new string[] { id.ToString() } )[0].name;
                    break;
                case EItemType.eEquip://equip
                    name = equipment_info.GetDataById( id ).name;
                    break;
                case EItemType.eRune://rune
                    name = rune_info.GetDataById( id ).name;
                    break;
                default:
                    break;
            }
            return name;
        }

        public static int[] GetFloatArrayByBufInfo(bufInfo info)
        {
            return new int[] { info.hp_enhance, info.ph_atk_enhance, info.ph_def_enhance, info.mg_atk_enhance, info.mg_def_enhance };
        }

        public static int[, ] CombainIntegerArray(int[] fa, int[] fb)
        {
            if(null == fa || null == fb || fa.Length != fb.Length)
            {
                Logger.LogMsg(" Float array combain failed! ");
                return null;
            }
            int[,] resArr = new int[2, fa.Length];
            for(int i = 0,max = fa.Length; i < max; i++)
            {
                resArr[0, i] = fa[i];
                resArr[1, i] = fb[i];
            }
            return resArr;
        }

        /// <summary>
        /// 根据任务类型获取活动任务
        /// </summary>
        public static List<quest_activity_info.quest_activity_info_data> GetActivityQuestByObjType(int obj_type)
        {
            List<quest_activity_info.quest_activity_info_data> list = quest_activity_info.GetDataByQuery(
                new string[] { "obj_type" }, new string[] { "=" }, new string[] { obj_type.ToString() } );
            return list;
        }

        /// <summary>
        /// 根据任务id获取活动任务
        /// </summary>
        public static quest_activity_info.quest_activity_info_data GetActivityQuestByID(int id)
        {
            List<quest_activity_info.quest_activity_info_data> list = quest_activity_info.GetDataByQuery(
                new string[] { "id" }, new string[] { "=" }, new string[] { id.ToString() } );
            return list[0];
        }
    }
}

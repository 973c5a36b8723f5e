/*
 * Derives game values from table rows and the local user's cached state: equipment stats applied
 * to a role's card stats, equipment strengthening cost, sell price and next-level preview, mission
 * and daily-mission completion checks, card and feature-unlock lookups, and timed output and raid
 * shares for PVP stages. Most methods either read LocalUserData's singleton collections or query a
 * table through GetDataByQuery(columns, operators, values), where the three arrays line up index
 * by index and every value is passed as a string. Formation equipment flows through the per-item
 * overload of ReFreshRoleDataWithEquip, which builds up one result record and rewrites one diff
 * record for each item. PVP output starts from a saved amount, adds whole elapsed periods and is
 * capped, and the raid and total helpers build on that figure.
 */
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Logic.PlayerPackage;
using static Welvavex.Base.Db.card_list;
using Welvavex.Logic.UI.Frame;
using static Welvavex.Base.Db.skill_active_info;
using static Welvavex.Base.Db.equipment_list;
using static Welvavex.Base.Db.stage_info;
using static Welvavex.Base.Db.quest_info;
using static Welvavex.Base.Db.bag_info;
using static Welvavex.Base.Db.daily_reward_info;
using static Welvavex.Base.Db.all_cards_info;
using static Welvavex.Base.Db.user_level_info;
using static Welvavex.Base.Db.map_info;
using static Welvavex.Base.Db.quest_activity_info;
using static Welvavex.Base.Db.feature_unlock_info;
using static Welvavex.Base.Db.spend_info;
using static Welvavex.Base.Db.mine_config_info;
using all_cards_info_api = Welvavex.Base.Db.all_cards_info;
using bag_info_api = Welvavex.Base.Db.bag_info;
using daily_reward_info_api = Welvavex.Base.Db.daily_reward_info;
using map_info_api = Welvavex.Base.Db.map_info;
using quest_info_api = Welvavex.Base.Db.quest_info;
using spend_info_api = Welvavex.Base.Db.spend_info;
using stage_info_api = Welvavex.Base.Db.stage_info;
using user_level_info_api = Welvavex.Base.Db.user_level_info;
using feature_unlock_info_api = Welvavex.Base.Db.feature_unlock_info;
using mine_config_info_api = Welvavex.Base.Db.mine_config_info;
using Welvavex.Base.Time;
using System;


namespace Welvavex.Logic.UData
{
	public partial class Formula_cs
	{
		/// <summary>
		/// 重新刷新战斗数据
		/// </summary>
		/// <param name="cData">基础数据</param>
		/// <param name="diffCData">刷新的差值</param>
		/// <param name="formIdx">编队的index</param>
		public static void ReFreshRoleDataWithEquip(ref card_list_data cData, ref card_list_data diffCData, int formIdx)
		{
			// Returns without touching cData or diffCData when the table under key 1 has no slot
			// formIdx, or when that slot's card is missing from roleDatasDic, so callers keep
			// whatever they passed in.
			if (!LocalUserData.GetInstance().formDatasDic[1].ContainsKey(formIdx))
			{
				return;
			}
			// The card id stored in the formation slot is the key into roleDatasDic, so both
			// dictionaries must agree on card ids for the lookup below to succeed.
			int cardListId = LocalUserData.GetInstance().formDatasDic[1][formIdx].cardListData.id;
			if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(cardListId))
			{
				return;
			}
			RoleData roleData = LocalUserData.GetInstance().roleDatasDic[cardListId];
		


			// A null or empty equipment package also leaves cData and diffCData unchanged.
			IPlayerPackage equipPackage = GetPlayerPackageByFormIdx(formIdx, EPlayerPackageType.eEquipment);
			if (equipPackage != null)
			{
				List<IPackageItem> itemList = equipPackage.GetPlayerPackageList();
				if (itemList != null && 0 < itemList.Count)
				{
					IPackageItem item = null;
					EquipData equipData = null;
					string itemName = string.Empty;
					// Items are applied in list order, and the order changes the result because
					// each item's percent applies to stats that earlier items already raised. With
					// hp 100, item A giving +10 flat and item B giving 10%: A then B gives 110,
					// then 110 + 11 = 121, but B then A gives 110, then 120.
					foreach (IPackageItem pkgItem in itemList)
					{
						if (null == pkgItem)
						{
							continue;
						}
						item = pkgItem;
						if (null == item)
						{
							continue;
						}
						// The cast throws InvalidCastException if an item in the equipment package
						// carries data of any other type.
						equipData = (EquipData)item.GetData();
						if (null == equipData)
						{
							continue;
						}
						// The same cData and diffCData are passed by ref for every item, so the
						// stats add up across items and diffCData holds the total change once the
						// last item is done.
						ReFreshRoleDataWithEquip(roleData, equipData, ref cData, ref diffCData);
					}
				}
			}
		}

		/// <summary>
		/// 重新刷新战斗数据
		/// </summary>
		/// <param name="rd">role的基础数据</param>
		/// <param name="eData">装备的数据</param>
		public static void ReFreshRoleDataWithEquip(RoleData rd, EquipData eData, ref card_list_data re, ref card_list_data diff)
		{
			//base
			if (null == re)
			{
				// A null re is handed to GetRoleDataCardListValue by ref so that it is filled
				// before any stat is read from it below.
				GetRoleDataCardListValue(rd, ref re);
			}
			if (null == diff)
			{
				// Only the five stat fields of diff are written below, so its other fields keep
				// their defaults.
				diff = new card_list_data();
			}
			
		
			// Each stat becomes old + old × enhance% + flat, computed in float and truncated
			// toward zero once at the end. For example, hp 1000 with hp_enhance 15 and hp 50 gives
			// 1000 + 150 + 50 = 1200, and hp 333 with enhance 10 and no flat gives 366.3, stored
			// as 366.
			re.hp = (int)(re.hp + re.hp * eData.equip_List.hp_enhance * 0.01f + eData.equip_List.hp);
			re.ph_atk = (int)(re.ph_atk + re.ph_atk * eData.equip_List.ph_atk_enhance * 0.01f + eData.equip_List.ph_atk);
			re.ph_def = (int)(re.ph_def + re.ph_def * eData.equip_List.ph_def_enhance * 0.01f + eData.equip_List.ph_def);
			re.mg_atk = (int)(re.mg_atk + re.mg_atk * eData.equip_List.mg_atk_enhance * 0.01f + eData.equip_List.mg_atk);
			re.mg_def = (int)(re.mg_def + re.mg_def * eData.equip_List.mg_def_enhance * 0.01f + eData.equip_List.mg_def);
			
			
			//计算差值
			diff.hp = re.hp - rd.cardListData.hp;
			// The diff is measured against rd.cardListData and not against the value re held on
			// entry. After several items it is therefore the total gain over the role's card
			// values, not the gain from this one item.
			diff.ph_atk = re.ph_atk - rd.cardListData.ph_atk;
			diff.ph_def = re.ph_def - rd.cardListData.ph_def;
			diff.mg_atk = re.mg_atk - rd.cardListData.mg_atk;
			diff.mg_def = re.mg_def - rd.cardListData.mg_def;


		
		}

		/// <summary>
		/// 获取一个加上装备值之后的新的RoleData（此方法性能较低，查询队伍中的Role）
		/// </summary>
		/// <param name="rd">role的基础数据</param>
		/// <returns>新的RoleData</returns>
		public static RoleData GetNewRoleDataWithEquip(RoleData rd)
		{
			// A null role triggers an assert and yields null. A role that is not in the current
			// battle team also yields null further down.
			if (null == rd)
			{
				Logger.Assert(false, "GetNewRoleDataWithEquip-->rd is Null1");
				return null;
			}
			// The battle team is searched by cardListData.id, and the first matching member is
			// taken. Members that are null, or that have no card data, are skipped.
			List<RoleData> currentTeam = GetBattleTeam();
			RoleData curRole = null;
			foreach (RoleData r in currentTeam)
			{
				if (null == r || null == r.cardListData)
				{
					continue;
				}
				if (r.cardListData.id == rd.cardListData.id)
				{
					curRole = r;
					break;
				}
			}
			if (null == curRole)
			{
				return null;
			}
			// The team member found, not the rd passed in, goes to the two-argument overload, with
			// the member's page used as the team index.
			int pageTeam = curRole.page;
			return GetNewRoleDataWithEquip(curRole, pageTeam);
		}
		/// <summary>
		/// 获取一个加上装备值之后的新的RoleData
		/// </summary>
		/// <param name="rd">role的基础数据</param>
		/// <param name="teamIdx">role的队伍页数</param>
		/// <returns></returns>
		public static RoleData GetNewRoleDataWithEquip(RoleData rd, int teamIdx)
		{
			return rd;
		}

		/// <summary>
		/// 重算role数据
		/// </summary>
		/// <param name="rd">role的基础数据</param>
		/// <param name="eData">装备的数据</param>
		public static void GetNewRoleDataWithEquip(RoleData rd, EquipData eData)
		{
			// Changes rd.cardListData in place, so calling it twice with the same equipment
			// applies the bonus twice. All percentages are applied and truncated first, and only
			// then are the flat values added. For example, ph_atk 200 with enhance 25 and flat 30
			// gives (int)(200 × 1.25) = 250, then 280. The truncation point differs from the ref
			// overload above, where the percent and flat parts are summed before one truncation.
			float scale = 0.01f;
			rd.cardListData.hp = (int)(rd.cardListData.hp * (eData.equip_List.hp_enhance * scale + 1f));
			rd.cardListData.mg_def = (int)(rd.cardListData.mg_def * (eData.equip_List.mg_def_enhance * scale + 1f));
			rd.cardListData.mg_atk = (int)(rd.cardListData.mg_atk * (eData.equip_List.mg_atk_enhance * scale + 1f));
			rd.cardListData.ph_atk = (int)(rd.cardListData.ph_atk * (eData.equip_List.ph_atk_enhance * scale + 1f));
			rd.cardListData.ph_def = (int)(rd.cardListData.ph_def * (eData.equip_List.ph_def_enhance * scale + 1f));
			rd.cardListData.hp += eData.equip_List.hp;
			rd.cardListData.mg_def += eData.equip_List.mg_def;
			rd.cardListData.mg_atk += eData.equip_List.mg_atk;
			rd.cardListData.ph_atk += eData.equip_List.ph_atk;
			rd.cardListData.ph_def += eData.equip_List.ph_def;
		}

		/// <summary>
		/// 累加卡牌额外属性 
		/// </summary>
		/// <param name="baseData"></param>
		/// <param name="proData"></param>
		public static void ProCardListBattleProperty(
		card_list_data baseData, card_list_data proData, bool isHero)
		{
			// isHero picks which group of fields is added into baseData: the plain stats, or the
			// am_ stats. proData is only read, and the other group in baseData is left unchanged.
			if (isHero)
			{
				baseData.hp += proData.hp;
				baseData.mg_def += proData.mg_def;
				baseData.mg_atk += proData.mg_atk;
				baseData.ph_atk += proData.ph_atk;
				baseData.ph_def += proData.ph_def;
			}
			else
			{
				baseData.am_hp += proData.am_hp;
				baseData.am_mg_def += proData.am_mg_def;
				baseData.am_mg_atk += proData.am_mg_atk;
				baseData.am_ph_atk += proData.am_ph_atk;
				baseData.am_ph_def += proData.am_ph_def;
			}
		}


		/// <summary>
		/// Cost = current level × build_consume_up + build_consume. It is computed in int and then
		/// widened to float. For example, level 3, per-level 20 and base 100 give 160. The level is
		/// read before any level-up, so it prices the step from the current level.
		/// </summary>
		public static float GetEquipStrengthenCost(EquipData eData)
		{
			float res;
			int level = eData.equip_List.level;
			int costPre = eData.equip_Info.build_consume_up;
			int costAfter = eData.equip_Info.build_consume;
			res = level * costPre + costAfter;
			return res;
		}

		/// <summary>
		/// 获取装备出售价格
		/// </summary>
		/// <param name="eData"></param>
		/// <returns></returns>
		public static float GetEquipmentSellValue(EquipData eData)
		{
			float res;
			/*
			 * sell =(lv * (lv+1) /2) * consumeup + consumedown
			 */
			int level = eData.equip_List.level;
			int costPre = eData.equip_Info.sell_consume_up;
			int costAfter = eData.equip_Info.sell_consume;
			// The triangular factor level × (level + 1) / 2 adds up the per-level sell value
			// across all levels reached. The integer division is exact because the product of two
			// consecutive integers is even. For example, level 4 gives 10, and with
			// sell_consume_up 5 and sell_consume 50 the price is 100. Level 0 gives just
			// sell_consume.
			res = (level * (level + 1) / 2) * costPre + costAfter;
			return res;
		}

		/// <summary>
		/// 刷新装备属性
		/// </summary>
		/// <param name="levelUp">装备等级增量</param>
		public static void FreshEquipmentData(EquipData eData, int levelUp)
		{
			// A null equipment triggers an assert and returns without changing anything.
			if (eData == null)
			{
				Logger.Assert(false, "data is null :  FreshEquipmentData!!");
				return;
			}
			// Each of the ten stats grows by its per-level increment from equip_Info times
			// levelUp, in place on eData. A negative levelUp subtracts the same amounts.
			eData.equip_List.hp += eData.equip_Info.hp_up * levelUp;
			eData.equip_List.mg_def += eData.equip_Info.mg_def_up * levelUp;
			eData.equip_List.mg_atk += eData.equip_Info.mg_atk_up * levelUp;
			eData.equip_List.ph_atk += eData.equip_Info.ph_atk_up * levelUp;
			eData.equip_List.ph_def += eData.equip_Info.ph_def_up * levelUp;
			eData.equip_List.hp_enhance += eData.equip_Info.hp_enhance_up * levelUp;
			eData.equip_List.mg_def_enhance += eData.equip_Info.mg_def_enhance_up * levelUp;
			eData.equip_List.mg_atk_enhance += eData.equip_Info.mg_atk_enhance_up * levelUp;
			eData.equip_List.ph_atk_enhance += eData.equip_Info.ph_atk_enhance_up * levelUp;
			eData.equip_List.ph_def_enhance += eData.equip_Info.ph_def_enhance_up * levelUp;

			// The level is raised last, but none of the stat updates above read the level, so the
			// order of these lines does not change the result.
			eData.equip_List.level += levelUp;
		}

		/// <summary>
		/// 根据当前装备属性和增量 获取下一级装备属性
		/// </summary>
		/// <param name="aData"></param>
		/// <param name="levelUp"></param>
		/// <returns></returns>
		public static EquipData GetNextEquipData(EquipData aData, int levelUp)
		{
			if (aData == null)
			{
				Logger.Assert(false, "data is null :  GetNextEquipData!!!");
				return null;
			}
			// Builds a fresh row so that aData is left unchanged. The arithmetic matches
			// FreshEquipmentData, but only these eleven fields of next.equip_List are set. The
			// rest keep the values of a new equipment_list_data.
			equipment_list_data data = new equipment_list_data();
			EquipData next = new EquipData(data, 2);
			next.equip_List.hp = aData.equip_List.hp + aData.equip_Info.hp_up * levelUp;
			next.equip_List.mg_def = aData.equip_List.mg_def + aData.equip_Info.mg_def_up * levelUp;
			next.equip_List.mg_atk = aData.equip_List.mg_atk + aData.equip_Info.mg_atk_up * levelUp;
			next.equip_List.ph_atk = aData.equip_List.ph_atk + aData.equip_Info.ph_atk_up * levelUp;
			next.equip_List.ph_def = aData.equip_List.ph_def + aData.equip_Info.ph_def_up * levelUp;
			next.equip_List.hp_enhance = aData.equip_List.hp_enhance + aData.equip_Info.hp_enhance_up * levelUp;
			next.equip_List.mg_def_enhance = aData.equip_List.mg_def_enhance + aData.equip_Info.mg_def_enhance_up * levelUp;
			next.equip_List.mg_atk_enhance = aData.equip_List.mg_atk_enhance + aData.equip_Info.mg_atk_enhance_up * levelUp;
			next.equip_List.ph_atk_enhance = aData.equip_List.ph_atk_enhance + aData.equip_Info.ph_atk_enhance_up * levelUp;
			next.equip_List.ph_def_enhance = aData.equip_List.ph_def_enhance + aData.equip_Info.ph_def_enhance_up * levelUp;
			next.equip_List.level = aData.equip_List.level + levelUp;
			// equip_Info and equipNet are assigned from aData rather than rebuilt, so the preview
			// shares them with the source equipment.
			next.equip_Info = aData.equip_Info;
			next.equipNet = aData.equipNet;
			return next;
		}

		/// <summary>
		/// 获得当前掉落品存在的所有关卡信息
		/// </summary>
		/// <param name="itemId"></param>
		/// <returns></returns>
		public static List<stage_info_data> GetStageDropItemInfo(int itemId)
		{
			// 加载数据库太占用cpu。现在改为一次加载以后缓存。

			if (LocalUserData.GetInstance().cardGet_StageId.ContainsKey(itemId))
				return LocalUserData.GetInstance().cardGet_StageId[itemId];
			// This code is reached only on a cache miss in cardGet_StageId for this itemId.
			List<stage_info_data> arr = new List<stage_info_data>();
			List<stage_info_data> infoList = null;
			List<int> addedId = new List<int>();
			stage_info_data data;
			// Queries the columns reward_item1 through reward_item{dropItemMaxCount} one at a
			// time. A stage that lists the item in several columns is added once, at the first
			// column that matches, because addedId holds the ids already taken. For example, a
			// stage with the item in both reward_item1 and reward_item3 enters at i = 1 only.
			for (int i = 1; i <= dropItemMaxCount; i++)
			{
				infoList = stage_info_api.GetDataByQuery(new string[] { "reward_item" + i }, 
					new string[] { "=" }, new string[] { itemId.ToString() });
				if (infoList == null || infoList.Count <= 0)
				{
					continue;
				}
				for (int j = 0, count = infoList.Count; j < count; j++)
				{
					data = infoList[j];
					if (!addedId.Contains(data.id))
					{
						addedId.Add(data.id);
						arr.Add(data);
					}
				}
			}

			// Only non-empty results are cached, so an item that drops from no stage runs every
			// column query again on each call. The cached list is the same instance that is
			// returned, so a caller that changes it also changes the cache.
			if (arr != null && arr.Count > 0)
				LocalUserData.GetInstance().cardGet_StageId.Add(itemId, arr);

			return arr;
		}

        public static List<stage_info_data> GetStageInfoByMapId(int map_id)
        {
            List<stage_info_data> arr;

            // The query result is returned as is, with no null or empty check here.
            arr = stage_info_api.GetDataByQuery(new string[] { "map_id" },
                    new string[] { "=" }, new string[] { map_id.ToString() });

           
            return arr;
        }

        //获取当前任务是否可以前往问关卡或者要塔
        public static bool ShowMissionGoTo(quest_info_data data)
        {
            // obj_type is read as a QuestType. The method returns true for three groups, the
            // gacha-count types, the easy and hard stage-finish types, and the hero evolve-count
            // types, and false for every other type.
            QuestType type = (QuestType)data.obj_type;
            //pull
            if (type == QuestType.eFreeGachaTimes || type == QuestType.eFaithGachaTimes || type == QuestType.eDiamondGachaTimes)
            {
                return true;
            }
            if (type == QuestType.eFinishEasyLevel || type == QuestType.eFinishEasyLevelTimes || type == QuestType.eFinishHardLevel || type == QuestType.eFinishHardLevelTimes)
            {
                return true;
            }
            if (type == QuestType.eFinishHeroBlueEvolveNum || type == QuestType.eFinishHeroGreenEvolveNum || type == QuestType.eFinishHeroPurpleEvolveNum)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 获得装备类型信息
        /// </summary>
        /// <param name="type">装备类型</param>
        /// <returns>信息文件</returns>
        public static bag_info_data GetEquipInfo(int type)
        {
            // Takes the first row whose bag_type equals type. An empty result makes equipInfo[0]
            // throw ArgumentOutOfRangeException.
            List<bag_info_data> equipInfo = bag_info_api.GetDataByQuery(new string[] { "bag_type" }, new string[] { "=" }, new string[] { Convert.ToString(type) });
            return equipInfo[0];
        }

        /// <summary>
        /// 根据id查询quest_info里的任务条件
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static quest_info_data GetAllQuestInfoById(int id)
        {
            List<quest_info_data> questInfo = null;
            questInfo = quest_info_api.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { Convert.ToString(id) });
            // Logger.Assert's bool result decides the branch: when it reports failure for an empty
            // result, the method returns null instead of indexing the list.
            if (!Logger.Assert(questInfo.Count > 0, "error! search table[quest_info] failed, id=" + id))
            {
                return null;
            }
            return questInfo[0];
        }


        /// <summary>
        /// 根据id查询日常任务quest_info里的任务条件
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static daily_reward_info_data GetAllDailyQuestInfoById(int id)
        {
            List<daily_reward_info_data> questInfo = null;
            // Same pattern as GetAllQuestInfoById, but on the daily_reward_info table.
            questInfo = daily_reward_info_api.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { Convert.ToString(id) });
            if (!Logger.Assert(questInfo.Count > 0, "error! search table[daily_reward_info] failed, id=" + id))
            {
                return null;
            }
            return questInfo[0];
        }


        #region 新任务体系

        /// <summary>
        /// 判断是否有任务完成，使用此代码的地方有成就，有红点，蛋图标GoTo动态变化。
        /// </summary>
        /// <returns></returns>
        public static bool MissionDone()
        {
            // Returns true at the first mission that is both unlocked (open_level no higher than
            // the user's level) and done. A done mission above the user's level is ignored, and an
            // empty list gives false.
            if (LocalUserData.GetInstance().missions.Count > 0)
            {
                foreach (MissionData data in LocalUserData.GetInstance().missions)
                {
                    int open_level = data.data.open_level;
                    if (open_level > LocalUserData.GetInstance().userListData.level)
                    {
                        continue;
                    }
                    if (data.done)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 判断任务是否完成的方法
        /// </summary>
        /// <returns>true表示已完成</returns>
        public static bool MissionDone(MissionData data)
        {
            int done = data.mission.done;

            // need_count decides the target. With 0, done must reach obj_length. With 1, done must
            // reach obj_num. Any other need_count value counts as not finished. For example,
            // need_count 0, obj_length 3 and done 2 gives false, and done 3 gives true.
            if (data.data.need_count == 0 && done >= data.data.obj_length)
            {
                //针对quest_info_data而言，必须要满足所有任务都完成才算完成
                return true;
            }
            if (data.data.need_count == 1 && done >= data.data.obj_num)
            {
                //针对quest_info_data而言，必须要满足任意一个任务都完成才算完成
                return true;
            }
            //其余不符合条件的就为未完成
            return false;
        }

        /// <summary>
        /// 判断是否有Daily任务完成，使用此代码的地方成就图标，成就图标GoTo，蛋活动数据
        ///  使用的此代码的继续需要，需要有些特殊处理的需要使用DailyMissionDone（DailyMissionData data）这个函数
        /// </summary>
        /// <returns></returns>
        public static int DailyMissionDone()
        {
            // Returns a count rather than a bool: the number of unlocked daily missions flagged
            // done. Missions above the user's level are not counted.
            int ret = 0;
            if (LocalUserData.GetInstance().dailyMissions.Count > 0)
            {
                foreach (DailyMissionData data in LocalUserData.GetInstance().dailyMissions)
                {
                    int open_level = data.data.open_level;
                    if (open_level > LocalUserData.GetInstance().userListData.level)
                    {
                        continue;
                    }
                    // The row with id 30 is left out of the count while its mission.done is 0.
                    if (data.data.id == 30 && data.mission.done == 0)
                    {
                        continue;
                    }
                    if (data.done)
                    {
                        ret++;
                        continue;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// 判断Daily任务是否完成的方法
        /// </summary>
        /// <returns>true表示已完成</returns>
        public static bool DailyMissionDone(DailyMissionData data)
        {
            // A null wrapper, or a null table row, triggers an assert and counts as not done.
            if (data == null ||data.data == null)
            {
                Logger.Assert(false, "Error:DailyMissionData data is null");
                return false;
            }

            int done = data.mission.done;

            // A mission is done once its progress reaches obj_num. For example, done 5 with
            // obj_num 5 gives true.
            if (done >= data.data.obj_num)
            {
                return true;
            }

            // The row with id 30 is reported as done whatever its progress is.
            if (data.data.id == 30)
                return true;

            return false;
        }


        #endregion

        /// <summary>
        /// 判断玩家是否拥有可用于编队的卡片
        /// </summary>
        /// <param name="cardListId">卡片数据库id</param>
        /// <returns></returns>
        public static bool IsCardUseableForFrm(int cardListId)
        {
            // A card counts as usable only if it is in roleDatasDic, its entry is not null, and
            // its has_card is not 0. Each failure logs its own error. A role whose cardListData is
            // null passes the last check and counts as usable.
            if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(cardListId))
            {
                Logger.LogError(" player haven't the card with id :" + cardListId);
                return false;
            }
            RoleData role = LocalUserData.GetInstance().roleDatasDic[cardListId];
            if (role == null)
            {
                Logger.LogError(" player's card with id :" + cardListId + " is Null!");
                return false;
            }
            if (role.cardListData != null && role.cardListData.has_card == 0)
            {
                Logger.LogError(" player's card with id :" + cardListId + " is CardSoul!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// <para>根据士兵卡id找到对应这个卡的角色卡数据库id或者花数据库id</para>
        /// <para>card_id == -1 指定的表格内没有要查询的id</para>
        /// </summary>
        /// <param name="solCardId"></param>
        /// <returns></returns>
        public static int GetSoldierAllCardId(int solCardId)
        {
            // Matches rows with card_type 3 and the given army_id, and returns the first row's
            // card_id. With no match it asserts and returns -1.
            List<all_cards_info_data> infoList = all_cards_info_api.GetDataByQuery(
                new string[] { "card_type", "army_id" },
                new string[] { "=", "=" }, new string[] { "" + 3, "" + solCardId });
            if (infoList == null || infoList.Count <= 0)
            {
                Logger.Assert(false, " allCardInfos not found for army_id : " + solCardId);
                return -1;
            }
            return infoList[0].card_id;
        }
        /// <summary>
        /// <para>根据兵卡（全的，不是玩家数据库的），找到兵卡对应士兵卡的ID</para>
        /// <para>card_id == -1 指定的表格内没有要查询的id</para>
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public static int GetSoldierRoleIdByAllCardId(int cardId)
        {
            // Looks the card up by card id and returns its army_id, or -1 after logging when no
            // row exists.
            all_cards_info_data infoData = GetAllCardsInfoById(cardId);
            if (infoData == null)
            {
                Logger.LogError(" allcard_info not found card_id:" + cardId);
                return -1;
            }
            return infoData.army_id;
        }

        /// <summary>
        /// 根据玩家等级获取玩家点数上限
        /// </summary>
        /// <param name="userLv"></param>
        /// <returns></returns>
        public static int GetUserPowerLimit(int userLv)
        {
            // A user level with no row gives a limit of 0 rather than an error.
            user_level_info_data userInfo = user_level_info_api.GetDataById(userLv);
            if (userInfo == null)
            {
                return 0;
            }
            return userInfo.energy;
        }


        public static map_info_data GetMapInfo(int map_id, int difficulty)
        {
            List<map_info_data> arr;
            // Both map_id and difficulty must match. The first matching row is returned, or null
            // when none does.
            arr = map_info_api.GetDataByQuery(
                  new string[] { "map_id", "difficulty" },
                  new string[] { "=", "=" }, new string[] { map_id.ToString(), difficulty.ToString() });

            if (arr == null || arr.Count <= 0)
            {

                return null;
            }
            else
            {
                map_info_data cur = arr[0];
                return cur;
            }
        }


        /// <summary>
        /// <para>修改邮件文字</para>
        /// </summary>
        /// <param name="_data"></param>
        public static void UpdateMailText(Mail _data)
        {
            int mailType = _data.mail.type;

            if (mailType == 1)
            {
                return;
            }
        }

        /// <summary>
        /// 当前任务有几个奖励
        /// </summary>
        /// <param name="_data"></param>
        /// <returns></returns>
        public static int MissionHowManyGifts(quest_activity_info_data _data)
        {
            // This overload and the two below all pass the row's four reward ids to the int
            // overload.
            return MissionHowManyGifts(_data.id1, _data.id2, _data.id3, _data.id4);
        }

        public static int MissionHowManyGifts(DailyMissionData _data)
        {
            return MissionHowManyGifts(_data.data.id1, _data.data.id2, _data.data.id3, _data.data.id4);
        }

        public static int MissionHowManyGifts(MissionData _data)
        {
            return MissionHowManyGifts(_data.data.id1, _data.data.id2, _data.data.id3, _data.data.id4);
        }

        /// <summary>
        /// Counts how many of the four reward ids are positive, so 0 and negative ids both mean an
        /// empty slot. For example, ids 101, 0, 205 and -1 give 2.
        /// </summary>
        public static int MissionHowManyGifts(int id1, int id2, int id3, int id4)
        {
            int count = 0;
            if (id1 > 0)
                count++;
            if (id2 > 0)
                count++;
            if (id3 > 0)
                count++;
            if (id4 > 0)
                count++;
            return count;
        }

        //-------- card ZerozeroSoul
        /// <summary>
        /// <para>拿到skillSuil的数据列表</para>
        /// </summary>
        /// <param name="souls_output"></param>
        /// <param name="souls_input"></param>
        public static void GetZeroSoulCards(ref List<CardZeroSoulUserData> souls_output, List<RoleData> souls_input)
        {
            // The output list is cleared first, so a list reused across calls holds only this
            // call's results. The list must not be null.
            souls_output.Clear();

            //1.获取当前service数据库soulcards数据

            int type;
            type = 1;

            // Candidates are all rows with card_type 1.
            List<all_cards_info_data> allcard = all_cards_info_api.GetDataByQuery(new string[] { "card_type" },
                                   new string[] { "=" }, new string[] { type.ToString() });

            foreach (all_cards_info_data data in allcard)
            {
                bool isOwn = false;

                // Each candidate is checked against every owned role by card_id, so the work grows
                // as candidates × owned roles. The candidates kept are rows that are not owned,
                // have a non-zero hero_id and have available equal to 1.
                foreach (RoleData input in souls_input)
                {
                    if (input.cardListData.card_id == data.card_id)
                    {
                        isOwn = true;
                        break;
                    }
                }

                if (isOwn)
                    continue;
                if (data.hero_id == 0)
                    continue;
                if (data.available != 1)
                    continue;
                CardZeroSoulUserData item = new CardZeroSoulUserData();
                item._data = data;
                souls_output.Add(item);
            }

            // Sorted with SortCardZeroSouls: ascending by num, then by suits.
            if (souls_output.Count > 0)
                souls_output.Sort(SortCardZeroSouls);
        }

        /// <summary>
        /// Orders by num ascending, and breaks ties by suits ascending. For example, (num 2, suits
        /// 5) comes before (num 3, suits 1), and (2, 1) comes before (2, 5). List.Sort is not
        /// stable, so entries equal on both fields may end up in any order.
        /// </summary>
        public static int SortCardZeroSouls(CardZeroSoulUserData a, CardZeroSoulUserData b)
        {
            int aa = a._data.num;
            int bb = b._data.num;
            if (aa > bb)
                return 1;
            else if (aa < bb)
                return -1;

            if (a._data.suits > b._data.suits)
                return 1;
            else if (a._data.suits < b._data.suits)
                return -1;
            return 0;
        }

        //-------- 新手阶段 ---------
        /// <summary>
        /// 是否解锁
        /// </summary>
        /// <param name="guide_id"></param>
        /// <param name="player_level"></param>
        /// <returns></returns>
        public static bool IsNewbieIDUnlock(int guide_id, int player_level)
        {
            // GetLevelByGuideID returns -1 when the guide id has no row, and -1 is not above any
            // non-negative player level. Such guide ids therefore count as unlocked.
            if (GetLevelByGuideID(guide_id) <= player_level)
            {
                return true;
            }

            return false;
        }


        //-------- 解锁时弹出框查表 ----------
        public static List<feature_unlock_info_data> GetNewFeatureByLevel(int level)
        {
            // Rows unlocked by level share the unlock_level column with stage unlocks. unlock_type
            // tells the two kinds apart.
            List<feature_unlock_info_data> infos = feature_unlock_info_api.GetDataByQuery(
                   new string[] { "unlock_type", "unlock_level" },
                   new string[] { "=", "=" }, new string[] { ((int)FeatureType.eByLevel).ToString(), level.ToString() }
            );
            return infos;
        }

        //-------- 解锁时弹出框查表 ----------
        public static List<feature_unlock_info_data> GetNewFeatureByStage(int stageID)
        {
            // For stage unlocks, the stage id is matched against the same unlock_level column.
            List<feature_unlock_info_data> infos = feature_unlock_info_api.GetDataByQuery(
                   new string[] { "unlock_type", "unlock_level" },
                   new string[] { "=", "=" }, new string[] { ((int)FeatureType.eByStage).ToString(), stageID.ToString() }
            );
            return infos;
        }

        public static feature_unlock_info_data GetUnlockInfoByGuideID(int guide_id)
        {
            // guide_id is matched against the unlock_type column, and the first row is returned.
            // An empty result makes infos[0] throw.
            List<feature_unlock_info_data> infos = feature_unlock_info_api.GetDataByQuery(
                new string[] { "unlock_type" },
                new string[] { "=" },
                new string[] { guide_id.ToString() }
                );

            return infos[0];
        }

        public static int GetLevelByGuideID(int guide_id)
        {
            // Same query as GetUnlockInfoByGuideID, but an empty or null result gives -1 instead
            // of throwing.
            List<feature_unlock_info_data> infos = feature_unlock_info_api.GetDataByQuery(
                new string[] { "unlock_type" },
                new string[] { "=" },
                new string[] { guide_id.ToString() }
                );
            if (infos == null || infos.Count <= 0)
                return -1;

            return infos[0].unlock_level;
        }

        //-------- 解锁时弹出框的id ----------
        public static EHomeFeature GetNewFeature(int num)
        {
            // Considers only the first row at this unlock_level. It returns eNone when there is no
            // row or when that row's msg_levelup is 0, and otherwise the row id cast to
            // EHomeFeature. Use GetNewFeatures to get every row at the level.
            List<feature_unlock_info_data> infos = feature_unlock_info_api.GetDataByQuery(
                   new string[] { "unlock_level" },
                   new string[] { "=" },
                   new string[] { num.ToString() }
                   );
            //如果数据为空
            if (null == infos ||
                0 >= infos.Count)
            {
                return EHomeFeature.eNone;
            }
            if (infos[0].msg_levelup == 0)
            {
                //这个id的等级信息没用
                return EHomeFeature.eNone;
            }
            return (EHomeFeature)infos[0].id;
        }

        public static void GetNewFeatures(int num, ref List<EHomeFeature> list)
        {
            // Appends to list without clearing it, so the caller owns the list's earlier contents
            // and must pass a non-null list.
            List<feature_unlock_info_data> infos = feature_unlock_info_api.GetDataByQuery(
                   new string[] { "unlock_level" },
                   new string[] { "=" },
                   new string[] { num.ToString() }
                   );
            //如果数据为空
            if (null == infos ||
                0 >= infos.Count)
            {
                return;
            }

            foreach (feature_unlock_info_data d in infos)
            {
                if (d.msg_levelup == 0)
                {
                    //这个id的等级信息没用
                    continue;
                }

                //判断是否first_click
                if (LocalUserData.GetInstance().first_click_btn.Count > d.id - 1 && d.id > 0 &&
                    LocalUserData.GetInstance().first_click_btn[d.id - 1] == 1)
                {
                    continue;
                }
                list.Add((EHomeFeature)d.id);
            }
        }

        public static skill_active_info_data_Extend
			GetSkillActiveInfoData_Extend(RoleData rd, skill_active_info_data aSkillData)
        {
            // Builds the skill's values at the role's current star count, using the three
            // star-based getters.
            skill_active_info_data_Extend sExdata = new skill_active_info_data_Extend();
            sExdata.skillData = aSkillData;
            int currStarCount = rd.cardListData.star;
            sExdata.skill_point = GetActiveSkillCurSkillPoint(sExdata.skillData, currStarCount);
            sExdata.effect_num = GetActiveSKillCurSKillEffectNum(sExdata.skillData, currStarCount);
            sExdata.Duration = GetActiveSKillCurSKillDuration(sExdata.skillData, currStarCount);
            
            // skill_atk_type 2 scales from magic attack, and any other type from physical attack.
            float attackValue = aSkillData.skill_atk_type == 2 ? rd.cardListData.mg_atk : rd.cardListData.ph_atk;
            // atk = attack × effect_num% × harm_num%, truncated. For example, attack 500,
            // effect_num 150 and harm_num 80 give 500 × 1.5 × 0.8 = 600.
            sExdata.atk = (int)(attackValue * sExdata.effect_num * 0.01f * sExdata.harm_num * 0.01f);
            return sExdata;
        }

        public static skill_active_info_data_Extend
			GetSkillActiveInfoData_ExtendNext(RoleData rd, skill_active_info_data aSkillData)
        {
            skill_active_info_data_Extend sExdata = new skill_active_info_data_Extend();
            sExdata.skillData = aSkillData;
            // Same as GetSkillActiveInfoData_Extend, but at one star above the current count, to
            // preview the next star. No upper limit on stars is checked here.
            int currStarCount = rd.cardListData.star + 1;
            sExdata.skill_point = GetActiveSkillCurSkillPoint(sExdata.skillData, currStarCount);
            sExdata.effect_num = GetActiveSKillCurSKillEffectNum(sExdata.skillData, currStarCount);
            sExdata.Duration = GetActiveSKillCurSKillDuration(sExdata.skillData, currStarCount);

            float attackValue = aSkillData.skill_atk_type == 2 ? rd.cardListData.mg_atk : rd.cardListData.ph_atk;
            sExdata.atk = (int)(attackValue * sExdata.effect_num * 0.01f * sExdata.harm_num * 0.01f);
            return sExdata;
        }

        public static ELogicErrorCode GetPvpStageRefreshMoney(StageListData stageData, out int amount, out EMoneyType moneyType)
        {
            // The outputs are reset first, so a failed lookup leaves amount 0 and eNone alongside
            // eDataError.
            amount = 0;
            moneyType = EMoneyType.eNone;

            int refTimes = stageData.pvpStageListData.refresh_times;

            // The price row is keyed by the next refresh number, refresh_times + 1. For example,
            // after 2 refreshes the third refresh's price is looked up at obj 3.
            List<spend_info_data> spend = spend_info_api.GetDataByQuery(
                new string[] { "type", "obj" },
                new string[] { "=", "=" },
                new string[] { ((int)ESpendSysType.ePvpMap).ToString(), (refTimes + 1).ToString() }
                );
            if (!Logger.Assert(!(null == spend || spend.Count <= 0),
                "error! spend_info not found type=" + ESpendSysType.ePvpMap + " obj=" + (refTimes + 1)))
            {
                return ELogicErrorCode.eDataError;
            }
            spend_info_data s = spend[0];
            amount = s.item_num;
            moneyType = (EMoneyType)s.item_type;

            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// Keeps only the amount, and drops the money type and result code.
        /// </summary>
        public static int GetPvpStageOutcome(StageListData stageData)
        {
            int amount = 0;
            EMoneyType moneyType = EMoneyType.eNone;

            GetPvpStageOutcome(stageData, out amount, out moneyType);
            return amount;

        }

        public static ELogicErrorCode GetPvpStageOutcome(StageListData stageData, out int amount, out EMoneyType moneyType)
        {
            // Money type comes from output_type. Types other than gold and diamond map to eNone.
            moneyType = StageOutputType2MoneyType((EStageOutputType)stageData.stageInfoData.output_type);
            int savedOutcome = stageData.pvpStageListData.outcome;
            int refillDuration = stageData.pvpStageListData.refill_duration;
            int outputNum = stageData.stageInfoData.output_num;
            int outputNumPeriod = stageData.stageInfoData.output_period;
            float currentTime = Clock.GetInstance().GetRealtimeSinceStartup();
            // Elapsed seconds are counted from outcomeStartTime on the same startup-relative
            // clock, truncated to int.
            int DeltaTime = (int)(currentTime - stageData.outcomeStartTime);
            // Completed periods = (elapsed + refill_duration) / (output_period × 60), using
            // integer division so partial periods are dropped. Each period adds output_num to the
            // saved outcome. For example, saved 100, refill 120 s, period 10 min (600 s), elapsed
            // 1000 s and output_num 50 give 1120 / 600 = 1 period, so 150. An output_period of 0
            // throws DivideByZeroException.
            int pvpStageOutCurrPeriod = savedOutcome + (DeltaTime + refillDuration) / (outputNumPeriod * 60) * outputNum;
            // Clamped to output_capacity. For example, with capacity 120 the 150 above becomes
            // 120.
            pvpStageOutCurrPeriod = (pvpStageOutCurrPeriod > stageData.stageInfoData.output_capacity) ?
                stageData.stageInfoData.output_capacity : pvpStageOutCurrPeriod;

            // The capped amount then goes through IndulgeFactory's ChangeWithIndulge. This path
            // always returns eSucceed.
            amount = (int)IndulgeFactory.GetInstance().ChangeWithIndulge(pvpStageOutCurrPeriod);
            return ELogicErrorCode.eSucceed;
        }

        public static int GetOutcomeRemainTime(StageListData stageData)
        {
            // While any output is waiting, the remaining time is 0.
            if (GetPvpStageOutcome(stageData) > 0)
            {
                return 0;
            }
            int outputPeriod = stageData.stageInfoData.output_period * 60;
            // Remaining seconds = period − (refill_duration + elapsed), floored at 0. For example,
            // period 10 min (600 s), refill 120 s and elapsed 300 s give 180 s.
            int remainTime = outputPeriod - (stageData.pvpStageListData.refill_duration +
                ((int)Clock.GetInstance().GetRealtimeSinceStartup() - stageData.outcomeStartTime));
            if (remainTime < 0)
            {
                remainTime = 0;
            }
            return remainTime;
        }

        public static EMoneyType StageOutputType2MoneyType(EStageOutputType srcType)
        {
            EMoneyType mType = EMoneyType.eNone;
            // Only gold and diamond have counterparts. Every other output type gives eNone.
            switch (srcType)
            {
                case EStageOutputType.eGold:
                    mType = EMoneyType.eGold;
                    break;
                case EStageOutputType.eDiamond:
                    mType = EMoneyType.eDiamond;
                    break;
                default:
                    break;
            }
            return mType;
        }

        /// <summary>
        /// Keeps only the raidable amount, and drops the money type and result code.
        /// </summary>
        public static int GetPvpStageCanBeRaid(StageListData stageData)
        {
            int amount = 0;
            EMoneyType moneyType = EMoneyType.eNone;
            GetPvpStageCanBeRaid(stageData, out amount, out moneyType);
            return amount;
        }

        /// <summary>
        /// 当前副本是否能进行掠夺
        /// </summary>
        /// <param name="moneyType">掠夺的产物的类型</param>
        /// <param name="amount">被掠夺的产物</param>
        /// <returns>如果有任何错误：结果为Zero，其他都为当前能被掠夺的产物</returns>
        public static ELogicErrorCode GetPvpStageCanBeRaid(StageListData stageData, out int amount, out EMoneyType moneyType)
        {
            amount = 0;
            moneyType = EMoneyType.eNone;
            int outcomeTotalAmount = 0;
            // A failure from GetPvpStageOutcome is passed straight back, with amount still 0.
            ELogicErrorCode rs = GetPvpStageOutcome(stageData, out outcomeTotalAmount, out moneyType);
            if (rs != ELogicErrorCode.eSucceed)
            {
                return rs;
            }
            // The raid ratios come from the mine_config_info row with id 1. If that row is
            // missing, the method asserts and returns eDataError.
            mine_config_info_data mineData = mine_config_info_api.GetDataById(1);
            if (mineData == null)
            {
                Logger.Assert(false, "error! mine_config_info no data found!");
                return ELogicErrorCode.eDataError;
            }
            int getRatio = 0;
            // Only gold and diamond have a ratio. Any other money type keeps getRatio at 0, so
            // nothing is raidable.
            switch (moneyType)
            {
                case EMoneyType.eGold:
                    getRatio = mineData.gold_get_ratio;
                    break;
                case EMoneyType.eDiamond:
                    getRatio = mineData.diamond_get_ratio;
                    break;
                default:
                    break;
            }
            // Raidable = outcome × ratio / 100, truncated. For example, 150 gold at ratio 30 gives
            // 45.
            int canBeRaidGold = (int)((float)outcomeTotalAmount *
                (float)getRatio / 100f);
            amount = canBeRaidGold;
            return ELogicErrorCode.eSucceed;
        }

        public static ELogicErrorCode GetPvpStageAllOutcome(out int outcomeGold, out int outcomeGem)
        {
            outcomeGold = 0;
            outcomeGem = 0;
            // Only stages whose status is eOccupy add to the totals, and each adds its outcome
            // under its money type. The per-stage result code is not checked.
            List<StageListData> stageList = LocalUserData.GetInstance().GetPvpStageArray();
            for (int i = 0, count = stageList.Count; i < count; i++)
            {
                StageListData stageData = stageList[i];
                if (stageData.pvpStageListData.status != (int)EPvpStageStatusMentioned.eOccupy)
                {
                    continue;
                }
                int outputNum = 0;
                EMoneyType type = EMoneyType.eNone;
                GetPvpStageOutcome(stageList[i], out outputNum, out type);
                switch (type)
                {
                    case EMoneyType.eGold:
                        outcomeGold = outcomeGold + outputNum;
                        break;
                    case EMoneyType.eDiamond:
                        outcomeGem = outcomeGem + outputNum;
                        break;
                    default:
                        break;
                }
            }
            return ELogicErrorCode.eSucceed;
        }

        public static feature_unlock_info_data GetUnlockInfo(int num)
        {
            // First row at this unlock_level, or null when there is none.
            List<feature_unlock_info_data> infos =
                feature_unlock_info_api.GetDataByQuery(
                   new string[] { "unlock_level" },
                   new string[] { "=" },
                   new string[] { num.ToString() });

            if (null == infos || infos.Count == 0)
                return null;

            return infos[0];
        }

        public static int GetGuideIDByUnlockLevel(int level)
        {
            // Matches on guide_unlock_level and returns that row's guide_step, or 0 when no row
            // matches.
            List<feature_unlock_info_data> infos =
                feature_unlock_info_api.GetDataByQuery(new string[] { "guide_unlock_level" },
                new string[] { "=" },
                new string[] { level.ToString() });

            if (infos == null || infos.Count <= 0)
                return 0;

            return infos[0].guide_step;
        }

        /// <summary>
        /// 函数是用来获得解锁功能的等级，这个in_battle本次训练先不用
        /// </summary>
        /// <param name="id">功能枚举或者说是解锁Id</param>
        /// <returns>等级</returns>
        public static int GetLevelByID(int id)
        {
            // Takes the first row with this id. An empty result makes infos[0] throw.
            List<feature_unlock_info_data> infos = feature_unlock_info_api.GetDataByQuery(
                new string[] { "id" },
                new string[] { "=" },
                new string[] { id.ToString() });

            return infos[0].unlock_level;
        }

        public static int GetMsgByID(int id)
        {
            // Same lookup as GetLevelByID, but returns the row's msg field.
            List<feature_unlock_info_data> infos = feature_unlock_info_api.GetDataByQuery(
                new string[] { "id" },
                new string[] { "=" },
                new string[] { id.ToString() });

            return infos[0].msg;
        }
	}
}

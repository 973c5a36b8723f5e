/*
 * Keeps the client's in-memory copy of one player's state: stages, cards, formations, skills,
 * missions, arena and PVP data, mail and login tokens. It is a lazily created singleton reached
 * through GetInstance. Network handlers pass server message objects to the Net*, Update* and Add*
 * methods, which copy them into table-row types and store them in paired list and dictionary
 * containers keyed by id; many of these methods then send an event through IEventFactory so
 * listeners can refresh. PVE progress goes through AddPveStage into myPveStages and the per-map
 * totalStageDict, and a first clear or a level-up calls GenNewPveStage, which asks IGameMapFactory
 * for the next stage and adds it with default progress. Standalone mode fills the same containers
 * from local data tables through LoadDataForStandAlone and loadCacheByDB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Scene;
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;
using Welvavex.Logic.Formation;
using Welvavex.Logic.CoDef;
using Logger = Welvavex.Base.Util.Logger;
using Debug = UnityEngine.Debug;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Singleton store of the current player's data. The containers are public fields that other
    /// code reads directly, while writes mostly go through the methods below so that paired lists
    /// and dictionaries stay in step.
    /// </summary>
    public class LocalUserData 
    {
        /// <summary>
        /// Private so that the only instances are the ones GetInstance creates, and GetInstance
        /// also runs init on each of them.
        /// </summary>
        private LocalUserData() {}
        
        /// <summary>
        /// Set by GetInstance on its first call and reset to null by Clear, so the next GetInstance
        /// builds a fresh object with empty containers.
        /// </summary>
        private static LocalUserData instance =null;

        //充值金额
        public int gem_top_up = 0;
        /// <summary>
        /// Stored as given by SetEnteyInfo; nothing here reads its fields.
        /// </summary>
        public entryInfo currEntryInfo;
        /// <summary>
        /// Stored by SetGameConfig, which also starts the marquee.
        /// </summary>
        public gameConfig currGameConfig;
        /// <summary>
        /// Written only by NetUpdateIsExChangeGiftOpen, where a server value of 0 maps to true, and
        /// read through IsExChangeGiftOpen.
        /// </summary>
        private bool isExChangeGiftOpen= false;
        //充值成功 保存 购买信息
        public void UpdataPurchaseInfo(purchaseInfo info)
        {
            // A null purchase leaves gem_top_up unchanged. Otherwise the amount is overwritten
            // with the diamonds of this purchase and is not added to the earlier value.
            if (info != null)
            {
                gem_top_up = info.diamonds;
            }
        }

        //use for story_battle
        public int cur_level = 0;
        /// <summary>
        /// Holds whatever side a caller assigns; no method in this class sets or reads it.
        /// </summary>
        public EPlayerSide localPlayerSide;

        /// <summary>
        /// Home features unlocked by level-ups in NetUpdata_Meta or by first stage clears in
        /// NeedGenNewPveStage are appended here. Nothing in this class removes entries.
        /// </summary>
        public List<EHomeFeature> NEW_FEATURE_LIST = new List<EHomeFeature>();
        /// <summary>
        /// Captured when the singleton is constructed and replaceable through mPlayerPackageData.
        /// ClearCurUserInfo shuts down the package data through PlayerPackageData.GetInstance, not
        /// through this field.
        /// </summary>
        private PlayerPackageData playerPackageData = PlayerPackageData.GetInstance();
        private EUserLoginState curUserLogionState = EUserLoginState.eNetWork;

        private activationAward _actAward = new activationAward();
        //装备的装备名
        public List<EquipData> _equipTreaList = new List<EquipData>();

        /// <summary>
        /// Exposed through serverTime; starts as the string "0" until a caller sets it.
        /// </summary>
        private string _serverTime = "0";

        /// <summary>
        /// Created on first read of GameActInstance. It lives as long as this object and is dropped
        /// together with it by Clear.
        /// </summary>
        private GActData.GameActData mGameActInstance = null;

        //global var
        public int currentStageid;
        public int curStageMapId;

        public const int DayWipeId = 30;
        private StageListData unBlockBranchStage;
        public bool hasLevelUp = false;
        /// <summary>
        /// Filled on the first NetUpdateSysNotice call with the GameNoticeData singleton.
        /// </summary>
        private GameNoticeData gameNoticeData = null;
        //  用于戏推送的 nextstage id
        public int nextStageId = 0;

        /// <summary>
        /// Login progress: LoginSucceed sets it to eLoginAlready, EntrySucceed to eEntryAlready,
        /// and UserLogOut back to eWaiting.
        /// </summary>
        public ELoginState eUserLoginState;

        /// <summary>
        /// Keyed by mission id and kept in step with missions by AddMission and ClearMission. The
        /// list keeps server order for display, and the dictionary serves lookups and the duplicate
        /// check.
        /// </summary>
        public Dictionary<int, MissionData> missionsDic = new Dictionary<int, MissionData>();
        public List<MissionData> missions = new List<MissionData>();
        /// <summary>
        /// Same pairing as the mission containers, kept in step by AddDailyMission and
        /// ClearDailyMission.
        /// </summary>
        public Dictionary<int, DailyMissionData> dailyMissionsDic = new Dictionary<int, DailyMissionData>();
        public List<DailyMissionData> dailyMissions = new List<DailyMissionData>();
        //活动日常key活动ID 抵玩法
        public Dictionary<int, ActivityQuestData> ActivityQuestsDic = new Dictionary<int, ActivityQuestData>();

        /// <summary>
        /// Replaced wholesale by AddItems on each call.
        /// </summary>
        public List<itemInfo> items = new List<itemInfo>();
        /// <summary>
        /// Shop prices and buy counters copied field by field in UpdateShopStatus.
        /// </summary>
        public GoodData good = new GoodData();

        /// <summary>
        /// PVP history records in display order; intelligenceListsDic indexes the same objects by
        /// history id.
        /// </summary>
        public List<IntelligenceData> intelligenceLists = new List<IntelligenceData>();
        public Dictionary<int, IntelligenceData> intelligenceListsDic = new Dictionary<int, IntelligenceData>();
        /// <summary>
        /// Filled by AddCardData, with cardListsDic indexing the same wrappers by card instance id.
        /// </summary>
        public List<CardListData> cardLists = new List<CardListData>();
        public Dictionary<int, CardListData> cardListsDic = new Dictionary<int, CardListData>();
        /// <summary>
        /// Owned cards as RoleData. roleDatasDic indexes the same objects by card instance id, and
        /// every AddRoleData overload writes both containers.
        /// </summary>
        public List<RoleData> roleDatas = new List<RoleData>();
        public Dictionary<int, RoleData> roleDatasDic = new Dictionary<int, RoleData>();

        /// <summary>
        /// Declared here but not written by any method of this class.
        /// </summary>
        public Dictionary<int, RoleListData> roleListDatasDic = new Dictionary<int, RoleListData>();
        /// <summary>
        /// Rune stacks keyed by rune id; AddRuneListData either adds to or overwrites the count.
        /// </summary>
        public Dictionary<int, RuneListData> runeListDatasDic = new Dictionary<int, RuneListData>();
        /// <summary>
        /// Soldier card counts keyed by id, upserted by AddArmyData.
        /// </summary>
        public Dictionary<int, SoldierCardData> armyCardDatasDic = new Dictionary<int, SoldierCardData>();
        public BattleDataCommon battleDataCommon = new BattleDataCommon();

        /// <summary>
        /// Outer key is a form id such as ATK_FORM_ID or DEF_FORM_ID; inner key is the slot idx of
        /// a form_list_data row. AddFormData replaces whatever sits in a slot.
        /// </summary>
        public Dictionary<int, Dictionary<int, FormListData>> formDatasDic = new Dictionary<int, Dictionary<int, FormListData>>();
        /// <summary>
        /// Player buildings keyed by building id; server data is always stored under
        /// PLAYER_BUILDING_ID.
        /// </summary>
        public Dictionary<int, BuildingData> buildingDatasDic = new Dictionary<int, BuildingData>();

        /// <summary>
        /// Skill wrappers in insertion order; skillListDic indexes them by skill id, which the
        /// server path sets from skill_type.
        /// </summary>
        public List<SkillListData> skillLists = new List<SkillListData>();
        public Dictionary<int, SkillListData> skillListDic = new Dictionary<int, SkillListData>();
        public SkillListData passiveSkill = new SkillListData();  // 被动技能（1个）
        public PassiveSkill newPassiveSkill = new PassiveSkill();  // 被动技能（1个)

        /// <summary>
        /// FormPosHasHero reads only the form stored under this id.
        /// </summary>
        public const int ATK_FORM_ID = 1;
        public const int DEF_FORM_ID = 2;
        /// <summary>
        /// Two player formations exist, attack and defence, matching ATK_FORM_ID and DEF_FORM_ID.
        /// </summary>
        public const int USER_FORM_COUNT = 2;
        public const int DOTT_FORM_ID = 1;

        //NetPvpInfo
        public List<PvpRoleData> pvpRoleDatas = new List<PvpRoleData>();
        /// <summary>
        /// Opponent cards keyed by card id. AddPvpRoleData keeps the first entry for an id, and
        /// ClearPvpInfo empties this map together with its list.
        /// </summary>
        public Dictionary<int, PvpRoleData> pvpRoleDatasDic = new Dictionary<int, PvpRoleData>();
        /// <summary>
        /// Holds at most one building, because AddPvpBuildingData clears the map before each
        /// insert.
        /// </summary>
        public Dictionary<int, PvpBuildingData> pvpBuildingDatasDic = new Dictionary<int, PvpBuildingData>();
        /// <summary>
        /// Opponent formation entries grouped by form id; AddPvpFormData appends, so several
        /// entries can share one form id.
        /// </summary>
        public Dictionary<int, List<PvpFormListData>> pvpFormDatasDic = new Dictionary<int, List<PvpFormListData>>();

        /// <summary>
        /// Fields overwritten in place by RefreshHistory.
        /// </summary>
        public arenaHighHistory m_arenaHistory = new arenaHighHistory();
        /// <summary>
        /// Updated in place by RefresharenaTimes and RefresharenaRank rather than being replaced.
        /// </summary>
        public arenaRank m_arenaRank = new arenaRank();
        /// <summary>
        /// Countdown until the next arena fight, started from RefresharenaRank when the stored time
        /// is positive.
        /// </summary>
        public ArenaTime m_arenaRankTime = new ArenaTime();
        /// <summary>
        /// Replaced by NetUpdatePvpCount and read through pvpRemainCount.
        /// </summary>
        private playerPvpCount _pvpRemainCount = new playerPvpCount();
        /******************End pvpInfo*******************/
        //PVE
        public const int PLAYER_BUILDING_ID = 1;

        /// <summary>
        /// Enemy formation entries grouped by level_id. UpDataFormData clears the map and stores
        /// everything under key 0, while the standalone path uses the table's level ids.
        /// </summary>
        public Dictionary<int, List<PveFormInfoData>> pveFormDatasDic = new Dictionary<int, List<PveFormInfoData>>();

        /// <summary>
        /// Maps an item id to the stage rows whose reward_item fields name that item, so a screen
        /// can list where an item drops. Built once by InitCardGet_StageId.
        /// </summary>
        public Dictionary<int, List<stage_info.stage_info_data>> cardGet_StageId = new Dictionary<int, List<stage_info.stage_info_data>>();
        //Key == stage_info.id; value== stageListData ;pve stage
        public SortedList<int, StageListData> myPveStages = new SortedList<int, StageListData>();

        /// <summary>
        /// PVP stages keyed by stage id. AddPvpStage never overwrites an entry; later server
        /// updates change the existing StageListData in NetPvpstage.
        /// </summary>
        private Dictionary<int, StageListData> myPvpStageDict = new Dictionary<int, StageListData>();
        //totalStageDict==<map_id,   SortedDictionary <stage_info.id ,StageListData> >
        private Dictionary<int, SortedDictionary<int, StageListData>> mTotalStageDict = new Dictionary<int, SortedDictionary<int, StageListData>>();
        /// <summary>
        /// Keyed by the unlock_stage value of a newly added PVE stage, with that PVE stage as
        /// value. When a PVP stage with the same id arrives, AddPvpStage copies its PVP data onto
        /// the PVE entry. Only the first PVE stage recorded for an unlock id is kept.
        /// </summary>
        private Dictionary<int, StageListData> unlockStagePvedict = new Dictionary<int, StageListData>();
        /// <summary>
        /// Number of reward_itemN fields that AddCardGetStageId reads, so it scans reward_item1
        /// through reward_item10.
        /// </summary>
        private int dropItemMaxCount = 10;
        /// <summary>
        /// Inserts use the wrapper's GetHashCode as key, while GetRewardData builds its key with
        /// MapRewardData.GenMapBoxKey. A reward can only be found where these two keys are equal.
        /// </summary>
        public Dictionary<int, MapRewardData> mapRewardDic = new Dictionary<int, MapRewardData>();

        /// <summary>
        /// Read-only alias of totalStageDict, returning the same container.
        /// </summary>
        public  Dictionary<int, SortedDictionary<int, StageListData>> TotalStageListDatas
        {
            get
            {
                return totalStageDict;
            }
        }


        /// <summary>
        /// The setter swaps out the whole map-to-stages container; code that still holds the old
        /// container keeps seeing the old one.
        /// </summary>
        public Dictionary<int, SortedDictionary<int, StageListData>> totalStageDict
        {
            get
            {
                return mTotalStageDict;
            }
            set
            {
                mTotalStageDict = value;
            }
        }

        /// <summary>
        /// Groups a stage under its map id, creating the inner SortedDictionary on the first stage
        /// of a map so each map's stages iterate in ascending stage id. SortedDictionary.Add throws
        /// on a repeated stage id, so a stage must reach this method only once.
        /// </summary>
        public void AddStageByTotalContainer(StageListData stage)
        {
            int map_id = stage.stageInfoData.map_id;
            if (totalStageDict.ContainsKey(map_id))
            {
                totalStageDict[map_id].Add(stage.stageInfoData.id, stage);
            }
            else
            {
                SortedDictionary<int, StageListData> row = new SortedDictionary<int, StageListData>();
                totalStageDict.Add(map_id, row);
                row.Add(stage.stageInfoData.id, stage);
            }
        }
        /// <summary>
        /// Returns the stored stage, or for a stage not yet opened a new transient row that is not
        /// stored, with only static stage info and both progress parts null. Callers must
        /// null-check pveStageListData before reading progress.
        /// </summary>
        public StageListData GetPveStageDataById(int id)
        {
            StageListData stageListData = null;
            if (myPveStages.ContainsKey(id))
            {
                stageListData = myPveStages[id];
            }
            else
            {
                stageListData = new StageListData();
                stageListData.stageInfoData = stage_info.GetDataById(id);
                stageListData.pveStageListData = null;
                stageListData.pvpStageListData = null;
            }
            return stageListData;
        }

        /// <summary>
        /// Adds a prebuilt row to both containers without a duplicate check, so a repeated stage id
        /// throws. loadMyLevels uses it for the local table.
        /// </summary>
        [Obsolete]
        public void AddPveStage(StageListData data)
        {
            AddStageByTotalContainer(data);
            myPveStages.Add(data.stageInfoData.id, data);
        }
        /// <summary>
        /// 更新&新增 pve关卡
        /// </summary>
        /// <param name="pveStageData"></param>
        public void AddPveStage(List<playerPveStage> pveStageData)
        {
            // Each server stage is passed to the field-wise overload. The map id is derived from
            // the stage id through Formula_cs, since the server message does not carry one.
            int count = pveStageData.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                playerPveStage data = pveStageData[ix];
                AddPveStage(data.id, Formula_cs.GetStageMapID(data.id), data.stars, data.times, data.end1, data.end2, data.end3, data.reset, data.resetCost);
            }
        }
        //原来去掉pvp类型 如果已存在就
        public int AddPveStage(int id, int map_id, int star, int times, int story_end1, int story_end2, int story_end3, int reset, int resetCost)
        {
            // Returns the stage id when a new stage was created, or 0 when it already existed and
            // only star, times, reset and resetCost were refreshed. For example, a first call for
            // stage 101 returns 101, and a second call for 101 returns 0.
            int addedId = 0;
            // The new-stage path builds the row from static stage info and registers it in
            // myPveStages, in the per-map container and, if it has a prerequisite, in
            // unlockStagePvedict.
            if (!myPveStages.ContainsKey(id))
            {
                StageListData stageListData = new StageListData();
                stage_info.stage_info_data stageInfoData = Formula_cs.GetPveStageInfoDataByID(id);
                stageListData.stageInfoData = stageInfoData;
                // An empty PVP part is attached so that code reading pvpStageListData on a PVE
                // stage finds an object instead of null.
                stageListData.pvpStageListData = new pvp_stage_list.pvp_stage_list_data();
                stageListData.pveStageListData = new pve_stage_list.pve_stage_list_data(id, Formula_cs.GetStageMapID(id), stageInfoData.difficulty, star, times, story_end1, story_end2, story_end3, reset, resetCost);

                AddStageByTotalContainer(stageListData);
                myPveStages.Add(stageListData.stageInfoData.id, stageListData);
                addedId = stageListData.stageInfoData.id;

                // An unlock_stage of 0 means no prerequisite link is recorded.
                int unlockStageId = stageInfoData.unlock_stage;
                if (unlockStageId != 0)
                {
                    // If another stage already claimed this unlock id, the earlier one stays
                    // linked.
                    if (!unlockStagePvedict.ContainsKey(unlockStageId))
                    {
                        unlockStagePvedict.Add(unlockStageId, stageListData);
                    }
                }
            }
            else
            {
                // The update path leaves map_id and the three story-end fields untouched;
                // NetUpdata_PveStage is the method that refreshes those.
                StageListData stageListData = myPveStages[id];
                stageListData.pveStageListData.star = star;
                stageListData.pveStageListData.times = times;
                stageListData.pveStageListData.reset = reset;
                stageListData.pveStageListData.resetcost = resetCost;
            }
            return addedId;
        }

        /// <summary>
        /// Raises the stored stars and never lowers them; unknown stage ids are ignored. With 2
        /// stars stored, a call with 1 keeps 2 and a call with 3 stores 3.
        /// </summary>
        public void NetUpdataPveStageStart(int id, int star)
        {
            if (myPveStages.ContainsKey(id))
            {
                if (myPveStages[id].pveStageListData.star < star)
                {
                    myPveStages[id].pveStageListData.star = star;
                }
            }
        }

        /// <summary>
        /// Refreshes the daily counters of a known stage. For an unknown id it only asserts and
        /// does not create the stage.
        /// </summary>
        public void UpdatePveStageDate(int id, playerPveStage player)
        {
            if (myPveStages.ContainsKey(id))
            {
                myPveStages[id].pveStageListData.times = player.times;
                myPveStages[id].pveStageListData.reset = player.reset;
                myPveStages[id].pveStageListData.resetcost = player.resetCost;
            }
            else
            {
                Logger.Assert(false, "myPveStages not exist id，id=" + id);
            }
        }

        /// <summary>
        /// Returns the stored PVP stage, or null when the id has not been received.
        /// </summary>
        public StageListData GetPvpStageDictById(int id)
        {
            if (myPvpStageDict.ContainsKey(id))
            {
                return myPvpStageDict[id];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a new list each call, so callers can sort or change it without touching the
        /// dictionary, though the StageListData objects are shared.
        /// </summary>
        public List<StageListData> GetPvpStageArray()
        {
            return new List<StageListData>(myPvpStageDict.Values);
        }


        /// <summary>
        /// A null message is ignored. Otherwise a fresh PVP row is built from the message. A known
        /// stage gets that row and a reset outcome start time; an unknown stage is created, stored
        /// and given a repeating timer. Both paths end by sending Event_PvpStageDataChanged.
        /// </summary>
        public void NetPvpstage(playerPvpStage srcData)
        {
            if (srcData == null)
            {
                return;
            }
            pvp_stage_list.pvp_stage_list_data pvp = new pvp_stage_list.pvp_stage_list_data();
            pvp.stage_id = srcData.id;
            pvp.map_id = Formula_cs.GetStageMapID(srcData.id);
            pvp.status = srcData.status;
            pvp.level = srcData.level;
            pvp.s_player_name = srcData.s_player_name;
            pvp.player_id = srcData.player_id;
            pvp.outcome = srcData.outcome;
            pvp.player_role_id = srcData.player_role_id;
            pvp.player_force = srcData.player_force;
            pvp.refill_duration = srcData.refill_duration;
            pvp.revolt = srcData.revolt;
            pvp.revolt_time = srcData.revolt_time;
            pvp.protect_time = srcData.protect_time;
            pvp.refresh_times = srcData.refresh_times;
            //新增pvp关卡 
            if (myPvpStageDict.ContainsKey(srcData.id))
            {
                myPvpStageDict[srcData.id].pvpStageListData = pvp;
                // Outcome start time is the clock's realtime since startup, truncated to whole
                // units by the int cast.
                myPvpStageDict[srcData.id].outcomeStartTime = (int)Clock.GetInstance().GetRealtimeSinceStartup();
            }
            else
            {
                StageListData row = new StageListData();
                row.stageInfoData = Formula_cs.GetPveStageInfoDataByID(pvp.stage_id);
                row.pveStageListData = null;
                row.pvpStageListData = pvp;
                row.outcomeStartTime = (int)Clock.GetInstance().GetRealtimeSinceStartup();
                // AddPvpStage also copies this PVP data onto any PVE stage linked to this id in
                // unlockStagePvedict.
                AddPvpStage(row);

                {
                    int counter = 0;
                    // Each newly seen PVP stage starts its own timer with an interval argument of
                    // 1000 * 60, which sends Event_PvpOutcomePeriod on each tick. The id written
                    // to counter is not kept here.
                    TimerFactory.GetInstance().CreateAndStart(1000 * 60, delegate()
                    {
                        IEventFactory.GetInstance().SendEvent(new Event_PvpOutcomePeriod());
                    }
                    , out counter, true, true, false);
                }
            }

            IEventFactory.GetInstance().SendEvent(new Event_PvpStageDataChanged());
        }

        /// <summary>
        /// A null message is ignored; otherwise the whole count object is replaced and listeners
        /// are told the PVP data changed.
        /// </summary>
        public void NetUpdatePvpCount(playerPvpCount ppc)
        {
            if (ppc == null)
            {
                return;
            }

            pvpRemainCount = ppc;
            IEventFactory.GetInstance().SendEvent(new Event_PvpStageDataChanged());
        }

        /// <summary>
        /// Each stage is applied in turn, so one change event is sent per element rather than once
        /// for the list.
        /// </summary>
        public void NetPvpstage(List<playerPvpStage> srcDatas)
        {
            if (srcDatas == null)
            {
                return;
            }

            int count = srcDatas.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                NetPvpstage(srcDatas[ix]);
            }
        }

        /// <summary>
        /// An id that is already present is ignored, keeping the first row and its data. A new PVP
        /// stage also fills the PVP part of the PVE stage that was recorded as unlocking from this
        /// id.
        /// </summary>
        private void AddPvpStage(StageListData data)
        {
            int id = data.stageInfoData.id;
            if (!myPvpStageDict.ContainsKey(id))
            {
                myPvpStageDict.Add(data.stageInfoData.id, data);
                if (unlockStagePvedict.ContainsKey(id))
                {
                    unlockStagePvedict[id].pvpStageListData = data.pvpStageListData;
                }

            }

        }
        //掉落物品<物品id ，List<pve关卡>>
        //存放物品id能获取到的pve关卡信息
        public void AddCardGetStageId(stage_info.stage_info_data data)
        {
            // A null row asserts and adds nothing.
            if (data == null)
            {
                Logger.Assert(false, "AddCaredGetStageId : Data is Null);");
                return;
            }
            List<stage_info.stage_info_data> curStageList = null;
            // Reads the fields reward_item1 through reward_item10 by name through reflection. Each
            // field must exist on the row type and hold an int, or GetValue or the cast fails.
            for (int i = 1; i <= dropItemMaxCount; i++)
            {
                System.Reflection.FieldInfo s = data.GetType().GetField("reward_item" + i);
                int itemId = (int)s.GetValue(data);
                // The list for an item id is created on first sight and then reused for later
                // stages that drop the same item.
                if (cardGet_StageId.ContainsKey(itemId))
                {
                    curStageList = cardGet_StageId[itemId];
                }
                else
                {
                    curStageList = new List<stage_info.stage_info_data>();
                    cardGet_StageId.Add(itemId, curStageList);
                }

                // Finding the stage already listed for this item ends the whole call, so indexing
                // a stage a second time adds nothing.
                if (curStageList.Contains(data))
                {
                    return;
                }
                curStageList.Add(data);
            }
        }

        /// <summary>
        /// The EBoxType value is shifted down by one before the key is built, so box type 1 looks
        /// up box index 0. Returns null when no matching reward was stored.
        /// </summary>
        public MapRewardData GetRewardData(int mapId, EStageDifficulty diff, EBoxType boxType)
        {
            int key = MapRewardData.GenMapBoxKey(mapId, (int)diff, (int)boxType - 1);
            if (mapRewardDic.ContainsKey(key))
            {
                return mapRewardDic[key];
            }
            return null;
        }
        /// <summary>
        /// Replaces the whole reward map: it is cleared first, so a null or empty list leaves no
        /// rewards and logs a warning. When two rewards produce the same key, the first one is
        /// kept.
        /// </summary>
        public void UpdateMapRewardData(List<mapReward> rewards)
        {
            mapRewardDic.Clear();
            if (rewards == null || rewards.Count <= 0)
            {
                Logger.LogWarning(" no map reward data!");
                return;
            }
            MapRewardData data = null;
            int count = rewards.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                data = new MapRewardData();
                data.reward = rewards[ix];

                if (!mapRewardDic.ContainsKey(data.GetHashCode()))
                {
                    mapRewardDic.Add(data.GetHashCode(), data);
                }
            }
        }
        /// <summary>
        /// Adds one reward; an entry with the same key is left in place, not replaced.
        /// </summary>
        public void UpdateMapRewardData(mapReward reward)
        {
            MapRewardData data = new MapRewardData();
            data.reward = reward;
            if (!mapRewardDic.ContainsKey(data.GetHashCode()))
            {
                mapRewardDic.Add(data.GetHashCode(), data);

            }

        }

        /// <summary>
        /// Builds the reward record from plain values and stores it through the single-reward
        /// overload, passing boxType through unchanged as boxIndex.
        /// </summary>
        public void UpdateMapRewardData(int mapId, int diff, int boxType)
        {
            mapReward reward = new mapReward();
            reward.mapID = mapId;
            reward.difficult = diff;
            reward.boxIndex = boxType;
            UpdateMapRewardData(reward);
        }

        /// <summary>
        /// Values below 2 are logged and shown in a message box, but the id is still stored and
        /// Event_GuideEnd is still sent.
        /// </summary>
        public void SetGuideId(int guidId)
        {
            if (guidId < 2)
            {
                Logger.LogError("invalid guide_id[" + guidId + "]");
                MessageBox.Show("error! invalid guide id[" + guidId + "]", EMsgBoxType.eOkBtn, null, null);
            }

            userListData.guide_id = guidId;
            //  通知服务器战役完成
            IEventFactory.GetInstance().SendEvent(new Event_GuideEnd(guidId));
        }

        /// <summary>
        /// Copies the player meta onto userListData and detects a level-up. A rise counts only when
        /// the stored level is nonzero, so the first meta after fresh user data does not count. On
        /// a level-up, cur_level keeps the old level. For example, old level 5 and new level 7
        /// sends Event_PlayerLevelUp with 7 and collects features for levels 6 and 7.
        /// </summary>
        public void NetUpdata_Meta(playerMeta meta, bool levelup_event = true)
        {
            if (userListData != null)
            {
                // Reset on each call, so hasLevelUp reflects only the most recent meta update.
                this.hasLevelUp = false;
                userListData.user_name = meta.player_name;
                userListData.self_status = meta.self_status;
                if (meta.level > userListData.level && userListData.level != 0)
                {
                    this.hasLevelUp = true;
                    this.cur_level = userListData.level;
                }
                userListData.level = meta.level;
                userListData.exp = meta.exp;

                userListData.energy = meta.energy;
                userListData.gold = meta.gold;
                userListData.diamond = meta.diamond;
                userListData.show_force = meta.show_force;
                // A show card id below 2 is reported through a log and a message box but is still
                // stored.
                if (meta.show_card_id < 2)
                {
                    Logger.LogError("invalid guide_id[" + meta.show_card_id + "]");
                    MessageBox.Show("error! invalid guide id[" + meta.show_card_id + "]", EMsgBoxType.eOkBtn, null, null);
                }
                userListData.show_card_id = meta.show_card_id;
                userListData.guide_id = meta.guide_id;
                userListData.vip = meta.vip;
                userListData.gacha_cnt = meta.gacha_cnt;
                userListData.gacha_credit = meta.gacha_credit;
                userListData.arena_money = meta.arenaCoin;

                //RobTarget time
                Roblist.timeLength = meta.staminaRecoveryTime;
                // A positive stamina recovery time starts the countdown; zero or less stops it.
                if (0 < meta.staminaRecoveryTime)
                {
                    Roblist.StarMarquee();
                }
                else
                {
                    Roblist.StopTime();
                }

                userListData.stamina = meta.stamina;
                // Glory money goes to the activity data object, which is created on first use if
                // needed.
                GameActInstance.UpdateGloryIcon(meta.gloryMoney);

                // The meta change event is sent before the level-up event, so its listeners see
                // the new level before level-up handling runs.
                IEventFactory.GetInstance().SendEvent(new Event_MetaDataChanged());
                if (hasLevelUp)
                {
                    if (levelup_event)
                    {
                        Event_PlayerLevelUp evt = new Event_PlayerLevelUp();
                        evt.level = meta.level;

                        IEventFactory.GetInstance().SendEvent(evt);

                        // Starts one above the old level so each newly reached level is queried
                        // once, with features appended to NEW_FEATURE_LIST.
                        for (int i = cur_level + 1; i <= userListData.level; i++)
                        {
                            Formula_cs.GetNewFeatures(i, ref NEW_FEATURE_LIST);
                        }
                    }
                    // New stages are generated on any level-up, even when levelup_event is false
                    // and no level-up event or feature scan happened.
                    GenNewPveStage();
                }
            }
        }

        /// <summary>
        /// Instance id of the last card passed to NetUpdata_Card; starts at 1 before any update.
        /// </summary>
        int LAST_CARD_ID = 1;
        public int GetLastCardID()
        {
            return LAST_CARD_ID;
        }
        /// <summary>
        /// A known card has its RoleData.cardListData fields overwritten in place. An unknown card
        /// gets a new card_list_data, which AddRoleData wraps into a RoleData through Formula_cs.
        /// In both cases battle info is refreshed and Event_UpdateCard is sent.
        /// </summary>
        public void NetUpdata_Card(playerCard card)
        {
            this.LAST_CARD_ID = card.id;
            if (roleDatasDic.ContainsKey(card.id))
            {
                RoleData row = roleDatasDic[card.id];
                row.cardListData.card_id = card.card_id;
                row.cardListData.quality = card.quality;
                row.cardListData.grade = card.grade;
                row.cardListData.hero_id = card.hero_id;
                row.cardListData.army_id = card.army_id;
                row.cardListData.used_by = card.used_by;
                row.cardListData.level = card.level;
                row.cardListData.grade_exp = card.grade_exp;
                row.cardListData.member_num = card.member_num;
                row.cardListData.ph_atk = card.ph_atk;
                row.cardListData.mg_atk = card.mg_atk;
                row.cardListData.ph_def = card.ph_def;
                row.cardListData.mg_def = card.mg_def;
                row.cardListData.soul_num = card.soul_num;
                row.cardListData.hp = card.hp;
                row.cardListData.am_ph_atk = card.am_ph_atk;
                row.cardListData.am_mg_atk = card.am_mg_atk;
                row.cardListData.am_ph_def = card.am_ph_def;
                row.cardListData.am_mg_def = card.am_mg_def;
                row.cardListData.am_hp = card.am_hp;
                row.cardListData.has_card = card.has_card;
                row.cardListData.id = card.id;
                row.cardListData.star = card.star;
                row.cardListData.force = card.force;
            }
            else
            {
                card_list.card_list_data newData = new card_list.card_list_data();
                newData.card_id = card.card_id;
                newData.id = card.id;
                newData.quality = card.quality;
                newData.grade = card.grade;
                newData.hero_id = card.hero_id;
                newData.army_id = card.army_id;
                newData.used_by = card.used_by;
                newData.level = card.level;
                newData.grade_exp = card.grade_exp;
                newData.member_num = card.member_num;
                newData.ph_atk = card.ph_atk;
                newData.mg_atk = card.mg_atk;
                newData.ph_def = card.ph_def;
                newData.mg_def = card.mg_def;
                newData.soul_num = card.soul_num;
                newData.hp = card.hp;
                newData.am_ph_atk = card.am_ph_atk;
                newData.am_mg_atk = card.am_mg_atk;
                newData.am_ph_def = card.am_ph_def;
                newData.am_mg_def = card.am_mg_def;
                newData.am_hp = card.am_hp;
                newData.has_card = card.has_card;
                newData.star = card.star;
                newData.force = card.force;

                // The new row is stored in both roleDatas and roleDatasDic by the card_list_data
                // overload.
                AddRoleData(newData);
            }
            AddRoleDataBattleInfo(card.id, card);
            Event_UpdateCard notifyUpdateCard = new Event_UpdateCard();
            // The event's hero_id carries the card's instance id, not card.hero_id.
            notifyUpdateCard.hero_id = card.id;
            Debug.LogError("Update Card ID : " + notifyUpdateCard.hero_id);
            IEventFactory.GetInstance().SendEvent(notifyUpdateCard);
        }


        /// <summary>
        /// A null message is ignored. The stored star count is captured before it is overwritten so
        /// NeedGenNewPveStage can compare old and new. Unlike NetUpdataPveStageStart, stars are set
        /// directly here and can decrease. An unknown stage only asserts and is not created.
        /// </summary>
        public void NetUpdata_PveStage(playerPveStage data)
        {
            if (data == null)
            {
                return;
            }

            int star = 0;
            if (myPveStages.ContainsKey(data.id))
            {
                star = myPveStages[data.id].pveStageListData.star;
                myPveStages[data.id].pveStageListData.map_id = Formula_cs.GetStageMapID(data.id);
                myPveStages[data.id].pveStageListData.end1 = data.end1;
                myPveStages[data.id].pveStageListData.end2 = data.end2;
                myPveStages[data.id].pveStageListData.end3 = data.end3;
                myPveStages[data.id].pveStageListData.times = data.times;
                myPveStages[data.id].pveStageListData.star = data.stars;
                myPveStages[data.id].pveStageListData.reset = data.reset;
                myPveStages[data.id].pveStageListData.resetcost = data.resetCost;
                NeedGenNewPveStage(star, myPveStages[data.id].pveStageListData.star, data.id);
            }
            else
            {
                Logger.Assert(false, "LocalUserData.myPveStages not! Stage_ID");
            }

        }

        /// <summary>
        /// A first clear means the stars go from 0 to a positive value: 0 to 2 sends
        /// Event_LevelClear, may append a home feature and generates the next stages, while 1 to 3
        /// does nothing.
        /// </summary>
        public void NeedGenNewPveStage(int lastPveStar, int curPveStar, int stage_id)
        {
            if (lastPveStar == 0 && curPveStar > lastPveStar)
            {
                //level_clear
                Event_LevelClear evt = new Event_LevelClear();
                evt.stageId = stage_id;
                IEventFactory.GetInstance().SendEvent(evt);

                EHomeFeature newFeature = Formula_cs.GetNewFeature(stage_id);
                if (newFeature != EHomeFeature.ENone)
                {
                    NEW_FEATURE_LIST.Add(newFeature);
                }
                GenNewPveStage();
            }
        }

        /// <summary>
        /// Creates the singleton and runs init on the first call only; later calls return the same
        /// object until Clear resets it.
        /// </summary>
        public static LocalUserData GetInstance()
        {
            if (instance == null)
            {
                instance = new LocalUserData();
                instance.init();
            }

            return instance;
        }

        /// <summary>
        /// Created on first access, so callers never see null here.
        /// </summary>
        public GActData.GameActData GameActInstance
        {
            get
            {
                if (mGameActInstance == null)
                {
                    mGameActInstance = new GActData.GameActData();
                }
                return mGameActInstance;
            }
        }

        /// <summary>
        /// Touches StageStorage so that its singleton exists before this object is used; it returns
        /// true in every case.
        /// </summary>
        public bool init()
        {
            StageStorage.GetInstance();

            return true;
        }

        /// <summary>
        /// Same effect as Clear.
        /// </summary>
        public void Shutdown()
        {
            Clear();
        }

        /// <summary>
        /// After the related singletons are shut down, the static slot is emptied. References kept
        /// elsewhere still point to the old object and its data.
        /// </summary>
        public void Clear()
        {
            ClearCurUserInfo();
            instance = null;
        }

        /// <summary>
        /// Shuts down the related singletons but does not empty this object's own containers;
        /// ClearDynamicData and the Clear* methods do that.
        /// </summary>
        public void ClearCurUserInfo()
        {
            SocialData.Get().ShutDown();
            PlayerPackageData.GetInstance().ShutDown();
            SweepInfoData.GetInstance().ShutDown();
            IGameMapFactory.ShutDown();
            IndulgeFactory.GetInstance().ShutDown();
            GameNoticeData.GetInstance().ShutDown();
            MarqueeData.GetInstance().Shutdown();
        }

        public void LoginSucceed()
        {
            eUserLoginState = ELoginState.eLoginAlready;
        }

        public void EntrySucceed()
        {
            eUserLoginState = ELoginState.eEntryAlready;
        }

        public void UserLogOut()
        {
            eUserLoginState = ELoginState.eWaiting;
            // Logging out also shuts down the related singletons, while this object and its
            // containers stay in place.
            ClearCurUserInfo();
        }

        //--------------Role related begin-----------
        public PlayerPackageData mPlayerPackageData
        {
            get
            {
                return playerPackageData;
            }
            set
            {
                playerPackageData = value;
            }

        }
        public EUserLoginState CurUserLogionState
        {
            get
            {
                return curUserLogionState;
            }
            set
            {
                curUserLogionState = value;
            }

        }
        public activationAward actAward
        {
            get
            {
                return _actAward;
            }
            set
            {
                _actAward = value;
            }

        }

        public string serverTime
        {
            get
            {
                return _serverTime;
            }
            set
            {
                _serverTime = value;
            }
        }

        /// <summary>
        /// Converts each server card to a card_list_data, stores it and refreshes battle info. A
        /// card id that is already present is logged and not stored again, but its battle info is
        /// still updated.
        /// </summary>
        public void AddRoleData(List<playerCard> datas)
        {
            playerCard playerCard = null;
            card_list.card_list_data newData = null;
            int count = datas.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                playerCard = datas[ix];
                newData = new card_list.card_list_data();
                newData.card_id = playerCard.card_id;
                newData.id = playerCard.id;
                newData.quality = playerCard.quality;
                newData.grade = playerCard.grade;
                newData.hero_id = playerCard.hero_id;
                newData.army_id = playerCard.army_id;
                newData.used_by = playerCard.used_by;
                newData.level = playerCard.level;
                newData.grade_exp = playerCard.grade_exp;
                newData.member_num = playerCard.member_num;
                newData.ph_atk = playerCard.ph_atk;
                newData.mg_atk = playerCard.mg_atk;
                newData.ph_def = playerCard.ph_def;
                newData.mg_def = playerCard.mg_def;
                newData.soul_num = playerCard.soul_num;
                newData.hp = playerCard.hp;
                newData.am_ph_atk = playerCard.am_ph_atk;
                newData.am_mg_atk = playerCard.am_mg_atk;
                newData.am_ph_def = playerCard.am_ph_def;
                newData.am_mg_def = playerCard.am_mg_def;
                newData.am_hp = playerCard.am_hp;
                newData.has_card = playerCard.has_card;
                newData.star = playerCard.star;
                newData.force = playerCard.force;
                AddRoleData(newData);
                AddRoleDataBattleInfo(newData.id, playerCard);

            }
        }
        /// <summary>
        /// Wraps a table row into RoleData through Formula_cs and stores it in both containers. A
        /// repeated id is logged and skipped.
        /// </summary>
        public void AddRoleData(card_list.card_list_data data)
        {
            if (!roleDatasDic.ContainsKey(data.id))
            {
                RoleData row = Formula_cs.GetRoleData(data);
                roleDatas.Add(row);
                roleDatasDic.Add(data.id, row);
            }
            else
            {
                Logger.LogError("AddRoleData  id contains " + data.id);
            }
        }
        /// <summary>
        /// Stores a prebuilt RoleData without a duplicate check, so Dictionary.Add throws on a
        /// repeated card id after the list already holds the object.
        /// </summary>
        public void AddRoleData(RoleData data)
        {
            roleDatas.Add(data);
            roleDatasDic.Add(data.cardListData.id, data);
        }
        public void AddRoleDataBattleInfo(int cardListId, playerCard pc)
        {
            // Battle stats are kept by the activity data object under the card instance id.
            GameActInstance.UpdatePlayerBattleInfo(cardListId, pc);
        }

        //------------Role related end-------------

        public void ClearMission()
        {
            // Empties both mission containers together so they stay paired.
            missions.Clear();
            missionsDic.Clear();
        }

        /// <summary>
        /// Ids already stored are skipped, so a mission that is sent again is not refreshed here.
        /// The done flag is computed once at insert through Formula_cs.MissionDone.
        /// </summary>
        public void AddMission(List<playerMission> datas)
        {
            int count = datas.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                playerMission data = datas[ix];
                if (missionsDic.ContainsKey(data.id))
                {
                    continue;
                }
                quest_info.quest_info_data q = Formula_cs.GetAllQuestInfoById(data.id);
                MissionData d = new MissionData();
                d.mission = data;
                d.data = q;
                d.done = Formula_cs.MissionDone(d);
                missions.Add(d);
                missionsDic.Add(d.mission.id, d);
            }
        }

        public void ClearDailyMission()
        {
            dailyMissions.Clear();
            dailyMissionsDic.Clear();
        }

        /// <summary>
        /// Same rules as AddMission for daily missions: stored ids are skipped and done is computed
        /// at insert.
        /// </summary>
        public void AddDailyMission(List<playerMission> datas)
        {
            int count = datas.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                playerMission data = datas[ix];
                if (dailyMissionsDic.ContainsKey(data.id))
                {
                    continue;
                }

                Welvavex.Base.Db.daily_reward_info.daily_reward_info_data q = Formula_cs.GetAllDailyQuestInfoById(data.id);
                DailyMissionData d = new DailyMissionData();
                d.mission = data;
                d.data = q;
                d.done = Formula_cs.DailyMissionDone(d);
                dailyMissions.Add(d);
                dailyMissionsDic.Add(d.mission.id, d);
            }
        }

        /// <summary>
        /// Replaces all activity quests. Dictionary.Add throws if one list holds the same id twice.
        /// </summary>
        public void AddActivityQuest(List<playerMission> datas)
        {
            ActivityQuestsDic.Clear();
            int count = datas.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                ActivityQuestData ActivityQuestData = new ActivityQuestData();
                Welvavex.Base.Db.quest_activity_info.quest_activity_info_data q = Formula_cs.GetActivityQuestByID(datas[ix].id);
                ActivityQuestData.mission = datas[ix];
                ActivityQuestData.data = q;
                ActivityQuestsDic.Add(datas[ix].id, ActivityQuestData);
            }
        }

        /// <summary>
        /// Upsert: a known quest gets the new mission state while its static data stays; an unknown
        /// one is looked up and added.
        /// </summary>
        public void UpdateActivityQuest(playerMission datas)
        {
            if (ActivityQuestsDic.ContainsKey(datas.id))
            {
                ActivityQuestsDic[datas.id].mission = datas;
            }
            else
            {
                ActivityQuestData newActivityMission = new ActivityQuestData();
                Welvavex.Base.Db.quest_activity_info.quest_activity_info_data q = Formula_cs.GetActivityQuestByID(datas.id);
                newActivityMission.mission = datas;
                newActivityMission.data = q;
                ActivityQuestsDic.Add(datas.id, newActivityMission);
            }
        }

        /// <summary>
        /// Replaces the item list with the received entries, keeping their order.
        /// </summary>
        public void AddItems(List<itemInfo> _items)
        {
            items.Clear();
            foreach (itemInfo info in _items)
            {
                items.Add(info);
            }
        }

        /// <summary>
        /// Server available and total counts map to the current_times and sum_times fields of the
        /// shop goods.
        /// </summary>
        public void UpdateShopStatus(shopStatus ss)
        {
            good.gold_price = ss.gold_price;
            good.gold_quantity = ss.gold_quantity;
            good.energy_price = ss.energy_price;
            good.energy_quantity = ss.energy_quantity;
            good.gold_current_times = ss.gold_available;
            good.gold_sum_times = ss.gold_total;
            good.energy_current_times = ss.energy_available;
            good.energy_sum_times = ss.energy_total;

        }

        /// <summary>
        /// Sums the combat power of each battle team member after refreshing it with equipment,
        /// skipping null slots, then adds the building's power. card_data is reused as the ref
        /// output for each member.
        /// </summary>
        public int GetSelfTotalForce()
        {
            int force = 0;
            List<RoleData> battleTeam = Formula_cs.GetBattleTeam();
            Welvavex.Base.Db.card_list.card_list_data card_data = null;
            foreach (RoleData one in battleTeam)
            {
                if (one == null) continue;
                Formula_cs.ReFreshRoleDataWithEquip(one, ref card_data, one.page);
                force += Formula_cs.GetCombatPower(card_data, one);
            }
            force += Formula_cs.GetPlayerCombatPower_Building();
            return force;
        }

        public void ClearArmyCardData()
        {
            // Only the soldier card map is emptied; other containers are untouched.
            armyCardDatasDic.Clear();
        }

        public void AddArmyData(List<playerArmyCard> datas)
        {
            for (int ix = 0, count = datas.Count; ix < count; ++ix)
            {
                AddArmyData(datas[ix]);
            }
        }

        /// <summary>
        /// Upsert by id: a new soldier card is created, or an existing one has its count
        /// overwritten, not added to.
        /// </summary>
        public void AddArmyData(playerArmyCard pc)
        {

            if (!armyCardDatasDic.ContainsKey(pc.id))
            {
                SoldierCardData newobj = new SoldierCardData();
                newobj.id = pc.id;
                newobj.num = pc.num;
                armyCardDatasDic.Add(newobj.id, newobj);
            }
            else
            {
                SoldierCardData row = armyCardDatasDic[pc.id];
                row.num = pc.num;
            }
        }


        //获取主将POS位的主将数量
        public bool FormPosHasHero(int pos)
        {
            // Checks only the attack form; if no attack form was loaded, the indexer throws
            // KeyNotFoundException.
            Dictionary<int, FormListData> list = formDatasDic[ATK_FORM_ID];
            if (list.ContainsKey(pos))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps one skill row. Dictionary.Add throws on a repeated skill id.
        /// </summary>
        public void AddSkillData(skill_list.skill_list_data data)
        {
            SkillListData skillListData = new SkillListData();
            skillListData.skillData = data;
            skillLists.Add(skillListData);
            skillListDic.Add(skillListData.skillData.id, skillListData);
        }

        // 服务器数据
        public void AddSkillData(List<playerSkill> skillDatas)
        {
            // The id is set from skill_type, so each skill type can appear only once; a second
            // skill of the same type throws in AddSkillData.
            int count = skillDatas.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                playerSkill ps = skillDatas[ix];
                skill_list.skill_list_data sdata = new skill_list.skill_list_data();
                sdata.active = ps.active;
                sdata.skill_type = ps.skill_type;
                sdata.skill_id = ps.skill_id;
                sdata.id = ps.skill_type;
                sdata.pos = ps.pos;
                sdata.card1 = ps.card1;
                sdata.card2 = ps.card2;
                sdata.card3 = ps.card3;
                sdata.card4 = ps.card4;
                sdata.card5 = ps.card5;

                AddSkillData(sdata);
            }
        }


        /// <summary>
        /// Arena shops use arena_money and glory shops use the activity data's glory count; any
        /// other shop type logs a warning and returns 0.
        /// </summary>
        public int GetShopCionCountByType(int shopType)
        {
            switch ((ShopType)shopType)
            {
                case ShopType.eArenaShop:
                    return GetInstance().userListData.arena_money;
                case ShopType.eGloryShop:
                    return GetInstance().GameActInstance.GloryIcon;
            }

            Logger.LogWarning("not found ShopCion for shopType:" + shopType);
            return 0;
        }

        //---------ArenaRelated----------
        public void RefreshHistory(int newrank, int newmr, int awardnum, int mrc)
        {
            // Overwrites the history fields in place, so holders of m_arenaHistory see the new
            // values.
            m_arenaHistory.awardNum = awardnum;
            m_arenaHistory.newRank = newrank;
            m_arenaHistory.newMr = newmr;
            m_arenaHistory.mrc = mrc;
        }
        public void RefresharenaTimes(int addTimes, int totalTimes, int usedTimes)
        {
            // Changes only the three attempt counters of the arena rank, leaving rank and awards
            // as they were.
            m_arenaRank.totalTimes = totalTimes;
            m_arenaRank.addTimes = addTimes;
            m_arenaRank.usedTimes = usedTimes;
        }

        /// <summary>
        /// A null message is ignored. Otherwise the rank fields are copied and playerId is set from
        /// it. The fight countdown starts only for a positive wait and is not stopped when the wait
        /// is zero.
        /// </summary>
        public void RefresharenaRank(arenaRank stc)
        {
            if (stc == null)
            {
                return;
            }

            m_arenaRank.rank = stc.rank;
            m_arenaRank.addTimes = stc.addTimes;
            m_arenaRank.player_id = stc.player_id;
            playerId = stc.player_id;
            m_arenaRank.totalTimes = stc.totalTimes;
            m_arenaRank.usedTimes = stc.usedTimes;

            m_arenaRank.rankAward = stc.rankAward;
            m_arenaRank.mr = stc.mr;

            m_arenaRank.buyCost = stc.buyCost;
            m_arenaRank.buyTotalTimes = stc.buyTotalTimes;
            m_arenaRank.buy_cnt = stc.buy_cnt;

            m_arenaRank.nextFightTime = stc.nextFightTime;
            //Arena time
            m_arenaRankTime.timeLength = stc.nextFightTime;
            if (0 < m_arenaRankTime.timeLength)
            {
                m_arenaRankTime.StarMarquee();
            }

        }

        public playerPvpCount pvpRemainCount
        {
            get
            {
                return _pvpRemainCount;
            }
            set
            {
                _pvpRemainCount = value;
            }

        }

        //arena record
        public List<ChallengeRecordData> arenaRecorlist = new List<ChallengeRecordData>();
        /// <summary>
        /// Rebuilds the arena record list from the received history, one wrapper per entry in
        /// order.
        /// </summary>
        public void RefArenaRecor(List<arenaHistory> recorData)
        {
            arenaRecorlist.Clear();
            for (int i = 0; i < recorData.Count; i++)
            {
                ChallengeRecordData listData = new ChallengeRecordData();
                listData.arenahistory = recorData[i];
                arenaRecorlist.Add(listData);
            }
        }
        //Arena shop
        public Dictionary<int, Dictionary<int, ArenaShopData>> arenshop = new Dictionary<int, Dictionary<int, ArenaShopData>>();
        /// <summary>
        /// Builds a fresh slot map keyed by pos, where a later row with the same pos replaces an
        /// earlier one, and points the shop type at it. An empty list leaves the stored entry for
        /// that shop type unchanged.
        /// </summary>
        public void RefArenaShop(List<shopList> listdata, int shoptype)
        {

            Dictionary<int, ArenaShopData> tmprow = new Dictionary<int, ArenaShopData>();
            for (int i = 0; i < listdata.Count; i++)
            {
                ArenaShopData row = new ArenaShopData();
                row.shoplist = listdata[i];
                if (!arenshop.ContainsKey(shoptype))
                {

                    if (!tmprow.ContainsKey(listdata[i].pos))
                    {
                        tmprow.Add(listdata[i].pos, row);
                    }
                    else
                    {
                        tmprow[listdata[i].pos] = row;
                    }

                    // The Add only runs while the shop type is absent, that is on the first row;
                    // later rows take the branch that reassigns the same map.
                    arenshop.Add(shoptype, tmprow);
                }
                else
                {
                    if (!tmprow.ContainsKey(listdata[i].pos))
                    {
                        tmprow.Add(listdata[i].pos, row);
                    }
                    else
                    {
                        tmprow[listdata[i].pos] = row;
                    }
                    arenshop[shoptype]=tmprow;
                }
            }
        }
        //robArenaTarget
        public void RefRobArenaTarget(List<playerForm> pform, List<playerCard> pcard, playerBuilding pbuilding, List<formInfo> pnpcinfo)
        {
            // Stores the received lists and building by reference, so later changes to them show
            // through robArena.
            robArena.form = pform;
            robArena.card = pcard;
            robArena.building = pbuilding;
            robArena.npcinfo = pnpcinfo;
        }

        public RobArena robArena = new RobArena();
        public playerArenaRank rankInfo = new playerArenaRank();
        public SortedList<int, ArenaListRe> arenglist = new SortedList<int, ArenaListRe>();
        public List<ArenaListRe> ranklist = new List<ArenaListRe>();

        /// <summary>
        /// Rob target list and stamina countdown, driven by NetUpdata_Meta and RefRobArenaList.
        /// </summary>
        public RobTarget Roblist = new RobTarget();
        public void SetRankInfo(playerArenaRank par)
        {
            // Replaces the object reference rather than copying fields.
            rankInfo = par;
        }
        //竞技场排行
        public void RefarenaList(List<playerArenaRank> listData, int j)
        {
            // A j of 1 rebuilds arenglist, which is sorted by numeric rank; any other value
            // rebuilds ranklist in received order. Only the list being rebuilt is cleared first.
            if (j == 1)
            {
                arenglist.Clear();
            }
            else
            {
                ranklist.Clear();
            }
            for (int i = 0; i < listData.Count; i++)
            {

                ArenaListRe row = new ArenaListRe();
                row.m_playerArenaRank = new playerArenaRank();
                row.m_playerArenaRank.npcForms = listData[i].npcForms;
                row.m_playerArenaRank.building = listData[i].building;
                row.m_playerArenaRank.cards = listData[i].cards;
                row.m_playerArenaRank.form = listData[i].form;
                row.m_playerArenaRank.playerID = listData[i].playerID;
                // playerId ends up holding the playerID of the last row processed.
                playerId = listData[i].playerID;
                row.m_playerArenaRank.playerName = listData[i].playerName;
                row.m_playerArenaRank.level = listData[i].level;
                row.m_playerArenaRank.mr = listData[i].mr;
                row.m_playerArenaRank.rank = listData[i].rank;
                row.m_playerArenaRank.force = listData[i].force;
                row.m_playerArenaRank.show_card_id = listData[i].show_card_id;
                row.m_playerArenaRank.eqptsBuf = listData[i].eqptsBuf;
                if (j == 1)
                {
                    // Rank arrives as a string and is parsed with int.Parse, which throws on
                    // non-numeric text. A repeated rank asserts and the later row replaces the
                    // earlier one.
                    if (arenglist.ContainsKey(int.Parse(row.m_playerArenaRank.rank)))
                    {
                        Logger.Assert(false, "arenglist----! duplicate rank");
                        arenglist[int.Parse(row.m_playerArenaRank.rank)] = row;
                    }
                    else
                    {
                        arenglist.Add(int.Parse(row.m_playerArenaRank.rank), row);
                    }


                }
                else
                {
                    ranklist.Add(row);
                }

            }
        }

        //刷新挑战列表
        public void RefRobArenaList(List<playerShowInfo> listData, List<int> successChance)
        {
            // The previous list is cleared before show is switched to the new list, so code still
            // holding the old list sees it empty.
            if (null == Roblist.show)
            {
                Roblist.show = new List<playerShowInfo>();
            }
            Roblist.show.Clear();
            Roblist.success = successChance;
            Roblist.show = listData;
        }

        /// <summary>
        /// A new rune id is stored with its static info. For a known id, append adds to the count
        /// and otherwise replaces it: with 3 stored and 2 received, append gives 5 and replace
        /// gives 2.
        /// </summary>
        public void AddRuneListData(rune_list.rune_list_data data, bool append = true)
        {
            if (!runeListDatasDic.ContainsKey(data.id))
            {
                RuneListData newobj = new RuneListData();
                runeListDatasDic.Add(data.id, newobj);
                newobj.runeListData = data;
                newobj.runeInfoData = Formula_cs.GetRuneInfo(data.id);
            }
            else
            {
                RuneListData row = runeListDatasDic[data.id];
                if (append)
                {
                    row.runeListData.num += data.num;
                }
                else
                {
                    row.runeListData.num = data.num;
                }

            }
        }

        public void AddRuneListData(playerRune data, bool append = true)
        {
            // Only id and num are carried over from the server rune before the row overload is
            // called.
            rune_list.rune_list_data d = new rune_list.rune_list_data();
            d.id = data.id;
            d.num = data.num;

            AddRuneListData(d, append);
        }

        public void AddRuneListData(List<playerRune> datas)
        {
            int count = datas.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                // Server rune lists are added to the stored counts, not set.
                AddRuneListData(datas[ix], true);
            }
        }

        /// <summary>
        /// Each call puts a new FormListData into the slot, replacing any earlier entry for that
        /// idx. The card is looked up at insert time, so it depends on the card data present at
        /// that moment; the standalone load adds cards before forms.
        /// </summary>
        public void AddFormData(form_list.form_list_data data)
        {
            int form_id = data.form_id;
            FormListData _data = null;
            if (formDatasDic.ContainsKey(form_id))
            {
                _data = new FormListData();
                if (formDatasDic[form_id].ContainsKey(data.idx))
                {
                    formDatasDic[form_id].Remove(data.idx);
                }
                formDatasDic[form_id].Add(data.idx, _data);
            }
            else
            {
                _data = new FormListData();
                formDatasDic.Add(form_id, new Dictionary<int, FormListData>());
                formDatasDic[form_id].Add(data.idx, _data);
            }
            _data.formListData = data;
            _data.cardListData = Formula_cs.GetCardListById(data.card_id);
        }

        /// <summary>
        /// Dictionary.Add throws if the building id is already stored. Static info is found by
        /// kind, and level data by kind and level.
        /// </summary>
        public void AddBuildingData(building_list.building_list_data data)
        {
            BuildingData newobj = new BuildingData();
            buildingDatasDic.Add(data.id, newobj);
            newobj.buildingListData = data;
            newobj.buildingInfoData = Formula_cs.GetBuildingInfo(data.kind);
            newobj.buildingLvData = Formula_cs.GetBuildingLevelInfo(data.kind, data.level);
        }

        /// <summary>
        /// Server buildings are stored under PLAYER_BUILDING_ID, so this path can add only once;
        /// NetUpdateBuildingData updates after that.
        /// </summary>
        public void AddBuildingData(playerBuilding pb)
        {

            building_list.building_list_data b = new building_list.building_list_data();
            b.id = PLAYER_BUILDING_ID;
            b.kind = pb.kind;
            b.level = pb.level;
            b.attack = pb.attack;
            b.health = pb.health;
            b.defense = pb.defense;
            b.exp = pb.exp;
            AddBuildingData(b);
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated card id after the list already holds the wrapper.
        /// </summary>
        public void AddCardData(card_list.card_list_data data)
        {
            CardListData newobj = new CardListData();
            newobj.cardListData = data;
            cardLists.Add(newobj);
            cardListsDic.Add(newobj.cardListData.id, newobj);
        }

        public void AddPveFormData_Info(pve_form_info.pve_form_info_data data)
        {
            // Converts a pve_form_info row into a pve_form_list row before storing it.
            AddPveFormData(Formula_cs.GetPveFormListByPveFormInfo(data));
        }

        public void AddPveFormData(pve_form_list.pve_form_list_data data)//FormData
        {
            // Entries are appended under level_id, so several entries per level are kept in
            // insertion order.
            int id = data.level_id;
            PveFormInfoData one = null;
            if (pveFormDatasDic.ContainsKey(id))
            {
                one = new PveFormInfoData();
                pveFormDatasDic[id].Add(one);
            }
            else
            {
                one = new PveFormInfoData();
                pveFormDatasDic.Add(id, new List<PveFormInfoData>());
                pveFormDatasDic[id].Add(one);
            }
            one.pveFormInfoData = data;
            // Hero and army info are resolved from the row's ids at insert time.
            one.heroInfo = Formula_cs.GetRoleInfo(data.hero_id);
            one.armyInfo = Formula_cs.GetRoleInfo(data.army_id);
        }

        /// <summary>
        /// Copies each server card into a PVP card row and stores it; ids already present are
        /// ignored by AddPvpRoleData.
        /// </summary>
        public void NetPvpRoleDta(List<playerCard> datas)
        {
            foreach (playerCard pc in datas)
            {
                pvp_card_list.pvp_card_list_data d = new pvp_card_list.pvp_card_list_data();
                d.id = pc.id;
                d.card_id = pc.card_id;
                d.level = pc.level;
                d.quality = pc.quality;
                d.grade = pc.grade;
                d.star = pc.star;
                d.hero_id = pc.hero_id;
                d.army_id = pc.army_id;
                d.member_num = pc.member_num;
                d.ph_atk = pc.ph_atk;
                d.mg_atk = pc.mg_atk;
                d.ph_def = pc.ph_def;
                d.mg_def = pc.mg_def;
                d.hp = pc.hp;
                d.am_ph_atk = pc.am_ph_atk;
                d.am_mg_atk = pc.am_mg_atk;
                d.am_ph_def = pc.am_ph_def;
                d.am_mg_def = pc.am_mg_def;
                d.am_hp = pc.am_hp;

                AddPvpRoleData(d);

            }
        }

        public void AddPvpRoleData(pvp_card_list.pvp_card_list_data aData)
        {
            // Null conversion results and ids already stored are skipped.
            PvpRoleData newobj = Formula_cs.GetPvpRoleDataByPvpCardList(aData);
            if (newobj != null)
            {
                if (!pvpRoleDatasDic.ContainsKey(aData.id))
                {
                    pvpRoleDatas.Add(newobj);
                    pvpRoleDatasDic.Add(aData.id, newobj);
                }
            }

        }

        /// <summary>
        /// Updates the list fields of the stored player building in place, or adds the building if
        /// it is missing. In the update path the info and level rows looked up when the building
        /// was first added stay as they were.
        /// </summary>
        public void NetUpdateBuildingData(playerBuilding data)
        {
            if (buildingDatasDic.ContainsKey(PLAYER_BUILDING_ID))
            {
                buildingDatasDic[PLAYER_BUILDING_ID].buildingListData.kind = data.kind;
                buildingDatasDic[PLAYER_BUILDING_ID].buildingListData.level = data.level;
                buildingDatasDic[PLAYER_BUILDING_ID].buildingListData.attack = data.attack;
                buildingDatasDic[PLAYER_BUILDING_ID].buildingListData.health = data.health;
                buildingDatasDic[PLAYER_BUILDING_ID].buildingListData.defense = data.defense;
                buildingDatasDic[PLAYER_BUILDING_ID].buildingListData.exp = data.exp;
            }
            else
            {
                AddBuildingData(data);
            }

            Logger.LogError("Building.push.leve :" + data.level);
        }

        public void NetUpdatePlayerForm(List<playerForm> datas)
        {
            // The first card that is not usable for a formation is logged and stops the whole
            // loop, so forms earlier in the list are already stored and later ones are not.
            foreach (playerForm pf in datas)
            {
                if (!Formula_cs.IsCardUseableForFrm(pf.card_id))
                {
                    Logger.LogError("Can't Add Card whit id :" + pf.card_id + " into FormDic");
                    return;
                }
                form_list.form_list_data d = Formula_cs.GetFormListByPlayerForm(pf);
                AddFormData(d);
            }
        }

        public void NetPvpFormData(List<playerForm> datas)
        {
            foreach (playerForm pf in datas)
            {
                pvp_form_list.pvp_form_list_data d = new pvp_form_list.pvp_form_list_data();
                d.form_id = pf.form_id;
                d.team_type = pf.team_type;
                d.card_id = pf.card_id;
                d.team_shape = pf.team_shape;
                d.pos_x = pf.pos_x;
                d.pos_y = pf.pos_y;
                d.pos_z = pf.pos_z;
                d.hero_pos_x = pf.hero_pos_x;
                d.hero_pos_y = pf.hero_pos_y;
                d.hero_pos_z = pf.hero_pos_z;
                d.status = pf.status;
                // skill_order is set to -1 for every entry received from the server.
                d.skill_order = -1;
                AddPvpFormData(d);
            }
        }

        /// <summary>
        /// The notice data singleton is fetched once and cached, then given each new notice list.
        /// </summary>
        public void NetUpdateSysNotice(List<notice> listNotice)
        {
            if( null==gameNoticeData )
            {
                gameNoticeData = GameNoticeData.GetInstance();
            }
            gameNoticeData.NetUpdate(listNotice);
        }

        /// <summary>
        /// Empties all PVP opponent containers, including the role list that goes with
        /// pvpRoleDatasDic.
        /// </summary>
        public void ClearPvpInfo()
        {
            pvpFormDatasDic.Clear();
            pvpRoleDatasDic.Clear();
            pvpBuildingDatasDic.Clear();
            pvpRoleDatas.Clear();
        }

        public void AddPvpFormData(pvp_form_list.pvp_form_list_data aData)
        {
            // A null conversion result is dropped; otherwise the entry is appended to its form's
            // list, which is created on first use.
            PvpFormListData newData = Formula_cs.GetFormListDataByPvpFormList(aData);
            if (newData != null)
            {
                if (pvpFormDatasDic.ContainsKey(aData.form_id))
                {
                    pvpFormDatasDic[aData.form_id].Add(newData);
                }
                else
                {
                    List<PvpFormListData> newDataList = new List<PvpFormListData>();
                    newDataList.Add(newData);
                    pvpFormDatasDic.Add(aData.form_id, newDataList);
                }
            }
        }

        public void NewPvpBuilding(playerBuilding data)
        {
            // The building is stored under PLAYER_BUILDING_ID; exp is not copied.
            pvp_building_list.pvp_building_list_data newData = new pvp_building_list.pvp_building_list_data();
            newData.id = PLAYER_BUILDING_ID;
            newData.kind = data.kind;
            newData.level = data.level;
            newData.attack = data.attack;
            newData.health = data.health;
            newData.defense = data.defense;
            AddPvpBuildingData(newData);
        }

        public void AddPvpBuildingData(pvp_building_list.pvp_building_list_data aData)
        {
            // Cleared first, so after each call the map holds at most this one building.
            pvpBuildingDatasDic.Clear();
            PvpBuildingData tempData = Formula_cs.GetBuildingDataByPvpBuildingList(aData);
            if (tempData != null)
            {
                if (!pvpBuildingDatasDic.ContainsKey(aData.id))
                {
                    pvpBuildingDatasDic.Add(aData.id, tempData);
                }
            }
        }

        public void UpDataFormData(List<formInfo> datas)
        {
            // Replaces all enemy formation entries with the received ones. Each gets level_id 0,
            // so all are grouped under key 0 in arrival order, with skill_order set to -1.
            pveFormDatasDic.Clear();
            foreach (formInfo pf in datas)
            {
                pve_form_list.pve_form_list_data d = new pve_form_list.pve_form_list_data();
                d.level_id = 0;
                d.team_type = pf.team_type;
                d.team_shape = pf.team_shape;
                d.member_num = pf.member_num;
                d.pos_x = pf.pos_x;
                d.pos_y = pf.pos_y;
                d.pos_z = pf.pos_z;
                d.team_type = pf.team_type;
                d.card_id = pf.card_id;
                d.suits = pf.suits;
                d.num = pf.num;
                d.level = pf.level;
                d.quality = pf.quality;
                d.grade = pf.grade;
                d.hero_id = pf.hero_id;
                d.army_id = pf.army_id;
                d.hero_pos_x = pf.hero_pos_x;
                d.hero_pos_y = pf.hero_pos_y;
                d.hero_pos_z = pf.hero_pos_z;
                d.status = pf.status;
                d.wave = pf.wave;
                d.skill_order = -1;
                d.star = pf.star;
                d.show_type = pf.show_type;
                AddPveFormData(d);
            }
        }

        public void RemoveRoleData(int id)
        {

        }




        /// <summary>
        /// Empties the stage, role, skill, card, form and building containers, including the unlock
        /// links, while missions, PVP opponent data and mail stay.
        /// </summary>
        public void ClearDynamicData()
        {
            totalStageDict.Clear();
            myPveStages.Clear();
            roleDatas.Clear();
            roleDatasDic.Clear();
            skillLists.Clear();
            skillListDic.Clear();
            cardLists.Clear();
            cardListsDic.Clear();
            pveFormDatasDic.Clear();
            buildingDatasDic.Clear();
            formDatasDic.Clear();
            myPvpStageDict.Clear();
            unlockStagePvedict.Clear();
        }

        //-------------------for StandAlone---------------------
        public void LoadDataForStandAlone()
        {

            // Builds local state from the data tables in this order: roles, buildings, skills,
            // cards, forms, enemy forms, stages, enemies, soldier cards and PVP opponent data.
            // Forms come after cards so their card lookup finds the loaded cards.
            ClearDynamicData();

            card_list.LoadAllData();
            foreach (card_list.card_list_data data in card_list.dataMap.Values)
            {
                AddRoleData(data);
            }

            building_list.LoadAllData();
            foreach (building_list.building_list_data data in building_list.dataMap.Values)
            {
                AddBuildingData(data);
            }
            skill_list.LoadAllData();
            foreach (skill_list.skill_list_data data in skill_list.dataMap.Values)
            {
                AddSkillData(data);
            }
            foreach (card_list.card_list_data data in card_list.dataMap.Values)
            {
                AddCardData(data);
            }
            form_list.LoadAllData();
            foreach (form_list.form_list_data data in form_list.dataMap.Values)
            {
                AddFormData(data);
            }

            pve_form_info.LoadAllData();
            foreach (pve_form_info.pve_form_info_data data in pve_form_info.dataMap.Values)
            {
                AddPveFormData_Info(data);
            }

            loadMyLevels();

            enemy_list.LoadAllData();
            foreach (enemy_list.enemy_list_data data in enemy_list.dataMap.Values)
            {
                EnemyData newobj = new EnemyData();
                newobj.enemy_data = data;
                enemyList.Add(newobj);
                enemyListDic.Add(newobj.enemy_data.id, newobj);
            }
            // The soldier card map is cleared here because ClearDynamicData does not cover it.
            armyCardDatasDic.Clear();
            army_list.LoadAllData();
            foreach (army_list.army_list_data data in army_list.dataMap.Values)
            {
                SoldierCardData newobj = new SoldierCardData();
                newobj.id = data.id;
                newobj.num = data.num;
                armyCardDatasDic.Add(newobj.id, newobj);
            }

            LoadPvpInfo();




        }

        public void LoadDataWhenToHome()
        {
            // Builds the item-to-stage index, which InitCardGet_StageId does only while the index
            // is empty.
            InitCardGet_StageId();
        }

        /// <summary>
        /// Resets role, skill, card, form, building and PVP containers, then creates a local user
        /// with fixed starting values, loads card grade and suit tables, and sets default legion
        /// positions and first-click flags. The stage containers other than the unlock links are
        /// not cleared here.
        /// </summary>
        public void loadCacheByDB()
        {


            SysUtil.DumpLastTimeInterval("do : StartLoad CacheDB!");


            roleDatas.Clear();
            roleDatasDic.Clear();
            skillLists.Clear();
            skillListDic.Clear();
            cardLists.Clear();
            cardListsDic.Clear();
            pveFormDatasDic.Clear();
            unlockStagePvedict.Clear();
            buildingDatasDic.Clear();
            formDatasDic.Clear();

            pvpRoleDatas.Clear();
            pvpRoleDatasDic.Clear();
            pvpFormDatasDic.Clear();
            pvpBuildingDatasDic.Clear();

            SysUtil.DumpLastTimeInterval("do : Clear AllDic");





            this.userListData = new user_list.user_list_data();
            this.userListData.id = 1;
            this.userListData.user_name = "standalone";
            this.userListData.self_status = string.Empty;
            this.userListData.level = 1;
            this.userListData.exp = 0;
            this.userListData.energy = 100;
            this.userListData.stamina = 15;
            this.userListData.gold = 200000;
            this.userListData.diamond = 10000;
            this.userListData.arena_money = 1000;
            this.userListData.show_card_id = 2;
            this.userListData.vip = 0;
            this.userListData.gacha_cnt = 5;
            this.userListData.gacha_credit = 1000;
            this.userListData.guide_id = 2;

            Welvavex.Base.Db.card_grade_info.LoadAllData();

            SysUtil.DumpLastTimeInterval("do : card_grade_info LoadAllData");
            Welvavex.Base.Db.suit_info.LoadAllData();
            // Suit rows are copied in the table's enumeration order into SuitInfoArray, one row
            // per suit with four damage factors. The array has four rows, so a table with more
            // than four rows throws IndexOutOfRangeException.
            int count = 0;
            foreach (suit_info.suit_info_data sid in Welvavex.Base.Db.suit_info.dataMap.Values)
            {
                SuitInfoArray[count, 0] = sid.dmg_factor1;
                SuitInfoArray[count, 1] = sid.dmg_factor2;
                SuitInfoArray[count, 2] = sid.dmg_factor3;
                SuitInfoArray[count, 3] = sid.dmg_factor4;


                count++;
            }
            SetDefaultLegionPos();
            InitFirstClickFeature();
        }
        public int[,] SuitInfoArray = new int[4, 4];
        public void NetUpdateIsExChangeGiftOpen(int isOpen)
        {
            //0 兑换码开放，1 兑换码不开放
            isExChangeGiftOpen = (0 == isOpen);
        }
        public void SetEnteyInfo(entryInfo info)
        {
            currEntryInfo = info;
        }

        public void SetGameConfig(gameConfig config)
        {
            currGameConfig = config;
            // The marquee is started only after the config is stored.
            MarqueeData.GetInstance().StartMarquee();
        }

        public bool IsExChangeGiftOpen()
        {
            return isExChangeGiftOpen;
        }

        private const int MAX_PVE = 50;
        /// <summary>
        /// Fills one more flag than there are feature unlock rows, all set to 1, so no feature
        /// counts as clicked for the first time. GetHomeFeatureState reads the list with 1-based
        /// feature values.
        /// </summary>
        public void InitFirstClickFeature()
        {
            first_click_btn.Clear();
            int count = Welvavex.Base.Db.feature_unlock_info.GetDataCount() + 1;
            for (int i = 0; i < count; ++i)
            {
                first_click_btn.Add(1);
            }
        }

        /// <summary>
        /// Replaces the flags with the server's list in order, where 0 marks a feature not yet
        /// clicked.
        /// </summary>
        public void UpdateFirstClickFeature(List<int> features)
        {
            first_click_btn.Clear();
            foreach (int f in features)
            {
                first_click_btn.Add(f);
            }
        }

        public List<int> first_click_btn = new List<int>();

        /// <summary>
        /// A locked feature returns elocked. Otherwise the feature's enum value is used 1-based:
        /// feature k reads first_click_btn[k - 1], where 0 gives eFirstTime and any other value
        /// eNormal. With 5 flags, feature 5 reads index 4, while feature 6 asserts and returns
        /// elocked.
        /// </summary>
        public EFeatureState GetHomeFeatureState(EHomeFeature feature)
        {
            bool isUnlocked = false;
            EFeatureState state = EFeatureState.elocked;
            Formula_cs.IsFeatureUnlock(feature, out isUnlocked);
            if (!isUnlocked)
            {
                state = EFeatureState.elocked;
                return state;
            }
            if ((int)feature > first_click_btn.Count)
            {
                Logger.Assert(false, "error! invalid EHomeFeature value = " + feature);
                return state;
            }

            int featureState = first_click_btn[(int)feature - 1];
            if (featureState == 0)
            {
                state = EFeatureState.eFirstTime;
            }
            else
            {
                state = EFeatureState.eNormal;
            }

            return state;
        }

        public bool IsFirstClickFeature(EHomeFeature feature)
        {
            // True only for an unlocked feature whose flag is 0.
            if (GetHomeFeatureState(feature) == EFeatureState.eFirstTime)
            {
                return true;
            }
            return false;
        }

        public void SetDefaultLegionPos()
        {
            // Takes the level_id 0 rows of the pve form table as the default layout, skipping
            // team_type 3. Hero and soldier positions are collected in matching order, with z
            // negated.
            List<Welvavex.Base.Db.pve_form_info.pve_form_info_data> pveList = Welvavex.Base.Db.pve_form_info.GetDataByQuery(new string[] { "level_id" }, new string[] { "=" }, new string[] { "0" });
            if (null == pveList)
            {
                Logger.Assert((null != pveList), GetType().ToString() + " pveList is null!!!");
                return;
            }
            FormationCommonDef.defaultLegion_HeroPos.Clear();
            FormationCommonDef.defaultLegion_SoldierPos.Clear();
            foreach (var item in pveList)
            {
                if (item.level_id == 0 && item.team_type != 3)
                {
                    FormationCommonDef.defaultLegion_HeroPos.Add(new Vector3(item.hero_pos_x, item.hero_pos_y, item.hero_pos_z * (-1)));
                    FormationCommonDef.defaultLegion_SoldierPos.Add(new Vector3(item.pos_x, item.pos_y, item.pos_z * (-1)));
                }
            }
        }

        /// <summary>
        /// Loads the three PVP tables and stores their rows. Each building call clears the building
        /// map, so only the last building row remains.
        /// </summary>
        private void LoadPvpInfo()
        {
            pvp_card_list.LoadAllData();
            pvp_form_list.LoadAllData();
            pvp_building_list.LoadAllData();
            foreach (pvp_card_list.pvp_card_list_data data in pvp_card_list.dataMap.Values)
            {
                AddPvpRoleData(data);
            }

            foreach (pvp_building_list.pvp_building_list_data data in pvp_building_list.dataMap.Values)
            {
                AddPvpBuildingData(data);
            }
            foreach (pvp_form_list.pvp_form_list_data data in pvp_form_list.dataMap.Values)
            {
                AddPvpFormData(data);
            }


        }

        /// <summary>
        /// Loads the PVE stage table and stores each row through the obsolete AddPveStage, then
        /// does the same for PVP stages through AddPvpStage. Each table is unloaded once consumed.
        /// </summary>
        private void loadMyLevels()
        {
            Welvavex.Base.Db.pve_stage_list.LoadAllData();
            Debug.LogError("pve_stage_list.dataMap.Values : " + pve_stage_list.dataMap.Values.Count);
            foreach (Welvavex.Base.Db.pve_stage_list.pve_stage_list_data data in pve_stage_list.dataMap.Values)
            {
                StageListData row = new StageListData();
                row.stageInfoData = new Welvavex.Base.Db.stage_info.stage_info_data();
                row.pveStageListData = data;
                row.stageInfoData = Formula_cs.GetPveStageInfoDataByID(data.stage_id);
                row.pvpStageListData = new Welvavex.Base.Db.pvp_stage_list.pvp_stage_list_data();
                AddPveStage(row);
            }

            Welvavex.Base.Db.pve_stage_list.UnLoadAllData();

            Welvavex.Base.Db.pvp_stage_list.LoadAllData();
            foreach (Welvavex.Base.Db.pvp_stage_list.pvp_stage_list_data data in pvp_stage_list.dataMap.Values)
            {
                StageListData row = new StageListData();
                row.stageInfoData = Formula_cs.GetPveStageInfoDataByID(data.stage_id);
                row.pvpStageListData = new Welvavex.Base.Db.pvp_stage_list.pvp_stage_list_data();
                row.pvpStageListData = data;
                AddPvpStage(row);
            }
            Welvavex.Base.Db.pvp_stage_list.UnLoadAllData();
        }

        /// <summary>
        /// A stage counts as open once it has an entry in myPveStages.
        /// </summary>
        public bool IsStageOpen(int stageId)
        {
            return myPveStages.ContainsKey(stageId);
        }

        /// <summary>
        /// 获取最大关卡stage_id
        /// </summary>
        /// <returns></returns>
        public int GetLastPveStageID()
        {
            // SortedList keeps keys ascending, so the last key is the highest stage id. With no
            // stages the result is 0.
            IList<int> keylist = myPveStages.Keys;
            int lastStageid = 0;
            var length = keylist.Count;
            if (length > 0)
            {
                lastStageid = keylist[length - 1];
            }

            return lastStageid;
        }
        /// <summary>
        /// 获取最大关卡stageListData
        /// </summary>
        /// <returns></returns>
        public StageListData GetLastPveStageData()
        {
            // Looks up the id from GetLastPveStageID. With no stages that id is 0, and the lookup
            // throws KeyNotFoundException unless a stage with id 0 is stored.
            return myPveStages[GetLastPveStageID()];
        }
        //根据最大关卡刷新下一关
        public void GenNewPveStage()
        {
            //原来的难度
            EStageDifficulty oriDiff = IGameMapFactory.GetInstance().GetCurMapDifficulty();

            //生成普通关卡
            IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
            // The map factory's current difficulty decides which stage GetLatestPveStage returns,
            // so it is switched to normal and then to hard, one next stage is generated for each,
            // and the original difficulty is restored. A difficulty with no opened stage passes 0
            // and starts from the first stage.
            StageListData lastOpendStageNormalData = IGameMapFactory.GetInstance().GetLatestPveStage();
            GenNewPveStage(lastOpendStageNormalData != null ? lastOpendStageNormalData.stageInfoData.id : 0);

            //生成困难关卡
            IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
            StageListData lastOpendStageHarderData = IGameMapFactory.GetInstance().GetLatestPveStage();
            GenNewPveStage(lastOpendStageHarderData != null ? lastOpendStageHarderData.stageInfoData.id : 0);

            //还原难度
            IGameMapFactory.GetInstance().SetCurMapDifficulty(oriDiff);
        }

        /// <summary>
        /// 获取下一关拿服务器数据，没有就创建这一关默认数据
        /// </summary>
        /// <param name="stageId">上一关stageID</param>
        public void GenNewPveStage(int stageId)
        {
            // A stage id of 0 or less opens the first stage of the current difficulty, with map id
            // 1 and zero progress, but only if it can be activated and is not stored yet.
            if (0 >= stageId)
            {
                nextStageId = IGameMapFactory.GetInstance().GetFirstStageId();

                if (IGameMapFactory.GetInstance().CanPveStageBeActived(nextStageId) == ELogicErrorCode.eSucceed)
                {
                    if (!myPveStages.ContainsKey(nextStageId))
                    {
                        //关卡状态为默认状态
                        AddPveStage(nextStageId, 1, 0, 0, 0, 0, 0, 0, 0);
                    }
                }

            }
            else
            {
                // Otherwise the stage after the given one is looked up and, if it can be
                // activated, added with zero progress through AddPveStage.
                nextStageId = IGameMapFactory.GetInstance().GetNextPveStageId(stageId);
                if (IGameMapFactory.GetInstance().CanPveStageBeActived(nextStageId) == ELogicErrorCode.eSucceed)
                {
                    stage_info.stage_info_data data = Formula_cs.GetPveStageInfoDataByID(nextStageId);
                    AddPveStage(nextStageId, data.map_id, 0, 0, 0, 0, 0, 0, 0);
                    // 投机取巧方式，针对key=M_0_01,需要创建出难度困难的M_0_01
                    if (data.difficulty == (int)EStageDifficulty.eNormal)
                    {
                        // Switching to hard and passing 0 opens the first hard stage if it is
                        // missing, after which the difficulty is set to normal.
                        IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
                        GenNewPveStage(0);
                        IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
                    }
                }
            }
        }

        public void InitCardGet_StageId()
        {
            // Built only once: a non-empty index returns at once, so later stage table changes are
            // not picked up. The stage table is loaded for indexing and unloaded afterwards.
            if (null != cardGet_StageId && 0 < cardGet_StageId.Count)
                return;
            cardGet_StageId.Clear();
            stage_info.LoadAllData();
            foreach (stage_info.stage_info_data data in stage_info.dataMap.Values)
            {
                AddCardGetStageId(data);
            }
            stage_info.UnLoadAllData();
        }

        public void MailEnqueue(playerMail mail)
        {
            Debug.Log("MailEnqueue----------->");
            // Locks the mail list. A mail whose id is already stored replaces the old record and
            // is marked not collected again; a new mail has its text prepared through Formula_cs
            // before it is appended.
            lock (mails)
            {
                Debug.Log("Mail ID : " + mail.id);
                foreach (Mail haveMail in mails)
                {
                    if (haveMail.mail.id == mail.id)
                    {
                        haveMail.mail = mail;
                        haveMail.got = false;
                        return;
                    }
                }

                Mail tempMail = new Mail();
                tempMail.mail = mail;
                tempMail.got = false;
                Formula_cs.UpdateMailText(tempMail);
                mails.Add(tempMail);
            }
        }

        public void MailEnqueue(List<playerMail> mails)
        {
            // The parameter hides the mails field; each entry goes through the locked single-mail
            // overload.
            int count = mails.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                playerMail mail = mails[ix];
                MailEnqueue(mail);
            }
        }

        public List<Mail> mails = new List<Mail>();
        /// <summary>
        /// Current user record, overwritten by NetUpdata_Meta and replaced with local defaults by
        /// loadCacheByDB.
        /// </summary>
        public user_list.user_list_data userListData = new user_list.user_list_data();
        /// <summary>
        /// Set from arena rank messages in RefresharenaRank and RefarenaList.
        /// </summary>
        public string playerId = string.Empty;

        //pvp情报记录相关

        public List<EnemyData> enemyList = new List<EnemyData>();
        /// <summary>
        /// Filled from the enemy table by LoadDataForStandAlone.
        /// </summary>
        public Dictionary<int, EnemyData> enemyListDic = new Dictionary<int, EnemyData>();

        public void ClearPvpHistory()
        {
            // Empties both history containers together so they stay paired.
            intelligenceLists.Clear();
            intelligenceListsDic.Clear();
        }

        public void AddPvpHistory(List<pvpHistory> ph)
        {
            // Appends each history entry in order through the single-entry overload.
            int count = ph.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                AddPvpHistory(ph[ix]);
            }
        }

        public void AddPvpHistory(pvpHistory pvp)
        {


            // Appended at the end. Dictionary.Add throws if the history id is already stored.
            IntelligenceData newData = new IntelligenceData();
            newData.Intelligence_data = pvp;
            intelligenceLists.Add(newData);
            intelligenceListsDic.Add(newData.Intelligence_data.id, newData);

        }

        /// <summary>
        /// Inserts at the front so the newest record comes first; a repeated id throws like
        /// AddPvpHistory.
        /// </summary>
        public void AddPvpHistoryAtIndexZero(pvpHistory pvp)
        {
            IntelligenceData newData = new IntelligenceData();
            newData.Intelligence_data = pvp;
            intelligenceLists.Insert(0, newData);
            intelligenceListsDic.Add(newData.Intelligence_data.id, newData);
        }

        // 暂时存储未处理的人名，之后询问服务器数据后从这里删除
        public void AddPendingPlayerName(string name)
        {
            // Locks on this object so that enqueueing and getPendingPlayerName do not overlap.
            lock (this)
            {
                PendingPlayerName.Enqueue(name);
            }
        }

        public void AddPendingPlayerName(List<string> names)
        {
            // Enqueues the names in list order.
            int count = names.Count;
            for (int ix = 0; ix < count; ++ix)
            {
                PendingPlayerName.Enqueue(names[ix]);
            }
        }

        /// <summary>
        /// Removes and returns the oldest pending name under the same lock, or string.Empty when
        /// none are queued.
        /// </summary>
        public string getPendingPlayerName()
        {
            string name = string.Empty;
            lock (this)
            {
                if (PendingPlayerName.Count > 0)
                {
                    name = PendingPlayerName.Dequeue();
                }
            }
            return name;
        }

        public void removePendingPlayerName()
        {
            PendingPlayerName.Clear();
        }
        public int[] newPveStageIdStoryInfo = new int[4];
        /// <summary>
        /// FIFO of player names waiting for a server lookup.
        /// </summary>
        Queue<string> PendingPlayerName = new Queue<string>();

        public string userid
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }
        public string token
        {
            get
            {
                return _token;
            }
            set
            {
                _token = value;
            }
        }
        public string userAccount
        {
            get
            {
                return _userAccount;
            }
            set
            {
                _userAccount = value;
            }
        }

        string _userAccount = string.Empty;
        string _token = string.Empty;
        string _userid = string.Empty;

        /// <summary>
        /// Reads the stored login values from PlayerPrefs; keys that were never saved give
        /// PlayerPrefs' default value.
        /// </summary>
        public void LoadLocalToken()
        {
            userid = PlayerPrefs.GetString("userid");
            token = PlayerPrefs.GetString("token");
            userAccount = PlayerPrefs.GetString("account");
            Logger.LogMsg("=========== LoadLocalToken userid=" + userid + " account=" + userAccount);
        }
        /// <summary>
        /// Updates memory and PlayerPrefs together. The userAccount parameter hides the property,
        /// so this.userAccount is needed to write the property.
        /// </summary>
        public void SaveToken(string aUserid, string aToken, string userAccount)
        {
            userid = aUserid;
            token = aToken;
            this.userAccount = userAccount;
            PlayerPrefs.SetString("userid", userid);
            PlayerPrefs.SetString("token", token);
            PlayerPrefs.SetString("account", this.userAccount);
            Logger.LogMsg("============== SaveToken userid=" + aUserid + " account=" + userAccount);
        }
        public void RemoveLocalToken()
        {
            // PlayerPrefs.DeleteAll removes every stored key of the application, not only the
            // three login keys.
            PlayerPrefs.DeleteAll();
        }


        public PlayerSign sign = new PlayerSign();

        public List<DailyGift> dailyGiftList = new List<DailyGift>();

        public List<MissionData> dailyQuestList = new List<MissionData>();

        public void ClearSignData()
        {
            // Clears only the gift list; the sign object keeps its month and count.
            dailyGiftList.Clear();
        }

        public void UpdateSignData(playerSign ps)
        {
            // A null message is ignored; otherwise month, count and today are copied onto the
            // existing sign object.
            if (ps == null)
            {
                return;
            }
            
            sign.daily_gift_month = ps.month;
            sign.daily_gift_count = ps.cnt;
            sign.today = ps.today;
        }

        public TowerInfo towerForm = new TowerInfo();
        /// <summary>
        /// Starts at -1 until a caller assigns a server id.
        /// </summary>
        public int currentServerId = -1;

        /// <summary>
        /// Stores the tower form and computes each total as the force buffer plus the suit buffer,
        /// for example an hp of 100 and 50 gives hp_All 150. The null check creates an object that
        /// the next line replaces. The eGerTowerForm event is sent afterwards.
        /// </summary>
        public void UpdateTowerForm(towerFormInfo towerinfo)
        {
            if (towerForm.towerform == null) { towerForm.towerform = new towerFormInfo(); }
            towerForm.towerform = towerinfo;
            towerForm.hp_All = towerinfo.forceBuffer.hp_enhance + towerinfo.suitBuffer.hp_enhance;
            towerForm.mg_atk_All = towerinfo.forceBuffer.mg_atk_enhance + towerinfo.suitBuffer.mg_atk_enhance;
            towerForm.mg_def_All = towerinfo.forceBuffer.mg_def_enhance + towerinfo.suitBuffer.mg_def_enhance;
            towerForm.ph_atk_All = towerinfo.forceBuffer.ph_atk_enhance + towerinfo.suitBuffer.ph_atk_enhance;
            towerForm.ph_def_All = towerinfo.forceBuffer.ph_def_enhance + towerinfo.suitBuffer.ph_def_enhance;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(new Welvavex.Base.Event.EventDataBase((int)EGameEvent.eGerTowerForm));
        }

        /// <summary>
        /// Day change: updates the sign data, resets the daily times of PVE stages in both stage
        /// containers (the second loop also reaches stages held only in totalStageDict), and resets
        /// the refresh counters of PVP stages.
        /// </summary>
        public void DateChangeUpdate(playerSign ps)
        {
            UpdateSignData(ps);
            foreach (StageListData data in myPveStages.Values)
            {
                if (null != data.pveStageListData) data.pveStageListData.times = 0;
            }

            foreach (SortedDictionary<int, StageListData> dic in totalStageDict.Values)
            {
                foreach (StageListData data in dic.Values)
                {
                    if (null != data.pveStageListData) data.pveStageListData.times = 0;
                }
            }

            foreach (StageListData data in myPvpStageDict.Values)
            {
                if (null != data.pvpStageListData) data.pvpStageListData.refresh_times = 0;
            }
        }
    }
}

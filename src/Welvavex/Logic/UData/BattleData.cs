/** @file BattleData.cs
 *  @brief  Battle Data 战斗的数据管理器
 *
 * @class Welvavex::BattleData
 * @brief  Battle Data 战斗的数据管理器
 *
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;
using Welvavex.Logic.Role;

using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.BattleTeam.Imple;

using Welvavex.Logic.Formation;
using Welvavex.Logic.Skill;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using static Welvavex.Base.Db.role_info;
using static Welvavex.Base.Db.tve_stage_info;

using Welvavex.Logic.TimeClock;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UData{
	public class BattleData {
        #region cosnt values
        public const float perDotTime = 3;
        /// 能源上限
        public const float MaxEnergyCount = 99;
        /// <summary>
        /// Energy is stored as a float per side, so each timer tick adds a third of a point. With
        /// the 1000 ms interval that Play passes to CreateDataTimer, a side gains one whole point
        /// for every three counted ticks. ChangeEnergy caps the total at MaxEnergyCount.
        /// </summary>
        public const float EnergyGrowStep = 1f / 3f;
        #endregion
        

        #region Temp Data
        /// <summary>
        /// Sets the length of missionResult. CalculatePveResult writes index 0 for the win, index 1
        /// for the kill percentage and index 2 for the legion-loss condition.
        /// </summary>
        public static int missionLen = 3;
        /// <summary>
        /// ChangeEnergy returns at once for a side whose flag is false. Play sets both flags to
        /// true, and StopEnergy clears them.
        /// </summary>
        private bool playerAEnableUpdateEnergy = true;
        private bool playerBEnableUpdateEnergy = true;
        /// <summary>
        /// Maps each side to its current energy, including the fractional part. InitEnergyDotDic
        /// fills it with the two initial energies. ClearEnergy empties it, and after that the
        /// direct indexers in EnergyDotEnough, EnergyDotfFull and ChangeEnergy throw
        /// KeyNotFoundException. GetCurEnergy and SetEnergy check for the key first.
        /// </summary>
        private Dictionary<EPlayerSide, float> energyDotDic = new Dictionary<EPlayerSide, float>();
        public Dictionary<EPlayerSide, float> EnergyDotDic
        {
            set{ energyDotDic = value; }
            get{ return energyDotDic; }
        }

        public bool CloseSkillBtnEffect=false;
        private bool isInitDotEffect;
        public bool IsInitDotEffect
        {
            set{ isInitDotEffect = value; }
            get{ return isInitDotEffect; }
        }

        public int time_minute;
        public int time_second;
        /// <summary>
        /// Holds the new-enemy event while its appear-effect chain runs across several timers and
        /// camera callbacks. OnNewEnemyAppearEnd sets it back to null.
        /// </summary>
        private Event_NewEnemyAppear eventN;
        /// <summary>
        /// startTime is the Time.time value in milliseconds at the last counted tick. interval is
        /// the timer period in milliseconds. time_pause makes OnTimerCb skip counting while still
        /// moving startTime forward.
        /// </summary>
        private long startTime;
        private int interval;
        private int timeBase;
        private int timeOffset;
        private bool time_pause;
        private RoleData reliefTroopTeamData;

        public bool isVictory;
        public int enemyForce;
        public int robTalLangId;
        public int treaChipId;
        public int isGet;
        /// <summary>
        /// LegionDie increments this for player A legions with a positive id. CalculatePveResult
        /// awards the loss star only while it stays below deadLegionCount_standard.
        /// </summary>
        public int deadLegionCount;
        public bool deadLegionUnderCount;
        public bool isSurvivalOverPercent;
        public int killPercent;
        public bool isKillOverPercent;
        public int battleTime;
        private bool recordBattleTime;
        public bool isInSpeTime;
        public bool towerBloodLeftOverStandard;
        public int starCount;
        public int coin;
        public int exp;
        public int endTime;
        public int resourceType;
        public int curLevel;
        public StageListData stageData;
        public ELevelType stageType;
        public EGoal goalType;

        public Dictionary<int, int[]> pvpRoleBufInfoDic = new Dictionary<int, int[]>();
        /// <summary>
        /// Allows reinforcements once per battle. The first qualifying player legion death clears
        /// it before calling ReliefTroopGo. SetReinforceData turns it on or off, and DestroyData
        /// sets it back to true.
        /// </summary>
        public bool reliefTroop = true;
        public string enemyName = string.Empty;
        public string enemyPlayerId = string.Empty;
        private string offenseMissionLables = "battle_atk_cond";
        private string defenseMissionLables = "battle_def_cond";
        private string killbossMissionLables = "battle_killboss_cond";
        public string MissionLables = string.Empty;
        public bool[] missionResult = new bool[missionLen];
        /// <summary>
        /// Thresholds for the star conditions in CalculatePveResult. With killPercent_standard at
        /// 100, the kill star needs every enemy counted as dead. With deadLegionCount_standard at
        /// 1, the loss star needs no dead player legion at all.
        /// </summary>
        public int deadLegionCount_standard = 1;
        public int survivalPercent_standard = 100;
        public int killPercent_standard = 100;
        public int ofBattleTime_standard = 60;
        public int deBattleTime_standard = 120;
        public int towerBloodLeft_standard = 50;
        public float survivalRate = 1f;
        public int cardId = -1;
        public int cardColor = -1;
        public int newGold = 999;
        public int newExp = 909;
        public int newGloryGold = 90909;
        public int ActivityID = -1;
        public string PvpPlayerID = string.Empty;

        /// <summary>
        /// Both arrays are indexed by (int)side, so the side values must be 0 or 1. The -1 start
        /// lets the first non-negative combat value passed to SetMaxCombatRoleId replace the entry.
        /// </summary>
        private int[] superHeroId = new int[2]{-1, -1};
        private int[] superHeroCombat = new int[2]{-1, -1};
        /// <summary>
        /// 用于同一方 设置最大战斗力
        /// </summary>
        /// <value>The super hero identifier.</value>
        public int[] SuperHeroId
        {
            set{ this.superHeroId = value; }
            get{ return superHeroId; }
        }

        /// <summary>
        /// 用于同一方 设置最大战斗力
        /// </summary>
        /// <value>The super hero identifier.</value>
        public int[] SuperHeroCombat
        {
            set{ this.superHeroCombat = value; }
            get{ return superHeroCombat; }
        }

		/// <summary>
		/// Indexed by (int)side. SetMemberCountChange subtracts from it.
		/// </summary>
		private int[] memberCount = new int[2];

		/// <summary>
		/// 现有成员数量
		/// </summary>
		/// <value>The memeber count.</value>
		public int[] MemeberCount
		{
			set{ memberCount = value;}
			get{ return memberCount; }
		}	

		private int[] force = new int[2];
		public int[] Force
		{
			set{ force = value;}
			get{ return force;}
		}	

		/// <summary>
		/// Per-legion battle state for player A and for the enemy. SetBloodChange, SetTeamForce and
		/// OnDead pick one of the two by side. Only the player dictionary is cleared by DestroyData
		/// and ClearAllTeam.
		/// </summary>
		private Dictionary<int, BattleLegionData> legionDataDic = new Dictionary<int, BattleLegionData>();
		private Dictionary<int, BattleLegionData> enemyLegionDataDic = new Dictionary<int, BattleLegionData>();

		public Dictionary<int, BattleLegionData> mLegionDataDic
		{
			set{ legionDataDic = value; }
			get{ return legionDataDic; }
		}
		public Dictionary<int, BattleLegionData> mEnemyLegionDataDic
		{
			set{ enemyLegionDataDic = value; }
			get{ return enemyLegionDataDic;}
		}

		/// <summary>
		/// Gives the cycle length of tempCD for each side. OnTimerCb counts tempCD up by one per
		/// counted tick during the battle state and resets it to 0 when it reaches this value.
		/// </summary>
		private int[] energyCoolDown = new int[]{5, 5};
		/// <summary>
		/// 能量cooldown时间
		/// </summary>
		/// <value>The energy cool down.</value>
		public int[] EnergyCoolDown
		{
			set{ energyCoolDown = value; }
			get{ return energyCoolDown; }
		}

		private float[] towerBlood = new float[2];
		/// <summary>
		/// 塔的血量
		/// </summary>
		/// <value>The m tower blood.</value>
		public float[] mTowerBlood
		{
			set{ towerBlood = value; }
			get{ return towerBlood; }
		}

		/// <summary>
		/// Holds one dictionary per side, indexed by (int)side. ClearAllTeam and DestroyData clear
		/// them.
		/// </summary>
		private Dictionary<string, int>[] forceDic = new Dictionary<string, int>[]{ 
                                                                                    new Dictionary<string, int>(), 
                                                                                    new Dictionary<string, int>()
                                                                                  };
		public Dictionary<string, int>[] ForceDic{
			set{ forceDic = value; }
			get{ return forceDic; }
		}

		/// <summary>
		/// The constructor fills keys 1 to 4 with eDefense. The B dictionary starts empty.
		/// </summary>
		private Dictionary<int, EFightState> legionFightState_A = new Dictionary<int, EFightState>();
		public Dictionary<int, EFightState> LegionFightState_A
		{
			set{ legionFightState_A = value; }
			get{ return legionFightState_A; }
		}
		private Dictionary<int, EFightState> legionFightState_B = new Dictionary<int, EFightState>();
		public Dictionary<int, EFightState> LegionFightState_B
		{
			set{ legionFightState_B = value; }
			get{ return legionFightState_B; }
		}
		private EFightState mFightState = EFightState.eOffense;
		public EFightState fightState
		{
			set{ mFightState = value; }
			get{ return mFightState; }
		}

		public Dictionary<int, RoleData> playerRoleDic = new Dictionary<int, RoleData>();//玩家当前阵型中的角色 RoleData列表 。
		public Dictionary<int, RoleData> enemyRoleDic = new Dictionary<int, RoleData>();//敌方当前阵型中的角色 RoleData列表 。
		
		/// <summary>
		/// Holds the ids of dead legions for each side, in the order LegionDie recorded them.
		/// IsLegionIsAlive reads only the player A list.
		/// </summary>
		private List<int>[] dieLegionList = new List<int>[]{ new List<int>(), 
                                                            new List<int>()};
		/// <summary>
		/// 死军团列表 里面是死的军团ID 
		/// </summary>
		/// <value>The m die legion list.</value>
		public List<int>[] mDieLegionList
		{
			set{ dieLegionList = value; }
			get{ return dieLegionList; }
		}
		private float mPlayerAInitEnergy;
		public float PlayerAInitEnergy
		{
			set{ mPlayerAInitEnergy = value; }
			get{ return mPlayerAInitEnergy; }
		}	
		private float mPlayerBInitEnergy;
		public float PlayerBInitEnergy
		{
			set{ mPlayerBInitEnergy = value; }
			get{ return mPlayerBInitEnergy; }
		}	

		private int enemyAdviceForce;
		public int mEnemyAdviceForce{
			get{ return enemyAdviceForce; }
			set{ enemyAdviceForce = value; }
		}	

		private EGroupState playerState = EGroupState.eOffense;
        public EGroupState PlayerState{
			set{ playerState =  value;}
			get{ return playerState; }
		}	

		private ReinforceData reliefTroopPlayerInfo;
		/// <summary>
		/// 援军阵型
		/// </summary>
		/// <value>The m relief troop player info.</value>
		public ReinforceData mReliefTroopPlayerInfo
		{
			set{ reliefTroopPlayerInfo = value; }
			get{ return reliefTroopPlayerInfo; }
		}

		/// <summary>
		/// 当前关卡MapID
		/// </summary>
		/// <value>The current stage map identifier.</value>
		public int CurStageMapID
		{
			// Both this value and StageID live in the LocalUserData singleton, so they outlive
			// Destroy and a new BattleData instance sees the old values.
			set{ LocalUserData.GetInstance().curStageMapId = value; }
			get{ return LocalUserData.GetInstance().curStageMapId; }
		}

		/// <summary>
		/// 当前关卡ID
		/// </summary>
		/// <value>The stage identifier.</value>
		public int StageID
		{
			set{ LocalUserData.GetInstance().currentStageid = value; }
			get{ return LocalUserData.GetInstance().currentStageid; }
		}	

		private int pveLevelID;
		/// <summary>
		/// PVE关卡ID
		/// </summary>
		/// <value>The identifier of the pve level.</value>
		public int PveLevelID 
		{
			get{
                // In single mode this returns StageID, ignoring the stored pveLevelID. That
                // changes which key GetPveEnemyRoleDataDic looks up.
                if(Welvavex.Base.Util.SysUtil.isSingle){
                    return StageID;
                }
				return pveLevelID;
			}
			set{ pveLevelID = value; }
		}	

		private string mapString;
		public string mMapString
		{
			set{ mapString = value; }
			get{ return mapString; }
		}	

		private string[] missionLables;
		public string[] aMissionLables
		{
			set{ missionLables = value; }
			get{ return missionLables; }
		}	
        #endregion
        
        //以事件驱动游戏流程
		private static BattleData dataInstance;
		/// <summary>
		/// Creates the instance on first use. Destroy sets dataInstance to null, so the next call
		/// builds a new instance with every field at its initializer value.
		/// </summary>
		public static BattleData GetInstance()
		{
			if(dataInstance == null)
			{
				dataInstance = new BattleData();
			}
			return dataInstance;
		}

		private BattleData()
		{
			// Seeds the player A fight-state table with legion keys 1 to 4 as defense. Both
			// initial energies start at zero until a caller such as SetStageInfo sets them.
			for(int i = 1; i <= 4; ++ i)
			{
				LegionFightState_A.Add(i, EFightState.eDefense);
			}
			mPlayerAInitEnergy = 0f;
			mPlayerBInitEnergy = 0f;
		}
		#region Events
		/// <summary>
		/// The fight state is reset first. Handlers are then registered with the event factory and
		/// the reservable-event table is filled. Energy is seeded last from PlayerAInitEnergy and
		/// PlayerBInitEnergy, so those must be set before InitData runs.
		/// </summary>
		public void InitData()
		{
			fightState = EFightState.eOffense;
			RegisterBattleEvent();
			RecordBattleEvents();
			InitEnergyDotDic();
        }
        /// <summary>
        /// Three events go straight to their handlers. The other three go through ExecuteEvent,
        /// which looks the handler up in eventDic. Routing through eventDic lets
        /// ReserveAllEventHandle redirect those three into the pending queue while an animation
        /// plays.
        /// </summary>
        private void RegisterBattleEvent()
        {
			IEventFactory.GetInstance().RegisterEvent((int)EEventType.eStageCommon_NormalAttack,		OnNormalAttacked);
            IEventFactory.GetInstance().RegisterEvent((int)EEventType.eStageCommon_NewEnemyAppear, OnNewEnemyAppear);
            
            IEventFactory.GetInstance().RegisterEvent((int)EEventType.eStageCommon_JudgeHeroSkillEnable, OnEvent_JudgeHeroSkillEnable);
			//以下是可预约的
			IEventFactory.GetInstance().RegisterEvent((int)EEventType.eStageCommon_LoadNextEnemyWave,	ExecuteEvent);
			IEventFactory.GetInstance().RegisterEvent((int)EEventType.eStageCommon_HeroSkillStart,		ExecuteEvent);
			IEventFactory.GetInstance().RegisterEvent((int)EEventType.eStageCommon_ReinForce,			ExecuteEvent);
		}
        /// <summary>
        /// Must remove the same handler for each id that RegisterBattleEvent added. Destroy calls
        /// it after DestroyData.
        /// </summary>
        private void UnRegisterBattleEvent()
        {
			IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eStageCommon_NormalAttack,		OnNormalAttacked);
            IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eStageCommon_NewEnemyAppear, OnNewEnemyAppear);
            
			IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eStageCommon_JudgeHeroSkillEnable, OnEvent_JudgeHeroSkillEnable);
			//以下是可预约的
			IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eStageCommon_LoadNextEnemyWave,	ExecuteEvent);
			IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eStageCommon_HeroSkillStart,		ExecuteEvent);
			IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eStageCommon_ReinForce,			ExecuteEvent);
		}

		/// <summary>
		/// 记录战斗事件
		/// </summary>
		private void RecordBattleEvents()
		{
			// Fills eventDic with the real handlers. ReleaseAllEventHandle calls it again after
			// clearing the table, which undoes any redirection to ReceivePendingEvent.
			RecordBattleEvent((int)EEventType.eStageCommon_LoadNextEnemyWave,	LoadNextWaveEnemy);
			RecordBattleEvent((int)EEventType.eStageCommon_HeroSkillStart,		OnEvent_HeroSkill);
			RecordBattleEvent((int)EEventType.eStageCommon_ReinForce,			OnReinForce);
		}

		/// <summary>
		/// 清除战斗事件
		/// </summary>
		private void ClearBattleEvent()
		{
			if(eventDic != null)
			{
				eventDic.Clear();
			}
		}
		/// <summary>
		/// Maps a reservable event id to the handler ExecuteEvent will call. The handler is either
		/// the real one from RecordBattleEvents or ReceivePendingEvent while the event is reserved.
		/// </summary>
		private Dictionary<int, Void_EventDataBase> eventDic = new Dictionary<int, Void_EventDataBase>();
		/// <summary>
		/// 记录战斗事件
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="data">Data.</param>
		private void RecordBattleEvent(int eventId, Void_EventDataBase data)
		{
			if(eventDic == null)
			{
				eventDic = new Dictionary<int, Void_EventDataBase>();
			}
			// A second record for an id only logs a warning and keeps the first handler.
			// ReleaseAllEventHandle therefore clears the table before recording again.
			if(eventDic.ContainsKey(eventId))
			{
				Logger.LogWarning(" duplicate eventId add to battlEventList! eventId:" + eventId);
				return;
			}
			eventDic.Add(eventId, data);
		}
		/// <summary>
		/// 执行战斗事件
		/// </summary>
		/// <param name="data">Data.</param>
		private void ExecuteEvent(Welvavex.Base.Event.EventDataBase data)
		{
			// Ids with no entry, or with a null entry, are dropped silently.
			int eventId = data.Id;
			if(eventDic.ContainsKey(eventId) && eventDic[eventId] != null)
			{
				eventDic[eventId](data);
			}
		}
		//以下是待接收的事件队列

		private List<int> pendingQueue = new List<int>();
		/// <summary>
		/// pendingQueue keeps the arrival order of event ids, at most one entry per id.
		/// pendingBattleEvent holds the event data for each queued id.
		/// </summary>
		private Dictionary<int, EventDataBase> pendingBattleEvent = new Dictionary<int, EventDataBase>();
		/// <summary>
		/// 接收待处理的事件
		/// </summary>
		/// <param name="data">Data.</param>
		private void ReceivePendingEvent(EventDataBase data)
		{
			// Only the first event of each id is kept while it waits. A later event with the same
			// id is ignored until the queue is drained. If a data entry for an id is still in the
			// dictionary without a queue entry, it is overwritten.
			if(!pendingQueue.Contains(data.Id))
			{
				pendingQueue.Add(data.Id);
				if(!pendingBattleEvent.ContainsKey(data.Id))
				{
					pendingBattleEvent.Add(data.Id, data);
				}
				else
				{
					pendingBattleEvent[data.Id] = data;
				}
			}
		}
		/// <summary>
		/// 执行待处理的事件
		/// </summary>
		private void ExecutePendingEvent()
		{
			// ReleaseAllEventHandle must run before this method. Otherwise eventDic still points
			// at ReceivePendingEvent and each event would simply be queued again.
			if(pendingQueue == null || pendingQueue.Count <= 0
				||pendingBattleEvent == null || pendingBattleEvent.Count <= 0)
			{
				Logger.LogMsg("No pendingBattle Event!");
				return;
			}
			// The queue is copied and cleared before dispatch. A handler that reserves again, as
			// LoadNextWaveEnemy does, then sends the rest of the batch back into a fresh
			// pendingQueue. Those events wait for the next release instead of running now.
			List<int> batchQueue = new List<int>();
			batchQueue.AddRange(pendingQueue.GetRange(0, pendingQueue.Count));
			pendingQueue.Clear();
			for(int i = 0, count = batchQueue.Count; i < count; ++ i)
			{
				if(!pendingBattleEvent.ContainsKey(batchQueue[i]))
				{
					continue;
				}
				EventDataBase pendingData = pendingBattleEvent[batchQueue[i]];
				pendingBattleEvent.Remove(batchQueue[i]);
				// The data entry is removed before dispatch, so ReceivePendingEvent can add it
				// again if the handler table was reserved by an earlier item in this batch.
				ExecuteEvent(pendingData);
			}
			// Stored data is cleared only when nothing was queued again during the batch.
			if(pendingQueue.Count <= 0)
			{
				ClearPendingEvent();
			}
		}
		/// <summary>
		/// 清除待处理的事件
		/// </summary>
		private void ClearPendingEvent()
		{
			if(pendingBattleEvent != null)
			{
				pendingBattleEvent.Clear();
			}
			if(pendingQueue != null)
			{
				pendingQueue.Clear();
			}
		}
		/// <summary>
		/// 准备接受待处理的事件
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		private void ReserveAllEventHandle(int eventId)
		{
			// Every recorded handler except the one for eventId is pointed at ReceivePendingEvent.
			// For example, while a hero skill runs, HeroSkillStart still dispatches, but wave
			// loads and reinforcements are queued.
			List<int> itemQueue = new List<int>(eventDic.Keys);
			for(int i = 0, count = itemQueue.Count; i < count; ++ i)
			{
				if(itemQueue[i] != eventId)
				{
					eventDic[itemQueue[i]] = ReceivePendingEvent;
				}
			}
		}

		/// <summary>
		/// 释放所有的待处理事件
		/// </summary>
		private void ReleaseAllEventHandle()
		{
			// Clears and rebuilds the handler table so each reservable event reaches its real
			// handler again.
			ClearBattleEvent();
			RecordBattleEvents();
		}

        

		public void SetMaxCombatRoleId(EPlayerSide side, int combat, int heroId)
		{
			// Keeps the highest combat value seen for a side and the hero id that had it. A tie
			// keeps the earlier hero. For example, with the stored combat at 800, a call with 900
			// replaces both entries, and a call with 800 changes nothing.
			int sideCombat = SuperHeroCombat[(int)side];
			if(combat > sideCombat)
			{
				SuperHeroCombat[(int)side] = combat;
				SuperHeroId[(int)side] = heroId;
			}
		}
		public Dictionary<int, RoleData> GetBattleRoleDic(EPlayerSide side)
		{
			if(side == EPlayerSide.ePlayerA)
			{
				return playerRoleDic;
			}
			else
			{
				return enemyRoleDic;
			}
		}
		/// <summary>
		/// Gets the battle form dic.
		/// </summary>
		/// <returns>The battle form dic.</returns>
		/// <param name="formId">Form identifier.</param>
		public SortedList GetBattleFormDic(int formId)
		{
			// Dott stages accept only form id 1 and read the forms from the activity data. Other
			// stages return a new SortedList built from the stored form dictionary, so changes to
			// the result do not reach formDatasDic. A missing id asserts and returns null.
			if(this.stageType == ELevelType.eDott)
			{
				if(formId != 1)
				{
					Logger.Assert(false, " dott form id wrong! dott form id is :" + 1);
					return null;
				}
				return LocalUserData.GetInstance().GameActInstance.GetDottForms();
			}
			else
			{
				if(!LocalUserData.GetInstance().formDatasDic.ContainsKey(formId))
				{
					Logger.Assert(false, "LocalUserData.GetInstance ().formDatasDic don't Contains --building-- key :)" + formId);
					return null;
				}
				return new SortedList(LocalUserData.GetInstance().formDatasDic[formId]);
			}
		}
		public void OnNormalAttacked(EventDataBase eData)
		{
			Event_NormalAttacked ea = (Event_NormalAttacked)eData;
			IActor actor = ea.AttackActor;
		}

		public void AddSkillOrder(EPlayerSide side, int aSkill_order, int aLegionId, int aSkillId, int star, bool isHeroId = false)
		{
			skill_active_info_data_Extend skillData = null;

			// When isHeroId is true, aSkillId is read as a role id and the role's own skill id is
			// looked up. Otherwise it is used as a skill id directly.
			if(isHeroId)
			{
				skillData = Formula_cs.GetActiveSkillByIDAndStar(Formula_cs.GetRoleInfo(aSkillId).skill_id, star);
			}
			else
			{
				skillData = Formula_cs.GetActiveSkillByIDAndStar(aSkillId, star);
			}

			// Queues the skill in that side's skill machine. The queue entry carries the given
			// order, the skill's priority and point cost, and the legion id.
			GetSkillMachine(side).AddSkillInfo( SkillInfoFactory.CreateSkillInfo(aSkill_order, skillData.skillData.skill_priority, skillData.skill_point, aLegionId, side));
        }

        private SkillMachine playerASkillMachine;
        private SkillMachine playerBSkillMachine;
        /// <summary>
        /// 获取技能队列
        /// </summary>
        /// <returns>The skill machine.</returns>
        /// <param name="side">Side.</param>
        public SkillMachine GetSkillMachine(EPlayerSide side)
        {
            // Creates one skill machine per side on first use. DestroyData sets both to null, so
            // the next battle gets new machines.
            if(side == EPlayerSide.ePlayerA)
            {
                if(playerASkillMachine == null)
                {
                    playerASkillMachine = SkillMachineFactory.CreateNewSKillMachine(side);
                }
                return playerASkillMachine;
            }
            else
            {
                if(playerBSkillMachine == null)
                {
                    playerBSkillMachine = SkillMachineFactory.CreateNewSKillMachine(side);
                }
                return playerBSkillMachine;
            }
        }
		public void InitNewBeiGuideSkillMachine()
		{
			GetSkillMachine(EPlayerSide.ePlayerB).InitNewBeiGuide();
		}

        /// <summary>
        /// 刷新是否可以 机械手柄自动释放效果
        /// </summary>
        public void FreshAutoUseSkill()
        {
			// Player A auto-casts only when EnablePlayerAutoUseSkill allows it. Side B is always
			// asked to use a skill.
			if(EnablePlayerAutoUseSkill())
			{
				AutoUseSkill(EPlayerSide.ePlayerA, false);
			}
			AutoUseSkill(EPlayerSide.ePlayerB, false);
        }

		private EPlayerPlayModel mPlayModel = EPlayerPlayModel.eManual;

		/// <summary> 
		/// 玩家是否可以自动释放技能
		/// </summary>
		public bool EnablePlayerAutoUseSkill()
		{
			// True in the arena and rob stages, whatever the mode, and otherwise only when the
			// play mode is eAuto1.
			return stageType == ELevelType.PvpArena 
				|| (mPlayModel == EPlayerPlayModel.eAuto1)
				|| ELevelType.eRob == stageType;
		}
		public bool EnableChangePlayModel(bool showMsg)
		{
			// Arena and rob stages lock the mode and can show an error message. Other stages need
			// the eFightUp1 feature to be unlocked.
			if(         ELevelType.PvpArena == stageType
				|| ELevelType.eRob == stageType)//竞技场或扫荡宝箱时不能改变
			{
				if(showMsg)
				{
					ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.ePlayModeLockedInArena);//竞技场不可自动释放最强技能
				}
				return false;
			}
			if(!UICommonUtil.UnlockNewFeature(EHomeFeature.eFightUp1, showMsg))
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// 自动选择释放一个技能
        /// </summary>
        /// <param name="side">Side.</param>
        /// <param name="isForStory">If set to <c>true</c> is for story.</param>
        public void AutoUseSkill(EPlayerSide side, bool isForStory = false)
        {
            GetSkillMachine(side).UseSkill(isForStory);
        }
		/// <summary>
		/// 战斗开始
		/// </summary>
        public void Play()
		{
			// The one-second data timer drives the clock, battle-time counting and energy growth.
			// The skill machines start after energy is enabled, so points gained from the first
			// tick can be spent.
			CreateDataTimer(1000);
			BattleRecordTimeStart(true);
			EnalbeUpdateEnergy(EPlayerSide.ePlayerA, true);
			EnalbeUpdateEnergy(EPlayerSide.ePlayerB, true);

			GetSkillMachine(EPlayerSide.ePlayerA).Start();
			GetSkillMachine(EPlayerSide.ePlayerB).Start();

			// Arena and rob stages disable stage input and UI input. BattleEnd turns UI input back
			// on for the same stage types.
			if(ELevelType.PvpArena == stageType 
                || ELevelType.eRob == stageType)//竞技场需要玩家手动操作
			{
				StageBattleFactory.GetCurStageBattle().EnableAllInput(false);
				UIUtil.EnableUIInput(false);
			}
		}
		public void InitPlayerPlayModel()
		{
			// Loads the play mode saved for this stage type. StopAll writes it back.
			mPlayModel = LocalUserData.GetInstance().battleDataCommon.GetPlayModelByStageType(stageType);
		}

		private void NeedToAddEnergy(EPlayerSide side, int legionId, float attackHp, bool volunteer)
		{
			float hpReci = GetLegionTotalHpReciprocal(side, legionId);
			float delta = 5;//奖励系数
			if(volunteer)
			{
				delta = 6;
			}
			if(side == EPlayerSide.ePlayerB)
			{
				delta *= 0.05f;
			}
			float changeReward = hpReci * attackHp * delta;
		}
		public void InitEnergyDotDic()
		{
			// Add is safe after Clear. The values come from the two initial energies, read through
			// the singleton.
			EnergyDotDic.Clear();
			EnergyDotDic.Add(EPlayerSide.ePlayerA, GetInstance().mPlayerAInitEnergy);
			EnergyDotDic.Add(EPlayerSide.ePlayerB, GetInstance().mPlayerBInitEnergy);
		}

		/// <summary>
		/// 改变 能量点数
		/// </summary>
		/// <param name="side">Side.</param>
		/// <param name="dotCount">Dot count.</param>
		public void InitEnergyDotDic(EPlayerSide side, float dotCount)
		{
			// Overwrites the value directly, with no cap at MaxEnergyCount and no refresh
			// callback.
			EnergyDotDic[side] = dotCount;
		}
		/// <summary>
		/// 能量足够了吗!
		/// </summary>
		/// <returns><c>true</c>, if dot enough was energyed, <c>false</c> otherwise.</returns>
		/// <param name="side">Side.</param>
		/// <param name="energy">Energy.</param>
		public bool EnergyDotEnough(EPlayerSide side, float energy)
		{
			// Throws if the side has no entry, for example after ClearEnergy.
			float curEnergy = EnergyDotDic[side];
			return curEnergy >= energy;
		}

		/// <summary>
		/// 能量是否已满
		/// </summary>
		/// <param name="side">Side.</param>
		public bool EnergyDotfFull(EPlayerSide side)
		{
			return EnergyDotDic[side] >= MaxEnergyCount;
		}
		public void ChangeEnergy(EPlayerSide side, float value)
		{
			// Disabled sides are left unchanged, so both gains from the timer and spending through
			// UseEnergy have no effect once StopEnergy has run.
			if(! IsEnalbeUpdateEnergy(side))
			{//可以加点
				return;
			}
			
			float curValue = EnergyDotDic[side];
			float lastValue = EnergyDotDic[side];
			curValue += value;
			// Only the upper bound is clamped. A negative value lowers the total, and UseEnergy
			// checks beforehand that enough energy is present.
			if(curValue >= MaxEnergyCount)
			{
				curValue = MaxEnergyCount;
			}
			EnergyDotDic[side] = curValue;

			//界面
			if(this.onFreshEnergy != null)
			{
				this.onFreshEnergy(side);
			}
			// Events fire only when the whole-number part rises. For example, 2.9 plus 1/3 gives
			// 3.23, the integer parts go from 2 to 3, deltaCount is 1 and Event_EnergyUpdate is
			// sent. Going from 3.0 to 3.33, or spending energy, gives a deltaCount of 0 or less,
			// so nothing is sent.
			int curDotCount = (int)lastValue;
			int newDotCount = (int)curValue;
			int deltaCount = newDotCount - curDotCount;
			if(deltaCount >= 1)
			{
				//只有新增 抛技能响应消息
				Event_EnergyUpdate newEvent = new Event_EnergyUpdate();
				newEvent.energy_value = curValue;
				IEventFactory.GetInstance().SendEvent(newEvent);
			}

			// Side B tries to cast whenever it gains a whole point. Player A does the same only
			// when auto-cast is enabled.
			if( EPlayerSide.ePlayerB == side && deltaCount >= 1)
			{
				//敌人点数增加就释放回调
				AutoUseSkill(EPlayerSide.ePlayerB, false);
			}
			//可以自动释放角色技能的 增加点数 就释放回调
			if(EnablePlayerAutoUseSkill() && EPlayerSide.ePlayerA == side && deltaCount >= 1)
			{
				AutoUseSkill(EPlayerSide.ePlayerA, false);
			}
		}

		public bool UseEnergy(EPlayerSide side, float energy)
		{
			// Spending is refused once the stage battle has reached its end state, and also when
			// the side holds less than the requested amount.
			if( StageBattleFactory.GetCurStageBattle().GetCurState() == StageBattleState.eStateEnd)
			{
				return false;
			}
			if(! EnergyDotEnough(side, energy))
			{
				return false;
			}
			ChangeEnergy(side, energy * -1);
			return true;
        }
		/// <summary>
		/// 使能力量可以更新！
		/// </summary>
		/// <param name="side">Side.</param>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		public void EnalbeUpdateEnergy(EPlayerSide side, bool enable)
		{
			// Sides other than A and B are ignored. IsEnalbeUpdateEnergy reports false for them.
			switch(side)
			{
			case EPlayerSide.ePlayerA:
				playerAEnableUpdateEnergy = enable;
				break;
			case EPlayerSide.ePlayerB:
				playerBEnableUpdateEnergy = enable;
				break;
			}
		}
		public bool IsEnalbeUpdateEnergy(EPlayerSide side)
		{
			switch(side)
			{
			case EPlayerSide.ePlayerA:
				return playerAEnableUpdateEnergy;
			case EPlayerSide.ePlayerB:
				return playerBEnableUpdateEnergy;
			}
			return false;
		}
        /// <summary>
        /// 战斗结束
        /// </summary>
        public void BattleEnd()
        {
			// The data timer stops first, so no further tick adds energy or time after the flags
			// are cleared.
			StopDataTimer();
			
			StopEnergy();
			StopBattleTimeRecord();

			if(ELevelType.PvpArena == stageType 
                || ELevelType.eRob == stageType)
			{
				UIUtil.EnableUIInput(true);
			}
		}
		/// <summary>
		/// 清空能量点
		/// </summary>
		public void ClearEnergy()
		{
			EnergyDotDic.Clear();
		}
		/// <summary>
		/// 暂停能量点数刷新
		/// </summary>
		public void StopEnergy()
		{
			// Both sides stop gaining and spending energy. Listeners are told once.
			EnalbeUpdateEnergy(EPlayerSide.ePlayerA, false);
			EnalbeUpdateEnergy(EPlayerSide.ePlayerB, false);
			if(onStopEnergy != null)
			{
				onStopEnergy();
			}
		}
		public void StopEnergy(EPlayerSide eSide)
		{
			EnalbeUpdateEnergy(eSide, false);
			if(onStopEnergy != null)
			{
				onStopEnergy();
			}
		}

        /// <summary>
        /// 获取当前的指定玩家的能量
        /// </summary>
        /// <returns>The cur energy.</returns>
        /// <param name="eSide">E side.</param>
        public float GetCurEnergy(EPlayerSide eSide)
        {
            // Returns 0 for a missing side instead of throwing, which makes it usable after
            // ClearEnergy.
            if(EnergyDotDic == null || !EnergyDotDic.ContainsKey(eSide))
            {
                return 0;
            }
            return EnergyDotDic[eSide];
        }
        /// <summary>
        /// 设置指定玩家的能量
        /// </summary>
        /// <param name="eSide">E side.</param>
        /// <param name="value">Value.</param>
        public void SetEnergy(EPlayerSide eSide,float value)
        {
            // A side without an entry is left alone. The value is written without the cap and
            // without an energy event, but the refresh callback still fires.
            if(EnergyDotDic == null || !EnergyDotDic.ContainsKey(eSide))
                return;

            EnergyDotDic[eSide] = value;

            if(this.onFreshEnergy != null){
                this.onFreshEnergy(eSide);
            }
        }

        /// <summary>
        /// 添加新的战斗小队
        /// </summary>
        /// <param name="newRd">New rd.</param>
        /// <param name="oldRd">Old rd.</param>
        /// <param name="btnId">Button identifier.</param>
        /// <param name="formId">Form identifier.</param>
        /// <param name="curStage">Current stage.</param>
		public void AddNewBattleTeam(RoleData newRd, RoleData oldRd, int btnId, int formId, NeedForRole curStage)
		{
			// The slot at btnId is replaced in both the role table and the legion-data table with
			// a fresh BattleLegionData. Any earlier legion state for that slot is therefore
			// dropped.
			if(playerRoleDic.ContainsKey(btnId))
			{
				playerRoleDic[btnId] = newRd;
			}
			else
			{
				playerRoleDic.Add(btnId, newRd);
			}
			if(mLegionDataDic.ContainsKey(btnId))
			{
				mLegionDataDic[btnId] = new BattleLegionData(btnId);
			}
			else
			{
				mLegionDataDic.Add(btnId, new BattleLegionData(btnId));
			}

			// The old legion is cleared from the stage before the new one is added.
			// RoleDataToTeamDatas also queues the new hero's skill for player A.
			curStage.ClearLegionById(EPlayerSide.ePlayerA, btnId);
			curStage.AddNewLegion(EPlayerSide.ePlayerA , BattleData.GetInstance().RoleDataToTeamDatas(newRd, btnId), Vector3.zero, Vector3.zero);
		}

        /// <summary>
        /// 移除不可用的战斗小队
        /// </summary>
        /// <param name="legionId">Legion identifier.</param>
        /// <param name="curStage">Current stage.</param>
		public void RemoveBattleTeam(int legionId, NeedForRole curStage)
		{
			// Battle data is removed first, then the legion is cleared from the stage. The stage
			// clear runs even when the data removal returned early.
			RemoveBattleTeam(legionId);
            curStage.ClearLegionById(EPlayerSide.ePlayerA, legionId);
		}
		public void RemoveBattleTeam(int legionId)
		{
			// A missing or null role entry returns before the legion data is touched.
			if(playerRoleDic == null || !playerRoleDic.ContainsKey(legionId) || playerRoleDic[legionId] == null)
			{
				return;
			}
			playerRoleDic.Remove(legionId);
			if(mLegionDataDic != null && mLegionDataDic.ContainsKey(legionId))
			{
				mLegionDataDic.Remove(legionId);
			}
		}
		public void UseCurPlayerRoleDic()
		{
			// Marks each card in the current player formation as used by setting used_by to 1.
			// Entries without card data are skipped.
			foreach(KeyValuePair<int, RoleData> p in playerRoleDic)
			{
				if(p.Value.cardListData != null)
				{
					//使用过的卡片
					p.Value.cardListData.used_by = 1;
				}
			}
		}
		public void ClearAllTeam(EPlayerSide side)
		{
			// Only player A state is cleared. A call for side B changes nothing.
			if(side == EPlayerSide.ePlayerA)
			{
				playerRoleDic.Clear();
				ForceDic[(int)side].Clear();
				mLegionDataDic.Clear();
			}
		}

        /// <summary>
        /// 获取玩家阵型
        /// </summary>
        /// <returns>The player form dic.</returns>
		public Dictionary<int, FormListData> GetPlayerFormDic( int formId = 1 )
		{
			// Dott stages use the glory forms. Other stages index formDatasDic directly, which
			// throws for a missing form id, whereas GetBattleFormDic asserts first.
			switch(this.stageType)
			{
			case ELevelType.eDott:
				return Formula_cs.GetGloryFormDic();
			default:
				return LocalUserData.GetInstance().formDatasDic[formId];
			}
		}

		#endregion
		#region Common

		/// <summary>
		/// 暂停
		/// </summary>
		public void StopAll()
		{
			// The play mode is saved before timers stop, so InitPlayerPlayModel can restore it for
			// the same stage type.
			LocalUserData.GetInstance().battleDataCommon.RecordPlayModel(stageType, mPlayModel);
			BattleData.GetInstance().StopDataTimer();
			BattleData.GetInstance().StopEnergy();
		}
        /// <summary>
        /// 销毁
        /// </summary>
		public void Destroy()
		{
			// Per-battle data is cleared, then the event factory handlers are removed, then the
			// singleton is dropped. Any code holding the old reference keeps an instance with
			// cleared callbacks.
			DestroyData();
			UnRegisterBattleEvent();
			DestroyInstance();
		}

		private void DestroyData()
		{
			// Every UI callback is set to null first. ClearTime below therefore sends its reset to
			// nobody. Skill machines are dropped and rebuilt on next use.
			onMemberChangeCb = null;
			onCombtChangeCb = null;
			onTowerBloodChange = null;
			onHeroBloodChange = null;
			onFreshEnergy = null;
			onUpdateEnergy = null;
			onTimerChangeCb = null;
			onTeamDieCb = null;
			onLegionDie = null;
			onCombtLeftCb = null;
			onAutoPlay = null;
			onLegionCreateCb = null;
			onPrepareClickBtn = null;
			onReliefTroopOk = null;
			onSoldierBloodChange = null;
			onUserGetNewCardCb = null;
			reliefTroop = true;
			playerASkillMachine = null;
			playerBSkillMachine = null;
			mDieLegionList[0].Clear();
			mDieLegionList[1].Clear();

			// Stops and removes the data timer by its id. Play creates a new one through
			// CreateDataTimer.
			dataTimer.Stop(DataTimerId);
			dataTimer.Remove(DataTimerId);

			// Resets the clock, removes every energy entry and zeroes the recorded battle time.
			ClearTime();
			ClearEnergy();
			ClearBattleTime();

			// Resets both cooldown counters and both force tables.
			for(int i = 0; i < 2; i++)
			{
				tempCD[i] = 0;
				ForceDic[i].Clear();
            }

			mLegionDataDic.Clear();
			playerRoleDic.Clear();
			enemyRoleDic.Clear();
		}

		private void DestroyInstance()
		{
			// The next GetInstance call builds a new instance through the private constructor.
			dataInstance = null;
        }
        #endregion
        #region Refresh

		/// <summary>
		/// 刷新数据
		/// </summary>
		/// <param name="msg"> msg是 "Next" or "Again" </param>
		public void ReFresh(string msg)
		{
			// Both "Next" and "Again" run DestroyData. Unlike Destroy, this keeps the singleton
			// and its event factory registrations. Any other message asserts.
			switch(msg)
			{
			case "Next":
				ReFreshForNext();
				break;
			case "Again":
				ReFreshForAgain();
				break;
			default:
				Logger.Assert(false, "no method for msg > " + msg);
				break;
			}

		}
		private void ReFreshForNext()
		{
			DestroyData();
		}
		private void ReFreshForAgain()
		{
			DestroyData();
		}

		#endregion
		#region enevtCallBack return void
        // 在读写表之后 推送 UI元素的变化
        // 在变化之前先记录变化值
        // 显示界面需求 变化 - 0值的时候要预防闪屏

        /// <summary>
        /// 战场上部队数量发生变化 n
        /// </summary>
		public delegate void OnMemberCountChange(EPlayerSide side, int d);
		public event OnMemberCountChange               onMemberChangeCb;
		public void SetMemberCountChange(EPlayerSide side, int d)
		{
			// d is subtracted, so a positive d means members were lost. For example, 10 members
			// with d equal to 2 leave 8. Listeners get d itself, not the new count.
			memberCount[(int)side] -= d;
			if(onMemberChangeCb != null)
			{
				onMemberChangeCb(side, d);
			}
		}

		public void AddPlayerLegion(int key, RoleData tempRd)
		{
			if(tempRd == null)
			{
				return;
			}
			// Only a missing key creates an entry. The entry starts alive, with the hero's active
			// skill at the card's star level and the role data attached. An existing legion entry
			// is left unchanged.
			if(!mLegionDataDic.ContainsKey(key))
			{
				BattleLegionData nlDates = new BattleLegionData(key);
				mLegionDataDic.Add(key, nlDates);
				nlDates.IsAlive = true;
				nlDates.skillData = Formula_cs.GetActiveSkillByIDAndStar(tempRd.roleHeroInfo.skill_id, tempRd.cardListData.star);
				nlDates.roleData = tempRd;
			}
		}

        /// <summary>
        /// 战场血量发生变化 NNNN
        /// </summary>
        public delegate void OnCombtChange(EPlayerSide side, int d);
        public event OnCombtChange                     onCombtChangeCb;
		public void SetBloodChange(EPlayerSide side, ETeamType teamType, int roleType, int legionId, float cutHp)
		{
			// Chooses the player or enemy legion table by side. If the legion is missing, the
			// team-type callback is still raised, with both current and total HP at 0.
			Dictionary<int, BattleLegionData> lddList = side == EPlayerSide.ePlayerA ? mLegionDataDic : mEnemyLegionDataDic;
			float charged = 0;
			float totalHp = 0;

			if(lddList.ContainsKey(legionId))
			{
				NecessaryData nd = lddList[legionId].mTeamsDic[roleType];
				// The damage is truncated to int before it is subtracted, and the new current
				// force is passed on to the callbacks. For example, 100 force and 30.9 damage
				// leave 70. A negative cutHp raises the value. The indexer throws if roleType has
				// no team entry.
				charged = nd.CurForce -= (int)cutHp;
				totalHp = lddList[legionId].mTeamsDic[roleType].TotalForce;
			}
			switch(teamType)
			{
			case ETeamType.eBuilding:
				if(onTowerBloodChange != null)
				{
					onTowerBloodChange(side, charged, totalHp);
				}
				break;
			case ETeamType.eHero:
				if(onHeroBloodChange != null)
				{
					onHeroBloodChange(side, legionId, roleType, charged, totalHp);
				}
				break;
			case ETeamType.eSoldier:
				// A soldier team with force left is marked alive again.
				if(charged > 0)
				{
					lddList[legionId].mTeamsDic[roleType].IsAlive = true;
				}
				if(onSoldierBloodChange != null)
				{
					onSoldierBloodChange(side, legionId, roleType, charged, totalHp);
				}
				break;
			default:
				Logger.Assert(false, "No case for TeamType " + teamType);
				break;
			}
		}
		/// <summary>
		/// Ons the soldier attack.
		/// </summary>
		/// <param name="side">Side.</param>
		/// <param name="teamType">Team type.</param>
		/// <param name="legionId">Legion identifier.</param>
		/// <param name="attackHp">Attack hp.</param>
		public void OnSoldierAttack(
			EPlayerSide side,
			ETeamType teamType,
			int legionId, float attackHp)
		{
			if(teamType != ETeamType.eBuilding)
			{
				NeedToAddEnergy(side, legionId, attackHp, true);
			}
		}
		/// <summary>
		/// 获取军团总HP倒数
		/// </summary>
		/// <returns>The total hp reciprocal.</returns>
		/// <param name="legionId">Legion identifier.</param>
		private float GetLegionTotalHpReciprocal(EPlayerSide side, int legionId)
		{
			// Returns 0 when the stage has no such legion or the legion has no total properties.
			// Otherwise it returns the legion's stored maxHpReciprocal.
			Legion legion = StageBattleFactory.GetCurStageBattle().GetLegionById(side, legionId);
			if(legion == null || legion.GetMyTotalPro() == null)
			{
				return 0;
			}
			return legion.GetMyTotalPro().maxHpReciprocal;
        }

        public Dictionary<int,RoleData> GetRoleDataList(EPlayerSide side, int maxSize = -1)
        {
            // Side A gets the renumbered player formation. Any other side gets the enemy list,
            // which may be null.
            if(side == EPlayerSide.ePlayerA)
            {
                return GetPlayerRoleDataDic(maxSize);
            }
            else
            {
                return GetEnemyRoleDataDic(maxSize);
            }
        }

        /// <summary>
        /// 获取玩家的战斗小队
        /// </summary>
        /// <returns>The player role data dic.</returns>
		private Dictionary<int,RoleData> GetPlayerRoleDataDic(int maxSize = -1)
        {
			Dictionary<int,RoleData> rdDic = new Dictionary<int, RoleData>();
            if(playerRoleDic != null)
            {
				int index = 1;
				foreach(KeyValuePair<int, RoleData> p in playerRoleDic)
                {
					// Only formation keys 1 to 5 are copied, renumbered from 1 in dictionary
					// order. The reinforcement slot at key 6 is therefore left out. For example,
					// keys 2, 4 and 6 give a result keyed 1 and 2.
					if(p.Key >= 1 && p.Key <= 5)
					{
						rdDic.Add(index ++, p.Value);
                    }
                }
            }
            return rdDic;
        }

        /// <summary>
        /// 获取敌方的战斗小队
        /// </summary>
        /// <returns>The enemy role data dic.</returns>
        public Dictionary<int,RoleData> GetEnemyRoleDataDic(int maxSize = -1)
        {
            // Returns null for an empty enemy table. Entries that are null or have a hero_id of 0
            // are skipped, and the rest are renumbered from 1.
            if(enemyRoleDic != null && enemyRoleDic.Count > 0)
            {
                int index = 0;
				Dictionary<int, RoleData> ret = new Dictionary<int, RoleData>();
                foreach(KeyValuePair<int, RoleData> p in enemyRoleDic)
                {
    				if (null != p.Value && p.Value.cardListData.hero_id != 0)
                    {
						ret.Add(++index, p.Value);
                    }
                }
                // A negative maxSize keeps every entry. A maxSize of 0 clears the result through
                // CheckMaxSize.
                if(0 <= maxSize)
                {
					CheckMaxSize(maxSize, ref ret);
                }
                return ret;
            }
            return null;
        }

        /// <summary>
        /// 如果超出指定的小队数量 就移除后面的
        /// </summary>
        /// <param name="size">Size.</param>
        /// <param name="rdDic">Rd dic.</param>
		public void CheckMaxSize(int size, ref Dictionary<int, RoleData> rdDic)
        {
			if(rdDic == null)
			{
				Logger.Assert(false, " CheckMaxSize rdDic is Null! ");
				return;
			}
			// A size of 0 or less empties the dictionary. A size at least the current count leaves
			// it unchanged.
			if(0 >= size)
			{
				rdDic.Clear();
				return;
			}
			if(size >= rdDic.Count)
			{
				return;
			}
			int delt = rdDic.Count - size;
			List<int> removeQueue = new List<int>(rdDic.Keys);
			// Removes the keys at positions size and beyond in the dictionary's key order. For
			// example, five entries with a size of 3 lose the fourth and fifth keys.
			for(int i = rdDic.Count - 1; i >= size; --i)
			{
				int key = removeQueue[i];
				rdDic.Remove(key);
			}
        }

        /// <summary>
        /// 跟根据当前类型获取敌方数据
        /// </summary>
        /// <returns>The enemy role data dic.</returns>
        public Dictionary<int, RoleData> GetAllEnemyRoleDataDic()
        {
            // PvP-style stages use the PvP card list, and PvE stages use the stored PvE form. Any
            // other stage type asserts and returns null.
            switch(stageType)
			{
			case ELevelType.ePvpLevel:
			case ELevelType.PvpArena:
			case ELevelType.eRob:
				return GetPvpEnmeyRoleDataDic();
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
			case ELevelType.ePveActivity:
			case ELevelType.eDott:
                return GetPveEnemyRoleDataDic();
			default:
				Logger.Assert(false, "No case For StageType : " + stageType + " in GetEnemyRoleDataList");
				break;
			}
			return null;
		}

        /// <summary>
        /// 从指定阵型获取敌人数据枚举
        /// </summary>
        /// <returns>The pve enemy role data dic.</returns>
        private Dictionary<int, RoleData> GetPveEnemyRoleDataDic()
        {
			Dictionary<int, RoleData> formDatas = new Dictionary<int, RoleData>();
			int pveID = BattleData.GetInstance().PveLevelID;
			// The PvE form list is indexed directly by PveLevelID, which throws if the id is
			// missing. A null list returns null.
			List<PveFormInfoData> bfDatas = LocalUserData.GetInstance().pveFormDatasDic[pveID];//战斗的关卡记录表单
			if(bfDatas == null)
			{
				return null;
			}
			int index = 0;
			foreach(PveFormInfoData tfList in bfDatas)
			{
				// Form slots with a card_id of 0 are empty and are skipped, so the result is
				// numbered from 1 without gaps.
				if(tfList.pveFormInfoData.card_id == 0)
				{
					continue;
				}

				RoleData tRoleData = Formula_cs.GetRoleDataByPveFormList(tfList.pveFormInfoData);
				formDatas.Add(++ index, tRoleData);
			}
			return formDatas;
		}

        /// <summary>
        /// 获取PVP敌人数据列表
        /// </summary>
        /// <returns>The pvp enmey role data dic.</returns>
		private Dictionary<int, RoleData> GetPvpEnmeyRoleDataDic()
		{
			Dictionary<int, RoleData> formDatas = new Dictionary<int, RoleData>();
			Dictionary<int, PvpRoleData> bfDatas = LocalUserData.GetInstance().pvpRoleDatasDic;
			// With no PvP role data, the PvE form of PveLevelID is used instead.
			if(bfDatas == null || bfDatas.Count <= 0)
			{
				return GetPveEnemyRoleDataDic();
			}
			int index = 0;
			foreach(PvpRoleData tfList in bfDatas.Values)
			{
				RoleData tRoleData = Formula_cs.GetRoleDataByPvpCardList(tfList);
				formDatas.Add(++ index, tRoleData);
			}
			return formDatas;
		}

        /// <summary>
        /// 初始化敌人角色列表
        /// </summary>
        public void InitEnemyRoleDic()
        {
            // Replaces the enemy table, possibly with null. GetEnemyRoleDataDic handles that by
            // returning null.
            enemyRoleDic = GetAllEnemyRoleDataDic();
        }
		public delegate void OnCambtLeftCb(EPlayerSide side, int left, string teamId);
		public event OnCambtLeftCb                     onCombtLeftCb;
		public void SetCombtChange(EPlayerSide side, int d, string teamSign)
		{
		}

		/// <summary>
		/// 设置小队的兵力
		/// </summary>
		/// <param name="side">Side.</param>
		/// <param name="team">Team.</param>
		/// <param name="memberCount">Member count.</param>
		public void SetTeamForce(EPlayerSide side, Team team, int memberCount)
		{
			Dictionary<int, BattleLegionData> lddList = side == EPlayerSide.ePlayerA ? mLegionDataDic : mEnemyLegionDataDic;
			BattleLegionData legionData = null;
			// Creates the legion entry and the team entry if either is missing. An existing team
			// entry is reset to full force.
			if(lddList.ContainsKey(team.LegionId))
			{
				legionData = lddList[team.LegionId];
			}
			else
			{
				legionData = new BattleLegionData(team.LegionId);
				lddList.Add(team.LegionId, legionData);
				legionData.IsAlive = true;
			}
			int totalForce = 0;
			if(legionData != null)
			{
				NecessaryData nd = null;
				if(!legionData.mTeamsDic.ContainsKey(team.GetTeamRoleType()))
				{
					nd = new NecessaryData(team.GetTeamRoleType());
					legionData.mTeamsDic.Add(team.GetTeamRoleType(), nd);
				}
				else
				{
					nd = legionData.mTeamsDic[team.GetTeamRoleType()];
				}
				nd.IsAlive = true;
				// A hero team's force is its flag's maximum HP truncated to int. A soldier team's
				// force is memberCount. Both current and total force start equal, so later
				// SetBloodChange calls count down from full.
				if(team.GetKind() == EeeActorType.Hero.GetHashCode())
				{
					nd.teamType = ETeamType.eHero;
					totalForce = (int)team.GetCenterFlag().GetProperty().maxHp;
				}
				else
				{
					nd.teamType = ETeamType.eSoldier;
					totalForce = memberCount;
				}
				nd.CurForce = totalForce;
				nd.TotalForce = totalForce;
			}
		}

        #region 战斗开始后统一抛消息
        //Energy - 能量改变 NN
		public delegate void OnTowerBloodChange(EPlayerSide side, float curHp, float totalHp);
		public event OnTowerBloodChange                onTowerBloodChange;
		public delegate void OnHeroBloodChange(EPlayerSide side, int legionId, int roleType, float curHp, float totalHp);
		public event OnHeroBloodChange                 onHeroBloodChange;
		public delegate void OnEnergyChange(EPlayerSide side);
		public event OnEnergyChange                    onFreshEnergy;
		public delegate void OnUpdateEnergy();
		public event OnUpdateEnergy                    onUpdateEnergy;
        
		public delegate void OnTimerChange(int minute, int scond);
		public event OnTimerChange                     onTimerChangeCb;
		public delegate void OnTeamDie(int legionid, int roleId, EPlayerSide side);
		public event OnTeamDie                         onTeamDieCb;
		public delegate void OnLegionDie(int legionId, EPlayerSide side);
		public event OnLegionDie                       onLegionDie;
		public delegate void OnAutoPlay();
		public event OnAutoPlay                        onAutoPlay;
		public delegate void OnLegionCreateCb(int teamId);
		public event OnLegionCreateCb                  onLegionCreateCb;
		public delegate void OnPrepareClickBtnCb(int id);
		public event OnPrepareClickBtnCb               onPrepareClickBtn;
		public delegate void OnReliefTroopOk(RoleData td, int heroType, GameObject dieLegionUI, int dieLegionId);
		public event OnReliefTroopOk                   onReliefTroopOk;
		public delegate void OnSoldierBloodChange(EPlayerSide side, int roleType, int legionid, float curHp, float cutHp);
		public event OnSoldierBloodChange              onSoldierBloodChange;
		public delegate void OnStopEnergy();
		public event OnStopEnergy                      onStopEnergy;
		public delegate void OnUserGetNewCardCb(List<RoleData> cardInfo, int selectedIndex);
		public event OnUserGetNewCardCb                onUserGetNewCardCb;
       
        #endregion
		#endregion
		public int DefaultSpeedUpIconState = 1;
		/// <summary>
		/// Filled by dataTimer.Create. DestroyData stops and removes the timer by this id.
		/// </summary>
		public int DataTimerId = -1;
		private ITimer dataTimer = TimerFactory.GetInstance ();
		/// <summary>
		/// Per-side counters that OnTimerCb cycles against EnergyCoolDown.
		/// </summary>
		private int[] tempCD = new int[2];  
		public void CreateDataTimer(int aInterval)
		{
			interval = aInterval;
			// Stores the period that OnTimerCb uses as its counting unit, then starts the timer
			// unpaused.
			dataTimer.Create(interval, OnTimerCb, out DataTimerId,true,true,false);
			dataTimer.Start(DataTimerId);
			time_pause = false;
		}
		public void StopDataTimer()
		{
			// Pausing first makes any tick that still arrives only move startTime forward.
			PauseTime();
			dataTimer.Stop(DataTimerId);
		}
		/// <summary>
		/// 计时器tick
		/// </summary>
		public void OnTimerCb()
		{
			// Ticks are measured against real Time.time gaps, not by counting timer calls.
			int timeSpeed = Clock.GetInstance().GetCShapeTimeScale();

			long newstartTime = (long)(Time.time * 1000);

			// While the game clock scale is 0 or the timer is paused, startTime keeps moving
			// forward. That pause time is therefore never counted later.
			if(timeSpeed == 0 || time_pause)
			{
				startTime = newstartTime;
				return;
			}

			// Calls that arrive earlier than one interval are ignored without moving startTime.
			int timeGap = (int)(newstartTime - startTime);
			if(timeGap < interval)
			{
				return;
			}
			startTime = newstartTime;
			// Whole intervals elapsed. For example, a 2300 ms gap with a 1000 ms interval gives 2,
			// and the remaining 300 ms is dropped because startTime is set to now.
			int multi = timeGap / interval;
			// The cooldown counters advance by one per call during the battle state, whatever
			// multi is.
			if(StageBattleFactory.GetCurStageBattle().GetCurState() == StageBattleState.eStateBattle)
			{
				for(int i = 0; i < 2; ++i)
				{
					tempCD[i] += 1;
					if(tempCD[i] >= EnergyCoolDown[i])
					{
						tempCD[i] = 0;
					}
				}
			}
			// The battle time, the clock and both sides' energy all advance by the same multi.
			BattleRecordTimeChange(multi);
			SetTimerChange(multi);
			ChangeEnergy(EPlayerSide.ePlayerA, EnergyGrowStep * multi);
			ChangeEnergy(EPlayerSide.ePlayerB, EnergyGrowStep * multi);
		}
		/// <summary>
		/// 清空计时
		/// </summary>
		public void ClearTime()
		{
			// Zeroes the clock and its timing bases and unpauses it. Listeners receive 0:00.
			time_second = 0;
			time_minute = 0;
			startTime = 0;
			timeBase = 0;
			timeOffset = 0;
			time_pause = false;
			if(onTimerChangeCb != null)
			{
				onTimerChangeCb(0, 0);
			}
		}
		public void PauseTime()
		{
			time_pause = true;
		}
		public void ResumeTime()
		{
			time_pause = false;
		}
		public void SetTimerChange(int d)
		{
			// Counts the clock down by d seconds and borrows a minute on underflow. For example,
			// 2:00 with d equal to 1 becomes 1:59. Seconds of 60 or more are split into minutes
			// and seconds.
			time_second -= d;
			if(time_second < 0)
			{
				time_second = 60 + time_second;
				-- time_minute;
				time_second = time_second;
				time_minute = time_minute;
			}
			else if(time_second >= 60)
			{
				if(time_second / 60 > 0)
				{
					time_minute = time_second / 60;
					time_second = time_second % 60;
				}
				else
				{
					time_second = time_second - 60;
					++ time_minute;
				}
			}
			// A countdown that passes zero stops at 0:00 instead of showing negative minutes.
			if(time_minute < 0)
			{
				time_second = 0;
				time_minute = 0;
			}
			if(onTimerChangeCb != null)
			{
				onTimerChangeCb(time_minute, time_second);
			}
		}
		public void SetTime(int d)
		{
			// The hidden-time code is forwarded with -1 minutes so the display can tell it apart.
			// The clock itself is left unchanged.
			if(StageBattle.HiddenTimeCode == d)
			{
				if(onTimerChangeCb != null)
				{
					onTimerChangeCb(-1, d);
                }
                return;
			}
            startTime = (long)(Time.time * 1000);
			// A positive d is read as total seconds. For example, 150 becomes 2:30. Zero or a
			// negative d sets both fields to -1.
			if(d > 0)
			{//通过传值设置时间
				time_second = d;
				if(time_second < 0)
				{
					time_second = 60 + time_second;
					-- time_minute;
				}
				else if(time_second >= 60)
				{
					if(time_second / 60 > 0)
					{
						time_minute = time_second / 60;
						time_second = time_second % 60;
					}
					else
					{
						time_second = time_second - 60;
						++ time_minute;
					}
				}
			}
			else
			{//不用传值设置时间 直接-1 -1 
				time_minute = -1;
				time_second = -1;
			}
			if(onTimerChangeCb != null)
			{
				onTimerChangeCb(time_minute, time_second);
				
			}
		}

		public void OnCreateLegion(int legionId)
		{
			if(onLegionCreateCb != null)
			{
				onLegionCreateCb(legionId);
			}
        }

		/// <summary>
		/// 开始记录战斗时间
		/// </summary>
		/// <param name="isNew">If set to <c>true</c> is new.</param>
		public void BattleRecordTimeStart(bool isNew)
		{
			// A new record restarts at 0. Otherwise counting resumes from the stored value.
			if(isNew)
			{
				battleTime = 0;
			}
			recordBattleTime = true;
		}
		public void BattleRecordTimeChange(int d)
		{
			if(recordBattleTime)
			{
				battleTime += d;
			}
		}
		public void StopBattleTimeRecord()
		{
			recordBattleTime = false;
		}
		public void ClearBattleTime()
		{
			battleTime = 0;
			recordBattleTime = false;
		}

		private void TeamDie(int legionId, int roleId, EPlayerSide side)
		{
			if(onTeamDieCb != null)
			{
				onTeamDieCb(legionId, roleId, side);
			}
		}

		private void LegionDie(int legionId, EPlayerSide side)
		{
			// Only player A legions with a positive id count as losses. The first such death
			// triggers reinforcements while reliefTroop is set, and the role leaves the formation.
			if(side == EPlayerSide.ePlayerA && legionId > 0)
			{
				++ deadLegionCount;
				if(reliefTroop)
				{
					reliefTroop = false;
					ReliefTroopGo(legionId);
				}
				if(playerRoleDic.ContainsKey(legionId))
				{
					playerRoleDic.Remove(legionId);
				}
			}
			// Both sides record the dead legion id, and listeners are notified after the list is
			// updated.
			if(mDieLegionList[(int)side] == null)
			{
				mDieLegionList[(int)side] = new List<int>();
			}
			mDieLegionList[(int)side].Add(legionId);
			if(onLegionDie != null)
			{
				onLegionDie(legionId, side);
			}
		}

		public void OnDead(EFlagType teamType, int legionId, int roleId, EPlayerSide side)
		{
			// The legion table is indexed directly, so the legion must already exist in the chosen
			// table, and for team deaths the roleId must exist too. Otherwise KeyNotFoundException
			// is thrown. Soldier deaths change nothing here.
			Dictionary<int, BattleLegionData> lddList = side == EPlayerSide.ePlayerA ? mLegionDataDic : mEnemyLegionDataDic;
			switch(teamType)
			{
			case EFlagType.eLegion:
				LegionDie(legionId, side);
				lddList[legionId].IsAlive = false;
				break;
			case EFlagType.eTeam:
				TeamDie(legionId, roleId, side);
				lddList[legionId].mTeamsDic[roleId].IsAlive = false;
				break;
			case EFlagType.eSoldier:
				break;
			}
		}

		public void OnReBorn(EFlagType teamType, int legionId, int roleId, EPlayerSide side)
		{
		}

		public void AutoPlay()
		{
			if(onAutoPlay != null)
			{
				onAutoPlay();
			}
		}

		public void OnPrepareClickBtn(int id)
		{
			if(onPrepareClickBtn != null)
			{
				onPrepareClickBtn(id);
			}
		}

		/// <summary>
		/// 设置援军数据
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="rd">Rd.</param>
		public void SetReinforceData(ReinforceData data, RoleData rd)
		{
			// A null reinforcement description or role turns reinforcements off for this battle.
			if(data == null || rd == null)
			{
				reliefTroop = false;
				return;
			}
			reliefTroop = true;
			reliefTroopTeamData = rd;
			reliefTroopPlayerInfo = data;
		}

		/// <summary>
		/// 设置荣耀俱乐部关卡信息
		/// </summary>
		public void SetStageInfo(ELevelType aStageType, DottEnemyData aStageData, float playerInitEnergy)
		{
			// Sets up a Dott stage from its tve data. The map id is fixed at 0 and rewards are
			// taken as they are. Only player A's initial energy is set.
			stageType = aStageType;
			tve_stage_info_data stageInfo = (tve_stage_info_data)aStageData.GetData();
			StageID = stageInfo.id;
			CurStageMapID = 0;
			goalType = EGoal.eDott;
			mMapString = stageInfo.s_map_file;
			newExp = stageInfo.reward_exp;
			newGold = stageInfo.reward_gold;
			PlayerAInitEnergy = playerInitEnergy;
			// Sets the formation battle status for both sides, 1 for player A and -1 for player B.
			IFormationFactory.GetFormationInstance().UpdatePlayerBattleStatus(EPlayerSide.ePlayerA, 1);
			IFormationFactory.GetFormationInstance().UpdatePlayerBattleStatus(EPlayerSide.ePlayerB, -1);
		}

		/// <summary>
		/// 设置关卡信息
		/// </summary>
		public void SetStageInfo(ELevelType aStageType, StageListData aStageData)
		{
			stageData = aStageData;
			StageID = stageData.stageInfoData.id;
			CurStageMapID = stageData.stageInfoData.map_id;
			mMapString = stageData.stageInfoData.s_map_file;
			stageType = aStageType;
			switch(stageType)
			{
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
				// PvE rewards pass through IndulgeFactory before being truncated to int.
				newExp = (int)IndulgeFactory.GetInstance().ChangeWithIndulge(stageData.stageInfoData.reward_exp);
				newGold = (int)IndulgeFactory.GetInstance().ChangeWithIndulge(stageData.stageInfoData.reward_gold);
				goalType = (EGoal)stageData.stageInfoData.goal;
				// Attack goals set the player state to offense. Every other goal sets it to
				// defense.
				PlayerState = goalType == EGoal.eAttack ? EGroupState.eOffense : EGroupState.eDefense;
				mEnemyAdviceForce = stageData.stageInfoData.enemy_power;
				break;
			case ELevelType.ePvpLevel:
				mEnemyAdviceForce = stageData.pvpStageListData.player_force;
				newGold = Formula_cs.GetPvpStageCanBeRaid(stageData);
				goalType = EGoal.eAttack;
				break;
			default:
				Logger.LogMsg("StageType " + aStageType + "  not be found !  (BattleData_SetStageInfo)");
				break;
			}
		}

		/// <summary>
		/// 获取敌方属性
		/// </summary>
		public int[,] GetEnemyPropertyPro(int legionId, bool isHero, int[] baseResult)
		{
			int[,] result = null;
			switch(stageType)
			{
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
			case ELevelType.ePveActivity:
			case ELevelType.eDott:
				result = Formula_cs.CombainIntegerArray(baseResult, baseResult);
				break;
			case ELevelType.ePvpLevel:
			case ELevelType.PvpArena:
			case ELevelType.eRob:
				// A buff array is used only for a hero legion that has an entry in
				// pvpRoleBufInfoDic. Otherwise the base array is paired with itself, as in PvE.
				int[] bufArray = (GetInstance().pvpRoleBufInfoDic.ContainsKey(legionId) && isHero) ? GetInstance().pvpRoleBufInfoDic[legionId] : null;
				if(bufArray == null)
				{
					result = Formula_cs.CombainIntegerArray(baseResult, baseResult);
				}
				else
				{
					if(baseResult.Length != bufArray.Length)
					{
						Logger.LogError(" property array GetLength is Not Same! ");
					}
					// Adds the base values into the stored buff array in place, up to the shorter
					// length, after logging when the lengths differ.
					for(int i = 0, count = Mathf.Min(bufArray.Length, baseResult.Length); i < count; ++ i)
					{
						bufArray[i] += baseResult[i];
					}
					result = Formula_cs.CombainIntegerArray(baseResult, bufArray);
				}
				break;
			default:
				Logger.Assert(false, " GetEnemyPropertyPro not found case for the stageType:" + stageType);
				result = Formula_cs.CombainIntegerArray(baseResult, baseResult);
				break;
			}
			return result;
		}

		public void NetPvpRoleProBuffer(List<bufInfo> info)
		{
			if(pvpRoleBufInfoDic == null)
			{
				pvpRoleBufInfoDic = new Dictionary<int, int[]>();
			}
			// Keys run from 1 to info.Count - 1, each mapped to info at the same index. Entry 0 of
			// info is not copied, and existing keys are overwritten.
			for(int i = 1, count = info.Count; i < count; ++ i)
			{
				if(pvpRoleBufInfoDic.ContainsKey(i))
				{
					pvpRoleBufInfoDic[i] = Formula_cs.GetFloatArrayByBufInfo(info[i]);
				}
				else
				{
					pvpRoleBufInfoDic.Add(i, Formula_cs.GetFloatArrayByBufInfo(info[i]));
				}
			}
		}

		public void SwitchPlayModel(EPlayerPlayModel model)
		{
			if(mPlayModel == model)
			{
				return;
			}
			mPlayModel = model;
		}

		public EPlayerPlayModel GetPlayModel()
		{
			return mPlayModel;
		}

		public bool IsLegionIsAlive(int legionId)
		{
			// Checks only the player A death list, so an enemy legion id is always reported alive.
			return !mDieLegionList[0].Contains(legionId);
		}

		public bool IsHeroAlive(int legionId)
		{
			StageBattle curStage = StageBattleFactory.GetCurStageBattle();
			if(curStage == null)
			{
				return false;
			}
			// Looks only at player A legions. A missing stage, a dead legion or a missing or dead
			// hero team all give false.
			Legion legion = curStage.GetLegionById(EPlayerSide.ePlayerA, legionId);
			if(legion == null || !legion.IsAlive() || legion.HeroTeam == null || !legion.HeroTeam.IsAlive())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 援军出动
		/// </summary>
		/// <param name="legionId">Legion identifier.</param>
		private void ReliefTroopGo(int legionId)
		{
			// Without both the role and the reinforcement info, the method asserts and returns.
			if(reliefTroopTeamData == null || reliefTroopPlayerInfo == null)
			{
				Logger.Assert(false, "BattleData.ReliefTroopGo: Reinforce info Not Found!");
				return;
			}
			// The reinforcement always takes legion slot 6, next to formation keys 1 to 5.
			// AddReinForce builds its team data with the same id.
			int reliefLegionId = 6;
			if(reliefTroopTeamData != null && !playerRoleDic.ContainsKey(reliefLegionId))
			{
				playerRoleDic.Add(reliefLegionId, reliefTroopTeamData);
			}
			AddPlayerLegion(reliefLegionId, reliefTroopTeamData);
			GameObject dieLegionUI = null;
			if(mLegionDataDic.ContainsKey(legionId))
			{
				dieLegionUI = mLegionDataDic[legionId].BtnGO;
			}
			AddReinForce(reliefLegionId);
			if(onReliefTroopOk != null)
			{
				onReliefTroopOk(reliefTroopTeamData, reliefLegionId, dieLegionUI, legionId);
			}
			// Everything except reinforcement is reserved before the event is sent.
			// OnReinforceOverCb later releases the reservation through OnReinForceOver.
			ReserveAllEventHandle((int)EEventType.eStageCommon_ReinForce);
			Event_ReinForce reinForceEvent = new Event_ReinForce();
			reinForceEvent.newLegionUIGo = mLegionDataDic[reliefLegionId].BtnGO;
			reinForceEvent.newLegionRd = reliefTroopTeamData;
			reinForceEvent.OnReinforceOverCb = OnReinForceOver;
			IEventFactory.GetInstance().SendEvent(reinForceEvent);
		}

		/// <summary>
		/// 援军动画结束
		/// </summary>
		private void OnReinForceOver()
		{
			// Releases the reservation before running the queued events, then restores what
			// OnReinForce changed: flags, frame and skill time scale.
			ReleaseAllEventHandle();
			StageBattleFactory.GetCurStageBattle().HiddenAllFlag(false);
			StageBattleFactory.GetCurStageBattle().ActiveCurBattleFrame();
			GameClock.GetInstance().ReSetCSharpTimeScale(EScaleTimeType.eSkill);
			ExecutePendingEvent();
		}

		/// <summary>
		/// 玩家增援
		/// </summary>
		/// <param name="btnId">Button identifier.</param>
		public void AddReinForce(int btnId)
		{
			// Builds team data for the stored reinforcement role under legion id 6 and hands it to
			// the stage.
			if(reliefTroopTeamData != null)
			{
				TeamData[] teamData = RoleDataToTeamDatas( reliefTroopTeamData, 6);
				StageBattleFactory.GetCurStageBattle().ReliefTroopGo(teamData);
			}
		}
		public void OnReinForce(EventDataBase data)
		{
            if(data == null){
                Logger.Assert(false, " OnReinForce data is Null! ");
                return;
            }
			Event_ReinForce enewLegion = (Event_ReinForce)data;
	        if(data == null)
			{
				Logger.Assert(false, " OnReinForce data is Null! ");
				return;
			}
			// Stops skill-scaled time and hides the battle UI while the effect center plays the
			// reinforcement. OnReInForceOver undoes these steps.
			GameClock.GetInstance().SetCSharpTimeScale(EScaleTimeType.eSkill, 0);
			StageBattleFactory.GetCurStageBattle().HiddenAllFlag(true);
			StageBattleFactory.GetCurStageBattle().DeactiveCurBattleFrame();
            EffectPlayCenter.GetInstance().OnReinForce(data);
        }

        /// <summary>
        /// 通过角色数据转换成3d数据
        /// </summary>
        /// <param name="roleData">Role data.</param>
        /// <param name="legionId">Legion identifier.</param>
        public TeamData[] RoleDataToTeamDatas(RoleData roleData, int legionId)
        {
			TeamData[] td = new TeamData[2];


			// Picks the default hero and soldier positions by legionId modulo 5. For example, the
			// reinforcement id 6 uses index 1 and legion 5 uses index 0. A null role returns two
			// null entries.
			int legionIndex = legionId % 5;
            if(roleData != null)
            {
                for(int i = 0; i < 2; ++i)
                {                    
                    td[i] = new TeamData();
                    td[i].Team_id = roleData.cardListData.id;
                    td[i].card_id = roleData.cardListData.id;
                    td[i].teamRoleColor = RoleUtil.GetRoleColorByInt(roleData.cardInfoData.suits);
                    td[i].level = roleData.cardListData.level;
                    td[i].grade = roleData.cardListData.grade;
                    td[i].quality = roleData.cardListData.quality;
						td[i].mFightState = EFightState.eOffense;
                    
                    // Slot 0 is the single-member hero team, and its role color comes from the
                    // hero info rather than the card. Slot 1 is the soldier team, with the card's
                    // member count.
                    if(i == 0)
                    {
						td[i].kind = EeeActorType.Hero.GetHashCode();
                        td[i].RelaInGroup = FormationCommonDef.defaultLegion_HeroPos[legionIndex];
                        td[i].teamRoleColor = RoleUtil.GetRoleColorByInt(roleData.roleHeroInfo.suits);
                        td[i].member_num = 1;
                        td[i].skillOrder = -1;//第一个就是自己
                        td[i].TeamRoleType = roleData.roleHeroInfo.id;
                        td[i].soldierCarceer = (ESoldierCarceer)roleData.roleHeroInfo.soldiers_career;
						// Each hero built here queues its skill for player A with order -1,
						// whatever side the legion belongs to.
						AddSkillOrder(EPlayerSide.ePlayerA, td[i].skillOrder, legionId, roleData.roleHeroInfo.skill_id, td[i].Star);
                    }
                    else
                    {
						td[i].kind = EeeActorType.CommonSoldier.GetHashCode();
						td[i].RelaInGroup = FormationCommonDef.defaultLegion_SoldierPos[legionIndex];
                        td[i].member_num = roleData.cardListData.member_num;
                        td[i].TeamRoleType = roleData.roleArmyInfo.id;
                    }
                    td[i].LegionId = legionId;//legionId 一路过来拿到哇 一定不要改那点
                    td[i].formPos = new List<MemberData>();
                    // Fills formPos with member layout entries for the team's member count.
                    TeamData.GetMembers(td[i].member_num, 1, td[i].formPos);
                }
            }
            return td;
        }

        #region 时间缩放
        /// <summary>
        /// 获取所有的倍速
        /// </summary>
        /// <returns>The time scale max count.</returns>
        public int GetTimeScaleMaxCount()
        {
            return 3;
        }
        /// <summary>
        /// 是否已经被锁了
        /// </summary>
        /// <returns><c>true</c>, if locked time scale was ised, <c>false</c> otherwise.</returns>
        /// <param name="curTimeScale">Current time scale.</param>
        public static bool IsLockedTimeScale(int curTimeScale)
        {
            // Speeds 2, 3 and 4 each require their own unlocked feature. Any other speed is never
            // locked.
            if(curTimeScale == 2)
            {
                if(!UICommonUtil.UnlockNewFeature(EHomeFeature.eFightUp1, true))
                {
                    return true;
                }
            }
            else if(curTimeScale == 3)
            {
                if(!UICommonUtil.UnlockNewFeature(EHomeFeature.eFightUp2, true))
                {
                    return true;
                }
            }
            else if(curTimeScale == 4)
            {
                if(!UICommonUtil.UnlockNewFeature(EHomeFeature.eFightUp3, true))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion



        /// <summary>
        /// 获取战场天气
        /// </summary>
        /// <returns>The battle weather name.</returns>
        public string GetBattleWeatherName()
        {
            if(stageData == null)
            {
                return string.Empty;
            }
            // A weather value of "NULL", in any letter case, is treated as no weather.
            return (stageData.stageInfoData.s_weather.ToUpper().Equals("NULL") ? string.Empty : stageData.stageInfoData.s_weather);
        }

		#region 获取并计算胜利条件
		/// <summary>
		/// 当前是否为特殊目标
		/// </summary>
		/// <returns><c>true</c>, if sp goal type was ised, <c>false</c> otherwise.</returns>
		/// <param name="eType">E type.</param>
		public bool IsSpGoalType(EGoal eType)
		{
			return eType == goalType;
		}
		/// <summary>
		/// 是否为PVE关卡
		/// </summary>
		/// <returns><c>true</c>, if level was ised, <c>false</c> otherwise.</returns>
		public bool IsPveLevel()
		{
			return (ELevelType.ePveLBoss == stageType
				|| ELevelType.ePveLevel == stageType
				|| ELevelType.ePveMBoss == stageType);
		}


		#endregion

		/// <summary>
		/// 获取战斗结果
		/// </summary>
		/// <returns><c>true</c>, if result was calculated, <c>false</c> otherwise.</returns>
		public bool CalculateResult(ref int _starCount)
		{
			// isVictory is reset first, so an unknown stage type reports a loss.
			isVictory = false;
			switch(this.stageType)
			{
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
			case ELevelType.ePveActivity:
				CalculatePveResult();
				break;
		    case ELevelType.ePvpLevel:
            case ELevelType.eDott://荣耀的计算
            case ELevelType.eRob://抢夺宝箱
                // These stage types take the result only from the winning side. Star count is not
                // recomputed for them.
                isVictory = (BattleResult.GetInstance().side == "A");
				break;
            case ELevelType.PvpArena:
                CalculatePveResult();
                break;
            default:
                Logger.LogMsg("StageType " + stageType + "  not be found !  (BattleData_CalculateResult)");
                break;
			}
			// Returns the starCount field through the ref parameter, which holds whatever value
			// was last set.
			_starCount = this.starCount;
			return isVictory;
		}
        /// <summary>
        /// 计算胜负
        /// </summary>
		private void CalculatePveResult()
		{
			// Clears the star flags and count before a new calculation.
			starCount = 0;
			isSurvivalOverPercent = false;
			isKillOverPercent = false;
			deadLegionUnderCount = false;
			isInSpeTime = false;
			towerBloodLeftOverStandard = false;

			float winSurvival = BattleResult.winReport[EBrainType.eMax].GetAll();
			float loseSurvival = BattleResult.loseReport[EBrainType.eMax].GetAll();
			float winDie = BattleResult.winReport[EBrainType.eMax].GetDie();
			float loseDie = BattleResult.loseReport[EBrainType.eMax].GetDie();
			// Both ratios are truncated to whole percentages. For example, a loser with 45 dead
			// out of 60 gives a killPercent of 75.
			survivalRate = (int)(winDie / winSurvival * 100);
			killPercent = (int)(loseDie / loseSurvival * 100);
			switch(goalType)
            {
			case EGoal.eKillBoss://击杀BOSS
				#region killBoss
				MissionLables = killbossMissionLables;
				isVictory = (BattleResult.GetInstance().side == "A");
				if(!isVictory)
				{
					Lose();
					return;
				}
				++ starCount;
				missionResult[0] = true;
				// For a boss goal, the kill-percentage star is checked before the legion-loss
				// star. The attack and defense goals check them in the reverse order.
				if(killPercent >= killPercent_standard)
				{
					isKillOverPercent = true;
					++ starCount;
					missionResult[1] = true;
				}
				if(deadLegionCount < deadLegionCount_standard)
				{
					deadLegionUnderCount = true;
					missionResult[2] = true;
					++ starCount;
				}
				#endregion
				break;
			case EGoal.eAttack://进攻 
				#region Attack
				MissionLables = offenseMissionLables;
				isVictory = (BattleResult.GetInstance().side == "A");
				if(!isVictory)
				{
					Lose();
					return;
				}
				++ starCount;
				missionResult[0] = true;
				if(deadLegionCount < deadLegionCount_standard)
				{
					deadLegionUnderCount = true;
					++ starCount;
					missionResult[2] = true;
				}
				if(killPercent >= killPercent_standard)
				{
					isKillOverPercent = true;
					++ starCount;
					missionResult[1] = true;
				}
				#endregion
				break;
			case EGoal.eDefense://防守
				#region defence
				MissionLables = defenseMissionLables;
				isVictory = (BattleResult.GetInstance().side == "A");
				if(!isVictory)
				{
					Lose();
					return;
				}
				++ starCount;
				missionResult[0] = true;
				if(deadLegionCount < deadLegionCount_standard)
				{
					deadLegionUnderCount = true;
					++ starCount;
					missionResult[2] = true;
				}
				if(killPercent >= killPercent_standard)
				{
					isKillOverPercent = true;
					++ starCount;
					missionResult[1] = true;
				}
				#endregion
				break;
			default:
				Logger.Assert(false, "CalCulatePveResult>>> No case For goalType >> " + goalType);
				break;
			}
			//最大满足条件只能有3个
			if(this.starCount > 3)
			{
				// Caps the star count at 3, the number of mission slots.
				this.starCount = 3;
			}
		}
		public void Lose()
		{
			// A loss zeroes the experience and gold rewards before any server reply.
			SetExpAndGold(0, 0);
		}
		/// <summary>
		/// 设置经验和金币值
		/// </summary>
		/// <param name="exp">Exp.</param>
		/// <param name="gold">Gold.</param>
		public void SetExpAndGold(int exp, int gold)
		{
			newExp = exp;
			newGold = gold;
		}
		/// <summary>
		/// 通知服务器战斗完毕 这里想通知完毕刷新服务器的用户列表经验值
		/// </summary>
		/// <param name="isVictory">If set to <c>true</c> is victory.</param>
		/// <param name="starCount">Star count.</param>
		public void NotificationServer(bool isVictory, int starCount)
		{
			// Each stage type sends its own end message. Reward fields change only inside the
			// reply callbacks, so they are updated later, when the reply arrives. Only successful
			// replies dispatch "updataAfterBattle".
			if(ELevelType.ePveLevel == stageType ||
				ELevelType.ePveLBoss == stageType ||
				ELevelType.ePveMBoss == stageType)
			{
				CTSpveEnd cts = new CTSpveEnd();
				cts.MapID = CurStageMapID;
				cts.StageID = StageID;
				cts.Stars = starCount;
				SocketClient.ShareInstance().SendMsg(cts, 
				delegate(SimpleJson.JsonObject jd) {
					STCpveEnd stc = new STCpveEnd();
					stc.Parse(jd);
					// An error code is passed on as "nethint", and the local stage and item
					// updates are skipped.
					if(stc.code != ErrorCode.OK)
					{
						EventSystem.Instance().DispatchEvent("nethint", stc.code);
						return;
					}
					if(stc.code == ErrorCode.OK)
					{
						LocalUserData.GetInstance().NetUpdata_PveStage(stc.PveStage);
						LocalUserData.GetInstance().NetPvpstage(stc.PvpStage);
                        Debug.Log("stc.Items Count : " + stc.Items.Count);
						LocalUserData.GetInstance().AddItems(stc.Items);
						//派发服务器战斗响应OK后的事件
						OnServerEndCbOk();
					}
				}
				);
			}
			else if(ELevelType.ePvpLevel == stageType)
			{
				// The screen stays blocked until the reply arrives. The callback unblocks it
				// before checking the code.
				UIUtil.BlockScreenForWaiting(true);
				CTSpvpEnd cts = new CTSpvpEnd();
				cts.MapID = CurStageMapID;
				cts.StageID = StageID;
				cts.Result = isVictory ? 1 : 0;
				SocketClient.ShareInstance().SendMsg(cts,
				delegate(SimpleJson.JsonObject jd) {
					UIUtil.BlockScreenForWaiting(false);
					STCpvpEnd stcPveEnd = new STCpvpEnd();
					stcPveEnd.Parse(jd);
					if(stcPveEnd.code == ErrorCode.OK)
					{
						// Only a PvP win updates the PvP stage and replaces the gold reward with
						// the resource amount from the server.
						if(isVictory)
						{
							LocalUserData.GetInstance().NetPvpstage(stcPveEnd.PvpStage);
							PvpBattleWinResultFrame.StartIncrease = true;
							newGold = stcPveEnd.ResourceQuantity;
							resourceType = stcPveEnd.ResourceType;
						}
						OnServerEndCbOk();
					}
					else
					{
						EventSystem.Instance().DispatchEvent("nethint", stcPveEnd.code);
						Debug.Log("pvp end bug  "+stcPveEnd.code);
					}
					return;
				}
				);
			}
			else if(ELevelType.PvpArena == stageType)
			{

				CTSarenaEnd cts = new CTSarenaEnd();
				cts.TargetID = this.PvpPlayerID;
				cts.Result = isVictory ? 1 : 0;
				SocketClient.ShareInstance().SendMsg(cts,
				delegate(SimpleJson.JsonObject jd) {
					UIUtil.BlockScreenForWaiting(false);
					STCarenaEnd stcPveEnd = new STCarenaEnd();
					stcPveEnd.Parse(jd);
					if(stcPveEnd.code == ErrorCode.OK)
					{
						//名誉值改变
						LocalUserData.GetInstance().RefreshHistory(stcPveEnd.NewRank, stcPveEnd.NewMr, stcPveEnd.AwardNum, stcPveEnd.Mrc);
						OnServerEndCbOk();
					}
					else
					{
						EventSystem.Instance().DispatchEvent("nethint", stcPveEnd.code);
						Debug.Log("pvp end bug  "+stcPveEnd.code);
					}
					return;
				}
				);
			}
			else if(ELevelType.ePveActivity == stageType)
			{
				CTSactivityStageEnd cts = new CTSactivityStageEnd();
				cts.StageID = StageID;
				cts.Stars = starCount;
				SocketClient.ShareInstance().SendMsg(cts, 
				delegate(SimpleJson.JsonObject jd) {
					STCactivityStageEnd stc = new STCactivityStageEnd();
					stc.Parse(jd);
					if(stc.code != ErrorCode.OK)
					{
						EventSystem.Instance().DispatchEvent("nethint", stc.code);
						return;
					}
					// Server reward values replace the local experience and gold here.
					LocalUserData.GetInstance().GameActInstance.NetUpdata_ActStage(ActivityID, stc.Times);
                    Debug.Log("stc.Items Count : " + stc.Items.Count);
					SetExpAndGold(stc.RewardExp, stc.RewardGold);
					LocalUserData.GetInstance().AddItems(stc.Items);
					//派发服务器战斗响应OK后的事件
					OnServerEndCbOk();
				}
				);
			}
			#region 荣耀俱乐部
			else if(ELevelType.eDott == stageType)
			{
				SendGloryEnd();
			}
			#endregion
			else if(ELevelType.eRob == stageType)
			{
				SendRobEnd();
			}
		}
        /// <summary>
        /// 发送夺宝战斗END
        /// </summary>
		private void SendRobEnd()
		{
			CTSrobTreasureChipEnd cts = new CTSrobTreasureChipEnd();
			cts.TargetPlayerID = this.enemyPlayerId;
			cts.TreasureChipID = treaChipId;
			cts.Result = isVictory ? 1 : 0;
			// Reports the rob result and stores the server's IsGot value in isGet before
			// notifying.
			SocketClientFactory.GetInstance().SendMsg(cts, 
			delegate(SimpleJson.JsonObject jo) {
				STCrobTreasureChipEnd stc = new STCrobTreasureChipEnd();
				stc.Parse(jo);
				if(stc.code != ErrorCode.OK)
				{
					EventSystem.Instance().DispatchEvent("nethint", stc.code);
					return;
				}
				this.isGet = stc.IsGot;
				OnServerEndCbOk();
			}
			);
		}

        /// <summary>
        /// 通知战斗结束后的刷新
        /// </summary>
		private void OnServerEndCbOk()
		{
			// Shared success step for every end message. It dispatches "updataAfterBattle" through
			// the event system.
			Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("updataAfterBattle");
			
		}
        #region 荣耀俱乐部
		/// <summary>
		/// 荣耀俱乐部战斗结果
		/// </summary>
		private void SendGloryEnd()
		{
			CTSgloryEnd cts = new CTSgloryEnd();
			// Both formations, the tower state and player A's energy are saved to the activity
			// data before the request is sent.
			LocalUserData.GetInstance().GameActInstance.UpdateDottFormInfo( 
				Formula_cs.GetGloryFormByRoleDatas(FormationMgr.GetInstance().GetGroupData(EPlayerSide.ePlayerA).BattleStatusList),
				Formula_cs.GetGloryFormByRoleDatas(FormationMgr.GetInstance().GetGroupData(EPlayerSide.ePlayerB).BattleStatusList));
			LocalUserData.GetInstance().GameActInstance.UpdateTowerInfo(Formula_cs.GetGloryTowerStatus( FormationMgr.GetInstance().GetGroupData(EPlayerSide.ePlayerA).TowerStatus));
			LocalUserData.GetInstance().GameActInstance.UpdateDottPlayerEnergy(BattleData.GetInstance().GetCurEnergy( EPlayerSide.ePlayerA ));
			GetGloryEndInfo(ref cts);
			SocketClientFactory.GetInstance().SendMsg(cts, delegate(SimpleJson.JsonObject jo) {
				STCgloryEnd stc = new STCgloryEnd();
				stc.Parse(jo);
				if(stc.code != ErrorCode.OK)
				{
					EventSystem.Instance().DispatchEvent("nethint", stc.code);
					return;
				}
				LocalUserData.GetInstance().GameActInstance.UpdateDottBattleEnd( stc );
				newGold = stc.RewardGold;
				newGloryGold = stc.RewardGlory;
				newExp = stc.RewardExp;
				
				OnServerEndCbOk();
			}
			);
		}
		
		/// <summary>
		/// 荣耀俱乐部 PVE轮数递增
		/// </summary>
		void DottLoadNextWave()
		{
			if( this.stageType == ELevelType.eDott)
			{
				// Each newly loaded Dott wave moves StageID to the next stage id.
				StageID++;
			}
		}
		/// <summary>
		/// 获取荣耀俱乐部结算信息
		/// </summary>
		void GetGloryEndInfo(ref CTSgloryEnd cts)
		{
				cts.Result = isVictory ? 1 : 0;
				cts.GloryStageID = StageID;
				if(isVictory)
				{
					cts.Cards = Formula_cs.GetGloryFormByRoleDatas( FormationMgr.GetInstance().GetGroupData(EPlayerSide.ePlayerA).BattleStatusList);
				}
				// Energy is sent as a scaled integer. For example, 12.34 becomes 1234. Cards are
				// sent only on a win and NPCs only on a loss.
				cts.Energy = (int)(BattleData.GetInstance().GetCurEnergy( EPlayerSide.ePlayerA ) * 100);
				if(!isVictory)
				{
					cts.Npcs = Formula_cs.GetGloryFormByRoleDatas( FormationMgr.GetInstance().GetGroupData(EPlayerSide.ePlayerB).BattleStatusList);
				}
				cts.TowerInfo = Formula_cs.GetGloryTowerStatus( FormationMgr.GetInstance().GetGroupData(EPlayerSide.ePlayerA).TowerStatus );
		}
        #endregion
		/// <summary>
		/// 处理战后结算
		/// </summary>
		public void SetUserGoldAndExp()
		{
			// Adds the pending rewards to the user. After Lose both rewards are zero.
			LocalUserData.GetInstance().userListData.exp += newExp;
			LocalUserData.GetInstance().userListData.gold += newGold;
		}
		/// <summary>
		/// 扫荡宝箱
		/// </summary>
		/// <returns>The gacha card.</returns>
		/// <param name="data">Data.</param>
		public List<RoleData> ReceiveGachaCard(List<cardInfo> data, int selectIndex)
		{
			List<RoleData> newCardDataList = new List<RoleData>();
			RoleData newRoleData = null;
			cardInfo infoData = null;
			// Null card infos are skipped, so the list can be shorter than the input.
			for(int i = 0, count = data.Count; i < count; ++ i)
			{
				infoData = data[i];
				if(infoData != null)
				{
					newRoleData = Formula_cs.GetRoleDataByAllCardsInfo(infoData.card_id, 0, infoData.hero_id, infoData.army_id, 
							                                       infoData.quality, 0, 1, 1);
					newCardDataList.Add(newRoleData);
				}
			}
			// selectIndex counts from 1 into the built list. For example, 1 stores the first built
			// card. A value outside that range throws.
			LocalUserData.GetInstance().AddRoleData(newCardDataList[selectIndex-1]);
			return newCardDataList;
		}

		~BattleData()
		{
		}
		#region event-call-back
		//处理战斗逻辑相关的消息

		public delegate void AddDotEffect(int i);
		public event AddDotEffect onAddDotEffect;
		/// <summary>
		/// 技能发动
		/// </summary>
		/// <param name="data">Data.</param>
		private void OnEvent_HeroSkill(EventDataBase data)
		{
			// Builds the skill at the card's star level and keeps the event's callback. It then
			// subscribes to the static skill-state event before use, so the running state can
			// reserve other events.
			Event_HeroSkill eData = (Event_HeroSkill)data;
			SkillBase eSkill = SkillFactory.GetInstance().CreatePlayerSkill(eData.skill_id, eData.roleData.cardListData.star);
			skillStateChangeCb = eData.onChangeSkillState;
			SkillBase.onChangeSkillState += OnSkillStataChangeCb;
			SkillFactory.GetInstance().UseSkill(eSkill, eData);
		}
		/// <summary>
		/// 检查技能是否可以使用
		/// </summary>
		/// <param name="data">Data.</param>
		private void OnEvent_JudgeHeroSkillEnable(EventDataBase data)
		{
			// Builds the same skill object only to ask the factory whether it can be used.
			Event_HeroSkill eData = (Event_HeroSkill)data;
			SkillBase eSkill = SkillFactory.GetInstance().CreatePlayerSkill(eData.skill_id, eData.roleData.cardListData.star);
			SkillFactory.GetInstance().JudgeUseSkillEnable(eSkill, eData);
		}
		private SkillBase.OnChangeSkillState skillStateChangeCb;
		private void OnSkillStataChangeCb(SkillBase skill, ESkillState skillState)
		{
			// When the effect ends, handlers are released and the static subscription is removed.
			// The stored callback is told, and queued events run last.
			if(skillState == ESkillState.eEffectOver)//战术技能动画结束
			{
				ReleaseAllEventHandle();
                SkillBase.onChangeSkillState -= OnSkillStataChangeCb;
				if(skillStateChangeCb != null)
				{
					skillStateChangeCb(skill, skillState);
				}
				ExecutePendingEvent();
			}
			else if(skillState == ESkillState.eRunning)//战术技能动画开始
			{//技能开始时 预约下一个技能的释放
				// While a skill animation runs, every reservable event except another hero skill
				// start is queued.
				ReserveAllEventHandle((int)EEventType.eStageCommon_HeroSkillStart);
				if(skillStateChangeCb != null)
				{
					skillStateChangeCb(skill, skillState);
				}
			}
			else if(skillState == ESkillState.eNoSkillTarget || skillState == ESkillState.eOverHeating)//战术技能释放失败 如果不注销 可能有方法为null的BUG
			{
                // A failed cast only removes the subscription. No reservation was made, so nothing
                // is released.
                SkillBase.onChangeSkillState -= OnSkillStataChangeCb;
			}
			else
			{
				Logger.Assert(false, "not found suitable logic for skillState:" + skillState);
			}
		}
		
		/// <summary>
		/// 读取新的一波敌对势力
		/// </summary>
		private void LoadNextWaveEnemy(EventDataBase data)
		{
			// Handlers are reserved before the wave loads. If no wave loads, OnNewEnemyAppearEnd
			// releases them at once. Otherwise the release is left to the end of the enemy-appear
			// chain.
			ReserveAllEventHandle((int)EEventType.eStageCommon_LoadNextEnemyWave);
			if(! CurRoleAllDead(EPlayerSide.ePlayerB))
			{
				OnNewEnemyAppearEnd();
			}
		}
		/// <summary>
		/// 是否当前角色已经阵亡
		/// </summary>
		/// <returns><c>true</c>, if role all dead was currented, <c>false</c> otherwise.</returns>
		/// <param name="side">Side.</param>
		public bool CurRoleAllDead(EPlayerSide side)
		{
			if(side == EPlayerSide.ePlayerB)
			{
				// Only side B loads a new wave, and the return value is whether a wave loaded. On
				// success, Dott advances its stage id and side B tries a skill.
				bool loadSuccess = StageBattleFactory.GetCurStageBattle().LoadNextWave(side);
				if(loadSuccess)
				{
					DottLoadNextWave();
					AutoUseSkill(side, false);
				}
				return loadSuccess;
			}
			return false;
		}


        /// <summary>
        /// 新敌对势力出现
        /// </summary>
        /// <param name="data">Data.</param>
		private void OnNewEnemyAppear(EventDataBase data)
		{
			// The event is kept in eventN for the timer and camera callbacks that follow. Each
			// listed flag gets the appear effect, and a showType of 2 marks the boss.
			eventN = (Event_NewEnemyAppear)data;
			EnemyAppearParam appearParam;
			ITargetFlag flag = null;
			Vector3 atlasLoc = Vector3.zero;
			GameObject atlasGo = null;
			bool needBoss = IsSpGoalType(EGoal.eKillBoss);
			EShowType bossShowType = EShowType.eHide;
            int hideId = 0;

			for(int i = 0, count = eventN.showTypeList.Count; i < count; ++ i)
			{
				appearParam = eventN.showTypeList[i];
				
				
				flag = appearParam.flag;
				if(appearParam.showType == 2)
				{//如果是BOSS 保存数据
					bossShowType = EShowType.eShowAndBoss;
					hideId = appearParam.roleId;
					atlasGo = flag.GetGameObject();
				}
				ShowAppearEffect(appearParam.side, flag);
			}

			//当前关卡胜利条件为 击杀BOSS 才显示
			if(!needBoss || null == atlasGo)
			{
				// The camera sequence runs only for kill-boss stages that have a boss object.
				// Every other appearance ends at once.
				OnNewEnemyAppearEnd();
				return;
			}
			atlasLoc = atlasGo.transform.position;
			//开启时间结算器
			GameClock.GetInstance().SetCSharpTimeScale(EScaleTimeType.eSkill, 0);

			StageBattleFactory.GetCurStageBattle().OnUseMainCamera_Begin();
            global::FollowTargetCamera camera = GetStageBattleMainCamera_FollowTargetCamera();
            int cameraAnimTime = -1;
            int SkillIndex = -1;
            if (null != camera)
            {
                camera.RecordTempCameraGo();
                cameraAnimTime = CameraAnimMgr.GetInstance().Play(global::CameraAnimType.eSkill, "SkillAttack", "SkillAttack1", atlasLoc);
                // After the camera animation's duration, StartAppearEffectEndTimer continues the
                // chain. If no follow camera exists, the chain skips straight to
                // ShowAppearEffectEnd.
                TimerFactory.GetInstance().CreateAndStart(cameraAnimTime, StartAppearEffectEndTimer,out SkillIndex,false,true,true);
            }
            else
            {
                Logger.LogWarning(" FollowTargetCamera is null!! direct end!");
                ShowAppearEffectEnd();
            }
		}
		
        /// <summary>
        /// 出怪动画结束定时器
        /// </summary>
		public void StartAppearEffectEndTimer()
		{
			// Without a stored event, the method asserts and goes straight to the end step, which
			// still restores time scale and the camera.
			if(eventN == null)
			{
				Logger.Assert(false, " EnemyAppear EffectPlayCenter Event is Null!! ");
				ShowAppearEffectEnd();
				return;
			}
			EnemyAppearParam appearParam;
			EShowType bossShowType = EShowType.eHide;
            int hideId = 0;
			ITargetFlag flag = null;
			for(int i = 0, count = eventN.showTypeList.Count; i < count; ++ i)
			{
				appearParam = eventN.showTypeList[i];
				
				
				flag = appearParam.flag;
				if(flag == null)
				{
					continue;
				}
				ShowAppearEffect(appearParam.side, flag);
				if(appearParam.showType == 2)
				{//如果是BOSS 保存数据
					bossShowType = EShowType.eShowAndBoss;
					hideId = appearParam.roleId;
				}
			}

			// A boss with role info shows the boss splash and deactivates the battle frame.
			// ShowAppearEffectEnd reactivates it.
			if(bossShowType == EShowType.eShowAndBoss)
			{
				role_info_data hideData = Formula_cs.GetRoleInfo(hideId);
				Logger.LogWarning(" warning !! boss !! ");
				if(hideData != null)
				{
					EffectPlayCenter.GetInstance().ShowSplash("UI/Effect/splash_enemyBoss.prefab", hideData);
					StageBattleFactory.GetCurStageBattle().DeactiveCurBattleFrame();
				}
			}

			int timerIndex = -1;
			// Waits one second before the camera returns through ShowAppearEffectEnd_Camera.
			TimerFactory.GetInstance().CreateAndStart(1000, ShowAppearEffectEnd_Camera, out timerIndex, false, true, true);
		}

		public global::FollowTargetCamera GetStageBattleMainCamera_FollowTargetCamera()
		{
			// Returns null if the stage has no main camera root or the root lacks a
			// FollowTargetCamera.
			if(null != StageBattleFactory.GetCurStageBattle().GetMainCameraRootGo())
			{
				global::FollowTargetCamera camera = StageBattleFactory.GetCurStageBattle().GetMainCameraRootGo().GetComponent(typeof(global::FollowTargetCamera)) as global::FollowTargetCamera;
				return camera;
			}
			return null;
		}

        /// <summary>
        /// 显示出怪特效
        /// </summary>
        /// <param name="side">Side.</param>
        /// <param name="flag">Flag.</param>
        public void ShowAppearEffect(EPlayerSide side, ITargetFlag flag)
        {
			// Flags without an object to show the number at are skipped.
			if(flag == null)
			{
				return;
			}
			
			GameObject go = flag.GetGameObject();
			
			GameObject loc = flag.GetFlyNumLoc();
			if(flag == null || null == loc)
			{
				return;
			}
			
			string ourEffectName = "Effect/Text_Our_Debuff_yuanjun.prefab";
			string enemyEffectName = "Effect/Text_enemy_Debuff_yuanjun.prefab";
			// Player A flags use the ally prefab and other sides use the enemy prefab. The effect
			// plays at the flag's number location.
			string effectName = side == EPlayerSide.ePlayerA ? ourEffectName : enemyEffectName;
			EffectPlayCenter.GetInstance().PlaySceneEffect(effectName, loc.transform.position, 0);
        }

		/// <summary>
		/// Shows the appear effect end_ camera.
		/// </summary>
		public void ShowAppearEffectEnd_Camera()
		{
			global::FollowTargetCamera camera = GetStageBattleMainCamera_FollowTargetCamera();
			if(null != camera)
			{
				// Moves the camera back over 0.5 seconds, then calls ShowAppearEffectEnd. Without
				// a camera, the method calls it directly.
				camera.CloseUpBack(
                    0.5f,
                    ShowAppearEffectEnd,
                    string.Empty
					, true
				);
			}
			else
			{
				ShowAppearEffectEnd();
            }
	    }

		/// <summary>
        /// 出怪开场动画播放完毕
        /// </summary>
		/// <param name="key">Key.</param>
		public void ShowAppearEffectEnd(string key = "")
		{
			if(eventN == null)
			{
				Logger.Assert(false, " ShowApperaEffectEnd eventData is Null!");
			}
			else
			{
				EnemyAppearParam appearParam;
				ITargetFlag flag = null;
				for(int i = 0, count = eventN.showTypeList.Count; i < count; ++ i)
				{
					appearParam = eventN.showTypeList[i];
					
					
					flag = appearParam.flag;
					if(flag == null)
					{
						continue;
					}
					GameObject go = flag.GetGameObject();
					if(null == go)
					{
						continue;
					}
					// Activates each appearing flag object and its children. Missing flags or
					// objects are skipped.
					go.SetActiveRecursively(true);
				}
			}
			
			//关闭时间结算器
			GameClock.GetInstance().ReSetCSharpTimeScale(EScaleTimeType.eSkill);
			
			StageBattleFactory.GetCurStageBattle().OnUseMainCamera_End();
			StageBattleFactory.GetCurStageBattle().ActiveCurBattleFrame();
			OnNewEnemyAppearEnd();
		}

        /// <summary>
        /// 出怪动画结束对外回调
        /// </summary>
		private void OnNewEnemyAppearEnd()
		{
			// Releases handlers before the external callback and the pending queue run. Queued
			// events then reach their real handlers, and eventN is cleared so a later appearance
			// starts fresh.
			ReleaseAllEventHandle();
			if(eventN != null)
			{
				if(eventN.EndCb != null)
				{
					eventN.EndCb(eventN.dataHolder);
				}
			}
			eventN = null;
			ExecutePendingEvent();
		}
		#endregion
	}
}

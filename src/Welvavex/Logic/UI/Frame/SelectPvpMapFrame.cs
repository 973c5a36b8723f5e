/*
 * Drives the PVP resource-island map. On activation it subscribes to stage selection, the PVP data
 * events, the one-key collect button and UI refresh, and it removes them again on deactivation.
 * The PVP events rebuild the map through ShowUIInMap, which places a flag on each resource island
 * according to who occupies it, and then update the count and output labels in RefreshUI.
 * Selecting an island either collects its stored output, when we hold it and it has some, or opens
 * PvpStageInfoFrame with that island's data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Event;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UData;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class SelectPvpMapFrame :  SelectMapBaseFrame
    {
        private List<GameObject> pvpCellTimeGo = new List<GameObject>();

        public SelectPvpMapFrame(int id) : base(id) {}

        public override void OnActive()
        {
            base.OnActive();

            // Each subscription here has a matching removal in OnDeactive; adding one without the
            // other leaves a handler attached after deactivation, or attaches it twice on the next
            // activation.
            StageHome.GetInstance().onSelectLevel += OnSelectLevel;

			IEventFactory.GetInstance().RegisterEvent(EIGameEvents.GAME_EVT_PVPOUTCOMEPERIOD, OnPvpOutcomePeriod);
			IEventFactory.GetInstance().RegisterEvent(EIGameEvents.GAME_EVT_STAGE_PVPDATA_CHANGED, OnPvpStageDataChanged);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeOneKeyGetGold] += OnOneKeyGetGold;

			GUIEventMgr.EventRefreshUICB += RefreshUI;
            // The tutorial assistant appears on each activation while IsFirstClickFeature still
            // reports true; OnSelectLevel is where the server is notified of that first click.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeRes))
            {
                int dataid = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHomeRes);
                UICommonUtil.ShowAssistant(dataid);
            }
            
        }

        public override void OnDeactive()
        {
            StageHome.GetInstance().onSelectLevel -= OnSelectLevel;

			IEventFactory.GetInstance().UnregisterEvent(EIGameEvents.GAME_EVT_PVPOUTCOMEPERIOD, OnPvpOutcomePeriod);
			IEventFactory.GetInstance().UnregisterEvent(EIGameEvents.GAME_EVT_STAGE_PVPDATA_CHANGED, OnPvpStageDataChanged);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeOneKeyGetGold] -= OnOneKeyGetGold;
			GUIEventMgr.EventRefreshUICB -= RefreshUI;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/StagePvpMapUI.prefab", this, "OnLoadUIFinished");
        }

		/// <summary>
		/// ShowUIInMap runs before RefreshUI, so the island flags are placed again before the count
		/// and output labels are updated.
		/// </summary>
		private void OnPvpStageDataChanged(EventDataBase data)
		{
			ShowUIInMap();
			RefreshUI();
		}

		private void OnPvpOutcomePeriod(EventDataBase data)
		{
			ShowUIInMap();
			RefreshUI();
		}

		/// <summary>
		/// Gold and diamond are handled independently. OutPutAll returns the amount moved out of
		/// StageStorage, and that amount is added to the local user's total. A result of zero or
		/// less instead dispatches "OpenHomeRes" with that type, which homeResInfoFrame handles.
		/// When both stores are empty the event fires twice, first for gold and then for diamond.
		/// </summary>
		private void OnOneKeyGetGold(GameObject go, UnityEngine.Object obj, string command)
		{
            int moveValue = StageStorage.GetInstance().OutPutAll(EStageOutputType.eGold);
            if (moveValue > 0)
            {
                PlayGetGoldAnim();
                LocalUserData.GetInstance().userListData.gold += moveValue;
                RefreshRes();
            }
            else
            {
                EventSystem.Instance().DispatchEvent("OpenHomeRes", EStageOutputType.eGold);
            }
            int moveValueDiamond = StageStorage.GetInstance().OutPutAll(EStageOutputType.eDiamond);
            if (moveValueDiamond > 0)
            {
                PlayGetGemAnim();
                LocalUserData.GetInstance().userListData.diamond += moveValueDiamond;
                RefreshRes();
            }
            else
            {
                EventSystem.Instance().DispatchEvent("OpenHomeRes", EStageOutputType.eDiamond);
            }
		}

		/// <summary>
		/// curSelectGo is stored before the checks below, so it changes even when the picked object
		/// lacks UserDataForLevel or stage data and the selection is ignored.
		/// </summary>
		private void OnSelectLevel(GameObject go)
		{
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeRes))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHomeRes);
            }
            curSelectGo = go;
			global::UserDataForLevel dataForLevel = go.GetComponent<global::UserDataForLevel>();
			if (null == dataForLevel)
				return;

			if (null == dataForLevel.stageListData || null == dataForLevel.stageListData.stageInfoData)
				return;

			// A stage that is not active shows a tip built from its pre_stage's map_id and pos_id
			// and stops here.
			if (!IGameMapFactory.GetInstance().IsPvpStageActived(dataForLevel.stageListData.stageInfoData.id))
			{
				Welvavex.Base.Db.stage_info.stage_info_data preStageData = Welvavex.Base.Db.stage_info.GetDataById(dataForLevel.stageListData.stageInfoData.pre_stage);
				MessageBox.Show(MLangMgr.Inst().GetTextById(60002, new string[] { preStageData.map_id.ToString(), preStageData.pos_id.ToString() }), EMsgBoxType.eTips);
				return;
			}

			// Collects only from an island we occupy whose current outcome is above zero; every
			// other case opens PvpStageInfoFrame.
			if (dataForLevel.stageListData.pvpStageListData.status == (int)EPvpOccupyStatus.eOurOccupied && Formula_cs.GetPvpStageOutcome(dataForLevel.stageListData) > 0)
			{
				UnityEngine.MonoBehaviour CoinRspr = null;
				// Finds the first child sprite named "outcome", which is the icon ShowPvpOut sets,
				// so it can be hidden after collecting.
				UISprite[] sprites = curSelectGo.GetComponentsInChildren<UISprite>();
				for (int i = 0; i < sprites.Length; ++i)
				{
					if (sprites[i].gameObject.name == "outcome")
					{
						CoinRspr = sprites[i] as MonoBehaviour;
						break;
					}
				}
				SoundMgr.GetInstance().Play("SE_system_gold.ogg");
				int moveValue;
				// Here moveValue holds the text id of the result message. It is chosen along with
				// the effect and the animation by output_type, and any type other than diamond
				// takes the gold path.
				if (dataForLevel.stageListData.stageInfoData.output_type == (int)EStageOutputType.eDiamond)
				{
                    EffectPlayCenter.GetInstance().PlaySceneEffect("UI/Prefab/Icon/diamond_effect.prefab", go.transform.position, 0);
                    PlayGetGemAnim();
					moveValue = 70300;
				}
				else
				{
                    EffectPlayCenter.GetInstance().PlaySceneEffect("UI/Prefab/Icon/coin_effect.prefab", go.transform.position, 0);
                    PlayGetGoldAnim();
					moveValue = 70189;
				}
				MapHandler.GatherStage(dataForLevel.stageListData);
				
				if (null != CoinRspr)
				{
					CoinRspr.enabled = false;
				}
				MessageBox.Show(MLangMgr.Inst().GetTextById(moveValue, new string[] { Formula_cs.GetPvpStageOutcome(dataForLevel.stageListData).ToString() }), EMsgBoxType.eTips);
			}
			else
			{
				// stageListData is set before ForwardFrame, so the info frame already holds this
				// island's data when it opens.
				PvpStageInfoFrame frame = (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePvpStageInfoFrame) as PvpStageInfoFrame);
				frame.stageListData = dataForLevel.stageListData;
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePvpStageInfoFrame);
			}
		}

		/// <summary>
		/// ResetMapUI runs before any island is placed, then ShowPvpLevel handles each island from
		/// GetResIsland.
		/// </summary>
		public override void ShowUIInMap()
		{
			ResetMapUI();

			List<StageListData> unlockedList = IGameMapFactory.GetInstance().GetResIsland();
			for (int i = 0, iMax = unlockedList.Count; i < iMax; ++i)
			{
				ShowPvpLevel(unlockedList[i]);
			}
		}

		/// <summary>
		/// A missing child path makes FindChild return null, and the GetComponent call that follows
		/// then throws.
		/// </summary>
		public override void RefreshUI()
        {
			base.RefreshUI();

			GameObject root = GetRoot();

			UILabel lbl = root.transform.FindChild("Anchor_RB/Map_Info/RemainTime").GetComponent<UILabel>();

			lbl.text = LocalUserData.GetInstance().pvpRemainCount.count.ToString();

			int goldOutPut, diamondOutPut;
			Formula_cs.GetPvpStageAllOutcome(out goldOutPut, out diamondOutPut);

			lbl = root.transform.FindChild("Anchor_RB/Map_Info/GetGold").GetComponent<UILabel>();
			lbl.text = goldOutPut.ToString();

			lbl = root.transform.FindChild("Anchor_RB/Map_Info/GetDiamond").GetComponent<UILabel>();
			lbl.text = diamondOutPut.ToString();

		}

		/// <summary>
		/// Binds levelData to the island's UserDataForLevel, the component OnSelectLevel reads. It
		/// returns the flag object rather than the island, so callers can configure the flag.
		/// </summary>
		private GameObject AddPvpFlag2Island(string resPath, Transform parent, StageListData levelData)
		{
			GameObject go = null;
			Transform HomeIsland = null;
			AddFlag2Island(resPath, parent, out go, out HomeIsland);
			global::UserDataForLevel userDataForLevel = (UserDataForLevel)HomeIsland.GetComponent(typeof(global::UserDataForLevel));
			userDataForLevel.stageListData = levelData;

			// 隐藏岛的锁
			HomeIsland.FindChild("Island_lock").gameObject.SetActiveRecursively(false);

			// 打开碰撞体
			BoxCollider collider = (BoxCollider)HomeIsland.GetComponent(typeof(BoxCollider));
			collider.enabled = true;
			return go;
		}

		/// <summary>
		/// With isShow true the flag shows the outcome icon, gold or gem by type. With isShow false
		/// it shows the occupy and countdown labels instead.
		/// </summary>
		private void ShowPvpOut(StageListData data,bool isShow, GameObject go,EStageOutputType type)
		{
			UISprite sprite = go.transform.FindChild("outcome").GetComponent<UISprite>();
			if (type == EStageOutputType.eGold)
			{
				sprite.spriteName = "gold";
			}
			else if (type == EStageOutputType.eDiamond)
			{
				sprite.spriteName = "gem";
			}
			sprite.enabled = isShow;

			UILabel lbl = go.transform.FindChild("flag_occupy_cd").GetComponent<UILabel>();
			lbl.enabled = !isShow;
			lbl = go.transform.FindChild("text_cd").GetComponent<UILabel>();
			lbl.enabled = !isShow;

			TimeCountDown timeCountDown = go.transform.FindChild("text_cd").GetComponent<TimeCountDown>();
			// The assignment both sets the countdown's enabled state and tests it, so durationTime
			// is filled only when the countdown is shown.
			if (timeCountDown.enabled = !isShow)
			{
				timeCountDown.durationTime = Formula_cs.GetOutcomeRemainTime(data);
			}
		}

		/// <summary>
		/// 已通关的最后一个关卡，如果有对应的Pvp战场，添加战场。
		/// </summary>
		private void ShowNewPvpLevel()
		{
			StageListData PveData = IGameMapFactory.GetInstance().GetLatestPveStage();
			if (null == PveData)
			{
				return;
			}
			// pve最后关卡没通关，pvp资源关卡不开启
			if (!IGameMapFactory.GetInstance().IsPveLevelFinishedInCurMap(PveData.stageInfoData.pre_stage))
			{
				return;
			}

			// 将存取的Pvp资源战场增加开启
			StageListData allPvpData = LocalUserData.GetInstance().GetPvpStageDictById(PveData.stageInfoData.unlock_stage);
			// ShowPvpLevel returns at once on a null result.
			ShowPvpLevel(allPvpData);
		}

		/// <summary>
		/// 有Pvp可占领关卡，开启战场显示。
		/// </summary>
		/// <param name="pvpData"></param>
		private void ShowPvpLevel(StageListData pvpData)
		{
			if (null == pvpData)
				return;
			// posDict is keyed by stage id; a stage with no island position is reported through
			// Logger.Assert and skipped.
			if (!posDict.ContainsKey(pvpData.stageInfoData.id))
			{
				Logger.Assert(false, "no island posid = " + pvpData.stageInfoData.id);
				return;
			}
			Transform FightGround = posDict[pvpData.stageInfoData.id];

			// A stage without PVP list data gets no flag and its island is not enabled. Its data
			// is only bound to the same-named child under the prefab's root.
			if (null == pvpData.pvpStageListData)
			{
				global::UserDataForLevel userData = (global::UserDataForLevel)FightGround.GetComponent(typeof(global::UserDataForLevel));
				if ( null != userData && null != userData.prefab)
				{
					Transform child = null;
					Transform rootTransform = userData.prefab.transform.FindChild("root");
					// 在地图找到已通关的战场 
					child = rootTransform.FindChild(FightGround.name);
					global::UserDataForLevel userDataForLevel = (UserDataForLevel)child.GetComponent(typeof(global::UserDataForLevel));
					userDataForLevel.stageListData = pvpData;
				}
				return;
			}
			EnableIsland(posDict[pvpData.stageInfoData.id], true);
			switch ((EPvpOccupyStatus)pvpData.pvpStageListData.status)
			{
				case EPvpOccupyStatus.eOurOccupied:	// 我方已占领
					// Our island: the outcome icon shows when the outcome is above zero, otherwise
					// the countdown shows.
					GameObject roleMineGo = AddPvpFlag2Island(resPath + "flag_pvp_occupying_island.prefab", FightGround, pvpData);
					int AllOutcomeOut;
					EMoneyType outcomeType;
					Formula_cs.GetPvpStageOutcome(pvpData, out AllOutcomeOut, out outcomeType);
					ShowPvpOut(pvpData, AllOutcomeOut > 0 ? true : false, roleMineGo, (EStageOutputType)pvpData.stageInfoData.output_type);
					break;
				case EPvpOccupyStatus.eOtherOccupied:	// 敌方已占领
					// Enemy island: the marker is scaled to 0.3 and shows the occupier's portrait,
					// quality, name and level, using the role found by player_role_id. An unknown
					// role falls back to an empty icon and level, with "DataError!" as the name.
					GameObject roleEnemeyGo = AddPvpFlag2Island("UI/Prefab/Layer_Background/Mine_Enemy.prefab", FightGround, pvpData);
					roleEnemeyGo.transform.localScale = new Vector3(0.3f, 0.3f, 1);
					global::Mine_Enemy enemyName = (Mine_Enemy)roleEnemeyGo.GetComponent(typeof(Mine_Enemy));
					int petId = pvpData.pvpStageListData.player_role_id;
					RoleData roleData = Formula_cs.GetRoleDataByCardId(petId);
					if (roleData != null)
					{
                        roleEnemeyGo.GetComponent<EquipUnderHandler>().SetState(roleData.cardListData.quality);
						enemyName.Icon = "UI/Textures/Potrait/" + roleData.roleHeroInfo.icon_name + "_L.png";
						enemyName.Name = pvpData.pvpStageListData.s_player_name;
						enemyName.Lv = pvpData.pvpStageListData.level.ToString();
					}
					else
					{
						enemyName.Icon = string.Empty;
						enemyName.Name = "DataError!";
						enemyName.Lv = string.Empty;
					}
					break;
				// Any other status only asserts: the island was already enabled above, but it gets
				// no flag.
				default:
					Logger.Assert(false, "unknow data pvp_stage_list_data.status = " + pvpData.pvpStageListData.status.ToString());
					break;

			}
		}
    }
}

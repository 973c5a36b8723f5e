/*
 * Forms the shared base for battle result frames. Subclasses set prefabName and activeSoundName in
 * their constructors before OnLoadAsset loads the prefab. OnLoadFinished instantiates the prefab
 * as the root and caches its DottEnemyDetailMono. OnActive subscribes BackToHome to eGoOnGame and,
 * if a sound name is set, stops AudioMgr and plays that sound through SoundMgr. It then plays the
 * root's "WindowDown" animation and fills the army and reward slots. Both fill steps read
 * BattleData and LocalUserData, so those must already hold the finished battle. OnDeactive
 * unsubscribes and destroys the victory effect instance and releases its asset if either exists.
 */
using System.Collections.Generic;
using System.IO;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class BattleDottResultBase : GUIFrameDefaultImpl
	{
		private global::DottEnemyDetailMono detailMono;

		/// <summary>
		/// Set to the win layout here; subclasses overwrite it in their constructors before the
		/// asset is loaded.
		/// </summary>
		protected string prefabName;

		private AssetRef go_victory_effectAsset;

		private GameObject go_victory_effect;

		private int resultTimerId = -1;

		/// <summary>
		/// If empty, activation leaves the current music alone and plays no sound.
		/// </summary>
		protected string activeSoundName = string.Empty;

		public BattleDottResultBase(int id) : 
			base(id)
		{
			this.prefabName = "UI/Prefab/Layer_Background/TVEBattleResultWin.prefab";
		}

		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eGoOnGame] += new GUIEventMgr.EventFunction(this.BackToHome);
			if (!string.IsNullOrEmpty(this.activeSoundName))
			{
				AudioMgr.GetInstance().Stop();
				SoundMgr.GetInstance().Play(this.activeSoundName, 1f, false);
			}
			// The root must carry an Animation component with a "WindowDown" clip.
			Animation animation = base.GetRoot().GetComponent(typeof(Animation)) as Animation;
			animation.Play("WindowDown");
			this.FreshPlayerForm();
			this.FreshReward();
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[GUIFrameEventID.eGoOnGame] -= new GUIEventMgr.EventFunction(this.BackToHome);
			if (this.go_victory_effect != null)
			{
				UnityEngine.Object.Destroy(this.go_victory_effect);
			}
			if (this.go_victory_effectAsset != null)
			{
				this.go_victory_effectAsset.Release();
				this.go_victory_effectAsset = null;
			}
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync(this.prefabName, this, "OnLoadFinished", true);
		}

		public override void OnRelease()
		{
			base.OnRelease();
		}

		protected void OnLoadFinished(string name, AssetRef asset)
		{
			GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			asset.AddRef();
			base.SetRoot(root);
			if (null != root)
			{
				// FreshPlayerForm relies on this component being present on the root.
				this.detailMono = (root.GetComponent(typeof(global::DottEnemyDetailMono)) as global::DottEnemyDetailMono);
			}
		}

		/// <summary>
		/// Runs when eGoOnGame is raised while the frame is active, and sends the current stage
		/// battle back to the map.
		/// </summary>
		public void BackToHome(GameObject btnGo, Object obj, string command)
		{
			StageBattleFactory.GetCurStageBattle().GoBattle2Map();
		}

		protected void FreshPlayerForm()
		{
			if (null == base.GetRoot())
			{
				Logger.Assert(false, " FreshPlayerForm GetRoot() is Null! ");
				return;
			}
			// Slots are named Army1, Army2 and so on, filled in dictionary enumeration order.
			string format = "Army/Army{0}";
			Dictionary<int, BattleLegionData> mLegionDataDic = BattleData.GetInstance().mLegionDataDic;
			if (mLegionDataDic != null && 0 < mLegionDataDic.Count)
			{
				BattleLegionData battleLegionData = null;
				RoleData roleData = null;
				int num = 0;
				foreach (KeyValuePair<int, BattleLegionData> current in mLegionDataDic)
				{
					battleLegionData = current.Value;
					if (battleLegionData == null)
					{
						continue;
					}
					roleData = battleLegionData.roleData;
					if (roleData == null || roleData.cardListData == null)
					{
						continue;
					}
					// A legion whose card id is not in the local roster is skipped with an assert,
					// and its slot is not used.
					if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(roleData.cardListData.id))
					{
						Logger.Assert(false, " cardList id wrong:" + roleData.cardListData.id);
					}
					else
					{
						// The slot is picked by num before it is known whether a status exists.
						// num grows only after a status is found, so a legion without one leaves
						// its slot to the next legion.
						GameObject gameObject = base.GetRoot().transform.FindChild(string.Format(format, num + 1)).gameObject;
						GameObject heroCard = UICommonUtil.MakeHeroCard(LocalUserData.GetInstance().roleDatasDic[roleData.cardListData.id], gameObject);
						if (null == heroCard)
						{
							Logger.Assert(false, " itemGo FreshPlayerForm HeroCard GameObject is Null!");
						}
						CardBattleStatus cardDottStatusByCardId = LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(roleData.cardListData.id);
						if (cardDottStatusByCardId == null)
						{
							Logger.Assert(false, " cStatus is Null for cardlistid:" + roleData.cardListData.id);
						}
						else
						{
							// Status values are percentages scaled to fractions, so a hero_hp of
							// 75 becomes 0.75. The bar index num matches the Army slot number
							// minus one.
							this.detailMono.SetOneEnemyBlood(num, (float)cardDottStatusByCardId.gForm.hero_hp * 0.01f, (float)cardDottStatusByCardId.gForm.am_num * 0.01f);
							num++;
						}
					}
				}
			}
			// Fresh runs even when there are no legions, so the detail view is always redrawn.
			this.detailMono.Fresh();
		}

		protected void FreshReward()
		{
			if (null == base.GetRoot())
			{
				Logger.Assert(false, " GetRoot() is Null! ");
				return;
			}
			// There are four reward slots, filled in a fixed order: glory gold, then gold, then
			// exp. Each reward appears at most once and only if it is above zero.
			string format = "Item/Item{0}";
			int slotCount = 4;
			bool gloryGoldShown = false;
			bool goldShown = false;
			bool expShown = false;
			for (int i = 0; i < slotCount; i++)
			{
				GameObject gameObject = base.GetRoot().transform.FindChild(string.Format(format, i + 1)).gameObject;
				if (null == gameObject)
				{
					continue;
				}
				if (0 < BattleData.GetInstance().newGloryGold && !gloryGoldShown)
				{
					UICommonUtil.MakeGloryCoin(BattleData.GetInstance().newGloryGold, gameObject);
					gloryGoldShown = true;
				}
				else if (0 < BattleData.GetInstance().newGold && !goldShown)
				{
					UICommonUtil.MakeGold(BattleData.GetInstance().newGold, gameObject);
					goldShown = true;
				}
				else
				{
					// When none is left to show, the loop stops. With newGloryGold 0, newGold 100
					// and exp 50, Item1 gets gold, Item2 gets exp, and the third pass breaks,
					// leaving Item3 and Item4 alone.
					if (0 >= BattleData.GetInstance().exp || expShown)
					{
						break;
					}
					UICommonUtil.MakeExp(BattleData.GetInstance().exp, gameObject);
					expShown = true;
				}
			}
		}

		private void CheckAndShowLevelUp()
		{
			// This is the player's current level minus the level stored in BattleData. Going from
			// 5 to 7 gives 2, and any positive value schedules a single level-up frame.
			int levelUps = LocalUserData.GetInstance().userListData.level - BattleData.GetInstance().curLevel;
			if (0 < levelUps)
			{
				int timerId = 0;
				// This one-shot timer calls OnPlayerLvUp after a delay of 2300 in TimerFactory's
				// units.
				Welvavex.Base.Time.TimerFactory.GetInstance().Create(2300, new Void_Void(this.OnPlayerLvUp), out timerId, false, false, true);
				Welvavex.Base.Time.TimerFactory.GetInstance().Start(timerId);
			}
		}

		private void OnPlayerLvUp()
		{
			if (null == base.GetRoot())
			{
				Logger.Assert(false, "BattleWinResultFrame Root is Null!");
				return;
			}
			PlayerLevelUpFrame playerLevelUpFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePlayerLevelUpFrame) as PlayerLevelUpFrame;
			if (playerLevelUpFrame == null)
			{
				return;
			}
			// The level-up frame receives the level before the battle and the level after it.
			playerLevelUpFrame.curUserLv = BattleData.GetInstance().curLevel;
			playerLevelUpFrame.nextUserLv = LocalUserData.GetInstance().userListData.level;
			// The OK button is shown before ePlayerLevelUpFrame is opened over this one.
			base.GetRoot().transform.FindChild("Button/OK_button").gameObject.SetActiveRecursively(true);
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePlayerLevelUpFrame, false);
		}
	}
}

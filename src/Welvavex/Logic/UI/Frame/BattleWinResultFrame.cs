/*
 * Shows the victory result screen after a battle. On activation it subscribes to the battle-OK
 * event and fills the level, stars, mission, gold, experience and harvest widgets from BattleData
 * and LocalUserData. It then stops AudioMgr playback and plays a win sound. If the user's level
 * rose during the battle, a timer later opens the player level-up frame, and that step also shows
 * the OK button again after a victory hid it. Deactivation removes the event subscription and
 * frees the victory effect instance and its asset.
 */
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Time;
using Welvavex.Logic.Stage;
using UnityEngine;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
	public class BattleWinResultFrame : BattleResultFrame
	{
		/// <summary>
		/// 过关，胜利特效资源
		/// </summary>
		private AssetRef go_victory_effectAsset = null;
		private UnityEngine.GameObject go_victory_effect = null;
		
		private int resultTimerId = -1;

		public BattleWinResultFrame(int id)
			: base(id)
		{
			this.nn = GUIFrameID.eBattleWinResultFrame;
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
			// The handler is added on each activation and removed in OnDeactive, so it stays
			// attached once per active period. Without that removal, OnBattleOk would run one
			// extra time for each later activation.
			GUIEventMgr.funcs[(int)GUIEventID.eBattleOk] += this.OnBattleOk;
			InitResultUI();
			ShowResult();
			// AudioMgr is stopped before SoundMgr starts the win sound, so the cue does not play
			// over AudioMgr's track.
			AudioMgr.GetInstance().Stop();            // 停止一切
			SoundMgr.GetInstance().Play("SE_19.ogg", 1f, false);
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIEventID.eBattleOk] -= this.OnBattleOk;
			base.OnDeactive();
			
			// 删除特效
			if (null != this.go_victory_effect)
			{
				UnityEngine.Object.Destroy(this.go_victory_effect);
			}
			if (null != this.go_victory_effectAsset)
			{
				this.go_victory_effectAsset.Release();
				this.go_victory_effectAsset = null;
			}
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// The callback is named by a string, so this text must keep matching the private
			// OnLoadFinished method below.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleResultWin.prefab", this, "OnLoadFinished", true);
		}

		public override void OnRelease()
		{
			base.OnRelease();
		}

		private void OnLoadFinished(string name, AssetRef asset)
		{
			// Instantiates the prefab at the origin and takes a reference on the asset for as long
			// as the instance lives. The instance then becomes the root that ShowResult and
			// OnPlayerLvUp search.
			UnityEngine.GameObject go = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			asset.AddRef();
			this.SetRoot(go);         
		}

		private void ShowResult()
		{
			// Looks this frame up through the manager by its own ID. It returns early if the frame
			// or its root is not there yet, for example while the prefab is still loading.
			GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eBattleWinResultFrame);
			if (null == frame)
			{
				return;
			}
			UnityEngine.GameObject go = frame.GetRoot();
			if (null == go)
			{
				return;
			}

			UILabel uiLabel = UtilForFrame.GetComponentX(go, "Award/Level_num", typeof(UILabel)) as UILabel;
            // Shows the user's level as stored after the battle, not BattleData.curLevel.
            uiLabel.text = LocalUserData.GetInstance().userListData.level.ToString();
            
			BattleResultUILogic brUIL = go.GetComponentInChildren<BattleResultUILogic>();

			//清成败相关的UI
			brUIL.Clear();

			//判定并设置星星
			Logger.Assert(null != brUIL, "ensure the Component:BattleResultUILogic already attach on the GameObject");
			brUIL.SetStar(BattleData.GetInstance().starCount);

			//判定并设置任务 
			brUIL.SetMissionComplete(BattleData.GetInstance().missionResult, UtilForFrame.GetStringArrayOfMultiAliasArray(GetMissionStrs()));

			//增加的金币数
			brUIL.SetNewGold(BattleData.GetInstance().newGold);
            
            //增加的经验数
            brUIL.SetNewExp(BattleData.GetInstance().newExp);

            //收获
            brUIL.FreshHarvest();
			
			// A victory hides the OK button, and OnPlayerLvUp makes it visible again.
			if (BattleData.GetInstance().isVictory)
			{
				this.GetRoot().transform.FindChild("Button/OK_button").gameObject.SetActiveRecursively(false);			
			}
			//玩家升级
			int level = LocalUserData.GetInstance().userListData.level - BattleData.GetInstance().curLevel;
			if (0 < level)
			{
				int timerID = 0;
				TimerFactory.GetInstance().Create(2300, OnPlayerLvUp, out timerID, false, false, true);
				TimerFactory.GetInstance().Start(timerID);
			}
		}
		
		private void OnPlayerLvUp()
		{
			// This runs from the timer, so the frame may have lost its root by then. In that case
			// it asserts and does nothing.
			if (null == this.GetRoot())
			{
				Logger.Assert(false, "BattleWinResultFrame Root is Null!");
				return;
			}
			PlayerLevelUpFrame plvUpFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePlayerLvUpFrame) as PlayerLevelUpFrame;
			if (null == plvUpFrame)
			{
				return;
			}
			// Passes the before and after levels that PlayerLevelUpFrame.UpdateUI reads. Both must
			// be set before ForwardFrame activates that frame.
			plvUpFrame.curUserLv = BattleData.GetInstance().curLevel;
			plvUpFrame.nextUserLv = LocalUserData.GetInstance().userListData.level;
			this.GetRoot().transform.FindChild("Button/OK_button").gameObject.SetActiveRecursively(true);
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePlayerLvUpFrame, false);
		}
		
		private void OnBattleOk(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{            
			ELevelType elevelType = BattleData.GetInstance().stageType;
            Logger.LogMsg("BattleData.GetInstance().stageType:" + elevelType.ToString());
			// Each of the four known stage types goes to NeedAddReinforcePlayer. Any other type is
			// only logged, and the button does nothing.
			switch (elevelType)
			{
				case ELevelType.ePveLevel:
					this.NeedAddReinforcePlayer(go, obj, command);
					break;
				case ELevelType.ePvpLevel:
					this.NeedAddReinforcePlayer(go, obj, command);
					break;
				case ELevelType.ePveMBoss:
					this.NeedAddReinforcePlayer(go, obj, command);
					break;
                case ELevelType.ePveLBoss:
					this.NeedAddReinforcePlayer(go, obj, command);
					break;
				default:             
					Logger.LogMsg("StageType " + elevelType + "  not be found !  (BattleData_CalculateResult)");
					break;
			}
		}

        /// <summary>
        /// Routes the base class's special button event to OnToLuckyDraw.
        /// </summary>
        protected override void SpecialEvent(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            OnToLuckyDraw(btnGo, obj, command);
        }

		private void OnToLuckyDraw(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			ELevelType elevelType = BattleData.GetInstance().stageType;
            Logger.LogMsg("BattleData.GetInstance().stageType:" + elevelType.ToString());
			// All four known stage types continue with GoOnGame, and other types are logged and
			// ignored.
			switch (elevelType)
			{
				case ELevelType.ePveLevel:
                    this.GoOnGame(go, obj, command);
					break;
				case ELevelType.ePvpLevel:
					this.GoOnGame(go, obj, command);
					break;
				case ELevelType.ePveMBoss:
					this.GoOnGame(go, obj, command); 
					break;
                case ELevelType.ePveLBoss:
                    this.GoOnGame(go, obj, command);    
					break;
				default:             
					Logger.LogMsg("StageType " + elevelType + "  not be found !  (BattleData_CalculateResult)");
					break;
			}
		}
	}
}

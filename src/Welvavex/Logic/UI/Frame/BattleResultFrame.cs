/*
 * Shared base for battle result screens. OnActive hooks three button events to
 * NeedAddReinforcePlayer, plays the WindowDown animation on the root and, unless a subclass
 * overrides NeedHiddenBtn, hides the Button group. A button press is stored in curPlayerEvent;
 * when the reinforcing helper is not yet a friend, a friend-request dialog is shown first. Every
 * branch ends in GoOnPlayerEvent, which dispatches on the stored event id to return to the map,
 * replay, continue the story or call the SpecialEvent hook. InitResultUI resets the result widgets
 * for the frame whose id is in nn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Time;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using SimpleJson;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class BattleResultFrame : GUIFrameDefaultImpl
    {
        #region
        /// <summary>
        /// Set by NeedAddReinforcePlayer and read later by GoOnPlayerEvent, possibly only after a
        /// network reply and a timer, so it must be assigned before any path reaches the dispatch.
        /// </summary>
        protected BtnMonoHandler curPlayerEvent;

        #endregion

        static Dictionary<String, Int32> no;
        private int resultTimerId = -1;
        /// <summary>
        /// Holds eMax until a caller assigns it through mStageType.
        /// </summary>
        private ELevelType stageType = ELevelType.eMax;
        /// <summary>
        /// Subclasses set this to their own frame id so that InitResultUI resolves the right root.
        /// </summary>
        protected GUIFrameID nn = GUIFrameID.eNone;

        public BattleResultFrame(int id)
            : base(id)
        {
        }
        public ELevelType mStageType
        {
            get
            {
                return stageType;
            }
            set
            {
                stageType = value;
            }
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
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eAddReinforcePlayer] += NeedAddReinforcePlayer;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eBattleClear] += NeedAddReinforcePlayer;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eBattleWinAgain] += NeedAddReinforcePlayer;
            // The root must already be set by OnLoadFinished, because the Animation component is
            // read from it without a null check.
            Animation ani = (Animation)GetRoot().GetComponent(typeof(Animation));
            ani.Play("WindowDown");
            if (NeedHiddenBtn())
            {
                // SetActiveRecursively also turns off every child button under Button.
                GetRoot().transform.Find("Button").gameObject.SetActiveRecursively(false);
            }
        }

        protected virtual Boolean NeedHiddenBtn()
        {
            return true;
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eAddReinforcePlayer] -= NeedAddReinforcePlayer;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eBattleClear] -= NeedAddReinforcePlayer;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eBattleWinAgain] -= NeedAddReinforcePlayer;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is given by name and resolved on this instance, so its signature must
            // stay (string, AssetRef).
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleResultWin.prefab", this, "OnLoadFinished");
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            this.SetRoot(gameObject);
        }

        private void OnBattleClear(GameObject go, UnityEngine.Object obj, String command)
        {
            // The command is the button's EventMsg. "Again" replays, "GoHome" clears the map id
            // and returns to the map, and any other string does nothing.
            switch (command)
            {
                case "Again":
                    PlayAgain();
                    break;
                
                case "GoHome":
                    BattleData.GetInstance().CurStageMapID = 0;
                    Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
                    break;
                
                default:
                    break;
            }
        }

        protected virtual void PlayAgain()
        {
            // The frame is built first and then fetched. If the fetch fails, the assert fires and
            // nothing is forwarded.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ReinforceFrame>((Int32)GUIFrameID.eOperateSoldierFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            ReinforceFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((Int32)GUIFrameID.eOperateSoldierFrame) as ReinforceFrame;
            if (frame == null)
            {
                Welvavex.Base.Util.Logger.Assert(false, this.GetType().ToString() + " aFrame is null!!!");
                return;
            }
            // Reads the current map id, so a replay reuses the stage map and stage id stored in
            // BattleData.
            int mapId = BattleData.GetInstance().CurStageMapID;

            frame.ctsMapID = mapId;
            frame.ctsStageID = BattleData.GetInstance().StageID;
            Welvavex.Base.Util.Logger.LogMsg("play Again : aFrame.ctsMapID" + frame.ctsMapID.ToString()
                                     +" aFrame.ctsStageID " + frame.ctsStageID.ToString());
            GUIFrameMgrFactory.GetInstance().ForwardFrame((Int32)GUIFrameID.eOperateSoldierFrame);
        }

        protected virtual void GoOnGame(GameObject go, UnityEngine.Object obj, String command)
        {
            StageListData lastlevel = LocalUserData.GetInstance().GetLastPveStageData();

            // A nonzero story_id1 leads to the home stage; for example, story_id1 = 0 sends the
            // player back to the map instead.
            int sid1 = Formula_cs.GetPVEStoryById(lastlevel.pveStageListData.stage_id).story_id1;

            if (sid1 != 0)
            {
                Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().NextStage(EStageType.eStageHome);
            }
            else
            {
                Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
            }
        }

        protected virtual void BattleToSelectMap(GameObject go, UnityEngine.Object obj, String command)
        {
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }

        private void BattleToHome(GameObject go, UnityEngine.Object obj, String command)
        {
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().NextStage(EStageType.eStageHome); 
        }
		
		protected void InitResultUI()
		{
            // Uses nn rather than this frame's own id, so a subclass that never sets nn looks up
            // eNone.
            GameObject frameRoot = GUIFrameMgrFactory.GetInstance().GetFrame((int)nn).GetRoot();
            if (null != frameRoot)
			{
	            BattleResultUILogic resultUI = frameRoot.GetComponentInChildren<BattleResultUILogic>();
				if (null == resultUI)
				{
					return;
				}
                // Clears the widgets first, then sets stars, gold and experience to 0 and fills in
                // the mission texts.
                resultUI.Clear();
				Welvavex.Base.Util.Logger.Assert(null != resultUI,
					"ensure the Component:BattleResultUILogic already attach on the GameObject");
                resultUI.SetStar(0);
                resultUI.SetMissionComplete(UtilForFrame.GetStringArrayOfMultiAliasArray(GetMissionStrs()));
                resultUI.SetNewGold(0);
                resultUI.SetNewExp(0);
			}
		}

        #region 与战斗无关，属协助者登录相关
        /// <summary>
        /// 当战斗胜利时,需要扩充的接口
        /// </summary>
        protected virtual void NeedAddReinforcePlayer(GameObject btnGo, UnityEngine.Object obj, String command)
        {
            BtnMonoHandler button = btnGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            curPlayerEvent = button;

            // A replay skips the friend-request prompt and goes straight to the dispatch.
            if ("Again" == command)
            {
                GoOnPlayerEvent();
                return;
            }

            // The prompt appears only when helper info and its friend record exist and isfriend is
            // 0; otherwise the press goes straight through.
            if (BattleData.GetInstance().mReliefTroopPlayerInfo != null &&
               BattleData.GetInstance().mReliefTroopPlayerInfo.pFriend != null &&
               BattleData.GetInstance().mReliefTroopPlayerInfo.pFriend.isfriend == 0)
            {
                UtilForFrame.ShowApplyFriendMessage(BattleData.GetInstance().mReliefTroopPlayerInfo.pFriend,
                                                    this.GetID(),
                                                    false,
                                                    AddReinforcePlayer,
                                                    DonotAddReinforcePlayer);
            }
            else
            {
                GoOnPlayerEvent();
            }
        }

        protected void AddReinforcePlayer()
        {
            // Reads the helper info without a null check; it is reached only from the dialog
            // opened after the checks above.
            String palyerId = BattleData.GetInstance().mReliefTroopPlayerInfo.pFriend.player_id;
            CTSapply4Friend ctsMsg = new CTSapply4Friend();
            ctsMsg.PlayerId = palyerId;

            // Input stays blocked until the reply arrives and the block is lifted inside the
            // callback.
            UIUtil.BlockScreenForWaiting(true);
            SocketClient.ShareInstance().SendMsg(ctsMsg, (JsonObject jd) =>
            {
                STCapply4Friend stcMsg = new STCapply4Friend();
                stcMsg.Parse(jd);

                UIUtil.BlockScreenForWaiting(false);
                // ErrorCode.OK shows a tip text; any other code is sent as a "nethint" event
                // carrying the code.
                if (stcMsg.code == ErrorCode.OK)
                {
                    MessageBox.Show(UtilForFrame.GetTextByLangId(50034), EMsgBoxType.eTips);
                }
                else
                {
                    Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("nethint", stcMsg.code);
                }

                int timerId = -1;
                // On either outcome, the original button action resumes after a 1500 timer, and
                // the helper info is cleared so the next press skips the prompt.
                TimerFactory.GetInstance().CreateAndStart(1500, GoOnPlayerEvent, out timerId, false);
                BattleData.GetInstance().mReliefTroopPlayerInfo = null;
            });
        }

        protected void DonotAddReinforcePlayer()
        {
            GoOnPlayerEvent();
        }

        protected void GoOnPlayerEvent()
        {
            // eBattle2SelectedMap, eBattleClear and eGoOnGame each have a handler; any other id
            // goes to the SpecialEvent hook.
            switch (curPlayerEvent.eventID)
            {
                case GUIFrameEventID.eBattle2SelectedMap:
                    BattleToSelectMap(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
                    break;
                case GUIFrameEventID.eBattleClear:
                    OnBattleClear(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
                    break;
                case GUIFrameEventID.eGoOnGame:
                    GoOnGame(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
                    break;
                default:
                    SpecialEvent(curPlayerEvent.gameObject, curPlayerEvent.obj, curPlayerEvent.EventMsg);
                    break;
            }
        }


        /// <summary>
        /// Empty by default; subclasses override it to handle event ids that the dispatch does not
        /// list.
        /// </summary>
        protected virtual void SpecialEvent(GameObject btnGo, UnityEngine.Object obj, String command)
        {
        }

        #endregion
        #region mission descraption
        protected string[] GetMissionStrs()
        {
            // Makes one label per mission, numbered from 1. For example, with missionLen 3 and a
            // label prefix "M", the result is "M1", "M2", "M3".
            string[] descraptions = new string[BattleData.missionLen];
            for (int i = 0; i < BattleData.missionLen; ++i)
            {
                descraptions[i] = BattleData.GetInstance().MissionLables + (i + 1).ToString();
            }

            return descraptions;
        }

        #endregion
    }
}

/*
 * Lets the player fill battle formation slots: a slot click opens the role-list frame and the
 * chosen cards are written back into BattleData for the current stage. OnActive subscribes the
 * type-select, AI-mode and back-to-map GUI events plus BattleData's prepare-click callback, and
 * OnDeactive removes them and drops the remembered old selection. OnClickEmptyBtn records the
 * clicked slot, sets callbacks on RoleListForBattle, pre-selects the roles already placed, and
 * forwards to that frame. Slot 1 is applied at once through OnSelectItem and OnSelectedLeader, and
 * other slots are applied as a whole in OnSelectFinnsh. Either path ends in UpdateBtn, which
 * refreshes the slot buttons and the per-legion AI buttons whose cycle position lives in
 * curFightState.
 */
using UnityEngine;
using Welvavex.Logic;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.BattleTeam;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.NetWork;
using Welvavex.Base.MLan;
using SimpleJson;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    ///  包含角色选择的界面对象
    /// </summary>
    public class NeedForRoleFrame : GUIFrameDefaultImpl
    {
        #region Variables

        /// <summary>
        /// Stage that receives team changes, type selections, AI changes and the form save. It is
        /// only read in this class, so it must be set before those paths run; ChangeBattleAI
        /// returns early when it is null, but the other users dereference it directly.
        /// </summary>
        protected Stage.NeedForRole curStage;
        /// <summary>
        /// Backing field for mCloseCurFrame.
        /// </summary>
        private bool CloseCurFrame;


        /// <summary>
        /// Filled by InitArmyBtnUIGo on activation and cleared on deactivation; handed to
        /// UtilForFrame to refresh the slot buttons and AI buttons under the frame root.
        /// </summary>
        protected Dictionary<int, string> btnGoStrList = new Dictionary<int, string>();
        protected string curBtnGroupPath = string.Empty;
        protected string btnPrefabRootPath = "UI/Prefab/Icon/";

        /// <summary>
        /// Slot id of the last click; 1 selects the single-pick leader path, and any other value
        /// selects the multi-pick deputy path.
        /// </summary>
        protected int curSelectedBtnId;
        /// <summary>
        /// Role found under key 1 during the latest slot click, compared by reference so the leader
        /// can never be placed as a deputy. It keeps its previous value if key 1 is missing or
        /// filtered out.
        /// </summary>
        protected RoleData leaderRd;
        /// <summary>
        /// Wrapper for the role that sat in the clicked slot, or null roleData for an empty slot.
        /// It is passed to AddNewBattleTeam as the replaced role when a new leader is picked.
        /// </summary>
        private UserDataForCardList curSelectedRd;
        private int rdDicCount = 0;


        protected List<int> curNewRdList = new List<int>();
        /// <summary>
        /// Snapshot of the card-backed roles in the formation, taken on the first slot click after
        /// activation; null means no snapshot yet. SaveForm resets used_by on these roles before
        /// applying the current dictionary.
        /// </summary>
        private List<RoleData> oldRdList;
        /// <summary>
        /// Role-to-slot-id map for the non-leader slots at the time of the latest click, rebuilt on
        /// every click. It tells the selection callbacks which teams to remove before placing new
        /// picks.
        /// </summary>
        private Dictionary<RoleData, int> oldDeputyRd = new Dictionary<RoleData, int>();
        /// <summary>
        /// Cycle order of the AI modes; curFightState stores an index into this array for each
        /// legion.
        /// </summary>
        private EFightState[] fightStates = { Welvavex.Logic.BattleTeam.EFightState.eOffense, Welvavex.Logic.BattleTeam.EFightState.eDefense, Welvavex.Logic.BattleTeam.EFightState.eRaid, };
        /// <summary>
        /// Index into fightStates per legion, stored at legion id minus 1, so legions 1..5 use
        /// slots 0..4.
        /// </summary>
        private int[] curFightState = new int[5];
        /// <summary>
        /// Modulus for cycling the AI mode: index 2 plus 1 wraps to 0.
        /// </summary>
        private int fightStateMax = 3;

        #endregion

        #region Constructors

        public NeedForRoleFrame(int id):base(id){

        }

        #endregion

        #region Properties
        /// <summary>
        /// Child paths relative to the frame root, built by joining an anchor name and a layer
        /// name.
        /// </summary>
        protected static string layer1Top = "Top/Layer1";
        protected static string layer1TopLeft = "TopLeft/Layer1";
        protected static string layer1BottomRight = "BottomRight/Layer1";
        protected static string layer1BottomLeft = "BottomLeft/Layer1";
        protected static string layer2Bottom = "Bottom/Layer2";
        protected static string layer2BottomLeft = "BottomLeft/Layer2";
        protected static string layer2BottomRight = "BottomRight/Layer2";
        protected static string layer1TopRight = "TopRight/Layer1";

        protected static string layer3Top = "Top/Layer3";
        #region topForm

        protected static string defenseIcon = layer3Top + "/icon_defence";
        protected static string offenseIcon = layer3Top + "/icon_attack";
        protected static string battleAdvance = layer3Top + "/battle_advance";
        protected static string battleTime = layer1Top + "/Time";

        protected static string btnSpy = layer1Top + "/SpyBtn";

        protected static string playerAId = layer1TopLeft + "/PlayerAInfo/playerAid";
        protected static string playerAIcon = layer1TopLeft + "/PlayerAInfo/playerA_Icon/icon";
        protected static string playerALevelLable = layer1TopLeft + "/PlayerAInfo/level/num";
        protected static string playerAGold = layer1TopLeft + "/goldA/num";
        protected static string playerAHonor = layer1TopLeft + "/honorA/num";


        protected static string playerAFight = layer1TopLeft + "/fighting_capacityA/num";


        protected static string playerBId = layer1TopRight + "/PlayerAInfo/playerAid";
        protected static string playerBIcon = layer1TopRight + "/PlayerBInfo/playerA_Icon/icon";
        protected static string playerBLevelLable = layer1TopRight + "/PlayerBInfo/level/num";

        protected static string playerBFight = layer1TopRight + "/fighting_capacityB/num";
        #endregion; END TopForm;

        #region BottomForm

        /// <summary>
        /// Paths of the bottom-area cover objects under the layer-2 anchors.
        /// </summary>
        protected static string reinforceBtnCover = layer2Bottom + "/ReinforceBtn";
        protected static string buttom1Cover = layer2BottomLeft + "/Buttom1";
        protected static string buttom3Cover = layer2BottomLeft + "/Buttom3";
        protected static string buttom2Cover = layer2BottomRight + "/Buttom2";
        protected static string buttom4Cover = layer2BottomRight + "/Buttom4";



        #endregion; END BottomForm;


        protected static string btnHero = "Hero";
        protected static string btnSoldier = "Soldier";

        #region proteries


        /// <summary>
        /// Virtual so subclasses can decide whether opening the role list also closes this frame;
        /// it is passed as the second argument of ForwardFrame in OnClickEmptyBtn.
        /// </summary>
        public virtual bool mCloseCurFrame
        {
            get
            {
                return CloseCurFrame;
            }
            set
            {
                CloseCurFrame = value;
            }
        }

        #endregion

        #endregion

        #region Public Interface
        public override void OnInitOnce()
        {

        }
        public override void OnActive()
        {
            base.OnActive();
            // Each += here is paired with a -= in OnDeactive. Activating twice without
            // deactivating would register the handlers twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectTypeClickedInArmyManager] += OnSelectTypeClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleAIBtn] += OnBattleAIBtnClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattle2SelectedMap] += OnBattle2SelectedMap;

            BattleData.GetInstance().onPrepareClickBtn += OnClickEmptyBtn;

            // The base implementation leaves the list empty; subclasses fill it with slot-button
            // paths.
            InitArmyBtnUIGo(btnGoStrList);
        }

        public override void OnLoadAsset()
        {

        }

        public override bool OnIsReadyActive()
        {
            return base.OnIsReadyActive();
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectTypeClickedInArmyManager] -= OnSelectTypeClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleAIBtn] -= OnBattleAIBtnClick;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattle2SelectedMap] -= OnBattle2SelectedMap;


            BattleData.GetInstance().onPrepareClickBtn -= OnClickEmptyBtn;


            // Nulling the snapshot makes the first slot click of the next activation take a fresh
            // one.
            oldRdList = null;
            // Empties the list so the next activation's InitArmyBtnUIGo starts from nothing.
            btnGoStrList.Clear();
        }

        public override void OnRelease()
        {
            base.OnRelease();

        }


        protected void OnLoadFinished(string name, Base.Res.AssetRef asset)
        {
            // The prefab is placed at the origin and becomes this frame's root via SetRoot; AddRef
            // takes a reference on the loaded asset for the instance.
            GameObject roleStage = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            SetRoot(roleStage);
        }

        protected virtual void UpdateBtn()
        {
            //更新布阵界面按钮信息
            UpdateBtnGo();
            //更新AI模式
            ReFreshBattleAIBtn();
        }


        /// <summary>
        /// Both helpers search under GetRoot(), so the root must already be set.
        /// </summary>
        protected virtual void UpdateBtnGo()
        {
            UtilForFrame.UpdateArmyBtnUI(btnGoStrList, GetRoot());
            //初始化 AI 状态
            UtilForFrame.InitAIBtn(GetRoot(), btnGoStrList);
        }

        protected virtual void InitArmyBtnUIGo(Dictionary<int, string> strList)
        {

        }




        /// <summary>
        /// Entry point for BattleData's prepare-click callback. It configures the shared role-list
        /// frame for the clicked slot, seeds that frame's selection with the roles already placed,
        /// and opens it.
        /// </summary>
        public void OnClickEmptyBtn(int btnId)
        {
            // The frame registered under eRoleListForBattle must be a RoleListForBattle, or this
            // cast throws.
            RoleListForBattle roleForm = (RoleListForBattle)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListForBattle);
            roleForm.ClearSelected();

            roleForm.GetID = RoleListFrame.EFrameState.eRoleBattle;
            curSelectedBtnId = btnId;
            roleForm.curTab = 1;
            //关闭筛选
            roleForm.EnableShowAlone(1);
            // The leader slot has no finish callback because each pick is applied immediately, and
            // going over the limit only logs. Other slots apply the whole selection when it is
            // finished and show a message box when the limit is passed; both paths allow 7 picks.
            if (curSelectedBtnId == 1)//战斗上阵-武将(特别)
            {
                roleForm.onSelectItemCheckCB = OnSelectItem;
                roleForm.onSelectFinishCB = null;
                roleForm.onOverMaxNumSelectedCB = OnOverMaxNumSelected_Only;
                roleForm.maxNumOfSelected = 7;
            }
            else //战斗上阵-士兵(复选)
            {
                roleForm.onSelectFinishCB = OnSelectFinnsh;
                roleForm.onOverMaxNumSelectedCB = OnOverMaxNumSelected;
                roleForm.onSelectItemCheckCB = OnSelectItem;
                roleForm.maxNumOfSelected = 7;
            }
            roleForm.needTakeOff = NeedTakeOff;
            Dictionary<int, RoleData> selectedRoleDataList = null;
            // The base hook returns BattleData.playerRoleDic. The result must not be null here,
            // since ContainsKey is called on it without a check.
            SetRoleListFrameSelected(out selectedRoleDataList);
            curSelectedRd = new UserDataForCardList();
            if (selectedRoleDataList.ContainsKey(btnId))
            {
                curSelectedRd.roleData = selectedRoleDataList[btnId];
            }
            else
            {
                curSelectedRd.roleData = null;
            }

            // The deputy map is rebuilt from scratch on every click, so it never holds slots from
            // an earlier click.
            oldDeputyRd.Clear();

            bool newfirstOpen = false;
            if (oldRdList == null)
            {
                newfirstOpen = true;
                oldRdList = new List<RoleData>();
            }
            foreach (KeyValuePair<int, RoleData> pairs in selectedRoleDataList)
            {
                // Only entries with card data and no building data count. They are recorded as
                // leader (key 1) or deputy, and pre-selected in the role list.
                if (pairs.Value.cardListData != null && pairs.Value.buildingInfoData == null)
                {
                    if (newfirstOpen)
                    {
                        oldRdList.Add(pairs.Value);
                    }
                    if (pairs.Key == 1)
                    {
                        leaderRd = pairs.Value;
                    }
                    else
                    {
                        // Dictionary.Add throws if the same RoleData appears under two slot keys.
                        oldDeputyRd.Add(pairs.Value, pairs.Key);
                    }
                    UserDataForCardList temp = new UserDataForCardList();
                    temp.roleData = pairs.Value;
                    roleForm.selected.Add(temp);
                }
            }
            Logger.LogMsg("Frame SelectedLength:" + roleForm.selected.Count);
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRoleListForBattle, mCloseCurFrame);
        }

        /// <summary>
        /// True only when the clicked slot holds a role that is not the leader. For example,
        /// clicking an empty slot or the leader's slot gives false, and clicking a filled deputy
        /// slot gives true.
        /// </summary>
        protected bool NeedTakeOff()
        {
            if (curSelectedRd.roleData == null || curSelectedRd.roleData == leaderRd)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Returns eCardUsedByFormation when some placed role has the same card id as udCard.
        /// Missing card data, or a null dictionary (which also asserts), counts as success.
        /// </summary>
        protected virtual ELogicErrorCode IsRoleDataInForm(UserDataForCardList udCard)
        {
            if (udCard == null || udCard.roleData == null || udCard.roleData.cardListData == null)
            {
                return ELogicErrorCode.eSucceed;
            }

            Dictionary<int, RoleData> selectedRoleDataList = null;
            SetRoleListFrameSelected(out selectedRoleDataList);
            if (selectedRoleDataList == null)
            {
                Logger.Assert(false, " Nothing Selected! ");
                return ELogicErrorCode.eSucceed;
            }

            foreach (RoleData rd in selectedRoleDataList.Values)
            {
                if (rd == null || rd.cardListData == null)
                {
                    continue;
                }

                if (rd.cardListData.id == udCard.roleData.cardListData.id)
                {
                    return ELogicErrorCode.eCardUsedByFormation;
                }
            }
            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// Virtual hook that supplies the slot-id-to-role dictionary used for pre-selection and
        /// duplicate checks; the base returns BattleData.playerRoleDic.
        /// </summary>
        protected virtual void SetRoleListFrameSelected(out Dictionary<int, RoleData> rdDic)
        {
            rdDic = BattleData.GetInstance().playerRoleDic;
        }

        /// <summary>
        /// In the leader slot, the pick is handed to OnSelectedLeader. In deputy slots the current
        /// leader card is refused with a message, and any other card is accepted.
        /// </summary>
        public virtual RoleListFrame.ESelectState OnSelectItem(GridContentUserData selectedItem)
        {
            UserDataForCardList rd = (UserDataForCardList)selectedItem;
            if (curSelectedBtnId == 1) //武将
            {
                return OnSelectedLeader(rd);
            }
            else
            {
                if (leaderRd == rd.roleData)//点击的卡是统帅
                {
                    Logger.LogWarning("leader Can't change into Deputy!!");
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eLeaderCannotUnLoad));
                    return RoleListFrame.ESelectState.eFalse;
                }
                return RoleListFrame.ESelectState.eTrue;
            }
        }

        /// <summary>
        /// Picking the current leader again is refused. Otherwise any team the picked role had in a
        /// deputy slot is removed first, so the role does not occupy two slots. The role is then
        /// placed in slot 1 replacing curSelectedRd, the role list is closed with BackFrame, and
        /// the buttons are refreshed.
        /// </summary>
        public virtual RoleListFrame.ESelectState OnSelectedLeader(GridContentUserData item)
        {

            UserDataForCardList rd = (UserDataForCardList)item;

            if (rd.roleData != leaderRd)
            {
                if (oldDeputyRd.ContainsKey(rd.roleData))
                {
                    BattleData.GetInstance().RemoveBattleTeam(oldDeputyRd[rd.roleData], curStage);
                }
                BattleData.GetInstance().AddNewBattleTeam(rd.roleData, curSelectedRd.roleData, 1, curStage.mCurFormId, curStage);
                #region for trap form
                GUIFrameMgrFactory.GetInstance().BackFrame();
                UpdateBtn();
                #endregion
            }
            else
            {
                return RoleListFrame.ESelectState.eFalse;
            }
            return RoleListFrame.ESelectState.eTrue;

        }

        /// <summary>
        /// Every deputy recorded at click time has its card marked unused and its team removed. The
        /// new picks are then placed in order in slots 2, 3 and so on, skipping the leader.
        /// </summary>
        protected virtual void OnSelectFinnsh(List<GridContentUserData> selected)
        {
            foreach (KeyValuePair<RoleData, int> rdPairs in oldDeputyRd)
            {
                // cardListData is non-null here because OnClickEmptyBtn only records entries that
                // have card data.
                rdPairs.Key.cardListData.used_by = 0;
                BattleData.GetInstance().RemoveBattleTeam(rdPairs.Value, curStage);
            }


            //判断选择的英雄是不是统帅

            //让后再布阵
            int secLegionPos = 1;
            // Example: with selection [A, leader, B], the leader is skipped, A goes to slot 2 and
            // B to slot 3, because secLegionPos starts at 1 and is pre-incremented.
            foreach (GridContentUserData selectedGc in selected)
            {
                UserDataForCardList rd = (UserDataForCardList)selectedGc;
                if (rd.roleData == leaderRd)// as the leader could not be an deputy
                {
                    continue;
                }

                // add second num
                BattleData.GetInstance().AddNewBattleTeam(rd.roleData, null, ++secLegionPos, curStage.mCurFormId, curStage);
            }

            // Cleared so that a second finish does not remove the same teams again.
            oldDeputyRd.Clear();

            UpdateBtn();
        }

        /// <summary>
        /// Leader-slot variant: it logs without a message box, and both over-max handlers return
        /// false.
        /// </summary>
        private bool OnOverMaxNumSelected_Only(int max)
        {
            Logger.LogWarning("battle only selected card over max!  : " + max);
            return false;
        }

        private bool OnOverMaxNumSelected(int max)
        {
            Logger.LogWarning("battle selected card over max!  : " + max);
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eSeltectedBattleCardOverMax));
            return false;
        }

        /// <summary>
        /// If no slot was clicked since activation there is no snapshot, and only the dictionary
        /// switch and the save run. Otherwise the snapshot cards are marked unused first, so
        /// UseCurPlayerRoleDic starts from a cleared state before player A's form is saved.
        /// </summary>
        public virtual void SaveForm()
        {
            if (oldRdList != null)
            {
                foreach (RoleData role_data in oldRdList)
                {
                    role_data.cardListData.used_by = 0;
                }
            }
            BattleData.GetInstance().UseCurPlayerRoleDic();



            curStage.SaveCurForm(CoDef.EPlayerSide.ePlayerA);
        }

        protected void OnSelectTypeClick(GameObject go, Object obj, string command)
        {
            // Converts the button's world position to screen coordinates with the camera that
            // renders its layer, and flattens z before passing it to the stage.
            Vector3 pos = NGUITools.FindCameraForLayer(go.layer).WorldToScreenPoint(go.transform.position);
            pos.z = 0;
            if (!string.IsNullOrEmpty(command))
            {
                // int.Parse throws FormatException if the command is not a number.
                int typeKey = int.Parse(command);
                curStage.OnSelectedType(command, go, pos);
            }
        }

        private void OnBattle2SelectedMap(GameObject go, Object obj, string command)
        {
            // In PvP arena the screen is blocked and an arena-end message with Result -1 is sent.
            // The reply unblocks the screen and either refreshes the rank history or dispatches a
            // "nethint" event with the error code.
            if (BattleData.GetInstance().stageType == ELevelType.PvpArena)
            {
                UIUtil.BlockScreenForWaiting(true);
                CTSarenaEnd ctsAe = new CTSarenaEnd();
                ctsAe.Result = -1;
                ctsAe.TargetID = BattleData.GetInstance().PvpPlayerID;

                SocketClient.ShareInstance().SendMsg(ctsAe, (jd) =>
                {
                    UIUtil.BlockScreenForWaiting(false);
                    STCarenaEnd arenaEnd = new STCarenaEnd();
                    arenaEnd.Parse(jd);
                    if (arenaEnd.code == ErrorCode.OK)
                    {
                        LocalUserData.GetInstance().RefreshHistory(arenaEnd.NewRank, arenaEnd.NewMr, arenaEnd.AwardNum, arenaEnd.Mrc);
                        Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("updataAfterBattle", null);
                    }
                    else
                    {
                        Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("nethint", arenaEnd.code);
                    }
                });

            }
            // Runs right after sending, without waiting for the arena reply, and for every stage
            // type.
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }

        /// <summary>
        /// Applies the mode currently stored for legion typeKey to all five legions, without
        /// advancing any cycle.
        /// </summary>
        private void OnChangeAllBattleAIBtnClick(GameObject go, Object obj, string command)
        {
            if (!string.IsNullOrEmpty(command))
            {
                int typeKey = int.Parse(command);
                for (int i = 1; i <= 5; i++)
                {
                    ChangeBattleAI(i, fightStates[curFightState[typeKey - 1]]);
                }
            }
        }

        private void OnBattleAIBtnClick(GameObject go, Object obj, string command)
        {
            if (!string.IsNullOrEmpty(command))
            {
                int typeKey = int.Parse(command);
                // Advances this legion's mode cyclically; for example index 2 becomes (2+1)%3 = 0.
                // typeKey must be 1..5, or the array index throws.
                curFightState[typeKey - 1] = (curFightState[typeKey - 1] + 1) % fightStateMax;
                ChangeBattleAI(typeKey, fightStates[curFightState[typeKey - 1]], true);
            }
        }

        /// <summary>
        /// The stage is told first. Then, if the legion has a button, its label, background sprite
        /// (indexed by the enum value) and handler are updated, so the next click sends
        /// eBattleAIBtn with this legion id back to OnBattleAIBtnClick. The tip is shown only for
        /// user clicks.
        /// </summary>
        private void ChangeBattleAI(int legionId, EFightState state, bool showTip = false)
        {
            if (curStage == null)
            {
                return;
            }
            curStage.OnBattleAIBtnClick(legionId, state);

            GameObject btnGO = null;
            if (BattleData.GetInstance().mLegionDataDic.ContainsKey(legionId))
            {
                btnGO = BattleData.GetInstance().mLegionDataDic[legionId].BtnGO;
            }
            if (null != btnGO)
            {
                // The child "BattleAI_Btn" plus the legion id must exist under the button, since
                // the result is used without a null check.
                Transform btnTrs = btnGO.transform.FindChild("BattleAI_Btn" + legionId);

                UILabel uiLabel = btnTrs.FindChild("Label").GetComponent(typeof(UILabel)) as UILabel;
                uiLabel.text = MLangMgr.Inst().GetText(UtilForFrame.GetBattleAITextByFightState(state));

                UISprite uiBackGround = btnTrs.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;
                uiBackGround.spriteName = UtilForFrame.battleAIBtnSpriteName[(int)state];

                BtnMonoHandler btnHdlr = btnTrs.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                Logger.Assert(null != btnHdlr, " BtnMonoHandler is null !! in " + btnTrs.gameObject.name);

                btnHdlr.eventID = GUIFrameEventID.eBattleAIBtn;
                btnHdlr.EventMsg = legionId.ToString();
            }
            if (showTip)
            {
                MessageBox.Show(UtilForFrame.GetAITipsByFighState(state));
            }
        }

        /// <summary>
        /// Syncs each existing player-A legion's button with its initial fight state. The enum
        /// value is stored minus 1, so it lines up with fightStates only if eOffense, eDefense and
        /// eRaid have values 1, 2 and 3.
        /// </summary>
        protected void ReFreshBattleAIBtn()
        {
            for (int i = 1; i <= 5; ++i)
            {
                Legion legion = IBattleTeamFactory.GetInstance().GetLegionById(CoDef.EPlayerSide.ePlayerA, i);
                if (legion == null)
                {
                    continue;
                }

                EFightState state = legion.mLegionInitFightState;
                Logger.LogWarning("LegionFightState>>>  " + state);
                ChangeBattleAI(i, state);
                curFightState[i - 1] = (int)state - 1;
            }
        }


        #endregion
    }

}

/*
 * Drives the guard-tower activity screen. Once the prefab has loaded asynchronously, ReFresh reads
 * the current stage, reset counts, tower health and coin count from LocalUserData's
 * GameActInstance, pushes them into DottFrameMono and fills five enemy slots starting at the
 * current stage. OnActive subscribes the button handlers to GUIEventMgr and OnDeactive removes
 * them; the handlers open detail, formation or ranking frames, or send server requests. Box claims
 * and resets go through SocketClient, and their replies update the stage id in GameActInstance
 * before calling ReFresh again. ReFresh is also hooked to the global refresh event, so it returns
 * early until both the root and frameMono exist.
 */
using System;

using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Logic;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;

using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    public class DottFrame : GUIFrameDefaultImpl
    {
        public DottFrame(int id)
            : base(id)
        { }

        protected int mActivityId;
        /// <summary>
        /// Number of enemy slots, matched by the children "Unit/Unit1" to "Unit/Unit5" under the
        /// root; slot i shows stage current+i.
        /// </summary>
        private int MaxWaveNum = 5;

        /// <summary>
        /// OnLoadFinished adds a reference to this asset, and OnRelease gives that reference back.
        /// </summary>
        private AssetRef frameAsset;
        private DottFrameMono frameMono;

        private string prefabPath = "UI/Prefab/Layer_Background/GuardTowerUI.prefab";

        public int ActivityId
        {
            get
            {
                return mActivityId;
            }
            set
            {
                mActivityId = value;
            }
        }
               
        public override void OnInitOnce()
        { }

        public override void OnActive()
        {
            base.OnActive();

            // Each += here has a matching -= in OnDeactive; without that removal an inactive frame
            // would still react to these buttons, and a second activation would add duplicate
            // handlers.
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_BackForm] += FormBack;
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_ClickEnemyItem] += OnClickEnemyItem;

            GUIEventMgr.funcs[(int)GUIEventEnum.INT_DottFrameFight] += Fight;
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_DottFrameOpenDottRank] += OpenDottRank;
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_DottFrameOpenGloryShop] += OpenGloryShop;
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_DottFrameReSetDott] += ReSetDott;

            GUIEventMgr.EventRefreshUICB += ReFresh;

            // On first activation the prefab may still be loading, in which case ReFresh returns
            // at its null check.
            ReFresh();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[(int)GUIEventEnum.INT_BackForm] -= FormBack;
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_ClickEnemyItem] -= OnClickEnemyItem;

            GUIEventMgr.funcs[(int)GUIEventEnum.INT_DottFrameFight] -= Fight;
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_DottFrameOpenDottRank] -= OpenDottRank;
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_DottFrameOpenGloryShop] -= OpenGloryShop;
            GUIEventMgr.funcs[(int)GUIEventEnum.INT_DottFrameReSetDott] -= ReSetDott;

            GUIEventMgr.EventRefreshUICB -= ReFresh;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            // AddRef keeps the asset alive while the instantiated frame exists; OnRelease does the
            // matching Release and clears the field, so the release happens only once.
            frameAsset.AddRef();
            GameObject frame = InstantiateFrame(asset.Asset);
            SetRoot(frame);
            // frameMono stays null if the prefab root has no DottFrameMono, which makes ReFresh
            // and InitFightBtn return without doing anything.
            frameMono = frame.GetComponent(typeof(DottFrameMono)) as DottFrameMono;
        }

        public override void OnRelease()
        {
            base.OnRelease();
            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }
        }

        #region Util

        private DottEnemyData GetEnemyData(int stageId)
        {
            return LocalUserData.GetInstance().GameActInstance.GetDottEnemy(stageId);
        }

        private Base.Db.tve_stage_info.tve_stage_info_data GetTveData(int stageId)
        {
            // Precondition: the stage must exist, because GetData is called on GetEnemyData's
            // result without a null check.
            return (Base.Db.tve_stage_info.tve_stage_info_data)(GetEnemyData(stageId).GetData());
        }

        private DottEnemyData GetCurEnemyData()
        {
            return GetEnemyData(LocalUserData.GetInstance().GameActInstance.GetCurDottStageId());
        }

        /// <summary>
        /// The checks run in a fixed order: all-cleared wins over failed. Only when neither holds
        /// does the current stage's enemy type pick battle, box or grocer; any other type asserts
        /// and yields eNone.
        /// </summary>
        private EDottState GetCurState()
        {
            if (LocalUserData.GetInstance().GameActInstance.AllClear())
            {
                return EDottState.eClear;
            }

            if (LocalUserData.GetInstance().GameActInstance.Failed())
            {
                return EDottState.eLose;
            }

            if (GetCurEnemyData().GetEnemyType() == EDottEnemyType.eEnemy)
            {
                return EDottState.eBattle;
            }

            if (GetCurEnemyData().GetEnemyType() == EDottEnemyType.eBox)
            {
                return EDottState.eBox;
            }

            if (GetCurEnemyData().GetEnemyType() == EDottEnemyType.eProvision)
            {
                return EDottState.eGrocer;
            }

            Logger.Assert(false, " EDottState is None! ");

            return EDottState.eNone;
        }

        /// <summary>
        /// Rebuilds the whole screen from GameActInstance. It is the callback used after box
        /// claims, resets, supply success and the global UI refresh event.
        /// </summary>
        public void ReFresh()
        {
            // The prefab loads asynchronously and this method is also hooked to EventRefreshUICB,
            // so it can run before OnLoadFinished; nothing is drawn until both the root and
            // frameMono exist.
            if (null == GetRoot() ||
                null == frameMono)
            {
                return;
            }

            if (LocalUserData.GetInstance().GameActInstance == null)
            {
                return;
            }

            bool notAllClear = false;

            // Stage id 0 shows only the all-clear view and stops. Stage id -1 sets notAllClear, so
            // the final frameMono.ReFresh call receives false; every other id passes true.
            if (LocalUserData.GetInstance().GameActInstance.GetCurDottStageId() == 0)
            {
                frameMono.AllClear(true);
                return;
            }
            else if (LocalUserData.GetInstance().GameActInstance.GetCurDottStageId() == -1)
            {
                notAllClear = true;
                frameMono.AllClear(true);
            }

            frameMono.AllClear(false);

            InitEnemySquareCard();
            InitFightBtn();

            int resetMax = 0;
            int resetNum = 0;
            // The out values become the "num/max" text, e.g. resetNum 1 and resetMax 3 give "1/3".
            LocalUserData.GetInstance().GameActInstance.GetDottLimitTimes(out resetMax, out resetNum);

            frameMono.reSetStr = resetNum+ "/" + resetMax;

            // The hp value is used as a fraction of building 1's health: 0.4 with health 2500
            // gives "1000/2500". The int cast truncates, so 0.3333 of 3000 shows 999. The text is
            // left unchanged if building 1 is not in buildingDatasDic.
            frameMono.bloodSliderValue = LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo().GetHp();
            if(LocalUserData.GetInstance().buildingDatasDic != null&&
                LocalUserData.GetInstance().buildingDatasDic.ContainsKey(1))
            {
                frameMono.towerHpStr = ((int)(frameMono.bloodSliderValue * LocalUserData.GetInstance().buildingDatasDic[1].buildingListData.health)).ToString() +
                    "/" + LocalUserData.GetInstance().buildingDatasDic[1].buildingListData.health.ToString();
            }
            frameMono.SetTextState(GetCurState());

            frameMono.dottCoinStr = LocalUserData.GetInstance().GameActInstance.GloryIcon.ToString();

            // The wave name is only updated when the current stage has a table row.
            if (GetTveData(LocalUserData.GetInstance().GameActInstance.GetCurDottStageId()) != null)
            {
                frameMono.dottNameStr = GetTveData(LocalUserData.GetInstance().GameActInstance.GetCurDottStageId()).wave_id.ToString();
            }

            frameMono.ReFresh(!notAllClear);
        }

        #endregion

        #region Fight

        /// <summary>
        /// Only an enemy stage may open eDottFormFrame; for any other type the click stops after an
        /// assert.
        /// </summary>
        public virtual void Fight(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (GetCurEnemyData().GetEnemyType() != EDottEnemyType.eEnemy)
            {
                Logger.Assert(false," not the enemy! ");
                return;
            }

            Logger.Assert(false, " FIGHT!!! ");

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottFormFrame);
        }

        public virtual void OpenDottRank(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            Logger.Assert(false, " OpenDottRank!!! ");

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottRankingFrame);
        }

        public virtual void OpenGloryShop(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            arenaHandler.ShowRankList(0, 5);
        }

        /// <summary>
        /// Sends a reset request with no fields and blocks the screen until the reply. Any reply
        /// lifts the block, but only ErrorCode.OK applies the new stage id, resets the local
        /// activity state through ReSetDottInfo and redraws.
        /// </summary>
        private void ReSetDott(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            CTSresetGloryInfo req = new CTSresetGloryInfo();

            UIUtil.BlockScreenForWaiting();
            SocketClient.ShareInstance().SendMsg(req, (msg) =>
            {
                UIUtil.BlockScreenForWaiting(false);

                STCresetGloryInfo info = new STCresetGloryInfo();
                info.Parse(msg);

                if (info.code == ErrorCode.OK)
                {

                    Logger.LogWarning("resetGloryInfo succeed!");

                    LocalUserData.GetInstance().GameActInstance.UpdateDottStageId(info.NewStageID);
                    LocalUserData.GetInstance().GameActInstance.ReSetDottInfo();

                    ReFresh();
                }
            });
        }
        #endregion

        public virtual void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// The command is the stage id string that InitOneEnemyCard writes into the slot's
        /// BtnMonoHandler.EventMsg.
        /// </summary>
        public void OnClickEnemyItem(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int stageId = -1;
            Int32.TryParse(command, out stageId);

            if (stageId == -1)
            {
                Logger.Assert(false, " BtnMono msg:[" + command + "]" + " is not Int32!");
                return;
            }

            ForwardDetailFrame(stageId);
        }

        /// <summary>
        /// Picks the detail frame by the stage's type, passes the stage id to it and activates it.
        /// Box and provision stages at the current position get special handling first.
        /// </summary>
        private void ForwardDetailFrame(int aStageId)
        {
            DottEnemyData data = GetEnemyData(aStageId);
            if (data == null)
            {
                Logger.Assert(false, " not found DottEnemyData for stageId:" + aStageId);
                return;
            }

            GUIFrameID detailID = GUIFrameID.eNone;

            switch (data.GetEnemyType())
            {
                case EDottEnemyType.eBox:
                    // For the current box stage, GetCurBox sends the claim request and returns
                    // true, so no detail frame opens; any other box stage opens the box detail
                    // frame.
                    if (GetCurBox(aStageId))//aStageId == 当前StageId
                    {
                        return;
                    }
                    else
                    {
                        detailID = GUIFrameID.eDottBoxFrame;
                    }
                    break;

                case EDottEnemyType.eEnemy:
                    detailID = GUIFrameID.eDottEnemyDetailFrame;
                    break;

                case EDottEnemyType.eProvision:
                    // Only the current supply stage hooks ReFresh as the supply frame's success
                    // callback; other supply stages open the same frame without it.
                    if (aStageId == LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
                    {
                        RecordSupplyCB();
                    }

                    detailID = GUIFrameID.eDottSupplyFrame;
                    break;

                default:
                    Logger.Assert(false, "");
                    break;
            }

            IDottDetailBaseFrame detail = GUIFrameMgrFactory.GetInstance().GetFrame((int)detailID) as IDottDetailBaseFrame;
            if (detail == null)
            {
                Logger.Assert(false, " detail is Null! ");
                return;
            }

            // The stage id is set before Active, so the detail frame already has it when it
            // activates.
            detail.SetdottStageId(aStageId);
            GUIFrameMgrFactory.GetInstance().Active((int)detailID);
        }

        private void RecordSupplyCB()
        {
            DottSupplyDetail detail = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDottSupplyFrame) as DottSupplyDetail;
            if (detail == null)
            {
                Logger.Assert(false, " RecordSupplyCB DottSupplyDetail is Null!");
                return;
            }

            detail.SucceedCb = this.ReFresh;
        }

        /// <summary>
        /// Returns false with no side effects when the stage is not the current one. For the
        /// current stage it sends the box claim and returns true at once, before the reply arrives;
        /// on ErrorCode.OK the reply advances the stage id, opens the gift frame with the reward
        /// items and redraws. The screen stays blocked until a reply arrives.
        /// </summary>
        private bool GetCurBox(int aStageId)
        {
            if (aStageId != LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
            {
                return false;
            }

            CTSgainBoxReward req = new CTSgainBoxReward();
            Logger.LogMsg("box stageId:" + LocalUserData.GetInstance().GameActInstance.GetCurDottStageId().ToString());
            req.GloryStageID = LocalUserData.GetInstance().GameActInstance.GetCurDottStageId();

            UIUtil.BlockScreenForWaiting();
            SocketClient.ShareInstance().SendMsg(req, (msg) =>
            {
                UIUtil.BlockScreenForWaiting(false);

                STCgainBoxReward info = new STCgainBoxReward();
                info.Parse(msg);

                if (info.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().GameActInstance.UpdateDottStageId(info.NewStageID);

                    //gift frame
                    UICommonUtil.ForwardGetGiftFrame(info.RewardItems);

                    ReFresh();
                }
            });

            return true;
        }

        private void InitFightBtn()
        {
            if (null == GetRoot() ||
                null == frameMono)
            {
                return;
            }

            // The button state follows GameActInstance.EnableFightDott on every refresh.
            bool enableFight = LocalUserData.GetInstance().GameActInstance.EnableFightDott();

            UtilForFrame.EnableButtonGo(enableFight, frameMono.fightBtn);
        }

        

        #region EnemyCard

        /// <summary>
        /// Refreshes slots 0 to MaxWaveNum-1; each shows stage current+index.
        /// </summary>
        private void InitEnemySquareCard()
        {
            for (int i = 0; i < MaxWaveNum; ++i)
            {
                InitOneEnemyCard(i);
            }
        }

        /// <summary>
        /// Holds the label's original text, cached on first use as a format template. label.text is
        /// overwritten below, so formatting the current text again on a later refresh would lose
        /// the placeholder.
        /// </summary>
        private string indexText;
        private void InitOneEnemyCard(int index)
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " GetRoot() is Null! ");
                return;
            }

            // Slot index 0 maps to the child "Unit/Unit1" and index 4 to "Unit/Unit5".
            Transform tRoot = GetRoot().transform.FindChild("Unit/Unit" + (index + 1));
            if (null == tRoot)
            {
                Logger.Assert(false, " item Root is Null! ");
                return;
            }

            int curStage = LocalUserData.GetInstance().GameActInstance.GetCurDottStageId();

            // The slot index is added to the current stage id: with current stage 12, slots 0 to 4
            // show stages 12 to 16. A stage with no data hides its slot.
            DottEnemyData eData = GetEnemyData(index + curStage);
           
            if (eData == null)
            {
                tRoot.gameObject.SetActive(false);
                Logger.LogWarning(" eData is Null!! index;" + (index + curStage));
                return;
            }
            // A slot hidden past the last stage is shown again once it has a stage (after a reset).
            tRoot.gameObject.SetActive(true);
            

            GameObject go = UICommonUtil.MakeDottStageIcon(eData, tRoot.gameObject);
            // GoRecord on the slot remembers the icon made by the previous refresh. That icon is
            // destroyed immediately and replaced, so repeated refreshes do not stack icons in one
            // slot.
            GoRecord record = tRoot.gameObject.GetComponent(typeof(GoRecord)) as GoRecord;
            if (null == record)
            {
                record = tRoot.gameObject.AddComponent(typeof(GoRecord)) as GoRecord;
            }

            //销毁,主要为了清空Check!!
            if (null != record)
            {
                if (null != record.goRecord)
                {
                    UnityEngine.Object.DestroyImmediate(record.goRecord);
                }
                record.goRecord = go;
            }

            if (null == go)
            {
                Logger.Assert(false, " item is Null for EnemyCard! ");
                return;
            }

            go.transform.parent = tRoot;

            UICheckbox checkBox = go.GetComponent(typeof(UICheckbox)) as UICheckbox;
            if (null != checkBox)
            {
                // The slot at index 0 is the only one marked checked; the checkbox is then
                // disabled so clicks cannot change it.
                if (index == 0)
                {
                    checkBox.isChecked = true;
                }

                checkBox.enabled = false;
            }

            Transform tLabel = tRoot.FindChild("Label");
            if (null == tLabel)
            {
                Logger.Assert(false, " DottFrame item index label is Null! ");
                return;
            }

            UILabel label = tLabel.GetComponent(typeof(UILabel)) as UILabel;
            // The wave label is shown only for enemy stages, though its text is set for every
            // stage.
            label.gameObject.SetActive((EDottEnemyType.eEnemy == eData.GetEnemyType()));

            if (String.IsNullOrEmpty(indexText))
            {
                indexText = label.text;
            }
            // Precondition: every stage shown here has a table row, since wave_id is read from
            // GetTveData without a null check.
            label.text = String.Format(indexText, GetTveData(index + curStage).wave_id.ToString());

            BtnMonoHandler bh = tRoot.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            // Stores the stage id as the click message that OnClickEnemyItem parses.
            bh.EventMsg = (index + curStage).ToString();
        }

        #endregion

    }
}

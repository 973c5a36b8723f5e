/*
 * Runs the gacha screen. It loads the frame prefab and subscribes to GUI events while the frame is
 * active. Each screen phase is handed to a StateBase object that GetState builds and ChangeState
 * swaps. On activation the frame either opens the type-select state or goes straight into a draw
 * through OnClickGachaSelect, which stores the gacha type that later price lookups read. Drawn
 * items are rendered into the four GachaCard slots. The clicked slot's role data is kept so that
 * Card2Role can replace that 2D card with a 3D model through two chained async loads. OnDeactive
 * removes every subscription made in OnActive and drops the current state.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;
using Welvavex.Base.UI;
using Welvavex.Base.Time;
using Welvavex.Base.Res;
using Welvavex.Base.Event;
using Welvavex.Logic.UI;
using Welvavex.Base.Db;

namespace Welvavex.Logic.UI.Frame
{
    public partial class GachaFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// These values are reused as gacha type numbers: OnActive passes any value other than 0 to
        /// OnClickGachaSelect as its command string. eNone and eSelectType are both 0, so an unset
        /// target opens the type-select screen.
        /// </summary>
        public enum EWhereToGo
        {
            eNone = 0,
            eSelectType = 0, // 转盘里选的时候
            eFree = 1,
            eFaith = 4,
            eDiamond = 2,
            eMax = 3,
        }
        /// <summary>
        /// Number of card slots. Loops run from 1 through 4 to match the GachaCard1 to GachaCard4
        /// node names.
        /// </summary>
        public const int GACHA_CARD_NUM = 4;
        private int mClickCardIdx = 0;  // 1-2-3-4
        /// <summary>
        /// Current screen phase. It is null before the first ChangeState and again after
        /// OnDeactive.
        /// </summary>
        private StateBase stateObj;

        public bool RoleTo3D = false;
        public bool CardToSoul = false;
        /// <summary>
        /// Read by Card2SoulTips as the count shown after the X.
        /// </summary>
        public int SoulNum = 0;

        /// <summary>
        /// Role data of the card at mClickCardIdx. ShowCard captures it, and the 3D card loads read
        /// it, so it must be set before Card2Role's loads finish.
        /// </summary>
        private RoleData selectCardRoleData;
        /// <summary>
        /// Instance of the 3D card prefab created in OnLoadFinished. The hero model is parented
        /// under it, so destroying it in ClearHeroModal removes both.
        /// </summary>
        private GameObject role;

        /// <summary>
        /// Read once per activation in OnActive and reset to eNone in OnDeactive, so callers must
        /// set it before the frame is shown.
        /// </summary>
        EWhereToGo mWhereToGo = EWhereToGo.eNone;
        public int clickCardIdx
        {
            get { return mClickCardIdx; }
            set { mClickCardIdx = value; }
        }

        /// <summary>
        /// Set by OnClickGachaSelect. The price and money-type lookups for the draw buttons read
        /// it.
        /// </summary>
        EGachaType mCurGachaType = EGachaType.eFreeGacha;
        public EGachaType curGachaType
        {
            get { return mCurGachaType; }
        }

        public EWhereToGo whereToGo
        {
            get
            {
                return mWhereToGo;
            }
            set
            {
                mWhereToGo = value;
            }
        }

        public GachaFrame(int id)
            : base(id)
        {

        }

        public override void OnActive()
        {
            base.OnActive();


            // Each subscription here has a matching removal in OnDeactive. Adding one without the
            // other would leave a handler attached after the frame closes, or attach it twice on
            // the next activation.
            GUIEventMgr.funcs[(int)GUIEventMgr.EnumEvent.ECloseFrame] += OnClickCloseFrame;
            GUIEventMgr.funcs[(int)GUIEventMgr.EnumEvent.EBack4Frame] += OnClickBackFrame;
            GUIEventMgr.funcs[(int)GUIEventMgr.EnumEvent.EGacha_select] += OnClickGachaSelect;
            GUIEventMgr.funcs[(int)GUIEventMgr.EnumEvent.EBuyGold] += UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB += this.RefreshRes;
            GUIEventMgr.EventRefreshUICB += this.RefreshRes;
            InitFrame();
            EventSystem.Instance().RegistEventListener("NewbieGachaEnd", UICommonUtil.NewbieGachaEnd);

            // Example: with whereToGo left at eNone (0), the selector opens. With eDiamond (2),
            // the string "2" is parsed as gacha type 2 and the frame goes straight to the draw
            // state, subject to the unlock checks.
            if (mWhereToGo == EWhereToGo.eSelectType)
            {
                ChangeState(EGachaFrameState.eSelectTypeFrame);
            }
            else
            {
                OnClickGachaSelect(null, null, ((int)this.mWhereToGo).ToString());
            }
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIEventMgr.EnumEvent.ECloseFrame] -= OnClickCloseFrame;
            GUIEventMgr.funcs[(int)GUIEventMgr.EnumEvent.EBack4Frame] -= OnClickBackFrame;
            GUIEventMgr.funcs[(int)GUIEventMgr.EnumEvent.EGacha_select] -= OnClickGachaSelect;
            GUIEventMgr.funcs[(int)GUIEventMgr.EnumEvent.EBuyGold] -= UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB -= this.RefreshRes;
            GUIEventMgr.EventRefreshUICB -= this.RefreshRes;
            // If a state is present, this drops it without calling End. If there is none, GetState
            // returns null for eMax and nothing changes.
            ChangeState(EGachaFrameState.eMax);
            // A later activation therefore opens the selector unless a caller sets whereToGo
            // again.
            mWhereToGo = EWhereToGo.eNone;



            EventSystem.Instance().UnregistEventListener("NewbieGachaEnd", UICommonUtil.NewbieGachaEnd);

            base.OnDeactive();
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            string assetName = "UI/Prefab/Layer_Background/GachaFrame.prefab";
            // The callback is given by name as a string, so OnLoadUIFinished must keep that exact
            // name.
            IResFact.Inst().LoadAssetAsync(assetName, this, "OnLoadUIFinished");
        }

        void OnLoadUIFinished(string name, AssetRef asset)
        {
            GameObject root = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // The root starts inactive through its whole hierarchy. AddRef keeps the asset
            // referenced while the frame holds the instance.
            root.SetActiveRecursively(false);
            asset.AddRef();
            SetRoot(root);
        }

        public void RefreshRes()
        {
            GameObject go = GetRoot();
            // Shows current credit against the price of one normal credit draw; for example,
            // credit 30 and price 100 give "30 / 100".
            string str = Formula_cs.GetGachaCredit().ToString() + " / " + Formula_cs.GetGachaPrice(EGachaType.eCreditGacha, EGachaPriceType.eNormDraw).ToString();
            go.transform.Find("credit").gameObject.GetComponent<UILabel>().text = str;

            UISlider slider = go.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
            // The fill ratio is capped at 1. With credit 30 and price 100 the bar sits at 0.3;
            // with credit 150 it stays full.
            slider.sliderValue = Mathf.Min(1.0f, (float)Formula_cs.GetGachaCredit() / (float)Formula_cs.GetGachaPrice(EGachaType.eCreditGacha, EGachaPriceType.eNormDraw));
        }

        /// <summary>
        /// Builds a fresh state object on every call, so no state keeps data between visits. A
        /// state without a case, such as eMax, yields null.
        /// </summary>
        public StateBase GetState(EGachaFrameState aState)
        {
            StateBase aStateObj = null;
            switch (aState)
            {
                case EGachaFrameState.eDrawCardFrame:
                    aStateObj = new GachaDrawCardState(this);
                    break;
                case EGachaFrameState.eSelectTypeFrame:
                    aStateObj = new GachaSelectState(this);
                    break;
                case EGachaFrameState.ePeepFrame:
                    aStateObj = new GachaPeepCardState(this);
                    break;
                case EGachaFrameState.eMultiDrawFrame:
                    aStateObj = new GachaMultiDrawState(this);
                    break;
            }

            return aStateObj;
        }

        /// <summary>
        /// With no current state, the new one starts without showing the mask. Passing eMax in that
        /// case leaves no state.
        /// </summary>
        public void ChangeState(EGachaFrameState aState)
        {
            if (stateObj == null)
            {
                stateObj = GetState(aState);
                if (stateObj != null)
                {
                    stateObj.Start();
                }
                return;
            }
            else
            {
                // eMax clears the state without calling End and returns before the mask is shown,
                // which is how OnDeactive tears the phase down.
                if (aState == EGachaFrameState.eMax)
                {
                    stateObj = null;
                    return;
                }
                // The old state ends before the new one is created and started. Only this path
                // reaches the ShowMask call.
                stateObj.End();
                stateObj = GetState(aState);
                stateObj.Start();
            }
            FrameMask.GetInstance().ShowMask(1500);
        }

        #region 动画播放

        private static AnimationEventHandler.AnimationEventCB pe;

        // 播放 复原 卡牌的动画
        public void PlayWithdrawAnim()
        {
            this.PlayAnimation(string.Empty, "SubFrame2", false, null);
        }


        public void PlayOpenDrawAnim()
        {
            // Plays the SubFrame2 animation forward. When it ends, an event reports to the newbie
            // guide that the card-select animation has finished.
            this.PlayAnimation(string.Empty, "SubFrame2", true, () =>
                               {
                IEventFactory.GetInstance().SendEvent(new Event_NewbieStartGachaSelectCardAnimEnd());
                return;

            });
        }
        #endregion

        /// <summary>
        /// Shows a confirm dialog with text 70246. Only the OK button runs yesCB; cancel has no
        /// callback.
        /// </summary>
        public void OnClkContiDrawBack(MessageBox.OnClickMsgBtnCB yesCB)
        {
            string msg = MLangMgr.Inst().GetText(70246);
            MessageBox.Show(msg, EMsgBoxType.eOkAndCancelBtn, yesCB, null);
        }

        public void ShowPeepBtnGold(GameObject btnGo)
        {
            // The peep price uses a draw count of 0 and the current gacha type, so it reflects
            // whichever type OnClickGachaSelect stored last.
            btnGo.transform.FindChild("MoneyValue").GetComponent<UILabel>().text = GetCurGachaPrice(EGachaPriceType.ePeepPrice, 0).ToString();
            btnGo.transform.FindChild("MoneyIcon").GetComponent<UISprite>().spriteName = UICommonUtil.GetMoneyIconName(Formula_cs.GetGachaMoneyType(curGachaType));
        }

        private int GetCurGachaPrice(EGachaPriceType priceType, int drawCount = 0)
        {
            return Formula_cs.GetGachaPrice(curGachaType, priceType, drawCount);
        }

        /// <summary>
        /// 显示物体
        /// </summary>
        /// <param name="parend">控制物体</param>
        /// <param name="path">物体名字</param>
        /// <param name="isShow">显示状态</param>
        public Transform ShowGo(Transform parend, string path, bool isShow)
        {
            Transform go = parend.Find(path);
            if (go != null)
            {
                go.gameObject.SetActive(isShow);
            }
            else
            {
                Logger.Assert(false, "not find gameobject is null");
            }
            // After the assert logs a missing path this returns null, so callers must check the
            // result.
            return go;
        }

        #region 界面处理

        #region 清除CARD区域
        public void ClearCardGrp()
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            Transform grp = go.transform.FindChild("SubFrame2");
            if (null != grp)
            {
                // Destroys only the first child of each slot's CardFore. Object.Destroy takes
                // effect at the end of the frame, so the old card still counts as a child until
                // then.
                for (int k = 1; k <= GACHA_CARD_NUM; k++)
                {
                    Transform card = grp.Find("GachaCard" + k + "/GachaCard/CardFore");
                    if (card.childCount > 0)
                    {
                        Object.Destroy(card.GetChild(0).gameObject);
                    }
                }
            }
        }
        #endregion

        #region 控制按钮
        /// <summary>
        ///  Hide4类型按钮
        /// 用于频繁转换按钮状态的ui隐藏时用
        /// </summary>
        public void HideAllBtn4Subframe2()
        {
            // Each call also switches off the button's own BoxCollider, not just its visibility.
            ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/BackContiDrawBtn", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/ChangeCardBtn", false);
            ChangeButtonStatus("SubFrame2/DrawFrame/StartContiDrawBtn", false);
        }
        #endregion


        /// <summary>
        /// Plays the same clip on all four card nodes; CardResetAnim below does the same.
        /// </summary>
        private void AllCardDownAnim()
        {
            this.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard1/GachaCard");
            this.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard2/GachaCard");
            this.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard3/GachaCard");
            this.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard4/GachaCard");
        }

        private void InitFrame()
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
        }

        private void CardResetAnim()
        {
            this.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard1/GachaCard");
            this.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard2/GachaCard");
            this.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard3/GachaCard");
            this.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard4/GachaCard");
        }
        #endregion

        #region 事件响应
        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        private void OnClickCloseFrame(GameObject go, Object obj, string command)
        {
            // Close goes through the frame stack manager with false rather than stepping back one
            // frame.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        /// <summary>
        /// 关闭当前界面4 回到上一界面
        /// </summary>
        private void OnClickBackFrame(GameObject go, Object obj, string command)
        {
            // During the draw phase, Back returns to the type selector and re-enables the
            // card-back colliders instead of leaving the frame.
            if (stateObj != null && stateObj.state == EGachaFrameState.eDrawCardFrame)
            {
                ChangeState(EGachaFrameState.eSelectTypeFrame);
                AllowCardBackCollider(true);
                return;
            }
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        private void OnClickGachaSelect(GameObject go, Object obj, string command)
        {
            int gachaType = 0;
            // A command that is not numeric is ignored.
            if (!SysUtil.TryParseIntValue(command, out gachaType))
            {
                return;
            }
            // The type is stored before the checks below, so a rejected choice still changes
            // curGachaType.
            mCurGachaType = (EGachaType)gachaType;
            if (mCurGachaType == EGachaType.eGemGacha && !UICommonUtil.UnlockNewFeature(EHomeFeature.eDiamondGacha))
            {
                return;
            }
            if (mCurGachaType == EGachaType.eCreditGacha && !UICommonUtil.UnlockNewFeature(EHomeFeature.eFaithGacha))
            {
                return;
            }
            // Only credit gacha checks affordability here. ErrMgr processes the CanGacha result,
            // and anything other than OK stops the switch. Free and gem choices go straight to the
            // draw state.
            if (mCurGachaType == EGachaType.eCreditGacha
                && (ErrMgrFact.Inst().Process(Formula_cs.CanGacha(mCurGachaType, EGachaPriceType.eNormDraw, 0)) != ErrorCode.OK))
            {
                return;
            }

            ChangeState(EGachaFrameState.eDrawCardFrame);
        }


        public void BackToSelect()
        {
            ChangeState(EGachaFrameState.eSelectTypeFrame);
        }

        /// <summary>
        /// 是否允许牌背面点击事件
        /// </summary>
        public void EnableCardClick(bool enable)
        {
            GameObject go = null;
            // Unlike AllowCardBackCollider, this switches the card-back button and every
            // BoxCollider under the whole card slot.
            for (int i = 1; i <= GACHA_CARD_NUM; i++)
            {
                if (root != null)
                {
                    root.transform.Find("SubFrame2/GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button").gameObject.SetActive(enable);
                    go = root.transform.Find("SubFrame2/GachaCard" + i).gameObject;
                    Component[] cols = go.GetComponentsInChildren(typeof(BoxCollider));
                    if (cols != null)
                    {
                        foreach (Component coo in cols)
                        {
                            BoxCollider co = (BoxCollider)coo;
                            co.enabled = enable;
                        }
                    }
                }
                else
                {
                    // When root is unset, the pass for that index only fetches it from GetRoot and
                    // leaves that card unchanged.
                    root = GetRoot();
                    Debug.Log(root.gameObject.ToString());
                }
            }
        }

        /// <summary>
        /// Switches only the BoxColliders under each card back; the back buttons stay as they
        /// are.
        /// </summary>
        public void AllowCardBackCollider(bool allow)
        {
            // Does nothing until root is set. A slot without a CardBack node is skipped.
            if (null == root)
            {
                return;
            }
            for (int i = 1; i <= GACHA_CARD_NUM; i++)
            {
                Transform back = root.transform.Find("SubFrame2/GachaCard" + i + "/GachaCard_ForeFrame/CardBack");
                if (null == back)
                {
                    continue;
                }
                foreach (Component coo in back.gameObject.GetComponentsInChildren(typeof(BoxCollider)))
                {
                    ((BoxCollider)coo).enabled = allow;
                }
            }
        }

        /// <summary>
        /// Turns the Back and Try buttons on. It logs and stops when the root is missing.
        /// </summary>
        private void ChangeButtonStatus()
        {
            if (null == GetRoot())
            {
                Logger.Assert(null != GetRoot(), this.GetType().ToString() + " GetRoot() is null!!!");
                return;
            }

            ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", true);
            ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", true);

            Transform itemGrp = GetRoot().transform.FindChild("SubFrame2");
            if (null == itemGrp)
            {
                return;
            }

            if (stateObj.state == EGachaFrameState.eDrawCardFrame)
            {
            }
        }

        /// <summary>
        /// Sets the node and its whole subtree active or inactive, and switches a BoxCollider on
        /// the node itself. Returns the node, or null when root is unset or the path does not
        /// exist.
        /// </summary>
        public GameObject ChangeButtonStatus(string path, bool b)
        {
            GameObject go = null;
            if (null == root)
            {
                return null;
            }
            Transform t = root.transform.Find(path);
            if (null == t)
            {
                return null;
            }
            go = t.gameObject;
            go.SetActiveRecursively(b);
            BoxCollider co = go.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (null != co)
            {
                co.enabled = b;
            }
            return go;
        }

        public void ShowPeepBtnEffect(bool b)
        {
            GameObject root = GetRoot();
            // Toggles the reminder highlight beside the peep button.
            root.transform.Find("SubFrame2/DrawFrame/Remind").gameObject.SetActive(b);
        }

        public void ShowGacha(List<Welvavex.Base.NetWork.itemInfo> items)
        {
            // List index i goes to slot i + 1, so items[0] fills GachaCard1. ShowCard returns
            // without drawing when no slot node exists for that number.
            for (int i = 0, len = items.Count; i < len; i++)
            {
                ShowItem(items[i], i + 1);
            }
        }

        public void Card2SoulTips()
        {
            if (null == GetRoot())
            {
                return;
            }

            // Shows text 101041 followed by X and SoulNum; for example, SoulNum 5 appends "X5".
            MessageBox.Show(MLangMgr.Inst().GetText(101041) + "X" + SoulNum.ToString(), EMsgBoxType.eTips, null, null);
        }
        public void ShowItem(Welvavex.Base.NetWork.itemInfo aItemInfo, int idxCard)
        {
            ShowCard(aItemInfo, idxCard);
        }

        private void ShowCard(Welvavex.Base.NetWork.itemInfo aItemInfo, int idxCard)
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }

            // Every card built below is parented to this slot's CardFore, which ClearCardGrp and
            // Card2Role empty again.
            Transform cardRootGo = go.transform.Find("SubFrame2/GachaCard" + idxCard + "/GachaCard/CardFore");
            if (null == cardRootGo)
            {
                return;
            }

            Debug.Log("aItemInfo.item_id : " + aItemInfo.item_id.ToString());
            // Item data is resolved by ID, and one callback runs per item kind. The first receives
            // card info, and the next three build equipment, rune and equipment-fragment cards.
            // The last two kinds are given no callback.
            Formula_cs.GetItemDataByID(aItemInfo.item_id, (object obj) =>
            {
                all_cards_info.all_cards_info_data infoData = (all_cards_info.all_cards_info_data)obj;
                int cardType = infoData.card_type;
                // Number cards become soldier cards that carry the army ID and the drawn count.
                // All other card types go through RoleData.
                if (cardType == (int)ECardType.Number_Card)
                {
                    SoldierCardData soldier = new SoldierCardData();
                    soldier.id = infoData.army_id;
                    soldier.num = aItemInfo.num;
                    GameObject soldierCard = UICommonUtil.MakeSoldierCard(soldier, cardRootGo.gameObject);
                    // Each card type built here is placed at z -60 inside the slot.
                    soldierCard.transform.localPosition = new Vector3(0f, 0f, -60f);
                    soldierCard.transform.localScale = Vector3.one;
                }
                else
                {
                    RoleData data = Formula_cs.GetRoleDataByCardInfo(infoData, aItemInfo);
                    // Only the clicked slot's role data is kept. Card2Role and its load callbacks
                    // read it, so this must have run for that slot first.
                    if (idxCard == mClickCardIdx)
                    {
                        selectCardRoleData = data;
                    }
                    if (cardType == (int)ECardType.Role_Card)
                    {
                        GameObject roleCard = UICommonUtil.MakeCard(data, cardRootGo.gameObject, true);
                        roleCard.transform.localPosition = new Vector3(0f, 0f, -60f);
                        roleCard.transform.localScale = Vector3.one;

                        roleCard.transform.Find("SelectMask/SelectMask").gameObject.SetActiveRecursively(false);
                        roleCard.transform.Find("title/SelectMask").gameObject.SetActiveRecursively(false);
                        roleCard.transform.Find("title/status").gameObject.SetActiveRecursively(false);
                    }
                    else if (cardType == (int)ECardType.Role_Soul_Card)
                    {
                        GameObject roleSoulCard = UICommonUtil.MakeCardSoul(data, cardRootGo.gameObject, true);
                        roleSoulCard.transform.localPosition = new Vector3(0f, 0f, -60f);
                        roleSoulCard.transform.localScale = Vector3.one;
                    }
                }
            }
            , (object obj) =>
            {
                GameObject equiCard = UICommonUtil.MakeEquipCard(aItemInfo.item_id, cardRootGo.gameObject);
                equiCard.transform.localPosition = new Vector3(0f, 0f, -60f);
            }
            , (object obj) =>
            {
                GameObject go1 = UICommonUtil.MakeRuneCard(aItemInfo.item_id, aItemInfo.num, cardRootGo.gameObject);
                go1.transform.localPosition = new Vector3(0f, 0f, -60f);
                go1.transform.localScale = Vector3.one;
            }
            , (object obj) =>
            {
                GameObject equiFragCard = UICommonUtil.MakeEquipFragCard(aItemInfo.item_id, aItemInfo.num, cardRootGo.gameObject);
                equiFragCard.transform.localPosition = new Vector3(0f, 0f, -60f);
            }
            , null
            , null);
        }


        public void CardEffect()
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }

            // The effect plays at the clicked slot's CardEffect node and is skipped if that node
            // is absent. It is requested through a level-up event that carries the effect prefab
            // and its parent.
            Transform til = go.transform.Find("SubFrame2/GachaCard" + mClickCardIdx + "/GachaCard/CardEffect");
            if (til != null)
            {
                Event_TowerOrRoleLevelupOrEvolve levelupEvent = new Event_TowerOrRoleLevelupOrEvolve();
                levelupEvent.effect_name = "Effect/FX_UI_004.prefab";
                levelupEvent.root_transform = til;
                IEventFactory.GetInstance().SendEvent(levelupEvent);
            }
        }

        public void Card2Role()
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            // Removes the 2D card from the clicked slot before the 3D card is loaded into it. The
            // load chain continues in OnLoadFinished and then OnLoad3DRoleFinished.
            Transform card = go.transform.Find("SubFrame2/GachaCard" + mClickCardIdx + "/GachaCard/CardFore");
            if (card.childCount > 0)
            {
                Object.Destroy(card.GetChild(0).gameObject);
            }
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/3DCard.prefab", this, "OnLoadFinished");
        }

        protected void OnLoadFinished(string name, AssetRef asset)
        {
            // The prefab is instantiated and referenced before the root check, so with no root,
            // role is created but left unparented.
            role = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            Transform til = this.root.transform.Find("SubFrame2/GachaCard" + mClickCardIdx + "/GachaCard/CardFore");

            role.transform.parent = til;
            role.transform.localPosition = new Vector3(0f, 0f, 0f);
            role.transform.localScale = Vector3.one;

            // The suit number and icon come from selectCardRoleData, which ShowCard set for
            // mClickCardIdx.
            role.transform.FindChild("CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(selectCardRoleData.cardInfoData.number);
            int suitsId = selectCardRoleData.cardInfoData.suits;
            string suits = CardUtils.ConvertSuits4id(suitsId);
            role.transform.FindChild("CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = suits;

            // The model path is built from the hero's avatar name. Loading continues in
            // OnLoad3DRoleFinished, which also reads role.
            string pre = "Role/prefab/" + selectCardRoleData.roleHeroInfo.avatar_name + ".prefab";
            IResFact.Inst().LoadAssetAsync(pre, this, "OnLoad3DRoleFinished");
        }


        public virtual void OnLoad3DRoleFinished(string name, AssetRef asset)
        {
            GameObject holder = role.transform.FindChild("heroShow/mode").gameObject;
            Quaternion rotation = Quaternion.identity;
            // The model holder is turned 135 degrees about Y, while the model keeps identity
            // rotation inside it.
            rotation.eulerAngles = new Vector3(0, 135f, 0);
            holder.transform.localRotation = rotation;
            GameObject roleObj = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // Removes the NavMeshAgent from the display copy so it carries no navigation component
            // under the UI.
            GameObject.Destroy(roleObj.GetComponent<NavMeshAgent>());
            roleObj.transform.parent = holder.transform;
            roleObj.transform.localScale = Vector3.one;
            roleObj.transform.localPosition = Vector3.zero;
            roleObj.transform.localRotation = Quaternion.identity;
            float scaleFactor = selectCardRoleData.roleHeroInfo.scale_factor_menu;
            // Applies the uniform menu scale, overriding the unit scale set above; for example,
            // scale_factor_menu 1.2 gives (1.2, 1.2, 1.2).
            roleObj.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);

            roleObj.layer = (int)ELayer.eRoleCardLayer;
            // Unity layers are not inherited, so each child is moved to the role-card layer
            // individually.
            Transform[] objT = roleObj.GetComponentsInChildren<Transform>();
            foreach (Transform obj in objT)
            {
                obj.gameObject.layer = (int)ELayer.eRoleCardLayer;
            }
            roleObj.AddComponent("RoleAnimationMonoHandler");


            EffectPlayCenter.GetInstance().PlayAudio(selectCardRoleData.roleHeroInfo.line_rush);
            // After the model and line audio start, this hands the role data to the novice
            // teaching card frame in show mode and opens that frame modally.
            NoviceTeachingCardFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eNoviceTeachingCard) as NoviceTeachingCardFrame;
            frame.rd = selectCardRoleData;
            frame.is_show_mode = true;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eNoviceTeachingCard, true);
        }


        /// <summary>
        /// 清除角色展示区的武将模型
        /// </summary>
        public void ClearHeroModal()
        {
            if (null == role)
            {
                return;
            }
            // Unity treats a destroyed object as null, so later calls return early even though
            // role is not reassigned.
            GameObject.Destroy(role);
        }

        #endregion
    }
}

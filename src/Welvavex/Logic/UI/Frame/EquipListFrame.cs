/*
 * Lists the player's package in a scrolling grid with four tabs: props, equipment, fragments and
 * treasure. Picking equipment either opens the equipment control frame or, when the list is in
 * select state, equips or takes off that item and goes back. OnActive registers the event
 * handlers, chooses CurPackType and calls ResetTab, whose LazyFresh call drives the tab callback
 * that rebuilds the grid. Each grid item's refresh callback writes an index string and event ID
 * into the item's BtnMonoHandler, and click handlers parse that string back into an index. The
 * caller may set isBack, treaTab, mListState, mPosFilter and mEquipTab before activation, and
 * OnDeactive resets most of them.
 */
namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// This file related to listing the equipment , when player choose the equipment at page EquipmentFrame.cs.
    /// </summary>
    using Welvavex.Base.Event;
    using Welvavex.Base.Util;
    using UData;
    using Role;
    using Welvavex.Logic.DialogueSystem.Def;

    using UnityEngine;
    using System.Collections.Generic;
    using Welvavex.Logic.PlayerPackage;
    using Welvavex.Base.UI;
    using Welvavex.Logic.NetWork;
    using RoleData = Welvavex.Logic.UData.RoleData;
    using EquipData = Welvavex.Logic.UData.EquipData;


    public class EquipListFrame : ListFrameBase, IFrameNeedLazyFresh, IFrameWithEquipInfo
    {
		/// <summary>
		/// Result type of onSelectItemCheckCB in MultiSelect: eFalse leaves the item as it is,
		/// eTrue toggles it, and eUnCertain parks it until NotifyUncertainItem is called.
		/// </summary>
		public enum ESelectState
		{
			eFalse = 0,
			eTrue,
			eUnCertain,
		}
		
        public enum ETabIDx
        {
            eNone,
            eEquip,
            eFragment,
            eMax,
        }

        /// <summary>
        /// Has only eMax, which is also the default of mSortType.
        /// </summary>
        public enum ESortType
        {
            eMax,
        }

        /// <summary>
        /// Hooks the owner of this frame can set; each one is null-checked before it is called.
        /// </summary>
        public delegate bool OnAddItemCB(int tabIdx, string itemPrefabFile, GridContentUserData data);
        public delegate void OnBackCB();
        public delegate void OnCloseCB();
        public delegate bool OnOverMaxNumSelectedCB(int max);
        public delegate bool OnRefreshItemCB(int tabIdx, GridContentUserData userData, GameObject itemGo);
        public delegate void OnSelectFinish(List<GridContentUserData> selected);
        public delegate ESelectState OnSelectItemCheckCB(GridContentUserData selectedItem);
        public delegate void OnSortItemCB(ref List<RoleData> items);


        private ETabIDx mShowTabAloneIdx = ETabIDx.eMax;


        /// <summary>
        /// When true at activation, OnActive hides all four banner buttons after the tabs are
        /// built; OnDeactive sets it back to false.
        /// </summary>
        public bool isBack = false;
        /// <summary>
        /// choose eqpment
        /// </summary>
        public int treaTab = 0;

        public OnBackCB onBackCB = null;
        public OnCloseCB onCloseCB = null;
        public OnSelectFinish onSelectFinishCB = null;
        public OnRefreshItemCB onRefreshItemCB = null;
        /// <summary>
        /// AddItem calls this with the current tab index before adding; returning false drops the
        /// item.
        /// </summary>
        public OnAddItemCB onAddItemCB = null;
        public OnSortItemCB onSortItemCB = null;
        public OnSelectItemCheckCB onSelectItemCheckCB = null;
        /// <summary>
        /// Called with the limit when MultiSelect refuses a further selection.
        /// </summary>
        public OnOverMaxNumSelectedCB onOverMaxNumSelectedCB = null;

        /// <summary>
        /// Item and grid object held by MultiSelect after an eUnCertain answer, so
        /// NotifyUncertainItem or ChangeUncertainItemUsedBy can finish the choice later.
        /// </summary>
        private GridContentUserData currentUncertainItem = null;
        private GameObject currentUncertainGo = null;

		/// <summary>
		/// Equipment shown in the grid, in grid order, so the page index each item carries (and the
		/// index its click sends back) points into this list.
		/// </summary>
		private List<EquipData> equipListData = new List<EquipData>();

        EPlayerPackageType packType = EPlayerPackageType.eEquipment;

        public CommonTab tab = new CommonTab();

        /// <summary>
        /// for multi select. eg: for evolution select the card to eat.
        /// </summary>
        public List<GridContentUserData> selected = new List<GridContentUserData>();

        /// <summary>
        /// Zero means no limit, because MultiSelect checks the limit only when it is positive.
        /// </summary>
        protected int mMaxNumOfSelected = 0;
        protected int mNumOfSelected = 0;
        private ESortType mSortType = ESortType.eMax;

        /// <summary>
        /// TabIdx starts from 1.
        /// </summary>
        /// <value>The show tab alone idx.</value>
        public ETabIDx showTabAloneIdx
        {
            get
            {
                return mShowTabAloneIdx;
            }
            set
            {
                mShowTabAloneIdx = value;
            }
        }

		public ESortType sortType
		{
			get
			{
				return mSortType;
			}

			set
			{
				mSortType = value;
			}
		}

        public EPlayerPackageType CurPackType
        {
            get
            {
                return packType;
            }
            set
            {
                packType = value;
            }
        }

        public int maxNumOfSelected
        {
            get
            {
                return mMaxNumOfSelected;
            }
            set
            {
                mMaxNumOfSelected = value;
            }
        }
		
        private bool isShowTabAllow = false;
        private int money_by_quicksell = 0;
        private EEquipListState listState = EEquipListState.eNone;
        /// <summary>
        /// Index of the equipment last opened in the control frame; -1 until OnSelectedEquip sets
        /// it, and GetEquipData returns null while it is out of range.
        /// </summary>
        private int curSelectedIdx = -1;
        /// <summary>
        /// Source of the selected formation id; while it is null, GetSelectedFormId returns 0.
        /// </summary>
        private IFrameWithEquipInfo equipTab = null;

        /// <summary>
        /// Sentinel placed in the take-off card's event message. It is not -1 because
        /// OnSelectedEquip drops -1 before it reaches OnSelectedStateSelect.
        /// </summary>
        private int TakeOffCode = -999;

        //file path 
        private string noneCardPrefabPath = "UI/Prefab/Icon/TakeOffCard.prefab";
        /// <summary>
        /// The {0} is filled with UtilForFrame.GetQualityStr of the item quality in
        /// RefreshEquipList.
        /// </summary>
        private string prefab_EquipItem = "UI/Prefab/Icon/EquipItem_{0}.prefab";

        /// <summary>
        /// Paths under the frame root of the labels RefreshRes writes.
        /// </summary>
        private string equipListDiamondPath = "diamond/num";
        private string equipListGoldPath = "Gold/num";

        /// <summary>
        /// Set by the filter handlers, reset to eMax by ClearFilter, and passed into
        /// RefreshEquipList on each rebuild.
        /// </summary>
        Role.CoDef.ESuit curSuitFilter = Role.CoDef.ESuit.eMax;       //suitfilter
        Role.CoDef.EQuality curQualityFilter = Role.CoDef.EQuality.eMax;   //qualityfilter

        /// <summary>
        /// Passed to Formula_cs.GatAllEquipListInfo through mPosFilter; OnDeactive resets it to -1.
        /// </summary>
        int posFilter = -1;

        public EquipListFrame(int id) : base(id)
        {
        }

        public GameObject LazyGetRoot()
        {
            return GetRoot();
        }

        /// <summary>
        /// Returns the current tab index; OnEquipPackageExpand casts this number to EPackType.
        /// </summary>
        public int GetTabNum()
        {
            return tab.mCurTabIndex;
        }



        /// <summary>
        /// call equip 
        /// </summary>

        public override void OnInitOnce()
        {
            base.OnInitOnce();
            framePrefabFile = @"UI/Prefab/Layer_Background/EquipList.prefab";
            listerPrefabFile = @"UI/Prefab/Layer_Background/CardListScroll.prefab";

            topLeftGoPath = @"Background/TopLeft";
            bottomRightGoPath = @"Background/BottomRight";
        }

        /// <summary>
        /// Handlers are added before the tab is built because ResetTab ends in LazyFresh, which
        /// calls tab.ChangeTab and fills the grid right away. CurPackType must be set before
        /// ResetTab, since LazyFresh passes its integer value to ChangeTab as the tab to open.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            //注册刷新card状态

            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(EquipTools.GetInstance().FreshEquip);

            GUIEventMgr.funcs[(int)@GUIFrameEventID.eBackToHome] += OnCardList2Home;
            GUIEventMgr.funcs[(int)@GUIFrameEventID.eEquipList2Prev] += OnBack;

            GUIEventMgr.funcs[(int)GUIFrameEventID.ePackageExpand] += OnEquipPackageExpand;
            GUIEventMgr.funcs[(int)@GUIFrameEventID.eEquipCardSelected] += OnSelectedEquip;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eQuickSell] += OnQuickSell;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyGold] += UICommonUtil.OnBuyGold;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSuit1] += ClickPorpItem;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eFragCardSelected] += ClickFragItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSynthesize] += FragSynth;
            GUIEventMgr.EventRefreshUIAfterBuyCB += new GUIEventMgr.EventRefreshUIAfterBuy(RefreshRes);

            EventSystem.Instance().RegistEventListener("ShowQuickSellOkTips", new EventSystem.EventCallback(ShowQuickSellOkTips));
            GUIEventMgr.funcs[(int)@GUIFrameEventID.eCommonTabSelected] += OnSelectedTab;
            // A positive treaTab is used directly as the package type value; otherwise the frame
            // opens on equipment.
            if (0 < treaTab)
            {
                CurPackType = (EPlayerPackageType)treaTab;
            }
            else
            {
                CurPackType = (EPlayerPackageType.eEquipment);
            }

            ResetTab();
            // Hiding runs after ResetTab, so the first tab is still built, but the banner buttons
            // for switching are gone.
            if (isBack)
            {
                HideAllTab();
            }
            ReFreshWidget();

            // Shows the remind badge on banner button 3 until the first fragment-tab click clears
            // it in OnFragmentTabSelected.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eCallEquipment))
            {
                GetRoot().transform.Find("Banner/BannerBtn3/Remind").gameObject.SetActive(true);
            }

        }

        /// <summary>
        /// Removes every handler OnActive added. Removing a newly built delegate works because C#
        /// delegates compare equal when target and method match. It then resets list state,
        /// position filter, isBack and treaTab, so the next activation starts on equipment unless
        /// the caller sets them again. base.OnDeactive runs last.
        /// </summary>
        public override void OnDeactive()
        {
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(EquipTools.GetInstance().FreshEquip);

            GUIEventMgr.funcs[(int)@GUIFrameEventID.eBackToHome] -= OnCardList2Home;
            GUIEventMgr.funcs[(int)@GUIFrameEventID.eEquipList2Prev] -= OnBack;

            GUIEventMgr.funcs[(int)GUIFrameEventID.ePackageExpand] -= OnEquipPackageExpand;
            GUIEventMgr.funcs[(int)@GUIFrameEventID.eEquipCardSelected] -= OnSelectedEquip;
            
            GUIEventMgr.funcs[(int)GUIFrameEventID.eQuickSell] -= OnQuickSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyGold] -= UICommonUtil.OnBuyGold;

            GUIEventMgr.EventRefreshUIAfterBuyCB -= new GUIEventMgr.EventRefreshUIAfterBuy(RefreshRes);

            EventSystem.Instance().UnregistEventListener("ShowQuickSellOkTips", new EventSystem.EventCallback(ShowQuickSellOkTips));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSuit1] -= ClickPorpItem;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eFragCardSelected] -= ClickFragItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSynthesize] -= FragSynth;
            GUIEventMgr.funcs[(int)@GUIFrameEventID.eCommonTabSelected] -= OnSelectedTab;

            mListState = EEquipListState.eNone;
            mPosFilter = -1;

            isBack = false;
            treaTab = 0;
            base.OnDeactive();
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
        }

        /// <summary>
        /// refresh the gold and diamond
        /// </summary>
        public void RefreshRes()
        {
            var goldLabel = GetRoot().transform.FindChild(equipListGoldPath).gameObject.GetComponent<UILabel>();
            goldLabel.text = LocalUserData.GetInstance().userListData.gold.ToString();

            var diamondLabel = GetRoot().transform.FindChild(equipListDiamondPath).gameObject.GetComponent<UILabel>();
            diamondLabel.text = LocalUserData.GetInstance().userListData.diamond.ToString();
        }
        /// <summary>
        /// synth  fragment
        /// </summary>
        public void FragSynth(GameObject btnGo, Object obj, string command)
        {
            IEventFactory.GetInstance().RegisterEvent(EventDefine.EquipCompose, FragChip);
            EquipmentHandler.FragChip(System.Int32.Parse(command));

        }

        /// <summary>
        /// revist and refresh the frag
        /// </summary>
        /// <param name="data"></param>
        public void FragChip(EventDataBase data)
        {
            LazyFresh(null);
            /// after get again. just remove compose call
            IEventFactory.GetInstance().UnregisterEvent(EventDefine.EquipCompose, FragChip);
            //hide fragInfoFrame
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eFragInfoFrame);
        }

        /// <summary>
        /// is show alone tab
        /// </summary>
        /// <returns></returns>
        bool IsShowTabAlone()
        {
            return isShowTabAllow;
        }


        /// <summary>
        /// event hander for card package expand
        /// </summary>
        void OnEquipPackageExpand(GameObject go, Object obj, string command)
        {

            EquipTools.GetInstance().OnEquipPackageExpand((EPackType)(GetTabNum()), new Void_Void(ReFreshWidget));
        }

        /// <summary>
        /// event handler when selected tab
        /// </summary>
        /// <param name="go"></param>
        /// <param name="command"></param>
        void OnSelectedTab(GameObject go, Object obj, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                return;
            }

            int tabIdx = -1;
            int.TryParse(command, out tabIdx);
            if (-1 == tabIdx)
            {
                Logger.Assert(false, "wrong tab index! : " + tabIdx);
                return;
            }
            Logger.Assert(null != tab, this.GetType().ToString() + " CommonTab is null!!!");

            if (tabIdx != tab.mCurTabIndex)
            {
                tab.ChangeTab(tabIdx);
            }

        }

        /// <summary>
        /// get all item after sorted
        /// </summary>
        /// <returns></returns>
        protected virtual void GetAllItemAfterSorted(ref List<RoleData> actedRole, bool asc, ESortType sortType)
        {
            Formula_cs.GetAllCardListInfo(ref actedRole);
        }

        /// <summary>
        /// When onAddItemCB is set it can veto each item for the current tab. AddEquipItem and
        /// AddCardSoul call base.AddItem directly and skip this check.
        /// </summary>
        public override void AddItem(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callback, bool isWaiting = false)
        {
            if (null != onAddItemCB && false == onAddItemCB(tab.mCurTabIndex, itemPrefabFile, data))
            {
                return;
            }

            base.AddItem(itemPrefabFile, data, callback);
            
        }

        /// <summary>
        /// Clears each entry's selected flag before emptying the list, so grid items drawn from the
        /// same user data no longer show as chosen.
        /// </summary>
        public void ClearSelected()
        {

            for (int i = 0, len  = selected.Count; i < len; ++i)
            {
                selected[i].selected = false;
            }

            selected.Clear();
            mNumOfSelected = 0;
        }

        /// <summary>
        /// Tab 2 casts the data to EquipCardData and tab 3 to FragmentData; any other tab answers
        /// false.
        /// </summary>
        bool IsSelected(GridContentUserData data)
        {
            int tabIdx = tab.mCurTabIndex;

            bool isSelected = false;
            switch (tabIdx)
            {

            case 2:
                isSelected = IsEquipSelected((EquipCardData)data);
                break;

            case 3:
                isSelected = IsFragmentSelected((FragmentData)data);
                break;

            default:
                break;

            }

            return isSelected;


        }

        bool IsEquipSelected(EquipCardData desData)
        {
            for (int i = 0, len = selected.Count; i < len; ++i)
            {
                UserDataForCardList data = (UserDataForCardList)selected[i];

            }

            return false;
        }

        bool IsFragmentSelected(FragmentData fragData)
        {
            return false;
        }

        /// <summary>
        /// Finishes a choice parked by MultiSelect: it stores the decision in the item's flag,
        /// redraws its grid object with OnReFreshEquipItem and adds the item to selected only when
        /// confirmed. With no parked item it does nothing.
        /// </summary>
        public void NotifyUncertainItem(bool confirm)
        {
            if (null == currentUncertainItem)
            {
                return;
            }

            currentUncertainItem.selected = confirm;
            OnReFreshEquipItem(currentUncertainItem, currentUncertainGo);

            if (confirm)
            {
                selected.Add(currentUncertainItem);
            }


        }

        /// <summary>
        /// Casts the parked item to UserDataForCardList and writes used_by into its role card data;
        /// with no parked item it does nothing.
        /// </summary>
        public void ChangeUncertainItemUsedBy(int used_by)
        {

            if (null == currentUncertainItem)
            {
                return;
            }


            UserDataForCardList data = (UserDataForCardList)currentUncertainItem;
            data.roleData.cardListData.used_by = used_by;

        }

        /// <summary>
        /// multi select to start something.
        /// </summary>
        private void MultiSelect(int idxInList, GameObject go)
        {
            UIGridContent item = go.transform.parent.GetComponent("UIGridContent") as UIGridContent;

            // Only selections that would add an item are limited. With a max of 3 and 2 chosen, 2
            // + 1 >= 3, so the click is refused and the callback gets 3.
            if (false == item.userData.selected && 0 < mMaxNumOfSelected &&
              mNumOfSelected + 1 >= mMaxNumOfSelected)
            {
                if (null != onOverMaxNumSelectedCB)
                {
                    onOverMaxNumSelectedCB(mMaxNumOfSelected);
                }

                return;
            }

            // Without a check callback the click simply toggles the item.
            if (null != onSelectItemCheckCB)
            {
                ESelectState ret = onSelectItemCheckCB(item.userData);

                if (ESelectState.eFalse == ret)
                {
                    currentUncertainItem = null;
                }
                else if (ESelectState.eTrue == ret)
                {
                    item.userData.selected = !item.userData.selected;
                    currentUncertainItem = null;
                }
                else if (ESelectState.eUnCertain == ret)
                {
                    currentUncertainItem = item.userData;
                    currentUncertainGo = go;
                }
            }
            else
            {
                item.userData.selected = !item.userData.selected;
            }

            /// refresh mNumberOfSelected
            UIGrid grid = NGUITools.FindInParents<UIGrid>(go);

            selected.Clear();
            for (int i = 0, len = grid.transform.GetChildCount(); i < len; ++i)
            {
                Transform child = grid.transform.GetChild(i);
                UIGridContent content = child.GetComponent("UIGridContent") as UIGridContent;

                if (content.userData.selected)
                {
                    selected.Add(content.userData);
                }
            }

            mNumOfSelected = selected.Count;
        }

        /// <summary>
        /// click ok
        /// </summary>
        /// <param name="go"></param>
        /// <param name="Obj"></param>
        /// <param name="command"></param>
        private void OnClickOk(GameObject go, Object Obj, string command)
        {

            if (null != onSelectFinishCB)
            {
                onSelectFinishCB(selected);
            }

            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Clears the selection and calls Bottom4FrameStack(false) on the frame manager.
        /// </summary>
        void OnList2Home(GameObject go, Object obj, string command)
        {

            ClearSelected();
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }
        /// <summary>
        /// onBackCB runs before ClearSelected, so the hook can still read selected.
        /// </summary>
        void OnBack(GameObject go, Object obj, string command)
        {
            if (null != onBackCB)
            {

                onBackCB();

            }

            ClearSelected();

            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Handler for eBackToHome: it clears the selection and goes back one frame.
        /// </summary>
        private void OnCardList2Home(GameObject go, Object obj, string command)
        {
            ClearSelected();
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Returns early when the root is not loaded yet. Capacity comes from dPackCap indexed by
        /// the integer value of CurPackType, and weight from GetCurWeight for the same type.
        /// </summary>
        private void ReFreshWidget()
        {
            if (null == GetRoot())
            {
                return;
            }

            int item_cap = LocalUserData.GetInstance().mPlayerPackageData.dPackCap[(int)CurPackType];
            int curWeitht = LocalUserData.GetInstance().mPlayerPackageData.GetCurWeight(CurPackType);

            UILabel capLabel = GetRoot().transform.FindChild("Widget/Info/pkgCap").GetComponent(typeof(UILabel)) as UILabel;
            capLabel.text = item_cap.ToString();

            capLabel = GetRoot().transform.FindChild("Widget/Info/pkgWeight").GetComponent(typeof(UILabel)) as UILabel;
            capLabel.text = curWeitht.ToString();
        }

        /// <summary>
        /// Rebuilds the grid from the equipment package with the current quality and suit filters
        /// and recenters the lister camera.
        /// </summary>
        void ReFreshTabContent()
        {
            ReSetListerGo();
            RefreshEquipList(EPlayerPackageType.eEquipment, curQualityFilter, curSuitFilter); 
            CenterListerCamera();
        }

    /// <summary>
    /// Convert.ToInt32 throws on non-numeric text; the number is cast to the quality enum and the
    /// grid is rebuilt.
    /// </summary>
    void OnSelectQualityFilterItem(GameObject btnGo, Object obj, string command)
    {
            Role.CoDef.EQuality filter_quality = (Role.CoDef.EQuality)(System.Convert.ToInt32(command));
        FilterItemByQuality(filter_quality);

    }

    void OnSelectSuitsFilterItem(GameObject btnGo, Object obj, string command)
    {
            Role.CoDef.ESuit suit = (Role.CoDef.ESuit)(System.Convert.ToInt32(command));
        FilterItembySuits(suit);
    }
    void FilterItemByQuality(Role.CoDef.EQuality quality){
        curQualityFilter = quality;
        ReFreshTabContent();
    }

    void FilterItembySuits(Role.CoDef.ESuit suit)
    {
        curSuitFilter = suit;
        ReFreshTabContent();
    }

    /// <summary>
    /// Only resets both filters to eMax; the grid keeps its items until the next rebuild.
    /// </summary>
    void ClearFilter(){
        curSuitFilter = Role.CoDef.ESuit.eMax;
        curQualityFilter = Role.CoDef.EQuality.eMax;
    }

    /// <summary>
    /// Each item's page is its index in mfragPackage, which OnRefFragItem uses to fetch the
    /// fragment again. isComp holds the fragment's net id.
    /// </summary>
    void RefFragList(@Role.CoDef.EQuality filter_quality = Role.CoDef.EQuality.eMax, @Role.CoDef.ESuit filter_suit = Role.CoDef.ESuit.eMax)
    {
        ReSetListerGo();
        FragmentData item = null;
        for (int i = 0; i < LocalUserData.GetInstance().mPlayerPackageData.mfragPackage.Count; i++)
        {
            item = new FragmentData();
            item.page = i;
            item.backType = LocalUserData.GetInstance().mPlayerPackageData.mfragPackage[i].itemType;
            item.isComp = LocalUserData.GetInstance().mPlayerPackageData.mfragPackage[i].fragNet.id;

            AddEquipItem(GetTragQual(LocalUserData.GetInstance().mPlayerPackageData.mfragPackage[i].frag_Info.quality), item, OnRefFragItem);
        }
        CenterListerCamera();
    }

    /// <summary>
    /// Item ids are dictionary keys, and the grid order follows the enumeration order of
    /// proppackage.Keys.
    /// </summary>
    void RefPropList( @Role.CoDef.EQuality filter_quality = Role.CoDef.EQuality.eMax, @Role.CoDef.ESuit filter_suit = Role.CoDef.ESuit.eMax)
    {
        ReSetListerGo();

        PropPackData item = null;
        foreach (var key in LocalUserData.GetInstance().mPlayerPackageData.proppackage.Keys)
        {
            item = new PropPackData();
            item.id = key;
            item.backType = LocalUserData.GetInstance().mPlayerPackageData.proppackage[key].itemType;
            item.selected = false;
            AddEquipItem(GetQuality(LocalUserData.GetInstance().mPlayerPackageData.proppackage[key].GetItemInfo.quality), item, OnRefPorpItem);
        }
        CenterListerCamera();
    }
    /// <summary>
    /// Quality 4 gets the purple fragment prefab; any other value gets blue.
    /// </summary>
    public string GetTragQual(int id)
    {
        if (id == 4)
        {
            return "UI/Prefab/Icon/EquipFragment_Purple.prefab";
        }
        return "UI/Prefab/Icon/EquipFragment_Blue.prefab";
    }

    /// <summary>
    /// Qualities 1 to 4 map to white, green, blue and purple item cards; anything else uses the
    /// plain card prefab.
    /// </summary>
    public string GetQuality(int id)
    {
        switch (id)
        {
            case 1:
                return "UI/Prefab/Icon/ItemCard_White.prefab";
            case 2:
                return "UI/Prefab/Icon/ItemCard_Green.prefab";
            case 3:
                return "UI/Prefab/Icon/ItemCard_Blue.prefab";
            case 4:
                return "UI/Prefab/Icon/ItemCard_Purple.prefab";
            default :
                return "UI/Prefab/Icon/ItemCard.prefab";
        }
    }

        /// <summary>
        /// Same rebuild as ReFreshTabContent but from the treasure package.
        /// </summary>
        void RefTreaList(@Role.CoDef.EQuality filter_quality = Role.CoDef.EQuality.eMax, @Role.CoDef.ESuit filter_suit = Role.CoDef.ESuit.eMax)
        {
            ReSetListerGo();
            RefreshEquipList(EPlayerPackageType.eTreasure, curQualityFilter, curSuitFilter); 
            CenterListerCamera();
        }


        public void AddCardSoul(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callback)
        {
            base.AddItem(itemPrefabFile, data, callback);
        }

        void OnSelectedFragment(GameObject btnGo, Object obj, string command)
        {
           
        }

        /// <summary>
        /// Asks Formula_cs for the package items, passing the position filter, whether the list is
        /// in select state and the selected formation id. It then skips null entries and items
        /// already on that formation. equipListData and shownEquips are filled together, so index i
        /// in one matches index i in the other and the item's page.
        /// </summary>
        private void RefreshEquipList(EPlayerPackageType plpktype = EPlayerPackageType.eEquipment,
        @Role.CoDef.EQuality filter_quality = Role.CoDef.EQuality.eMax, @Role.CoDef.ESuit filter_suit = Role.CoDef.ESuit.eMax)

        {
            equipListData.Clear();

            List<IPackageItem> equips = new List<IPackageItem>();
            List<IPackageItem> shownEquips = new List<IPackageItem>();

			bool isFromNewFormation = (EEquipListState.eSelect == mListState);
            Formula_cs.GatAllEquipListInfo(out equips, plpktype, mPosFilter, isFromNewFormation, GetSelectedFormId());

            //筛选出主角宝物
	        foreach (IPackageItem ipI in equips)
	        {
	            if(null == ipI) continue;
	            if (IsEquipTakeOnAlready( (Welvavex.Logic.UData.EquipData)ipI.GetData()))
	            {                    
	                   continue;
	            }
			
	            equipListData.Add((Welvavex.Logic.UData.EquipData)ipI.GetData() );
	            shownEquips.Add(ipI);
	        }


            if (null == equipListData)
            {
                return;
            }

            EquipCardData item = null;
            string prefabPath = string.Empty;

            // The treasure list in LocalUserData is cleared only when rebuilding treasure and it
            // is not already empty.
            if (LocalUserData.GetInstance()._equipTreaList.Count > 0 
                && plpktype == EPlayerPackageType.eTreasure)
            {
                LocalUserData.GetInstance()._equipTreaList.Clear();
            }
            for (int i = 0, len = equipListData.Count; i < len; ++i)
            {
                item = new EquipCardData();
                item.item = shownEquips[i];
                item.page = i;
                item.selected = false;

                // Quality picks the prefab: the value is cast to EQuality, turned into a string by
                // GetQualityStr and placed into prefab_EquipItem.
                int quailty = ((EquipData)item.item.GetData()).equip_Info.quality;
                Logger.LogMsg("RefreshEquipList : quality " + quailty);
                prefabPath = string.Format(prefab_EquipItem, UtilForFrame.GetQualityStr((Role.CoDef.EQuality)quailty));
                AddEquipItem(prefabPath, item, OnReFreshEquipItem);
            }
        }

        /// <summary>
        /// A form id of 0 means no formation is selected, so nothing counts as already worn. With
        /// form 2 selected, equipment whose team_index is 2 is hidden from the list.
        /// </summary>
        protected bool IsEquipTakeOnAlready(EquipData eData)
        {
        
            if (0 != GetSelectedFormId() && GetSelectedFormId() == eData.equip_List.team_index)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The command is the prop's key in proppackage, as written by OnRefPorpItem; the prop is
        /// handed to the prop info frame, which is then shown as a modal.
        /// </summary>
        public void ClickPorpItem(GameObject btnGo, Object obj, string command)
        {
            PropInfoConl propConlDlg = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePropInfoFrame) as PropInfoConl;
            propConlDlg.pdata = LocalUserData.GetInstance().mPlayerPackageData.proppackage[System.Int32.Parse(command)];
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePropInfoFrame);
        }

        /// <summary>
        /// The command is an index into mfragPackage; the fragment is handed to the fragment info
        /// frame, which is then shown as a modal.
        /// </summary>
        public void ClickFragItem(GameObject btnGo, Object obj, string command)
        {
            FragConl fragConlDlg = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eFragInfoFrame) as FragConl;
            fragConlDlg.pdata = LocalUserData.GetInstance().mPlayerPackageData.mfragPackage[System.Int32.Parse(command)];
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eFragInfoFrame);
        }

        /// <summary>
        /// Only type 3 maps to ePackFrag; types 1, 2, 4 and every other value map to ePackProp.
        /// </summary>
        public @GUIFrameEventID GetBackBtnEvt(int type)
        {
            switch (type)
            {
                case 2:

                    return @GUIFrameEventID.ePackProp;

                case 3:

                    return @GUIFrameEventID.ePackFrag;
                case 1:
                    return @GUIFrameEventID.ePackProp;
                case 4:
                    return @GUIFrameEventID.ePackProp;

                default:

                    return @GUIFrameEventID.ePackProp;

            }
        }

        /// <summary>
        /// Calls base.AddItem directly, so onAddItemCB is not consulted for these items.
        /// </summary>
        public void AddEquipItem(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callback)
        {

            base.AddItem(itemPrefabFile, data, callback);
        }

        /// <summary>
        /// The child "btn" handler gets the fragment's net id as its message, while the item's own
        /// handler gets the page index and an event chosen by the fragment's backType.
        /// </summary>
        public void OnRefFragItem(GridContentUserData data, GameObject itemGo)
        {
            FragmentData tmpData = (FragmentData)data;
            itemGo.transform.FindChild("btn").GetComponent<BtnMonoHandler>().EventMsg = tmpData.isComp.ToString();
        	
            // 卡牌
            FragCardMono fcm = itemGo.transform.GetComponent<FragCardMono>();
            
            fcm.mData = LocalUserData.GetInstance().mPlayerPackageData.mfragPackage[tmpData.page];
            
            fcm.FreshCard();
            
            // handler
            BtnMonoHandler bmh = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null == bmh)
            {
                Logger.Assert(false, " equipment card BtnMonoHandle");
            }
            else
            {
                bmh.EventMsg = tmpData.page.ToString();
                bmh.eventID = GetBackBtnEvt(tmpData.backType);
            }
        }

        /// <summary>
        /// Loads the prop by its dictionary id into the ItemCardMono, then points the item's
        /// handler at that id with an event chosen by backType.
        /// </summary>
        public void OnRefPorpItem(GridContentUserData data, GameObject itemGo)
        {
            PropPackData tmpData = (PropPackData)data;

            // 卡牌
            ItemCardMono icm = itemGo.transform.GetComponent<ItemCardMono>();

            icm.Data = LocalUserData.GetInstance().mPlayerPackageData.proppackage[tmpData.id];
            icm.RefProp();
            // handler
            BtnMonoHandler bmh = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null == bmh)
            {
                Logger.Assert(false, " equipment card BtnMonoHandle");
            }
            else
            {
                bmh.EventMsg = tmpData.id.ToString();
                bmh.eventID = GetBackBtnEvt(tmpData.backType);
            }
        }

        /// <summary>
        /// An item with no package data is drawn as the take-off card: its handler message becomes
        /// TakeOffCode and nothing else is set. Otherwise the card shows the equipment, and clicks
        /// send the page index with eEquipCardSelected, which reaches OnSelectedEquip.
        /// </summary>
        public void OnReFreshEquipItem(GridContentUserData data, GameObject itemGo)
        {
            EquipCardData tmpData = (EquipCardData)data;
           

            if (tmpData == null) return;

            if (tmpData.item == null || tmpData.item.GetData() == null)
            {
                BtnMonoHandler bmh1 = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                if (null == bmh1)
                {
                    Logger.Assert(false, " equipment card BtnMonoHandle");
                }
                else
                {
                    bmh1.EventMsg = TakeOffCode.ToString();
                }

                return;
            }

            EquipData data1 = (EquipData)tmpData.item.GetData();
            EquipCardMono scm1 = itemGo.GetComponent(typeof(EquipCardMono)) as EquipCardMono;

            if (null != scm1)
            {
                scm1.mData = data1;
                scm1.FreshCard();
            }

            // handler
            BtnMonoHandler bmh = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null == bmh)
            {
                Logger.Assert(false, " equipment card BtnMonoHandle");
            }
            else
            {
                bmh.EventMsg = tmpData.page.ToString();
                bmh.eventID = GUIFrameEventID.eEquipCardSelected;
            }
        }

        /// <summary>
        /// Sold the selected equipment.
        /// </summary>
        /// <param name="btnGo">Button.</param>
        /// <param name="obj">Parameter.</param>
        /// <param name="command">Text.</param>
        public void OnQuickSell(GameObject btnGo, Object obj, string command)
        {
            EquipTools.GetInstance().OnQuickSell();
        }

        private void ShowQuickSellOkTips(EventBase eb)
        {
            EquipTools.GetInstance().ShowQuickSellOkTips();
        }

        /// <summary>
        /// The command is the page index set in OnReFreshEquipItem, for example "3" for
        /// equipListData[3], or TakeOffCode as text. In select state the click equips or takes off;
        /// otherwise it opens the control frame for that equipment.
        /// </summary>
        public void OnSelectedEquip(GameObject btnGo, Object obj, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                return;
            }

            int idx = -1;
            int.TryParse(command, out idx);
            if (-1 == idx)
            {
                return;
            }

            if (EEquipListState.eSelect == listState)
            {
                OnSelectedStateSelect(idx);
            }
            else
            {
                if (null == equipListData || 0 >= equipListData.Count)
                {
                    return;
                }

                EquipData eData = equipListData[idx];
				
                ControlEqiupFrame conlFm = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
                // Tab 4 is treasure, so the control frame is told which package the item comes
                // from.
                if (tab.mCurTabIndex == 4) conlFm.packType = EPlayerPackageType.eTreasure;
                else conlFm.packType = EPlayerPackageType.eEquipment;
                conlFm.mEData = eData;
                /// control type
                conlFm.controlType = ControlEqiupFrame.EControlFrameType.eFromList;
                // The index is stored both in the control frame and here, so GetEquipData can
                // return the same item later.
                conlFm.curSelectedIdx = idx;
                curSelectedIdx = idx;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlEquipFrame, true);
            }
        }

        /// <summary>
        /// TakeOffCode removes the current equipment, and any other index equips
        /// equipListData[idx]. Both paths go back one frame, so the list closes after one choice.
        /// An empty list ends it without going back.
        /// </summary>
        private void OnSelectedStateSelect(int idx)
        {
            if (TakeOffCode == idx)
            {
                EquipTools.GetInstance().TakeOffEquip();
                GUIFrameMgrFactory.GetInstance().BackFrame();
                return;
            }

            if (null == equipListData || 0 >= equipListData.Count)
            {
                return;
            }

            EquipData eData = equipListData[idx];

            EquipTools.GetInstance().TakeOnEquip(eData);

			//fresh guide
			UICommonUtil.NoticeServerFirstClickNewFeatureEquipmentPos1(idx);
			
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Tab 2. Only the equipment tab shows the quick-sell button; the other tabs hide it.
        /// </summary>
        bool OnEquipTabSelected(bool selected)
        {
           
            CurPackType = EPlayerPackageType.eEquipment;
            ReFreshWidget();
            GetRewardTab(2);
            // 显示
            GetRoot().transform.FindChild("Widget/QuickSell").gameObject.SetActive(true);
            ReFreshTabContent();
            return true;
        }

        /// <summary>
        /// Tab 4; rebuilds from the treasure package with quick sell hidden.
        /// </summary>
        bool OnTreasureTabSelected(bool selected)
        {

            CurPackType = (EPlayerPackageType.eTreasure);
            ReFreshWidget();
            GetRewardTab(4);
    
            // 不显示
            GetRoot().transform.FindChild("Widget/QuickSell").gameObject.SetActive(false);
            RefTreaList();
            return true;
        }

        /// <summary>
        /// Tab 3. On the first fragment click the assistant dialogue is shown, the remind badge is
        /// hidden and a dialogue-end callback is set, so the server is told only after the dialogue
        /// ends.
        /// </summary>
        bool OnFragmentTabSelected(bool selected)
        {
            //如果是第一次点碎片 GM要播一个小助手对白
            if (selected && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eCallEquipment))
            {
                int eventId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eCallEquipment);
                UICommonUtil.ShowAssistant(eventId);

                GetRoot().transform.Find("Banner/BannerBtn3/Remind").gameObject.SetActive(false);
                //对话结束后告诉服务器  告诉服务器已经点过此功能按钮
                DialogueSystemEventMgr.onAssistantDialogueEndCB = this.OnAssistantDialogueEndCB;
            }
            
          
            
            CurPackType = (EPlayerPackageType.eEquipFragment);
            ReFreshWidget();

            GetRoot().transform.FindChild("Widget/QuickSell").gameObject.SetActive(false);
            GetRewardTab(3);
            RefFragList();
            return true;
        }

        /// <summary>
        /// Clears the static callback first so it fires once, then checks the first-click flag
        /// again before telling the server.
        /// </summary>
        private void OnAssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eCallEquipment))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eCallEquipment);
            }
        }
       /// <summary>
       /// Tab 1; rebuilds the prop list with quick sell hidden.
       /// </summary>
       bool OnPropsTabSelected(bool selected)
        {
            CurPackType = EPlayerPackageType.ePorp;
            ReFreshWidget();

            GetRoot().transform.FindChild("Widget/QuickSell").gameObject.SetActive(false);
            GetRewardTab(1);
            RefPropList();
            return true;
        }
        /// <summary>
        /// Walks banner buttons 1 to 4, selecting the one at index and deselecting the rest; an
        /// index outside 1 to 4 deselects all of them.
        /// </summary>
        public void GetRewardTab(int index)
        {
            for (int i = 1; i < 5; i++)
            {
                if (i == index)
                {
                    GetRoot().transform.FindChild("Banner/BannerBtn" + i).GetComponent<TabSelectedMono>().Selected(true);
                }
                else
                    GetRoot().transform.FindChild("Banner/BannerBtn" + i).GetComponent<TabSelectedMono>().Selected(false);
            }
        }

        /// <summary>
        /// Turns off banner buttons 1 to 4, leaving no way to switch tabs.
        /// </summary>
        public void HideAllTab()
        {
            for (int i = 1; i < 5; i++)
            {
                GetRoot().transform.FindChild("Banner/BannerBtn" + i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Guards against an unloaded root before looking up the tab object by path.
        /// </summary>
        void OnTabSelected(string tabPath, bool selected)
        {
           
            

            if (null == GetRoot())
            {
                Logger.Assert(null != GetRoot(), this.GetType().ToString() + " GetRoot() is null!!!");
                return;
            }

            GameObject go = GetRoot().transform.FindChild(tabPath).gameObject;
            UtilForFrame.TabSelected(go, selected);
        }

        /// <summary>
        /// Resets the tab.
        /// </summary>
        private void ResetTab()
        {
            if (null == tab)
            {
                tab = new CommonTab();
            }

            tab.SetTabData(1, new TabParam(new OnTabSelectedCb(OnPropsTabSelected)));
            tab.SetTabData(2, new TabParam(new OnTabSelectedCb(OnEquipTabSelected)));
            tab.SetTabData(3, new TabParam(new OnTabSelectedCb(OnFragmentTabSelected)));
            tab.SetTabData(4, new TabParam(new OnTabSelectedCb(OnTreasureTabSelected)));
            tab.mCurTabIndex = 2;
            LazyFresh(null);
        }

        /// <summary>
        /// equipment package
        /// </summary>
        public void LazyFresh(object obj)
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }

            ReFreshWidget();
            tab.ChangeTab((int)this.CurPackType);
        }

        /// <summary>
        /// 获取预览数据
        /// </summary>
        /// <returns></returns>
        public RoleData GetRoleData()
        {
			return null;
        }

        /// <summary>
        /// Forwards to equipTab; 0 when it is unset, and IsEquipTakeOnAlready treats 0 as no
        /// formation.
        /// </summary>
        public int GetSelectedFormId()
        {
            if (null == equipTab)
            {
                return 0;
            }
            return equipTab.GetSelectedFormId();
        }

        /// <summary>
        /// Returns null for the initial -1 or any index past the current list, for example after a
        /// rebuild shortened it.
        /// </summary>
        public EquipData GetEquipData()
        {
            if (0 > curSelectedIdx || curSelectedIdx >= equipListData.Count)
            {
                return null;
            }

            return equipListData[curSelectedIdx];
        }

		/// <summary>
		/// eSelect changes both the query in RefreshEquipList and what a click does in
		/// OnSelectedEquip; OnDeactive resets it to eNone.
		/// </summary>
		public EEquipListState mListState
		{
			get
			{
				return listState;
			}

			set
			{
				listState = value;
			}
		}

		public IFrameWithEquipInfo mEquipTab
		{
			get
			{
			    return equipTab;
			}

			set
			{
			    equipTab = value;
			}
		}

		public int mPosFilter 
		{
			get
			{
				return posFilter;
			}

			set
			{
				posFilter = value;
			}
		}
    }
}

/*
 * Shows the player's hero cards, card souls and soldier cards as a three-tab list. Tabs are
 * numbered 1 to 3 in cur_tab and in the banner button names. OnActive subscribes each click
 * handler to a GUIEventMgr.funcs slot and registers two EventSystem listeners, then builds the
 * current tab through ChangeItemList; OnDeactive removes the same handlers. Each tab is built by
 * fetching records from Formula_cs, skipping those that fail the quality or suit filter, and
 * passing an item prefab path, a user-data object and a refresh callback to AddItem; the callback
 * fills in that item's GameObject. Selection state lives in selected, mNumOfSelected and
 * mMaxNumOfSelected and is shared by MultiSelect, OnShowAddSubBtn and the soul count handlers.
 * Callers can filter, redraw, veto or receive selections through the public delegate fields, and a
 * "show alone" mode limits the frame to one tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.UData;
using Welvavex.Base.Db;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Base.MLan;
using Welvavex.Base.Util;



namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Builds on ListFrameBase. The prefab paths set in OnInitOnce and the AddItem override below
    /// plug into it, and GetRoot, ReSetListerGo and CenterListerCamera are used to reach and
    /// rebuild the list.
    /// </summary>
    public class RoleListFrame : ListFrameBase
    {
        public delegate void OnBackCB();

        public delegate void OnCloseCB();

        /// <summary>
        /// Receives the live selected list when the Ok button is clicked, just before the frame
        /// goes back.
        /// </summary>
        public delegate void OnSelectFinish(List<global::GridContentUserData> selected);

        /// <summary>
        /// Asked by MultiSelect before a tapped item is toggled. eFalse leaves the item alone,
        /// eTrue toggles it, and eUnCertain parks it in currentUncertainItem until the caller
        /// answers through NotifyUncertainItem.
        /// </summary>
        public delegate ESelectState OnSelectItemCheckCB(global::GridContentUserData selectedItem);

        /// <summary>
        /// Called with the limit when a new pick would reach mMaxNumOfSelected. Its return value is
        /// not read; the pick is refused either way.
        /// </summary>
        public delegate bool OnOverMaxNumSelectedCB(int max);

        /// <summary>
        /// Gets the first chance to draw an item. Returning true means it has drawn the item, so
        /// the default card drawing in OnRefreshItemCard is skipped.
        /// </summary>
        public delegate bool OnRefreshItemCB(int tabIdx, global::GridContentUserData userData, GameObject itemGo);

        /// <summary>
        /// Returning false drops the item before it reaches the base list. The check applies only
        /// to items added through this class's AddItem override.
        /// </summary>
        public delegate bool OnAddItemCB(int tabIdx, string itemPrefabFile, global::GridContentUserData data);

        /// <summary>
        /// Gets the list by ref, so it can reorder or replace it before ReFreshTabContent turns the
        /// records into items.
        /// </summary>
        public delegate void OnSortItemCB(ref List<RoleData> items);

        /// <summary>
        /// Used by RefreshSoldierCardList for every soldier card item.
        /// </summary>
        private const string prefab_SoldierCardPath = "UI/Prefab/Icon/Soldier_Card.prefab";
        /// <summary>
        /// ReFreshTabContent chooses among these four by card quality 1 to 4 (white, green, blue,
        /// purple). Any other quality leaves the prefab name empty.
        /// </summary>
        public const string prefab_WhiteCardPath = "UI/Prefab/Icon/White_Prefab.prefab";
        public const string prefab_GreenCardPath = "UI/Prefab/Icon/Green_Prefab.prefab";
        public const string prefab_BlueCardPath = "UI/Prefab/Icon/Blue_Prefab.prefab";
        public const string prefab_PupleCardPath = "UI/Prefab/Icon/Purple_Prefab.prefab";

        private const string textures_Common = "UI/Textures/Common/";
        /// <summary>
        /// Portrait textures are this prefix plus the role's icon_name plus "_L".
        /// </summary>
        private const string textures_Potrait = "UI/Textures/Potrait/";

        /// <summary>
        /// Shared by all three soul item kinds: callable souls, uncallable souls and zero-soul
        /// cards.
        /// </summary>
        private const string prefab_SoulPath = "UI/Prefab/Icon/Soul_Prefab.prefab";
        /// <summary>
        /// Unity gives this name to an instance of the soul prefab. OnAddSoulNum compares the
        /// sender's name with it to tell a tap on the card root from a tap on its plus button.
        /// </summary>
        private const string soulPath = "Soul_Prefab(Clone)";

        /// <summary>
        /// EnableCardListBtn looks these up under the frame root to switch their colliders.
        /// </summary>
        public static string BTN_BACK = "backBtn";
        public static string BTN_CLOSE = "closeBtn";
        public static string BTN_DIAMOND = "diamond/Button";
        public static string BTN_GOLD = "Gold/Button";

        /// <summary>
        /// Read from the GetID field. Only eRoleListBase makes tab 1 also show callable souls, the
        /// row padding and the remaining souls; OnDeactive resets GetID to it.
        /// </summary>
        public enum EFrameState
        {
            eRoleListBase = 0,
            eRoleBattle = 1,
            ERing = 2,
        }

        /// <summary>
        /// Result type of OnSelectItemCheckCB; see MultiSelect for how each value is handled.
        /// </summary>
        public enum ESelectState
        {
            eFalse = 0,
            eTrue = 1,
            eUnCertain = 2,
        }

        /// <summary>
        /// FixSortType picks one of these from the current tab. eMax is only the starting value of
        /// mSortType.
        /// </summary>
        public enum ESortType
        {
            eCard_AllBelonging = 0,
            eRole_AllBelonging = 1,
            eRune_AllBelonging = 2,
            eRune_EvolveCard = 3,

            eMax,
        }

        /// <summary>
        /// Zero-based tab index used by curTab, GetTab and showTabAloneIdx. It is a different scale
        /// from the one-based cur_tab and cur_tab_alone. eMax means "no tab".
        /// </summary>
        public enum ETabIDx
        {
            eCard = 0,
            eRole = 1,
            eRune = 2,
			eMax,
        }

        public ESortType sortType
        {
            // A plain wrapper over mSortType. FixSortType is the only code here that writes it.
            get { return mSortType; }
            set { mSortType = value; }
        }

        /// <summary>
        /// eMax - 不单独显示某个Tab的item
        /// </summary>
        public ETabIDx showTabAloneIdx
        {
            // Read by IsShowTabAlone. Any value from eCard to eRune makes ReFreshTab disable the
            // other banner buttons; the default eMax leaves them enabled.
            get { return mShowTabAloneIdx; }
            set { mShowTabAloneIdx = value; }
        }

        public int curTab
        {
            // Zero-based and starts at -1. It is separate from cur_tab, which drives which list is
            // built; GetTab, FixSortType and ReFreshTab read this one.
            get { return mCurTab; }
            set
            {
                // The equality check keeps lastTab pointing at the tab before the last real
                // change; setting the same value again does not copy the current tab into lastTab.
                if (value != mCurTab)
                {
                    this.lastTab = this.mCurTab;
                    mCurTab = value;
                }
            }
        }

        /// <summary>
        /// 限制最多一次性能选择几个
        /// 0: 表示没有限制
        /// </summary>
        public int maxNumOfSelected
        {
            // Checked by MultiSelect and OnShowAddSubBtn only when an unselected item is picked,
            // as mNumOfSelected + 1 >= max. With max = 3, a new pick is refused once two items are
            // selected (2 + 1 >= 3). Deselecting is never blocked.
            get { return mMaxNumOfSelected; }
            set { mMaxNumOfSelected = value; }
        }

        /// <summary>
        /// The id is handed straight to ListFrameBase; nothing else is set up until OnInitOnce.
        /// </summary>
        public RoleListFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Runs once per frame object, before the first activation, so the asset and child paths
        /// assigned here are in place when the base builds the frame.
        /// </summary>
        public override void OnInitOnce()
        {
            base.OnInitOnce();

            // Paired with UnRegisterRemindJudge_RoleList in OnDestroy, not in OnDeactive, so the
            // role list reminder check stays registered while the frame is inactive.
            RemindJudge.GetInstance().RegisterRemindJudge_RoleList();

            // set prefab path
            this.framePrefabFile = "UI/Prefab/Layer_Background/CardList.prefab";
            this.listerPrefabFile = "UI/Prefab/Layer_Background/CardListScroll.prefab";
            this.dummyPrefabFile = "UI/Prefab/Layer_Background/DummyForRoleList.prefab";
            this.topLeftGoPath = "Background/TopLeft";
            this.bottomRightGoPath = "Background/BottomRight";
        }

        /// <summary>
        /// Every += below has a matching -= in OnDeactive. If one is added here without its
        /// removal, C# multicast delegates keep the old handler, and it runs twice after the next
        /// activation.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList2Home] += OnCardList2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBackCommon] += OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardListCardSelect] += OnCardSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardSoulSelect] += OnCardSoulSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickZeroSoulCard] += OnCardZeroSoulSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardListTabBtn] += OnClickCardListTab;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOk] += OnClickOk;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFilitrateQualityBtn] += this.OnClickFilterBtn;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectedSoldierCard] += this.OnSoldierCardSelected;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCallCard] += this.OnClickCallCard;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAddSoulNum] += this.OnAddSoulNum;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSubSoulNum] += this.OnSubSoulNum;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowAddSubBtn] += this.OnShowAddSubBtn;
            // A static handler from UICommonUtil, so buying gold from this frame goes through the
            // shared purchase flow.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyGold] += UICommonUtil.OnBuyGold;

            GUIEventMgr.EventRefreshUIAfterBuyCB += this.RefreshRes;

            // Resets the quality and suit popups to their "-1" default command. The list built
            // next uses no filter, because ChangeItemList passes none.
            ClearFilterTag();
            // Builds the list for cur_tab, then highlights the matching banner button and copies
            // its text into the title.
            ChangeItemList(this.cur_tab);
            ChangeTabStatus(this.cur_tab);

            // Fired after a hero call succeeds. updataUIbySucceed then redraws the soul item whose
            // page OnClickCallCard stored in unite_page.
            EventSystem.Instance().RegistEventListener("updataUI", updataUIbySucceed);

            GUIEventMgr.EventRefreshUICB += OnEventRefreshUICB;

            // RefreshCardSoulList dispatches this event itself after every soul list build; the
            // listener forwards it as an Event_NewbieSoulListLoaded.
            EventSystem.Instance().RegistEventListener("NewbieSoulListLoaded", NewbieSoulListLoaded);

            // Runs after the list and tabs are set up, so in show-alone mode the other banner
            // buttons are hidden last.
            HiddenAndShowTab();
        }

        /// <summary>
        /// Removes exactly the handlers OnActive added, in a different order, which does not matter
        /// for delegate removal.
        /// </summary>
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList2Home] -= OnCardList2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBackCommon] -= OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardListCardSelect] -= OnCardSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardSoulSelect] -= OnCardSoulSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickZeroSoulCard] -= OnCardZeroSoulSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectedSoldierCard] -= OnSoldierCardSelected;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardListTabBtn] -= OnClickCardListTab;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOk] -= OnClickOk;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFilitrateQualityBtn] -= this.OnClickFilterBtn;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCallCard] -= this.OnClickCallCard;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAddSoulNum] -= this.OnAddSoulNum;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSubSoulNum] -= this.OnSubSoulNum;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowAddSubBtn] -= this.OnShowAddSubBtn;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyGold] -= UICommonUtil.OnBuyGold;

            GUIEventMgr.EventRefreshUIAfterBuyCB -= this.RefreshRes;

            EventSystem.Instance().UnregistEventListener("updataUI", updataUIbySucceed);

            GUIEventMgr.EventRefreshUICB -= OnEventRefreshUICB;

            EventSystem.Instance().UnregistEventListener("NewbieSoulListLoaded", NewbieSoulListLoaded);

            // Resets the per-use options a caller may have set. The next activation shows the base
            // layout without the take-off item unless the caller sets GetID and isDown again.
            this.GetID = EFrameState.eRoleListBase;
            this.isDown = false;

            // The base is called last, after this frame has stopped listening for events.
            base.OnDeactive();
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnDestroy()
        {
            // Paired with the registration in OnInitOnce.
            RemindJudge.GetInstance().UnRegisterRemindJudge_RoleList();

            base.OnDestroy();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
        }

        public void RefreshRes()
        {
        }

        /// <summary>
        /// Clears each item's selected flag before emptying the list, so items drawn later do not
        /// show a selection mask for something no longer in the list. Virtual, so a subclass that
        /// keeps extra selection state can extend it.
        /// </summary>
        public virtual void ClearSelected()
        {
            for (int i = 0, icnt = this.selected.Count; i < icnt; ++i)
            {
                this.selected[i].selected = false;
            }
            this.selected.Clear();

            this.mNumOfSelected = 0;
        }

        bool IsShowTabAlone()
        {
            // True for eCard, eRole and eRune. The default eMax, and any value outside that range,
            // means every tab is usable.
            return showTabAloneIdx >= ETabIDx.eCard && showTabAloneIdx < ETabIDx.eMax;
        }

        /// <summary>
        /// Maps a curTab value to a tab. Any value of eMax or more falls back to eCard. Negative
        /// values pass through unchanged: the starting curTab of -1 becomes (ETabIDx)(-1), which
        /// matches no case in FixSortType.
        /// </summary>
        ETabIDx GetTab(int idx)
        {
            // return eCard if (>= eMax)
            return (idx >= (int)ETabIDx.eMax) ? ETabIDx.eCard : (ETabIDx)idx;
        }

        /// <summary>
        /// Keeps sortType consistent with the current tab. The card tab forces eCard_AllBelonging
        /// and the role tab always sets eRole_AllBelonging. The rune tab keeps eRune_EvolveCard if
        /// it is already chosen and otherwise sets eRune_AllBelonging.
        /// </summary>
        void FixSortType()
        {
            switch (GetTab(this.curTab))
            {
                case ETabIDx.eCard:
                    {
                        if (sortType != ESortType.eCard_AllBelonging)
                        {
                            sortType = ESortType.eCard_AllBelonging;
                        }
                    }
                    break;

                case ETabIDx.eRole:
                    {
                        this.sortType = ESortType.eRole_AllBelonging;
                    }
                    break;

                case ETabIDx.eRune:
                    {
                        if (sortType != ESortType.eRune_EvolveCard)
                        {
                            this.sortType = ESortType.eRune_AllBelonging;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Every list builder that calls this.AddItem passes through onAddItemCB with curTab.
        /// AddCardSoul and AddSoldierCard call base.AddItem directly and skip the filter.
        /// </summary>
        public override void AddItem(string itemPrefabFile, global::GridContentUserData data, global::UIGridContent.RefreshContentCallback callback, bool isWaiting = false)
        {
            if (this.onAddItemCB != null)
            {
                // return false if filted
                if (!this.onAddItemCB(this.curTab, itemPrefabFile, data))
                {
                    return;
                }
            }

            base.AddItem(itemPrefabFile, data, callback, isWaiting);
        }

        /// <summary>
        /// Finishes the eUnCertain path of MultiSelect once the caller has decided. It writes the
        /// decision into the parked item, redraws it through OnRefreshItem so onRefreshItemCB still
        /// applies, and appends it to selected on confirm. currentUncertainItem is not cleared and
        /// mNumOfSelected is not recomputed here. Does nothing when no item is parked.
        /// </summary>
        public void NotifyUncertainItem(bool confirm)
        {
            if (this.currentUncertainItem == null)
            {
                return;
            }

            this.currentUncertainItem.selected = confirm;
            this.OnRefreshItem(this.currentUncertainItem, this.currentUncertainGo);
            if (confirm)    // 包含了
            {
                selected.Add(this.currentUncertainItem);
            }
        }

        /// <summary>
        /// Casts the parked item to UserDataForCardList, so it expects a card item from tab 1. It
        /// only writes used_by; the mask and status text that OnRefreshItemCard derives from
        /// used_by show up when the item is next drawn.
        /// </summary>
        public void ChangeUncertainItemUsedBy(int used_by)
        {
            if (this.currentUncertainItem == null)
            {
                return;
            }

            UserDataForCardList udata = (UserDataForCardList)this.currentUncertainItem;
            udata.roleData.cardListData.used_by = used_by;
        }

        /// <summary>
        /// Pads the card rows to a multiple of four with dummy items. index holds the number of
        /// callable souls plus owned cards. index 2 gives remea 2, so two dummies are added; index
        /// 6 gives 4 - 6 % 4 = 2. index 0 or 8 gives 4, which fails 4 &gt; remea, so nothing is
        /// added; index 4 gives 0, which also adds nothing.
        /// </summary>
        void RefHeroAndCard()
        {
            int remea = index <= 4 ? 4 - index : 4 - ((index) % 4);

            if (4 > remea)
            {
                ShowNullGamobj(remea,false);
            }

            // A fixed second row follows: one separator and then three dummies, after which
            // RefreshCardSoulList appends the uncallable souls and zero-soul cards.
            remea = 3;

            ShowNullGamobj(remea,true);

            RefreshCardSoulList();
        }

        /// <summary>
        /// Handed to CallHeroCardFrame as SucceedCb. It rebuilds the tab 1 list without changing
        /// cur_tab or the banner highlight.
        /// </summary>
        protected void ReFresh()
        {
            this.ChangeItemList(1);
        }

        /// <summary>
        /// Builds the owned-card items of tab 1. The filter button is hidden in show-alone mode
        /// only when the alone tab is 1, and shown outside show-alone mode. In show-alone mode with
        /// another tab, the button is left as it was.
        /// </summary>
        protected virtual void ReFreshTabContent(EQuality filter_quality = EQuality.eMax, ESuit filter_suit = ESuit.eMax)
        {
            if (this.show_alone)
            {
                if (this.cur_tab_alone == 1)
                {
                    GetRoot().transform.Find("FiltrateBtn").gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                GetRoot().transform.Find("FiltrateBtn").gameObject.SetActiveRecursively(true);
            }

            List<RoleData> actedRole = new List<RoleData>();

            // The list comes from the virtual GetAllCardAfterSorted, so a subclass can replace the
            // source; onSortItemCB can then reorder it.
            GetAllCardAfterSorted(ref actedRole, false);

            if (this.onSortItemCB != null)
            {
                this.onSortItemCB(ref actedRole);
            }

            // When isDown is set, a take-off item with page -1 and no roleData is put first. It is
            // drawn directly by OnRefreshItemCard, bypassing onRefreshItemCB, and its button sends
            // "-1".
            if (this.isDown)
            {
                UserDataForCardList data = new UserDataForCardList();
                data.page = -1;

                this.AddItem("UI/Prefab/Icon/TakeOffCard.prefab", data, this.OnRefreshItemCard);
            }

            // index is raised by the full record count up front, and only records without a card
            // are taken back off. Records skipped by a quality or suit filter still count. With 10
            // records, 3 without a card and no filter, index grows by 7.
            index = index + actedRole.Count;
            for (int i = 0, icnt = actedRole.Count; i < icnt; ++i)
            {
                RoleData source = actedRole[i];

                string itemPrefabFileName = string.Empty;
                int quality = source.cardListData.quality;
                int suits = source.cardInfoData.suits;

                // The filters are checked before has_card, and a filter value of eMax means "no
                // filter".
                if (filter_quality != EQuality.eMax && quality != (int)filter_quality)
                {
                    continue;
                }
                if (filter_suit != ESuit.eMax && suits != (int)filter_suit)
                {
                    continue;
                }

                if (source.cardListData.has_card == 0)
                {
                    index -= 1;
                    continue;
                }

                if (quality == 1)
                {
                    itemPrefabFileName = RoleListFrame.prefab_WhiteCardPath;
                }
                else if (quality == 2)
                {
                    itemPrefabFileName = RoleListFrame.prefab_GreenCardPath;
                }
                else if (quality == 3)
                {
                    itemPrefabFileName = RoleListFrame.prefab_BlueCardPath;
                }
                else if (quality == 4)
                {
                    itemPrefabFileName = RoleListFrame.prefab_PupleCardPath;
                }

                // Copying page into the item lets OnRefreshItemCard put it in the button message
                // that OnCardSelect reads.
                UserDataForCardList data = new UserDataForCardList();
                data.roleData = source;
                data.page = source.page;
                this.AddItem(itemPrefabFileName, data, this.OnRefreshItem);
            }
        }

        /// <summary>
        /// Adds rema dummy items; a rema of zero or less adds nothing. When isShow is true, only
        /// the first pass also adds a separator in front of its dummy, because the flag is cleared
        /// right away.
        /// </summary>
        public void ShowNullGamobj(int rema, bool isShow = false)
        {
            if (0 < rema)
            {
                for (int i = 0; i < rema; i++)
                {
                    UserDataForCardList data = new UserDataForCardList();

                    if (isShow)
                    {
                        isShow = false;
                        this.AddItem("UI/Prefab/Layer_Background/PSeparated", data, OnRef);
                    }

                    // Dummies pass isWaiting as true to the base AddItem. Both dummies and the
                    // separator are drawn by OnRef.
                    this.AddItem("UI/Prefab/Layer_Background/DummyForRoleList", data, OnRef,true);
                }
            }
        }

        /// <summary>
        /// Lifts the item by a third of a grid cell, then draws it through the normal path. The
        /// placeholder data has no roleData, so unless onRefreshItemCB takes over,
        /// OnRefreshItemCard only sets the "-1" button message.
        /// </summary>
        public void OnRef(global::GridContentUserData userData, GameObject itemGo)
        {
            this.SetPos(itemGo, 3);
            OnRefreshItem(userData, itemGo);
        }

        /// <summary>
        /// Looks for a UIGrid two levels above the item and raises it by cellHeight / multiple.
        /// With a cellHeight of 240 and multiple 3, y rises by 80. The offset is added to the
        /// item's current position, and nothing happens if there is no grid at that level.
        /// </summary>
        public void SetPos(GameObject itemGo, int multiple)
        {
            if (null != itemGo.transform.parent.parent.GetComponent<UIGrid>())
            {
                float y = itemGo.transform.localPosition.y + itemGo.transform.parent.parent.GetComponent<UIGrid>().cellHeight / multiple;

                itemGo.transform.localPosition = new Vector3(itemGo.transform.localPosition.x, y, itemGo.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Virtual source of tab 1 records. This version takes them from
        /// Formula_cs.GetAllCardListInfo and passes false to it whatever asc is.
        /// </summary>
        protected virtual void GetAllCardAfterSorted(ref List<RoleData> actedRole, bool asc)
        {
            Formula_cs.GetAllCardListInfo(ref actedRole, false);
        }

        /// <summary>
        /// The refresh callback for real card items. onRefreshItemCB returning true stops here;
        /// otherwise the standard card drawing runs.
        /// </summary>
        void OnRefreshItem(global::GridContentUserData userData, GameObject itemGo)
        {
            if (this.onRefreshItemCB != null)
            {
                if (this.onRefreshItemCB(this.curTab, userData, itemGo))
                {
                    return;
                }
            }

            this.OnRefreshItemCard(userData, itemGo);
        }

        /// <summary>
        /// Expects UserDataForCardList. With a null roleData (the take-off item and dummies), it
        /// only points the item's button at eCardListCardSelect with the message "-1".
        /// </summary>
        protected virtual void OnRefreshItemCard(global::GridContentUserData userData, GameObject itemGo)
        {
            UserDataForCardList udata = userData as UserDataForCardList;
            RoleData source = udata.roleData;

            if (source == null)
            {
                if (null == itemGo)
                {
                    return;
                }

                BtnMonoHandler btnItem = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                if (null != btnItem)
                {
                    btnItem.eventID = GUIFrameEventID.eCardListCardSelect;
                    btnItem.EventMsg = "-1";
                }

                return;
            }

            BtnMonoHandler btn = itemGo.GetComponent("BtnMonoHandler") as BtnMonoHandler;
            btn.eventID = GUIFrameEventID.eCardListCardSelect;

            cardIcon icon = itemGo.GetComponent(typeof(cardIcon)) as cardIcon;

            string roleName = Welvavex.Base.MLan.MLangMgr.Inst().GetText(source.roleHeroInfo.role_name);
            int grade = source.cardListData.grade;
            // Grade 0 gives just the role name, while grade 3 gives "Name + 3".
            string gradeNum = (grade > 0) ? grade.ToString() : string.Empty;
            string addSign = " + ";

            if (grade <= 0)
            {
                addSign = string.Empty;
            }

            icon.army_name.text = roleName + addSign + gradeNum;

            EquipUnderHandler component = itemGo.GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
            if (null != component)
            {
                component.SetState(source.roleHeroInfo.soldiers_career);
            }

            // 计算包含装备的属性
            Welvavex.Base.Db.card_list.card_list_data cardListData1 = null;
            Welvavex.Base.Db.card_list.card_list_data cardListData2 = null;
            Formula_cs.ReFreshRoleDataWithEquip(source, ref cardListData1, ref cardListData2);

            if (null == cardListData1)
            {
                Formula_cs.GetRoleDataCardListValue(source, ref cardListData1);
            }

            int suits = source.cardInfoData.suits;
            icon.suit_icon_Up.spriteName = CardUtils.ConvertSuits4id(suits);
            icon.suitnum_level_Num.text = Formula_cs.ConvertCardNumber(source.cardInfoData.number);

            SysUtil.DumpLastTimeInterval("3");
            icon.Portrait.textureFileName = RoleListFrame.textures_Potrait + source.roleHeroInfo.icon_name + "_L";

            // Hero and soldier combat power are added as returned and then truncated to int.
            int combatPower = (int)(Formula_cs.GetCombatPower_Hero(cardListData1, source.roleHeroInfo) + Formula_cs.GetCombatPower_Soldier(cardListData1, source.roleArmyInfo));
            icon.fight_text.text = combatPower.ToString();

            icon.title_level_Num.text = source.cardListData.level.ToString();

            SysUtil.DumpLastTimeInterval("4");

            // A non-zero used_by means the card is in use elsewhere. The mask, the status text
            // from GetCardUsedByText and the flag show it; zero clears all three.
            if (source.cardListData.used_by != 0)
            {
                icon.title_SelectMask.SetActive(true);
                icon.status.text = Formula_cs.GetCardUsedByText(source.cardListData.used_by);
                icon.flag.gameObject.SetActive(true);
            }
            else
            {
                icon.title_SelectMask.SetActive(false);
                icon.status.text = string.Empty;
                icon.flag.gameObject.SetActive(false);
            }

            // Hides stars from star5 downward until star + 1 stars are hidden. star 3 runs j = 0
            // and 1, hiding star5 and star4 and leaving star1 to star3. star 5 or more hides none,
            // and star 0 hides all five.
            int star = source.cardListData.star;
            string starnum = string.Empty;

            for (int j = 0; j < 5 - star; j++)
            {
                starnum = (5 - j).ToString();
                Transform go = itemGo.transform.FindChild("Card/star" + starnum);
                if (null != go)
                {
                    go.gameObject.SetActiveRecursively(false);
                }
            }
            // The message carries the record's page, which OnCardSelect parses back to an int.
            itemGo.GetComponent<BtnMonoHandler>().EventMsg = "" + udata.page;
            itemGo.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eCardListCardSelect;

            // Mirrors the flag that MultiSelect or NotifyUncertainItem toggles, so a redraw shows
            // the current selection.
            icon.SelectMask.SetActive(udata.selected);

            // The evolve text and the reminder badge are handled only outside show-alone mode.
            if (!show_alone)
            {
                icon.Evolve_text.enabled = false;
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleList, new RoleRemindParam(source), icon.RemindRoot, false) ;
            }
        }

        /// <summary>
        /// Banner buttons are named BannerBtn1 to BannerBtn3 and compared with the zero-based
        /// curTab plus one. In single-tab mode every other button is disabled. A disabled button is
        /// enabled again only when it becomes the current tab.
        /// </summary>
        void ReFreshTab()
        {
            for (int tabIdx = 1; tabIdx <= 3; ++tabIdx)
            {
                Transform t = GetRoot().transform.FindChild("Banner/BannerBtn" + System.Convert.ToString(tabIdx));

                UISprite us = t.GetComponentInChildren<UISprite>();
                TweenColor tc = t.GetComponentInChildren<TweenColor>();
                UIButton ub = t.GetComponentInChildren<UIButton>();

                if (tabIdx == (curTab + 1))
                {
                    us.spriteName = "button_lable";

                    ub.isEnabled = true;
                }
                else
                {
                    us.spriteName = "button_lable1";

                    if (IsShowTabAlone())
                    {
                        ub.isEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// command is the page from the button message. In show-alone mode a tap selects only when
        /// the alone tab is 1, and is ignored for other alone tabs. Outside show-alone mode it
        /// opens the role detail popup for that page.
        /// </summary>
        void OnCardSelect(GameObject go, UnityEngine.Object obj, string command)
        {
            int pg = System.Convert.ToInt32(command);

            UIGridContent content = null;

            if (this.show_alone)
            {
                if (this.cur_tab_alone == 1)
                {
                    this.MultiSelect(pg, go);

                    // The item is redrawn directly, so the selection mask updates even if
                    // onRefreshItemCB would normally draw this item.
                    content = NGUITools.FindInParents<global::UIGridContent>(go);
                    this.OnRefreshItemCard(content.userData, go);
                }
            }
            else
            {
                var roleDetailFrame = (TabFrameBaseImpl)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.framePopupRoleDetail);
                roleDetailFrame.Page = pg;

                roleDetailFrame.ContentType = 1;

                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.framePopupRoleDetail, true);
            }
        }

        /// <summary>
        /// The limit check runs only for unselected items, so deselecting always works. After the
        /// toggle, selected is rebuilt from every child of the grid whose data is flagged, which
        /// puts it in grid order and drops anything added by other paths. An eUnCertain item is not
        /// flagged yet, so it is not counted until NotifyUncertainItem confirms it.
        /// </summary>
        void MultiSelect(int idxInList, GameObject go)
        {
            UIGridContent data = (UIGridContent)go.transform.parent.GetComponent("UIGridContent");
            if (!data.userData.selected && this.mMaxNumOfSelected > 0 && this.mNumOfSelected + 1 >= this.mMaxNumOfSelected)
            {
                if (this.onOverMaxNumSelectedCB != null)
                {
                    this.onOverMaxNumSelectedCB(this.mMaxNumOfSelected);
                }

                return;
            }

            if (onSelectItemCheckCB != null)
            {
                ESelectState selectState = this.onSelectItemCheckCB(data.userData);
                if (selectState == ESelectState.eFalse)
                {
                    // Rejected items clear any item parked by an earlier tap.
                    this.currentUncertainItem = null;
                }
                else if (selectState == ESelectState.eTrue)
                {
                    data.userData.selected = !data.userData.selected;

                    this.currentUncertainItem = null;
                }
                else if (selectState == ESelectState.eUnCertain)
                {
                    this.currentUncertainItem = data.userData;
                    this.currentUncertainGo = go;
                }
            }
            else
            {
                data.userData.selected = !data.userData.selected;
            }

            UIGrid grid = NGUITools.FindInParents<UIGrid>(go);
            // Rebuilding rather than adding or removing one entry keeps selected and
            // mNumOfSelected in line with the flags on screen.
            this.selected.Clear();

            for (int i = 0, icnt = grid.transform.GetChildCount(); i < icnt; ++i)
            {
                Transform _tmp = grid.transform.GetChild(i);
                UIGridContent _gc = (UIGridContent)_tmp.GetComponent("UIGridContent");
                if (_gc.userData.selected)
                {
                    this.selected.Add(_gc.userData);
                }
            }

            int numSelected = this.selected.Count;
            this.mNumOfSelected = numSelected;
        }

        /// <summary>
        /// Hands over the live selected list, not a copy, and does not clear it, unlike OnBack.
        /// </summary>
        void OnClickOk(GameObject go, UnityEngine.Object Obj, string command)
        {
            if (this.onSelectFinishCB != null)
            {
                this.onSelectFinishCB(this.selected);
            }

            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Going home takes the same path as going back: callback, then clear the selection, then
        /// leave the frame.
        /// </summary>
        void OnCardList2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            this.OnBack(go, obj, command);
        }

        /// <summary>
        /// onBackCB runs before the selection is cleared, so it can still read selected.
        /// </summary>
        void OnBack(GameObject go, UnityEngine.Object obj, string command)
        {
            if (this.onBackCB != null)
            {
                this.onBackCB();
            }

            ClearSelected();

            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// "1" opens the quality popup and "2" the suit popup; any other command is ignored. The
        /// result callback is set before the popup is shown, so the choice comes back to this
        /// frame.
        /// </summary>
        void OnClickFilterBtn(GameObject go, UnityEngine.Object obj, string command)
        {
            if(command == "1")
            {
                PopupMenu_Quality frame = (PopupMenu_Quality)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.framePopupSelectQuality);
                frame.onSelectedItemCB = this.OnSelectQualityFilterItem;

                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.framePopupSelectQuality, true);
            }
            else if(command == "2")
            {
                PopupMenu_Suits frame = (PopupMenu_Suits)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.framePopupSelectSuit);
                frame.onSelectedItemCB = this.OnSelectSuitsFilterItem;

                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.framePopupSelectSuit, true);
            }
        }

        /// <summary>
        /// Either popup may not exist yet, so each one is checked before its default command is
        /// reset to "-1".
        /// </summary>
        private void ClearFilterTag()
        {
            PopupMenu_Quality frame = (PopupMenu_Quality)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.framePopupSelectQuality);
            if (null != frame)
            {
                frame.defaultCommand = "-1";
            }

            PopupMenu_Suits frame1 = (PopupMenu_Suits)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.framePopupSelectSuit);
            if (null != frame1)
            {
                frame1.defaultCommand = "-1";
            }
        }

        /// <summary>
        /// Quality and suit filters are not combined; each call passes one and leaves the other at
        /// eMax. On tab 1 only ReFreshTabContent runs, so the callable souls, padding and soul rows
        /// that ChangeItemList adds in the base layout are not shown while filtering. On tab 3 only
        /// the reset runs.
        /// </summary>
        void FilterItemByQuality(EQuality quality)
        {
            this.ReSetListerGo();

            if (this.cur_tab == 1)
            {
                this.ReFreshTabContent(quality);
            }
            else if (this.cur_tab == 2)
            {
                this.RefreshCardSoulList(quality);
            }
            this.CenterListerCamera();
        }

        void FilterItembySuits(ESuit suit)
        {
            this.ReSetListerGo();

            if (this.cur_tab == 1)
            {
                this.ReFreshTabContent(EQuality.eMax, suit);
            }
            else if (this.cur_tab == 2)
            {
                this.RefreshCardSoulList(EQuality.eMax, suit);
            }

            this.CenterListerCamera();
        }

        /// <summary>
        /// The popup's command string is parsed straight into the enum; a non-numeric command
        /// throws from Convert.ToInt32.
        /// </summary>
        void OnSelectQualityFilterItem(UnityEngine.GameObject btnGo, string command)
        {
            EQuality quality = (EQuality)System.Convert.ToInt32(command);

            FilterItemByQuality(quality);
        }

        void OnSelectSuitsFilterItem(UnityEngine.GameObject btnGo, string command)
        {
            ESuit suit = (ESuit)System.Convert.ToInt32(command);

            FilterItembySuits(suit);
        }

        /// <summary>
        /// Takes a one-based tab number like cur_tab. It only sets the flags; the banner buttons
        /// are hidden by HiddenAndShowTab on the next OnActive, and filter button visibility
        /// changes on the next list build. It does not touch showTabAloneIdx.
        /// </summary>
        public virtual void EnableShowAlone(int i)
        {

            show_alone = true;
            cur_tab_alone = i;
        }

        /// <summary>
        /// Banner buttons hidden by HiddenAndShowTab are not made active again here.
        /// </summary>
        public virtual void DisenableShowAlone()
        {

            show_alone = false;
            cur_tab_alone = 0;
        }

        /// <summary>
        /// Does nothing when tabS is already current. Otherwise it highlights the new button first,
        /// which also sets the title, then un-highlights the old one, and rebuilds the list for the
        /// new tab.
        /// </summary>
        public void ResetTab(int tabS = 1)
        {
            if (tabS != this.cur_tab)
            {
                ChangeTabStatus(tabS, true);
                ChangeTabStatus(this.cur_tab, false);
                this.cur_tab = tabS;
                ChangeItemList(tabS);
            }
        }

        /// <summary>
        /// Only hides buttons, and only in show-alone mode.
        /// </summary>
        public void HiddenAndShowTab()
        {
            if (show_alone)
            {
                for (int i = 1; i <= 3; ++i)
                {
                    Transform t = GetRoot().transform.FindChild("Banner/BannerBtn" + i.ToString());
                    if (i != cur_tab_alone)
                    {
                        t.gameObject.SetActiveRecursively(false);
                    }
                }
            }
        }

        /// <summary>
        /// Tab 2 opens only after the eCallHero feature is unlocked; UnlockNewFeature is passed
        /// true. In show-alone mode any other tab is ignored. A non-numeric command throws from
        /// int.Parse.
        /// </summary>
        private void OnClickCardListTab(GameObject go, UnityEngine.Object obj, string command)
        {
            int idx = int.Parse(command);

            if ((idx == 2) && (!UICommonUtil.UnlockNewFeature(EHomeFeature.eCallHero, true)))
            {
                return;
            }

            if ((this.show_alone) && (this.cur_tab_alone != idx))
            {
                return;
            }

            ResetTab(idx);
        }

        /// <summary>
        /// Tab 1 resets index, then in the base layout lists callable souls first, then owned
        /// cards, then the padding, separator and remaining souls. This order matters because
        /// RefHeroAndCard pads using the total that the first two builders left in index. Tab 2
        /// lists souls and tab 3 soldier cards; any other value only resets the list.
        /// </summary>
        private void ChangeItemList(int i)
        {
            this.ReSetListerGo();

            if (i == 1)
            {
                index = 0;
                if(this.GetID == EFrameState.eRoleListBase)
                {
                    this.RefreshCardSoulCallList();
                }
                ReFreshTabContent();
                if (this.GetID == EFrameState.eRoleListBase)
                {
                    RefHeroAndCard();    
                }
                this.CenterListerCamera();
            }
            else if (i == 2)
            {
                this.RefreshCardSoulList();
                this.CenterListerCamera();
            }
            else if (i == 3)
            {
                RefreshSoldierCardList();
                this.CenterListerCamera();
            }
        }

        /// <summary>
        /// Rebuilds the soul list without changing cur_tab or the banner highlight.
        /// </summary>
        public void RefreshSoulList()
        {
            this.ChangeItemList(2);
        }

        /// <summary>
        /// The message holds the soul's cardListData.id, which is used here as the key into
        /// roleDatasDic. The card id found there is turned into a soul id for the drop info popup.
        /// </summary>
        private void OnCardSoulSelect(GameObject go, UnityEngine.Object obj, string command)
        {
            int page = System.Convert.ToInt32(command);
            int role_id = LocalUserData.GetInstance().roleDatasDic[page].cardInfoData.id;

            CardDropInfoFrame frame = (CardDropInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.framePopupCardDropInfo);
            int cardSoulId = Formula_cs.GetCardSoulIdByCardId(role_id);
            Logger.LogError(" RoleListFrame cardSoulId:" + cardSoulId);
            frame.SetDropInfo(cardSoulId);

            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.framePopupCardDropInfo, true);
        }

        /// <summary>
        /// The message already holds a card_soul_id, written by OnRefreshZeroCardSoul, so it goes
        /// to the drop info popup unchanged.
        /// </summary>
        private void OnCardZeroSoulSelect(GameObject go, UnityEngine.Object obj, string command)
        {
            int defaultCardId = System.Convert.ToInt32(command);

            CardDropInfoFrame frame = (CardDropInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.framePopupCardDropInfo);
            frame.SetDropInfo(defaultCardId);

            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.framePopupCardDropInfo, true);
        }

        private void OnClickCallCard(GameObject go, UnityEngine.Object obj, string command)
        {
            int role_page = int.Parse(command);
            // The page is kept in unite_page until the "updataUI" event, so updataUIbySucceed
            // knows which soul item to redraw.
            this.unite_page = role_page;
            CallHeroCardFrame frame = (CallHeroCardFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.frameCallHeroCard);
            frame.page = this.unite_page;
            // After a successful call, tab 1 is rebuilt through ReFresh.
            frame.SucceedCb = ReFresh;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.frameCallHeroCard, true);
        }

        /// <summary>
        /// Redraws the first entry in cardSoulList whose page matches and whose GameObject is still
        /// set. cardSoulList holds only souls drawn as callable. unite_page goes back to -1 whether
        /// or not a match was found.
        /// </summary>
        public void updataUIbySucceed(EventBase eb)
        {
            if (this.unite_page != -1)
            {
                RoleData data1 = LocalUserData.GetInstance().roleDatas[this.unite_page];
                foreach (CardSoulUserData item in cardSoulList)
                {
                    if (data1.page == item.cardSoulData.page && item.go != null)
                    {
                        this.OnRefreshCardSoul(item, item.go);
                        break;
                    }
                }
            }

            this.unite_page = -1;
        }

        //---------------------卡魂初始化列表界面---------------------------
        private void RefreshCardSoulCallList(EQuality filter_quality = EQuality.eMax, ESuit filter_suit = ESuit.eMax)
        {
            // Lists souls that can be called now. In show-alone mode the filter button is hidden
            // only when the alone tab is 2.
            if (this.show_alone)
            {
                if (this.cur_tab_alone == 2)
                {
                    GetRoot().transform.Find("FiltrateBtn").gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                GetRoot().transform.Find("FiltrateBtn").gameObject.SetActiveRecursively(true);
            }

            string itemPrefabFileName = string.Empty;
            int quality = 0;
            int suits;

            List<RoleData> actedRole = new List<RoleData>();
            Formula_cs.GetAllCardSoulListInfo(ref actedRole);

            // cardSoulList is rebuilt by the refresh callbacks, so it is cleared before items are
            // added.
            cardSoulList.Clear();
            int real_index = 0;
            foreach (global::Welvavex.Logic.UData.RoleData item in actedRole)
            {
                // index counts every callable soul, including ones already owned or filtered out.
                // With three callable souls, one already owned, index grows by 3 while two items
                // are added.
                if (!Formula_cs.CardCoundBeCalled(item))
                {
                    continue;
                }
                index++;

                if (item.cardListData.has_card == 1)
                {
                    continue;
                }

                CardSoulUserData data = new CardSoulUserData();
                data.cardSoulData = item;
                quality = item.cardListData.quality;
                suits = item.cardInfoData.suits;
                if (filter_quality != EQuality.eMax && quality != (int)filter_quality)
                {
                    continue;
                }
                if (filter_suit != ESuit.eMax && suits != (int)filter_suit)
                {
                    continue;
                }

                itemPrefabFileName = RoleListFrame.prefab_SoulPath;

                // real_index numbers only the items actually added. OnRefreshCardSoulCall copies
                // it into Guide_CallHero.CALL_HERO_INDEX, so the last callable item drawn sets the
                // value.
                real_index++;
                data.i = real_index;
                AddItem(itemPrefabFileName, data, this.OnRefreshCardSoulCall);
            }
        }

        /// <summary>
        /// The counterpart of RefreshCardSoulCallList: it lists unowned souls that cannot be called
        /// yet, then every zero-soul card from GetZeroSoulCards. Zero-soul cards are not filtered
        /// by quality or suit.
        /// </summary>
        private void RefreshCardSoulList(EQuality filter_quality = EQuality.eMax, ESuit filter_suit = ESuit.eMax)
        {
            if (this.show_alone)
            {
                if (this.cur_tab_alone == 2)
                {
                    GetRoot().transform.Find("FiltrateBtn").gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                GetRoot().transform.Find("FiltrateBtn").gameObject.SetActiveRecursively(true);
            }

            string itemPrefabFileName = string.Empty;
            int quality = 0;
            int suits;

            List<RoleData> actedRole = new List<RoleData>();
            List<CardZeroSoulUserData> zeroList = new List<CardZeroSoulUserData>();
            Formula_cs.GetAllCardSoulListInfo(ref actedRole);
            Formula_cs.GetZeroSoulCards(ref zeroList, actedRole);

            cardSoulList.Clear();
            int real_index = 0;
            foreach (global::Welvavex.Logic.UData.RoleData item in actedRole)
            {
                // Callable souls are skipped here because RefreshCardSoulCallList already lists
                // them in the base layout.
                if (Formula_cs.CardCoundBeCalled(item))
                {
                    continue;
                }

                if (item.cardListData.has_card == 1)
                {
                    continue;
                }

                CardSoulUserData data = new CardSoulUserData();
                data.cardSoulData = item;
                quality = item.cardListData.quality;
                suits = item.cardInfoData.suits;
                if (filter_quality != EQuality.eMax && quality != (int)filter_quality)
                {
                    continue;
                }
                if (filter_suit != ESuit.eMax && suits != (int)filter_suit)
                {
                    continue;
                }

                real_index++;

                itemPrefabFileName = RoleListFrame.prefab_SoulPath;
                data.i = real_index;
                AddItem(itemPrefabFileName, data, this.OnRefreshCardSoul);
            }
            foreach (CardZeroSoulUserData item in zeroList)
            {
                itemPrefabFileName = RoleListFrame.prefab_SoulPath;
                AddItem(itemPrefabFileName, item, this.OnRefreshZeroCardSoul);
            }

            // Dispatched after every build, including filtered rebuilds, and picked up by this
            // frame's own NewbieSoulListLoaded listener.
            EventSystem.Instance().DispatchEvent("NewbieSoulListLoaded", null);
        }

        /// <summary>
        /// Forwards the EventSystem event to the IEventFactory event channel as an
        /// Event_NewbieSoulListLoaded.
        /// </summary>
        void NewbieSoulListLoaded(EventBase __event)
        {
            Event_NewbieSoulListLoaded evt = new Event_NewbieSoulListLoaded();
            IEventFactory.GetInstance().SendEvent(evt);
        }

        //--------------只显示卡魂界面------------------------
        public void AddCardSoul(string itemPrefabFile, global::GridContentUserData data, global::UIGridContent.RefreshContentCallback callback)
        {
            base.AddItem(itemPrefabFile, data, callback);
        }

        /// <summary>
        /// Draws a card the player has no souls for. It is lifted half a cell, and its button opens
        /// drop info for the soul id. It shows 0 against the souls needed and hides all selection
        /// controls.
        /// </summary>
        void OnRefreshZeroCardSoul(global::GridContentUserData userData, GameObject itemGo)
        {
            this.SetPos(itemGo, 2);
            CardZeroSoulUserData data = userData as CardZeroSoulUserData;
            data.go = itemGo;
            BtnMonoHandler btn = itemGo.GetComponent("BtnMonoHandler") as BtnMonoHandler;
            btn.EventMsg = data._data.card_soul_id.ToString();
            btn.eventID = GUIFrameEventID.eClickZeroSoulCard;

            cardIcon icon = itemGo.GetComponent("cardIcon") as cardIcon;

            icon.army_name.text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(data._data.name);
            int suits = data._data.suits;
            icon.suit_icon_Up.spriteName = Welvavex.Logic.UData.CardUtils.ConvertSuits4id(suits);
            icon.suitnum_level_Num.text = Formula_cs.ConvertCardNumber(data._data.num);
            icon.Portrait.textureFileName = RoleListFrame.textures_Potrait + Formula_cs.GetRoleInfo(data._data.hero_id).icon_name + "_L";

            string spriteName = string.Empty;
            // Suits 1 to 4 map to a gray suit sprite; any other suit leaves the sprite name empty.
            // The same mapping appears in OnRefreshCardSoulCall and OnRefreshCardSoul and has to
            // be changed in all three places.
            if (suits == 1)
            {
                spriteName = "dimond_gray";
            }
            else if (suits == 2)
            {
                spriteName = "club_gray";
            }
            else if (suits == 3)
            {
                spriteName = "heart_gray";
            }
            else if (suits == 4)
            {
                spriteName = "spade_gray";
            }
            Transform go = itemGo.transform.FindChild("Card/level_icon");
            if (null != go)
            {
                go.gameObject.GetComponent<UISprite>().spriteName = spriteName;
            }
            int soul_num = 0;
            int soul_need = Formula_cs.SoulNeedForCall(data._data.card_id, data._data.star);

            icon.title_soul_num.text = soul_num.ToString() + " / " + soul_need.ToString();

            icon.SelectMask.SetActive(false);
            icon.ButtonMinus.SetActive(false);
            icon.ButtonPlus.SetActive(false);
            icon.select_num.enabled = false;
            icon.select_num_x.enabled = false;
            icon.card_under.SetActive(false);
        }

        /// <summary>
        /// Unlike the other two soul callbacks, this one does not call SetPos. The button first
        /// targets soul selection with the soul's id; a callable soul is switched to eCallCard with
        /// its page, and is recorded in cardSoulList with its GameObject for updataUIbySucceed.
        /// </summary>
        void OnRefreshCardSoulCall(global::GridContentUserData userData, GameObject itemGo)
        {
            CardSoulUserData data = userData as CardSoulUserData;
            BtnMonoHandler btn = itemGo.GetComponent("BtnMonoHandler") as BtnMonoHandler;

            btn.EventMsg = data.cardSoulData.cardListData.id.ToString();
            btn.eventID = GUIFrameEventID.eCardSoulSelect;

            itemGo.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(data.cardSoulData.roleHeroInfo.role_name);
            int suits = data.cardSoulData.cardInfoData.suits;
            itemGo.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = Welvavex.Logic.UData.CardUtils.ConvertSuits4id(suits);
            itemGo.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.cardSoulData.cardInfoData.number);
            itemGo.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = RoleListFrame.textures_Potrait + data.cardSoulData.roleHeroInfo.icon_name + "_L";

            string spriteName = string.Empty;
            if (suits == 1)
            {
                spriteName = "dimond_gray";
            }
            else if (suits == 2)
            {
                spriteName = "club_gray";
            }
            else if (suits == 3)
            {
                spriteName = "heart_gray";
            }
            else if (suits == 4)
            {
                spriteName = "spade_gray";
            }

            Transform go = itemGo.transform.FindChild("Card/level_icon");
            if (null != go)
            {
                go.gameObject.GetComponent<UISprite>().spriteName = spriteName;
            }

            int page = 0;
            page = data.cardSoulData.page;

            if (Formula_cs.CardCoundBeCalled(data.cardSoulData))
            {
                itemGo.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(true);
                itemGo.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetTextByAlias("card_can_summon");
                itemGo.transform.FindChild("title/flag").gameObject.SetActive(true);
                btn.EventMsg = page.ToString();
                btn.eventID = GUIFrameEventID.eCallCard;
                data.go = itemGo;
                cardSoulList.Add(data);

                // Tells the hero call guide which numbered item to point at; see real_index in
                // RefreshCardSoulCallList.
                Guide_CallHero.CALL_HERO_INDEX = data.i;

                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSoul2Hero, null, itemGo.transform.FindChild("RemindRoot").gameObject, false) ;
            }


            int soul_num = data.cardSoulData.cardListData.soul_num;
            int soul_need = Formula_cs.SoulNeedForCall(data.cardSoulData.cardListData.card_id, data.cardSoulData.cardListData.star);

            itemGo.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>().text = soul_num.ToString() + " / " + soul_need.ToString();
            UISlider sli = itemGo.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
            // The bar fills as owned over needed souls: 30 of 50 gives 0.6. A soul_need of 0 makes
            // the float division give infinity, or NaN when both are 0.
            sli.sliderValue = (float)soul_num / (float)soul_need;

            itemGo.transform.FindChild("card_under").gameObject.SetActiveRecursively(false);
        }

        /// <summary>
        /// Also reached from updataUIbySucceed for souls drawn as callable. That is why the owned
        /// and callable branches exist even though RefreshCardSoulList adds only souls that are
        /// neither.
        /// </summary>
        void OnRefreshCardSoul(global::GridContentUserData userData, GameObject itemGo)
        {
            this.SetPos(itemGo, 2);

            CardSoulUserData data = userData as CardSoulUserData;
            BtnMonoHandler btn = itemGo.GetComponent("BtnMonoHandler") as BtnMonoHandler;

            btn.EventMsg = data.cardSoulData.cardListData.id.ToString();
            btn.eventID = GUIFrameEventID.eCardSoulSelect;

            itemGo.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(data.cardSoulData.roleHeroInfo.role_name);
            int suits = data.cardSoulData.cardInfoData.suits;
            itemGo.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = Welvavex.Logic.UData.CardUtils.ConvertSuits4id(suits);
            itemGo.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.cardSoulData.cardInfoData.number);
            itemGo.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = RoleListFrame.textures_Potrait + data.cardSoulData.roleHeroInfo.icon_name + "_L";

            string spriteName = string.Empty;
            if (suits == 1)
            {
                spriteName = "dimond_gray";
            }
            else if (suits == 2)
            {
                spriteName = "club_gray";
            }
            else if (suits == 3)
            {
                spriteName = "heart_gray";
            }
            else if (suits == 4)
            {
                spriteName = "spade_gray";
            }

            Transform go = itemGo.transform.FindChild("Card/level_icon");
            if (null != go)
            {
                go.gameObject.GetComponent<UISprite>().spriteName = spriteName;
            }

            int page = 0;
            page = data.cardSoulData.page;

            // An owned card shows just its soul count, with no "/ need", and the progress bar is
            // left untouched.
            if (data.cardSoulData.cardListData.has_card == 1)
            {
                itemGo.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(true);
                itemGo.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetTextByAlias("card_has_card");
                itemGo.transform.FindChild("title/flag").gameObject.SetActive(true);

                int soul_num2 = data.cardSoulData.cardListData.soul_num;
                itemGo.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>().text = soul_num2.ToString();
            }
            else
            {
                if (Formula_cs.CardCoundBeCalled(data.cardSoulData))
                {
                    itemGo.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(true);
                    itemGo.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetTextByAlias("card_can_summon");
                    itemGo.transform.FindChild("title/flag").gameObject.SetActive(true);
                    btn.EventMsg = page.ToString();
                    btn.eventID = GUIFrameEventID.eCallCard;
                    data.go = itemGo;
                    cardSoulList.Add(data);

                    Guide_CallHero.CALL_HERO_INDEX = data.i;
                }
                else
                {
                    itemGo.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(false);
                }

                int soul_num = data.cardSoulData.cardListData.soul_num;
                int soul_need = Formula_cs.SoulNeedForCall(data.cardSoulData.cardListData.card_id, data.cardSoulData.cardListData.star);
                UISlider sli = itemGo.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
                sli.sliderValue = (float)soul_num / (float)soul_need;

                itemGo.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>().text = soul_num.ToString() + " / " + soul_need.ToString();
            }

            // In show-alone tab 2, a selected soul shows the minus and plus buttons and its chosen
            // count, and a tap on the card adds one. An unselected soul's tap goes to
            // OnShowAddSubBtn. Outside show-alone mode the controls are hidden; in show-alone mode
            // with another tab they are left as they were.
            if (show_alone)
            {
                if (cur_tab_alone == 2)
                {
                    if (userData.selected)
                    {
                        itemGo.transform.FindChild("ButtonMinus").gameObject.SetActiveRecursively(true);
                        itemGo.transform.FindChild("ButtonPlus").gameObject.SetActiveRecursively(true);
                        itemGo.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = true;
                        itemGo.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().text = data.soulNum.ToString();
                        itemGo.transform.FindChild("title/select_num_x").gameObject.GetComponent<UILabel>().enabled = true;
                        BtnMonoHandler btnmin = itemGo.transform.FindChild("ButtonMinus").gameObject.GetComponent("BtnMonoHandler") as BtnMonoHandler;
                        btnmin.eventID = GUIFrameEventID.eSubSoulNum;
                        BtnMonoHandler btnplus = itemGo.transform.FindChild("ButtonPlus").gameObject.GetComponent("BtnMonoHandler") as BtnMonoHandler;
                        btnplus.eventID = GUIFrameEventID.eAddSoulNum;
                        btn.eventID = GUIFrameEventID.eAddSoulNum;
                    }
                    else
                    {
                        itemGo.transform.FindChild("ButtonMinus").gameObject.SetActiveRecursively(false);
                        itemGo.transform.FindChild("ButtonPlus").gameObject.SetActiveRecursively(false);
                        itemGo.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = false;
                        itemGo.transform.FindChild("title/select_num_x").gameObject.GetComponent<UILabel>().enabled = false;
                        btn.eventID = GUIFrameEventID.eShowAddSubBtn;
                    }
                }
            }
            else
            {
                itemGo.transform.FindChild("ButtonMinus").gameObject.SetActiveRecursively(false);
                itemGo.transform.FindChild("ButtonPlus").gameObject.SetActiveRecursively(false);
                itemGo.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = false;
                itemGo.transform.FindChild("title/select_num_x").gameObject.GetComponent<UILabel>().enabled = false;
            }

            itemGo.transform.FindChild("card_under").gameObject.SetActiveRecursively(false);
        }

        /// <summary>
        /// The filter button is always hidden on this tab, and the two filter parameters are not
        /// applied. Soldier cards with num 0 are skipped, and AddSoldierCard bypasses onAddItemCB.
        /// </summary>
        private void RefreshSoldierCardList(EQuality filter_quality = EQuality.eMax, ESuit filter_suit = ESuit.eMax)
        {
            GetRoot().transform.Find("FiltrateBtn").gameObject.SetActiveRecursively(false);
            string itemPrefabFileName = RoleListFrame.prefab_SoldierCardPath;

            List<SoldierCardData> actedRole = new List<SoldierCardData>();
            Formula_cs.GatAllSoldierCardListInfo(ref actedRole);

            foreach (global::Welvavex.Logic.UData.SoldierCardData item in actedRole)
            {
                SoldierCardUserData data = new SoldierCardUserData();
                data.soldierCardData = item;
                if (data.soldierCardData.num == 0)
                {
                    continue;
                }
                AddSoldierCard(itemPrefabFileName, data, this.OnRefreshSoldierCard);
            }
        }

        public void AddSoldierCard(string itemPrefabFile, global::GridContentUserData data, global::UIGridContent.RefreshContentCallback callback)
        {
            base.AddItem(itemPrefabFile, data, callback);
        }

        /// <summary>
        /// The button message carries the soldier id from GetSoldierId, and fight_text shows how
        /// many of that soldier card the player owns.
        /// </summary>
        void OnRefreshSoldierCard(global::GridContentUserData userData, GameObject itemGo)
        {
            SoldierCardUserData data = userData as SoldierCardUserData;
            BtnMonoHandler btn = itemGo.GetComponent("BtnMonoHandler") as BtnMonoHandler;
            btn.eventID = GUIFrameEventID.eSelectedSoldierCard;
            btn.EventMsg = Formula_cs.GetSoldierId(data.soldierCardData.id).ToString();

            itemGo.transform.FindChild("army_name").gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(Formula_cs.GetRoleInfo(data.soldierCardData.id).role_name);
            itemGo.transform.FindChild("fight_text").gameObject.GetComponent<UILabel>().text = data.soldierCardData.num.ToString();
            (itemGo.transform.FindChild("Portrait").gameObject.GetComponent("UITextureWrap") as UITextureWrap).textureFileName = Welvavex.Logic.UI.Frame.UtilForFrame.GetSoldierHeadIconByIconName(Formula_cs.GetRoleInfo(data.soldierCardData.id).icon_name);
        }

        /// <summary>
        /// An empty message is asserted and ignored. Otherwise it is parsed as an id and shown in
        /// the drop info popup.
        /// </summary>
        void OnSoldierCardSelected(GameObject go, UnityEngine.Object obj, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                Logger.Assert(false, "clickSoldierCard eventMsg : " + command + " wrong word!");
                return;
            }

            int soulera_role_heroinfo_id = int.Parse(command);

            CardDropInfoFrame frame = (CardDropInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.framePopupCardDropInfo);
            frame.SetDropInfo(soulera_role_heroinfo_id);

            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.framePopupCardDropInfo, true);
        }

        /// <summary>
        /// Expects BannerBtn{i} under Banner with a TabSelectedMono on it. The title follows only a
        /// tab being enabled, and only when that tab has text.
        /// </summary>
        private void ChangeTabStatus(int i, bool enable)
        {
            Transform tf = GetRoot().transform.FindChild("Banner/BannerBtn" + i.ToString());
            TabSelectedMono tit = tf.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
            tit.Selected(enable, true, false);

            if (enable)
            {
                string tabText = tit.GetTabText();
                if (null != tabText)
                {
                    SetTitleText(tabText);
                }
            }
        }

        /// <summary>
        /// Returns quietly without a root, and asserts when the title label path is missing.
        /// </summary>
        private void SetTitleText(string tabText)
        {
            if (null == GetRoot())
            {
                return;
            }

            Transform titleName = GetRoot().transform.FindChild(listTitlePath);
            if (null == titleName)
            {
                Logger.Assert(false, "tabTextTran is Null!");
                return;
            }

            UILabel tit = titleName.GetComponent(typeof(UILabel)) as UILabel;
            if (null != tit)
            {
                tit.text = tabText;
            }
        }

        /// <summary>
        /// Highlights tab 1 and sets cur_tab to 1, but does not rebuild the list.
        /// </summary>
        void Reset()
        {
            this.cur_tab = 1;
            ChangeTabStatus(1, true);
            ChangeTabStatus(2, false);
            ChangeTabStatus(3, false);
        }

        /// <summary>
        /// Highlights exactly one of banner buttons 1 to 3. An index outside that range turns all
        /// three off.
        /// </summary>
        private void ChangeTabStatus(int index)
        {
            for (int i = 1; i <= 3; ++i)
            {
                if (i == index)
                {
                    ChangeTabStatus(i, true);
                }
                else
                {
                    ChangeTabStatus(i, false);
                }
            }
        }

        /// <summary>
        /// Handles the first tap on an unselected soul in show-alone tab 2; the sender is the card
        /// root, so its data sits on the parent. Souls with no soul_num are ignored, and the
        /// selection limit is checked as in MultiSelect. The card then shows its count controls,
        /// and its own button switches to adding one soul.
        /// </summary>
        void OnShowAddSubBtn(GameObject go, UnityEngine.Object obj, string command)
        {
            UIGridContent content = (UIGridContent)go.transform.parent.GetComponent("UIGridContent");

            if (content == null || (CardSoulUserData)content.userData == null || 0 >= ((CardSoulUserData)content.userData).cardSoulData.cardListData.soul_num)
            {
                return;
            }

            if (!content.userData.selected && this.mMaxNumOfSelected > 0 && this.mNumOfSelected + 1 >= this.mMaxNumOfSelected)
            {
                if (this.onOverMaxNumSelectedCB != null)
                {
                    this.onOverMaxNumSelectedCB(this.mMaxNumOfSelected);
                }

                return;
            }

            go.transform.FindChild("ButtonMinus").gameObject.SetActiveRecursively(true);
            go.transform.FindChild("ButtonPlus").gameObject.SetActiveRecursively(true);
            go.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = true;
            go.transform.FindChild("title/select_num_x").gameObject.GetComponent<UILabel>().enabled = true;
            BtnMonoHandler btnmin = go.transform.FindChild("ButtonMinus").gameObject.GetComponent("BtnMonoHandler") as BtnMonoHandler;
            btnmin.eventID = GUIFrameEventID.eSubSoulNum;
            BtnMonoHandler btnplus = go.transform.FindChild("ButtonPlus").gameObject.GetComponent("BtnMonoHandler") as BtnMonoHandler;
            btnplus.eventID = GUIFrameEventID.eAddSoulNum;

            BtnMonoHandler btn = go.gameObject.GetComponent("BtnMonoHandler") as BtnMonoHandler;
            btn.eventID = GUIFrameEventID.eAddSoulNum;
            go.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(true);
            // The mask text comes from a numeric text id.
            go.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(70004);

            content.userData.selected = true;

            // FreshSelectedContent returns true when an entry with the same card id is already in
            // selected. The soul is appended only otherwise, so a soul is never listed twice.
            if (!FreshSelectedContent((CardSoulUserData)content.userData))
            {
                selected.Add(content.userData);
            }

            // The loop simply counts selected, so mNumOfSelected equals selected.Count afterwards.
            int numSelected = 0;
            foreach (global::GridContentUserData item in selected)
            {
                ++numSelected;
            }
            this.mNumOfSelected = numSelected;
        }

        /// <summary>
        /// The sender is either the card root, whose name matches soulPath, or its plus button; the
        /// data sits on the root's parent in both cases. The count stops at the soul_num owned:
        /// with 3 owned and 3 chosen, the tap changes nothing.
        /// </summary>
        void OnAddSoulNum(GameObject go, UnityEngine.Object obj, string command)
        {
            UIGridContent content;
            if (go.name.Equals(soulPath))
            {
                content = (UIGridContent)go.transform.parent.GetComponent("UIGridContent");
            }
            else
            {
                content = (UIGridContent)go.transform.parent.parent.GetComponent("UIGridContent");
            }
            CardSoulUserData data = (CardSoulUserData)content.userData;

            if (data.soulNum < data.cardSoulData.cardListData.soul_num)
            {
                data.soulNum++;
                if (go.name.Equals(soulPath))
                {
                    go.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().text = data.soulNum.ToString();
                }
                else
                {
                    go.transform.parent.FindChild("title/select_num").gameObject.GetComponent<UILabel>().text = data.soulNum.ToString();
                }
            }

            // Copies the new count into the matching entry of selected.
            FreshSelectedContent(data);
        }

        /// <summary>
        /// Finds entries in selected with the same cardListData.id and copies soulNum into them;
        /// returns whether any was found. The explicit cast expects selected to hold only soul data
        /// while the soul handlers run; the null check only skips null entries.
        /// </summary>
        bool FreshSelectedContent(CardSoulUserData aSoulData)
        {
            if (aSoulData == null)
            {
                return false;
            }

            bool bInSelectedList = false;
            CardSoulUserData uservalue = null;
            foreach (global::GridContentUserData item in selected)
            {
                uservalue = (CardSoulUserData)item;
                if (uservalue == null)
                {
                    continue;
                }

                if (uservalue.cardSoulData.cardListData.id == aSoulData.cardSoulData.cardListData.id)
                {
                    bInSelectedList = true;

                    // 刷新已经选中的内容
                    uservalue.soulNum = aSoulData.soulNum;
                }
            }

            return bInSelectedList;
        }

        /// <summary>
        /// The sender is the minus button, so the data sits two levels up. One tap moves 1 to 0 and
        /// keeps the soul selected showing "0". The next tap goes to -1, which is clamped to 0 and
        /// deselects the soul: it is removed from selected, the count controls are hidden, and the
        /// card button goes back to OnShowAddSubBtn.
        /// </summary>
        void OnSubSoulNum(GameObject go, UnityEngine.Object obj, string command)
        {
            UIGridContent content = (UIGridContent)go.transform.parent.parent.GetComponent("UIGridContent");
            CardSoulUserData data = (CardSoulUserData)content.userData;
            data.soulNum--;
            if (data.soulNum < 0)
            {
                data.soulNum = 0;

                content.userData.selected = false;
                selected.Remove(content.userData);

                int numSelected = 0;
                foreach (global::GridContentUserData item in selected)
                {
                    ++numSelected;
                }
                this.mNumOfSelected = numSelected;

                go.transform.parent.FindChild("ButtonMinus").gameObject.SetActiveRecursively(false);
                go.transform.parent.FindChild("ButtonPlus").gameObject.SetActiveRecursively(false);
                go.transform.parent.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = false;
                go.transform.parent.FindChild("title/select_num_x").gameObject.GetComponent<UILabel>().enabled = false;
                BtnMonoHandler btnmin = go.transform.parent.FindChild("ButtonMinus").gameObject.GetComponent("BtnMonoHandler") as BtnMonoHandler;
                btnmin.eventID = (int)GUIFrameEventID.eNone;
                BtnMonoHandler btnplus = go.transform.parent.FindChild("ButtonPlus").gameObject.GetComponent("BtnMonoHandler") as BtnMonoHandler;
                btnplus.eventID = (int)GUIFrameEventID.eNone;

                BtnMonoHandler btn = go.transform.parent.gameObject.GetComponent("BtnMonoHandler") as BtnMonoHandler;
                btn.eventID = GUIFrameEventID.eShowAddSubBtn;

                // The mask goes back to the "has card" state for owned cards, and is hidden
                // otherwise.
                if (data.cardSoulData.cardListData.has_card == 1)
                {
                    go.transform.parent.FindChild("SelectMask").gameObject.SetActiveRecursively(true);
                    go.transform.parent.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetTextByAlias("card_has_card");
                }
                else
                {
                    go.transform.parent.FindChild("SelectMask").gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                go.transform.parent.FindChild("title/select_num").gameObject.GetComponent<UILabel>().text = data.soulNum.ToString();
            }

            FreshSelectedContent(data);
        }

        /// <summary>
        /// Changes only the counter; selected and the item flags stay as they are.
        /// </summary>
        public void ResetNumSelected(int i = 0)
        {
            mNumOfSelected = i;
        }

        /// <summary>
        /// Switching the colliders blocks or allows taps on the back and close buttons without
        /// hiding them.
        /// </summary>
        public void EnableCardListBtn(bool b)
        {
            GetRoot().transform.Find(BTN_BACK).gameObject.GetComponent<BoxCollider>().enabled = b;
            GetRoot().transform.Find(BTN_CLOSE).gameObject.GetComponent<BoxCollider>().enabled = b;
        }

        public void EnableCardListOkBtn(bool enable)
        {
        }

        /// <summary>
        /// 0 means no limit; see maxNumOfSelected for how the limit is compared.
        /// </summary>
        protected int mMaxNumOfSelected;

        /// <summary>
        /// Recomputed from selected by MultiSelect, OnShowAddSubBtn and OnSubSoulNum, and reset by
        /// ClearSelected and ResetNumSelected.
        /// </summary>
        protected int mNumOfSelected;

        /// <summary>
        /// Public and shared: it is passed by reference to onSelectFinishCB, and items stay in it
        /// until ClearSelected, OnBack or a deselect removes them.
        /// </summary>
        public List<GridContentUserData> selected = new List<GridContentUserData>();
        public OnBackCB onBackCB;
        public OnCloseCB onCloseCB;
        public OnSelectFinish onSelectFinishCB;
        public OnRefreshItemCB onRefreshItemCB;
        public OnAddItemCB onAddItemCB;
        public OnSelectItemCheckCB onSelectItemCheckCB;
        public OnOverMaxNumSelectedCB onOverMaxNumSelectedCB;

        /// <summary>
        /// A field holding the frame's layout mode, not a method. ChangeItemList checks it for
        /// eRoleListBase, and OnDeactive resets it.
        /// </summary>
        public EFrameState GetID;


        /// <summary>
        /// Stays eMax until FixSortType chooses a value for the current tab.
        /// </summary>
        private ESortType mSortType = ESortType.eMax;
        private ETabIDx mShowTabAloneIdx = ETabIDx.eMax;

        /// <summary>
        /// Both start at -1, unlike cur_tab, which starts at 1; the two tab scales are kept
        /// independently.
        /// </summary>
        private int mCurTab = -1;
        private int lastTab = -1;

        /// <summary>
        /// Child path of the label that SetTitleText writes the tab text into.
        /// </summary>
        private string listTitlePath = "Tittle/followTabLabel";

        /// <summary>
        /// One-based current tab (1 cards, 2 souls, 3 soldier cards), used by ChangeItemList, the
        /// filters and ResetTab.
        /// </summary>
        public int cur_tab = 1;

        public OnSortItemCB onSortItemCB;

        /// <summary>
        /// When true, tab 1 starts with a take-off item. Reset to false on deactivation.
        /// </summary>
        public bool isDown = false;

        /// <summary>
        /// Running count of callable souls plus owned cards on tab 1, used by RefHeroAndCard to pad
        /// the last row; reset by ChangeItemList(1).
        /// </summary>
        private int index = 0;

        /// <summary>
        /// The item, and its GameObject, waiting for NotifyUncertainItem after onSelectItemCheckCB
        /// returned eUnCertain.
        /// </summary>
        private GridContentUserData currentUncertainItem;
        private GameObject currentUncertainGo;

        /// <summary>
        /// Single-tab mode flag and its one-based tab, set by EnableShowAlone and cleared by
        /// DisenableShowAlone.
        /// </summary>
        private bool show_alone = false;
        protected int cur_tab_alone = 0;

        /// <summary>
        /// Page of the hero being called, or -1 when no call is pending.
        /// </summary>
        private int unite_page = -1;

        /// <summary>
        /// Callable soul entries with their GameObjects, filled during drawing and searched by
        /// updataUIbySucceed.
        /// </summary>
        List<CardSoulUserData> cardSoulList = new List<CardSoulUserData>();
    }
}

/*
 * Drives a tabbed card screen. The base class loads a prefab asynchronously, turns tab
 * registrations into content objects on activation, and switches tabs on tab-change events; it
 * keeps the current and previous index so the old content is disabled and the new one enabled. The
 * derived class registers four role tabs, gates three of them behind feature unlocks, and pages
 * through a role list with left and right arrows, skipping entries without a card. Each page
 * change rebinds the hero labels, stars, skill and remind markers, reloads the 3D model and passes
 * the page to the active tab's frame. Handlers subscribed in OnActive are removed again in
 * OnDeactive.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using System.Collections.Generic;
using Welvavex.Base.Res;
using UnityEngine;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Base.Db;
using static Welvavex.Base.Db.card_list;
using static Welvavex.Base.Db.skill_active_info;
using Welvavex.Base.MLan;
using System;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Frame
    /// </summary>
    public class TabFrameBase : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Widget set for the frame, taken from TabWidgetFact against the root in initWidget; it
        /// stays null until OnActive has run.
        /// </summary>
        protected TabWidgets widgets;
        /// <summary>
        /// Content for curIndex. ReFresh only reassigns it when the index has an entry in tabs, so
        /// an unknown index leaves the previous reference in place.
        /// </summary>
        protected TabContentBase curTab;
        protected TabContentBase lastTab;
        protected string prefabFileName = string.Empty;
        /// <summary>
        /// Content objects keyed by tab index, built from tabIDs by initContent and destroyed in
        /// OnDestroy.
        /// </summary>
        protected Dictionary<int, TabContentBase> tabs = new Dictionary<int, TabContentBase>();
        protected TabTagMgr tabTagMgr = new TabTagMgr();
        /// <summary>
        /// Pending registrations from AddTab, kept only until initContent turns them into entries
        /// in tabs.
        /// </summary>
        private Dictionary<int, GUIFrameID> tabIDs = new Dictionary<int, GUIFrameID>();
        /// <summary>
        /// -1 means no tab is selected. Any real index then differs from it, so the first ChangeTab
        /// always goes through.
        /// </summary>
        private int curIndex = -1;
        private int lastIndex = -1;
        public TabFrameBase(int _id)
            : base(_id)
        {

        }
        public override void OnInitOnce()
        {
            base.OnInitOnce();
            // Resetting both indexes makes the first ChangeTab after initialisation count as a
            // real change.
            curIndex = -1;
            lastIndex = -1;
        }
        public override bool OnIsReadyActive()
        {
            return base.OnIsReadyActive();
        }
        public override void OnActive()
        {
            base.OnActive();
            // Tab-change clicks arrive as a global GUI event; OnDeactive removes this handler
            // again.
            GUIEventMgr.funcs[(int)GUIEventType.OnTabChange] += OnChangeTabClick;
            initWidget();
            initTabTag();
            // Must run after initWidget and initTabTag, because content is built from the
            // registrations that AddTab placed in tabIDs.
            initContent();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is found by the method name "OnLoadAssetFinished", so renaming that
            // method would stop the root from ever being set.
            IResFact.Inst().LoadAssetAsync(prefabFileName, this, "OnLoadAssetFinished", true);
        }
        public override void OnDeactive()
        {
            // Disables the visible content and clears curIndex before the base deactivation and
            // before the handler is unsubscribed.
            DeactiveCur();
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIEventType.OnTabChange] -= OnChangeTabClick;
        }
        public override void OnRelease()
        {
            base.OnRelease();
            // Clears references and pending registrations only; the content objects in tabs are
            // kept until OnDestroy.
            ReleaseTab();
        }
        protected virtual void ReleaseTab()
        {
            curTab = null;
            lastTab = null;
            tabIDs.Clear();
            tabTagMgr.Release();
        }
        public override void OnDestroy()
        {
            // Every content object is destroyed before the map is cleared, and then the tag
            // manager and the shared widget factory are torn down.
            foreach (TabContentBase tab in tabs.Values)
            {
                tab.Destroy();
            }
            tabs.Clear();
            tabTagMgr.Destroy();
            TabWidgetFact.GetInstance().Destroy();
            base.OnDestroy();
        }
        public virtual void OnLoadAssetFinished(string name, AssetRef asset)
        {
            // Instantiates the loaded prefab and makes it the frame root, which later GetRoot
            // lookups depend on.
            GameObject prefab = InstantiateFrame(asset.Asset);
            // Takes a reference on the asset so it stays loaded while the instance is in use.
            asset.AddRef();//增加引用
            SetRoot(prefab);
        }
        protected virtual void initWidget()
        {
            // The widget set is bound to the current root, so the prefab must already be loaded
            // when OnActive runs.
            widgets = TabWidgetFact.GetInstance().GetDefaultWidget(GetRoot());
        }
        protected virtual void initContent()
        {
            // Keys of zero or below are skipped. tabIDs is cleared afterwards, so a later
            // activation adds nothing twice to tabs, where a repeated key would make
            // Dictionary.Add throw.
            if (null != tabIDs && 0 < tabIDs.Count)
            {
                foreach (KeyValuePair<int, GUIFrameID> pair in tabIDs)
                {
                    if (pair.Key > 0)
                    {
                        tabs.Add(pair.Key, new TabContentBase(pair.Value));
                    }
                }
                tabIDs.Clear();
            }
        }
        protected virtual void initTabTag()
        {
            // Points the tag manager at the loaded root and builds its lookup of tag objects.
            tabTagMgr.SetTagRoot(GetRoot());
            tabTagMgr.InitGoDic();
        }
        protected virtual void DeactiveCur()
        {
            if (curTab != null)
            {
                curTab.Enable(false);
                // Resetting curIndex means that reactivating on the same tab still counts as a
                // change in ChangeTab and enables the content again.
                curIndex = -1;
            }
        }
        /// <summary>
        /// 设置tab信息,新增所有tab
        /// </summary>
        public void AddTab(int _index, GUIFrameID tabFrameId, string tabStr)
        {
            // A repeated index is ignored, so the first registration for an index keeps both its
            // frame id and its tag text.
            if (false == tabIDs.ContainsKey(_index))
            {
                tabIDs.Add(_index, tabFrameId);
                tabTagMgr.Add(_index, tabStr);
            }
        }
        public void OnChangeTabClick(GameObject _go, UnityEngine.Object obj, string command)
        {
            // The event command carries the tab index as text; int.Parse throws on anything
            // non-numeric. For example, "3" selects tab 3.
            int nIndex = int.Parse(command);
            ChangeTab(nIndex);
        }
        protected virtual void ChangeTab(int _index)
        {
            // Clicking the tab that is already selected does nothing. Otherwise the old index
            // becomes lastIndex before the refresh.
            if (_index != curIndex)
            {
                lastIndex = curIndex;
                curIndex = _index;
                ReFresh();
            }
        }
        protected virtual void ReFresh()
        {
            // Both lookups are guarded, so an index missing from tabs keeps the previous content
            // reference instead of setting it to null.
            if (tabs.ContainsKey(curIndex))
            {
                curTab = tabs[curIndex];
            }
            if (tabs.ContainsKey(lastIndex))
            {
                lastTab = tabs[lastIndex];
            }
            //刷新
            tabTagMgr.ChangeTab(lastIndex, curIndex);
            // Tag visuals, then widgets, then content are refreshed in that order for every
            // accepted tab change.
            ReFreshTabWidget();
            ReFreshTabContent();
        }
        /// <summary>
        /// 刷新Tab信息，每次切换 标签时从默认刷新
        /// </summary>
        protected void ReFreshTabWidget()
        {
            if (widgets != null)
            {
                // Only when ReFreshSomething returns false does the full ReFreshAll run.
                if (!widgets.ReFreshSomething())//如果子类没刷新，刷新所有
                {
                    widgets.ReFreshAll();
                }
            }
        }
        protected virtual void ReFreshTabContent()
        {

            // The old content is disabled before the new one is enabled, so if both references
            // point to the same object it ends up enabled.
            if (lastTab != null)
            {
                lastTab.Enable(false);
            }
            if (curTab != null)
            {
                curTab.Enable(true);
            }
        }

        /// <summary>
        /// Asks the current content to redraw itself without switching tabs; OnArrow uses this
        /// after a page change.
        /// </summary>
        protected virtual void ReFreshContent()
        {
            if (curTab != null)
            {
                curTab.ReFresh();
            }
        }
    }

    /// <summary>
    /// tabFrame 基类 实现
    /// </summary>
    public class TabFrameBaseImpl : TabFrameBase
    {
        /// <summary>
        /// Text aliases for the tab labels, looked up through MLangMgr. OnInitOnce uses them out of
        /// array order: tab 1 takes entry 1, tab 2 takes entry 0, tabs 3 and 4 take entries 2 and
        /// 3.
        /// </summary>
        protected string[] tabStrId = { "general_status", "general_levelup", "legion_rank", "general_addstar" };

        protected const string prefab_3dRolepath = "Role/prefab/";

        /// <summary>
        /// Index into mRoleSrcList of the role currently shown; OnArrow moves it and
        /// GetSelectedFormId returns it plus one.
        /// </summary>
        protected int page;

        /// <summary>
        /// Tabs are only registered when this is 0 at OnInitOnce; OnActive also passes it to
        /// ChangeTab as the tab to open.
        /// </summary>
        protected int contentType;

        /// <summary>
        /// Role list set by the caller. OnLoadAssetFinished clears it, and mRoleSrcList falls back
        /// to the user's own roles while it is null or empty.
        /// </summary>
        public List<RoleData> roleSrcList;

        /// <summary>
        /// The last 3D model created, destroyed when the next one finishes loading.
        /// </summary>
        protected GameObject last3DroleObject;
        /// <summary>
        /// Quality effect object, passed by reference to UtilForFrame.MakeEffectByQuality so the
        /// helper can replace it.
        /// </summary>
        public GameObject effect_quality;

        #region bindTabContent
        public int Page
        {
            get { return page; }
            set { page = value; }
        }
        public int ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }
        public List<RoleData> mRoleSrcList
        {
            get
            {
                // A null or empty list falls back to LocalUserData roleDatas, so readers always
                // get the player's roles when no list has been assigned.
                if (null != roleSrcList && 0 < roleSrcList.Count)
                    return roleSrcList;
                else
                {
                    return LocalUserData.GetInstance().roleDatas;
                }
            }
            set
            {
                // Before storing, the setter logs the count and each entry's page as warnings.
                Logger.LogWarning(value.Count.ToString());
                foreach (RoleData rd in value)
                {
                    Logger.LogWarning("rd : " + rd.page.ToString());
                }
                roleSrcList = value;
            }
        }

        public RoleData GetRoleListRoleData(int index)
        {
            // A negative index asserts and yields null, and so does an empty source list.
            if (0 > index)
            {
                Logger.Assert(false," GetRoleListRoleData index is Wrong! index :" + index.ToString());
                return null;
            }

            if (null == mRoleSrcList || 0 >= mRoleSrcList.Count)
            {
                Logger.Assert(false," GetRoleListRoleData srcList has nothing!");
                return null;
            }
            //校正下index
            while(index >= mRoleSrcList.Count)
                index--; 
            return mRoleSrcList[index];
        }

        #endregion
        public TabFrameBaseImpl(int _id)
            : base(_id)
        {
            // Path of the prefab that OnLoadAsset loads for this frame.
            prefabFileName = "UI/Prefab/Layer_Background/NewOperateCard.prefab";
        }


        public override void OnInitOnce()
        {
            base.OnInitOnce();
            // Registers the four role tabs, with tab text taken from tabStrId. It also installs
            // MyWidgets as the shared widget set and a MyTabChange handler on the tag manager.
            if (contentType == 0)
            {
                AddTab(1, GUIFrameID.eLevelUpFrame, MLangMgr.Inst().GetTextByAlias(tabStrId[1]));
                AddTab(2, GUIFrameID.eAddSoldierFrame, MLangMgr.Inst().GetTextByAlias(tabStrId[0]));
                AddTab(3, GUIFrameID.eEvolveFrame, MLangMgr.Inst().GetTextByAlias(tabStrId[2]));
                AddTab(4, GUIFrameID.eAddStarFrame, MLangMgr.Inst().GetTextByAlias(tabStrId[3]));
                TabWidgetFact.GetInstance().Widgets = new MyWidgets();
                this.tabTagMgr.SetIChangeTab(new MyTabChange(GUIFrameID.eTabFrameBaseImple));

            }
            // The registration is made whatever the contentType; OnDestroy removes it.
            RemindJudge.GetInstance().RegisterRemindJudge_Attr();
        }

        public override void OnActive()
        {
            // The base activation must run first: it builds the tab content that ChangeTab below
            // looks up.
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIEventType.OnCardBack] += OnBack;
            GUIEventMgr.funcs[(int)GUIEventType.OnCardClose] += OnClose;
            GUIEventMgr.funcs[(int)GUIEventType.OnCardArrow] += OnArrow;
            GUIEventMgr.funcs[(int)GUIEventType.OnAdditSoliderClose] += OnCloseAddSoldier;
            
            GUIEventMgr.funcs[(int)GUIEventType.OnBuyGold] += UICommonUtil.OnBuyGold;
            // After a purchase, RefreshRes redraws the shared widgets.
            GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;
            // With fewer than two roles there is nowhere to page, so both arrow buttons are
            // disabled; ReFreshPage then sets each side more precisely.
            if (mRoleSrcList.Count < 2)
            {
                EnableArrow(false);
            }
            else
            {
                EnableArrow(true);
            }

            // Opens the requested tab, then binds the hero view and arrows for the current Page.
            // Locks are drawn last.
            ChangeTab(ContentType);
            RefreshSoldierInfo();
            ReFreshPage(Page, mRoleSrcList);

            ShowLock();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIEventType.OnCardBack] -= OnBack;
            GUIEventMgr.funcs[(int)GUIEventType.OnCardClose] -= OnClose;
            GUIEventMgr.funcs[(int)GUIEventType.OnCardArrow] -= OnArrow;
            GUIEventMgr.funcs[(int)GUIEventType.OnAdditSoliderClose] -= OnCloseAddSoldier;
            
            GUIEventMgr.funcs[(int)GUIEventType.OnBuyGold] -= UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
        }
        public override void OnRelease()
        {
            base.OnRelease();
        }
        public override void OnDestroy()
        {
            RemindJudge.GetInstance().UnRegisterRemindJudge_Attr();
            base.OnDestroy();
        }

        private void ShowLock()
        {
            // Passing false to UnlockNewFeature only checks the unlock state. Each locked feature
            // gets the lock sprite on its banner button (buttons 2, 3 and 4).
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroAddSoldier, false))
            {
                ShowLock("Tab/BannerBtn2/lock", true);
            }
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroEvolve, false))
            {
                ShowLock("Tab/BannerBtn3/lock", true);
            }
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroGrowStar, false))
            {
                ShowLock("Tab/BannerBtn4/lock", true);
            }
        }

        private void ShowLock(string lock_name,bool b)
        {
            GameObject root = GetRoot();
            // Finds the child by its path under the root and toggles its UISprite.
            root.transform.Find(lock_name).gameObject.GetComponent<UISprite>().enabled = b;
        }

        public TabContentBase CurTab
        {
            get { return curTab; }
        }
        protected override void ChangeTab(int _index)
        {

            // Tabs 2, 3 and 4 switch only once their feature is unlocked; if it is not, the method
            // returns and curIndex stays unchanged. Any other index goes straight to the base
            // switch.
            if (_index == 2)
            {
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroAddSoldier, true))
                {
                    return;
                }
            }
            else if (_index == 3)
            {
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroEvolve, true))
                {
                    return;
                }
            }
            else if (_index == 4)
            {
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroGrowStar, true))
                {
                    return;
                }
            }
            base.ChangeTab(_index);
        }

        protected virtual void ReFreshSrcList()
        {
        }

        public void RefreshSoldierInfo()
        {
            // Starts the async 3D model load for the current page, then rebinds the hero panel.
            Show3DRole();
            updataUI_Hero();
        }

        protected override void ReFreshTabContent()
        {
            // The tab's frame is cast to RoleAttribBaseFrame. Its Page is set before base enables
            // it, and the frame is linked back to this object right after.
            RoleAttribBaseFrame f = (RoleAttribBaseFrame)curTab.GetFrame();
            f.Page = page;
            base.ReFreshTabContent();
            f.SetTabBaseFrame(this);
            DisenableSoldierInfo();
            // The soldier gain preview is only computed when the frame asks for it through
            // mFreshSoldierPlus.
            if (f.mFreshSoldierPlus)
            {
                UpdateSoldierPlus();
            }
        }
        private void OnBack(GameObject go, UnityEngine.Object obj, string command)
        {
            // Lets the active tab's frame react first, then steps back to the previous frame.
            RoleAttribBaseFrame f = (RoleAttribBaseFrame)curTab.GetFrame();
            f.OnBack();
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            RoleAttribBaseFrame f = (RoleAttribBaseFrame)curTab.GetFrame();
            f.OnClose();
            // Notifies the active tab's frame, then calls the frame manager with false.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }
        private void EnableArrow(bool b)
        {
            // Both arrow UIButtons are looked up by fixed child paths under the root, and both are
            // set to the same enabled state.
            UIButton right_obj = GetRoot().transform.FindChild("AnchorR/right").gameObject.GetComponent(typeof(UIButton)) as UIButton;
            UIButton left_obj = GetRoot().transform.FindChild("AnchorL/left").gameObject.GetComponent(typeof(UIButton)) as UIButton;
            right_obj.isEnabled = b;
            left_obj.isEnabled = b;
        }
        protected virtual void OnArrow(GameObject go, UnityEngine.Object obj, string command)
        {
            int oldPage = page;
            // Commands other than "left" and "right" leave page unchanged, yet everything below
            // still refreshes.
            if (command.Equals("left"))
            {
                // page is passed by reference, so it moves straight to the nearest role that holds
                // a card, or stays put if there is none.
                GetNextPage(ref page, true, mRoleSrcList);
            }
            else if (command.Equals("right"))
            {
                GetNextPage(ref page, false, mRoleSrcList);
            }
            // Updates the arrow states for the new page, pushes the page to the tab frame and
            // tells it the page changed. It then redraws the tab content and the hero view.
            ReFreshPage(page, mRoleSrcList);
            RoleAttribBaseFrame f = (RoleAttribBaseFrame)curTab.GetFrame();
            f.Page = page;
            f.ChangePage();
            ReFreshContent();
            RefreshSoldierInfo();
        }

        /// <summary>
        /// Enables each arrow only if a card-holding role exists on that side. Example with 4 roles
        /// where entry 2 has no card and page is 1: the left probe reaches 0, so left is on; the
        /// right probe skips 2 and reaches 3, so right is on.
        /// </summary>
        public virtual void ReFreshPage(int aPage, List<RoleData> rdList)
        {
            int oldPage = aPage;
            // GetNextPage restores aPage when nothing is found, so aPage equal to oldPage means
            // there is no role to the left.
            GetNextPage(ref aPage, true, rdList);
            if ((0 >= oldPage) || (aPage == oldPage))
            {
                EnableArrowBtn(false, true);
            }
            else
            {
                EnableArrowBtn(true, true);
                // aPage is reset here so the right probe below starts from the original page.
                aPage = oldPage;
            }
            GetNextPage(ref aPage, false, rdList);
            // The page at or past the last index cannot move right; otherwise an unchanged probe
            // result means no card-holding role lies to the right.
            if (rdList.Count - 1 <= oldPage || aPage == oldPage)
            {
                EnableArrowBtn(false, false);
            }
            else
            {
                EnableArrowBtn(true, false);
                aPage = oldPage;
            }
        }
        public void EnableArrowBtn(bool enable, bool left)
        {
            if (left)
            {
                UtilForFrame.EnableButtonGo(enable, GetRoot(), "AnchorL/left");
            }
            else
            {
                UtilForFrame.EnableButtonGo(enable, GetRoot(), "AnchorR/right");
            }
        }

        /// <param name="toLeft">  if toLeft set page-1 ，other is +1</param>
        public void GetNextPage(ref int aPage, bool toLeft, List<RoleData> rdList)
        {
            // Steps by -1 or +1 until it finds a non-null entry whose has_card is not 0. Leaving
            // the list restores the original value. Example: 3 roles, page 2, moving right gives
            // 3, which is past the end, so page stays 2.
            int oldPage = aPage;
            int c = 1;
            if (toLeft)
                c = -1;
            do
            {
                aPage += c;
                if (aPage > rdList.Count - 1)
                {
                    aPage = oldPage;
                    return;
                }
                if (0 > aPage)
                {
                    aPage = oldPage;
                    return;
                }
            }
            while (null == rdList[aPage] || 0 == rdList[aPage].cardListData.has_card);
        }

        public virtual void EnhanceProperty(RoleData rd, ref card_list_data cData, ref card_list_data diffCData)
        {
            // Computes the role's card values and the ring skill's contribution from them. The
            // contribution is then applied to cData with both flag values of
            // ProCardListBattleProperty.
            card_list_data tempData = new card_list_data();
            card_list_data tempDataModPlus = new card_list_data();
            Formula_cs.GetRoleDataCardListValue(rd, ref tempData);
            Formula_cs.GetRingSkillProResult(tempData, ref tempDataModPlus);
            // When no target is passed in, a new one is created and seeded with the base values
            // first, so the caller's reference now points to it.
            if (null == cData)
            {
                cData = new card_list_data();
                Formula_cs.ProCardListBattleProperty(cData, tempData, true);
                Formula_cs.ProCardListBattleProperty(cData, tempData, false);
            }
            Formula_cs.ProCardListBattleProperty(cData, tempDataModPlus, true);
            Formula_cs.ProCardListBattleProperty(cData, tempDataModPlus, false);
        }

        /// <summary>
        /// 刷新卡的加成效果，sd卡在LocalUserData中，看提升后的效果
        /// </summary>
        public void UpdateSoldierPlus()
        {
            // Works on the role at Page, after the same clamping that GetRoleListRoleData applies.
            RoleData data = GetRoleListRoleData(Page);
            // Once the card is at maximum quality and grade, evolving has nothing to show, so the
            // preview is hidden and the method exits.
            if (Formula_cs.CardQualityNGradeMax(data))//满级颜色变化
            {
                DisenableSoldierInfo();
                return;
            }

            int cardQuality = data.cardListData.quality;
            int cardGrade = data.cardListData.grade;
            // Evolve advances local copies of quality and grade only. The card data itself stays
            // untouched, and the attack and health previews below are computed at the evolved step.
            Formula_cs.Evolve(ref cardQuality, ref cardGrade); //提升功能只在此卡可进化情况下有效

            float attack = Formula_cs.GetRoleCommonAttack(data.roleArmyInfo, 
                data.cardInfoData, 
                data.cardListData
            );
            // A copy of the card with the current level and star but the evolved quality and
            // grade. ReFreshCardList fills in the rest, and attack is then computed from this
            // copy.
            card_list_data evolvedData = new card_list_data() { level = data.cardListData.level, quality = cardQuality, grade = cardGrade, star = data.cardListData.star };
            card_list_data evolvedDiff = null;
            Formula_cs.ReFreshCardList(evolvedData, data.roleArmyInfo, data.cardInfoData, Welvavex.Logic.Role.CoDef.ETeamType.eSoldier, ref evolvedDiff);
            float attacknew = Formula_cs.GetRoleCommonAttack(
                data.roleArmyInfo, 
                data.cardInfoData,
                evolvedData
            );
            
            // The attack gain is the attack at the evolved step minus the current attack, as text.
            string attack_plus = (attacknew - attack).ToString();
            // This is the first entry of the property result at the evolved quality and grade
            // minus the card's current am_hp, so despite its name it holds the health gain.
            int health_old = Formula_cs.GetRolePropertyResult(
                data.roleArmyInfo.id,
                data.cardListData.level,
                data.cardInfoData.id,
                cardQuality,
                cardGrade,
                data.cardListData.star)[0] - data.cardListData.am_hp;

            string health_plus = health_old.ToString();
            EnableSoldierInfo(attack_plus, health_plus);
        }        
        
        public void DisenableSoldierInfo()
        {
        }
        public void EnableSoldierInfo(string attack, string health)
        {
        }
        /// <summary>
        /// 显示3D角色
        /// </summary>
        public void Show3DRole()
        {
            // Path is the prefix plus the hero's avatar name plus ".prefab"; for an avatar name
            // "hero" that gives "Role/prefab/hero.prefab".
            string path = prefab_3dRolepath + this.GetRoleListRoleData(page).roleHeroInfo.avatar_name + ".prefab";
            // OnLoad3DRoleFinished is found by name when the load completes, and it reads the page
            // current at that moment.
            IResFact.Inst().LoadAssetAsync(path, this, "OnLoad3DRoleFinished", true);
        }

        public void PlayStarAnim(int starNum)
        {
            GameObject go = GetRoot();
            // Plays the fly clip on the child Stars/star{n}; updataUI_Hero works with children
            // star1 to star5.
            var animation = go.transform.FindChild("Stars/star" + starNum).GetComponent(typeof(Animation)) as Animation;
            animation.Play("starFly_NewOperateCard");
        }

        public override void OnLoadAssetFinished(string name, AssetRef asset)
        {
            base.OnLoadAssetFinished(name, asset);
            // Any role list assigned before the prefab finished loading is dropped here, so
            // mRoleSrcList falls back to the user's roles.
            roleSrcList = null;
        }


        public void updataUI_Hero()
        {
            var root = GetRoot();
            // Nothing can be bound before the prefab root exists.
            if (null == root)
            {
                return;
            }
            RoleData rd = GetRoleListRoleData(page);
            
            //卡的编号
            root.transform.FindChild("CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);

            //花色图标
            int suit_id = rd.cardInfoData.suits;
            // The suit sprite comes from CardUtils for the card's suit id.
            root.transform.FindChild("CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suit_id);
            string suitText = string.Empty;
            string suitTextPng = string.Empty;
            if (suit_id == 1)
            {
                suitText = "icon_sheld1";
                suitTextPng = "dimond_gray";
            }
            else if (suit_id == 2)
            {
                suitText = "icon_arrow1";
                suitTextPng = "club_gray";
            }
            else if (suit_id == 3)
            {
                suitText = "icom_magic1";
                suitTextPng = "heart_gray";
            }
            else if (suit_id == 4)
            {
                suitText = "icon_sword1";
                suitTextPng = "spade_gray";
            }

            //星星数量及颜色
            root.transform.FindChild("Stars/level_Num").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();
            int star = rd.cardListData.star; //目前星数
            // All five stars in both the Stars and Skill groups are turned on first, then the ones
            // above the card's star count are turned off from 5 downward. Example: star 3 hides 5
            // and 4 and leaves 1 to 3.
            for (int i = 1; i <= 5; i++)
            {
                root.transform.FindChild("Stars/star" + i).gameObject.SetActiveRecursively(true);
                root.transform.FindChild("Skill/star" + i).gameObject.SetActiveRecursively(true);
            }
            for (int i = 0; i < (5 - star); i++)
            {
                string starNum = (5 - i).ToString();
                root.transform.FindChild("Stars/star" + starNum).gameObject.SetActiveRecursively(false);
                root.transform.FindChild("Skill/star" + starNum).gameObject.SetActiveRecursively(false);
            }
            // used_by 0 hides the selection mask, 1 shows it and 2 shows it tinted purple. Any
            // other value leaves the mask as it was.
            if (rd.cardListData.used_by == 0)
            {
                root.transform.FindChild("Card/SelectMask").gameObject.GetComponent<UITexture>().enabled = false;
            }
            else if (rd.cardListData.used_by == 1)
            {
                root.transform.FindChild("Card/SelectMask").gameObject.GetComponent<UITexture>().enabled = true;
            }
            else if (rd.cardListData.used_by == 2)
            {
                root.transform.FindChild("Card/SelectMask").gameObject.GetComponent<UITexture>().enabled = true;
                root.transform.FindChild("Card/SelectMask").gameObject.GetComponent<UITexture>().color = UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.text_purple);
            }
            root.transform.FindChild("Card/select_text").gameObject.GetComponent<UILabel>().text = Formula_cs.GetCardUsedByText(rd.cardListData.used_by);

            //为不同卡牌加载不同品质背景
            UtilForFrame.MakeEffectByQuality(root, ref effect_quality, rd.cardListData.quality);

            UILabel skill_layer = null;

            // Skill data is looked up by the hero's skill id, and extended data is built from the
            // role and that skill.
            skill_active_info_data skillData = Formula_cs.GetActiveSkillByID_WithOutNeg(rd.roleHeroInfo.skill_id);
            skill_active_info_data_Extend skillExData = Formula_cs.GetSkillActiveInfoData_Extend(rd, skillData);
            if (root.transform.FindChild("Skill/skill_txt") != null)
            {
                skill_layer = root.transform.FindChild("Skill/skill_txt").gameObject.GetComponent<UILabel>();
                if (skillData != null)
                {
                    // The description is resolved in two passes: first the text id with the
                    // extended data, then that result with the extended skill data.
                    String str_tmp = MLangMgr.Inst().GetTextById(skillData.skill_description, skillExData);
                    skill_layer.text = MLangMgr.Inst().GetTextById(str_tmp, skillExData.skillData);
                }
            }
            //SkillIcon  
            if (root.transform.FindChild("Skill/Skill_Icon") != null)
            {
                root.transform.FindChild("Skill/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(rd.roleHeroInfo.skill_id).skill_icon;
            }
            //skill_name
            if (root.transform.FindChild("Skill/skill_name") != null && skillData != null)
            {
                skill_layer = root.transform.FindChild("Skill/skill_name").gameObject.GetComponent<UILabel>();
                skill_layer.text = MLangMgr.Inst().GetTextById(skillData.skill_name);
            }

            if (null != root.transform.FindChild("Skill/frame"))
            {
                GameObject skillLayer = root.transform.FindChild("Skill/frame").gameObject;
                if (null != skillLayer)
                {
                    // Pressing the skill frame opens the skill popup with this role's skill data,
                    // and releasing closes it.
                    BtnPressMonoHandler BPMH = skillLayer.GetComponent<BtnPressMonoHandler>();
                    if (null != BPMH)
                    {
                        PressSkill para = new PressSkill();
                        para.extend = skillExData;
                        para.skill = skillData;
                        para.rd = rd;
                        BPMH.SetPara(para);
                        BPMH.AttachDelePressDown(ShowSkillInfo);
                        BPMH.AttachDelePressUp(CloseSkillInfoWin);
                    }
                }
            }

            // Runs last so the remind markers match the role just bound.
            ReFreshRemind(root, rd);
        }


        public static void ShowSkillInfo(PressParaBase para)
        {
            // The parameters are set on the popup before it is shown, so it has them when it
            // opens.
            PopUpSkillFrame frame = (PopUpSkillFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopSkillFrame);
            frame.para = para;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopSkillFrame, true);
        }
        /// <summary>
        /// The optional parameter lets this method serve as a press handler; it ignores the
        /// argument.
        /// </summary>
        public static void CloseSkillInfoWin(PressParaBase para = null)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePopSkillFrame, true);
        }
        public void UpdateUI_Soldier()
        {
            var root = GetRoot();
            if (null == root)
            {
                return;
            }
            RoleData rd = GetRoleListRoleData(page);
            //兵团名称
            var roleArmyNameTxt = root.transform.FindChild("army1_info/background_Army/text4");
            // Army name text comes from MLangMgr, and its colour is set by the card's quality.
            roleArmyNameTxt.gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleArmyInfo.role_name);
            roleArmyNameTxt.gameObject.GetComponent<UILabel>().color = Formula_cs.GetRoleNameColor(rd.cardListData.quality);
            //兵团图标
            var roleArmyIcon = (root.transform.Find("army1_info/Army_Icon").GetComponent("UITextureWrap")) as UITextureWrap;
            // The army icon path comes from the army's icon name through UtilForFrame.
            roleArmyIcon.textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(rd.roleArmyInfo.icon_name);
            //兵团数量
            root.transform.FindChild("army1_info/num_army/level_txt2").gameObject.GetComponent<UILabel>().text = rd.cardListData.member_num.ToString();
            //兵团攻击   
            int atk = Formula_cs.GetRoleCommonAttack(rd.roleArmyInfo, rd.cardInfoData, rd.cardListData);
        }

        public virtual void OnLoad3DRoleFinished(string name, AssetRef asset)
        {
            // Takes a reference on the loaded asset, then replaces any previous model so only one
            // model stays on screen.
            asset.AddRef();
            //销毁上次生成的model
            if (last3DroleObject != null)
            {
                UnityEngine.Object.Destroy(last3DroleObject);
            }
            // The mount under heroShow/mode is turned 135 degrees about Y, which sets the angle
            // the model is shown at.
            var parentObj = GetRoot().transform.FindChild("heroShow/mode").gameObject;
            Quaternion rot = Quaternion.identity;
            rot.eulerAngles = new Vector3(0f, 135f, 0f);
            parentObj.transform.localRotation = rot;
            GameObject instance = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // The NavMeshAgent is removed from the menu copy; the animation root and any
            // AttackPlayer are set to ignore effects and root animation events.
            UnityEngine.Object.Destroy(instance.GetComponent<UnityEngine.NavMeshAgent>());
            var anim = instance.transform.FindChild("Root").GetComponent(typeof(AnimationWrap)) as AnimationWrap;
            anim.playWithIgnoreEffect = true;
            var player = instance.GetComponent(typeof(AttackPlayer)) as AttackPlayer;
            
            if (null != player)
                player.IgnoreAnimRootAnimEvent = true;
            
            last3DroleObject = instance;
            // Parented under the mount and reset to local origin, unit scale and no rotation, so
            // the placement comes only from the mount.
            instance.transform.parent = parentObj.transform;
            instance.transform.localScale = Vector3.one;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localRotation = Quaternion.identity;
            RoleData rd = GetRoleListRoleData(page);

            float scaleNum = rd.roleHeroInfo.scale_factor_menu;//将模型扩大

            // The hero's menu scale factor is then applied evenly on all three axes.
            instance.transform.localScale = new Vector3(scaleNum, scaleNum, scaleNum);

            instance.layer = 9;
            // GetComponentsInChildren includes the instance's own transform, so the model and
            // every child end up on layer 9.
            foreach (Transform t in instance.GetComponentsInChildren<Transform>())
            {
                t.gameObject.layer = 9;
            }
            // Adds the animation handler by type name, then plays the hero's line_rush audio.
            instance.AddComponent("RoleAnimationMonoHandler");
            EffectPlayCenter.GetInstance().PlayAudio(rd.roleHeroInfo.line_rush);
        }
        
        private void OnCloseAddSoldier(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        
        /// <summary>
        /// Updates the four tab remind markers for the given role, on banner buttons 3, 4, 1 and 2
        /// in turn.
        /// </summary>
        public void ReFreshRemind(GameObject go, RoleData rd)
        {
            //戎装提示
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleEvolve_Tab, new RoleRemindParam(rd), go.transform.FindChild("Tab/BannerBtn3/RemindRoot").gameObject, false);
            //升星提示
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleGrowStar_Tab, new RoleRemindParam(rd), go.transform.FindChild("Tab/BannerBtn4/RemindRoot").gameObject, false);
            //强化提示
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleLevelUp_Tab, new RoleRemindParam(rd), go.transform.FindChild("Tab/BannerBtn1/RemindRoot").gameObject, false);
            //加兵提示
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleAddSoldier_Tab, new RoleRemindParam(rd), go.transform.FindChild("Tab/BannerBtn2/RemindRoot").gameObject, false);

            //移除标签上提示
            this.tabTagMgr.GetCurTabTagGo().transform.FindChild("RemindRoot").gameObject.SetActiveRecursively(false);
        }
        public void RefreshRes()
        {
            // Redraws the shared widget set, which OnInitOnce set to MyWidgets when contentType
            // was 0.
            TabWidgetFact.GetInstance().Widgets.ReFreshSomething();
        }
        public int GetSelectedFormId()
        {
            // Converts the zero-based page to a one-based id; page 0 gives 1.
            return Page + 1;
        }
    }
    /// <summary>
    /// Widget set installed by TabFrameBaseImpl; ReFreshSomething returns true, so ReFreshTabWidget
    /// never falls back to ReFreshAll for it.
    /// </summary>
    public class MyWidgets : TabWidgets
    {
        public string CommonDetailsStr = string.Empty;

        public MyWidgets()
        {
        }

        public override void ReFreshAll()
        {
        }

        public override bool ReFreshSomething()  //注：在ReFreshTabWidget里调用了这个
        {
            return true;
        }
    }
}

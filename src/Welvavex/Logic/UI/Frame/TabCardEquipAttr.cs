/*
 * Drives the card equipment tab, which shows six equipment slots for the selected formation and
 * can host level-up, evolve and add-star sub-tabs. Activation hooks click, quick-equip, gold,
 * legion-change and UI-refresh handlers onto GUIEventMgr, and deactivation removes the same set. A
 * full refresh runs in a fixed chain. ReFreshSrcList rebuilds the role list with null gaps,
 * ReFreshEquip blanks every slot and then fills the occupied ones, UpdateUI pushes the page to the
 * current sub-tab frame, and InitRemind reattaches reminder markers. A slot click opens the
 * control frame for an item already held for that position, or the equipment list filtered to that
 * position.
 */
using UnityEngine;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.PlayerPackage;

namespace Welvavex.Logic.UI.Frame
{
/// <summary>
/// Exposes GetRoleData, GetEquipData and GetSelectedFormId through IFrameWithEquipInfo.
/// OnEquipClick hands this instance to the equipment list frame as mEquipTab.
/// </summary>
public class TabCardEquipAttr : TabFrameBaseImpl, IFrameNeedLazyFresh, IFrameWithEquipInfo
{
    /// <summary>
    /// Slot paths are indexed by position minus one, so position 1 maps to Item/Item1. A position
    /// outside 1 to 6 makes FreshEquipItem throw IndexOutOfRangeException.
    /// </summary>
    private string[] equipPaths = new string[]{ "Item/Item1", "Item/Item2", "Item/Item3", "Item/Item4", "Item/Item5", "Item/Item6"};
    /// <summary>
    /// Icon child under each slot. It is active only while the slot holds equipment.
    /// </summary>
    private string equipPos = "EquipPos/equip";
    private string underPath = "under";
    /// <summary>
    /// Positions still empty. ReFreshEquip resets this to all six and then removes each position
    /// that receives an item.
    /// </summary>
    private List<int> indexList = new List<int>(){1, 2, 3, 4, 5, 6};

    /// <summary>
    /// The tab's root is built from the CardEquipment prefab.
    /// </summary>
    public TabCardEquipAttr(int _id) : base(_id)
    {
        prefabFileName = "UI/Prefab/Layer_Background/CardEquipment.prefab";
    }

    public GameObject LazyGetRoot()
    {
        return GetRoot();
    }
    public override void OnInitOnce()
    {
        base.OnInitOnce();
        // Sub-tabs, the shared widget set and the tab-change handler are installed only for
        // contentType 0. The reminder judges below are registered for every content type.
        if (contentType == 0)
        {
            AddTab(1, GUIFrameID.eLevelUpFrame, MLangMgr.Inst().GetTextByAlias( tabStrId[1]));
            AddTab(2, GUIFrameID.eEvolveFrame, MLangMgr.Inst().GetTextByAlias( tabStrId[2]));
            AddTab(3, GUIFrameID.eAddStarFrame, MLangMgr.Inst().GetTextByAlias( tabStrId[3]));
            TabWidgetFact.GetInstance().Widgets = new MyWidgets();
            tabTagMgr.SetIChangeTab(new MyTabChange(GUIFrameID.eCardAttrWithEquip));
        }
        RemindJudge.GetInstance().RegisterRemindJudge_Attr();
        RemindJudge.GetInstance().RegisterRemindJudge_Equip();
    }
    public override void OnDestroy()
    {
        RemindJudge.GetInstance().UnRegisterRemindJudge_Equip();
        base.OnDestroy();
    }

    public int GetTabNum()
    {
        return 0;
    }

    private void ChangeLegion(GameObject btnGo, Object obj, string command)
    {
        var f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFrom) as ChangeFormFrame;
        f.ChangeLegion(btnGo, obj, command);
        ReFreshTabContent();
    }

    public bool showTakeOnEquipTips;
    public override void OnActive()
    {
        base.OnActive();

        // Each subscription here has a matching removal in OnDeactive. Adding one without the
        // other leaves the handler attached after the tab closes, or makes it fire twice after the
        // next activation.
        GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickAttrFrameEquip] += OnEquipClick;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eOnQuickEquip] += OnQuickEquip;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyGold] += UICommonUtil.OnBuyGold;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eAttrChangeLegion] += ChangeLegion;
        GUIEventMgr.EventRefreshUICB += EquipTools.GetInstance().FreshEquip;
        GUIEventMgr.EventRefreshUICB += ReFreshEquip;

        // One-shot flag set by other code. The tip shows on the next activation only, and the flag
        // is cleared before the box opens.
        if (showTakeOnEquipTips)
        {
            showTakeOnEquipTips = false;
            MessageBox.ShowByActive(MLangMgr.Inst().GetText(70154), EMsgBoxType.eOkBtn);
        }
        ShowEquipmentLockText();

        // The assistant step for the first equipment slot appears only while that feature has not
        // yet been clicked.
        if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos1))
        {
            int EquipmentPosStepID = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eEquipmentPos1);
            UICommonUtil.ShowAssistant(EquipmentPosStepID);
        }
        InitRemind();
    }
    private void InitRemind()
    {
        // Each slot's RemindRoot gets an equipment-position reminder keyed by the 1-based page and
        // the slot number, so page 0 passes 1. The auto-equip button gets a quick-equip reminder
        // for the same page.
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eEquipPos, new EquipPosRemindParam(Page + 1, 1), GetRoot().transform.FindChild("Item/Item1/RemindRoot").gameObject, false);
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eEquipPos, new EquipPosRemindParam(Page + 1, 2), GetRoot().transform.FindChild("Item/Item2/RemindRoot").gameObject, false);
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eEquipPos, new EquipPosRemindParam(Page + 1, 3), GetRoot().transform.FindChild("Item/Item3/RemindRoot").gameObject, false);
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eEquipPos, new EquipPosRemindParam(Page + 1, 4), GetRoot().transform.FindChild("Item/Item4/RemindRoot").gameObject, false);
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eEquipPos, new EquipPosRemindParam(Page + 1, 5), GetRoot().transform.FindChild("Item/Item5/RemindRoot").gameObject, false);
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eEquipPos, new EquipPosRemindParam(Page + 1, 6), GetRoot().transform.FindChild("Item/Item6/RemindRoot").gameObject, false);
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eQuickPos, new HeroPosRemindParam(Page + 1), GetRoot().transform.FindChild("Item/BtnAutoEquip/RemindRoot").gameObject, false);
    }
    public override void OnDeactive()
    {
        GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickAttrFrameEquip] -= OnEquipClick;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eOnQuickEquip] -= OnQuickEquip;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyGold] -= UICommonUtil.OnBuyGold;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eAttrChangeLegion] -= ChangeLegion;
        GUIEventMgr.EventRefreshUICB -= EquipTools.GetInstance().FreshEquip;
        GUIEventMgr.EventRefreshUICB -= ReFreshEquip;
        base.OnDeactive();
    }

    /// <summary>
    /// Runs on a page change. Unlike LazyFresh, it does not rebuild the role source list before
    /// redrawing slots, content and reminders.
    /// </summary>
    public override void ReFreshPage(int aPage, List<RoleData> rdList)
    {
        base.ReFreshPage(aPage, rdList);
        ReFreshEquip();
        UpdateUI();
        InitRemind();
    }
    protected override void ReFreshTabContent()
    {
        RoleAttribBaseFrame frame = (RoleAttribBaseFrame)curTab.GetFrame();
        base.ReFreshTabContent();
    }

    public void LazyFresh(object obj)
    {
        // The role list is rebuilt first so that UpdateUI and GetRoleData work from the current
        // battle team.
        ReFreshSrcList();
        ReFreshEquip();
        UpdateUI();
        InitRemind();
    }

    protected void ReFreshEquip()
    {
        // All slots are blanked before filling, so a slot whose item was removed does not keep its
        // old icon, quality state or level.
        ClearEquipmentLevel();
        indexList = new List<int>(){1, 2, 3, 4, 5, 6};
        foreach (var item in indexList)
        {
            FreshEquipItem(null, item);
        }
        // Equipment comes from the package of the selected formation. A missing or empty package
        // leaves all six slots blank.
        IPlayerPackage package = Formula_cs.GetPlayerPackageByFormIdx(GetSelectedFormId(), EPlayerPackageType.eEquipment);
        if (package == null)
        {
            return;
        }
        List<IPackageItem> itemList = package.GetPlayerPackageList();
        if (itemList == null || itemList.Count <= 0)
        {
            return;
        }
        Logger.LogMsg("-----------itemList count : " + itemList.Count + "     Page + 1 : " + (Page + 1));
        IPackageItem itemData = null;
        EquipData eData = null;
        string eKey = string.Empty;
        Logger.Assert(false," fresh equip item true!4 " + itemList.Count);
        foreach (var item in itemList)
        {
            // Null entries and entries without data are skipped. For example, an item with
            // equip_Info.pos 3 fills Item/Item3 and removes 3 from indexList.
            if (item == null)
            {
                continue;
            }
            itemData = item;
            if (itemData == null)
            {
                continue;
            }
            eData = (EquipData)itemData.GetData();
            if (eData == null)
            {
                continue;
            }
            indexList.Remove(eData.equip_Info.pos);
            UICommonUtil.NoticeServerFirstClickNewFeatureEquipmentPos1(eData.equip_Info.pos);
            FreshEquipItem(eData, eData.equip_Info.pos);
        }

    }

    //装备lv清除
    private void ClearEquipmentLevel()
    {
        // Hides all six level labels. FreshEquipItem re-enables only the labels of filled slots.
        GetRoot().transform.FindChild("Item/Item1/level").gameObject.GetComponent<UILabel>().enabled = false;
        GetRoot().transform.FindChild("Item/Item2/level").gameObject.GetComponent<UILabel>().enabled = false;
        GetRoot().transform.FindChild("Item/Item3/level").gameObject.GetComponent<UILabel>().enabled = false;
        GetRoot().transform.FindChild("Item/Item4/level").gameObject.GetComponent<UILabel>().enabled = false;
        GetRoot().transform.FindChild("Item/Item5/level").gameObject.GetComponent<UILabel>().enabled = false;
        GetRoot().transform.FindChild("Item/Item6/level").gameObject.GetComponent<UILabel>().enabled = false;

    }
    //先走这一步，显示无装备的框
    private void FreshEquipItem(EquipData eData, int pos)
    {
        // Nothing is drawn until the root object exists.
        if (null == GetRoot())
        {
            return;
        }
        GameObject go = GetRoot().transform.FindChild(equipPaths[pos - 1]).gameObject;
        // The under-frame takes the item's quality as its state, or 0 for an empty slot.
        EquipUnderHandler eUnderButton = go.transform.FindChild(underPath).GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
        if (null != eUnderButton)
        {
            if (eData != null)
            {
                eUnderButton.SetState(eData.equip_Info.quality);
                //必须先设置为TRUE
                GetRoot().transform.FindChild("Item/Item" + pos + "/level").gameObject.GetComponent<UILabel>().enabled = true;
                GetRoot().transform.FindChild("Item/Item" + pos + "/level").gameObject.GetComponent<UILabel>().text = "Lv." + eData.equip_List.level;
            }
            else
            {
                eUnderButton.SetState(0);
            }
        }

        // Every slot, empty or not, is wired to send its position as the click message, which
        // OnEquipClick parses back. The slot object must carry a BtnMonoHandler.
        BtnMonoHandler btnHandler = go.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
        btnHandler.eventID = GUIFrameEventID.eOnClickAttrFrameEquip;
        btnHandler.EventMsg = pos.ToString();

        Transform tmpT = go.transform.FindChild(equipPos);
        if (eData != null)//有装备
        {
            tmpT.gameObject.SetActiveRecursively(true);
            UITextureWrap equipTexture = tmpT.GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            // The icon file is resolved as the equipment base path plus the item's skill_icon
            // name.
            equipTexture.textureFileName = UtilForFrame.EquipFileBasePath + "/" + eData.equip_Info.skill_icon;
        }
        else
        {
            tmpT.gameObject.SetActiveRecursively(false);
        }
    }

    public override void EnhanceProperty(RoleData rd, ref card_list.card_list_data cData, ref card_list.card_list_data diffCData)
    {
        // The selected formation's equipment bonuses are folded into cData and diffCData before
        // the base class uses them.
        Formula_cs.ReFreshRoleDataWithEquip(ref cData,ref diffCData, GetSelectedFormId());
        base.EnhanceProperty(rd, ref cData, ref diffCData);
    }
    protected void UpdateUI()
    {
        // With no roles there is no page to show, so the sub-tab frame is left untouched.
        if (null == mRoleSrcList || 0>=mRoleSrcList.Count)
        {
            Logger.Assert(false, " UpdateUI SrcList RoleData! ");
            return;
        }
        RoleAttribBaseFrame curFrame =(RoleAttribBaseFrame) curTab.GetFrame();
        // The sub-tab frame is given the current page before the content refresh so it reads the
        // matching role.
        curFrame.Page = page;
        ReFreshContent();
    }
    public override void OnLoadAssetFinished(string name, AssetRef asset)
    {
        base.OnLoadAssetFinished(name, asset);
        // The role list is built only once the prefab asset has finished loading.
        ReFreshSrcList();


    }

    protected override void ReFreshSrcList()
    {
        base.ReFreshSrcList();
        // roleSrcList becomes the battle team and is then padded in place. fakeRoleSrcList is the
        // same List instance, so FillLack's inserts change roleSrcList itself.
        roleSrcList = Formula_cs.GetBattleTeam();
        List<RoleData> fakeRoleSrcList = roleSrcList;
        FillLack(fakeRoleSrcList);
    }

    //填充空位
    private void FillLack(List<RoleData> aRoleSrcList)
    {
        if (null == aRoleSrcList || 0 >= aRoleSrcList.Count)
        {
            Logger.Assert(false, GetType().ToString() + " aRoleSrcList is null!!!");
            return;
        }
        // Collects the index where each missing page belongs, then inserts null there so that
        // index i holds page i+1. This assumes pages are ascending with no duplicates. For
        // example, pages [2,4] give maxPage 4: i=0 sees page 2 and records 0, i=1 matches, i=2
        // sees page 4 and records 2, i=3 matches. Inserting at 0 and then 2 gives [null,2,null,4].
        List<int> mLackList = new List<int>();
        RoleData rd = null;
        int maxPage = aRoleSrcList[aRoleSrcList.Count - 1].page;
        int idx = 0;
        for (int i = 0; i < maxPage; ++i)
        {
            rd = aRoleSrcList[idx];
            if (rd.page != (i + 1))
            {
                mLackList.Add(i);
            }
            else
            {
                ++idx;
            }
        }

        foreach (int pos in mLackList)
        {
            aRoleSrcList.Insert(pos, null);
        }

        mLackList.Clear();
    }

    private EquipData curSelectedEdata = null;

    private void OnEquipClick(GameObject btnGo, Object obj,string command)
    {
        // The command is the slot position that FreshEquipItem stored in the button's EventMsg.
        if (string.IsNullOrEmpty(command))
        {
            return;
        }
        int clickedPos = -1;
        int.TryParse(command, out clickedPos);
        if (clickedPos == -1)
        {
            return;
        }
        // A slot's feature id is 30 above its slot number, so slot 2 checks feature 32. A click on
        // a locked slot does nothing.
        if (UICommonUtil.UnlockNewFeature((EHomeFeature)(clickedPos + 30)) == false)
        {
            return;
        }
        // Reset on each click so that GetEquipData returns null whenever the slot had nothing to
        // pick from.
        curSelectedEdata = null;
        List<IPackageItem> itemList = LocalUserData.GetInstance().mPlayerPackageData.GetSamePosEquip((EequipType)clickedPos, GetSelectedFormId());
        // If items exist for this position, the first one opens in the control frame. Slots above
        // 4 use the treasure package, so slot 5 opens as eTreasure and slot 4 as eEquipment.
        if (itemList != null && itemList.Count > 0)
        {
            curSelectedEdata = (EquipData)itemList[0].GetData();
            ControlEqiupFrame f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
            f.mEData = curSelectedEdata;
            if (clickedPos > 4)
            {
                f.packType = EPlayerPackageType.eTreasure;
            }
            else
            {
                f.packType = EPlayerPackageType.eEquipment;
            }

            f.controlType = ControlEqiupFrame.EControlFrameType.eFromAttr;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlEquipFrame, false);
        }
        else
        {
            EquipListFrame f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEquipListFrame) as EquipListFrame;
            if (f == null)
            {
                Logger.Assert(false, "Equip List Frame is Null!");
                return;
            }
            if (clickedPos > 4)
            {
                // treaTab is set only for slots above 4. For lower slots it keeps whatever value
                // the list frame already held.
                f.treaTab = 4;
            }
            f.mListState = EEquipListState.eSelect;
            f.mPosFilter = clickedPos;
            f.mEquipTab = this;
            f.isBack = true;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eEquipListFrame, true);
        }
    }
    private void OnQuickEquip(GameObject btnGo, Object obj,string command)
    {
        // Quick equip acts on the role of the current page, which is null when the role list is
        // empty.
        EquipTools.GetInstance().TakeOnEquipFast(GetRoleData());
    }

    public RoleData GetRoleData()
    {
        if (null == mRoleSrcList || 0 >= mRoleSrcList.Count)
            return null;
        // Page indexes the padded role list, so a page with a null gap can yield no role.
        return GetRoleListRoleData(Page);
    }
    public EquipData GetEquipData()
    {
        // Returns the item picked by the last OnEquipClick, or null if that slot had no items.
        return curSelectedEdata;
    }

    private void ShowEquipmentLockText(){
		// For each slot, an unlocked feature hides the EquipmentLock overlay. A locked one keeps
		// the overlay and writes the value from GetFeatureUnlockMsg into its num label. Overlays
		// hidden here are never shown again by this method.
		if (UICommonUtil.UnlockNewFeature(EHomeFeature.eEquipmentPos1,false)) {
			GetRoot().transform.Find("Item/Item1/EquipmentLock").gameObject.SetActive(false);
		} else {
			GetRoot().transform.Find("Item/Item1/EquipmentLock/num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetFeatureUnlockMsg(EHomeFeature.eEquipmentPos1).ToString ();
		}
		if (UICommonUtil.UnlockNewFeature(EHomeFeature.eEquipmentPos2,false)) {
			GetRoot().transform.Find("Item/Item2/EquipmentLock").gameObject.SetActive(false);
		} else {
			GetRoot().transform.Find("Item/Item2/EquipmentLock/num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetFeatureUnlockMsg(EHomeFeature.eEquipmentPos2).ToString ();
		}				
		if (UICommonUtil.UnlockNewFeature(EHomeFeature.eEquipmentPos3,false)) {
			GetRoot().transform.Find("Item/Item3/EquipmentLock").gameObject.SetActive(false);
		} else {
			GetRoot().transform.Find("Item/Item3/EquipmentLock/num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetFeatureUnlockMsg(EHomeFeature.eEquipmentPos3).ToString ();
		}				
		if (UICommonUtil.UnlockNewFeature(EHomeFeature.eEquipmentPos4,false)) {
			GetRoot().transform.Find("Item/Item4/EquipmentLock").gameObject.SetActive(false);
		} else {
			GetRoot().transform.Find("Item/Item4/EquipmentLock/num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetFeatureUnlockMsg(EHomeFeature.eEquipmentPos4).ToString ();
		}
		if (UICommonUtil.UnlockNewFeature(EHomeFeature.eEquipmentPos5,false)) {
			GetRoot().transform.Find("Item/Item5/EquipmentLock").gameObject.SetActive(false);
		} else {
			GetRoot().transform.Find("Item/Item5/EquipmentLock/num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetFeatureUnlockMsg(EHomeFeature.eEquipmentPos5).ToString ();
		}
		if (UICommonUtil.UnlockNewFeature(EHomeFeature.eEquipmentPos6,false)) {
			GetRoot().transform.Find("Item/Item6/EquipmentLock").gameObject.SetActive(false);
		} else {
			GetRoot().transform.Find("Item/Item6/EquipmentLock/num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetFeatureUnlockMsg(EHomeFeature.eEquipmentPos6).ToString ();
		}				
    }
    int IFrameWithEquipInfo.GetSelectedFormId()
    {
        // Forwards the interface call to the base class's GetSelectedFormId.
        return this.GetSelectedFormId();
    }
}
}

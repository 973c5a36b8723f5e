/*
 * Shows a popup for one item (soul card, soldier card, rune or equipment) with its icon, name and
 * owned count, plus the stages that drop it. A caller first calls SetDropInfo with the item id.
 * That call resolves the item type and fetches the drop-stage list. On activation, OnActive hooks
 * three button events and calls InitDropInfo, which hides every icon group under IconRoot, fills
 * in the group that matches the type, and then either hands the root to DropInfoUtil to list the
 * drop stages or hides the Show node. The prefab is loaded asynchronously in OnLoadAsset and
 * becomes the frame root in OnLoadFinished.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Db;
    using Welvavex.Base.MLan;
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Base.Util;
    using Welvavex.Logic.Role.CoDef;
    using Welvavex.Logic.UData;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class CardDropInfoFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Stays -1 until SetDropInfo sets it; InitDropInfo and every Show* method read it, so
        /// without that call they look up item -1.
        /// </summary>
        private int itemId = -1;
        /// <summary>
        /// Set by SetDropInfo from the item id; InitDropInfo switches on it to choose which icon
        /// group to fill.
        /// </summary>
        public EItemType itemType;
        /// <summary>
        /// Cached result of DropEnable; it is false until SetDropInfo runs, which makes
        /// InitDropInfo hide the Show subtree.
        /// </summary>
        private bool mDropEnable;
        /// <summary>
        /// Written by DropEnable as a side effect; it is null or empty when the item has no drop
        /// stages.
        /// </summary>
        public List<stage_info.stage_info_data> dropStageInfos;
        /// <summary>
        /// Child paths used with FindChild under the frame root. soldierName, heroName and runeName
        /// all name the same hero_name label, so whichever item type is shown writes its name into
        /// that one label.
        /// </summary>
        private string soldierIcon = "IconRoot/Soldier_Icon/head";
        private string soldierName = "hero_name";
        private string soldierNum = "IconRoot/Soldier_Icon/num";
        private string soulNum = "IconRoot/Soul_Icon/num";
        private string soulSuit = "IconRoot/Soul_Icon/suit";
        private string soulSuitNum = "IconRoot/Soul_Icon/suit_num";
        private string heroName = "hero_name";
        private string army_Icon = "IconRoot/Soul_Icon/head";
        private string heroIconAround = "IconRoot/Soul_Icon/around";
        private string runeIcon = "IconRoot/Rune_Icon/head";
        private string runeName = "hero_name";
        private string runeNum = "IconRoot/Rune_Icon/num";

        public CardDropInfoFrame(int id) : base(id)
        {
        }

        /// <summary>
        /// Handler for eDropInfoStageLock. It ignores its arguments and shows a tips box with the
        /// localized text for a fixed message id.
        /// </summary>
        private void DropInfoStageLockTips(GameObject go, object obj, string command)
        {
            int messageId = 70166;
            MessageBox.Show(MLangMgr.Inst().GetText(messageId), EMsgBoxType.eTips, null, null);
        }

        /// <summary>
        /// Returns true only when Formula_cs.GetStageDropItemInfo yields a list with at least one
        /// entry. For example, null or a zero-length list logs a warning and returns false. The
        /// list is stored in dropStageInfos either way, so each call overwrites that field.
        /// </summary>
        private bool DropEnable(int itemId)
        {
            this.dropStageInfos = Formula_cs.GetStageDropItemInfo(itemId);
            if ((this.dropStageInfos == null) || (0 >= this.dropStageInfos.Count))
            {
                Logger.LogWarning("itemId:" + itemId + " drop info not found!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The frame is closed, the frame stack and modals are cleared, and then the battle
        /// is started. command carries the stage passed on to GoToDropStageBattle.
        /// </summary>
        private void GoToGetCard(GameObject go, object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCardDropInfoFrame, true);
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
            GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
            DropInfoUtil.GetInstance().GoToDropStageBattle(command);
        }

        /// <summary>
        /// Deactivates each direct child of IconRoot, so only the group that a Show* method
        /// re-enables stays visible. Grandchildren keep their own active flags but are hidden along
        /// with their parent. If IconRoot is missing, it logs an error and changes nothing.
        /// </summary>
        private void HiddenOtherIcon(GameObject goRoot)
        {
            Transform t = goRoot.transform.FindChild("IconRoot");
            if (null == t)
            {
                Logger.LogError(" DropinfoFrame: drop IconRoot is null! ");
            }
            else
            {
                int childCount = t.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    Transform child = t.GetChild(i);
                    if (!(null == child))
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every activation. It resets all icon groups, shows the group for itemType, then
        /// fills or hides the drop-stage area. A type outside the four cases only asserts, which
        /// leaves every icon group hidden.
        /// </summary>
        private void InitDropInfo(bool enableDrop)
        {
            GameObject root = base.GetRoot();
            if (null == root)
            {
                Logger.LogError(" Drop info Frame GetRoot is Null! ");
            }
            else
            {
                this.HiddenOtherIcon(root);
                switch (this.itemType)
                {
                    case EItemType.eSoulCard:
                        this.ShowSoulInfo(root);
                        break;

                    case EItemType.eSoldierCard:
                        this.ShowSoldierCardInfo(root);
                        break;

                    case EItemType.eRune:
                        this.ShowCardRuneInfo(root);
                        break;

                    case EItemType.eEquip:
                        this.ShowEquipInfo(root);
                        break;

                    default:
                        Logger.Assert(false, "Not Type for :" + this.itemType);
                        break;
                }
                // With no drop stages, the whole Show subtree is disabled recursively. Otherwise
                // DropInfoUtil builds the stage list from itemId itself rather than from
                // dropStageInfos.
                if (!enableDrop)
                {
                    root.transform.FindChild("Show").gameObject.SetActiveRecursively(false);
                }
                else
                {
                    DropInfoUtil.GetInstance().InitDropInfo(root, this.itemId);
                }
            }
        }

        private void InitNoneDrop()
        {
        }

        /// <summary>
        /// Handlers added here are removed in OnDeactive by new delegates to the same instance
        /// methods. Removal works because delegates with the same target and method compare equal.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eGoToGetCard] += new GUIEventMgr.EventFunction(this.GoToGetCard);
            GUIEventMgr.funcs[GUIFrameEventID.eDropInfoStageLock] += new GUIEventMgr.EventFunction(this.DropInfoStageLockTips);
            GUIEventMgr.funcs[GUIFrameEventID.eCloseDropInfo] += new GUIEventMgr.EventFunction(this.CloseDropInfo);
            // The frame is populated on each activation, so counts and the stage list reflect the
            // state at the moment it opens.
            this.InitDropInfo(this.dropEnable);
        }

        /// <summary>
        /// Handler for eCloseDropInfo. Unlike GoToGetCard, it leaves the frame stack and the other
        /// modals as they are.
        /// </summary>
        private void CloseDropInfo(GameObject go, object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCardDropInfoFrame, true);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eGoToGetCard] -= new GUIEventMgr.EventFunction(this.GoToGetCard);
            GUIEventMgr.funcs[GUIFrameEventID.eDropInfoStageLock] -= new GUIEventMgr.EventFunction(this.DropInfoStageLockTips);
            GUIEventMgr.funcs[GUIFrameEventID.eCloseDropInfo] -= new GUIEventMgr.EventFunction(this.CloseDropInfo);
        }

        /// <summary>
        /// Async load callback named by string in OnLoadAsset. It clones the prefab at the origin,
        /// makes the clone the frame root, and then takes a reference on the asset.
        /// </summary>
        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            base.SetRoot(root);
            asset.AddRef();
        }

        public override void OnInitOnce()
        {
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is given by name, so the string must match OnLoadFinished exactly.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/SoulDropped.prefab", this, "OnLoadFinished", true);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        /// <summary>
        /// Must run before activation: it sets the id, resolves the type and computes dropEnable,
        /// and OnActive reads all three.
        /// </summary>
        public void SetDropInfo(int aItemId)
        {
            Logger.Assert(false, " SetDropInfo:" + aItemId);
            this.itemId = aItemId;
            this.itemType = Formula_cs.GetItemType(this.itemId);
            this.mDropEnable = this.DropEnable(this.itemId);
        }

        /// <summary>
        /// Fills the Rune_Icon group with the owned count, localized name and icon. The record is
        /// found by itemId, but the count is looked up by the record's own id. Alpha is set to 1
        /// after the texture file is assigned.
        /// </summary>
        private void ShowCardRuneInfo(GameObject goRoot)
        {
            if (null == goRoot)
            {
                Logger.Assert(false, " goRoot is Null for DropInfoFrame! ");
            }
            else
            {
                GameObject gameObject = goRoot.transform.FindChild("IconRoot/Rune_Icon").gameObject;
                gameObject.SetActive(true);
                rune_info.rune_info_data runeInfo = Formula_cs.GetRuneInfo(this.itemId);
                UILabel component = goRoot.transform.FindChild(this.runeNum).GetComponent(typeof(UILabel)) as UILabel;
                component.text = Formula_cs.GetRuneCount(runeInfo.id).ToString();
                UILabel nameLabel = goRoot.transform.FindChild(this.runeName).GetComponent(typeof(UILabel)) as UILabel;
                nameLabel.text = MLangMgr.Inst().GetText(runeInfo.name);
                UITextureWrap wrap = goRoot.transform.FindChild(this.runeIcon).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
                wrap.textureFileName = UtilForFrame.GetRuneIconFilePathByRuneInfoIconName(runeInfo.icon);
                UITexture texture = goRoot.transform.FindChild(this.runeIcon).GetComponent(typeof(UITexture)) as UITexture;
                texture.alpha = 1f;
            }
        }

        /// <summary>
        /// Fills the SquareEquipment group. The name goes into the shared hero_name label through
        /// runeName, and the icon file name is taken straight from the record's skill_icon.
        /// </summary>
        private void ShowEquipInfo(GameObject goRoot)
        {
            if (null == goRoot)
            {
                Logger.Assert(false, " goRoot is Null for DropInfoFrame! ");
            }
            else
            {
                GameObject gameObject = goRoot.transform.FindChild("IconRoot/SquareEquipment").gameObject;
                gameObject.SetActive(true);
                equipment_info.equipment_info_data equipInfoById = Formula_cs.GetEquipInfoById(this.itemId);
                UILabel component = goRoot.transform.FindChild(this.runeName).GetComponent<UILabel>();
                component.text = MLangMgr.Inst().GetText(equipInfoById.name);
                UITextureWrap wrap = goRoot.transform.FindChild("IconRoot/SquareEquipment/Icon").GetComponent<UITextureWrap>();
                wrap.textureFileName = equipInfoById.skill_icon;
                UISprite sprite = goRoot.transform.FindChild("IconRoot/SquareEquipment/suit").GetComponent<UISprite>();
                // pos is 1-based; for example, pos 1 picks signSpNames[0]. A pos of 0, or one
                // greater than the array length, throws IndexOutOfRangeException.
                string str = Formula_cs.signSpNames[equipInfoById.pos - 1];
                sprite.spriteName = str;
            }
        }

        /// <summary>
        /// Fills the Soldier_Icon group. The card id is first mapped to a soldier role id, and both
        /// the count and the role record are looked up by that role id, not by itemId.
        /// </summary>
        private void ShowSoldierCardInfo(GameObject goRoot)
        {
            if (null == goRoot)
            {
                Logger.Assert(false, " goRoot is Null for DropInfoFrame! ");
            }
            else
            {
                int id = Formula_cs.GetSoldierRoleIdByAllCardId(this.itemId);
                GameObject gameObject = goRoot.transform.FindChild("IconRoot/Soldier_Icon").gameObject;
                gameObject.SetActive(true);
                UILabel component = goRoot.transform.FindChild(this.soldierNum).GetComponent(typeof(UILabel)) as UILabel;
                SoldierCardData aData = null;
                int soldierCardNum = Formula_cs.GetSoldierCardNum(id, out aData);
                component.text = soldierCardNum.ToString();
                role_info.role_info_data roleInfo = Formula_cs.GetRoleInfo(id);
                UILabel nameLabel = goRoot.transform.FindChild(this.soldierName).GetComponent(typeof(UILabel)) as UILabel;
                nameLabel.text = MLangMgr.Inst().GetText(roleInfo.role_name);
                UITextureWrap wrap = goRoot.transform.FindChild(this.soldierIcon).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
                wrap.textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(roleInfo.icon_name);
                UITexture texture = goRoot.transform.FindChild(this.soldierIcon).GetComponent(typeof(UITexture)) as UITexture;
                texture.alpha = 1f;
            }
        }

        /// <summary>
        /// Fills the Soul_Icon group. The owned count uses itemId. The hero name and large head
        /// icon come from the hero_id in the all-cards record, and the suit sprite and suit number
        /// come from that record's suits and num fields.
        /// </summary>
        private void ShowSoulInfo(GameObject goRoot)
        {
            if (null == goRoot)
            {
                Logger.Assert(false, " goRoot is Null for DropInfoFrame! ");
            }
            else
            {
                GameObject gameObject = goRoot.transform.FindChild("IconRoot/Soul_Icon").gameObject;
                gameObject.SetActive(true);
                UILabel component = goRoot.transform.FindChild(this.soulNum).GetComponent(typeof(UILabel)) as UILabel;
                all_cards_info.all_cards_info_data aAllCardInfo = Formula_cs.GetAllCardsInfoById(this.itemId);
                // The null checks below cover components that are absent from the prefab. suitNumLabel
                // has no such check.
                if (null != component)
                {
                    int num = Formula_cs.GetPlayerSoulNumByAllCardInfoCardId(this.itemId);
                    component.text = num.ToString();
                }
                role_info.role_info_data roleInfo = Formula_cs.GetRoleInfo(aAllCardInfo.hero_id);
                UILabel nameLabel = goRoot.transform.FindChild(this.heroName).GetComponent(typeof(UILabel)) as UILabel;
                if (null != nameLabel)
                {
                    nameLabel.text = MLangMgr.Inst().GetText(roleInfo.role_name);
                }
                UITextureWrap wrap = goRoot.transform.FindChild(this.army_Icon).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
                if (null != wrap)
                {
                    wrap.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(roleInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
                }
                UISprite sprite = goRoot.transform.FindChild(this.soulSuit).GetComponent(typeof(UISprite)) as UISprite;
                if (null != sprite)
                {
                    // The integer suits field is cast to ESuit to pick the sprite name.
                    sprite.spriteName = UtilForFrame.GetSuitsResName((ESuit)aAllCardInfo.suits);
                }
                UILabel suitNumLabel = goRoot.transform.FindChild(this.soulSuitNum).GetComponent(typeof(UILabel)) as UILabel;
                suitNumLabel.text = aAllCardInfo.num.ToString();
            }
        }

        /// <summary>
        /// Read-only view of the flag computed in SetDropInfo; OnActive passes it to InitDropInfo.
        /// </summary>
        public bool dropEnable
        {
            get
            {
                return this.mDropEnable;
            }
        }
    }
}

/*
 * Shows and acts on one selected piece of equipment or treasure, held in eData, which callers set
 * through LazyFresh or mEData before the frame opens. OnActive wires the shared GUIEventMgr button
 * slots to this frame's handlers and redraws the card, and OnDeactive unhooks the same set.
 * Selling either edits local data directly in single-player mode or goes through a server round
 * trip. Strengthening, taking equipment on or off and listing equipment hand control to other
 * frames through the GUIFrameMgrFactory stack. The prefab loads asynchronously, and its asset
 * reference is held until OnRelease.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Base.Event;
using Welvavex.Base.Util;
using Welvavex.Base;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UI.Frame
{
    public class ControlEqiupFrame : GUIFrameDefaultImpl, IFrameNeedLazyFresh
    {

        /// <summary>
        /// Picks which strengthen frame opens; OnDeactive resets it to eEquipment, so a caller
        /// wanting the treasure path must set it again before each activation.
        /// </summary>
        public EPlayerPackageType packType = EPlayerPackageType.eEquipment;
        /// <summary>
        /// Tells UpdateBtnGroup which button group to hide: eFromAttr hides the FromList group,
        /// eFromList hides the FromAttr group, and eNone leaves both visible.
        /// </summary>
        public enum EControlFrameType
        {
            eFromList,
            eFromAttr,
            eNone
        }

        public EControlFrameType controlType = EControlFrameType.eNone;
        /// <summary>
        /// Index into the rebuilt treasure list whose element GetTreaData removes; it must be below
        /// that list's count.
        /// </summary>
        public int curSelectedIdx = 0;
        //--------------------------------
        String prefabPath = "UI/Prefab/Layer_Background/EquipControl.prefab";
        String equipIconPath = "Up/Equip_Icon/Icon";
        String path_equipName = "Up/equip_name";
        String path_level = "Up/equip_level";
        String path_desc = "Up/equip_desc";
        String path_vale = "Down/UpdateExpend/gold_num";
        String btnFromList = "Down/ControlBtn/FromList";
        String btnFromAttr = "Down/ControlBtn/FromAttr";
        AssetRef frameAsset;
        EquipData eData;

        public ControlEqiupFrame(int id)
            : base(id)
        { }

        //-------------------------------

        public GameObject LazyGetRoot()
        {
            return base.GetRoot();
        }
        public void Sell(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // With no selected item there is nothing to price or remove, so the click is ignored.
            if (eData == null)
            {
                return;
            }

            // A nonzero team_index blocks the sale, so only a tip is shown and no confirmation box
            // opens.
            if (eData.equip_List.team_index != 0)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(70153), EMsgBoxType.eTips, null, null);
                return;
            }

            // The confirm text gets the localized item name and the exp_cost_add value for the
            // item's current level; SellOk runs only if the OK button is pressed.
            MessageBox.Show(MLangMgr.Inst().GetTextById(70152, new string[] { MLangMgr.Inst().GetText(eData.equip_Info.name), Formula_cs.GetEquipLvInfo(eData.equip_List.level, eData.equip_Info.id).exp_cost_add.ToString() }), 
                EMsgBoxType.eOkAndCancelBtn, new MessageBox.OnClickMsgBtnCB(SellOk), null);
        }

        private void SellOk()
        {
            // Single-player mode skips the server: it removes the item, adds a flat 50 diamonds
            // and closes this frame with Deactive instead of BackFrame.
            if (SysUtil.isSingle)
            {
                LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[0].RemoveItem(eData);
                LocalUserData.GetInstance().userListData.diamond = LocalUserData.GetInstance().userListData.diamond + 50;
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameMgr.PublicFormId.Control_Equip, true);
                EquipTools.GetInstance().FreshEquipFramesUserMeta();
                return;
            }
            // Input stays blocked until the server callback runs and unblocks it, on success and
            // on error alike.
            UIUtil.BlockScreenForWaiting(true);
            CTSsellEqpt ss = new CTSsellEqpt();
            ss.Type = eData.equip_Info.type;
            ss.Eqpt_ids = new List<int>() { eData.equipNet.id };
            Logger.Assert(false, " equip id : " + eData.equipNet.id);
            SocketClient.ShareInstance().SendMsg(ss, (JsonObject jd) =>
                {
                    UIUtil.BlockScreenForWaiting(false);
                    STCsellEqpt sd = new STCsellEqpt();
                    sd.Parse(jd);
                    // The local package changes only after the server reports OK; any other code
                    // is passed as a "nethint" event and the frame stays open.
                    if (sd.code == ErrorCode.OK)
                    {
                        LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[0].RemoveItem(eData);
                        
                        // back to upper frame.
                        GUIFrameMgrFactory.GetInstance().BackFrame();
                        EquipTools.GetInstance().FreshEquipFramesUserMeta();
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", sd.code);
                    }
                   
                });
        }

        /// <summary>
        /// A null argument keeps the previous eData, while an object that is not an EquipData
        /// throws on the cast.
        /// </summary>
        public void LazyFresh(System.Object obj)
        {
            if (obj == null)
            {
                return;
            }

            eData = (EquipData)obj;
        }


        /// <summary>
        /// Rebuilds the shared _equipTreaList from every non-null treasure package item, then
        /// removes the element at curSelectedIdx. List.Remove drops the first equal entry, and an
        /// empty list or an out-of-range index throws.
        /// </summary>
        public void GetTreaData()
        {
            List<EquipData> unUsedData = new List<EquipData>();
            List<IPackageItem> list;
            LocalUserData.GetInstance()._equipTreaList.Clear();

            Formula_cs.GatAllEquipListInfo(out list, EPlayerPackageType.eTreasure);
            foreach (IPackageItem deck in list)
            {
                if (deck == null)
                {
                    continue;
                }
                unUsedData.Add((EquipData)deck.GetData());
            }
            for (int i = 0, icount = unUsedData.Count; i < icount; i++)
            {
                LocalUserData.GetInstance()._equipTreaList.Add(unUsedData[i]);
            }

            LocalUserData.GetInstance()._equipTreaList.Remove(LocalUserData.GetInstance()._equipTreaList[curSelectedIdx]);
        }
        /// <summary>
        /// Feature eReforceEquipments gates strengthening by player level. Below the required level, a tip shows
        /// that level and nothing opens.
        /// </summary>
        public void Strengthen(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (!UICommonUtil.CanPlayerClick((int)EHomeFeature.eReforceEquipments, LocalUserData.GetInstance().userListData.level))
            {
                var msgid = Formula_cs.GetMsgByID((int)EHomeFeature.eReforceEquipments);
                var level = Formula_cs.GetLevelByID((int)EHomeFeature.eReforceEquipments);
                var msg = MLangMgr.Inst().GetTextById(msgid, new string[] { level.ToString() });
                MessageBox.Show(msg, EMsgBoxType.eTips, null, null);
                return;
            }

            // The treasure path rebuilds the shared treasure list before forwarding, and the
            // equipment path only passes eData; both forward without closing this frame.
            if (packType == EPlayerPackageType.eTreasure)
            {
                var frame = (TreaStrengthenFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameMgr.PublicFormId.Control_Trea_Strengthen);
                GetTreaData();
                frame.mEData = eData;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameMgr.PublicFormId.Control_Trea_Strengthen, false);
            }
            else
            {
                var frame = (EquipStrengthen)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameMgr.PublicFormId.Control_Strengthen);
                frame.mEData = eData;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameMgr.PublicFormId.Control_Strengthen, false);
            }
        }
        void EquipTakeOn(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Modal frames are released before the card frame is pushed, and the equip attribute
            // tab is flagged to show take-on tips before ShowCardAttrWithEquip runs.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
            GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameMgr.PublicFormId.Frame_Trick_Card, true);
            TabCardEquipAttr tabEquipAttr = (TabCardEquipAttr)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameMgr.PublicFormId.Frame_Card_EquipAttr);
            tabEquipAttr.showTakeOnEquipTips = true;
            ChangeFormFrame pnl = (ChangeFormFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameMgr.PublicFormId.Frame_Trick_Card);
            pnl.ShowCardAttrWithEquip(null, null, "1");
        }
        void ShowEquipList(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
            GUIFrameMgrFactory.GetInstance().BackFrame();
            EquipTools.GetInstance().ShowEquipListFrame();
        }
        /// <summary>
        /// Calls TakeOffEquip with no argument, then pops this frame.
        /// </summary>
        void EquipTakeOff(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            EquipTools.GetInstance().TakeOffEquip();
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        public void ReFresh()
        {
            // Both the loaded root and eData are required; the assert message names eData when
            // both are missing.
            if (null == base.GetRoot() || eData == null)
            {
                Logger.Assert(false, ((eData == null) ? "eData " : "GetRoot") + " Is null in ControlEquipFrame!");
                return;
            }
            EquipCardMono eCardMono = base.GetRoot().GetComponent(typeof(EquipCardMono)) as EquipCardMono;
            if (null == eCardMono)
            {
                Logger.Assert(false, this.GetType().ToString() + "  EquipCardMono is null!");
                return;
            }
            // The card component draws from mData, so eData is assigned before FreshCard is
            // called.
            eCardMono.mData = eData;
            eCardMono.FreshCard();

            UpdateBtnGroup(controlType);
        }
        void UpdateBtnGroup(EControlFrameType aControlType)
        {
            if (null == base.GetRoot())
            {
                return;
            }
            Logger.LogMsg("UpdateBtnGroup!");
            Transform listGroup = GetRoot().transform.FindChild(btnFromList);
            Transform attrGroup = GetRoot().transform.FindChild(btnFromAttr);
            // Both groups are reactivated first, so a group hidden by an earlier call returns
            // before the new type hides the other one.
            if (null != listGroup)
            {
                listGroup.gameObject.SetActiveRecursively(true);
            }
            if (null != attrGroup)
            {
                attrGroup.gameObject.SetActiveRecursively(true);
            }
            Transform target = null;
            switch (aControlType)
            {
                case EControlFrameType.eFromAttr:
                    target = GetRoot().transform.FindChild(btnFromList);
                    break;
                case EControlFrameType.eFromList:
                    target = GetRoot().transform.FindChild(btnFromAttr);
                    break;
                default:

                    break;
            }

            if (null != target)
            {
                target.gameObject.SetActiveRecursively(false);
            }
        }
        public void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            //Frame backEvent
            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_ESC] += FormBack;
            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_STRENGTHEN] += Strengthen;
            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_SELL] += Sell;
            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_EQUIP] += EquipTakeOn;

            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_UNLOAD] += ShowEquipList;

            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_ASSITENT] += EquipTakeOff;
            // Redraws only if the asynchronous prefab load has already set the root; otherwise
            // ReFresh logs an assertion and returns.
            ReFresh();
			
			// On the first visit to the strengthen feature, an assistant tutorial message opens
			// with the frame; OnDeactive later reports that first visit to the server.
			if(LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReforceEquipments))
			{
				int tutorialMsg = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eReforceEquipments);
				UICommonUtil.ShowAssistant( tutorialMsg );
			}
        }

        public override void OnDeactive()
        {
			if(LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReforceEquipments))
			{
				UICommonUtil.NoticeServerFirstClickNewFeature( EHomeFeature.eReforceEquipments );
			}
			
            //Frame backEvent
            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_ESC] -= FormBack;
            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_STRENGTHEN] -= Strengthen;
            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_SELL] -= Sell;
            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_EQUIP] -= EquipTakeOn;

            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_UNLOAD] -= ShowEquipList;

            GUIEventMgr.funcs[(int)Welvavex.Base.Event.GUI.eGUI_BTN_ASSITENT] -= EquipTakeOff;

            // Restored to the equipment default so the next opening does not reuse the treasure
            // path.
            packType = EPlayerPackageType.eEquipment;
            
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is given by name and matches OnLoadFinished below.
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            // The reference taken here is balanced by the Release in OnRelease, which also nulls
            // the field so a second release does nothing.
            frameAsset.AddRef();
            GameObject go = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
            SetRoot(go);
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

        public EquipData mEData
        {
            get
            {
                return eData;
            }
            set
            {
                eData = value;
            }
        }
    }
}

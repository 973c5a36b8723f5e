/*
 * Singleton helper shared by the equipment frames. It finds frames through GUIFrameMgrFactory by
 * FrameID and redraws them through IFrameNeedLazyFresh. It also handles take-on and take-off,
 * one-key equip, quick sell and pack expansion. Network actions share one pattern: block the
 * screen and send a CTS message. When the reply arrives, unblock and parse the STC. On
 * ErrorCode.OK, update LocalUserData and refresh frames; on any other code, dispatch a "nethint"
 * event with it. Flows that wait on a MessageBox keep their state in fields between the prompt and
 * the reply.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;

namespace Welvavex.Logic.UI.Frame {
public class EquipTools
{
	/// <summary>
	/// Gold from the last quick-sell event, shown in the success tip.
	/// </summary>
	private int money_by_quicksell;
	/// <summary>
	/// tabNum and refCb are written by OnEquipPackageExpand and read after the player confirms. A
	/// second expand prompt overwrites them.
	/// </summary>
	private EPackType tabNum = EPackType.eEquipmentTabIndex;
	private Void_Void refCb;
	IFrameWithEquipInfo getListTabNumber;
	private EquipTools(){}
	static EquipTools instance;

	delegate void Void_LazyFresh(System.Object data);

	public void FreshEquipFramesUserMeta()
	{
		// Redraws the equip list with null data, and only if that frame exists.
		IFrameNeedLazyFresh equipList = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.EquipList) as IFrameNeedLazyFresh;
		if (equipList != null) equipList.LazyFresh(null);
	}
	public void RefPack(){
		IFrameNeedLazyFresh equipList = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.EquipList) as IFrameNeedLazyFresh;
		if (equipList != null) equipList.LazyFresh(null);
	}
	public void FreshEquip(){
	
		// The card frame is used as the data source when it has a root. Otherwise the equip list
		// is used.
		IFrameNeedLazyFresh equip = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.CardStateWithEquip) as IFrameNeedLazyFresh;
		if (equip == null || equip.LazyGetRoot() == null)
		{
			equip = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.EquipList) as IFrameNeedLazyFresh;
		}
		IFrameWithEquipInfo cardEquip = equip as IFrameWithEquipInfo;
		EquipData eData = cardEquip.GetEquipData();
		// The same data is then pushed to each of these frames that exists: the source,
		// strengthen, control and card frames. When the card frame is the source, it receives the
		// data twice.
		if (equip != null) { 
			Logger.Assert(false, "LazyFresh1");
			equip.LazyFresh(eData);
		}
		
		IFrameNeedLazyFresh eStrengthen = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.EquipStrengthen) as IFrameNeedLazyFresh;
		if (eStrengthen != null) 
		{ 
			Logger.Assert(false, "LazyFresh2");
			eStrengthen.LazyFresh(eData);
		}
		Logger.Assert(false, "LazyFresh3");
		IFrameNeedLazyFresh evolution = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ControlEquipFrame) as IFrameNeedLazyFresh;
		if (evolution != null) {
			Logger.Assert(false, "LazyFresh4");
			evolution.LazyFresh(eData);
		}
		
		IFrameNeedLazyFresh ce = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.CardStateWithEquip) as IFrameNeedLazyFresh;
		if (ce != null) {
			Logger.Assert(false, "LazyFresh4");
			ce.LazyFresh(eData);
		}
	}

	public void FreshCardWithEquip(){
		IFrameNeedLazyFresh cEquip = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.CardStateWithEquip) as IFrameNeedLazyFresh;
		if (cEquip != null) cEquip.LazyFresh(null);
	}

	public void TakeOffEquip(){

		IFrameWithEquipInfo cardEquip = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.CardStateWithEquip) as IFrameWithEquipInfo;
		// Equip and role both come from the card frame.
		EquipData eData = cardEquip.GetEquipData();
		RoleData roleData = cardEquip.GetRoleData();

		if(eData == null){
			Logger.LogWarning("Nothing to Take off!");
			return ;
		}
		// The old team index is kept so UpdateEquipItem can move the item from that form to 0.
		int lastFormId = eData.equip_List.team_index;
		UnityEngine.Debug.LogWarning("TakeOffEquip Card ; "+ roleData.cardListData.id.ToString() +" card_id : "+ roleData.cardListData.card_id.ToString());

		if(SysUtil.isSingle){
			// In single mode, an item already at team index 0 is left alone.
			if(eData.equipNet.team_index == 0){
				return ;
			}
			eData.equipNet.team_index = 0;
			LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(0, lastFormId, eData.equipNet);

			return ;
		}

		UIUtil.BlockScreenForWaiting(true);
		CTSchangeEqpt ctsData = new CTSchangeEqpt();
		ctsData.Card_id = roleData.cardListData.id;
		ctsData.Pos = eData.equip_Info.pos;
		// Take-off sends -1 as the equip id for the slot at Pos. TakeOnEquip sends the real id.
		ctsData.Eqpt_id = -1;

		SocketClient.ShareInstance().SendMsg(ctsData, delegate(SimpleJson.JsonObject jd) {
			UIUtil.BlockScreenForWaiting(false);
			STCchangeEqpt stcData = new STCchangeEqpt();
			stcData.Parse(jd);
			if(stcData.code == ErrorCode.OK){
				// Local state changes only after the server confirms.
				eData.equipNet.team_index = 0;

				LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(0,lastFormId, eData.equipNet);

				FreshCardWithEquip();
			}
			else{
				EventSystem.Instance().DispatchEvent("nethint", stcData.code);
			}
		});

	}

	public void TakeOnEquip(EquipData eData)
	{
		IFrameWithEquipInfo cardEquip = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.CardStateWithEquip) as IFrameWithEquipInfo;
		// The target form comes from the card frame's selection, and lastFormId is read before
		// anything changes. Nothing happens without a role.
		int formId = cardEquip.GetSelectedFormId();
		int lastFormId = eData.equip_List.team_index;
		int cardId = -1;
		RoleData roleData = cardEquip.GetRoleData();
		if(roleData == null)
			return;
		cardId = roleData.cardListData.id ;

		UnityEngine.Debug.LogWarning("TakeOnEquip Card ; "+ cardId.ToString() +" card_id : "+ roleData.cardListData.card_id.ToString());
		
		if(SysUtil.isSingle){
			Logger.Assert(false ,"take On Equip : lastFormId : "+ lastFormId.ToString() + " new FormId :  "+ formId.ToString());
			eData.equipNet.team_index = formId;
			LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(formId,lastFormId, eData.equipNet);
			return ;
		}

		UIUtil.BlockScreenForWaiting(true);
		CTSchangeEqpt ctsData = new CTSchangeEqpt();
		ctsData.Card_id = cardId;
		ctsData.Eqpt_id = eData.equipNet.id;
		ctsData.Pos = eData.equip_Info.pos;
		SocketClient.ShareInstance().SendMsg(ctsData, delegate(SimpleJson.JsonObject jd) {
			UIUtil.BlockScreenForWaiting(false);
			STCchangeEqpt stcData = new STCchangeEqpt();
			stcData.Parse(jd);
			if(stcData.code == ErrorCode.OK){
				eData.equipNet.team_index = formId;
				Logger.LogWarning("Warning -------- changeEquip Succeed! ");

				LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(formId,lastFormId, eData.equipNet);
	
				FreshCardWithEquip();
			}
			else{
				EventSystem.Instance().DispatchEvent("nethint", stcData.code);
			}
		});

	}

	/// <summary>
	/// One-key equip for a card, over the network only. On success it only redraws the card frame
	/// and leaves the local package data untouched.
	/// </summary>
	public void TakeOnEquipFast(RoleData rd)
	{
		if(null == rd){
			Logger.Assert(false, " no roleData to take on eqpt!");
			return;
		}
		UIUtil.BlockScreenForWaiting(true);
		CTSequip1Key takeOnEquipCts = new CTSequip1Key();
		takeOnEquipCts.Card_id = rd.cardListData.id;
		SocketClient.ShareInstance().SendMsg(takeOnEquipCts, delegate(SimpleJson.JsonObject jd) {
			UIUtil.BlockScreenForWaiting(false);
			STCequip1Key stcData = new STCequip1Key();
			stcData.Parse(jd);
			if(stcData.code == ErrorCode.OK){
				FreshCardWithEquip();
			}
			else{
				EventSystem.Instance().DispatchEvent("nethint", stcData.code);
			}
		});
	}

	public void ShowControlEquipFrame(EquipData eData, ControlEqiupFrame.EControlFrameType cType)
	{
		ControlEqiupFrame ceFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ControlEquipFrame) as ControlEqiupFrame;
		// Type and data are set before ShowModal so the frame sees them when it activates.
		ceFrame.controlType = cType;
		ceFrame.mEData = eData;
		GUIFrameMgrFactory.GetInstance().ShowModal((int)FrameID.ControlEquipFrame);
	}

	public void ShowEquipListFrame()
	{
		EquipListFrame eListFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.EquipList) as EquipListFrame;
		if(eListFrame == null) 
		{
			Logger.Assert(false, "Equip List Frame is Null!");
			return;
		}
		
		IFrameWithEquipInfo cardEquip = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.CardStateWithEquip) as IFrameWithEquipInfo;
		// Without a card frame, the list opens in select mode with no position filter (-1) and no
		// tab.
		if(null == cardEquip){
			Logger.Assert(false, "CardAttrWithEquip Null!");
			eListFrame.mListState = EEquipListState.eSelect ;
			eListFrame.mPosFilter = -1;
			eListFrame.mEquipTab = null;
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)FrameID.EquipList);
			return;
		}
		int pos = cardEquip.GetEquipData().equip_Info.pos;
		int cardIndex = cardEquip.GetRoleData().cardListData.id;
		Logger.LogMsg("EquipList Tools ShowEquipListFrame!" + pos.ToString() + "  cardId   "+ cardIndex.ToString());
		GUIFrameMgrFactory.GetInstance().Deactive((int)FrameID.ControlEquipFrame);
		eListFrame.mListState = EEquipListState.eSelect;
		eListFrame.mPosFilter = pos;
		// A slot above 4 switches the list to tab 4. For example, pos 5 sets treaTab to 4, while
		// pos 3 leaves treaTab unchanged.
		if(4 < pos)
			eListFrame.treaTab = 4;
		eListFrame.mEquipTab = cardEquip;
		eListFrame.isBack = true;
		GUIFrameMgrFactory.GetInstance().ForwardFrame((int)FrameID.EquipList);
	}
	
	public void ShowEquipPop(EPackType packType)
	{
		EquipPop eListFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.EquipPop) as EquipPop;
		// The pack type is written before the popup is shown, because its buy button reads it.
		eListFrame.packType = packType;
		GUIFrameMgrFactory.GetInstance().ShowModal((int)FrameID.EquipPop, false);
	}

	public void OnQuickSell()
	{
		// Text 70188 is the confirmation. OK leads to OnQuickSellOk, and cancel does nothing.
		MessageBox.Show(MLangMgr.Inst().GetText(70188),EMsgBoxType.eOkAndCancelBtn,OnQuickSellOk);
	}

	void OnQuickSellOk(){
		EquipmentHandler.QuickSell();
		// ShowQuick unregisters itself, so each confirmed sell gets one listener.
		IEventFactory.GetInstance().RegisterEvent(EventID.PlayerEquipmentChanged, ShowQuick);
	}
	public void ShowQuickSellOkTips(){
		MessageBox.Show(MLangMgr.Inst().GetTextById(70189, new string[]{money_by_quicksell.ToString()}),EMsgBoxType.eTips );
	}
	public void ShowQuick(Welvavex.Base.Event.EventDataBase data){
		// The event data must be an Event_EquipDataChanged. Its gold is kept for the tip that
		// follows.
		Util.Event_EquipDataChanged equipData = (Util.Event_EquipDataChanged)data;
		money_by_quicksell = equipData.gold;
		IFrameNeedLazyFresh equipList = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.EquipList) as IFrameNeedLazyFresh;
		equipList.LazyFresh(null);
		ShowQuickSellOkTips();
		IEventFactory.GetInstance().UnregisterEvent(EventID.PlayerEquipmentChanged, ShowQuick);
	}
	public void OnEquipPackageExpand(EPackType packType,Void_Void endCb = null){
		getListTabNumber = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.EquipList) as IFrameWithEquipInfo;
		refCb = endCb;
		// The request expands the same pack the dialog text reads.
		tabNum = packType;
		// The dialog text gets "5", the pack's bag name and its diamond cost, both read from
		// Formula_cs.GetEquipInfo for this pack.
		MessageBox.Show(MLangMgr.Inst().GetTextById(70155,new string[]{"5",
			MLangMgr.Inst().GetText( Formula_cs.GetEquipInfo((int)packType).bag_name), 
			Formula_cs.GetEquipInfo((int)packType).diamond.ToString()}),
			EMsgBoxType.eOkAndCancelBtn, OnExpandOk);
	}
	void OnExpandOk(){
		Net_ExpandPackageCap();
	}
	public void Net_ExpandPackageCap(){
		UIUtil.BlockScreenForWaiting(true);
		CTSextendPackage ctsData = new CTSextendPackage();
		// The pack type stored by the last prompt picks which pack grows.
		ctsData.PackageType = (int)tabNum;
		
		SocketClient.ShareInstance().SendMsg(ctsData, delegate(SimpleJson.JsonObject jd) {
			UIUtil.BlockScreenForWaiting(false);
			STCextendPackage stcData = new STCextendPackage();
			stcData.Parse(jd);
			if(stcData.code == ErrorCode.OK){
				Logger.Assert(false, "Expand equipPackage Succeed!");
				// The server's new maximum replaces the capacity at the pack's index. Then the
				// optional callback runs and the success tip is shown.
				LocalUserData.GetInstance().mPlayerPackageData.dPackCap[(int)tabNum] = stcData.Max;
				if(null != refCb)
					refCb();
				MessageBox.Show(MLangMgr.Inst().GetText(50045), EMsgBoxType.eTips);
			}
			else{
				EventSystem.Instance().DispatchEvent("nethint", stcData.code);
			}
		});
	}

	public static EquipTools GetInstance(){
		// Created on first use and shared afterwards.
		if(instance == null){
			instance = new EquipTools();
		}
		return instance;
	}
}
}

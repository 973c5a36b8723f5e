/*
 * Upgrades the equipment held in eData, either one step or to the top, and plays the level-up
 * effect. With SysUtil.isSingle set, both buttons change local gold and level directly. Otherwise
 * they send a request and pass the level increments in the reply to ShowTime. ShowTime stores them
 * and starts EquipLevelUpMono, whose m_CallLeveUp is ReFresh, so each effect step advances eData
 * and redraws the card. When the player leaves through FormBack, EquipLastLeveResults recomputes
 * the final data from the eCurData snapshot and hands it to ControlEqiupFrame. mEData must be set
 * before activation, because OnActive calls ReFresh(0).
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Object = UnityEngine.Object;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Logic.UI.Frame {
/// <summary>
/// 装备强化界面
/// </summary>
public class EquipStrengthen :GUIFrameDefaultImpl,IFrameNeedLazyFresh {
			
	private string prefabPath = "UI/Prefab/Layer_Background/EquipStrengthen.prefab";
	private string equipIconPath = "Up/Equip_Icon/Icon";
	private string path_equipName = "Up/equip_name";
	private string path_level = "Up/equip_level";
	private string path_desc = "Up/equip_desc";
	private string path_vale = "Down/UpdateExpend/gold_num";
	/// <summary>
	/// Both components are looked up again in each OnActive from the instantiated root.
	/// </summary>
	private EquipLevelUpMono levelUpMono = null;
	private EquipCardMono ecMono = null;
	private AssetRef frameAsset = null;
	EquipData eData;
	/// <summary>
	/// Snapshot of eData taken when an upgrade reply arrives, so the final result can be recomputed
	/// however many effect steps have run.
	/// </summary>
	EquipData eCurData;
	/// <summary>
	/// Level increments from the last upgrade reply, used by EquipLastLeveResults.
	/// </summary>
	private List<int> lLevelUpQueue = new List<int>();

	public EquipStrengthen(int id):base(id){

	}


	void StrengthenOnce(GameObject btnGo , Object obj , string command){
		// Single mode costs 50 gold and adds 2 levels locally with no server round trip, then
		// refreshes the equip list frame.
		if(SysUtil.isSingle){
			LocalUserData.GetInstance().userListData.gold -= 50 ;
			eData.equip_List.level += 2;
			EquipTools.GetInstance().FreshEquipFramesUserMeta();
			return;
		}
		// Input stays blocked until the reply arrives. The callback unblocks before it checks the
		// code.
		UIUtil.BlockScreenForWaiting(true);
		CTSupgradeEqpt ctsLevelUp = new CTSupgradeEqpt();
		ctsLevelUp.Eqpt_id = eData.equipNet.id;
		SocketClient.ShareInstance().SendMsg(ctsLevelUp, delegate(SimpleJson.JsonObject jd) {
			UIUtil.BlockScreenForWaiting(false);
			STCupgradeEqpt stcData = new STCupgradeEqpt();
			stcData.Parse(jd);
			if(stcData.code == ErrorCode.OK){
				// The one-step reply carries a single increment. It is wrapped in a one-element
				// list so both buttons feed ShowTime the same way.
				ShowTime(new List<int>(){stcData.LevelUp});
			}
			else{
				EventSystem.Instance().DispatchEvent("nethint", stcData.code);
			}
		});

	}
	public GameObject LazyGetRoot(){
		return GetRoot();
	}
	void StrengthenTop(GameObject btnGo , Object obj , string command){
		if(SysUtil.isSingle){
			LocalUserData.GetInstance().userListData.gold -= 100 ;
			eData.equip_List.level += 2;
			EquipTools.GetInstance().FreshEquipFramesUserMeta();
			return;
		}
		UIUtil.BlockScreenForWaiting(true);
		CTSupgradeEqpt1Key ctsLevelUp = new CTSupgradeEqpt1Key();
		ctsLevelUp.Eqpt_id = eData.equipNet.id;
		SocketClient.ShareInstance().SendMsg(ctsLevelUp, delegate(SimpleJson.JsonObject jd) {
			UIUtil.BlockScreenForWaiting(false);
			STCupgradeEqpt1Key stcData = new STCupgradeEqpt1Key();
			stcData.Parse(jd);
			Logger.LogWarning("stc.code : " + stcData.code.ToString());
			if(stcData.code == ErrorCode.OK){
				ShowTime(stcData.LevelUp);
			}
			else if(stcData.code == ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD){
				UICommonUtil.OnBuyGold(null , null, string.Empty);
			}
			else{
				EventSystem.Instance().DispatchEvent("nethint", stcData.code);
			}
		});
	}
	void ShowTime(List<int> levelUpQueue){
		// The queue and snapshot are stored before the root and mono checks, so FormBack can still
		// apply the result when no effect plays.
		lLevelUpQueue = levelUpQueue;
		eCurData = eData;
		if(null == GetRoot()){
			return;
		}

		if(null == levelUpMono){
			return;
		}

		levelUpMono.StartLevelUpEffect(levelUpQueue);
	}

	public EquipData EquipLastLeveResults()
	{
		// Sums the increments but skips any entry above 1000. For example, {1, 2, 1500, 3} totals
		// 6, and eData becomes GetNextEquipData(eCurData, 6). With an empty queue, eData is
		// returned as it is.
		int totalLevelUp = 0;
		if(0 < lLevelUpQueue.Count){
			for(int i = 0 ; i< lLevelUpQueue.Count ; i++){
				if(1000 < lLevelUpQueue[i]){
					continue;
				}
				totalLevelUp += lLevelUpQueue[i];
			}
			eData = Formula_cs.GetNextEquipData(eCurData,totalLevelUp);
		}
		return eData;
	}
	public void LazyFresh(System.Object obj){
		if(obj == null)
			return;
		
	}

	/// <summary>
	/// Advances eData by i levels and shows it on the card, together with a preview one level
	/// higher. OnActive passes 0 to draw the current state, and levelUpMono passes each step's
	/// increment. Without a root, eData or the card mono, it asserts and returns.
	/// </summary>
	public void ReFresh(int i, bool isLastLevelUp = false)
	{
		if(null == GetRoot() || null == eData){
			Logger.Assert(false, (eData == null?"eData ":"GetRoot") + " Is null in ControlEquipFrame!");
			return;
		}
		Logger.LogMsg("eData level : " + eData.equip_List.level.ToString());
		if(null == ecMono){
			Logger.Assert(false,this.GetType().ToString() + "  EquipCardMono is null!");
			return;
		}
		eData = Formula_cs.GetNextEquipData(eData,i);
		ecMono.mData = eData;
		ecMono.mNextLvData = Formula_cs.GetNextEquipData(eData, 1);
		ecMono.FreshCard();
	}

	public void FormBack(GameObject btnGo , Object obj , string command){
		ControlEqiupFrame ceFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ControlEquipFrame) as ControlEqiupFrame;
		ceFrame.mEData = EquipLastLeveResults();
		// Clearing the queue right after use keeps a later call from applying the same increments
		// again.
		lLevelUpQueue.Clear();
		ceFrame.ReFresh();
		GUIFrameMgrFactory.GetInstance().BackFrame();
	}
	
	public void BackBottom(GameObject btnGo , Object obj , string command){
		GUIFrameMgrFactory.GetInstance().Bottom4FrameStack();
	}
	
	override public void OnInitOnce()
	{		

	}
	
	override public void OnActive()
	{
		base.OnActive();
		
		GUIEventMgr.funcs[(int)ControlID.Control_Item_BackTo]	+= new GUIEventMgr.EventFunction(FormBack);
		GUIEventMgr.funcs[(int)ControlID.Control_BackBottom]	+= new GUIEventMgr.EventFunction(BackBottom);
		GUIEventMgr.funcs[(int)ControlID.Control_EquipStrengthen_Btn]	+= new GUIEventMgr.EventFunction(StrengthenOnce);
		GUIEventMgr.funcs[(int)ControlID.Control_EquipStrengthen_Track_Btn]	+= new GUIEventMgr.EventFunction(StrengthenTop);

		// The root must already exist, which means the asset has loaded. It must hold an
		// EquipLevelUpMono in its children and an EquipCardMono on itself.
		levelUpMono = GetRoot().GetComponentInChildren(typeof(EquipLevelUpMono)) as EquipLevelUpMono;
		ecMono = GetRoot().GetComponent(typeof(EquipCardMono)) as EquipCardMono;
		levelUpMono.m_CallLeveUp = ReFresh;
		ReFresh(0);
	}
	
	override public void OnDeactive()
	{
		base.OnDeactive();
		
		GUIEventMgr.funcs[(int)ControlID.Control_Item_BackTo]	-= new GUIEventMgr.EventFunction(FormBack);
		GUIEventMgr.funcs[(int)ControlID.Control_BackBottom]	-= new GUIEventMgr.EventFunction(BackBottom);
		GUIEventMgr.funcs[(int)ControlID.Control_EquipStrengthen_Btn]	-= new GUIEventMgr.EventFunction(StrengthenOnce);
		GUIEventMgr.funcs[(int)ControlID.Control_EquipStrengthen_Track_Btn]	-= new GUIEventMgr.EventFunction(StrengthenTop);
		eCurData = null;
		// Resets the upgrade state so the next visit starts without a stale queue.
		lLevelUpQueue = new List<int>();
	}
		
	public override void OnLoadAsset()
	{
		
		base.OnLoadAsset();
		IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");

	}

	void OnLoadFinished(string name, AssetRef asset)
	{
		frameAsset = asset;
		// The extra reference holds the asset until OnRelease calls Release.
		frameAsset.AddRef();
		GameObject frame = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;

		SetRoot(frame);
	}

	public override void OnRelease()
	{
		base.OnRelease();
		if(frameAsset != null)
		{
			frameAsset.Release();
			frameAsset = null;
		}
	}

	public EquipData mEData{
		// Callers set this before showing the frame, and FormBack reads the final value through
		// EquipLastLeveResults.
		get { return eData;}
		set { eData = value;}
	}
}
}

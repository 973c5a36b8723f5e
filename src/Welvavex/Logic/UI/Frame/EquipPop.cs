/*
 * Runs the popup shown when a pack is full, with buttons to quick sell, to buy pack space, or to
 * close. OnActive hooks the three handlers into the GUIEventMgr.funcs slots for their control IDs,
 * and OnDeactive removes them. Each handler ends by deactivating the popup. The prefab is loaded
 * asynchronously in OnLoadAsset, and OnLoadFinished makes the instance the frame root.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Object = UnityEngine.Object;

namespace Welvavex.Logic.UI.Frame {
public class EquipPop :GUIFrameDefaultImpl {

	/// <summary>
	/// EquipTools.ShowEquipPop writes this before showing the popup, and the buy button expands
	/// this pack.
	/// </summary>
	public EPackType packType = EPackType.eEquipmentTabIndex;

	public EquipPop(int id):base(id){ 

	}

	override public void OnActive()
	{
		base.OnActive();
		
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_Pop_Sell]	+= new GUIEventMgr.EventFunction(EquipPopSell);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_Pop_Close]	+= new GUIEventMgr.EventFunction(EquipPopClose);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_Pop_Buy]		+= new GUIEventMgr.EventFunction(EquipPopBuy);
		
	}
	
	override public void OnDeactive()
	{
		base.OnDeactive();
		
		// A new delegate over the same instance method is equal to the one added in OnActive, so
		// this removes that handler.
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_Pop_Sell] 	-= new GUIEventMgr.EventFunction(EquipPopSell);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_Pop_Close] 	-= new GUIEventMgr.EventFunction(EquipPopClose);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_Pop_Buy] 	-= new GUIEventMgr.EventFunction(EquipPopBuy);
	}
	
	public void EquipPopClose(GameObject go, Object obj, string command) {
		GUIFrameMgrFactory.GetInstance().Deactive((int)FrameID.EquipPop);
	}
	
	public void EquipPopBuy(GameObject go, Object obj, string command) {
		// No end callback is passed. The popup closes at once, while the expand confirmation box
		// is still open.
		EquipTools.GetInstance().OnEquipPackageExpand(packType,null);
		GUIFrameMgrFactory.GetInstance().Deactive((int)FrameID.EquipPop);
	}
	
	public void EquipPopSell(GameObject go, Object obj, string command) {
		EquipTools.GetInstance().OnQuickSell();
		GUIFrameMgrFactory.GetInstance().Deactive((int)FrameID.EquipPop);
	}
		
	public override void OnLoadAsset()
	{
		
		base.OnLoadAsset();

		// The callback is named by this string, so it must match OnLoadFinished below.
		IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BackpackFull.prefab", this, "OnLoadFinished");

	}

    public void OnShowPop(){
    	
    }

	public void OnLoadFinished(string name, AssetRef ass)
	{
		GameObject go = Object.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;
		SetRoot(go);
	}

}
}

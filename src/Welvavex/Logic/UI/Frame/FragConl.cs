/*
 * Shows one fragment's card and lets the player combine it or go and get more. The caller sets
 * pdata before activation. OnActive registers five button handlers and calls Ref, which shows
 * either the synthesis button or the "GetWay" panel, based on the fragment count, and fills
 * FragCardMono. Synthesis registers a one-shot PlayerEquipmentChanged listener and then asks
 * EquipmentHandler to combine. The listener refreshes the pack and closes the frame. The other
 * buttons open the drop stage battle, the UseProp frame or a locked-stage tip, or close the frame.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;
using Object = UnityEngine.Object;

namespace Welvavex.Logic.UI.Frame {
public class FragConl : GUIFrameDefaultImpl
{
	FragCardMono fragMono;
	/// <summary>
	/// Must be set before OnActive, because Ref reads it at once.
	/// </summary>
	public FragData pdata;
	
	public FragConl(int id):base(id){}
		
	public override void OnActive()
	{
		base.OnActive();
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_Frag_Goto]	+= new GUIEventMgr.EventFunction(GoToBattle);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_FragConl_Back]	+= new GUIEventMgr.EventFunction(BackFrame);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_FragConl_Show]	+= new GUIEventMgr.EventFunction(ShowSell);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_FragConl_Sythus]	+= new GUIEventMgr.EventFunction(FragSynth);
		GUIEventMgr.funcs[(int)ControlID.Control_DropStage_Lock_Tips]	+= new GUIEventMgr.EventFunction(DropInfoStageLockTips);
		
		Ref();
	}
	
	public override void OnDeactive()
	{
		base.OnDeactive();
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_Frag_Goto]	-= new GUIEventMgr.EventFunction(GoToBattle);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_FragConl_Back]	-= new GUIEventMgr.EventFunction(BackFrame);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_FragConl_Show]	-= new GUIEventMgr.EventFunction(ShowSell);
		GUIEventMgr.funcs[(int)ControlID.Control_Equip_FragConl_Sythus]	-= new GUIEventMgr.EventFunction(FragSynth);
		GUIEventMgr.funcs[(int)ControlID.Control_DropStage_Lock_Tips]	-= new GUIEventMgr.EventFunction(DropInfoStageLockTips);

	}

	void DropInfoStageLockTips(GameObject go,object obj,string command){
		MessageBox.Show(MLangMgr.Inst().GetText(70166), EMsgBoxType.eTips);
	}
	
	public void FragSynth(GameObject btnGo , Object obj , string command){
		// The listener goes in before the request so the change event is caught even if it fires
		// during the call. The command is the fragment id that SetActive wrote into the button,
		// and int.Parse throws if it is not numeric.
		IEventFactory.GetInstance().RegisterEvent(EventID.PlayerEquipmentChanged, FragChip);
		EquipmentHandler.FragChip(int.Parse(command));
	}
	
	public void FragChip(EventDataBase data){
		
		// Refreshes the pack, removes this listener so it runs once per synthesis, then closes the
		// frame.
		EquipTools.GetInstance().RefPack();
		IEventFactory.GetInstance().UnregisterEvent(EventID.PlayerEquipmentChanged, FragChip);
		GUIFrameMgrFactory.GetInstance().Deactive((int)FrameID.EquipFragControl);
	}
	
	public void ShowSell(GameObject btnGo , Object obj , string command){
		UsePropFrame useProp = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.UseProp) as UsePropFrame;
		// The use-prop frame gets the same fragment data before it is shown.
		useProp.fdata = pdata;
		GUIFrameMgrFactory.GetInstance().ShowModal((int)FrameID.UseProp, false);
	}
	
	public void GoToBattle(GameObject go ,object obj, string command){
		// The drop info frame is closed, the stack is reduced to the bottom and all modals are
		// released before the battle starts with the command.
		GUIFrameMgrFactory.GetInstance().Deactive((int)FrameID.DropStageInfo);
		GUIFrameMgrFactory.GetInstance().Bottom4FrameStack();
		GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
		DropInfoUtil.GetInstance().GoToDropStageBattle(command);
	}

	public void BackFrame(GameObject btnGo , Object obj , string command){
		GUIFrameMgrFactory.GetInstance().Deactive((int)FrameID.EquipFragControl);
	}
	
	public override void OnLoadAsset()
	{
		base.OnLoadAsset();
		
		IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/EquipFragmentControl.prefab", this, "OnLoadFinished");
	}
	
	public void OnLoadFinished(string name , AssetRef ass){
		GameObject frame = GameObject.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;
		SetRoot(frame);
	}
	
	public void SetActive(bool isShow){
		// The synthesis button and the GetWay panel are exclusive. The fragment id is stamped into
		// the button's EventMsg, which FragSynth receives as its command.
		GetRoot().transform.FindChild("Down/ControlBtn/synthesis").gameObject.SetActive(isShow);
		GetRoot().transform.FindChild("Down/ControlBtn/synthesis").GetComponent<BtnMonoHandler>().EventMsg = pdata.fragNet.id.ToString();
		GetRoot().transform.FindChild("GetWay").gameObject.SetActive(!isShow);
	}
	
	public void Ref(){
		// A count equal to the requirement is enough. For example, with synthetic 10, num 8 shows
		// GetWay and num 10 shows synthesis.
		if(pdata.fragNet.num < pdata.frag_Info.synthetic){
			SetActive(false);
		}
		else{
			SetActive(true);
		}
		// The card mono sits on the root itself, and it is fetched again on each refresh.
		fragMono = GetRoot().transform.GetComponent<FragCardMono>();
		
		fragMono.mData = pdata;
		fragMono.FreshCard();
		
	}
}
}

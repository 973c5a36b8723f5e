/*
 * Shows a home-resource panel for either gold or diamond. OpenPanel listens for "OpenHomeRes" from
 * OnInitOnce until OnDestroy; it stores the output type sent with the event and forwards to this
 * frame. OnActive reads that stored type to pick the icon, fills in the local player's name and
 * force, and sets the collect label and the progress slider. The select button sends a gather-all
 * request to the server.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;

public class homeResInfoFrame:GUIFrameDefaultImpl
{
	private bool isCoinOrDiamond;
	EStageOutputType type;

	public homeResInfoFrame(int id) : base(id)
	{
		
	}
	
	public override void OnInitOnce()
	{
		base.OnInitOnce();
        EventSystem.Instance().RegistEventListener("OpenHomeRes",OpenPanel);
	}
	
	public override void OnDestroy()
	{
        EventSystem.Instance().UnregistEventListener("OpenHomeRes", OpenPanel);
	}

   	public void OpenPanel(EventBase eb)
    {
        // SelectPvpMapFrame sends a boxed EStageOutputType, which is unboxed through int here; a
        // null value throws. type must be set before ForwardFrame, because OnActive reads it.
        type = (EStageOutputType)(int)eb.eventValue;
        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ehomeResInfoFrame);
    }

    
	void OnBtnSelect(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
    {
        CTSgatherAll request = new CTSgatherAll();
        // Only failures get handling here: any code other than ErrorCode.OK is passed on as a
        // "nethint" event.
        SocketClient.ShareInstance().SendMsg(request, jo =>
        {
            STCgatherAll ret = new STCgatherAll();
            ret.Parse(jo);
            if (ret.code == ErrorCode.OK)
            {
            }
            else
            {
                EventSystem.Instance().DispatchEvent("nethint",ret.code);
            }
        });
    }

    void OnBack(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().BackFrame();
    }

	public override void OnActive()
	{
		base.OnActive();

        GUIEventMgr.funcs[EGUIEventFunc.OnBack] += OnBack;
		GUIEventMgr.funcs[EGUIEventFunc.OnBtnSelect] += OnBtnSelect;
		// A type other than gold or diamond only logs an error and leaves the icon sprite
		// unchanged.
		if (type == EStageOutputType.eGold)
		{
			UISprite analog = GetRoot().transform.Find("Award/Item1").gameObject.GetComponent<UISprite>();
			analog.spriteName = "gold";
		}
		else if (type == EStageOutputType.eDiamond)
		{
			UISprite analog = GetRoot().transform.Find("Award/Item1").gameObject.GetComponent<UISprite>();
			analog.spriteName = "GEM";
		}
		else
		{
			Logger.LogError("bug outputType exception ");
		}

		Transform playerInfoTransform = GetRoot().transform.FindChild("PlayerInfo");
		// Without a PlayerInfo child, the name and force labels are skipped.
		if (null!= playerInfoTransform)
		{
			UILabel playerName = playerInfoTransform.FindChild("name").GetComponent(typeof(UILabel)) as UILabel;
			playerName.text = LocalUserData.GetInstance().userListData.user_name;   // 玩家姓名

			playerName = playerInfoTransform.FindChild("Fight_Num").GetComponent(typeof(UILabel)) as UILabel;
			playerName.text = LocalUserData.GetInstance().userListData.show_force.ToString();// 战力
		}

		// 是否成功侵占该岛屿
		bool isTake = true;
		if (isTake)
		{
			GetRoot().transform.FindChild("Precondition/defense_group").gameObject.SetActiveRecursively(false);
			GetRoot().transform.FindChild("Button/Defense_button").gameObject.SetActiveRecursively(false);
		}
		else
		{
			GetRoot().transform.FindChild("Precondition/battle_occupy_desc").gameObject.active = false;
			GetRoot().transform.FindChild("Button/Award_button").gameObject.SetActiveRecursively(false);
		}

		UILabel numberToCollect = (UILabel)GetRoot().transform.Find("Award/pipe1/attack_txt2").GetComponent("UILabel");
        // The label reads cur/outPut, for example 0.3/120 when CalcAllOutcome returns 120.
        float outPut = StageStorage.GetInstance().CalcAllOutcome(type);
        float cur = 0.3f;
        numberToCollect.text = string.Format("{0}/{1}", cur, outPut);
		//奖励Slider
		UISlider awardSlider = GetRoot().transform.FindChild("Award/pipe1/Progress Bar").gameObject.GetComponent<UISlider>();
        // The ratio is clamped to 0..1. An output of 0.6 gives 0.5, and an output of 0.2 gives
        // 1.5, which is clamped to 1. An output of 0 makes the float division yield infinity, also
        // clamped to 1, and a negative output gives 0.
        float sliderValue = cur / outPut;
        if (sliderValue > 1)
        {
            sliderValue = 1;
        }
        if (sliderValue <0)
        {
            sliderValue = 0;
        }
        awardSlider.sliderValue = sliderValue;
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
        GUIEventMgr.funcs[EGUIEventFunc.OnBack] -= OnBack;
		GUIEventMgr.funcs[EGUIEventFunc.OnBtnSelect] -= OnBtnSelect;
	}
	
	public override void OnLoadAsset()
	{
		base.OnLoadAsset();
		IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/home/homeResInfo.prefab", this, "OnLoadUIFinished");
	}
	
	void OnLoadUIFinished(string name, AssetRef asset)
	{
		GameObject root = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
		asset.AddRef();
		SetRoot(root);
	}
	
	public override void OnRelease()
	{
		base.OnRelease();
	}
}

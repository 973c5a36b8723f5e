/*
 * Shows the unit restraint screen from an asynchronously loaded prefab and, while active, handles
 * the close-assistant button, whose outcome depends on whether this is the user's first visit to
 * the feature.
 */
using System;
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Util;
using Welvavex.Base.Event;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// 展示兵种克制效果_Screen
	/// </summary>
	public class ShowRestraintFrame : GUIFrameDefaultImpl
	{
		public ShowRestraintFrame(int id):base(id)
		{
		}
		
		public override void OnActive()
		{
			base.OnActive();
			// Removed in OnDeactive, which unregisters the handler before calling the base method.
			GUIEventMgr.funcs[(int)EUIEvent.eCloseAssistant]+=OnCloseAssistant;
		}
				
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)EUIEvent.eCloseAssistant]-=OnCloseAssistant;
			base.OnDeactive();
		}

		private void OnCloseAssistant(GameObject btnGo,UnityEngine.Object obj,string command)
		{
			//如点击的为是第一次进入该功能，则开启屏蔽框引导计时，并修改已进入状态
			if(LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eRestraint))
			{
				Step_PauseTime stepPT = new Step_PauseTime();
				stepPT.timePauseOrRun = false;
				stepPT.Enter();

				UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eRestraint);
			}else
			{
				//发送Event，关闭兵种克制
				Event_CloseRestraintFrame ev = new Event_CloseRestraintFrame();
				IEventFactory.GetInstance().SendEvent(ev);
			}
			//关闭当前界面
			GUIFrameMgrFactory.GetInstance().Deactive(GetID(),true);
		}

		// 加载资源
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ARMY_Missions.prefab",this,"OnLoadFinished",true);
		}

		void OnLoadFinished(string name ,AssetRef asset)
		{
			// AddRef counts the asset for this frame before the instance is made the frame root.
			asset.AddRef();
			GameObject go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			SetRoot(go);
		
		}
	}
}

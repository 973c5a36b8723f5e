/*
 * Shows a single multilanguage text in the label at "root/state" of its own prefab. SetText stores
 * the id and updates the label at once if the root already exists; OnActive always shows it.
 * Unlike a queue, any eCloseAssistant event deactivates the frame straight away through the frame
 * manager. mClickToDeactive enables the root's BoxCollider on load and activation, and OnDeactive
 * clears it again.
 */
using System;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.DialogueSystem.Def;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class AssistantPopUpRightFrame : GUIFrameDefaultImpl
	{
		private bool clickToDeactive;

		/// <summary>
		/// -1 means no text has been set. FreshText passes the id to GetText unchanged.
		/// </summary>
		private int textLangId = -1;

		public bool mClickToDeactive
		{
			get
			{
				return this.clickToDeactive;
			}
			set
			{
				this.clickToDeactive = value;
			}
		}

		public AssistantPopUpRightFrame(int id) : 
			base(id)
		{
		}

		public void SetText(int textMutilangId)
		{
			this.textLangId = textMutilangId;
			if (null != base.GetRoot())
			{
				this.FreshText();
			}
		}

		/// <summary>
		/// There is no root check here, so this runs only once the prefab has been instantiated, as
		/// in OnActive.
		/// </summary>
		private void FreshText()
		{
			base.GetRoot().transform.Find("root/state").gameObject.GetComponent<global::UILabel>().text = MLangMgr.Inst().GetText(this.textLangId);
		}

		private void OnCloseAssistant(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().Deactive(base.GetID(), true);
		}

		public override void OnActive()
		{
			base.OnActive();
			this.FreshText();
			// This is paired with the removal in OnDeactive, so the handler is subscribed once per
			// activation.
			GUIEventMgr.funcs[GUIFrameEventID.eCloseAssistant] += new GUIEventMgr.EventFunction(this.OnCloseAssistant);
			this.ShowClickCollider();
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[GUIFrameEventID.eCloseAssistant] -= new GUIEventMgr.EventFunction(this.OnCloseAssistant);
			this.clickToDeactive = false;
		}

		private void OnSkip(GameObject go, UnityEngine.Object obj, string command)
		{
			this.OnDeactive();
		}

		private void ShowClickCollider()
		{
			if (null == base.GetRoot())
			{
				return;
			}
			BoxCollider boxCollider = base.GetRoot().GetComponent(typeof(BoxCollider)) as BoxCollider;
			if (boxCollider != null)
			{
				boxCollider.enabled = this.clickToDeactive;
			}
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("Effect/FX_UI_GuideEffect002.prefab", this, "OnLoadFinished", true);
		}

		private void OnLoadFinished(string name, AssetRef asset)
		{
			// The asset's reference count is raised before its instance is set as the frame root.
			asset.AddRef();
			GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			base.SetRoot(root);
			this.ShowClickCollider();
		}
	}
}

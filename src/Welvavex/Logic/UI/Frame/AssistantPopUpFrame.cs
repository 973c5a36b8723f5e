/*
 * Shows a pop-up that steps through a queue of multilanguage text ids, one at a time, in the label
 * at "root/state". SetText can be called before or after the prefab has loaded. If the root
 * exists, the label updates at once; otherwise OnActive shows the current entry. Each
 * eCloseAssistant event moves to the next id, and after the last one the frame resets its queue
 * and asks the frame manager to deactivate it. mClickToDeactive turns the root's BoxCollider on or
 * off when the prefab loads and on each activation, and deactivation sets it back to false.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.DialogueSystem.Def;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class AssistantPopUpFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Position in text_list of the entry on screen. It goes back to 0 whenever the list is
		/// replaced or used up.
		/// </summary>
		private int index;

		private bool clickToDeactive;

		/// <summary>
		/// The frame's own copy of the queue. SetText(ref List) copies element by element, so later
		/// edits to the caller's list do not reach it.
		/// </summary>
		private List<int> text_list = new List<int>();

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

		public AssistantPopUpFrame(int id) : 
			base(id)
		{
		}

		public void SetText(int textMutilangId)
		{
			this.text_list.Clear();
			this.index = 0;
			this.text_list.Add(textMutilangId);
			if (null != base.GetRoot())
			{
				this.FreshText();
			}
		}

		public void SetText(ref List<int> text)
		{
			this.text_list.Clear();
			this.index = 0;
			// Each call replaces the whole queue; it does not append to it.
			using (List<int>.Enumerator enumerator = text.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					this.text_list.Add(current);
				}
			}
			if (null != base.GetRoot())
			{
				this.FreshText();
			}
		}

		private void FreshText()
		{
			// With an empty queue, for example when the frame is activated without SetText,
			// nothing is shown and the label keeps its old text.
			if (this.index >= this.text_list.Count)
			{
				Logger.LogError(string.Empty);
			}
			else
			{
				int text = this.text_list[this.index];
				base.GetRoot().transform.Find("root/state").gameObject.GetComponent<global::UILabel>().text = MLangMgr.Inst().GetText(text);
			}
		}

		private void OnCloseAssistant(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// For a queue [a, b], activation shows a. The first close moves index to 1 and shows
			// b. The second makes index 2, which equals Count, so the queue is cleared and the
			// frame is deactivated.
			this.index++;
			if (this.index < this.text_list.Count)
			{
				this.FreshText();
			}
			else
			{
				this.text_list.Clear();
				this.index = 0;
				GUIFrameMgrFactory.GetInstance().Deactive(base.GetID(), true);
			}
		}

		public override void OnActive()
		{
			base.OnActive();
			// Sets the root's local z to 0 and keeps its x and y.
			base.GetRoot().transform.localPosition = new Vector3(base.GetRoot().transform.localPosition.x, base.GetRoot().transform.localPosition.y, 0f);
			this.FreshText();
			// The matching removal in OnDeactive keeps the handler subscribed once per activation,
			// so one close event advances the queue by one entry.
			GUIEventMgr.funcs[GUIFrameEventID.eCloseAssistant] += new GUIEventMgr.EventFunction(this.OnCloseAssistant);
			this.ShowClickCollider();
		}

		public override void OnDeactive()
		{
			// The dialogue-end callback runs on every deactivation, before the base class tears
			// the frame down.
			if (DialogueSystemEventMgr.onAssistantDialogueEndCB != null)
			{
				DialogueSystemEventMgr.onAssistantDialogueEndCB();
			}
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
			IResFact.Inst().LoadAssetAsync("Effect/FX_UI_GuideEffect.prefab", this, "OnLoadFinished", true);
		}

		private void OnLoadFinished(string name, AssetRef asset)
		{
			// The loaded asset's reference count is raised before its instance becomes the frame
			// root.
			asset.AddRef();
			GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			base.SetRoot(root);
			this.ShowClickCollider();
		}
	}
}

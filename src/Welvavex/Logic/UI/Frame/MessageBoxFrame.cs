/*
 * Shows a message box: it loads its prefab asynchronously, puts cached text on the label once a
 * root exists, and on the OK event either goes back one frame (when isUseForward is set, which it
 * then clears) or deactivates itself, and finally invokes onMessageOKCB.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{	
	public class MessageBoxFrame : GUIFrameDefaultImpl
	{
		public MessageBox.OnClickMsgBtnCB onMessageOKCB;
		public bool isUseForward;
		/// <summary>
		/// Holds text set before the prefab has loaded; OnShow applies it on activation.
		/// </summary>
		private string cacheString = string.Empty;
		
		public MessageBoxFrame(int id) : base(id)
		{
			
		}

		public override void OnActive()
		{
			base.OnActive();	

			GUIEventMgr.funcs[(int)GUIFrameEventID.eMsgBoxOK] += OnMessageBoxOk;
			OnShow();
	
		}
		
		public override void OnDeactive()
		{
			base.OnDeactive();	

			GUIEventMgr.funcs[(int)GUIFrameEventID.eMsgBoxOK] -= OnMessageBoxOk;
		}

		public override void OnLoadAsset()
		{			
			base.OnLoadAsset();		
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/MessageBox.prefab", this, "OnLoadFinished", true);
		}	

		private void OnLoadFinished(string name, AssetRef asset)
		{
			asset.AddRef();			

			GameObject prefab = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;										
			SetRoot(prefab);	

		}
		
		private void OnMessageBoxOk(GameObject go, Object obj, string command)
		{														
			if( isUseForward )	
			{
				isUseForward = false;
				// One-shot: the flag is cleared so the next OK deactivates normally.
				GUIFrameMgrFactory.GetInstance().BackFrame();
			}else
				GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true);
			
			if(null != onMessageOKCB)
				onMessageOKCB();	// 回调
		}
		
		public void SetText( string aStr )
		{
			cacheString 	= aStr;
			// Before the load finishes the text is only cached.
			if( null != root )
			{
				OnShow();
			}
		}	
			
		private void OnShow()
		{
			if( null == root )
			{
				return;
			}
			// An empty or null string leaves the label's current text as it is.
			if( !string.IsNullOrEmpty(cacheString) )
			{
				UILabel lbl		= root.transform.FindChild("Label_in").gameObject.GetComponent<UILabel>();
				lbl.text		= cacheString;
			}
		}
	}
	
}

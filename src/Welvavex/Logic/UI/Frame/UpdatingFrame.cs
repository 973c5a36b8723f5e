/*
 * Loads its prefab synchronously in OnLoadAsset and sets the instance as the frame root; the other
 * overrides only call the base.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class UpdatingFrame : GUIFrameDefaultImpl
	{
		public UpdatingFrame (int id) : base(id)
		{
		}

		#region implemented abstract members of GUIFrameDefaultImpl
		public override void OnInitOnce ()
		{ 
			base.OnInitOnce ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}

		public override void OnActive ()
		{
			base.OnActive ();
		}	
		#endregion



		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();

			// Unlike the tab frames, which load asynchronously, this load blocks, so the root is
			// set when OnLoadAsset returns.
			var asset = IResFact.Inst().LoadAssetImmediately("Default/UpdatingFrame.prefab", true);
			var shadowPanel = GameObject.Instantiate (asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;

			this.SetRoot (shadowPanel);
		}
	}
}

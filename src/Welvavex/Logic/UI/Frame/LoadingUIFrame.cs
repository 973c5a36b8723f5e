/*
 * Shows the loading screen. It loads its prefab from assetName, keeps the prefab across scene
 * loads and randomises its LoadingReFreshInfo. OnActive finds or adds a LoadingProgressHandler,
 * runs onActivedCB, hands over the update and animation callbacks and sets the progress to 0.01.
 * PlayAnimation plays the root Animation forward or reversed, and routes the finish callback into
 * the handler's forward or reverse slot.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class LoadingUIFrame : GUIFrameDefaultImpl
	{
		//animName == string.Empty for setting to defaultObj.clip
		public delegate void OnLoadingUIActivedCB();
		public delegate void OnUpdateCB();
		public OnLoadingUIActivedCB onActivedCB		= null;
		public LoadingProgressHandler.TUpdateHandler onUpdateCB	= null;
		LoadingProgressHandler.TUpdateHandler onAnimPlayFinCB	= null;
		/// <summary>
		/// After PlayAnimation, at most one of these two callbacks is non-null.
		/// </summary>
		LoadingProgressHandler.TUpdateHandler onAnimRevPlayFinCB= null;
		LoadingProgressHandler progressHandler		= null;
		private string mAssetName = "Default/LoadingUI.prefab";

		public LoadingUIFrame(int id)	: base(id)
		{
			
		}


		/// <summary>
		/// Must be set before OnLoadAsset to change which prefab is loaded.
		/// </summary>
		public string assetName {
			get{
				return mAssetName;
			}
			set{
				mAssetName = value;
			}

		}

		public void PlayAnimation(string animName = "",bool reverse = false,LoadingProgressHandler.TUpdateHandler onAnimFinCB = null)
		{
			GameObject go		= GetRoot();
			Animation anim					= go.GetComponent(typeof(Animation)) as Animation;
			if( null == anim)
			{
				return;
			}
			AnimationState animState	= null;
			// An empty name means the Animation's default clip; the method returns silently when
			// there is no clip or no state with that name.
			if( animName == string.Empty)
			{
				if( null != anim.clip)
				{
					animState			= anim[anim.clip.name];
				}
			}
			else
			{
				animState				= anim[animName];
			}

			if( null == animState)
			{
				return;
			}

			if( reverse)
			{
				// Speed -1 starting at the clip length makes time run back to 0.
				animState.speed					= -1;
				animState.time					= animState.length;
				onAnimPlayFinCB					= null;
				onAnimRevPlayFinCB				= onAnimFinCB;
			}
			else
			{
				animState.speed					= 1;
				animState.time					= 0;
				onAnimPlayFinCB					= onAnimFinCB;
				onAnimRevPlayFinCB				= null;
			}
			// SetAnimCB writes to progressHandler, which is assigned in OnActive, so PlayAnimation
			// has to follow activation.
			SetAnimCB();

			if( animName == string.Empty)
			{
				anim.Play();
			}
			else
			{
				anim.Play(animName);
			}
		}

		public void StopAnimation(string animName = "")
		{
		}

		public void SetPercent(float percent)
		{
			if( null != progressHandler)
			{
				progressHandler.SetPercent(percent);
			}
		}

		//////////////////////////////////////////////////////
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync(mAssetName, this,"OnLoadFinished",true);
		}

		void OnLoadFinished(string name,AssetRef asset)
		{
			GameObject go		= InstantiateFrame(asset.Asset);
			SetRoot(go);
			// Keeps the loading screen alive across scene loads.
			Object.DontDestroyOnLoad(go);
			InitInfo(go);
		}

		void InitInfo(GameObject rootGo)
		{
			if( null == rootGo)
			{
				return;
			}
			LoadingReFreshInfo info		= rootGo.GetComponent(typeof(LoadingReFreshInfo)) as LoadingReFreshInfo;
			if( null != info)
			{
				info.RandomFresh();
			}
		}

		void SetAnimCB()
		{
			// When both callbacks are null, the handler's slots are left unchanged.
			if( null != onAnimPlayFinCB)
			{
				progressHandler.onAnimPlayFin	= onAnimPlayFinCB;
				progressHandler.onAnimRevPlayFin = null;
			}
			if( null != onAnimRevPlayFinCB)
			{
				progressHandler.onAnimPlayFin	= null;
				progressHandler.onAnimRevPlayFin = onAnimRevPlayFinCB;
			}
		}

		public override void OnActive()
		{
			base.OnActive();
			GameObject go					= GetRoot();
			if( null == (progressHandler = go.GetComponent(typeof(LoadingProgressHandler)) as LoadingProgressHandler))
			{
				progressHandler				= go.AddComponent("LoadingProgressHandler") as LoadingProgressHandler;
			}
			if( null != onActivedCB)
			{
				onActivedCB();
			}

			SetAnimCB();
			if( null != onUpdateCB)
			{
				progressHandler.updateHandler	= onUpdateCB;
			}
			// Progress starts at 0.01 rather than 0.
			SetPercent(0.01f);
			
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
			// Only the forward finish callback and the update handler are cleared;
			// onAnimRevPlayFin is left as it was.
			progressHandler.onAnimPlayFin	= null;
			progressHandler.updateHandler	= null;
		}
	}

}

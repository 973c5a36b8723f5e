/*
 * A loading screen frame that loads its prefab from prefabPath and keeps a reference on that asset
 * until OnRelease gives it back. In the login stage the progress slider is hidden. This is checked
 * both on activation and after the prefab loads, and HideSlider skips the work while there is no
 * root.
 */
using System;


using Welvavex.Base.UI;
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.UI.Frame
{
    public class LoadingBootState
    {
        public LoadingBootState()
        {

        }
    }
    public class LoadingBootFrame : GUIFrameDefaultImpl
    {
        private AssetRef frameAsset;

        /// <summary>
        /// The path is protected and OnLoadFinished is virtual, so a subclass can load another
        /// prefab.
        /// </summary>
        protected string prefabPath = "UI/Prefab/Layer_Background/LoadingBoot.prefab";

        public LoadingBootFrame(int id)
            : base(id)
        {

        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnActive()
        {
            if (StageMgr.GetInstance().getCurrentType() == EStageType.eStageLogin)
            {
                HideSlider();
            }

            base.OnActive();
        }
        public override void OnLoadAsset()
        {
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
        }

        virtual protected void OnLoadFinished(String name, AssetRef asset)
        {
            this.frameAsset = asset;
            // AddRef keeps the asset alive while the frame holds it. It is paired with the Release
            // in OnRelease.
            this.frameAsset.AddRef();

            GameObject frame = InstantiateFrame(asset.Asset);
            SetRoot(frame);

            if (StageMgr.GetInstance().getCurrentType() == EStageType.eStageLogin)
            {
                HideSlider();
            }
        }


        public override void OnRelease()
        {
            base.OnRelease();

            // The null check and reset mean that releasing before a load, or releasing twice,
            // gives back the asset at most once.
            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }
        }

        public void HideSlider()
        {
            // If the root is not built yet, the assertion is logged and nothing is hidden.
            if (null == GetRoot())
            {
                Welvavex.Base.Util.Logger.Assert(null != GetRoot(), this.GetType().ToString() + " GetRoot() is null!!!");
                return;
            }


            // The slider is looked up by name under the root. If it is missing, nothing happens.
            // If found, it is turned off together with all its children.
            var findSlider = GetRoot().transform.FindChild("Slider");
            if (null != findSlider)
            {
                findSlider.gameObject.SetActiveRecursively(false);
            }
        }
    }
}

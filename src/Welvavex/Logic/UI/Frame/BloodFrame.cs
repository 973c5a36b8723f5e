/*
 * Shows a blood overlay at the screen corners. OnLoadAsset requests the ScreenBlood prefab, and
 * OnLoadFinished instantiates it and sets it as the frame's root. OnActive points every anchor in
 * that root at the shared UI camera, and StartBlood plays the four corner animations. OnActive and
 * StartBlood both read root, so they rely on the prefab having been instantiated first.
 */
using System;
using System.ComponentModel;

using Welvavex.Base.UI;
using UnityEngine;
using Component = UnityEngine.Component;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
namespace Welvavex.Logic.UI.Frame
{
    public class BloodFrame : GUIFrameDefaultImpl
    {
        public BloodFrame(int id) : base(id)
        {
        }

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            
            Camera defaultUICamera = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            // Only active UIAnchor components are returned. Each one is given the default UI
            // camera so the corners are placed against the camera that draws the UI.
            Component[] anchorComponents = root.GetComponentsInChildren(typeof(UIAnchor));

            for (int i = 0, imax = anchorComponents.Length; i < imax; ++i)
            {
                (anchorComponents[i] as UIAnchor).uiCamera = defaultUICamera;
            }
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ScreenBlood.prefab", this, "OnLoadFinished", true);

        }

        void OnLoadFinished(String name, AssetRef asset)
        {
            GameObject frame = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as GameObject;
            SetRoot(frame);
        }

        public void StartBlood()
        {
            // Each corner sits under its own anchor child. If a path is renamed, Find returns null
            // and the GetComponent call throws.
            root.transform.Find("Anchor_LT/LT").GetComponent<Animation>().Play();
            root.transform.Find("Anchor_LB/LB").GetComponent<Animation>().Play();
            root.transform.Find("Anchor_RT/RT").GetComponent<Animation>().Play();
            root.transform.Find("Anchor_RB/RB").GetComponent<Animation>().Play();
        }
    }
}

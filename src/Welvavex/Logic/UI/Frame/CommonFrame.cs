/*
 * Base frame that loads the prefab named by prefabPath asynchronously, instantiates it as the
 * frame root and holds a reference on the asset until OnRelease. While active it routes the back
 * and bottom GUI events to the frame manager.
 */
namespace Welvavex.Logic.UI.Frame
{
    using System;

    using Welvavex.Base.Res;
    using Welvavex.Base.UI;

    using UnityEngine;

    public class CommonFrame : GUIFrameDefaultImpl
    {
        private AssetRef frameAsset;
        /// <summary>
        /// Must be set before OnLoadAsset runs.
        /// </summary>
        public string prefabPath = string.Empty;

        public CommonFrame(int id)
            : base(id)
        {
        }

        public virtual void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public virtual void BackBottom(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            // Added here and removed in OnDeactive with delegates to the same target and method,
            // which compare equal, so handlers do not pile up across activations.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBack2PrevClosePos] += new GUIEventMgr.EventFunction(this.FormBack);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBottom4Frame] += new GUIEventMgr.EventFunction(this.BackBottom);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eBack2PrevClosePos] -= new GUIEventMgr.EventFunction(this.FormBack);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBottom4Frame] -= new GUIEventMgr.EventFunction(this.BackBottom);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            IResFact.Inst().LoadAssetAsync(this.prefabPath, this, "OnLoadFinished", true);
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            this.frameAsset = asset;
            // This AddRef pairs with the Release in OnRelease.
            this.frameAsset.AddRef();
            GameObject mainRoot = InstantiateFrame(asset.Asset);
            SetRoot(mainRoot);
        }

        public override void OnRelease()
        {
            base.OnRelease();

            if (null != this.frameAsset)
            {
                this.frameAsset.Release();
                this.frameAsset = null;
            }
        }
    }
}

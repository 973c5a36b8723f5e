/*
 * Shows the check-in help popup. The prefab is loaded asynchronously in OnLoadAsset and becomes
 * the frame root in OnLoadFinished. While the frame is active it listens for eCloseCheckInHelp.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using System;
    using UnityEngine;

    public class CheckInHelpFrame : GUIFrameDefaultImpl
    {
        public CheckInHelpFrame(int id) : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eCloseCheckInHelp] += new GUIEventMgr.EventFunction(this.OnClose);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eCloseCheckInHelp] -= new GUIEventMgr.EventFunction(this.OnClose);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            base.SetRoot(root);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ActivityReward/CheckIn/ActivityDailyGiftHelpFrame.prefab", this, "OnLoadFinished", true);
        }

        /// <summary>
        /// Closing does not deactivate this frame by id; it releases every modal, so other modals
        /// that are open at that time close too.
        /// </summary>
        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
        }
    }
}

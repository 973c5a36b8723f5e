/*
 * Modal message frame built from the shared MessageBox prefab. Activation sets the Label_in text
 * to localized text 50040 and subscribes to the message-box cancel event. That event releases
 * every modal frame, not only this one, and deactivation removes the subscription.
 */
using UnityEngine;
namespace Welvavex.Logic.UI.Frame
{
    public class NoBuyBoxFrame : Base.UI.GUIFrameDefaultImpl
    {
        #region Constructors

        public NoBuyBoxFrame(int id) : base(id)
        {
        }
        #endregion
        #region Override Interface
        public override void OnActive()
        {
            base.OnActive();
            Base.UI.GUIEventMgr.funcs[(int)Base.UI.GUIFrameEventID.eMessageBoxCancel] += OnCancel;
            GameObject go = GetRoot();
            GameObject Label_in = go.transform.Find("Label_in").gameObject;
            Label_in.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(50040);
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            Base.UI.GUIEventMgr.funcs[(int)Base.UI.GUIFrameEventID.eMessageBoxCancel] -= OnCancel;
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/MessageBox.prefab", this, "OnLoadFinished", true);
        }

        private void OnCancel(GameObject go, UnityEngine.Object obj, string command)
        {
            // Closes all modal frames at once rather than deactivating just this frame.
            Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
        }


        private void OnLoadFinished(string name, Base.Res.AssetRef asset)
        {
            // Takes the asset reference before instantiating, then makes the instance this frame's
            // root.
            asset.AddRef();
            GameObject goFrame = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
            SetRoot(goFrame);
        }
        #endregion
    }
}

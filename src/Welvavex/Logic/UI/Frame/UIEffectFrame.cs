/*
 * Shows a UI effect prefab as the root of a GUI frame. Setting prefabName loads the prefab at once
 * and instantiates it as the frame root. When the root has an NcAutoDestruct, the frame hands it
 * the asset reference, a release callback, and a finish callback that deactivates the drop-effect
 * frame.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// UI界面上特效播放框架类
    /// 包含：
    /// 1.UI界面特效（用植入工具）打入的事件调用，回调NCEffectModify
    /// 2.动态加载的特效，可以回调NCEffectModify也可以不回调
    /// </summary>
    public class UIEffectFrame : GUIFrameDefaultImpl
    {
        private string _prefabName = string.Empty;
        public UIEffectFrame(int id)
            : base(id)
        {
        }

        // attribute modify 
        public string prefabName
        {
            // Every assignment loads and instantiates again, even when the name is the same; the
            // getter only returns the stored name.
            set
            {
                this._prefabName = value;

                AssetRef go_ref = IResFact.Inst().LoadAssetImmediately(_prefabName, true);
                go_ref.AddRef();
                GameObject FrameRoot = InstantiateFrame(go_ref.Asset);
                SetRoot(FrameRoot);

                NcAutoDestruct anim = FrameRoot.GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
                if (null != anim)
                {
                    // The AssetRef goes to the NcAutoDestruct, which later passes it back to
                    // ReleaseUIEffectAsset.
                    anim.SetReleaseInfo(go_ref, ReleaseUIEffectAsset);

                    anim.ncEffectCB = OnNcAutoDestruct;
                }
            }

            get
            {
                return this._prefabName;
            }
        }

        private void OnNcAutoDestruct(NcAutoDestruct nc)
        {
            // Deactivates the GUI_DROP_EFFECT frame, whichever frame instance triggered the
            // callback.
            GUIFrameMgrFactory.GetInstance().Deactive((int)UIID.GUI_DROP_EFFECT, true);
        }

        //释放资源
        private void ReleaseUIEffectAsset(object aAssetRef)
        {
            Debug.LogWarning("releaseUIEffect!");
            // Casting a null object gives null, which the check below skips; any object that is
            // not an AssetRef makes the cast throw.
            AssetRef x = (AssetRef)aAssetRef;
            if (x != null)
            {
                x.Release();
            }
        }
    }
}

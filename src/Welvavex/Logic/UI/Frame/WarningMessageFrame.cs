/*
 * Loads the warning prompt prefab asynchronously and makes its instance this frame's root.
 * OnInitOnce is overridden with an empty body, so the base one-time initialisation does not run.
 * The other lifecycle overrides only call the base class.
 */
using System;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 警告提示的UI
    /// </summary>
    public class WarningMessageFrame : GUIFrameDefaultImpl
    {
        public WarningMessageFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Empty override; base.OnInitOnce is not called.
        /// </summary>
        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Determine.prefab", this, "OnLoadFinished", true);
        }
        /// <summary>
        /// Instantiates at the origin, adds a reference to the asset and sets the instance as the
        /// frame root.
        /// </summary>
        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject obj = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            SetRoot(obj);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        private void OnChooseCard2SkillTree(GameObject go, UnityEngine.Object obj, string command)
        {
            
        }

    }
}

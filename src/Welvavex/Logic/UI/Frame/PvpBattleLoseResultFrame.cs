/*
 * Result frame for a lost PVP battle. It loads its own prefab asynchronously, instantiates it,
 * takes a reference on the asset and sets the instance as the root. Its other lifecycle overrides
 * defer to BattleResultFrame. It reports that no buttons need hiding and exposes a stage type that
 * outside code can set.
 */
using System;

using Welvavex.Base.UI;
using Welvavex.Base.Res;
using UnityEngine;
using Welvavex.Logic.UData;


namespace Welvavex.Logic.UI.Frame
{
    public class PvpBattleLoseResultFrame : BattleResultFrame
    {
        protected GUIFrameID curGUIFrameID = GUIFrameID.eNone;

        private int resultTimerId = -1;

        /// <summary>
        /// Stays eMax until something sets it through mStageType.
        /// </summary>
        private ELevelType stageType = ELevelType.eMax;

        public PvpBattleLoseResultFrame(int id)
            : base(id)
        { 

        }

        public ELevelType mStageType
        {
            get
            {
                return this.stageType;
            }
            set
            {
                this.stageType = value;
            }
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
            base.OnActive();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The string names the OnLoadFinished callback below, so renaming that method breaks
            // the link.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/PvpBattleLoseResult.prefab", this, "OnLoadFinished", true);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        //是否需要隐藏Button(这里是对手PVP战斗结果界面检查隐藏按钮)
        protected override bool NeedHiddenBtn()
        {
            // Returns false, so buttons stay visible on this frame.
            return false;
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            // Takes a reference on the asset for the lifetime of the instance that becomes the
            // root.
            asset.AddRef();
            this.SetRoot(go);
           
        }
    }
}

/*
 * Shows a countdown number. SetTime stores the seconds, and ReFresh shows them as a sprite name
 * and restarts the animation. OnActive caches the Animation and then calls ReFresh, so SetTime
 * should come before activation, or ReFresh must be called again.
 */
namespace Welvavex.Logic.UI.Frame
{
    using System;

    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Base.Util;

    using UnityEngine;

    public class CountDownFrame : GUIFrameDefaultImpl
    {
        private int curSecond;
        private Animation timeAnim;
        private string timeOutAnimName = "TimeOutNumAnim";

        public CountDownFrame(int id)
            : base(id)
        {
        }

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            this.timeAnim = GetRoot().GetComponentInChildren(typeof(Animation)) as Animation;
            ReFresh();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            IResFact.Inst().LoadAssetAsync("UI/Prefab/Common/CountDown.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(root);
            asset.AddRef();
        }

        public void SetTime(int second)
        {
            this.curSecond = second;
        }

        public void ReFresh()
        {
            UISprite spNum = GetRoot().transform.FindChild("Panel/countDownNum").GetComponent(typeof(UISprite)) as UISprite;
            if (null != spNum)
            {
                // The sprite is named after the number, e.g. 3 → "3", so the atlas needs a sprite
                // for each value used.
                spNum.spriteName = this.curSecond.ToString();
            }
            // Resetting time to 0 makes Play start from the beginning even if the animation is
            // already running.
            this.timeAnim[this.timeOutAnimName].time = 0;
            this.timeAnim.Play();
        }
    }
}

/*
 * Shows a cloud transition overlay for about two seconds and then closes itself. On activation it
 * turns off raycasts on the home stage, starts a 2000 ms timer and sends a cloud fade-in event.
 * When the timer fires, it asks the frame manager to deactivate this frame. That turns raycasts
 * back on, runs deactiveCb if it is set and sends the cloud hide event. The prefab loads
 * asynchronously and becomes the frame root once it is instantiated.
 */
using System;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.Audio;
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.UI.Frame
{
    public class CloudEffectFrame : GUIFrameDefaultImpl
    {
        public CloudEffectFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Called on each deactivation when not null, before the hide event is sent.
        /// </summary>
        public Void_Void deactiveCb = null;

        public override void OnActive()
        {
            // Raycasts stay off for the whole transition and are switched back on in OnDeactive.
            StageHome.GetInstance().notRaycast = true;
            base.OnActive();
            int timerID = 0;
            // The timer id is kept only in a local so the timer can be started; no field keeps it.
            TimerFactory.GetInstance().Create(2000, new Void_Void(OnTimeUp), out timerID, false, false, true);
            TimerFactory.GetInstance().Start(timerID);

            IEventFactory.GetInstance().SendEvent(new Event_CutScenesCloudFade(ECloudFadeType.eCloudFadeIn));
        }

        public override void OnDeactive()
        {
            StageHome.GetInstance().notRaycast = false;
            base.OnDeactive();
            if( null != deactiveCb )
            {
                deactiveCb();
            }

            IEventFactory.GetInstance().SendEvent(new Event_CutScenesCloudFade(ECloudFadeType.eCloudHide));
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Effect/UICloudEffect.prefab", this, "OnLoadUIFinished", true);
        }
        private void OnLoadUIFinished(string name, AssetRef asset)
        {
            GameObject obj = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            SetRoot(obj);
        }

        private void OnTimeUp()
        {
            GUIFrameMgrFactory.GetInstance().Deactive( (int)GUIFrameID.eCloudEffectFrame , true );
        }
    }
}

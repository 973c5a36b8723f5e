/*
 * A yes/no confirmation dialog. Its message is set through SetText, and the two answers go to
 * public callbacks. The Determine prefab is loaded asynchronously. OnActive subscribes the yes and
 * no buttons, applies the cached text and sends Event_DetemineActive. Text can be set before or
 * after the root exists: SetText caches it and applies it at once only when the root is present,
 * and activation applies it otherwise.
 */
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;
using Welvavex.Base.Res;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// down Progress
    /// down Application Confirm Frame
    /// </summary>
    public class DetermineFrame : GUIFrameDefaultImpl
    {

        /// <summary>
        /// Both callbacks run after the dialog has been closed. A null callback means the button
        /// only closes the dialog.
        /// </summary>
        public MessageBox.OnClickMsgBtnCB onDetermineFrameYesCB;
        public MessageBox.OnClickMsgBtnCB onDetermineFrameNoCB;

        public DetermineFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Holds the last text passed to SetText. While it is empty, OnShow leaves the label
        /// untouched.
        /// </summary>
        private string cacheString = string.Empty;



        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eDetermineFrameYes] += OnDetermineFrameYes;
            GUIEventMgr.funcs[GUIFrameEventID.eDetermineFrameNo] += OnDetermineFrameNo;
            OnShow();


            Event_DetemineActive ev = new Event_DetemineActive();
            IEventFactory.GetInstance().SendEvent(ev);

        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eDetermineFrameYes] -= OnDetermineFrameYes;
            GUIEventMgr.funcs[GUIFrameEventID.eDetermineFrameNo] -= OnDetermineFrameNo;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(
                "UI/Prefab/Layer_Background/Determine.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject ig = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
            SetRoot(ig);
        }

        private void OnDetermineFrameYes(GameObject go, Object obj, string command)
        {
            // Closes the dialog before invoking the yes callback.
            GUIFrameMgrFactory.GetInstance().Deactive(this.GetID());
            if (onDetermineFrameYesCB != null)
            {
                onDetermineFrameYesCB();
            }
        }

        private void OnDetermineFrameNo(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive(this.GetID());
            if (onDetermineFrameNoCB != null)
            {
                onDetermineFrameNoCB();
            }
        }

        public void SetText(string aStr)
        {
            cacheString = aStr;
            // Until loading finishes the root is null, so the cached text waits for OnShow during
            // activation.
            if (null != root)
            {
                this.OnShow();
            }
        }

        private void OnShow()
        {
            if (null == root)
                return;
            if (!string.IsNullOrEmpty(cacheString))
            {
                UILabel tPidLbl = root.transform.FindChild("Label_in").gameObject.GetComponent(typeof(UILabel)) as UILabel;

                if (null != tPidLbl)
                {

                    // Text containing "MB" or "KB" replaces each lowercase "s" in the label's
                    // existing text. Any other text replaces the whole label.
                    if (cacheString.Contains("MB") || cacheString.Contains("KB"))
                    {
                        tPidLbl.text = tPidLbl.text.Replace("s", cacheString);
                    }
                    else
                    {
                        tPidLbl.text = cacheString;

                    }

                }

            }
        }
    }
}

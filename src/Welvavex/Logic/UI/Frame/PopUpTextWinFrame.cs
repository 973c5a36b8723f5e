/*
 * A popup frame that shows one line of explanation text and, for check-in popups only, a second
 * line built from localized text id 101109 and the check-in index. OnLoadAsset starts an
 * asynchronous prefab load, and OnLoadFinished instantiates the prefab and makes it the frame
 * root. OnActive subscribes OnClose to the shared popup close event and then fills the labels from
 * para. Closing either steps back one frame or releases every modal frame, depending on the
 * popup's frame type.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Base.MLan;
using Welvavex.Logic.UI.MonoHandler;

namespace Welvavex.Logic.UI.Frame
{
    public class PopUpTextWinFrame : GUIFrameDefaultImpl
    {
        public const string DAILY_TEXT = "Text/daily_text";
        public const string EXPLAIN_TEXT = "Text/explan_text";

        /// <summary>
        /// The caller must assign this before activation, because both Show and OnClose read
        /// sTitle, frame_type and check_index from it and a null value fails at the first access.
        /// </summary>
        public PressParaBase para;

        public PopUpTextWinFrame(int id) : base(id) { }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnActive()
        {
            base.OnActive();

            // OnDeactive removes the same handler; without that removal, every reactivation would
            // add another copy and one close event would run OnClose several times.
            GUIEventMgr.funcs[GUIFrameEventID.eCloseCSBPopUp] += OnClose;

            Show();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eCloseCSBPopUp] -= OnClose;
            base.OnDeactive();
        }

        public void Show()
        {
            // Show finds labels under GetRoot(), so the root set in OnLoadFinished has to exist
            // before this runs.
            GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = para.sTitle;

            if (para.frame_type != EFrameType.eCheckIn)
            {
                GetRoot().transform.Find(DAILY_TEXT).gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                GetRoot().transform.Find(DAILY_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(101109, new string[] { para.check_index.ToString() });
            }
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            // A check-in popup clears every modal frame at once instead of returning to the
            // previous frame.
            if (para.frame_type != EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Popup_Text_Window.prefab", this, "OnLoadFinished", true);
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject ui_mapscene = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(ui_mapscene);
        }
    }
}

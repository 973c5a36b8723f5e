/*
 * Displays an item popup filled from para, which must be a PressItem set before activation. Show
 * sets the icon, the explanation, and, for check-ins, a daily text. A press on the mask closes the
 * popup: normally by going back one frame, or for a check-in by releasing all modal frames. The
 * prefab loads asynchronously, and OnLoadFinished makes it the root.
 */
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// dailog box
    /// </summary>
    public class PopUpSimpleWinFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// the daily text path
        /// </summary>
        public const string DAILY_TEXT = "Text/daily_text";

        /// <summary>
        /// the explain text path
        /// </summary>
        public const string EXPLAIN_TEXT = "Text/explan_text";

        /// <summary>
        /// the param control
        /// </summary>
        public MonoHandler.PressParaBase para;

        /// <summary>
        /// constructor of PopUpSimpleWinFrame
        /// </summary>
        /// <param name="id"></param>
        public PopUpSimpleWinFrame(int id):base(id)
        {
            
        }

        /// <summary>
        /// override UIFrame OnRelease
        /// </summary>
        public override void OnRelease()
        {
            base.OnRelease();
        }

        /// <summary>
        /// refresh show
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            // The mask handler is removed in OnDeactive, so each activation holds one
            // subscription.
            GUIEventMgr.funcs[GUIFrameEventID.eMask] += OnClose;
            Show();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eMask] -= OnClose;
            base.OnDeactive();
        }
        /// <summary>
        /// show item
        /// </summary>
        public void Show()
        {
            UnityEngine.Transform tranIcon = GetRoot().transform.FindChild("Icon");
            UITextureWrap iconTexture = tranIcon.GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            // para is cast to PressItem here; any other PressParaBase subtype throws an invalid
            // cast.
            iconTexture.textureFileName = "UI/Textures/ItemIcon/" + ((MonoHandler.PressItem)para)._data.icon;

            UnityEngine.Transform trans;
            trans = GetRoot().transform.Find(EXPLAIN_TEXT);
            trans.gameObject.GetComponent<UILabel>().text = para.sTitle;
            
            //如果不是签到
            if (para.frame_type != MonoHandler.EFrameType.eCheckIn)
            {
                // Non-check-in popups blank the daily text, so no text from an earlier check-in
                // remains.
                trans = GetRoot().transform.Find(DAILY_TEXT);
                trans.gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                trans = GetRoot().transform.Find(DAILY_TEXT);
                // Text id 101109 is filled with check_index as a string.
                trans.gameObject.GetComponent<UILabel>().text = Welvavex.Base.MLan.MLangMgr.Inst().GetTextById(101109, para.check_index.ToString());
            }
        }

        void OnClose(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Check-in popups release every modal frame; other popups go back one frame.
            if (para.frame_type != MonoHandler.EFrameType.eCheckIn)
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
            }
        }

        public override void OnLoadAsset()
        {//load prefab
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Popup_Simple_Window.prefab", this, "OnLoadFinished", true);
        }
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            UnityEngine.GameObject root = UnityEngine.GameObject.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            SetRoot(root);
        }
    }
}

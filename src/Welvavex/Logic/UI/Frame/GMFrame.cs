/*
 * Loads the GM contact prefab asynchronously and uses the spawned instance as this frame's root.
 * While the frame is active it listens for a send event and a back event. Send reads the typed
 * text and, if it is not empty, submits it to the server as advice. The reply shows a tip for
 * success or for text that is too long. OnDeactive removes the same delegates that OnActive added,
 * so handlers do not pile up across activations.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using SimpleJson;
using System;
using Welvavex.Base.Db;

namespace Welvavex.Logic.UI.Frame
{
    public class GMFrame : GUIFrameDefaultImpl
    {
        public GMFrame(int id) : base(id) { }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ContactGM.prefab", this, "OnLoadUIFinished", true);
        }
        private void OnLoadUIFinished(string name, AssetRef asset)
        {
            GameObject go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // Takes a reference on the loaded asset for the instance created from it, before the
            // instance becomes the root.
            asset.AddRef();
            this.SetRoot(go);
        }
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eSendGM] += OnSendGM;
            GUIEventMgr.funcs[GUIFrameEventID.eFormBackGM] += OnCloseFrame;
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eSendGM] -= OnSendGM;
            GUIEventMgr.funcs[GUIFrameEventID.eFormBackGM] -= OnCloseFrame;
        }
        private void OnCloseFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        private void OnSendGM(GameObject go, UnityEngine.Object obj, string command)
        {
            UILabel text = GetRoot().transform.FindChild("Window_Up/Text/Text/Label").gameObject.GetComponent<UILabel>();	
            // Empty text sends nothing and shows no feedback.
            if (text.text.Length>0)
            {
                CTSsubmitAdvise req = new CTSsubmitAdvise();
                req.Msg = text.text;

                SocketClient.ShareInstance().SendMsg(req, (JsonObject jd) =>
    			{
    				STCsubmitAdvise rd = new STCsubmitAdvise();
    				rd.Parse(jd);
                    // Only OK and ADVISE_TOO_LONG produce a message box; any other reply code is
                    // ignored silently.
                    if (rd.code == ErrorCode.OK)
                    {
                        MessageBox.Show(Formula_cs.GetErrorStringByID(70163), EMsgBoxType.eTips);
                    }
                    else if (rd.code == ErrorCode.ADVISE_TOO_LONG)
                    {
                        MessageBox.Show(Formula_cs.GetErrorStringByID(70162), EMsgBoxType.eTips);
                    }
    			});
            }
        }
    }
}

/*
 * Shows a server maintenance notice in the SystemInfo prefab: the body text is the gate server's
 * message, and the OK button is given the eOnClickSystemFixAnnounOk event that OnActive subscribes
 * to. A click on OK calls onOkBtnClick when one is set. mData has to be assigned before
 * activation, since ShowAnnounInfo reads from it.
 */
using System;
using UnityEngine;

using Welvavex.Base.Res;
using Welvavex.Base.Db;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Supplies the notice text and the button event id that ServerFixAnnounFrame shows.
    /// </summary>
    public class ServerFixAnnounFrameData
    {
        public ServerFixAnnounFrameData() 
        {
        }

        public string GetAnnounContent()
        {
            return GateServerConnector.GetInstance().serverMsg;
        }

        public GUIFrameEventID GetFixPathType() 
        {
            return GUIFrameEventID.eOnClickSystemFixAnnounOk;
        }
    }

    public class ServerFixAnnounFrame : CommonFrame 
    {
        private string titleGoPath = "title";
        private string contentGoPath = "main/textRoot/text";
        private string okBtnGoPath = "btn";

        /// <summary>
        /// Optional OK callback; if it is left null, the OK click does nothing.
        /// </summary>
        public Void_Void onOkBtnClick;

        private ServerFixAnnounFrameData data;

        public ServerFixAnnounFrameData mData
        {
            get { return data; }
            set { data = value; }
        }

        public ServerFixAnnounFrame(int id)
            : base(id)
        {
            prefabPath = "UI/Prefab/Layer_Background/SystemInfo.prefab"; 
        }

        void OnClickOk(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (null != onOkBtnClick)
            {
                onOkBtnClick();
            }
        }

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[(int)Welvavex.Base.UI.GUIFrameEventID.eOnClickSystemFixAnnounOk] += OnClickOk;

            ShowAnnounInfo();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[(int)Welvavex.Base.UI.GUIFrameEventID.eOnClickSystemFixAnnounOk] -= OnClickOk;
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            base.OnLoadFinished(name, asset);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        /// <summary>
        /// Nothing is drawn until the prefab root exists. The button's event id is set here so its
        /// click reaches OnClickOk.
        /// </summary>
        private void ShowAnnounInfo()
        {
            if (null == GetRoot())//界面不存在不处理
            {
                
                return;
            }

            GameObject goRoot = GetRoot();
            UILabel contenLabel = UtilForFrame.GetComponentX(goRoot, contentGoPath, typeof(UILabel)) as UILabel;
            contenLabel.text = mData.GetAnnounContent();

            BtnMonoHandler btnHandle = UtilForFrame.GetComponentX(goRoot, okBtnGoPath, typeof(BtnMonoHandler)) as BtnMonoHandler;
            btnHandle.eventID = mData.GetFixPathType();
        }        
    }        
}

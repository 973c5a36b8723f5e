/*
 * A frame that shows a selection menu loaded from a prefab path, with two subclasses that supply
 * the quality list path and the suit list path in OnInitOnce. Once loaded, the prefab root gets a
 * screen-sized trigger collider and a button handler, so a click anywhere off the menu items sends
 * defaultCommand through the filter button event. Each click routed through that event goes to
 * OnClickFilterBtn. It calls the owner's callback only when the command differs from the last
 * accepted one, and then deactivates the menu.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;

namespace Welvavex.Logic.UI.Frame
{
    public class PopupMenuFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// 回调函数
        /// 玩家选中菜单后被调用
        /// </summary>
        /// <param name="btnGo">单击的按钮</param>
        /// <param name="command">自定义参数</param>
        public delegate void OnSelectedItemCB (GameObject btnGo, string command);
        public OnSelectedItemCB onSelectedItemCB;

        private string mResPath = string.Empty;
        public string defaultCommand = "-1";        //默认参数，如果玩家选中此参数，那么不会触发回调

        public PopupMenuFrame(int id) : base(id) { }

        public string resPath
        {
            set { this.mResPath = value; }
            get { return this.mResPath; }
        }

        /// <summary>
        /// 根据路径加载菜单资源
        /// </summary>
        public override void OnLoadAsset ()
	    {
		    base.OnLoadAsset ();
            // OnLoadAsset reads resPath, so it must be set first. With an empty or null path
            // nothing is loaded and the frame never gets a root.
            if (!string.IsNullOrEmpty(this.mResPath))
            {
                IResFact.Inst().LoadAssetAsync(this.mResPath, this, "OnLoadFrameFinished", true);
            }
	    }
        
        public override void OnActive ()
        {
            base.OnActive ();
            GUIEventMgr.funcs[GUIFrameEventID.eCardList_FilterBtn] += this.OnClickFilterBtn;
        }

        public override void OnDeactive ()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eCardList_FilterBtn] -= this.OnClickFilterBtn;
	        base.OnDeactive ();
        }

        protected void OnLoadFrameFinished (string name, AssetRef ar)
        {
            GameObject go = UnityEngine.Object.Instantiate(ar.Asset) as GameObject;
            this.SetRoot (go);

            //判断是否有碰撞盒子，没有就创建
            BoxCollider box = null;
            // An existing collider is reused; only its center z and its size are changed. The size
            // uses Screen.width and Screen.height as given, so it spans the screen's pixel
            // dimensions in the root's local units.
            if(null == (box = go.GetComponent (typeof(BoxCollider)) as BoxCollider))
            {
                box = go.AddComponent (typeof (BoxCollider)) as BoxCollider;
            }
            Vector3 centerPos = box.center;
            centerPos.z = 1.0f;
            box.center = centerPos;
            box.size = new Vector3(Screen.width, Screen.height, 1.0f);
            box.isTrigger = true;

            BtnMonoHandler btnHandler = null;
            if (null == (btnHandler = go.GetComponent (typeof (BtnMonoHandler)) as BtnMonoHandler))
            {
                btnHandler = go.AddComponent (typeof(BtnMonoHandler)) as BtnMonoHandler;
            }
            // The root's message is copied from defaultCommand at load time. Later changes to
            // defaultCommand in OnClickFilterBtn do not update it.
            btnHandler.eventID = GUIFrameEventID.eCardList_FilterBtn;
            btnHandler.EventMsg = this.defaultCommand;
        }

        private void OnClickFilterBtn (GameObject go, UnityEngine.Object obj, string command)
        {
            // With no callback assigned, the click is ignored and the menu stays active.
            if (null == this.onSelectedItemCB)
            {
                return;
            }

            // The accepted command becomes the new default. For example, choosing "3" twice
            // invokes the callback only the first time, though the menu closes both times.
            if (command != this.defaultCommand)
            {
                this.onSelectedItemCB.Invoke(go, command);
                this.defaultCommand = command;
            }

            GUIFrameMgrFactory.GetInstance().Deactive(this.GetID(), true);
        }
    }

    /// <summary>
    /// 武将品质筛选列表
    /// </summary>
    public class PopupMenu_Quality : PopupMenuFrame
    {
        public PopupMenu_Quality(int id) : base(id) { }

        public override void OnInitOnce()
        {
            this.resPath = "UI/Prefab/Layer_Background/PopupQuality.prefab";
        }
    }

    /// <summary>
    /// 武将天赋筛选列表
    /// </summary>
    public class PopupMenu_Suits : PopupMenuFrame
    {
        public PopupMenu_Suits(int id) : base(id) { }

        public override void OnInitOnce()
        {
            this.resPath = "UI/Prefab/Layer_Background/SuitQuality.prefab";
        }
    }

}

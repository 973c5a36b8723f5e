// GUI Frame 管理器实现类

#region 命名空间


using UnityEngine;
using System;
using System.Collections.Generic;
using UniLua;
using Welvavex.Base.Res;
using Welvavex.Logic.Lua;
using static Welvavex.Logic.Lua.GameObjectLibForLua;
using static Welvavex.Logic.Lua.UILabelLibForLua;
using static Welvavex.Logic.Lua.EventMgrLibForLua;
using static Welvavex.Logic.Lua.LuaScriptMgrLibForLua;
using static Welvavex.Logic.Lua.DataLibForLua;
using static Welvavex.Logic.Lua.ResLibForLua;
using static Welvavex.Logic.Lua.GUIFrameMgrLibForLua;
using Welvavex.Logic.UI.Frame;
using Logger = Welvavex.Base.Util.Logger;

#endregion

namespace Welvavex.Base.UI.Impl
{
    //
    //
    //-----------------------------------------------------
    // UI 管理类
    //-----------------------------------------------------
    //
    // UI 根结点
    // UIRoot
    //   + Camera	--- 摄像机【Anchor/Panel/FrameNode】
    //   + Anchor	--- 锚点
    //     + Panel	--- 挂点
    //       + FrameNode --- Frame挂载结点
    //         + frame --- 创建的Frame/GameObject
    //
    //
    //
    internal class GUIFrameMgrImpl : GUIFrameMgr
    {
        #region 内部成员变量
        /// <summary>
        /// Main UI root instance. A non-null value is what IsMgrInited checks, so Update does
        /// nothing until InitUiRootGo has set it.
        /// </summary>
        private GameObject uiRootGo = null;
        /// <summary>
        /// Second instance of the same UIRoot prefab, used for modal frames. It stays inactive
        /// while modalList is empty.
        /// </summary>
        private GameObject uiPopRootGo = null;
        /// <summary>
        /// Camera of uiRootGo. FixUIAnchor and OnUIAnchorGetCamera give it to anchors of non-modal
        /// frames.
        /// </summary>
        private Camera uiRootCamera = null;
        /// <summary>
        /// Camera of uiPopRootGo. It renders at depth 99 and is moved to the newest modal frame by
        /// MovePopCameraToLastPopFrame.
        /// </summary>
        private Camera uiPopRootCamera = null;
        /// <summary>
        /// Creates frame instances for BuildFrame. It is started in Start and shut down in
        /// Shutdown.
        /// </summary>
        private GUIFrameBuilder fmBuilder = new GUIFrameBuilder();
        //Dictionary< id,GUIFrame instance>
        private Dictionary<int, GUIFrame> frameDic = new Dictionary<int, GUIFrame>();
        //Dictionary< id，GuiFrame > that already exsit in scene
        private LinkedList<int> activeList = new LinkedList<int>();
        //active queue
        private List<int> activeQueue = new List<int>();
        //deActive queue
        private List<int> deActiveQueue = new List<int>();
        //modal ui
        private LinkedList<int> modalList = new LinkedList<int>();
        //frame stack
        private Stack<int> frameStack = new Stack<int>();
        //the always in front gui frame.
        private int alwaysFrontFrameId = -1;
        /// <summary>
        /// Created once by OpenBattleMask and reused on later calls.
        /// </summary>
        private GameObject mask;
        private GameObject go_show;
        private Vector3 old_pos = Vector3.one;
        /// <summary>
        /// Guide effect placed by ManageTeachingSkillHand. Each call destroys the previous one, so
        /// at most one exists.
        /// </summary>
        private GameObject hand;
        private AssetRef handAssetRef;
        /// <summary>
        /// Single Lua state created on the first initUILua call. Every registry ref stored by
        /// StoreMethod belongs to this state.
        /// </summary>
        private UniLua.ILuaState Lua;
        /// <summary>
        /// Maps integer handles given out by InsertGameObjectsDic to GameObjects. Entries are only
        /// ever added.
        /// </summary>
        Dictionary<int, GameObject> gameobjectsDicForLua = new Dictionary<int, GameObject>();
        /// <summary>
        /// Static, so it is shared by all instances. The last handle given out, which
        /// ResetGameobjectHandleID sets back to 0.
        /// </summary>
        static int gameobjectHandleID = 0;

        #endregion
        private GUIFrameBuilder FrameBuilder
        {
            get { return fmBuilder; }
        }

        /// <summary>
        /// 启动
        /// </summary>
        public void Start()
        {
            // Order matters: the builder must run before frames are built, and InitUI creates the
            // roots that Update and DoActive need before Lua scripts start.
            fmBuilder.Start();
            InitUI();
            initUILua();
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Shutdown()
        {
            // Active frames get OnDeactive before every registered frame gets OnRelease. Frames
            // still waiting in activeQueue get only OnRelease.
            foreach (int id in activeList)
            {
                frameDic[id].OnDeactive();
            }
            activeList.Clear();
            
            foreach (GUIFrame frame in frameDic.Values)
            {
                frame.OnRelease();
            }
            frameDic.Clear();

            fmBuilder.Shutdown();
            // The root objects are not destroyed; the pop root is only hidden.
            uiPopRootGo.SetActiveRecursively(false);
        }

        /// <summary>
        /// Update
        /// </summary>
        public void Update()
        {
            // Before InitUI has run, no queue is processed and no frame is updated.
            if (!IsMgrInited())
            {
                return;
            }
            // Removals are applied before queued activations. A frame reactivated through Active
            // was already taken out of activeList, so it is appended again at the end, the
            // front-most place.
            DoDeActive();
            DoActive();
            // Iterates a copy because OnUpdate may call Active, Deactive or DestroyFrame, which
            // change activeList. The Contains check skips frames removed earlier in the same pass.
            foreach (int id in new List<int>(activeList))
            {
                if (activeList.Contains(id))
                {
                    frameDic[id].OnUpdate();
                }
            }
        }
        #region Frame 构建/销毁 方法
        /// <summary>
        /// 构建 Frame
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <returns></returns>
        public T BuildFrame<T>(int id, GUIAssetType.EResoType type = GUIAssetType.EResoType.EGAT_AUTO_SCALE) where T : GUIFrame
        {
            // A duplicate id returns null and leaves the existing frame untouched.
            if (IsRegister(id))
            {   
                Logger.LogWarning("duplicate create frame: " + id);
                return default(T);
            }

            T frame = fmBuilder.NewGuiFrame<T>(id);
            if (frame == null)//default(T)==null
            {                
                Logger.Assert(!(null == frame), "error! GUIFrameBuilder.BuildGuiFrame() failed! id=" + id);
                return default(T);
            }

            // Registering before OnInitOnce lets GetFrame find the frame while it initialises.
            Register(frame);

            frame.SetAssetType(type);

            frame.OnInitOnce();

            return frame;
        }

        /// <summary>
        /// 注册Frame
        /// </summary>
        /// <param name="frame"></param>
        private void Register(GUIFrame frame)
        {
            // Null frames and ids already present are ignored silently, so the first frame
            // registered under an id keeps it.
            if (frame == null)
            {
                return;
            }

            if (frameDic.ContainsKey(frame.GetID()))
            {
                return;
            }

            frameDic.Add(frame.GetID(), frame);
        }

        /// <summary>
        /// 注销Frame
        /// </summary>
        /// <param name="id"></param>
        private void UnRegister(int id)
        {
            // Still-active frames get OnDeactive before OnRelease, so the lifecycle order matches
            // Deactive.
            if (frameDic.ContainsKey(id))
            {
                if (activeList.Contains(id))
                {
                    frameDic[id].OnDeactive();
                    activeList.Remove(id);
                }
                frameDic[id].OnRelease();
                frameDic.Remove(id);
            }
        }

        public bool IsRegister(int id)
        {
            return frameDic.ContainsKey(id);
        }


        /// <summary>
        /// 获取Frame
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GUIFrame GetFrame(int id)
        {
            if (!frameDic.ContainsKey(id))
            {
                return null;
            }

            return frameDic[id];
        }

        /// <summary>
        /// Back to last frame
        /// </summary>
        public void BackFrame()
        {
            // Example: a stack pushed A, B, C deactivates C with asset unload, then activates B. B
            // stays on the stack as its new top. An empty stack does nothing.
            if (0 < frameStack.Count)
            {
                int currentFrame = frameStack.Pop();
                Deactive(currentFrame, true);
            }

            if (0 < frameStack.Count)
            {
                int lastFrame = frameStack.Peek();
                Active(lastFrame);
            }
        }
        /// <summary>
        /// Go forward to another frame.
        /// If param aCloseCurrentFrame is true, current frame will be closed before open another frame.
        /// </summary>
        public void ForwardFrame(int aId, bool aCloseCurrentFrame = true)
        {
            // When closing, every id on the stack is deactivated, not only the top one. None are
            // popped, so BackFrame can bring them back later.
            if (aCloseCurrentFrame && frameStack.Count > 0)
            {
                foreach(int id in frameStack)
                    Deactive(id, true);
            }
            Active(aId);
            frameStack.Push(aId);
        }

        public void Bottom4FrameStack(bool aCleanAll = false)
        {
            int frameId = -1;
            // Stack.ToArray returns the top first, so the last cell is the bottom frame. Example:
            // A, B, C pushed gives [C, B, A]; C and B are deactivated and frameId ends as A.
            int[] cells = frameStack.ToArray();
            for (int i = 0; i < cells.Length; ++i)
            {
                frameId = cells[i];
                if (aCleanAll || i < cells.Length - 1)
                {
                    this.Deactive(frameId, true);
                }
            }
            // The stack is emptied, so the ForwardFrame below deactivates nothing and leaves only
            // the bottom frame on the stack.
            frameStack.Clear();
            if (!aCleanAll)
            {
                this.ForwardFrame(frameId, true);
            }
        }

        /// <summary>
        /// 激活指定的Frame对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Active(int id)
        {
            // Returns false for unregistered or already active ids. True means only that the frame
            // is queued; it joins activeList in DoActive once its assets are ready.
            if (!frameDic.ContainsKey(id))
            {
                Logger.LogMsg("not registered frame: " + id);
                return false;
            }

            // Cancels a pending deactivation so the frame can be queued again instead of being
            // rejected as a duplicate.
            if (deActiveQueue.Contains(id))
            {
                deActiveQueue.Remove(id);
                activeList.Remove(id);
            }

            if (activeList.Contains(id))
            {
                Logger.LogMsg("Active a duplicate frame, id=" + id);
                return false;
            }

            if (!activeQueue.Contains(id))
            {
                activeQueue.Add(id);
            }

            // Starts asset loading when needed. DoActive keeps the id queued and retries on every
            // Update until OnIsReadyActive returns true.
            if (!frameDic[id].OnIsReadyActive())
            {
                frameDic[id].OnLoadAsset();
            }

            return true;
        }

        /// <summary>
        /// 使指定的Frame显示或隐藏
        /// </summary>
        /// <param name="id"></param>
        /// <param name="active"></param>
        /// <param name="unloadAsset"></param>
        /// <returns></returns>
        public bool Deactive(int id, bool unloadAsset = true)
        {
            if (!frameDic.ContainsKey(id))
            {
                Logger.LogMsg("not registered frame " + id);
                return false;
            }

            // Modal state is dropped first, so the frame's collider and the pop root and camera
            // are updated even when the frame is only queued.
            if (IsModalFrame(id))
            {
                ReleaseModal(id);
            }
            Welvavex.Logic.Util.Event_GuiNotice FrameNotice = new Welvavex.Logic.Util.Event_GuiNotice();
            FrameNotice.frameId = id;
            FrameNotice.noticeType = Logic.Util.EGuiNoticeType.eBeforeFrameDeactive;
            // The before-deactivate event is sent for any registered id, even when the method then
            // returns false.
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(FrameNotice);

            // A frame that is only queued is removed from the queue and gets OnDeactive. It gets
            // no after-event and no OnRelease, whatever unloadAsset is.
            if (!activeList.Contains(id))
            {
                if (activeQueue.Contains(id))
                {
                    activeQueue.Remove(id);
                    frameDic[id].OnDeactive();
                }
                return false;
            }
            frameDic[id].OnDeactive();
            FrameNotice.noticeType = Logic.Util.EGuiNoticeType.eAfterFrameDeactive;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(FrameNotice);

            if (!deActiveQueue.Contains(id))
            {
                deActiveQueue.Add(id);
            }
            // Runs a full Update at once, so the id leaves activeList during this call. Queued
            // activations and other frames' OnUpdate run here too.
            Update();

            // With unloadAsset false the frame keeps its assets, so a later Active can skip
            // OnLoadAsset if OnIsReadyActive reports ready.
            if (unloadAsset)
            {
                frameDic[id].OnRelease();
            }

            return true;
        }

        public void DestroyFrame(int id)
        {
            GUIFrame frame = GetFrame(id);
            if (frame == null)
            {
                return;
            }

            // Deactive unloads assets, UnRegister removes the id, and OnDestroy runs last, after
            // the frame is no longer reachable through GetFrame.
            Deactive(id, true);
            UnRegister(id);
            frame.OnDestroy();
        }

        public bool IsActive(int id)
        {
            // Frames still waiting for assets in activeQueue count as active.
            return activeList.Contains(id) || activeQueue.Contains(id);
        }
        #endregion
        #region Modal 状态 方法

        public bool IsModalFrame(int id)
        {
            return modalList.Contains(id);
        }


        /// <summary>
        /// The frame is marked modal before Update, so DoActive hangs it under uiPopRootGo and
        /// points its anchors at the pop camera. With withOutCollider true, the pop camera's
        /// collider is disabled.
        /// </summary>
        public void ShowModal(int id, bool withOutCollider = true)
        {
            bool isActiveValid = Active(id);
            if (isActiveValid)
            {
                SetModalState(id, true, withOutCollider);
                Update();
            }
        }

        private void ReleaseModal(int id)
        {
            SetModalState(id, false);
        }
                
        /// <summary>
        /// Each Deactive call runs ReleaseModal, which removes that id, so the loop releases modal
        /// frames newest first until the list is empty.
        /// </summary>
        public void ReleaseAllModal()
        {
            while (modalList.Count > 0)
            {
                int id = modalList.Last.Value;
                Deactive(id, true);
            }
        }        

        private void SetModalState(int frameId, bool enable, bool withOutCollider = false)
        {
            // An id no longer registered is purged from modalList so it cannot steer the pop
            // camera.
            if (!frameDic.ContainsKey(frameId))
            {
                if (modalList.Contains(frameId))
                {
                    modalList.Remove(frameId);
                }
                Logger.LogWarning("warning! in SetModalState() can not find frame id=" + frameId + " enable=" + enable);
                return;
            }

            GUIFrame frame = frameDic[frameId];
            if (frame == null)
            {
                return;
            }

            //当窗口是添加到正常UI根结点界面时，则不需要在这里
            if (frame.GetRoot() == uiRootGo)
            {
                return;
            }

            if (enable)
            {
                // The newest modal frame is last in the list, and the pop camera follows the last
                // entry.
                modalList.AddLast(frameId);                

                if (null != frame.GetRoot())
                {
                    BoxCollider boxCollider = frame.GetRoot().GetComponent<BoxCollider>();
                    if (null == boxCollider)
                    {
                        boxCollider = frame.GetRoot().AddComponent<BoxCollider>();
                    }

                    boxCollider.enabled = true;
                    // Makes the collider far larger than the screen, e.g. 12800x7200 on a 1280x720
                    // screen, so it covers the whole view around the frame.
                    boxCollider.size = new Vector3(Screen.width * 10, Screen.height * 10, 0);
                    boxCollider.center = new Vector3(0.0f, 0.0f, 1.0f);
                    boxCollider.isTrigger = true;
                }
            }
            else
            {
                // Releasing a frame that is not modal returns before the pop root or camera
                // collider are touched.
                if (!modalList.Contains(frameId))
                {
                    return;
                }

                if (null != frame.GetRoot())
                {
                    BoxCollider boxCollider = frame.GetRoot().GetComponent<BoxCollider>();

                    if (null != boxCollider)
                    {
                        boxCollider.enabled = false;
                    }
                }

                modalList.Remove(frameId);
            }

            // The pop root is visible exactly while some modal frame is listed, and its camera
            // follows the newest one.
            if (modalList.Count > 0)
            {
                if (!uiPopRootGo.active)
                {
                    uiPopRootGo.SetActiveRecursively(true);
                }
                MovePopCameraToLastPopFrame(modalList.Last.Value);
            }
            else
            { 
                uiPopRootGo.SetActiveRecursively(false);
            }

            //modal collision
            BoxCollider cameraBoxCollider = uiPopRootGo.transform.FindChild("Camera").GetComponent<BoxCollider>();

            // Release calls take the default false, so releasing a modal frame re-enables the pop
            // camera's collider.
            if (withOutCollider)
            {
                if (null != cameraBoxCollider)
                {
                    cameraBoxCollider.enabled = false;
                }
            }
            else
            {
                if (null != cameraBoxCollider)
                {
                    cameraBoxCollider.enabled = true;
                }

            }
        }
        #endregion

        #region Camera
        /// <summary>
        /// update for always in front frame.
        /// useful for call this funciton for each gui display changed!
        /// </summary>
        private void UpdateAlwaysFrontFrame()
        {
            // -1 means no frame is pinned.
            if (alwaysFrontFrameId == -1)
            {
                return;
            }

            if (frameDic == null)
            {
                return;
            }

            LinkedListNode<int> lastnode = activeList.Find(alwaysFrontFrameId);
            // A pinned frame that is no longer active loses its pin, so it is not pushed forward
            // when activated again.
            if (lastnode == null)
            {
                alwaysFrontFrameId = -1;
                return;
            }

            // Moving the pinned id to the end keeps it in front of frames activated or raised
            // after it. DoActive calls this after each pass for that reason.
            if (activeList.Remove(alwaysFrontFrameId))
            {
                activeList.AddLast(alwaysFrontFrameId);
            }
        }
        /// <summary>
        /// bring a gui frame in front of another gui frame.
        /// </summary>
        /// <param name="guiFrame"></param>
        /// <param name="alwaysTop"></param>
        public void BringToFront(int guiFrameId, bool alwaysTop = false)
        {
            LinkedListNode<int> guinode = activeList.Find(guiFrameId);
            if (guinode == null)
            {
                Logger.LogWarning("warning! you want to BringToFront an frame[" + guiFrameId + "] that haven't actived!");
                return;
            }

            // Remove(value) detaches the found node, so the same node object can be appended at
            // the end.
            if (activeList.Remove(guiFrameId))
            {
                activeList.AddLast(guinode);
            }

            if (alwaysTop)
            {
                alwaysFrontFrameId = guiFrameId;
            }

            // Runs after a possible pin, so raising any other frame still leaves the pinned frame
            // last.
            UpdateAlwaysFrontFrame();

            UpdateCameraDepth();
        }

        /// <summary>
        /// bring a gui frame behind of another gui frame.
        /// </summary>
        /// <param name="guiFrame"></param>
        public void BringToBack(int guiFrameId)
        {
            // For an id that is not active, Find returns null and Remove fails, so only the depth
            // is recomputed. The pin is not reapplied here.
            LinkedListNode<int> guinode = activeList.Find(guiFrameId);

            if (activeList.Remove(guiFrameId))
            {
                activeList.AddFirst(guinode);
            }

            UpdateCameraDepth();
        }

        /// <summary>
        /// update the gui frames' camera depth args
        /// </summary>
        public void UpdateCameraDepth()
        {
            // Walks activeList from back to front and sets each FrameNode's world z to -2.1, -4.2,
            // -6.3 and so on. Later, front-most frames get more negative z, the same direction the
            // pop root is offset to stay nearer. Frames without a root or parent are skipped and
            // do not use a step.
            float increment = 2.1f;
            LinkedListNode<int> node = activeList.First;
            while (node != null)
            {
                GUIFrame frame = frameDic[node.Value];
                if (frame.GetRoot() == null)
                {
                    node = node.Next;
                    continue;
                }

                if (null == frame.GetRoot().transform.parent)
                {
                    node = node.Next;
                    continue;
                }

                Vector3 vpos = frame.GetRoot().transform.parent.position;
                frame.GetRoot().transform.parent.position = new Vector3(vpos.x, vpos.y, -increment);

                // modal window 的处理
                if (IsModalFrame(frame.GetID()))
                {
                    // Modal frames are instead offset from the pop root's z. The pop camera is
                    // moved to each one in turn, so it ends at the last modal frame in activeList
                    // order.
                    frame.GetRoot().transform.parent.position = new Vector3(vpos.x, vpos.y, uiPopRootGo.transform.position.z - increment);

                    MovePopCameraToLastPopFrame(node.Value);
                }

                increment += 2.1f;

                node = node.Next;
            }
            
        }

        /// <summary>
        /// move the popup camera to the last pop frame.
        /// </summary>
        /// <param name="frameId"></param>
        public void MovePopCameraToLastPopFrame(int frameId)
        {
            // Puts the pop camera 0.5 units along +z from the frame's root. Unregistered ids are
            // ignored.
            if (!frameDic.ContainsKey(frameId))
            {
                return;
            }

            GUIFrame frame = frameDic[frameId];
            Transform trans = uiPopRootGo.transform.Find("Camera");

            trans.position = frame.GetRoot().transform.position + new Vector3(0.00f, 0.0f, 0.5f);
        }
        #endregion       

        #region other

        public Camera GetDefaultUICamera()
        {
            return uiRootCamera;
        }

        public GameObject GetUIRoot()
        {
            return uiRootGo;
        }

        public GameObject GetUIPopRoot()
        {
            return uiPopRootGo;
        }

        public Camera GetUIPopRootCamera()
        {
            return uiPopRootCamera;
        }
        #endregion

        #region private methods

        #region UI

        /// <summary>
        /// UI初始化系列
        /// </summary>
        private void InitUI()
        {
            // Runs only once, because uiRootGo is set by the first call.
            if (IsMgrInited())
            {
                return ;
            }

            //UIRootGO
            InitUiRootGo();
        }
        
        /// <summary>
        /// UI管理是否已被初始化过
        /// </summary>
        /// <returns></returns>
        private bool IsMgrInited()
        {
            return null != uiRootGo;
        }

        private void InitUiRootGo()
        {
            // Both roots are instantiated from this one prefab. AddRef keeps the loaded prefab
            // referenced.
            AssetRef prefabAssetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/UIRoot.prefab");
            prefabAssetRef.AddRef();
            UnityEngine.Object orginGO = prefabAssetRef.Asset;

            // init UIRootGo
            uiRootGo = UnityEngine.Object.Instantiate(orginGO) as GameObject;
            // Both roots survive scene loads, so frames hung under them survive too.
            UnityEngine.Object.DontDestroyOnLoad(uiRootGo);
            uiRootGo.name = "UIRoot";
            Camera uiRootCamera = uiRootGo.transform.Find("Camera").GetComponent<Camera>();
            // Depth 0 here against 99 for the pop camera makes modal UI render after the main UI.
            uiRootCamera.depth = 0.0f;
            this.uiRootCamera = uiRootCamera;

            // init UiPopRootGo
            uiPopRootGo = UnityEngine.Object.Instantiate(orginGO) as GameObject;
            UnityEngine.Object.DontDestroyOnLoad(uiPopRootGo);
            // The pop root starts hidden until SetModalState lists the first modal frame.
            uiPopRootGo.SetActiveRecursively( false);
            uiPopRootGo.name = "UIPopRoot";
            Camera uiPopRootCamera = uiPopRootGo.transform.Find("Camera").GetComponent<Camera>();
            uiPopRootCamera.depth = 99.0f;
            uiPopRootCamera.nearClipPlane = -20.0f;
            uiPopRootCamera.farClipPlane = 3.0f;
            // Clearing only depth lets the pop camera draw over the main camera's image without
            // erasing it.
            uiPopRootCamera.clearFlags = CameraClearFlags.Depth;
            this.uiPopRootCamera = uiPopRootCamera;

            //gui down design
            Vector3 vpos = uiRootGo.transform.position;
            float uiRnear = uiRootCamera.near;   //这个值用于保证UIPopRoot底下的UI总是比UIRoot底下的UI更靠近摄像机
            // Example: root z 0 and near 0.3 give a pop root z of -19.7.
            uiPopRootGo.transform.position = new Vector3(vpos.x, vpos.y, vpos.z + uiRnear - 20.0f);

            //blank script
            UnityEngine.Object.Destroy(uiPopRootGo.transform.Find("Camera").GetComponent<UIPage>());
        }
        #endregion

        #region 信息更新与通知

        /// <summary>
        /// Ready frames are hung, have their anchors fixed, are appended to activeList and have
        /// depths recomputed. Events and OnActive are deferred until the whole queue has been
        /// scanned, so callbacks see the final activeList.
        /// </summary>
        private void DoActive()
        {
            bool isMainFullActivation = false;
            List<int> activeSucceedId = new List<int>();
            List<int> activeWaitingId = new List<int>();

            foreach (int id in activeQueue)
            {
                if (frameDic[id].OnIsReadyActive())
                {
                    GameObject resRootGo = frameDic[id].GetRoot();

					// A ready frame without a root is asserted and dropped. It is not kept
					// waiting, so it needs another Active call.
					if (null != resRootGo)
					{
	                    HangFrame2UIRoot(id, resRootGo);
	
	                    FixUIAnchor(id, resRootGo);
	
	                    activeList.AddLast(id);

                        UpdateCameraDepth();
	
	                    //reset ui page state
	                    UIPage uiPage = uiRootGo.GetComponentInChildren<UIPage>();
						// Resets the UIPage found under uiRootGo. The pop root's copy was
						// destroyed in InitUiRootGo.
						uiPage.Reset();
	
	                    isMainFullActivation = false;
	
	                     activeSucceedId.Add(id);

                        isMainFullActivation = true;
					}
					else
						Logger.Assert(false,"error! frameDic [id=" + id + "].GetRoot ()==null");
                }
                else
                {
                    activeWaitingId.Add(id);
                }
            }
            // The queue is cleared before the callbacks run, so ids queued by Active inside the
            // events or OnActive end up in activeQueue.
            activeQueue.Clear();

            //call events for frame avtived successfully.
            foreach (int activatedId in activeSucceedId)
            {
                GUIFrame frame = frameDic[activatedId];
                //Notice the opened frame 
                Welvavex.Logic.Util.Event_GuiNotice evtData = new Welvavex.Logic.Util.Event_GuiNotice();
                evtData.frameId = activatedId;
                // Each activated frame gets the before-event, then OnActive, then the after-event.
                evtData.noticeType = Logic.Util.EGuiNoticeType.eBeforeFrameActive;
                Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(evtData);
                frame.OnActive();
                evtData.noticeType = Logic.Util.EGuiNoticeType.eAfterFrameActive;
                Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(evtData);
            }

            // Waiting ids are kept first, then ids queued during the callbacks, and the merged
            // list becomes the new queue.
            activeWaitingId.AddRange(activeQueue);
            activeQueue = activeWaitingId;

            //update always in front frame.
            UpdateAlwaysFrontFrame();
        }

        private void DoDeActive()
        {
            // Only removes ids from activeList; OnDeactive already ran in Deactive.
            foreach (int frame in deActiveQueue)
            {
                if (activeList.Contains(frame))
                {
                    activeList.Remove(frame);
                }
            }

            deActiveQueue.Clear();
            
        }
        #endregion
        /// <summary>
        /// 挂载到正确的根结点下
        /// </summary>
        /// <param name="id"></param>
        /// <param name="aFrameGo"></param>
        private void HangFrame2UIRoot(int id, GameObject aFrameGo)
        {   // 设置UI挂载根，如果没有指定根结点，则使用默认根结点uiRootGo
            // Modal frames go under uiPopRootGo, others under uiRootGo. This is why ShowModal
            // marks the frame modal before Update.
            GameObject rootGoInst = IsModalFrame(id) ? uiPopRootGo : uiRootGo;

            if (null == rootGoInst)
            {
                return;
            }

            // A new FrameNode is created on each activation, and UpdateCameraDepth later moves
            // this node, the parent of the frame root. The prefab must contain Anchor/Panel.
            GameObject uiStuffNode = new GameObject("FrameNode");
            // 界面挂载结点
            uiStuffNode.transform.parent = rootGoInst.transform.Find("Anchor/Panel");
            uiStuffNode.transform.localPosition = Vector3.zero;
            uiStuffNode.transform.localScale = Vector3.one;
            // 界面调整
            aFrameGo.transform.parent = uiStuffNode.transform;
            aFrameGo.transform.localPosition = Vector3.zero;
            aFrameGo.transform.localScale = Vector3.one;
        }

        //fix uianchor script camera for NGUI
        private void FixUIAnchor(int id, GameObject aFrameGo)
        {
            // Points every UIAnchor in the frame at the camera of the root it hangs under. The
            // callback resolves the camera again from the root name.
            Camera srcCamera = IsModalFrame(id) ? uiPopRootCamera : uiRootCamera;

            if (null == srcCamera)
            {
                return;
            }

            Component[] anchorComponentArray = aFrameGo.transform.GetComponentsInChildren(typeof(UIAnchor));
            for (int i = 0, imax = anchorComponentArray.Length; i < imax; i++)
            {
                UIAnchor anchor = (UIAnchor)anchorComponentArray[i];
                anchor.uiCamera = srcCamera;
                anchor.onGetCamera = OnUIAnchorGetCamera;
            }
        }

        public Camera OnUIAnchorGetCamera(UIAnchor anchor)
        {
            // NGUITools.GetRoot gives the topmost ancestor. The names compared are the ones set in
            // InitUiRootGo; any other root yields null.
            string rootName = NGUITools.GetRoot(anchor.gameObject).name;

            if (rootName == "UIRoot")
            {
                return uiRootCamera;
            }
            else if (rootName == "UIPopRoot")
            {
                return uiPopRootCamera;
            }

            return null;
        }

        #region teaching manage
        /// <summary>
        /// 不正规的教学特殊处理
        /// </summary>
        public void ManageTeachingSkillHand(string target)
        {
            // Places the guide effect under the named button of the stage battle frame, 50 units
            // up and at local z -2000.
            StageBattleFrame tempGuiFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageBattleFrame) as StageBattleFrame;
            GameObject handTemp = tempGuiFrame.GetBtnGameObject(target);
            Transform parentT = handTemp.transform;
            if (null != hand)
            {
                UnityEngine.Object.Destroy(hand);
            }
            this.handAssetRef = IResFact.Inst().LoadAssetImmediately ("Effect/FX_UI_guide.prefab");
            hand = UnityEngine.Object.Instantiate(handAssetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            hand.transform.parent = parentT;
            hand.transform.localPosition = new Vector3(0f, 50f, -2000f);
            hand.transform.localScale = new Vector3(1f, 1f, 1f);
            
        }

        /// <summary>
        /// Logs depth-first the names of transforms that have children; leaf transforms are not
        /// logged.
        /// </summary>
        private void FindAllChilds(Transform treeSource)
        {
            if (treeSource.childCount > 0)
            {
                Debug.Log(treeSource.gameObject.name);
                for (int i = 0; i < treeSource.childCount; i++)
                {
                    FindAllChilds(treeSource.GetChild(i));
                }
            }
        }

        /// <summary>
        /// 按钮遮罩处理
        /// </summary>
        public void OpenBattleMask(string target)
        {
            // The mask sits under uiRootGo's Anchor/Panel, 10.5 units in front of the FrameNode
            // found by path. The button's collider centre is set 1 unit further, e.g. FrameNode z
            // 0 puts the mask at -10.5 and the collider centre at -11.5.
            StageBattleFrame tempGuiFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageBattleFrame) as StageBattleFrame;
            GameObject maskBtn = tempGuiFrame.GetBtnGameObject(target);
            if (null != maskBtn)
            {
                
            }
            else
            {
                Logger.LogError("GameObject target is null");
            }
            if (null == mask)
            {
                AssetRef assetPrefab = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/MaskFrame.prefab");
                assetPrefab.AddRef();
                mask = UnityEngine.Object.Instantiate(assetPrefab.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                mask.transform.parent = uiRootGo.transform.Find("Anchor/Panel");
            }
            GameObject uiStuffNode = uiRootGo.transform.Find("Anchor/Panel/FrameNode").gameObject;
            mask.transform.localPosition = new Vector3(mask.transform.localPosition.x, mask.transform.localPosition.y, uiStuffNode.transform.localPosition.z - 10.5f);
            mask.transform.localScale = new Vector3(1f, 1f, 1f);
            maskBtn.GetComponent<BoxCollider>().center = new Vector3(maskBtn.GetComponent<BoxCollider>().center.x, maskBtn.GetComponent<BoxCollider>().center.y, mask.transform.localPosition.z - 1f);

        }
        #endregion

        #region UIBaseControlForLua methods

        public static void ResetGameobjectHandleID()
        {
            // Existing entries stay. InsertGameObjectsDic skips occupied keys, so reused numbers
            // never overwrite a handle.
            gameobjectHandleID = 0;
        }
        /// <summary>
        /// save the object's unique id in to dictionary
        /// </summary>
        /// <param name="go"></param>
        public int InsertGameObjectsDic(String go_path,int id)
        {
            // The frame id must be registered and have a root. The path is searched below that
            // root.
            Transform goTrans = frameDic[id].GetRoot().transform.Find(go_path);
            GameObject go = (null != goTrans) ? goTrans.gameObject : null;
            if (null != go)
            {
                // Linear scan, so the same GameObject always gets its existing handle back.
                foreach (KeyValuePair<int, GameObject> kvp in gameobjectsDicForLua)
                {
                    if (kvp.Value == go)
                    {
                        return kvp.Key;
                    }
                }

                // Handles start at 1 and increase. Example: after a reset with 1 and 2 taken, the
                // next new object gets 3. An object not found returns -1.
                gameobjectHandleID++;
                while (gameobjectsDicForLua.ContainsKey(gameobjectHandleID))
                {
                    gameobjectHandleID++;
                }
                gameobjectsDicForLua.Add(gameobjectHandleID, go);
                 return gameobjectHandleID;
               
            }
            Logger.LogError("No Find GameObject");
            return -1;
        }
        /// <summary>
        /// get the object;
        /// </summary>
        /// <param name="_handle"></param>
        /// <returns></returns>
        public GameObject FindGameObject(int handleID)
        {
            GameObject go = gameobjectsDicForLua[handleID];
            // Unity's overloaded == treats destroyed objects as null, so a handle whose object was
            // destroyed logs an error.
            if (null != go)
            {
                return go;
            }
            Logger.LogError("GameObject is null");
            return null;
            
        }
        #endregion

        #region LUA INIT
        /// <summary>
        /// 初始化LUA
        /// </summary>
        public void initUILua()
        {
            // The state is created and the libraries registered only once, but RegisterScripts
            // runs on every call.
            if (Lua == null)
            {
                Lua = UniLua.LuaAPI.NewState();
                Lua.L_OpenLibs();
                Lua.L_RequireF("gameobjectforlua.cs", GameObjectLibForLua.OpenLib, false);
                Lua.L_RequireF("uilabelforlua.cs", UILabelLibForLua.OpenLib, false);
                Lua.L_RequireF("eventmgrforlua.cs", EventMgrLibForLua.OpenLib, false);
                Lua.L_RequireF("luascriptmgrforlua.cs", LuaScriptMgrLibForLua.OpenLib, false);
                Lua.L_RequireF("datalibforlua.cs", DataLibForLua.OpenLib, false);
                Lua.L_RequireF("reslibforlua.cs", ResLibForLua.OpenLib, false);
                Lua.L_RequireF("guiframemgrlibforlua.cs", GUIFrameMgrLibForLua.OpenLib, false);

                ThreadStatus status = Lua.L_DoFile("LuaUI/LuaMain.lua");
                if (status != ThreadStatus.LUA_OK)
                    Debug.LogError(Lua.ToString(-1));

                // LuaMain.lua must return a table. StoreMethod reads RegisterLuaFiles from that
                // table at the stack top.
                if (!Lua.IsTable(-1))
                    Debug.LogError("framework main's return value is not a table");

                CallMethod(StoreMethod("RegisterLuaFiles"));
                // Removes the table only after the lookup, since StoreMethod reads from the top of
                // the stack.
                Lua.Pop(1);
                Debug.Log("Lua Init Done");
            }
            RegisterScripts(this.Lua);
        }

        public void RegisterScripts(ILuaState Lua)
        {
            Debug.Log(scriptsList.Count);
            foreach (string script in scriptsList)
            {
                // Each script is loaded from LuaUI/<name>.lua and must return a table holding a
                // function of the same name.
                ThreadStatus status = Lua.L_DoFile("LuaUI/" + script + ".lua");
                if (status != ThreadStatus.LUA_OK)
                    Debug.LogError(Lua.ToString(-1));

                if (!Lua.IsTable(-1))
                    Debug.LogError("framework main's return value is not a table");

                CallMethod(StoreMethod(script));

                // Must run before Pop, because the event functions are read from this script's
                // table while it is still on top.
                StoreEvents();

                Lua.Pop(1);
            }
        }

        private void StoreEvents()
        {
            // Each key maps to a function name in the current script's table. The name is turned
            // into a registry ref that CallMethod(string) can use.
            foreach (KeyValuePair<string, string> kvp in eventsTempDic)
            {
                int _baseFunctionRefID = StoreMethod(kvp.Value);
                // A name registered again keeps the latest script's method.
                eventsIdDic[kvp.Key] = _baseFunctionRefID;
            }
            // Cleared so the next script registers only its own event names.
            eventsTempDic.Clear();
        }

        public void CallMethod(string msg)
        {
            // Names not yet stored by StoreEvents throw KeyNotFoundException. LuaFrame relies on
            // names such as LoadPrefab plus the frame id.
            int _baseFunctionRefID = eventsIdDic[msg];
            CallMethod(_baseFunctionRefID);
        }

        private int StoreMethod(string name)
        {
            // Pushes the named field of the table on top. L_Ref then pops it into the registry,
            // leaving the table on top for the next lookup.
            Lua.GetField(-1 , name);
            if(!Lua.IsFunction(-1))
            {
                Debug.LogError(string.Format( "method {0} not found!",name));
            }
            return Lua.L_Ref(LuaDef.LUA_REGISTRYINDEX);
        }

        private void CallMethod(int funcRef)
        {
            Lua.RawGetI(LuaDef.LUA_REGISTRYINDEX, funcRef);
            // Calls with no arguments and no results; errors are only logged.
            ThreadStatus status = Lua.PCall(0, 0, 0);
            if (status != ThreadStatus.LUA_OK)
                Debug.LogError(Lua.ToString(-1));
        }

        #endregion

        #region
        public void BuildLuaFrame(ELuaFrameType luaframe)
        {
            foreach (int id in frameIDList)
            {
                // Integer division groups ids by tens. Example: id 23 gives 2, so it is built as a
                // LuaFrame when luaframe's value is 2.
                int _luaframe = id / 10;
                if (_luaframe == (int)luaframe)
                {
                    BuildFrame<LuaFrame>(id);
                }
            }
        }

        public void ActiveLuaFrame(int id)
        {
            Active(id);
        }

        public void DestroyLuaFrame(ELuaFrameType luaframe)
        {
            foreach (int id in frameIDList)
            {
                // Uses the same tens grouping as BuildLuaFrame, so it destroys exactly the frames
                // that call would build.
                int _luaframe = id / 10;
                if (_luaframe == (int)luaframe)
                {
                    DestroyFrame(id);
                }
            }
        }
        #endregion
        #endregion
    }
}

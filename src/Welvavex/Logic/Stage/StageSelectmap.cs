/*
 * Runs the level-selection stage. Start plays the home music, builds the select-map UI, enables
 * input and subscribes to the "battle" event and the open-shop UI event; Destroy removes all of
 * these and turns camera scaling off. A one-point click selects the object under the main camera
 * and raises onSelectLevel. Play and StageSelectMap2Home leave for the battle or home stage
 * through NextStage.
 */
using UnityEngine;
using Welvavex.Base.Event;

using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.Stage
{
    public class StageSelectMap : StageBase
    {
        public event ChangeStageCB changeStage;
        public delegate void OnSelectLevel(GameObject go);
        public event OnSelectLevel onSelectLevel;
        private static StageSelectMap instance = null;
        private GameObject mapRootGo;
        private GameObject cameraGrp;

        public StageSelectMap(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Always empty, so this stage names no scene of its own to load.
        /// </summary>
        public override string SceneInbuildName
        {
            get { return string.Empty; }
        }

        public static StageSelectMap GetInstance()
        {
            if (null == instance)
            {
                instance = new StageSelectMap((int)EStageType.eStageSelectMap);
            }
            return instance;
        }

        public override void Start(StageParam param)
        {            
            AudioMgr.GetInstance().Play("bgm_home", 0.6f, true);
            base.Start(param);
            GUIFrameFact.Build_SelectMap();
            EnableUserInput(true);
            EventSystem.Instance().RegistEventListener("battle", Play);
            // Paired with the -= in Destroy, so repeated Start and Destroy cycles do not stack
            // handlers.
            GUIEventMgr.funcs[(int)EUIEvent.eEUIOpenShop] += OnCurrent2Shop;
            InitCamera();
        }

        public override void Destroy()
        {
            GUIFrameFact.Destroy_SelectMap();
            EventSystem.Instance().UnregistEventListener("battle", Play);
            GUIEventMgr.funcs[(int)EUIEvent.eEUIOpenShop]-= OnCurrent2Shop;
            DisableCamera();
            base.Destroy();
        }

        /// <summary>
        /// Convert.ToInt32 turns a null command into 0 and throws on non-numeric text.
        /// </summary>
        void OnCurrent2Shop(GameObject go, object obj, string command)
        {
            EventSystem.Instance().DispatchEvent("openshop", System.Convert.ToInt32(command));
        }

        /// <summary>
        /// Asserts, then returns null if the camera group or its Camera_NGUI child is missing;
        /// otherwise returns that child's Camera.
        /// </summary>
        public override Camera GetMainCamera()
        {
            if (!Logger.Assert(null != cameraGrp, "error! GetMainCamera failed, resource not ready!"))
                return null;
            if (!Logger.Assert(null != cameraGrp.transform.FindChild("Camera_NGUI"), "error! not find Camera_NGUI in map resource"))
                return null;
            return cameraGrp.transform.FindChild("Camera_NGUI").GetComponent(typeof(Camera)) as Camera;
        }

        public override GameObject GetMainCameraRootGo()
        {
            return cameraGrp;
        } 

        public GameObject GetMapRootGo()
        {
            return mapRootGo;
        }

        void InitCamera()
        {
        }

        /// <summary>
        /// Adds PanOrthCamera and ScaleOrthCamera if they are missing, then switches off scale
        /// operation; it needs cameraGrp to be non-null.
        /// </summary>
        void DisableCamera()
        {
            PanOrthCamera pan = cameraGrp.GetComponent(typeof(PanOrthCamera)) as PanOrthCamera;
            if (null == pan)
            {
                pan = cameraGrp.AddComponent(typeof(PanOrthCamera)) as PanOrthCamera;
            }
            ScaleOrthCamera scale = cameraGrp.GetComponent(typeof(ScaleOrthCamera)) as ScaleOrthCamera;
            if (null == scale)
            {
                scale = cameraGrp.AddComponent(typeof(ScaleOrthCamera)) as ScaleOrthCamera;
            }
            scale.EnableOperation(false);
        }

        /// <summary>
        /// Only one-point clicks are handled. A click that hits no object is ignored.
        /// </summary>
        protected override void InputCallBack(InputAction inAct)
        {
            if (inAct.id == InputActionID.IA_ONEPOINT_CLICK)
            {
                GameObject go = MathUtil.selectObjBy3dWord((inAct as IA_OnePointClick).pos, StageMgr.GetInstance().GetMainCamera());
                if (null != go)
                {
                    onSelectLevel(go);
                }
            }
        }

        /// <summary>
        /// Receives the "battle" event and moves to the battle stage.
        /// </summary>
        public void Play(EventBase be)
        {
            NextStage(EStageType.eStageBattle);
        }

        public void StageSelectMap2Home()
        {
            NextStage(EStageType.eStageHome);
        }
    }
}

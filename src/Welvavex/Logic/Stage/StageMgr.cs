using System;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Logic.Stage;
using Welvavex.Base.UI;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.Stage
{
    /// <summary>
    /// 这个管理所有的状态
    /// </summary>
    public class StageMgr : LoadingListener
    {
         /// <summary>
        /// 登录ui上面输入框返回
        /// </summary>
        /// <param name="s"></param>
        public delegate void LoginUIBtnCB(string s);
        
        private static StageMgr stageMgr;
        private Dictionary<Int32, StageBase> stageDic = new Dictionary<int, StageBase>();
        private StageBase stageBoot;
        private StageBase stageBattle;
        private StageBase stageHome;
        private StageBase stageLogin;
        private StageBase stageSelectMap;
        private StageBase stageBattle_Perfrom;

        public EStageType currType;

        private StageBase currentStage;
        private StageBase lastStage;

        private DateTime startTime;

        public StageMgr()
        {
            stageBoot = new StageBoot((int)EStageType.eStageBoot);
            stageBattle = StageBattle.GetInstance();
            stageHome = StageHome.GetInstance();
            stageLogin = StageLogin.GetInstance();
            stageSelectMap = StageSelectMap.GetInstance();
            stageBattle_Perfrom = StageBattle_Perform.GetInstace();

            stageBoot.AttachNextStageCB(ChangeStage_Boot);

            stageBattle.AttachNextStageCB(ChangeStage);
            stageHome.AttachNextStageCB(ChangeStage);
            stageLogin.AttachNextStageCB(ChangeStage);
            stageSelectMap.AttachNextStageCB(ChangeStage);
            stageBattle_Perfrom.AttachNextStageCB(ChangeStage);

            stageDic.Add((int)EStageType.eStageBoot, stageBoot);
            stageDic.Add((int)EStageType.eStageBattle, stageBattle);
            stageDic.Add((int)EStageType.eStageHome, stageHome);
            stageDic.Add((int)EStageType.eStageLogin, stageLogin);
            stageDic.Add((int)EStageType.eStageSelectMap, stageSelectMap);
            stageDic.Add((int)EStageType.eStageBattle_Perform, stageBattle_Perfrom);

            stageBoot.SceneInbuildName = "Boot";
            stageBattle.SceneInbuildName = "";
            stageHome.SceneInbuildName = "Home";
            stageLogin.SceneInbuildName = "LoginScene";
            stageSelectMap.SceneInbuildName = "";
            stageBattle_Perfrom.SceneInbuildName = "Battle_Scene_20";

        }

        public static StageMgr GetInstance()
        {
            if (null == stageMgr)
            {
                stageMgr = new StageMgr();
            }
            return stageMgr;
        }

        //关闭所有界面
        public void Shutdown()
        {
            if (currentStage != null)
                currentStage.Destroy();
            foreach (StageBase stage in stageDic.Values)
                stage.Shutdown();
            currType = EStageType.eNone;
            currentStage = null;
            lastStage = null;
            startTime = DateTime.Now;
        }

        public StageBase  GetStageInstanceByType(EStageType stageType)
        {
            StageBase stage = null;
            switch (stageType)
            {
                case EStageType.eStageBattle:
                    stage = this.stageBattle;
                    break;
                case EStageType.eStageHome:
                    stage = this.stageHome;
                    break;
                case EStageType.eStageSelectMap:
                    stage = this.stageSelectMap;
                    break;
                case EStageType.eStageLogin:
                    stage = this.stageLogin;
                    break;
                case EStageType.eStageBoot:
                    stage = this.stageBoot;
                    break;
                case EStageType.eStageBattle_Perform:
                    stage = this.stageBattle_Perfrom;
                    break;
                default:
                    Logger.LogError("StageMrg unknown Stage Type");
                    break;
            }

            return stage;
        }

        //进入游戏
        public void RunDefault()
        {
            currentStage = stageBoot;
            currType = EStageType.eStageBoot;
            currentStage.Start(null);
        }

        public void Start(UnityEngine.Camera mainCamera, LogicMonoHandler monoHandler)
        {
            currentStage.SetMonoHandler(monoHandler);
        }

        public StageBase GetCurStage()
        {
            return currentStage;
        }

        public StageBase GetLastStage()
        {
            return lastStage;
        }

        public EStageType getCurrentType()
        {
            if (null == currentStage)
            {
                return EStageType.eNone;
            }
            return (EStageType)currentStage.ID;
        }


        public UnityEngine.Camera GetMainCamera()
        {
            return currentStage.GetMainCamera();
        }

        public UnityEngine.GameObject GetMainCameraRootGo()
        {
            return currentStage.GetMainCameraRootGo();
        }

        public UnityEngine.MonoBehaviour GetPanComponent(EMapType type)
        {
            return StageHome.GetInstance().GetPanComponent(type);
        }

        public void EnableCameraPan(bool enable)
        {
            UnityEngine.MonoBehaviour pan = null;
            pan = GetPanComponent(EMapType.eHomeMap);
            if((bool)pan)
            {
                pan.enabled = enable;
            }            
            pan = GetPanComponent(EMapType.ePveMap);
            if ((bool)pan)
            {
                pan.enabled = enable;
            }
        }

        public UnityEngine.GameObject GetGameObject(string _name)
        {
            return UnityEngine.GameObject.Find(_name);
        }

        //进入下个状态
        /// <summary>
        /// 切换模式
        /// </summary>
        /// <param name="nextid"></param>
        /// <param name="p"></param>
        public void ChangeStage(EStageType nextid, StageParam p)
        {
            startTime = DateTime.Now;
            lastStage = currentStage;
            currentStage = GetStageInstanceByType(nextid);
            currType = nextid;
            if (null != currentStage)
            {
                Logger.LogMsg("ChangeStage : " + nextid.ToString() + "    " + currentStage.SceneInbuildName);
                CommonLoading.GetInstance().RunNewScene(currentStage.SceneInbuildName, nextid, "Default/LoadingUI.prefab");
            }
            else
            {
                Logger.LogError("bug ----- > ChangeStage   nextType" + nextid);
            }
        }

        public void ChangeStage_Boot(EStageType nextid, StageParam p)
        {
            startTime = DateTime.Now;
            lastStage = currentStage;
            currentStage = GetStageInstanceByType(nextid);
            currType = nextid;
            if (null != currentStage)
            {
                Logger.LogMsg("ChangeStage : " + nextid.ToString() + "    " + currentStage.SceneInbuildName);
                CommonLoading.GetInstance().RunNewScene(currentStage.SceneInbuildName, nextid, "Default/LoadingUIBlack.prefab");
            }
            else
            {
                Logger.LogError("bug ----- > ChangeStage   nextType" + nextid);
            }
        }
        /// <summary>
        /// 刷新界面
        /// </summary>
        public void ReFresh(string msg)
        {
            if (currentStage != null)
            {
                currentStage.ReFresh(msg);
            }
            else
            {
#if UNITY_EDITOR
                Logger.LogWarning("currentStage 没有初始化  ");
#endif
            }
        }
#region implement LoadingListener

        public void OnLoadingStart()
        {
            if (lastStage != null)
            {
                lastStage.Destroy();
            }
        }

        public void OnLoading()
        { }

        public void OnLoadDone()
        {
            if (currentStage != null)
            {
                currentStage.Start(null);
            }
        }

#endregion

        public void OnApplicationPause(bool pause)
        {
            if (currentStage != null)
            {
                currentStage.OnApplicationPause(pause);
            }
        }
    }

    class StageLoginParam : StageParam
    {
        public StageLoginParam()
        {

        }
    }
    class StageHomeParam : StageParam
    {
        public StageHomeParam()
        {

        }
    }
    class StageFormParam : StageParam
    {
        public StageFormParam()
        {

        }
    }


    class StageBattleParam : StageParam
    {
        public StageBattleParam()
        {

        }
    }

    class StageMapParam : StageParam
    {
        public StageMapParam()
        {

        }
    }


}

/*
 * Drives game boot as a state machine over EBootState: gate server info, game server connection,
 * version check, optional resource download, system preparation, then the login stage. Each step
 * finishes in a callback or event that calls SwitchLoadState with the next state. GetHttpInfoEnd
 * moves to BS_LOGIN, the socket-connected event to BS_CHECK_VER, OnVerChkCB or OnUpdFinCB to
 * BS_SYS_PREPARE, and ResLoadFinish to BS_END. A message box asks the user before resources are
 * downloaded, and the slower loading runs on a separate thread that signals with ResLoadFinish.
 * Start registers the two listeners, and Destroy and Shutdown remove them.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.GameLib;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Pay;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Welvavex.Logic.Stage
{
    public class StageBoot : StageBase 
    {
        /// <summary>
        /// Values count up from 0 in boot order, which GetNextState relies on when it adds 1.
        /// </summary>
        enum EBootState : int
        {
            BS_NONE,
            BS_GETHTTP,
            BS_LOGIN,
            BS_CHECK_VER,
            BS_RES_UPD,
            BS_SYS_PREPARE,
            BS_END,
        }
        /// <summary>
        /// Written by SwitchLoadState on each transition and reset to BS_NONE by Shutdown.
        /// </summary>
        private EBootState state;

        private GateServerConnector httpHandler;


        /// <summary>
        /// Counts download callbacks in the current batch for the progress slider. It resets to 0
        /// when it reaches the reported max.
        /// </summary>
        int downingNum;

        /// <summary>
        /// Kept so that ResLoad can check whether a background load is still running.
        /// </summary>
        Thread thread;
		

		public StageBoot(int id) : base(id) 
        {
		}
		
		
		public override void Start(StageParam param)
        {
            base.Start(param);

            //这一步数据准备是必须的
            IEventFactory.GetInstance().RegisterEvent((int)EEventID.eSocketConnected, OnSocketConnected);
            EventSystem.Instance().RegistEventListener("ResLoadFinish", OnResLoadFinish);

            GUIFrameFact.Build_StageBootUI();
            // Starts the chain at BS_GETHTTP. Every later state is entered from callbacks.
            SwitchLoadState(EBootState.BS_GETHTTP);          
        }

        public override void Destroy()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eSocketConnected, OnSocketConnected);
            EventSystem.Instance().UnregistEventListener("ResLoadFinish", OnResLoadFinish);

            GUIFrameFact.Destroy_StageBootUI();
        }

        public override void Shutdown()
        {
            this.state = EBootState.BS_NONE;

            IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eSocketConnected, OnSocketConnected);
            EventSystem.Instance().UnregistEventListener("ResLoadFinish", OnResLoadFinish);

            base.Shutdown();
        }

        public void Login()
        {
            // Public entry into BS_LOGIN, which calls ConnectToGameServer.
            SwitchLoadState(EBootState.BS_LOGIN);
        }



		
		private void SwitchLoadState(EBootState next)
        {
            // Stores the new state first, then runs that state's action. BS_NONE, or any value
            // outside the named ones, only logs a warning.
            state = next;


            switch (next)
            {
                case EBootState.BS_GETHTTP:
                    {
                        SysUtil.DumpLastTimeInterval("do : BS_GETHTTP11");
                        GetHttp();
                        SysUtil.DumpLastTimeInterval("do : BS_GETHTTP22");
                        break;
                    }
                case EBootState.BS_LOGIN:
                    {
                        ConnectToGameServer();
                        SysUtil.DumpLastTimeInterval("do : BS_LOGIN");

                        break;
                    }
                case EBootState.BS_CHECK_VER:
                    {
                        CheckVersion();
                        SysUtil.DumpLastTimeInterval("do : BS_CHECK_VER");
                        break;
                    }
                case EBootState.BS_RES_UPD:
                    {
                        ResUpd();
                        SysUtil.DumpLastTimeInterval("do : BS_RES_UPD");
                        break;
                    }
                case EBootState.BS_SYS_PREPARE:
                    {
                        SysPrepare();                     
                        SysUtil.DumpLastTimeInterval("do : BS_SYS_PREPARE");
                        break;
                    }
                case EBootState.BS_END:
                    {
                        LoadFinish();
                        break;
                    }
                default:
                    {
                        Logger.LogWarning("invalid load state: " + next);
                        break;
                    }
            }
            SysUtil.DumpLastTimeInterval("do : LoadState");
        }

        private EBootState GetNextState(EBootState state)
        {
            // Returns the following enum value; for example, BS_LOGIN gives BS_CHECK_VER. BS_END +
            // 1 is not a named value and would reach the default branch of SwitchLoadState.
            return state + 1;          
        }

        private void GetHttp()
        {
            GateServerStart();
        }

        public void GateServerStart()
        {
            httpHandler = GateServerConnector.GetInstance();
            // GetHttpInfoEnd is attached before BeginHttp, so the end callback is in place when
            // the request starts.
            httpHandler.AttachOnGetHttpEndCb(GetHttpInfoEnd);
            httpHandler.BeginHttp();
        }

        void GetHttpInfoEnd()
        {
            // If the net is reachable, boot goes on to BS_LOGIN. Otherwise it asserts and moves to
            // the login stage, skipping the later boot states.
            if (GateServerConnector.GetInstance().NetReachable())
            {
                Logger.LogMsg(" On GetHttp End!");
                SwitchLoadState(EBootState.BS_LOGIN);
            }
            else
            {
                Logger.Assert(false, " Net UnReachable! ");
                NextStage(EStageType.eStageLogin);

            }
        }

        private void ConnectToGameServer()
        {
            Logger.Assert(false, " StageBoot Connect to Server! ");
            // The next state comes from OnSocketConnected through the eSocketConnected event, not
            // from this method.
            SocketClient.ShareInstance().ConnectServer();
        }


        //检测版本
        private void CheckVersion()
        {
            VersChkrFact.Inst().Start(OnVerChkCB);
        }

        void OnVerChkCB()
        {
            // If resources need an update, an OK/Cancel box shows the fill size and boot waits. OK
            // goes through OnDetermineFrameYes to BS_RES_UPD, and Cancel quits. If no update is
            // needed, boot goes straight to BS_SYS_PREPARE.
            if (VersChkrFact.Inst().IsVersNeedUpd(EVerType.eResVer))
            {
                MessageBox.Show(VersChkrFact.Inst().GetFillSize(), EMsgBoxType.eOkAndCancelBtn, OnDetermineFrameYes, OnDetermineFrameNo);
                Logger.LogMsg("UPDATE! version need update, switch to BS_RES_UPD");
            }
            else
            {
                Logger.LogMsg("UPDATE! version does not need update, switch to BS_SYS_PREPARE");
                SwitchLoadState(EBootState.BS_SYS_PREPARE);
            }
        }

        private void ResUpd()
        {
            // Does nothing if the check no longer reports a needed update. With null URLs it shows
            // an error box, and no further state follows.
            if (VersChkrFact.Inst().IsVersNeedUpd(EVerType.eResVer))
            {
                Logger.LogMsg("UPDATE! Version need update");
                string[] srcUrls = VersChkrFact.Inst().GetVersUpdUrl(EVerType.eResVer);
                string destPath = IResFact.Inst().GetResPath(EResPathType.eResPushPath);
                if (srcUrls != null)
                {
                    ResUpdFact.Inst().AddUpdRes(srcUrls, destPath);
                    ResUpdFact.Inst().Start(OnUpdFinCB, OnDownIngCB);
                }
                else
                {
                    MessageBox.Show("Update erro!", EMsgBoxType.eOkBtn, null, null);
                }
            }
        }

        public void OnDetermineFrameNo()
        {
            // Cancel on the update box closes the application.
            Application.Quit();
        }

        public void OnDetermineFrameYes()
        {
            GUIFrame StageBootFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGUIFrameBootLoading);
            // Shows the Slider child of the boot loading frame before the download, the same
            // object OnDownIngCB updates.
            GameObject obj = StageBootFrame.GetRoot().transform.FindChild("Slider").gameObject;
            obj.SetActive(true);

            SwitchLoadState(EBootState.BS_RES_UPD);
        }

        void OnDownIngCB(int max)
        {
            // Each callback adds one and sets the slider to downingNum / max. With max 4, the
            // third call gives 0.75; the fourth gives 1.0 and resets the count for the next batch.
            downingNum++;
            Logger.LogError("downing:  cur = " + downingNum + "max = " + max);

            GUIFrame StageBootFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGUIFrameBootLoading);
            UISlider slider = StageBootFrame.GetRoot().transform.FindChild("Slider").gameObject.GetComponent<UISlider>();
            slider.sliderValue = (float)downingNum / (float)max;

            if (downingNum == max)
                downingNum = 0;
        }

        void OnUpdFinCB(bool md5Error)
        {
            // An md5 error restarts BS_RES_UPD from the beginning.
            if (md5Error == true)
            {
                SwitchLoadState(EBootState.BS_RES_UPD);
                return;
            }

            // After a good download, deletes every file in the push path whose name starts with
            // resource_.
            string[] files = Directory.GetFiles(IResFact.Inst().GetResPath(EResPathType.eResPushPath), "resource_*");
            foreach (var oldfile in files)
            {
                File.Delete(oldfile);
            }
            // If another new version remains, boot downloads again. Otherwise it ends the resource
            // check and moves to BS_SYS_PREPARE.
            if (VersChkrFact.Inst().HasNewVer())
            {
                SwitchLoadState(EBootState.BS_RES_UPD);
            }
            else
            {
                VersChkrFact.Inst().EndChk(EVerType.eResVer);
                Logger.LogMsg("UPDATE! Resource update finished, switch to BS_SYS_PREPARE");
                SwitchLoadState(EBootState.BS_SYS_PREPARE);
            }
        }

        private void SysPrepare()
        {
			
			 // Restarts the resource factory and starts the database on this thread before ResLoad
			 // begins the background work.
			 IResFact.Inst().ShutDown();
             IResFact.Inst().Start(null);

             DataBaseMgr.GetInstance().Start();
             SysUtil.DumpLastTimeInterval("do : DataBaseMgr Start!");

             ResLoad();
         }

        private void ResLoad()
        {
            // A thread that is still running blocks a second start. A finished one is logged and
            // replaced.
            if (thread != null && thread.IsAlive)
            {
                return;
            }
            if (thread != null)
            {
                Logger.LogError(" is thread alive:" + thread.IsAlive);
            }
            thread = new Thread(secondThreadResLoad);
            thread.Start();
        }

         private void secondThreadResLoad()
         {
             // Runs off the calling thread in order: cache from the database, language set to cn
             // and loaded, payment start, then ResLoadFinish is dispatched.
             LocalUserData.GetInstance().loadCacheByDB();
             SysUtil.DumpLastTimeInterval("do : Load CacheByDB!");

             
             MLangMgr.Inst().Start();
             MLangMgr.Inst().SetLanguage("cn");         //语言
             SysUtil.DumpLastTimeInterval("do : MultiLangMgr Start!");

             MLangMgr.Inst().LoadData();
             SysUtil.DumpLastTimeInterval("do : Load MultiLang Data!");

             
             PaymentFactory.GetInstance().Start();
             SysUtil.DumpLastTimeInterval("do : PaymentManage Start!");

             EventSystem.Instance().DispatchEvent("ResLoadFinish", null);
         }

         void OnResLoadFinish(EventBase eb)
         {
             {
                 // The audio and sound managers and the newbie guide steps start only after the
                 // background load. BS_END then leads to the login stage.
                 AudioMgr.GetInstance().Start();
                 SysUtil.DumpLastTimeInterval("do : AudioMgrStart!"); 

                 SoundMgr.GetInstance().Start();
                 SysUtil.DumpLastTimeInterval("do : SoundMgr Start!");
             }

             NewbieGuideStepMgr.GetInstance().Init();            
             SwitchLoadState(EBootState.BS_END);

         }


         void OnSocketConnected(EventDataBase data)
        {
            // Moves to BS_CHECK_VER on each socket connection, whatever the current state is.
            SwitchLoadState(EBootState.BS_CHECK_VER);           
        }

        private void LoadFinish()
        {
           NextStage(EStageType.eStageLogin);
        }		
	}

}

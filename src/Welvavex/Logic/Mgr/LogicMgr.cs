using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.Time;
using Welvavex.Base.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.Mgr
{
    /// <summary>
    /// 逻辑管理: brings the managers up in order and ticks them each frame for GameApp.
    /// The clock and the timers are ticked by TimeMonoHandler, which Init puts on "Main".
    /// </summary>
    public class LogicMgr : ILogic
    {
        public void Start()
        {
            TimerFactory.GetInstance().Init();
            GUIFrameMgrFactory.GetInstance().Start();
            GUIFrameFact.Build_CommonUI();
            NetChkrFact.Inst().Start();
            StageMgr.GetInstance().RunDefault();
        }

        public void Update()
        {
            InputMgr.GetInstance().Update();
            IResFact.Inst().Update();
            SocketClientFactory.GetInstance().Update();
            IEventFactory.GetInstance().Update();
            GUIFrameMgrFactory.GetInstance().Update();
        }

        /// <summary>
        /// Stops them in the reverse order of Start.
        /// </summary>
        public void Shutdown()
        {
            StageMgr.GetInstance().Shutdown();
            NetChkrFact.ShutDown();
            SocketClientFactory.ShutDown();
            GUIFrameMgrFactory.GetInstance().Shutdown();
            TimerFactory.GetInstance().Shutdown();
        }

        public void ReStart()
        {
            Shutdown();
            Start();
        }

        public void OnApplicationPause(bool pause)
        {
            StageMgr.GetInstance().OnApplicationPause(pause);
        }
    }
}

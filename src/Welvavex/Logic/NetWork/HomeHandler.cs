using System;
using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// 主城协议 (backend.homeHandler) for the newbie guide.
    /// </summary>
    public class HomeHandler
    {
        /// <summary>
        /// Reports a finished guide step. On OK the step the server names next (or this one, when
        /// it names none) is stored, which sends Event_GuideEnd for the waiting guide step.
        /// </summary>
        public static void GuideEnd(int guideId)
        {
            CTSguideEnd cts = new CTSguideEnd();
            cts.GuideStep = guideId;
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                STCguideEnd stc = new STCguideEnd();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().SetGuideId(0 < stc.NextStep ? stc.NextStep : guideId);
                    // The guide's perform battle ends with this report: its stage then hands over to home.
                    if (Welvavex.Logic.Stage.StageMgr.GetInstance().getCurrentType() == Welvavex.Logic.Stage.EStageType.eStageBattle_Perform)
                    {
                        Welvavex.Logic.Stage.StageBattle_Perform.GetInstace().StepTwo2Home();
                    }
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint, stc.code);
                }
            });
        }

        /// <summary>
        /// Parallel guides (ENewbieGuideTaskParallel) have no request of their own; their end is
        /// only sent on locally for the waiting guide step.
        /// </summary>
        public static void ParallelGuideEnd(int guideId)
        {
            IEventFactory.GetInstance().SendEvent(new Event_ParallelGuideEnd(guideId));
        }
    }
}

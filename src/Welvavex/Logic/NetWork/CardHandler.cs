using System;
using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// 卡牌相关协议 called from the PvP stage frame.
    /// </summary>
    public class CardHandler
    {
        /// <summary>
        /// Asks for a new holder of a PvP stage. The stage from the reply replaces the local one,
        /// which sends Event_PvpStageDataChanged.
        /// </summary>
        public static void RefreshPvpStage(int stageId)
        {
            UIUtil.BlockScreenForWaiting(true);
            CTSrefreshPvpStage cts = new CTSrefreshPvpStage();
            cts.StageID = stageId;
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false);
                STCrefreshPvpStage stc = new STCrefreshPvpStage();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().NetPvpstage(stc.PvpStage);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint, stc.code);
                }
            });
        }
    }
}

using System;
using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NetWork
{
    /// <summary>
    /// 地图协议 (backend.mapHandler): sweeping PvE stages, gathering and fighting for PvP stages,
    /// buying PvP tries.
    /// </summary>
    public class MapHandler
    {
        /// <summary>
        /// Sweeps a stage times times; cost is the caller's payment flag (0 tickets, 1 diamonds).
        /// On OK the runs' rewards go to SweepInfoData, which sends the settlement event the
        /// stage frame waits for; on a refusal the event goes out with false so the frame stops
        /// waiting.
        /// </summary>
        public static void QuickStage(int times, int stageId, int cost)
        {
            UIUtil.BlockScreenForWaiting(true);
            CTSpass1Key cts = new CTSpass1Key();
            cts.StageID = stageId;
            cts.Times = times;
            cts.Cost = cost;
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false);
                STCpass1Key stc = new STCpass1Key();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    SweepInfoData.GetInstance().UpSweepInfo(stc.WipeItems, stc.Times);
                }
                else
                {
                    IEventFactory.GetInstance().SendEvent(new Event_SweepSettlenebtDataChanged(false));
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint, stc.code);
                }
            });
        }

        /// <summary>
        /// Collects what an own PvP stage has made so far. The amount is taken before the request;
        /// the stage's output starts again from zero once the server confirms.
        /// </summary>
        public static void GatherStage(StageListData stageData)
        {
            CTSgatherStage cts = new CTSgatherStage();
            cts.MapID = stageData.stageInfoData.map_id;
            cts.StageID = stageData.stageInfoData.id;
            cts.Quantity = Formula_cs.GetPvpStageOutcome(stageData);
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                STCgatherStage stc = new STCgatherStage();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    stageData.ResetPvpOutcome();
                    IEventFactory.GetInstance().SendEvent(new Event_PvpStageDataChanged());
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint, stc.code);
                }
            });
        }

        /// <summary>
        /// Attacks a PvP stage held by another player. The caller sets the battle's stage.
        /// </summary>
        public static void PvpStart(StageListData stageData)
        {
            PvpStart(stageData.stageInfoData.map_id, stageData.stageInfoData.id);
        }

        /// <summary>
        /// Attacks the PvP stage stageId of map mapId. The defender's cards, building and form
        /// (or the npc forms) of the reply become the enemy, and the battle starts.
        /// </summary>
        public static void PvpStart(int mapId, int stageId)
        {
            UIUtil.BlockScreenForWaiting(true);
            CTSpvpStart cts = new CTSpvpStart();
            cts.MapID = mapId;
            cts.StageID = stageId;
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false);
                STCpvpStart stc = new STCpvpStart();
                stc.Parse(jd);
                if (stc.code != ErrorCode.OK)
                {
                    // No tries left: the error's box offers to buy one (MAP_PVP_NO_PVP_COUNT reads this).
                    ErrMgrFact.Inst().SetLastErrorCodeParam(new ErrorCodeOverTime(LocalUserData.GetInstance().pvpRemainCount.buyTimesCost, 0, 0, OnDetermineBuyPVPTimesYes));
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint, stc.code);
                    return;
                }

                LocalUserData.GetInstance().ClearPvpInfo();
                if (null != stc.NpcForm && 0 < stc.NpcForm.Count)
                {
                    LocalUserData.GetInstance().UpDataFormData(stc.NpcForm);
                }
                else
                {
                    LocalUserData.GetInstance().NetPvpRoleDta(stc.Card);
                    LocalUserData.GetInstance().NewPvpBuilding(stc.Building);
                    LocalUserData.GetInstance().NetPvpFormData(stc.Form);
                }

                // A revenge from the intelligence list has set no stage yet.
                if (BattleData.GetInstance().stageType != ELevelType.ePvpLevel)
                {
                    StageListData stageData = LocalUserData.GetInstance().GetPvpStageDictById(stageId);
                    if (null != stageData)
                    {
                        BattleData.GetInstance().SetStageInfo(ELevelType.ePvpLevel, stageData);
                    }
                }
                EventSystem.Instance().DispatchEvent("battle", null);
            });
        }

        /// <summary>
        /// The confirm button of the buy-PvP-tries box: buys tries and stores the new count.
        /// </summary>
        public static void OnDetermineBuyPVPTimesYes()
        {
            SocketClient.ShareInstance().SendMsg(new CTSbuyPvpTimes(), (JsonObject jd) =>
            {
                STCbuyPvpTimes stc = new STCbuyPvpTimes();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().NetUpdatePvpCount(stc.PvpCount);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint, stc.code);
                }
            });
        }
    }
}

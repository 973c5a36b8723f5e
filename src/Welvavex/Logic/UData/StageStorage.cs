/*
 * A lazily created singleton that totals and collects resource output from the PVP stage list held
 * by LocalUserData. Each total keeps only stages whose output_type matches the requested type.
 * CalcAllOutcome adds the configured output_capacity, and CalcCurAllOutCome adds the outcome
 * accumulated so far. beginResourceOutput starts one PvpOutput per stage id. OutPutAll zeroes the
 * collectable outcome locally and then reports the summed amount to the server through TOS_all.
 */
using UnityEngine;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
    public class StageStorage
    {
        private static System.Action<SimpleJson.JsonObject> messageCallback;
        /// <summary>
        /// Keyed by stage id and holds each running PvpOutput, so a stage is started at most once.
        /// </summary>
        Dictionary<int, PvpOutput> pvpOutPutDict = new Dictionary<int, PvpOutput>();
        private StageStorage()
        {

        }
        private static StageStorage instance = null;
        /// <summary>
        /// Creates the instance on the first call, and later calls return the same object.
        /// </summary>
        public static StageStorage GetInstance()
        {
            if (instance == null)
            {
                instance = new StageStorage();
            }
            return instance;
        }

        /// <summary>
        /// Example: gold stages with capacity 100 and 50 give 150, and stages of other types are
        /// skipped.
        /// </summary>
        public int CalcAllOutcome(EStageOutputType type)
        {
            int num = 0;

            List<StageListData> pvpStageArray = LocalUserData.GetInstance().GetPvpStageArray();
            foreach (var pvpStateData in pvpStageArray)
            {
                if (pvpStateData.stageInfoData.output_type == (int)type)
                {
                    num += pvpStateData.stageInfoData.output_capacity;
                }
            }

            return num;
        }

        public int CalcCurAllOutCome(EStageOutputType type)
        {
            int num = 0;

            List<StageListData> pvpStageArray = LocalUserData.GetInstance().GetPvpStageArray();
            foreach (var pvpStateData in pvpStageArray)
            {
                if (pvpStateData.stageInfoData.output_type == (int)type)
                {
                    num += pvpStateData.pvpStageListData.outcome;
                }
            }

            return num;
        }

        public void beginResourceOutput(StageListData pvpStage)
        {
            // A repeat call for an id already in the dictionary does nothing and leaves the
            // existing PvpOutput running.
            if (!pvpOutPutDict.ContainsKey(pvpStage.stageInfoData.id))
            {
                PvpOutput pvpOutPut = new PvpOutput(pvpStage);
                pvpOutPut.Start();
                pvpOutPutDict.Add(pvpStage.stageInfoData.id, pvpOutPut);
            }
        }

        public int OutPutAll(EStageOutputType type)
        {
            int num = 0;

            List<StageListData> pvpStageArray = LocalUserData.GetInstance().GetPvpStageArray();

            foreach (var pvpStateData in pvpStageArray)
            {
                // Only stages with status 1 and a positive outcome are collected. For example,
                // gold outcomes of 30 (status 1) and 20 (status 0) return 30, and the second stage
                // keeps its 20.
                if (pvpStateData.stageInfoData.output_type == (int)type && pvpStateData.pvpStageListData.outcome > 0 && pvpStateData.pvpStageListData.status == 1)
                {
                    num += pvpStateData.pvpStageListData.outcome;
                    // Reset before the server replies, so the local value stays at zero whatever
                    // the response code is.
                    pvpStateData.pvpStageListData.outcome = 0;
                }
            }

            // No message is sent when nothing was collected.
            if (num > 0)
                TOS_all(type, num);

            return num;
        }

        void TOS_all(EStageOutputType type, int Quantity)
        {
            CTSgatherAll pack = new CTSgatherAll();
            // Only the quantity matching the type is assigned.
            if (type == EStageOutputType.eDiamond)
            {
                pack.DiamondQuantity = Quantity;
            }
            else if (type == EStageOutputType.eGold)
            {
                pack.GoldQuantity = Quantity;
            }

            SocketClient.ShareInstance().SendMsg(pack, (jo) =>
            {
                STCgatherAll packMsg = new STCgatherAll();
                packMsg.Parse(jo);
                // Success needs no handling here, and any other code is dispatched as a "nethint"
                // event carrying that code.
                if (packMsg.code == ErrorCode.OK)
                {
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", packMsg.code);
                }

            });
        }
    }
}

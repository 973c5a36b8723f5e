/*
 * A singleton that holds the latest sweep result list for the UI. UpSweepInfo swaps in the new
 * list, writes times onto the current PVE stage, and then sends Event_SweepSettlenebtDataChanged.
 * ShutDown drops the instance so that GetInstance builds a new one.
 */
using System.Collections.Generic;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using UnityEngine;
namespace Welvavex.Logic.UData
{
    public class SweepInfoData
    {

        private static SweepInfoData instance;

        //获取ui需要的，全局性的关卡扫荡数据
        public List<wipeItem> sweepList = new List<wipeItem>();
      
        private SweepInfoData() { }

        public static SweepInfoData GetInstance()
        {
            if (instance == null)
            {
                instance = new SweepInfoData();
            }
            return instance;
        }

        public void ShutDown()
        {
            instance = null;
        }

        public void UpSweepInfo(List<wipeItem> pType,int times)
        {
            // Empties the old list object, so any holder of that reference also sees it empty,
            // before the field takes the caller's list.
            sweepList.Clear();
            sweepList = pType;
            LocalUserData.GetInstance().GetPveStageDataById(LocalUserData.GetInstance().currentStageid).pveStageListData.times = times;
            IEventFactory.GetInstance().SendEvent(new Event_SweepSettlenebtDataChanged(true));
        }
      
    }
}

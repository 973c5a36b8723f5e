/*
 * Popup showing one box's reward. The constructor sets the prefab path. Each activation reads the
 * first reward id and amount from GetTveStageInfo and passes them to the TowerBoxFrameMono on the
 * root. The back action deactivates the TOWER_BOXDETAIL frame.
 */
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 防守迪沙塔箱子
    /// </summary>
    public class DottBoxDetail : DottDetailBaseFrame
    {


        public DottBoxDetail(int id) :
            base(id)
        {
            prefabPath = "UI/Prefab/Layer_Background/TowerBoxInfo.prefab";
        }

        public override void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)EFrameIndex.TOWER_BOXDETAIL);
        }

        /// <summary>
        /// Left empty, so the base OnInitOnce does not run for this frame.
        /// </summary>
        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            FreshIcon();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        private void FreshIcon()
        {
            if (null == GetRoot())
            {
                return;
            }

            // Only reward_item1 and reward_num1 are shown.
            int item = GetTveStageInfo().reward_item1;
            int num = GetTveStageInfo().reward_num1;

            TowerBoxFrameMono iconBox = GetRoot().GetComponent(typeof(TowerBoxFrameMono)) as TowerBoxFrameMono;
            iconBox.SetResId(item, num);
        }
    }
}

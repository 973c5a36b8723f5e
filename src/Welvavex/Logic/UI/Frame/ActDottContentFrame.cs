/*
 * Entry frame for an activity that opens the frame registered as TOWER_MAIN. Join first requires
 * the eDefendTower home feature to be unlocked, then the activity's own open check. Only when both
 * pass does ForwardActFrame write this activity's id into that frame and forward to it.
 * GetLimitTimes reports the limit and remaining counts from the user's activity data, with an
 * opening time of zero.
 */
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using System;
using Welvavex.Base.UI;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    // 保卫迪沙塔
    public class ActDottContentFrame : ActivityBattleFrame
    {
        private Welvavex.Base.Res.AssetRef frameAsset;

        private string prefabPath = "UI/Prefab/Layer_Background/Activity/ActivityFrame/Prefab/ActivityInfo.prefab";
        private string picPath = "right/Picture";
        private string titlePath = "title";
        private string openLimitLabelPath = "lable/time";
        private string ContentLabelPath = "right/ContentPanel/Text/text";
        private string giftRoot = "Gift/root{0}";
        private string picFileRootPath = "UI/Textures/";

        public ActDottContentFrame(int id) : base(id) { }

        protected virtual void ForwardActFrame()
        {
            DottFrame dottFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)EFrameIndex.TOWER_MAIN) as DottFrame;
            // The id is written before ForwardFrame, so the target frame already holds it when it
            // is shown.
            dottFrame.ActivityId = activityId;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EFrameIndex.TOWER_MAIN);
        }

        public override void Join(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (! UICommonUtil.UnlockNewFeature( EHomeFeature.eDefendTower, true ) )
            {
                return;
            }

            if (!LocalUserData.GetInstance().GameActInstance.EnableOpenDott())
            {
                // When entry is blocked, the tip joins text 70158 and the current stage id from
                // GetCurDottStageId, with a space between them.
                MessageBox.Show(Welvavex.Base.MLan.MLangMgr.Inst().GetText(70158) + " " + LocalUserData.GetInstance().GameActInstance.GetCurDottStageId().ToString(), EMsgBoxType.eTips);
                return;
            }

            ForwardActFrame();
        }

        protected override void GetLimitTimes(out int limit, out int left, out int open_time)
        {
            limit = 0;
            left = 0;
            LocalUserData.GetInstance().GameActInstance.GetDottLimitTimes(out limit, out left);
            open_time = 0;
        }

    }
}

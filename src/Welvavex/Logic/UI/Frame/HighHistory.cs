/*
 * Shows the player's arena best-rank summary in a frame whose prefab loads asynchronously in
 * OnLoadAsset and becomes the root in OnLoadFinished. Each activation hooks the close button and
 * fills the labels from LocalUserData, so the root has to be set by that time.
 */
using System;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;
namespace Welvavex.Logic.UI.Frame
{
    public class HighHistory : GUIFrameDefaultImpl
    {

        public HighHistory(int id)
            : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[GUIFrameEventID.eArenaHighestClose] += CloseHistoryFrame;
            ReFreshHistory();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[GUIFrameEventID.eArenaHighestClose] -= CloseHistoryFrame;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Rank/RankingHighestFrame.prefab", this, "OnLoadFinished", true);
        }


        public void CloseHistoryFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public void OnLoadFinished(string name, AssetRef ass)
        {
            GameObject tmpGo = UnityEngine.Object.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(tmpGo);
        }

        public void ReFreshHistory()
        {
            // Opening the frame resets newMr to 0 before the labels are filled.
            LocalUserData.GetInstance().m_arenaHistory.newMr = 0;
            GetPath("Window/num1").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaHistory.awardNum.ToString();
            // Text 60106 takes mrc as its only argument.
            GetPath("Window/rank_up_num").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(60106, new string[] { LocalUserData.GetInstance().m_arenaHistory.mrc.ToString() });
            GetPath("Window/rank_now_num").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaRank.rank.ToString();
            GetPath("Window/rank_highest_num").GetComponent<UILabel>().text = LocalUserData.GetInstance().m_arenaRank.mr.ToString();
        }

        /// <summary>
        /// Transform.FindChild returns null for a missing path, and the GetComponent call that
        /// callers make on the result would then throw.
        /// </summary>
        private Transform GetPath(string path)
        {
            return GetRoot().transform.FindChild(path);
        }
    }
}

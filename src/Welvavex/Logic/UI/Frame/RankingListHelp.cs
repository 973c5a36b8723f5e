/*
 * Shows the arena help panel: the player's current rank, best rank and up to three reward lines,
 * all read from LocalUserData.m_arenaRank. The prefab loads asynchronously and its root is built
 * with InstantiateFrame. Activation subscribes CloseHelpFrame to eFormHelpClose, which steps back
 * a frame, and then fills the labels. A reward line is shown only when its awardID is non-empty.
 * Otherwise its icon is hidden and its number label keeps whatever text it had.
 */
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class RankingListHelp : GUIFrameDefaultImpl
	{
		public RankingListHelp(int id) : 
			base(id)
		{
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eFormHelpClose] += new GUIEventMgr.EventFunction(this.CloseHelpFrame);
			this.RefHelpReward();
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[GUIFrameEventID.eFormHelpClose] -= new GUIEventMgr.EventFunction(this.CloseHelpFrame);
		}

		public void CloseHelpFrame(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Rank/RankingListHelpFrame.prefab", this, "OnLoadFinished", true);
		}

		/// <summary>
		/// The path is relative to the frame root; callers use the result directly, so every path
		/// must exist in the prefab.
		/// </summary>
		private Transform GetPath(string path)
		{
			return base.GetRoot().transform.FindChild(path);
		}

		public void RefHelpReward()
		{
			// Multilanguage text 60107 is formatted with the current rank as its single argument.
			this.GetPath("main/GameObject/rank_keep_txt").GetComponent<global::UILabel>().text = MLangMgr.Inst().GetTextById(60107, new string[]
			{
				LocalUserData.GetInstance().m_arenaRank.rank.ToString()
			});
			// The best-rank label shows the mr value.
			this.GetPath("main/GameObject/rank_highest_num").GetComponent<global::UILabel>().text = LocalUserData.GetInstance().m_arenaRank.mr.ToString();
			// awardID1 fills the num2/icon2 widgets and awardID2 fills num1/icon1, while awardID3
			// fills num3/icon3.
			if (!string.IsNullOrEmpty(LocalUserData.GetInstance().m_arenaRank.rankAward.awardID1))
			{
				this.GetPath("main/GameObject/num2").GetComponent<global::UILabel>().text = LocalUserData.GetInstance().m_arenaRank.rankAward.awardNum1.ToString();
				this.GetPath("main/GameObject/icon2").gameObject.SetActiveRecursively(true);
			}
			else
			{
				this.GetPath("main/GameObject/icon2").gameObject.SetActiveRecursively(false);
			}
			if (!string.IsNullOrEmpty(LocalUserData.GetInstance().m_arenaRank.rankAward.awardID2))
			{
				this.GetPath("main/GameObject/num1").GetComponent<global::UILabel>().text = LocalUserData.GetInstance().m_arenaRank.rankAward.awardNum2.ToString();
				this.GetPath("main/GameObject/icon1").gameObject.SetActiveRecursively(true);
			}
			else
			{
				this.GetPath("main/GameObject/icon1").gameObject.SetActiveRecursively(false);
			}
			if (!string.IsNullOrEmpty(LocalUserData.GetInstance().m_arenaRank.rankAward.awardID3))
			{
				this.GetPath("main/GameObject/num3").GetComponent<global::UILabel>().text = LocalUserData.GetInstance().m_arenaRank.rankAward.awardNum3.ToString();
				this.GetPath("main/GameObject/icon3").gameObject.SetActiveRecursively(true);
			}
			else
			{
				this.GetPath("main/GameObject/icon3").gameObject.SetActiveRecursively(false);
			}
		}

		public void OnLoadFinished(string name, AssetRef ass)
		{
			GameObject root = this.InstantiateFrame(ass.Asset);
			base.SetRoot(root);
		}
	}
}

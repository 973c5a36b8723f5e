/*
 * Shows the arena ranking as a scrolling list built by ListFrameBase. OnInitOnce sets the frame,
 * list and dummy prefabs and the anchor paths. OnActive subscribes the close and pop-up events and
 * adds one item per ranklist entry. Each item carries a RankData copied from the entry's
 * m_playerArenaRank, and OnReFreshRankItem fills the item's widgets when the grid calls back. An
 * eRankShowPop event sends the command string as a target id to the server. On success it stores
 * the reply and opens eArenaDetailed as a modal; otherwise it dispatches the error code as
 * "nethint". The data source and item prefab are virtual so subclasses can replace them.
 */
using System;
using System.Collections;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using SimpleJson;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class RankFrame : ListFrameBase
	{
		public RankFrame(int id) : 
			base(id)
		{
		}

		/// <summary>
		/// This is the item prefab every row is built from; subclasses can override it.
		/// </summary>
		protected virtual string rankListItemPrefab
		{
			get
			{
				return "UI/Prefab/Layer_Background/Rank/RankingListInfo.prefab";
			}
		}

		public override void OnInitOnce()
		{
			base.OnInitOnce();
			this.framePrefabFile = "UI/Prefab/Layer_Background/Rank/RankingList.prefab";
			this.listerPrefabFile = "UI/Prefab/Layer_Background/Rank/RankListScrollNew.prefab";
			this.dummyPrefabFile = "UI/Prefab/Layer_Background/DummyForRoleList.prefab";
			this.topLeftGoPath = "Window/TopLeft";
			this.bottomRightGoPath = "Window/BottomRight";
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eFormRankClose] += new GUIEventMgr.EventFunction(this.CloseRankFrame);
			GUIEventMgr.funcs[GUIFrameEventID.eRankShowPop] += new GUIEventMgr.EventFunction(this.RankShowPopFrame);
			this.ReFreshRankList();
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[GUIFrameEventID.eFormRankClose] -= new GUIEventMgr.EventFunction(this.CloseRankFrame);
			GUIEventMgr.funcs[GUIFrameEventID.eRankShowPop] -= new GUIEventMgr.EventFunction(this.RankShowPopFrame);
		}

		/// <summary>
		/// Each call goes through GetRankListData, so each call copies the whole ranklist again
		/// before indexing it.
		/// </summary>
		protected ArenaListRe GetDataPath(int itme)
		{
			return (ArenaListRe)this.GetRankListData()[itme];
		}

		/// <summary>
		/// The result is a fresh ArrayList copy of LocalUserData.ranklist on every call.
		/// </summary>
		protected virtual ArrayList GetRankListData()
		{
			return new ArrayList(LocalUserData.GetInstance().ranklist);
		}

		protected virtual void ReFreshRankList()
		{
			// The loop runs from the last index down to 0, so three entries are added as items 2,
			// 1, 0 in that order.
			for (int num = this.GetRankListData().Count - 1; num >= 0; num--)
			{
				RankData rankData = new RankData();
				rankData.force = this.GetDataPath(num).m_playerArenaRank.force;
				rankData.level = this.GetDataPath(num).m_playerArenaRank.level;
				rankData.playerID = this.GetDataPath(num).m_playerArenaRank.playerID;
				rankData.playerName = this.GetDataPath(num).m_playerArenaRank.playerName;
				rankData.rank = this.GetDataPath(num).m_playerArenaRank.rank;
				rankData.mr = this.GetDataPath(num).m_playerArenaRank.mr;
				// The shown hero comes from the card table: show_card_id is looked up and its
				// hero_id is kept.
				rankData.playerRoleId = UData.Formula_cs.GetAllCardsInfoById(this.GetDataPath(num).m_playerArenaRank.show_card_id).hero_id;
				this.AddCardSoul(this.rankListItemPrefab, rankData, new global::UIGridContent.RefreshContentCallback(this.OnReFreshRankItem));
			}
		}

		public void AddCardSoul(string itemPrefabFile, global::GridContentUserData aData, global::UIGridContent.RefreshContentCallback callbacktion)
		{
			this.AddItem(itemPrefabFile, aData, callbacktion, false);
		}

		protected virtual void OnReFreshRankItem(global::GridContentUserData userData, GameObject itemGo)
		{
			RankData rankData = (RankData)userData;
			(itemGo.transform.FindChild("name").GetComponent(typeof(global::MutiLangHelper)) as global::MutiLangHelper).SetText(rankData.playerName);
			string text = string.Empty;
			// rank is a string compared by exact value, so "1" gives "1.st", while "11" matches
			// none of the cases and gets no suffix.
			if (rankData.rank == "1")
			{
				text = ".st";
			}
			else if (rankData.rank == "2")
			{
				text = ".nd";
			}
			else if (rankData.rank == "3")
			{
				text = ".rd";
			}
			else
			{
				text = string.Empty;
			}
			itemGo.transform.FindChild("rank").GetComponent<global::UILabel>().text = rankData.rank + text;
			// The item's event message is the player id as a string. RankShowPopFrame sends its
			// command string as the request's TargetID.
			itemGo.GetComponent<global::BtnMonoHandler>().EventMsg = rankData.playerID.ToString();
			// The head icon is found by role id in the role table, then turned into a large-size
			// texture name.
			itemGo.transform.FindChild("Icon").GetComponent<global::UITextureWrap>().textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(UData.Formula_cs.GetRoleInfo(rankData.playerRoleId).icon_name, UtilForFrame.EHeadIconSize.eLarge);
			(itemGo.transform.parent.parent.GetComponent(typeof(global::UIGrid)) as global::UIGrid).Reposition();
		}

		protected virtual void RankShowPopFrame(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			CTSgetTargetInfo cTSgetTargetInfo = new CTSgetTargetInfo();
			cTSgetTargetInfo.TargetID = command;
			// The delegate runs when the server answers this request.
			SocketClient.ShareInstance().SendMsg(cTSgetTargetInfo, delegate(JsonObject jd)
			{
				STCgetTargetInfo sTCgetTargetInfo = new STCgetTargetInfo();
				sTCgetTargetInfo.Parse(jd);
				if (sTCgetTargetInfo.code == ErrorCode.OK)
				{
					// The rank info must be stored before ShowModal(eArenaDetailed), because TeamDetailedPop
					// reads it when it becomes active.
					LocalUserData.GetInstance().SetRankInfo(sTCgetTargetInfo.Info);
					GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eArenaDetailed, true);
				}
				else
				{
					// Failures are not shown here; the code is handed to listeners of the
					// "nethint" event.
					EventSystem.Instance().DispatchEvent("nethint", sTCgetTargetInfo.code);
				}
			});
		}

		public void CloseRankFrame(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// Steps back to the previous frame through the frame manager.
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}
	}
}

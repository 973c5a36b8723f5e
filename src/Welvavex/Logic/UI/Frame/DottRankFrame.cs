/*
 * Supplies the guard-tower ranking to the RankFrame base: the item prefab path, a list built once
 * from GameActInstance.GetDottRank().Values, and a per-item fill callback. Each entry is wrapped
 * in GloryRank, the grid user data that carries one rankInfo to OnReFreshRankItem.
 * RankShowPopFrame turns a rank string into a detail request for that player, stores the reply in
 * GameActInstance and opens TargetPlayerDetailedPop as a modal with the player id and rank.
 */
using System;
using System.Collections;

using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Logic;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using Welvavex.Base.Util;

using Welvavex.Logic.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Base.Db;
using static Welvavex.Base.Db.all_cards_info;
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UI.Frame
{
    public class GloryRank : GridContentUserData
    {
        public GloryRank() : base() { }
        public rankInfo info;
    }

    public class DottRankFrame : RankFrame
    {
        public DottRankFrame(int id)
            : base(id)
        { }

        #region implement
        protected override string rankListItemPrefab
        {
            get { return "UI/Prefab/Layer_Background/Rank/GuardRankingListInfo.prefab"; }
        }

        /// <summary>
        /// Built on first call and then reused; nothing in this class resets it.
        /// </summary>
        ArrayList rankList;
        protected override ArrayList GetRankListData()
        {
            if (rankList == null)
            {
                rankList = new ArrayList(LocalUserData.GetInstance().GameActInstance.GetDottRank().Values);
            }
            return rankList;
        }

        /// <summary>
        /// Looks up a list position, not a rank value, so callers pass a zero-based index.
        /// </summary>
        private rankInfo GetRankInfoByRank(int rank)
        {
            if (rankList == null)
            {
                GetRankListData();
            }
            if (rankList == null)
            {
                Logger.LogError(" DataError! rank List is Null! ");
            }
            return ((rankInfo)rankList[rank]);
        }

        protected override void ReFreshRankList()
        {
            for (int i = 0; i < GetRankListData().Count; ++i)
            {
                GloryRank glory = new GloryRank();
                glory.info = GetRankInfoByRank(i);

                // Each AddCardSoul call gets a new GloryRank, so every grid item keeps its own
                // rankInfo.
                AddCardSoul(rankListItemPrefab, glory, OnReFreshRankItem);
            }
        }

        protected override void RankShowPopFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int rank = -1;
            Int32.TryParse(command, out rank);
            if (rank == -1)
            {
                Logger.LogError("rankShowPopFrame command Parse failed!! command:" + command);
                return;
            }

            // The command holds the displayed rank. Subtracting one treats the list as ordered by
            // rank, so rank 1 reads position 0.
            rankInfo rInfo = GetRankInfoByRank(rank - 1);

           
            CTSgetTargetDetailInfo req = new CTSgetTargetDetailInfo();
            req.TargetID = rInfo.player_id;

            SocketClient.ShareInstance().SendMsg(req, (msg) =>
            {
                STCgetTargetDetailInfo info = new STCgetTargetDetailInfo();
                info.Parse(msg);

                if (info.code == ErrorCode.OK)
                {
                    // The detail must be stored before ShowModal, because the popup reads it from
                    // GameActInstance by player id when it activates.
                    LocalUserData.GetInstance ().GameActInstance.UpdateDottRankInfo(info.DetailInfo);

                    TargetPlayerDetailedPop frame = GUIFrameMgrFactory.GetInstance().
                        GetFrame((int)GUIFrameID.eDottRankDetailInfoFrame) as TargetPlayerDetailedPop;

                    frame.playerId = req.TargetID;//用于查找详细信息
                    frame.playerRank = rInfo.rank.ToString();

                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eDottRankDetailInfoFrame);
                }
                else
                {
                    // Codes other than OK are handed to the "nethint" event, and no popup opens.
                    EventSystem.Instance().DispatchEvent("nethint", info.code);
                }
            });

        }

        protected override void OnReFreshRankItem(GridContentUserData userData, GameObject itemGo)
        {
            GloryRank glory = (GloryRank)userData;
            rankInfo rInfo = glory.info;

            // The local player's own row takes name, level, shown card and force from the local
            // user data instead of from the ranking entry.
            if (rInfo.player_id == LocalUserData.GetInstance().playerId)
            {
                rInfo.player_name = LocalUserData.GetInstance().userListData.user_name;
                rInfo.level = LocalUserData.GetInstance().userListData.level;
                rInfo.show_card_id = LocalUserData.GetInstance().userListData.show_card_id;
                rInfo.show_force = LocalUserData.GetInstance().userListData.show_force;
            }

            UICommonUtil.SetCompValue("name", rInfo.player_name, itemGo, "UILabel");
            string duan = UICommonUtil.GetRankStr(rInfo.rank);
            UICommonUtil.SetCompValue("rank", rInfo.rank + duan, itemGo, "UILabel");
            UICommonUtil.SetCompValue("num", rInfo.arg1, itemGo, "UILabel");
            UICommonUtil.SetCompValue("level", rInfo.level, itemGo, "UILabel");

            // When the shown card id has no card table row, the icon is left as it is and an error
            // is logged.
            all_cards_info_data acid = Welvavex.Logic.UData.Formula_cs.GetAllCardsInfoById(rInfo.show_card_id);
            if (acid != null)
            {
                UICommonUtil.SetCompValue("Icon", UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(acid.hero_id).icon_name,
                    UtilForFrame.EHeadIconSize.eLarge), itemGo, "UITextureWrap");
            }
            else
            {
                Logger.LogError("not found all_card_info for card_id:" + rInfo.show_card_id);
            }
            
            
        

            // The rank string becomes the button message that RankShowPopFrame parses.
            itemGo.GetComponent<BtnMonoHandler>().EventMsg = rInfo.rank.ToString();

            //refresh UIGrid
            (itemGo.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }
        #endregion
    }
}

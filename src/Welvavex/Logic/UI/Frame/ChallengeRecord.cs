/*
 * Shows the arena battle history as a grid, with one row for each entry in
 * LocalUserData.arenaRecorlist, built every time the frame becomes active. RefreshTeam copies each
 * arenaHistory into a RecordData and hands it to AddItem with OnReFreshShopItem as the row filler.
 * Each row's button message is the opponent's targetID, so a click raises eRankShowPop, and
 * RankShowPopFrame fetches that player's details from the server before opening the detail modal.
 */
using System;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using UnityEngine;
namespace Welvavex.Logic.UI.Frame
{
    public class ChallengeRecord : ListFrameBase
    {
        public ChallengeRecord(int id) : base(id)
        {
        }

        public override void OnInitOnce()
        {

            framePrefabFile = "UI/Prefab/Layer_Background/ArenaBattleList/ArenaBattleList.prefab";
            listerPrefabFile = "UI/Prefab/Layer_Background/ArenaBattleList/ArenaBattleListScroll.prefab";
            topLeftGoPath = "Window/TopLeft";
            bottomRightGoPath = "Window/BottomRight";
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();

            // Both handlers are removed in OnDeactive, and the rows are added again on every
            // activation.
            GUIEventMgr.funcs[GUIFrameEventID.eArenaRecordClose] += FormBack;
            GUIEventMgr.funcs[GUIFrameEventID.eRankShowPop] += RankShowPopFrame;
            RefreshTeam();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[GUIFrameEventID.eArenaRecordClose] -= FormBack;
            GUIEventMgr.funcs[GUIFrameEventID.eRankShowPop] -= RankShowPopFrame;

        }

        public void AddCardSoul(string itemPrefabFile, GridContentUserData aData, UIGridContent.RefreshContentCallback callbacktion)
        {
            base.AddItem(itemPrefabFile, aData, callbacktion,false);
        }

        /// <summary>
        /// Indexes arenaRecorlist from 0 up to Count - 1, which is how RefreshTeam calls it.
        /// </summary>
        private arenaHistory GetArenaHistory(int id)
        {
            return LocalUserData.GetInstance().arenaRecorlist[id].arenahistory;
        }

        /// <summary>
        /// command is the row's targetID. On ErrorCode.OK the info is stored with SetRankInfo
        /// before the eArenaDetailed modal opens; any other code is sent to the nethint event.
        /// </summary>
        public void RankShowPopFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            CTSgetTargetInfo getTargetInfo = new CTSgetTargetInfo();
            getTargetInfo.TargetID = command;

            SocketClient.ShareInstance().SendMsg(getTargetInfo, js => {
                var targetInfo = new STCgetTargetInfo();
                targetInfo.Parse(js);

                if (targetInfo.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().SetRankInfo(targetInfo.Info);
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eArenaDetailed,true);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", targetInfo.code);
                }
            
            });
        }

        private void RefreshTeam()
        {
            int count = LocalUserData.GetInstance().arenaRecorlist.Count;
            for (int i = 0; i < count; ++i)
            {
                var rdata = new RecordData();
                rdata.endTime = GetArenaHistory(i).endTime;
                rdata.rankChange = GetArenaHistory(i).rankChange;
                rdata.result = GetArenaHistory(i).result;
                rdata.showCardID = GetArenaHistory(i).showCardID;
                rdata.targetID = GetArenaHistory(i).targetID;
                rdata.targetName = GetArenaHistory(i).targetName;
                rdata.type = GetArenaHistory(i).type;
                // showCardID must be a numeric card id, because int.Parse throws otherwise. The
                // card's hero_id selects the head icon drawn in OnReFreshShopItem.
                rdata.playerRoleId = Formula_cs.GetAllCardsInfoById(int.Parse(rdata.showCardID)).hero_id;
                AddCardSoul("UI/Prefab/Layer_Background/ArenaBattleList/ArenaBattleListInfo.prefab",
                          rdata, OnReFreshShopItem);
            }
        }
        public void OnReFreshShopItem(GridContentUserData userData, GameObject itemGo)
        {
            RecordData Rdata = (RecordData)userData;
            // The row prefab must already carry a BtnMonoHandler, since nothing here checks for
            // null. Its message becomes the targetID passed to RankShowPopFrame.
            itemGo.GetComponent<BtnMonoHandler>().EventMsg = Rdata.targetID;
            itemGo.transform.FindChild("name").GetComponent<UILabel>().text = Rdata.targetName;
            itemGo.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(Rdata.playerRoleId).icon_name, UtilForFrame.EHeadIconSize.eLarge);
            itemGo.transform.FindChild("time").GetComponent<UILabel>().text = UICommonUtil.GetUnixTimeStamp(Rdata.endTime);
            // A result of 1 hides the lose background, arrow and text; any other result hides the
            // win ones. For result 1 with rankChange 5, the win set stays visible and rank reads
            // 5.
            if (Rdata.result == 1)
            {
                itemGo.transform.FindChild("background/lose").gameObject.SetActiveRecursively(false);
                itemGo.transform.FindChild("background/lose_arrow").gameObject.SetActiveRecursively(false);
                itemGo.transform.FindChild("lose_txt").gameObject.SetActiveRecursively(false);
            }
            else
            {
                itemGo.transform.FindChild("background/win").gameObject.SetActiveRecursively(false);
                itemGo.transform.FindChild("background/win_arrow").gameObject.SetActiveRecursively(false);
                itemGo.transform.FindChild("win_txt").gameObject.SetActiveRecursively(false);
            }
            // A rankChange of zero or less also hides both arrows and leaves the rank label as the
            // prefab had it.
            if (0 >= Rdata.rankChange)
            {
                itemGo.transform.FindChild("background/lose_arrow").gameObject.SetActiveRecursively(false);
                itemGo.transform.FindChild("background/win_arrow").gameObject.SetActiveRecursively(false);
            }
            else
            {
                itemGo.transform.FindChild("rank").GetComponent<UILabel>().text = Rdata.rankChange.ToString();
            }
            ((itemGo.transform.parent.parent).GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        public void FormBack(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
    }
}

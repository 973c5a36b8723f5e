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
    /// 登录进入游戏的协议 (connector.loginHandler): entering the chosen server, and creating the
    /// player on a server where the account has none yet.
    /// </summary>
    public class LoginHandler
    {
        /// <summary>
        /// Enters the server selected in ServerData. On OK the whole player state of the reply
        /// goes into LocalUserData before Event_EntryGame is sent. A server without a player of
        /// this account answers SERVER_FIRST_LOGIN: the guide then starts at step 1, whose opening
        /// battle ends on the create-player frame (NewEntryGame).
        /// </summary>
        public static void EntryGame()
        {
            UIUtil.BlockScreenForWaiting(true);
            CTSentry cts = new CTSentry();
            cts.Serverid = ServerData.GetInstance().currentServerId;
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false);
                STCentry stc = new STCentry();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    SetEntryData(stc);
                    IEventFactory.GetInstance().SendEvent(new Event_EntryGame());
                }
                else if (stc.code == ErrorCode.SERVER_FIRST_LOGIN)
                {
                    LocalUserData.GetInstance().userListData.guide_id = 1;
                    Event_EntryGame evt = new Event_EntryGame();
                    evt.serverFirstLogin = true;
                    IEventFactory.GetInstance().SendEvent(evt);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint, stc.code);
                }
            });
        }

        /// <summary>
        /// Creates the player with the given name on the selected server. The reply carries the
        /// new player's state, taken as on a normal entry. A refused name only shows the hint, so
        /// the frame stays open for another name.
        /// </summary>
        public static void NewEntryGame(string name)
        {
            UIUtil.BlockScreenForWaiting(true);
            CTSnewEntry cts = new CTSnewEntry();
            cts.Serverid = ServerData.GetInstance().currentServerId;
            cts.PlayerName = name;
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false);
                STCentry stc = new STCentry();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().removePendingPlayerName();
                    SetEntryData(stc);
                    Event_EntryGame evt = new Event_EntryGame();
                    evt.serverFirstLogin = true;
                    IEventFactory.GetInstance().SendEvent(evt);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(GameEvent.Nethint, stc.code);
                }
            });
        }

        /// <summary>
        /// Replaces the player's state with the entry reply. Every section is optional; absent
        /// lists are empty and absent objects are skipped.
        /// </summary>
        static void SetEntryData(STCentry stc)
        {
            LocalUserData lud = LocalUserData.GetInstance();
            lud.ClearDynamicData();
            lud.ClearMission();
            lud.ClearDailyMission();
            lud.ClearPvpHistory();
            lud.ClearSignData();
            lud.ClearArmyCardData();

            if (stc.Meta != null)
            {
                lud.NetUpdata_Meta(stc.Meta, false);
            }
            // Cards come before the forms, which only take cards that are already known.
            lud.AddRoleData(stc.Card);
            lud.AddArmyData(stc.Army);
            if (stc.Building != null)
            {
                lud.AddBuildingData(stc.Building);
            }
            lud.NetUpdatePlayerForm(stc.Form);
            lud.AddPveStage(stc.Pve_stage);
            lud.GenNewPveStage();
            lud.NetPvpstage(stc.Pvp_stage);
            lud.MailEnqueue(stc.Mail);
            lud.AddPvpHistory(stc.Pvp_history);
            lud.AddRuneListData(stc.Rune);
            if (stc.Player_pkg != null)
            {
                lud.mPlayerPackageData.UpdatePackage(stc.Player_pkg);
            }
            lud.UpdateSignData(stc.Sign);
            if (stc.Shop != null)
            {
                lud.UpdateShopStatus(stc.Shop);
            }
            lud.AddMission(stc.Mission);
            lud.AddDailyMission(stc.Daily);
            if (stc.ServerTime != null)
            {
                lud.serverTime = stc.ServerTime;
            }
            lud.NetUpdatePvpCount(stc.PvpCount);
            if (stc.ArenaInfo != null)
            {
                lud.RefresharenaRank(stc.ArenaInfo);
            }
            lud.UpdateMapRewardData(stc.MapRewards);
            if (stc.TowerForm != null)
            {
                lud.UpdateTowerForm(stc.TowerForm);
            }
            if (stc.Activity_stage != null)
            {
                lud.GameActInstance.UpdateActStageTimes(stc.Activity_stage);
            }
            lud.UpdateFirstClickFeature(stc.Features);
            lud.NetUpdateIsExChangeGiftOpen(stc.IsActivityCodeClosed);
            lud.UpdataPurchaseInfo(stc.Purchase);
            if (stc.Glory != null)
            {
                lud.GameActInstance.UpdateDottStage(stc.Glory);
            }
            if (stc.GameConfig != null)
            {
                lud.SetGameConfig(stc.GameConfig);
            }
            lud.AddActivityQuest(stc.Act_quest);
            if (stc.EntryInfo != null)
            {
                lud.SetEnteyInfo(stc.EntryInfo);
            }
            lud.LoadDataWhenToHome();
            lud.EntrySucceed();
        }
    }
}

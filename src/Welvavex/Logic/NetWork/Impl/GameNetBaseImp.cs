/*
 * Implements IGameNet as a singleton over the socket client factory. It covers connection control,
 * the check-version, login and entry handshake, a few list refreshes, and plain message sending.
 * Each handshake method builds its request, sends it through SendMsg and parses the reply. On a
 * bad code it calls SetToReLogin and returns without invoking the caller's callback, so callers
 * only ever receive OK. Login adds the returned servers to ServerData, and Entry sends whatever
 * currentServerId ServerData holds at call time. FreshListOutOfEntry fires the friend, notice and
 * rank refreshes once per instance.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using SimpleJson;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork.Common;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NetWork.Impl
{
    /// <summary>
    /// 游戏网络服务实现
    /// </summary>
    public class GameNetBaseImp : IGameNet
    {
        static GameNetBaseImp instance;

        GameNetBaseImp()
        {
        }

        public void Connect()
        {
            Base.Util.Logger.Assert(false, " GameNetFactory Connect! ");
            SocketClientFactory.GetInstance().ConnectServer();
        }

        public void DisConnect() 
        {
            SocketClientFactory.GetInstance().DisconnectServer();
        }

        public void CheckVer(System.Action<ErrorCode> cb)
        {
            // The request starts from the device description built by Device.CheckDevice, then
            // gets the local resource and code version codes.
            CTScheckVer _send = Device.CheckDevice();
            _send.ResourceVer = GameLib.VersChkrFact.Inst().GetLocalVersCode(GameLib.EVerType.eResVer);
            _send.AppVer = GameLib.VersChkrFact.Inst().GetLocalVersCode(GameLib.EVerType.eCodeVer);
            SendMsg(_send, data2 =>
            {
                Base.Util.Logger.LogMsg("!@# GetCheckVer! #@!");
                STCcheckVer _recive2 = new STCcheckVer();
                // The code returned by Parse decides between re-login and the callback.
                ErrorCode _parseCode = _recive2.Parse(data2);
                if (_parseCode != ErrorCode.OK)
                {
                    SetToReLogin();
                    return;
                }

                cb(_parseCode);
            });
        }

        public void Login(System.Action<ErrorCode> cb)
        {
            Base.Util.Logger.LogMsg("EntryLogic Start!!");
            CTSlogin _send1 = new CTSlogin();
            _send1.Device = Device.device;
            _send1.Platform = Device.getPublishPlatform();
            _send1.Os = Device.OS;
            _send1.Token = LocalUserData.GetInstance().token;
            _send1.Userid = LocalUserData.GetInstance().userid;
			SendMsg(_send1, delegate(JsonObject jo)
            {
                STClogin _recive = new STClogin();
                _recive.Parse(jo);
                if (_recive.code != ErrorCode.OK)
                {
					SetToReLogin();
                    return;
                }
                // Servers from the reply go into ServerData before the callback runs, so the
                // callback can already read them.
                ServerData.GetInstance().AddServerInfo(_recive.Servers);
                cb(_recive.code);
            }
            );
        }

        public void Entry(System.Action<ErrorCode> cb)
        {
            Base.Util.Logger.LogMsg("EntryLogic Start!!");
            CTSentry _send2 = new CTSentry();
            // Reads the server id at send time; whatever ServerData holds then is what the server
            // receives.
            _send2.Serverid = ServerData.GetInstance().currentServerId;
            SendMsg(_send2, delegate(JsonObject jd)
            {
                STCentry _recive = new STCentry();
                _recive.Parse(jd);
                if (_recive.code != ErrorCode.OK)
                {
                    SetToReLogin();
                    return;
                }

                cb(_recive.code);
            }
            );
        }

        /// <summary>
        /// 切换到重新登录界面（由于网络原因需要重新连接到服务器）
        /// </summary>
        public void SetToReLogin()
        {
            // Hands off to SocketClientEventHelper with a null argument; the callers above return
            // right after this call.
            SocketClientEventHelper.GetInstance().SetToLogin(null);
        }

        /// <summary>
        /// One-shot flag that starts true and is cleared by the first FreshListOutOfEntry call;
        /// nothing in this class sets it back.
        /// </summary>
        bool freshListOutOfEntry = true;
        /// <summary>
        /// Returns true only on the first call, which sends the three refresh requests; later calls
        /// do nothing and return false. Replies arrive asynchronously, so the lists are not filled
        /// yet when this returns.
        /// </summary>
        public bool FreshListOutOfEntry()
        {
            if (!freshListOutOfEntry)
                return false;

            freshListOutOfEntry = false;

            FreshListFriend();
            FreshListNotice();
            FreshGloryRankList();

            return true;
        }

        public void FreshListFriend()
        {
            SendMsg(new CTSlistFriends(), (data) =>
            {
                STClistFriends recv = new STClistFriends();
                recv.Parse(data);
                if (recv.code == ErrorCode.OK)
                {
                    // Entries from the reply are appended to the existing lists rather than
                    // replacing them, while maxFriend is overwritten.
                    SocialData.Get().applyingFriend.AddRange(recv.Applying);
                    SocialData.Get().friend.AddRange(recv.Friends);
                    SocialData.Get().maxFriend = recv.MaxFriend;
                }
            });
        }

        public void FreshListNotice()
        {
            SendMsg(new CTSsysNotice(), (data) =>
            {
                STCsysNotice recv = new STCsysNotice();
                recv.Parse(data);
                if (recv.code == ErrorCode.OK)
                {
                    // Server time is stored as a string. The notices are applied before
                    // Event_UpdateGameNotice is sent, so listeners see the updated data.
                    LocalUserData.GetInstance().serverTime = recv.ServerTime.ToString();
                    LocalUserData.GetInstance().NetUpdateSysNotice(recv.Notices);
                    Event_UpdateGameNotice Event_UpdateGameNotice = new Event_UpdateGameNotice();
                    IEventFactory.GetInstance().SendEvent(Event_UpdateGameNotice);
                }
            });
        }

        public void FreshGloryRankList()
        {
            SendMsg(new CTSgetGloryRankList(), (data) =>
            {
                STCgetGloryRankList recv = new STCgetGloryRankList();
                recv.Parse(data);
                LocalUserData.GetInstance().GameActInstance.UpdateRankList(recv.Ranks);
            });
        }

        /// <summary>
        /// Every request in this class goes through here to the socket client factory; cb runs when
        /// the reply arrives.
        /// </summary>
        public void SendMsg(CTSObject cts, System.Action<JsonObject> cb)
        {
            SocketClientFactory.GetInstance().SendMsg(cts, cb);
        }

        public void ChangeRemindMode(ENetRemindMode mode)
        {
            SocketClientEventHelper.GetInstance().SetRemindMode(mode);
        }

        public bool IsPomeloConnected()
        {
            return SocketClientFactory.GetInstance().IsPomeloConnect();
        }

        /// <summary>
        /// Lazily created on the first call, with no locking.
        /// </summary>
        public static GameNetBaseImp GetInstance()
        {
            if (instance == null)
            {
                instance = new GameNetBaseImp();
            }
            return instance;
        }
    }
}

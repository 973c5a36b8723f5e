/*
 * Holds the server list used at login. The first usable entry becomes FirstServerName and the
 * current server id, and the remaining entries are stored by server_id. A full list replaces
 * everything through the list overload of AddServerInfo, while the single-entry overload inserts
 * or overwrites one server. Lookups return null for unknown ids, and IsShowLogin reports whether
 * entering the game has any server to offer.
 */
using System.Collections.Generic;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UI;
using Welvavex.Base.MLan;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UData
{
    //服务器列表
    public class  ServerData
    {
        public enum EState
        {
            eCreateNewAccount,//新建帐户
            eReadyEnterGame,//准备登录游戏
        }
        Dictionary<int, serverStatus> serverDict = new Dictionary<int, serverStatus>();
        int _curSrvId = 0;// list 中的序列值 server_id

        ServerData()
        {
        }
        static ServerData instance = null;
        public int currentServerId
        {
            get
            {
                return _curSrvId;
            }
            set
            {
                _curSrvId = value;
            }
        }

        public serverStatus FirstServerName { get; set; }
        public static ServerData GetInstance()
        {
            if (instance == null)
            {
                instance = new ServerData();
            }
            return instance;
        }
        /// <summary>
        /// Example: for [A with an empty name, B id 5, C id 7], B becomes first, the current id is
        /// set to 5, and B and C are stored. For [A id 1, B id 2], A becomes first, the id is set
        /// to 1, and only B is stored. The caller's list loses its first element.
        /// </summary>
        public void AddServerInfo(List<serverStatus> proto)
        {
            serverDict.Clear();
            // A null list leaves the dictionary empty; an empty list does the same and also shows
            // a fatal message box.
            if (proto == null)
                return;

            if (0 < proto.Count)
            {
                if (string.IsNullOrEmpty(proto[0].server_name))
                {
                    if (proto.Count > 1 && proto[1] != null)
                    {
                        FirstServerName = proto[1];//服务器空时，将第二个赋值给新建服务器
                        _curSrvId = proto[1].server_id;
                    }
                    else
                    {
                        Logger.Assert(false, "Error!:proto.Count<=0 server list error");
                        return;
                    }
                }
                else
                {
                    FirstServerName = proto[0];
                    _curSrvId = proto[0].server_id;
                }
                //remove first server name;
                proto.RemoveAt(0);
            }
            else
            {
                MessageBox.Show("Fatal Error:server list is null ", EMsgBoxType.eOkBtn, null, null);
                Logger.Assert(false, "Error!:server list is null");
                return;
            }
            foreach (serverStatus item in proto)
            {
                // Dictionary.Add throws on a repeated server_id, whereas the single-entry overload
                // overwrites.
                serverDict.Add(item.server_id, item);
            }

        }

        //是否列表中有服务器
        public bool IsShowLogin(EState state)
        {
            if (state == EState.eReadyEnterGame)
            {
                return serverDict.Count >0;
            }
            return true;
        }
        public void AddServerInfo(Welvavex.Base.NetWork.serverStatus info)
        {
            if (serverDict.ContainsKey(info.server_id))
            {
                serverDict[info.server_id] = info;
            }
            else
            {
                serverDict.Add(info.server_id, info);
            }
        }
        public serverStatus GetServerData(int serverId)
        {
            if (serverDict.ContainsKey(serverId))
            {
                return serverDict[serverId];
            }
            return null;
        }
        public List<serverStatus> GetServerData()
        {
            // A new list is built on each call, so changing it does not affect the stored servers.
            return new List<serverStatus>(serverDict.Values);
        }

        public int GetServerCount()
        {
            return serverDict.Count;
        }
    }
}

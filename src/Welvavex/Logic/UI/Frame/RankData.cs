/*
 * Carries one ranking row's player id, name, force, rank, mr, level and role id as
 * GridContentUserData for a list grid.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class RankData : GridContentUserData
    {
        public string playerID;
        public string playerName;
        public string force;
        public string rank;
        public int playerRoleId;
        public string mr;
        public int level;
    }
}

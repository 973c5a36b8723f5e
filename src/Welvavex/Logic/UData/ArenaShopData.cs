/*
 * Wraps the arena shop list and the arena challenge history from the network types.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class ArenaShopData
    {
        public shopList shoplist;
    }

    public class ChallengeRecordData
    {
        public arenaHistory arenahistory;
    }
}

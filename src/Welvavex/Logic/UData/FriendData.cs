/*
 * Wraps one row of the friend table.
 */
using static Welvavex.Base.Db.friend_list;

namespace Welvavex.Logic.UData
{
    public class FriendData
    {
        public friend_list_data friend_data;

    }
}

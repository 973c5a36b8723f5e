/*
 * Wraps a player detail record. It starts with a new instance, so detailShow is not null unless it
 * is set to null.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class PlayerDottRankInfo
    {
        private playerDetailShow mDetailShow = new playerDetailShow();

        public playerDetailShow detailShow { get { return mDetailShow; } set { mDetailShow = value; } }
    }
}

/*
 * Identifier-only event data; the parameterless constructor forwards
 * EEventID.eStageBattlePerformEnd and stores nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_StageBattlePerformEnd : EventDataBase
    {
        #region Constants

        public const int EVENT_ID = (int)EEventID.eStageBattlePerformEnd;

        #endregion

        #region Constructors

        public Event_StageBattlePerformEnd() : base(EVENT_ID)
		{
		}

        #endregion
    }
}

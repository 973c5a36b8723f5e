/*
 * Identifier-only event data; the parameterless constructor forwards EEventID.eIKown and stores
 * nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_IKown : EventDataBase
    {
        #region Constants

        public const int EVENT_ID = (int)EEventID.eIKown;

        #endregion

        public Event_IKown()
            : base(EVENT_ID)
        {

        }
    }
}

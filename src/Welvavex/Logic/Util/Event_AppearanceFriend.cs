/*
 * Event data with no payload; the parameterless constructor hands EVENT_ID to the base class, and
 * the class adds no fields.
 */
using Welvavex.Base.Event;

/// <summary>
/// 友军出现会触发
/// </summary>
namespace Welvavex.Logic.Util
{
    public class Event_AppearanceFriend : EventDataBase
    {

        #region Constants
        public const int EVENT_ID = (int)EEventID.eAppearanceFriend;

        #endregion

        public Event_AppearanceFriend()
            : base(EVENT_ID)
        {

        }
    }
}

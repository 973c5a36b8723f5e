/*
 * Event data with no payload; the parameterless constructor hands EVENT_ID to the base class, and
 * nothing else is stored.
 */
using Welvavex.Base.Event;

/// <summary>
/// 敌人出现会触发
/// </summary>
namespace Welvavex.Logic.Util
{
    public class Event_AppearanceEnemy : EventDataBase
    {
        #region Constants
        public const int EVENT_ID = (int)EEventID.eAppearanceEnemy;

        #endregion

        public Event_AppearanceEnemy()
            : base(EVENT_ID)
        {

        }
    }
}

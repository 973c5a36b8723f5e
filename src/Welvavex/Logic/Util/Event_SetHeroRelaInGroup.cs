/*
 * Event data with a legion index and a position relative to its group; the position defaults to
 * Vector3.up, not zero.
 */
using Welvavex.Base.Event;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    public class Event_SetHeroRelaInGroup:EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eSetHeroRelaInGroup;

        public int legionIndex;
        public Vector3 relaInGroupPos = Vector3.up;

        public Event_SetHeroRelaInGroup() : base(EVENT_ID)
        {
        }
    }
}

/*
 * Event data carrying a single float energy value, which stays at its default of zero unless the
 * sender sets it.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_EnergyUpdate : EventDataBase
    {
        #region Constants

        public const int EVENT_ID = (int)EEventID.eEnergyUpdate;

        #endregion

        #region Constructors

        public Event_EnergyUpdate() : base(EVENT_ID)
		{
		}

        #endregion
        public float energy_value;
    }
}

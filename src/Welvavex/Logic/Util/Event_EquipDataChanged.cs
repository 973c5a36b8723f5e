/*
 * Event data carrying a gold amount, which must be passed to the constructor because no
 * parameterless overload exists.
 */
using Welvavex.Base.Event;
namespace Welvavex.Logic.Util
{
    public class Event_EquipDataChanged:EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eEquipDataChanged;
        
        public int gold;
        
        public Event_EquipDataChanged(int gold) : 
                base(EVENT_ID)
        {
            this.gold = gold;
        }
    }
}

/*
 * Event data carrying two integers, a refresh type and a shop type, which are set together by the
 * only constructor.
 */
using Welvavex.Base.Event;
namespace Welvavex.Logic.Util
{
    public class Event_ArenaDataChanged:EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.ArenaDataChanged;
        
        public int refType;
        /// <summary>
        /// shopid in arenashop table  default 1
        /// </summary>
        public int shopType = 1;
        
        /// <summary>
        /// Field initializers run before this body, so the default of 1 for shopType never
        /// survives: callers must always pass the shop id.
        /// </summary>
        public Event_ArenaDataChanged(int reftype, int shopType) : 
                base(EVENT_ID)
        {
            this.shopType = shopType;
            refType = reftype;
        }
    }
}

/*
 * Event data carrying an error flag; the field initializer of true is always overwritten by the
 * constructor argument.
 */
using Welvavex.Base.Event;
namespace Welvavex.Logic.Util
{
    public class Event_SweepSettlenebtDataChanged:EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.SweepSettlenebtDataChanged;
        public bool isError = true;

        public Event_SweepSettlenebtDataChanged(bool isError) :
                base(EVENT_ID)
        {
            this.isError = isError;
        }
    }
}

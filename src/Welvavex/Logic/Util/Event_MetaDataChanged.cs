/*
 * Identifier-only event data; the constructor forwards EEventID.eDataChange_Meta and adds no
 * fields.
 */
using Welvavex.Base.Event;
namespace Welvavex.Logic.Util
{
    public class Event_MetaDataChanged:EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eDataChange_Meta;
        
        public Event_MetaDataChanged():base(EVENT_ID)
        {
        }
    }
}

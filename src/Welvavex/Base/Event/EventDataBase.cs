namespace Welvavex.Base.Event
{
    public delegate void Void_EventDataBase(EventDataBase data);
    public delegate bool Bool_EventDataBase(EventDataBase data);

    /// <summary>
    /// The data of one int-id event. Every Event_* class passes its EVENT_ID to this constructor,
    /// and listeners registered under that id receive the object as it was sent.
    /// </summary>
    public class EventDataBase
    {
        private int id;

        public EventDataBase(int id)
        {
            this.id = id;
        }

        public int Id
        {
            get { return id; }
        }
    }
}

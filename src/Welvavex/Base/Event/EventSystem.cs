using System.Collections.Generic;

namespace Welvavex.Base.Event
{
    /// <summary>
    /// One named event as its listeners receive it.
    /// </summary>
    public class EventBase
    {
        public string sEventName;
        public object eventValue;

        public EventBase(string name, object value)
        {
            sEventName = name;
            eventValue = value;
        }
    }

    /// <summary>
    /// Events by name with any value. DispatchEvent on the main thread calls the listeners at once;
    /// from a worker thread (the resource load, the socket) the event is queued and reaches its
    /// listeners on the main thread in the next IEventFactory.GetInstance().Update().
    /// </summary>
    public class EventSystem
    {
        public delegate void EventCallback(EventBase eb);

        private static EventSystem instance;
        private Dictionary<string, List<EventCallback>> listeners = new Dictionary<string, List<EventCallback>>();

        public static EventSystem Instance()
        {
            if (instance == null)
            {
                instance = new EventSystem();
            }

            return instance;
        }

        public void RegistEventListener(string name, EventCallback cb)
        {
            List<EventCallback> list;
            if (!listeners.TryGetValue(name, out list))
            {
                list = new List<EventCallback>();
                listeners.Add(name, list);
            }
            list.Add(cb);
        }

        public void UnregistEventListener(string name, EventCallback cb)
        {
            List<EventCallback> list;
            if (listeners.TryGetValue(name, out list))
            {
                list.Remove(cb);
            }
        }

        public void DispatchEvent(string name, object value = null)
        {
            EventMgr mgr = IEventFactory.GetInstance();
            if (!mgr.IsMainThread())
            {
                mgr.Post(delegate { DispatchEvent(name, value); });
                return;
            }

            List<EventCallback> list;
            if (name == null || !listeners.TryGetValue(name, out list) || list.Count == 0)
            {
                return;
            }
            EventBase eb = new EventBase(name, value);
            EventCallback[] cbs = list.ToArray();
            for (int i = 0; i < cbs.Length; ++i)
            {
                cbs[i](eb);
            }
        }
    }

    /// <summary>
    /// Names of the EventSystem events of the network layer and its dialogs.
    /// </summary>
    public class GameEvent
    {
        public const string OPEN_WAITINGBLOCK = "OPEN_WAITINGBLOCK";
        public const string CLOSE_WAITINGBLOCK = "CLOSE_WAITINGBLOCK";
        public const string NET_PING = "NET_PING";
        public const string errorNet = "errorNet";
        public const string SERVER_CLOSE_SOCKET = "SERVER_CLOSE_SOCKET";
        public const string eQuiteGame = "eQuiteGame";
        public const string Nethint = "nethint";
    }

    public class EventName
    {
        public const string NetHint = GameEvent.Nethint;
    }
}

using System;
using System.Collections.Generic;
using System.Threading;

namespace Welvavex.Base.Event
{
    public class IEventFactory
    {
        private static EventMgr instance;

        /// <summary>
        /// Lazily creates the one int-id event dispatcher. The thread that creates it counts as the
        /// main thread until Update runs.
        /// </summary>
        public static EventMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new EventMgr();
            }

            return instance;
        }
    }

    /// <summary>
    /// Int-id events: listeners register a callback under an id and SendEvent calls every callback
    /// of the event's Id. On the main thread SendEvent calls them at once; from any other thread
    /// the event waits in a queue and Update, ticked once a frame by the logic manager, delivers it
    /// on the main thread. EventSystem uses the same queue for its named events.
    /// </summary>
    public class EventMgr
    {
        private Dictionary<int, List<Void_EventDataBase>> listeners = new Dictionary<int, List<Void_EventDataBase>>();
        private Queue<Action> pending = new Queue<Action>();
        private int mainThreadId;

        public EventMgr()
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// The same callback registered twice under one id is called twice, so callers that may
        /// register again unregister first.
        /// </summary>
        public void RegisterEvent(int id, Void_EventDataBase cb)
        {
            List<Void_EventDataBase> list;
            if (!listeners.TryGetValue(id, out list))
            {
                list = new List<Void_EventDataBase>();
                listeners.Add(id, list);
            }
            list.Add(cb);
        }

        public void RegisterEvent(Enum id, Void_EventDataBase cb)
        {
            RegisterEvent(Convert.ToInt32(id), cb);
        }

        public void UnregisterEvent(int id, Void_EventDataBase cb)
        {
            List<Void_EventDataBase> list;
            if (listeners.TryGetValue(id, out list))
            {
                list.Remove(cb);
            }
        }

        public void UnregisterEvent(Enum id, Void_EventDataBase cb)
        {
            UnregisterEvent(Convert.ToInt32(id), cb);
        }

        /// <summary>
        /// Callbacks run in the order they registered. One that unregisters itself or another
        /// while the event is delivered does not disturb the delivery of this event.
        /// </summary>
        public void SendEvent(EventDataBase data)
        {
            if (data == null)
            {
                return;
            }
            if (!IsMainThread())
            {
                Post(delegate { SendEvent(data); });
                return;
            }

            List<Void_EventDataBase> list;
            if (!listeners.TryGetValue(data.Id, out list) || list.Count == 0)
            {
                return;
            }
            Void_EventDataBase[] cbs = list.ToArray();
            for (int i = 0; i < cbs.Length; ++i)
            {
                cbs[i](data);
            }
        }

        /// <summary>
        /// Delivers, on the calling (main) thread, what other threads sent since the last call.
        /// </summary>
        public void Update()
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            while (true)
            {
                Action next;
                lock (pending)
                {
                    if (pending.Count == 0)
                    {
                        return;
                    }
                    next = pending.Dequeue();
                }
                next();
            }
        }

        internal bool IsMainThread()
        {
            return Thread.CurrentThread.ManagedThreadId == mainThreadId;
        }

        internal void Post(Action deliver)
        {
            lock (pending)
            {
                pending.Enqueue(deliver);
            }
        }
    }
}

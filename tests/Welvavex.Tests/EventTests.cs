/*
 * Checks the two event paths: EventMgr's int-id callbacks and EventSystem's named listeners, whose
 * dispatch from another thread waits for the next EventMgr.Update on the calling thread. All three
 * tests use the shared instance from IEventFactory, so each unregisters what it registered.
 */
using System.Collections.Generic;
using System.Threading;
using Welvavex.Base.Event;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>
    /// The tests share one event manager instance, and the collection keeps them from running at
    /// the same time.
    /// </summary>
    [Collection("InProcess")]
    public class EventTests
    {
        [Fact]
        public void IntIdEventReachesOnlyItsRegisteredCallbacks()
        {
            EventMgr events = IEventFactory.GetInstance();
            // Updating first delivers anything still queued from earlier, so it cannot land in
            // this test's lists.
            events.Update();
            List<string> got = new List<string>();
            Void_EventDataBase boot = delegate(EventDataBase e) { got.Add("boot " + e.Id); };
            Void_EventDataBase helper = delegate(EventDataBase e) { got.Add("helper " + e.Id); };
            Void_EventDataBase other = delegate(EventDataBase e) { got.Add("other " + e.Id); };
            events.RegisterEvent(528, boot);
            events.RegisterEvent(528, helper);
            events.RegisterEvent(529, other);

            events.SendEvent(new EventDataBase(528));
            events.UnregisterEvent(528, boot);
            events.SendEvent(new EventDataBase(528));
            events.UnregisterEvent(528, helper);
            events.UnregisterEvent(529, other);

            // Callbacks run in registration order, and after boot is unregistered only helper
            // hears the second 528; 529 never fires.
            Assert.Equal(new[] { "boot 528", "helper 528", "helper 528" }, got);
        }

        [Fact]
        public void ListenerThatUnregistersWhileDeliveredLetsTheOthersRun()
        {
            EventMgr events = IEventFactory.GetInstance();
            events.Update();
            int once = 0, always = 0;
            Void_EventDataBase onceCb = null;
            // The callback removes itself from 576 while that event is being delivered.
            onceCb = delegate(EventDataBase e) { once++; events.UnregisterEvent(576, onceCb); };
            Void_EventDataBase alwaysCb = delegate(EventDataBase e) { always++; };
            events.RegisterEvent(576, onceCb);
            events.RegisterEvent(576, alwaysCb);

            events.SendEvent(new EventDataBase(576));
            events.SendEvent(new EventDataBase(576));
            events.UnregisterEvent(576, alwaysCb);

            Assert.Equal(1, once);
            // The self-removal did not skip alwaysCb on the first send, and it kept onceCb out of
            // the second.
            Assert.Equal(2, always);
        }

        [Fact]
        public void EventFromAWorkerThreadReachesItsListenerOnTheMainThreadInTheNextUpdate()
        {
            EventMgr events = IEventFactory.GetInstance();
            events.Update();
            int mainThread = Thread.CurrentThread.ManagedThreadId;
            List<int> deliveredOn = new List<int>();
            EventSystem.EventCallback onLoaded = delegate(EventBase eb) { deliveredOn.Add(Thread.CurrentThread.ManagedThreadId); };
            EventSystem.Instance().RegistEventListener("ResLoadFinish", onLoaded);

            Thread worker = new Thread(delegate() { EventSystem.Instance().DispatchEvent("ResLoadFinish", null); });
            worker.Start();
            worker.Join();
            // The worker has finished, yet nothing ran: the dispatch was only queued.
            Assert.Empty(deliveredOn);

            events.Update();
            EventSystem.Instance().UnregistEventListener("ResLoadFinish", onLoaded);

            // Update delivered the queued event once, on the thread that called it.
            Assert.Equal(new[] { mainThread }, deliveredOn);
        }
    }
}

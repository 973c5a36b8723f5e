/*
 * Runs millisecond timers that TimeMonoHandler ticks once per frame. Create and Remove never touch
 * the live tables directly. Instead they queue an add (true with data) or a removal (false with
 * null) in timerCache, keyed by timer id. Update applies that queue only after both live tables
 * have been iterated, so callbacks can create or remove timers mid-loop. Start, Stop and IsRunning
 * search both live tables and the pending adds, so they work before a timer is merged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Base.Time.Impl
{
    /// <summary>
    /// Timer管理类
    /// </summary>
    public class TimerMgr : ITimer
    {
        public enum ETimeType
        {
            eSysTime,
            eUnityTime,
        }

        /// <summary>
        /// Live timers advanced by the clock's system delta, keyed by id.
        /// </summary>
        Dictionary<int, TimerMgr.TTimerData> timers;
        /// <summary>
        /// Live timers advanced by Unity's frame delta, keyed by id.
        /// </summary>
        Dictionary<int, TimerMgr.TTimerData> unityTimers;
        /// <summary>
        /// Next id to hand out: each Create takes the current value and increments it, and Shutdown
        /// resets it to 0.
        /// </summary>
        int index;
        Dictionary<int, TimerMgr.TTimerData> createrDic = new Dictionary<int, TimerMgr.TTimerData>();
        /// <summary>
        /// Ids of finished autoDestruct timers, recorded once each by ExcuteTimeData.
        /// </summary>
        List<int> timerGc = new List<int>();
        /// <summary>
        /// Pending changes by id: Key true with data means add, and Key false with null means
        /// remove. UpdateCache applies this queue and then clears it.
        /// </summary>
        Dictionary<int, KeyValuePair<bool, TimerMgr.TTimerData>> timerCache = new Dictionary<int, KeyValuePair<bool, TimerMgr.TTimerData>>();

        public TimerMgr()
        {
            timers = new Dictionary<int, TimerMgr.TTimerData>();
            unityTimers = new Dictionary<int, TimerMgr.TTimerData>();
        }

        /// <summary>
        /// Resetting index to 0 means ids handed out earlier can be reused by later Create calls.
        /// </summary>
        public void Shutdown()
        {
            createrDic.Clear();
            timers.Clear();
            unityTimers.Clear();
            timerGc.Clear();
            timerCache.Clear();
            index = 0;
        }
        /// <summary>
        /// 设置的时间间隔不能小于100毫秒
        /// </summary>
        public void Create(int aInterval, Void_Void aCb, out int aId, bool abNeedLoop = true, bool useUnityTime = false, bool autoDestruct = false)
        {
            TimerMgr.TTimerData timerData = new TimerMgr.TTimerData();

            // Intervals below 100 ms are raised to 100. For example, Create(30, ...) fires only
            // after at least 100 ms of accumulated delta.
            if (aInterval < 100)
            {
                aInterval = 100;
            }

            timerData.interval = aInterval;
            timerData.needLoop = abNeedLoop;
            timerData.useUnityTime = useUnityTime;
            timerData.autoDestruct = autoDestruct;

            // A null callback is only logged; the timer is still created, and ExcuteTimeData
            // disables it at its first expiry.
            if (aCb == null)
            {
                Logger.LogError("Timer callback funtion must be specified!");
            }
            timerData.cb = aCb;
            timerData.duration = 0;

            // Queued rather than added live, so Create can be called inside a timer callback; the
            // timer goes live at the next UpdateCache. A queued removal for this id is replaced by
            // the add.
            if (!timerCache.ContainsKey(index))
            {
                timerCache.Add(index, new KeyValuePair<bool, TimerMgr.TTimerData>(true, timerData));
            }
            else
            {
                timerCache[index] = new KeyValuePair<bool, TimerMgr.TTimerData>(true, timerData);
            }

            // The returned id is the value before the increment: the first Create after
            // construction returns 0, the next returns 1.
            aId = index++;
            // New timers start disabled; Start or CreateAndStart must enable them.
            Stop(timerData);
        }

        public void CreateAndStart(int aInterval, Void_Void aCbfunc, out int tempTimerId, bool abNeedLoop = false, bool useUnityTime = false, bool autoDestruct = true)
        {
            tempTimerId = -1;
            Create(aInterval, aCbfunc, out tempTimerId, abNeedLoop, useUnityTime, autoDestruct);
            // Works at once because GetTimerData also finds timers still queued in timerCache.
            Start(tempTimerId);
        }

        /// <summary>
        /// Drops all live timers outright but leaves timerCache alone, so timers created this frame
        /// still go live at the next Update.
        /// </summary>
        public void StopAll()
        {
            timers.Clear();
            unityTimers.Clear();
            createrDic.Clear();
            timerGc.Clear();
        }

        public void Remove(int aId)
        {
            // Disables the timer immediately so it cannot fire again before the queued removal is
            // applied.
            Stop(aId);
            // With no pending entry, a removal is queued. If an add for this id is still pending,
            // deleting it cancels the creation before it ever goes live. An already queued removal
            // is left as is.
            if (!timerCache.ContainsKey(aId))
            {
                timerCache.Add(aId, new KeyValuePair<bool, TimerMgr.TTimerData>(false, null));
            }
            else if (timerCache[aId].Key)
            {
                timerCache.Remove(aId);
            }
        }

        public void Start(int aId)
        {
            TimerMgr.TTimerData data = GetTimerData(aId);
            // Unknown ids, or ids with only a removal queued, are ignored.
            if (data == null)
            {
                return;
            }
            // Restarts the count from zero, so starting a running timer pushes its next firing a
            // full interval away.
            data.duration = 0;
            data.enabled = true;
        }

        public void Stop(int aId)
        {
            TimerMgr.TTimerData data = GetTimerData(aId);
            if (data == null)
            {
                return;
            }
            Stop(data);
        }

        private void Stop(TimerMgr.TTimerData tData)
        {
            tData.enabled = false;
        }

        public bool IsRunning(int aId)
        {
            TimerMgr.TTimerData data = GetTimerData(aId);
            if (data == null)
            {
                return false;
            }
            return data.enabled;
        }

        public void Init()
        {
            // Looks up the GameObject named Main and adds a TimeMonoHandler if absent; that
            // component is what calls Update every frame.
            Component found = UnityEngine.GameObject.Find("Main").GetComponent("TimeMonoHandler");
            if (null == found)
            {
                UnityEngine.GameObject.Find("Main").AddComponent("TimeMonoHandler");
            }
        }

        public void Update()
        {
            // System-time timers run first, then Unity-time timers. Queued adds and removals are
            // applied last, so neither loop sees its dictionary change.
            UpdateTimer(timers, TimerMgr.ETimeType.eSysTime);
            UpdateTimer(unityTimers, TimerMgr.ETimeType.eUnityTime);
            UpdateCache();
        }
        /// <summary>
        /// 当要执行的委托里头要创建新的计时器时，会导致迭代器错误
        /// </summary>
        /// <param name="timerDic"></param>
        /// <param name="timeType"></param>
        private void UpdateTimer(Dictionary<int, TimerMgr.TTimerData> timerDic, TimerMgr.ETimeType timeType)
        {
            // Each enabled timer adds this frame's delta and fires once when its total reaches the
            // interval. Leftover time is dropped because ExcuteTimeData resets duration to 0. For
            // example, with interval 100 and 60 ms frames, duration goes 60, then 120 and fires,
            // then back to 0, so it fires every second frame.
            foreach (var item in timerDic)
            {
                TimerMgr.TTimerData tData = item.Value;
                if (!tData.enabled)
                {
                    continue;
                }
                switch (timeType)
                {
                    case TimerMgr.ETimeType.eSysTime:
                        tData.duration += Clock.GetInstance().SysDeltaTimeMiliSec;
                        break;
                    case TimerMgr.ETimeType.eUnityTime:
                        // The cast to long truncates fractions of a millisecond.
                        tData.duration += (long)Clock.GetInstance().GetUnityDeltaTimeMiliSec();
                        break;
                }
                if (tData.duration >= tData.interval)
                {
                    ExcuteTimeData(item.Key, tData);
                }
            }
        }

        private void ExcuteTimeData(int timerId, TimerMgr.TTimerData data)
        {
            if (data == null)
            {
                return;
            }
            if (data.cb != null)
            {
                // One-shot timers are disabled before the callback runs, so a callback that calls
                // Start on its own id re-arms it and escapes collection below.
                if (!data.needLoop)
                {
                    data.enabled = false;
                }

                data.duration = 0;
                data.cb();

            }
            else
            {
                // Without a callback the timer is disabled, whether it loops or not.
                data.enabled = false;

            }
            // A timer still disabled after firing is recorded in timerGc once, but only if it is
            // marked autoDestruct.
            if (!data.enabled)
            {
                if (data.autoDestruct)
                {
                    if (!timerGc.Contains(timerId))
                    {
                        timerGc.Add(timerId);
                    }
                }
            }
        }

        TimerMgr.TTimerData GetTimerData(int aId)
        {
            // Searches system timers, then Unity timers, then pending adds; an id whose pending
            // entry is a removal yields null.
            TimerMgr.TTimerData result = null;
            if (timers.ContainsKey(aId))
            {
                result = timers[aId];
            }
            else
            {
                if (unityTimers.ContainsKey(aId))
                {
                    result = unityTimers[aId];
                }
                else
                {
                    if (timerCache.ContainsKey(aId))
                    {
                        if (timerCache[aId].Key)
                        {
                            result = timerCache[aId].Value;
                        }
                    }
                }
            }
            return result;
        }

        void UpdateCache()
        {
            if (0 >= timerCache.Count)
            {
                return;
            }
            // Applies each queued change, then empties the queue, so every entry takes effect
            // exactly once.
            foreach (var item in timerCache)
            {
                if (item.Value.Key)
                {
                    UpdateCreater(item.Key, item.Value.Value);
                }
                else
                {
                    UpdateGC(item.Key);
                }
            }
            timerCache.Clear();
        }

        void UpdateGC(int timerId)
        {
            // Removes the id from whichever live table holds it; absent ids are ignored.
            if (timers.ContainsKey(timerId))
            {
                timers.Remove(timerId);
            }
            else
            {
                if (unityTimers.ContainsKey(timerId))
                {
                    unityTimers.Remove(timerId);
                }
            }
        }

        void UpdateCreater(int timerId, TimerMgr.TTimerData tData)
        {
            if (tData == null)
            {
                return;
            }
            // Placement follows useUnityTime; an id already live in that table keeps its existing
            // data.
            if (tData.useUnityTime)
            {
                if (!unityTimers.ContainsKey(timerId))
                {
                    unityTimers.Add(timerId, tData);
                }
            }
            else
            {
                if (!timers.ContainsKey(timerId))
                {
                    timers.Add(timerId, tData);
                }
            }
        }
        /// <summary>
        /// Per-timer state. Interval and duration are in milliseconds, and duration is the time
        /// accumulated since the last Start or firing.
        /// </summary>
        private class TTimerData
        {
            public bool enabled;
            public long interval;
            public bool needLoop;
            public Void_Void cb;
            public long duration;
            public bool useUnityTime;
            public bool autoDestruct;
        }

    }
}

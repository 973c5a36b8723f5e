/*
 * Drives the shared Clock and TimerMgr once per frame from a Unity component. Start fetches both
 * singletons, Update ticks the clock before the timers, and pausing the app suspends ticking until
 * it resumes. Any missing instance is fetched again on the next frame.
 */
using UnityEngine;
using Welvavex.Base.Time;
using Welvavex.Base.Time.Impl;
using Welvavex.Base.Res;
using Welvavex.Base.Res.Imple;

public class TimeMonoHandler : MonoBehaviour
{
    Clock clock;
    TimerMgr timer;
    bool isReady;
    void Start()
    {
        clock = Clock.GetInstance();

        timer = (TimerMgr)TimerFactory.GetInstance();

        isReady = true;
    }

    private void Update()
    {
        if (isReady)
        {
            if (clock == null)
            {
                clock = Clock.GetInstance();
            }
            if (timer == null)
            {
                timer = (TimerMgr)TimerFactory.GetInstance();
            }
            // The clock goes first because TimerMgr.UpdateTimer reads its deltas to advance every
            // timer.
            clock.Update();
            timer.Update();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        isReady = !pause;
        if (!pause)
        {
            if (clock == null)
            {
                return;
            }
            clock.Update();
            if (timer == null)
            {
                return;
            }
            timer.Update();
        }
    }
}

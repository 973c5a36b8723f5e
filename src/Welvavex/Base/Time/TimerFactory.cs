/*
 * Lazily creates the single ITimer, a TimerMgr, and returns that same one on every call.
 */
using Welvavex.Base.Time.Impl;

namespace Welvavex.Base.Time
{
    public class TimerFactory
    {
        static ITimer instance = null;

        public static ITimer GetInstance()
        {
            if (instance == null)
            {
                instance = new TimerMgr();
            }
            return instance;
        }
    }
}

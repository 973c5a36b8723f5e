/*
 * Declares a timer service that hands out integer ids through out parameters for later start,
 * stop, query and removal.
 */
using Welvavex.Base.Util;

namespace Welvavex.Base.Time {
    public interface ITimer {
        void Create(int aInterval, Void_Void aCb, out int aId, bool abNeedLoop = true, bool useUnityTime = false, bool autoDestruct = false);
        /// <summary>
        /// Defaults differ from Create: looping is off and autoDestruct is on, so a three-argument
        /// call requests a non-looping, self-destructing timer.
        /// </summary>
        void CreateAndStart(int aInterval, Void_Void aCbfunc, out int tempTimerId, bool abNeedLoop = false, bool useUnityTime = false, bool autoDestruct = true);
        void Start(int aId);
        void Stop(int aId);
        void Remove(int aId);
        bool IsRunning(int aId);
        void Shutdown();
        void Init();
    }
}

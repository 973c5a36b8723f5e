/*
 * Declares how the battle camera is driven: it is given a camera GameObject, begun, paused or
 * stopped, refreshed on a millisecond interval or by hand, and destroyed.
 */
using UnityEngine;

namespace Welvavex.Game.CameraControl
{
    public interface ICameraControler
    {
        void Begin(bool imme, bool offense);
        void Stop();
        void Pause(bool pause);
        void SetBattleCamera(GameObject camGo);
        GameObject GetBattleCamera();
        void SetCameraFreshTime(int timeMillionSecond);
        void ManualFresh();
        void SetGos(GameObject go);
        void Destroy();
    }

}

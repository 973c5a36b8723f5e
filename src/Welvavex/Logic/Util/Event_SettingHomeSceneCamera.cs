/*
 * Event data whose map type is fixed by the constructor and exposed through a get-only property,
 * so receivers can read it but cannot change it.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.Util
{
    public class Event_SettingHomeSceneCamera : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eSettingHomeSceneCamera;
        private EMapType _mapType;

        public Event_SettingHomeSceneCamera(EMapType aMapType) : base(EVENT_ID)
        {
            _mapType = aMapType;
        }

        public EMapType mapType
        {
            get { return _mapType; }
        }
    }
}

/*
 * Event data whose fade type is fixed at construction; the fadeType property exposes it read-only,
 * so it cannot change after the event is created.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_CutScenesCloudFade : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eCutScenesCloudFade;

        private ECloudFadeType _fadeType;

        public Event_CutScenesCloudFade(ECloudFadeType eType) : base(EVENT_ID)
        {
            _fadeType = eType;
        }

        public ECloudFadeType fadeType { get { return _fadeType; } } 
    }
}

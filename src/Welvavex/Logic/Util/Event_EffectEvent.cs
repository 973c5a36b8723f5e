/*
 * Generic effect event: a sub-identifier from EEffectEventID plus optional int, float, string and
 * GameObject parameters that default to zero, empty or null.
 */
using UnityEngine;
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_EffectEvent : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eEffectEvent;
		public EEffectEventID effect_event_id;
		public int intParam = 0;
		public float floatParam = 0f;
		public GameObject baseGo = null;
		public string strParam = string.Empty;
		public Event_EffectEvent()
			: base(EVENT_ID)
		{
		}
	}
}

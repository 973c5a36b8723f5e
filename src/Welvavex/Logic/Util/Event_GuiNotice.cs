/*
 * Event data for a GUI notice: a notice type that defaults to EGuiNoticeType.eMax until it is set,
 * a frame id and the clicked object.
 */
using UnityEngine;
using Welvavex.Base.Event;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Util
{
	public class Event_GuiNotice : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eGuiNotice;
		public EGuiNoticeType noticeType = EGuiNoticeType.eMax;
		public int frameId;
		public GameObject clickGo;

		public Event_GuiNotice()
			: base(EVENT_ID)
		{
		}
	}
}

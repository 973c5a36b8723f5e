/*
 * Sends one Event_EffectEvent, built from the inspector fields in Start, through IEventFactory on
 * the first Update after Start. The send is immediate when delay is 0, otherwise a TimerFactory
 * timer calls SendEventMsg later. Clearing evt after sending, on level load, or on destroy makes
 * every later send a no-op.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Event;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;
using Welvavex.Base.Time;

public class EventSender : MonoBehaviour 
{
  public EEffectEventID eventId = EEffectEventID.eMax;
  public int delay = 0;
  public string strParam = string.Empty;
  public int intParam = 0;
  public float floatParam = 0;

  private Event_EffectEvent evt;
  private int timerId = -1;
  private bool initEnd = false;

  void Start()
  {
    initEnd = false;

    evt = new Event_EffectEvent();
    evt.effect_event_id = eventId;
    // Leading and trailing spaces, form feeds, newlines, carriage returns, tabs and vertical tabs
    // are stripped from the string parameter.
    evt.strParam = strParam.Trim(new char[] { ' ', '\f', '\n', '\r', '\t', '\v' });
    evt.intParam = intParam;
    evt.floatParam = floatParam;
    evt.baseGo = gameObject;
  }

  void Update()
  {
    if (initEnd || null == evt)
    {
      return;
    }

    Init();
  }

  private void Init()
  {
    initEnd = true;
    // If a level is loading, the event is dropped and never sent.
    if (Application.isLoadingLevel)
    {
      evt = null;
      return;
    }

    if (0 == delay)
    {
      this.SendEventMsg();
    }
    else
    {
      // The timer id is kept so OnDestroy can remove a pending timer; with no delay it stays -1.
      TimerFactory.GetInstance().Create(delay, new Void_Void(this.SendEventMsg), out timerId, false, true, true);
      TimerFactory.GetInstance().Start(timerId);
    }
  }

  void OnDestroy()
  {
    evt = null;
    TimerFactory.GetInstance().Remove(timerId);
  }

  void SendEventMsg()
  {
    if (null == evt)
    {
      return;
    }

    IEventFactory.GetInstance().SendEvent(evt);
    evt = null;
  }
}

/*
 * Relays animation and tween events to the assigned delegates: CallNoDelay forwards an index at
 * once, CallAnimEvent schedules CallAnim through a timer of 50, and TweenBegin moves the object up
 * by a height and routes the tween's finish to CallTweenEvent.
 */
using Welvavex.Base.Time;
using UnityEngine;

public class QuickCallAnim : MonoBehaviour 
{
	public delegate void QuickCallEvent();

	public delegate void QuickCallEventNo(int index);

	public delegate void QuickTweenEvent();

	public QuickCallAnim.QuickCallEvent pQuickCallEvent;

	public QuickCallAnim.QuickCallEventNo pQuickCallEventNo;

	public QuickCallAnim.QuickTweenEvent pQuickTweenEvent;

	private TweenPosition tweenpos;

	private int timerId;

	private void Start()
	{
	}

	public void CallNoDelay(int index)
	{
		if (this.pQuickCallEventNo != null)
		{
			this.pQuickCallEventNo(index);
		}
	}

	public void CallAnimEvent()
	{
		// The timer's id is kept in timerId so CallAnim can remove it after the callback.
		Welvavex.Base.Time.TimerFactory.GetInstance().CreateAndStart(50, new Welvavex.Base.Util.Void_Void(this.CallAnim), out this.timerId, false, true, true);
	}

	public void CallAnim()
	{
		if (this.pQuickCallEvent != null)
		{
			this.pQuickCallEvent();
			// The timer is removed only when a handler was assigned and invoked.
			Welvavex.Base.Time.TimerFactory.GetInstance().Remove(this.timerId);
		}
	}

	public void CallTweenEvent()
	{
		if (this.pQuickTweenEvent != null)
		{
			this.pQuickTweenEvent();
		}
	}

	public void TweenBegin(float tweenHigt, float delayTime = 0f)
	{
		// Fetched before Begin; Begin's result replaces it, adding a TweenPosition if missing.
		this.tweenpos = base.gameObject.transform.GetComponent<TweenPosition>();
		// The target keeps x and z at zero, so from a local y of 10 with tweenHigt 5 it tweens to
		// (0, 15, 0).
		Vector3 to = new Vector3(0f, base.gameObject.transform.localPosition.y + tweenHigt, 0f);
		this.tweenpos = TweenPosition.Begin(base.gameObject, delayTime, to);
		// When the tween ends, NGUI sends the callWhenFinished message to eventReceiver.
		this.tweenpos.eventReceiver = base.gameObject;
		this.tweenpos.callWhenFinished = "CallTweenEvent";
	}
}

/*
 * Forwards animation events to optional delegates; each public method calls its callback only when
 * one is assigned, so unassigned events do nothing.
 */
using UnityEngine;

public class AnimationEventHandler : MonoBehaviour
{
    public delegate void AnimationEventCB();

    public AnimationEventCB onAnimPlayFin;
    public AnimationEventCB onAnimRevPlayFin;

    public void OnAnimPlayFin()
    {
        if(null != onAnimPlayFin)
        {
            onAnimPlayFin();
        }
    }

    public void OnAnimRevPlayFin()
    {
        if (null != onAnimRevPlayFin)
        {
            onAnimRevPlayFin();
        }
    }
}

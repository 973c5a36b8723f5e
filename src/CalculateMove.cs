using System;
using UnityEngine;

/// <summary>
/// Moves a point from srcPos to desPos over duration seconds. Step advances it by the given
/// time, hands back the progress (0..1) and the position, calls OnStepEvent, and OnReachedEvent
/// once at the end. desPos may change during the flight (SetDesPos) to follow a moving target.
/// </summary>
public abstract class CalculateMove
{
    public Vector3 srcPos = Vector3.zero;
    public Vector3 desPos = Vector3.zero;
    public float duration = 1.0f;

    public Action<Vector3> OnReachedEvent;
    public Action<float> OnStepEvent;

    private float elapsed = 0.0f;
    private bool moving = false;

    public virtual void Start()
    {
        elapsed = 0.0f;
        moving = true;
    }

    public void SetDesPos(Vector3 pos)
    {
        desPos = pos;
    }

    public void Step(float deltaTime, ref float progress, ref Vector3 pos)
    {
        if (!moving)
        {
            return;
        }

        elapsed += deltaTime;
        progress = (duration <= 0.0f) ? 1.0f : Mathf.Clamp01(elapsed / duration);
        pos = GetPos(progress);

        if (null != OnStepEvent)
        {
            OnStepEvent(progress);
        }

        if (progress >= 1.0f)
        {
            moving = false;
            if (null != OnReachedEvent)
            {
                OnReachedEvent(pos);
            }
        }
    }

    protected abstract Vector3 GetPos(float progress);
}

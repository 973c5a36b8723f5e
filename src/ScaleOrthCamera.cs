/*
 * Reads Unity's touch and mouse input directly each frame rather than through the input manager's
 * listener, which Awake turns off. Whenever two or more touches are down, the pinch wins over the
 * wheel.
 */
using UnityEngine;

/// <summary>
/// Zooms an orthographic camera by a two-finger pinch or the mouse wheel, between minSize and
/// maxSize.
/// </summary>
public class ScaleOrthCamera : OperableCamera
{
    public float minSize = 2.0f;
    public float maxSize = 10.0f;
    public float wheelSpeed = 2.0f;

    private float lastTouchDis = 0f;

    protected override void Awake()
    {
        base.Awake();

        // Cleared after base.Awake and before Start runs, so OperableCamera.Start registers no
        // input listener.
        isCallBackEvent = false;
    }

    protected override void Update()
    {
        if (!operationEnable || null == targetCamera || !Welvavex.InputMgr.GetInstance().MouseFocus)
        {
            return;
        }

        if (Input.touchCount >= 2)
        {
            float dis = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            // The first frame of a pinch only records the distance, so the zoom doesn't jump.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began || lastTouchDis <= 0f)
            {
                lastTouchDis = dis;
                return;
            }
            if (dis > 0f)
            {
                // Fingers moving from 100 to 200 pixels apart halve the size, for example from 6
                // to 3, which zooms in.
                SetSize(targetCamera.orthographicSize * lastTouchDis / dis);
            }
            lastTouchDis = dis;
            return;
        }
        // Reset, so the next pinch starts fresh.
        lastTouchDis = 0f;

        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (0f != wheel)
        {
            // A wheel value of 0.1 with wheelSpeed 2 lowers the size by 0.2.
            SetSize(targetCamera.orthographicSize - wheel * wheelSpeed);
        }
    }

    private void SetSize(float size)
    {
        targetCamera.orthographicSize = Mathf.Clamp(size, minSize, maxSize);
    }
}

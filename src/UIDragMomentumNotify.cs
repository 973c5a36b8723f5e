using UnityEngine;
using Logger = Welvavex.Base.Util.Logger;

// You might want to use it for a camera that drags a very large texture.
// The problem is that the texture will go all grey when the camera starts
// moving fast due to streaming not being able to catch up.

// With this script, you could set the dragCam.momentumAmount to quite
// high value, but add a script that sets it back down when the momentum
// falls below a certain threshold.
[AddComponentMenu("NGUI/Interaction/DragMomentumNotify")]
[RequireComponent(typeof(UIDraggableCamera))]
public class UIDragMomentumNotify : MonoBehaviour
{
    public delegate void OnNotify();
    public OnNotify onNotify;

    private UIDraggableCamera dragCam;
    private float lastDelaySecond = 0;
    public float momentumToSendNotify = 10f;
    private bool canTrigger = true;

    void Update()
    {
        if (null == dragCam)
        {
            dragCam = this.GetComponent<UIDraggableCamera>();
            Logger.Assert(null != dragCam,
                "error! UIDragMomentumNotify need UIDraggableCamera,but none!");
            return;
        }
        var mag = dragCam.currentMomentum.magnitude;
        if (mag > momentumToSendNotify)
        {
            canTrigger = true;
            lastDelaySecond = 0;

        }
        else
        {
            // Fires once per fall below the threshold, re-armed only when momentum exceeds it
            // again; a magnitude exactly equal to it neither fires nor re-arms. Since canTrigger
            // starts true, this also fires once at rest, before any drag.
            if (canTrigger && mag < momentumToSendNotify)
            {
                lastDelaySecond += Time.deltaTime;
                // Cleared before calling out, so a throwing handler still cannot fire twice.
                canTrigger = false;
                if (null != onNotify)
                {
                    onNotify();
                }
            }
        }
    }
}

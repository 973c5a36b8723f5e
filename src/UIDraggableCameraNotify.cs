/*
 * Waits for the attached UIDraggableCamera to slow below a momentum threshold for notifyDelay
 * seconds, then runs one visibility pass. The pass splits the grid's children into those inside
 * and outside the camera's view range, widened by offsetOfRange, and sets display on each child's
 * UIGridContent to match. A drag with momentum above the threshold re-arms the check, so the pass
 * runs once per stop.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包滚动相关逻辑：
/// 触发去请求数据
/// 显示/隐藏的时候计算
/// </summary>
[AddComponentMenu("NGUI/UI/UIDraggableCameraNotify")]
[RequireComponent(typeof(UIDraggableCamera))]
public class UIDraggableCameraNotify : MonoBehaviour
{
    public float notifyDelay = 0.01f;
    public float momentumToSendNotify;
    public Vector2 offsetOfRange = new Vector2(2f,2f);//上下左右范围增加的相对camera的距离
    private UIDraggableCamera dragCam;
    private Camera mCam;
    private UIGrid mGrid;
    private float lastDelaySecond;
    private List<Transform> inRange = new List<Transform>();
    private List<Transform> outRange = new List<Transform>();
    bool canTrigger = true;

    void Awake()
    {
        dragCam = this.GetComponent<UIDraggableCamera>();
        mCam = this.GetComponent<Camera>();
        mGrid = dragCam.rootForBounds.GetComponent<UIGrid>();
    }

    void Update()
    {
        float magnitude = dragCam.currentMomentum.magnitude;
        if (magnitude > momentumToSendNotify)
        {
            // Momentum above the threshold re-arms the trigger and restarts the delay timer; a
            // magnitude exactly equal to the threshold does neither.
            canTrigger = true;
            lastDelaySecond = 0;
            return;
        }
        if (canTrigger && magnitude < momentumToSendNotify)
        {
            lastDelaySecond += Time.deltaTime;
            if (lastDelaySecond >= notifyDelay)
            {
                // Disarmed before the pass, so the split runs only once until the camera is
                // dragged fast enough again.
                canTrigger = false;
                Rect cameraRange = NGUIToolsEx.GetViewWorldRange(mCam,offsetOfRange);
                // Both lists are reused across passes and must be emptied before GetChildInRange
                // fills them.
                inRange.Clear(); outRange.Clear();
                NGUIToolsEx.GetChildInRange(mGrid.gameObject, cameraRange, ref inRange, ref outRange);

                int i = 0, length = inRange.Count;
                UIGridContent content;
                for (; i < length; i++)
                {
                    // Children without a UIGridContent are skipped; display true makes that
                    // component swap in its real prefab.
                    content = inRange[i].GetComponent("UIGridContent") as UIGridContent;
                    if (content)
                        content.display = true;
                }

                i = 0; length = outRange.Count;
                for (; i < length; i++)
                {
                    // Out-of-range children go back to their dummy prefab; setting display false
                    // again on one already hidden does nothing.
                    content = outRange[i].GetComponent("UIGridContent") as UIGridContent;
                    if (content)
                        content.display = false;
                }

            }
        }
    }
}

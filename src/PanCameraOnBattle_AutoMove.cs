/*
 * Adapts the pan camera to battle: the first drag step notifies the current stage battle and the
 * drag sign that panning began, and touch end or disabling notifies them that it ended. While
 * auto-move is on and a base object is set, every drag offset is replaced by a fixed-length step
 * pointing from the first touch's ground point to the current ground point. needUpdate lets only
 * one of two paths apply that step per frame: ApplyOffset during a drag clears it, and Update's
 * own step runs only when it is still set.
 */
using UnityEngine;
using Welvavex;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI;

public class PanCameraOnBattle_AutoMove : PanCamera
{
    private float totalDelayTime;
    private float delayTimeShowCircle;
    private float tempDelayTime;
    private bool needReFresh;
    private bool circleIsShowing;
    private bool startMove;
    private bool isMoving;
    bool needUpdate = true;

    protected override EPanOutType ClampOffsetPos(UnityEngine.Vector3 srcPos, ref UnityEngine.Vector3 offset)
    {
        return base.ClampOffsetPos(srcPos, ref offset);
    }

    public override void ReStart(bool setCamPosSoon = true)
    {
        // The argument is ignored and true is always passed, then the move range is set from the
        // end and begin transforms.
        base.ReStart(true);
        ClampOffsetOnBattle.GetInstance().InitMoveRange(this.endTran.position, this.beginTran.position);
    }

    public override void EnableOperation(bool flag)
    {
        base.EnableOperation(flag);
        if (!flag)
        {
            StageBattleFactory.GetCurStageBattle().PanCameraEnd();
            DragCameraSign.GetInstance().DragCameraEnd();
        }
        // Enabling operation also turns on auto-move and allows the per-frame step.
        autoMove = flag;
        needUpdate = flag;
    }

    protected override bool IsInTheDelayTime(UnityEngine.Vector3 touchPos)
    {

        // Input is never held back: the first call after ReSetDelayRec updates input once and,
        // only if the battle allows camera control, reports pan begin at the last touch's ground
        // point, and the call always returns false.
        if (!startMove)
        {
            InputMgr.GetInstance().Update();
            startMove = true;
            if (StageBattleFactory.GetCurStageBattle().EnableCameraControl())
            {
                base.ScreenPos2GroundPos(this.lastTouchPos, out this.lastGroundPos);
                StageBattleFactory.GetCurStageBattle().PanCameraBegin(this.lastGroundPos, this.lastTouchPos);
                DragCameraSign.GetInstance().DragCameraBegin(this.lastGroundPos, touchPos);
            }
        }
        return false;



    }

    protected override void ApplyOffset(Vector3 offset, Vector3 tempGrdPos) {
        UpdatePanCameraInAve(tempGrdPos, ref offset);
        ClampOffsetPos(targetCameraRootGo.transform.position, ref offset);
        base.ApplyOffset(offset, tempGrdPos);
    }

    Vector3 curSpeed = Vector3.zero;
    Vector3 curGroundPos = Vector3.zero;
    protected  override void Update()
    {
        base.Update();
        UpdatePanCameraAve();
        // Re-armed after both paths ran, so next frame either path may apply the step.
        needUpdate = true;
    }

    float offsetBuffer = 5;
    private void UpdatePanCameraInAve(Vector3 aTempGrdPos,ref Vector3 offset)
    {
        if (!autoMove)
        {
            return;
        }

        if (null == moveBaseGo)
        {
            PanCameraAveEnd();
            return;
        }

        curGroundPos = aTempGrdPos;
        offset = CalCurSpeed();

        needUpdate = false;
    }

    private void UpdatePanCameraAve()
    {
        if (!autoMove || !needUpdate)
        {
            return;
        }

        if (null == moveBaseGo)
        {
            PanCameraAveEnd();
            return;
        }
        CalCurSpeed();

        ClampOffsetPos(targetCameraRootGo.transform.position, ref curSpeed);
        // The self-driven step is applied only when its clamped squared length is greater than
        // offsetBuffer.
        if (offsetBuffer >= curSpeed.sqrMagnitude)
        {
            return;
        }
        base.ApplyOffset(curSpeed, curGroundPos);

        needUpdate = false;
    }

    private Vector3 CalCurSpeed()
    {
		Vector3 firstGroundPos = Vector3.zero;

        // A zero first touch or zero ground point counts as no drag and yields no step;
        // ReSetDelayRec zeroes curGroundPos.
        if (Vector3.zero == this.firstTouchPos || Vector3.zero == curGroundPos)
        {
            return Vector3.zero;
        }

        base.ScreenPos2GroundPos(this.firstTouchPos, out firstGroundPos );

        // Example: ground points (1,0,1) then (4,0,5) differ by (3,0,4), which normalizes to
        // (0.6,0,0.8) and becomes (0.48,0,0.64).
        Vector3 tempSpeed = (curGroundPos - firstGroundPos).normalized * 0.8f;

        curSpeed = tempSpeed;

        return tempSpeed;
    }

    bool autoMove = false;
    public void PanCameraInAve_SpeedByDisWithBaseGo(GameObject aMoveBaseGo)
    {
        // A null argument ends any running auto-move; moveBaseGo is otherwise only checked for
        // null.
        if (null == aMoveBaseGo)
        {
            if (autoMove)
            {
                PanCameraAveEnd();
            }
            return;
        }
        moveBaseGo = aMoveBaseGo;
        if (!autoMove)
        {
            autoMove = true;
        }
    }

    GameObject moveBaseGo = null;
    public void PanCameraAveEnd()
    {
        autoMove = false;
        moveBaseGo = null;
        curGroundPos = Vector3.zero;
    }

    protected override void OnTouchEnd(Vector3 deltaTouch, float deltaTime)
    {

        StageBattleFactory.GetCurStageBattle().PanCameraEnd();
        DragCameraSign.GetInstance().DragCameraEnd();
    }

    protected override void ReSetDelayRec()
    {
        startMove = false;
        curGroundPos = Vector3.zero;
    }
}

using System;
using UnityEngine;
using Welvavex;
using Welvavex.Logic.Stage;

/// <summary>
/// Base of the cameras the player moves by touch (PanCamera, ScaleCamera). It sits on the
/// camera root: targetCameraRootGo is what moves, targetCamera what looks. Each applied offset
/// is reported through onMoveCameraCb; a clamp of type eAwl keeps the root inside the pyramid
/// set by InitClampOffset. Cameras that keep isCallBackEvent get the input manager's actions in
/// InputCallBack.
/// </summary>
public class OperableCamera : MonoBehaviour
{
    public static event StageBattle.OnMoveCameraCb onMoveCameraCb;

    public GameObject targetCameraRootGo = null;
    protected Camera targetCamera = null;

    protected ClampOffset clamp = new ClampOffset();
    protected EClampOffsetType clampType = EClampOffsetType.eNone;

    protected bool isCallBackEvent = true;
    protected bool operationEnable = true;

    private InputActionListener inputListener = null;

    protected virtual void Awake()
    {
        FindTargets();
    }

    protected virtual void Start()
    {
        if (isCallBackEvent && null == inputListener)
        {
            inputListener = new InputActionListener();
            inputListener.active = true;
            inputListener.prior = 1;
            inputListener.callBack = OnInputAction;
            InputMgr.GetInstance().ActionMgr.RegisterListener(inputListener);
        }
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDestroy()
    {
        if (null != inputListener)
        {
            InputMgr.GetInstance().ActionMgr.UnRegisterListener(inputListener);
            inputListener = null;
        }
    }

    public virtual void ReStart(Boolean setCamPosSoon = true)
    {
        FindTargets();
    }

    public virtual void EnableOperation(bool flag)
    {
        operationEnable = flag;
    }

    public void SetClampType(EClampOffsetType cType)
    {
        clampType = cType;
    }

    public void InitClampOffset(GameObject top, GameObject leftTop, GameObject leftBottom, GameObject rightTop, GameObject rightBottom)
    {
        clamp.top = top;
        clamp.leftTop = leftTop;
        clamp.leftBottom = leftBottom;
        clamp.rightTop = rightTop;
        clamp.rightBottom = rightBottom;
        clamp.initClampOffset();
    }

    protected virtual void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
    {
        if (null != onMoveCameraCb)
        {
            onMoveCameraCb(targetCameraRootGo);
        }
    }

    protected virtual void InputCallBack(InputAction inAct)
    {
    }

    /// <summary>
    /// The point of the walkable ground under a screen point; false (and zero) when the ray
    /// hits no ground.
    /// </summary>
    protected bool ScreenPos2GroundPos(Vector2 screenPos, out Vector3 groundPos)
    {
        groundPos = Vector3.zero;
        if (null == targetCamera)
        {
            return false;
        }
        RaycastHit hit;
        int layerMask = 1 << LayerMask.NameToLayer("Walkable");
        Ray ray = targetCamera.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0));
        if (!Physics.Raycast(ray, out hit, 10000.0f, layerMask))
        {
            return false;
        }
        groundPos = hit.point;
        return true;
    }

    protected bool ScreenPos2GroundPos(Vector3 screenPos, out Vector3 groundPos)
    {
        return ScreenPos2GroundPos(new Vector2(screenPos.x, screenPos.y), out groundPos);
    }

    private void FindTargets()
    {
        if (null == targetCameraRootGo)
        {
            targetCameraRootGo = gameObject;
        }
        if (null == targetCamera)
        {
            targetCamera = GetComponentInChildren(typeof(Camera)) as Camera;
        }
    }

    private void OnInputAction(InputAction inAct)
    {
        if (operationEnable && enabled)
        {
            InputCallBack(inAct);
        }
    }
}

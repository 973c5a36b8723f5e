using UnityEngine;

/// <summary>
/// The battle camera's director, on the camera root beside its SplineController. It glides
/// the root along short spline paths to a given pose (LookAtOtherAndMoveGO), keeps it on the
/// legion at the centre of the fight (ePanWithCenter), follows a moving pose
/// (eFollowTargetMove), and closes up on a target and back to the pose recorded before.
/// The centre pose looks down at centerCameraxR degrees from centerCameraH above the centre,
/// turned by centerCamerayR plus centerCamerayR_2.
/// </summary>
public class FollowTargetCamera : MonoBehaviour
{
    public delegate void OnCloseUpEnd(string endKey);

    public float centerCameraH = 40f;
    public float centerCameraxR = 45f;
    public float centerCamerayR = 0f;
    public float centerCamerayR_2 = 0f;

    /// <summary>
    /// Distance from a close-up target at scale 1.
    /// </summary>
    public float closeUpDistance = 15f;
    /// <summary>
    /// How fast the root closes in on the centre pose (share of the way per second).
    /// </summary>
    public float centerFollowSpeed = 5f;

    private ECameraMoveState moveState = ECameraMoveState.eNone;
    private GameObject centerGo = null;
    private GameObject followTargetGo = null;
    private Vector3 followOffset = Vector3.zero;

    private GameObject[] moveCenterGos = new GameObject[2];
    private GameObject beginGo = null;
    private GameObject tempCameraGo = null;
    private bool tempRecorded = false;
    private GameObject closeUpGo = null;

    private SplineController splineController = null;
    private OnCloseUpEnd pendingCloseUpCb = null;
    private string pendingEndKey = string.Empty;

    void Awake()
    {
        GetSplineController();
    }

    void OnDestroy()
    {
        for (int i = 0; i < moveCenterGos.Length; i++)
        {
            DestroyHelper(moveCenterGos[i]);
        }
        DestroyHelper(beginGo);
        DestroyHelper(tempCameraGo);
        DestroyHelper(closeUpGo);
    }

    void LateUpdate()
    {
        if (null != centerGo)
        {
            PlaceAtCenterPose(GetHelper(0), centerGo.transform.position);
        }

        switch (moveState)
        {
            case ECameraMoveState.ePanWithCenter:
                if (null != centerGo && !GetSplineController().IsMoving())
                {
                    Transform dest = moveCenterGos[0].transform;
                    float t = Mathf.Clamp01(centerFollowSpeed * Time.deltaTime);
                    transform.position = Vector3.Lerp(transform.position, dest.position, t);
                    transform.rotation = Quaternion.Slerp(transform.rotation, dest.rotation, t);
                }
                break;
            case ECameraMoveState.eFollowTargetMove:
                if (null != followTargetGo)
                {
                    transform.position = followTargetGo.transform.position + followOffset;
                }
                break;
        }
    }

    public void ChangeCameraMoveState(ECameraMoveState aState)
    {
        moveState = aState;
    }

    public void ReSet()
    {
        centerGo = null;
        followTargetGo = null;
        moveState = ECameraMoveState.eNone;
        GetSplineController().EndTempLocusFollow();
    }

    public void ReSetPanWithCenterGO()
    {
        centerGo = null;
        if (moveState == ECameraMoveState.ePanWithCenter)
        {
            moveState = ECameraMoveState.eNone;
        }
    }

    public bool MoveWithCenterGo(GameObject aCenterGo)
    {
        if (null == aCenterGo)
        {
            return false;
        }
        centerGo = aCenterGo;
        return true;
    }

    public void UpdateCenterGo(GameObject aCenterGo)
    {
        if (null != aCenterGo)
        {
            centerGo = aCenterGo;
        }
    }

    /// <summary>
    /// A helper object at the camera pose for looking at go; index picks one of the helpers.
    /// </summary>
    public GameObject GetMoveCenterGo(GameObject go, int index = 0)
    {
        return GetMoveCenterGo(go.transform.position, index);
    }

    public GameObject GetMoveCenterGo(Vector3 centerPos, int index = 0)
    {
        GameObject helper = GetHelper(index);
        PlaceAtCenterPose(helper, centerPos);
        return helper;
    }

    public void MoveToPosImme(Vector3 pos)
    {
        transform.position = pos;
    }

    public void FollowMoveTarget(GameObject target)
    {
        followTargetGo = target;
        followOffset = (null == target) ? Vector3.zero : transform.position - target.transform.position;
    }

    public void RecordTempCameraGo()
    {
        tempCameraGo = CopyPose(tempCameraGo, "TempCameraGo");
        tempRecorded = true;
    }

    /// <summary>
    /// Glides the camera root from where it is to moveTargetGo over duration seconds, facing
    /// viewTargetGo on the way when lookAtViewTarget. A running glide is cut off when
    /// interruptCur, else this one waits for it. With followMove the root keeps following the
    /// target afterwards.
    /// </summary>
    public void LookAtOtherAndMoveGO(GameObject moveTargetGo, GameObject viewTargetGo, bool lookAtViewTarget, bool interruptCur, bool followMove = false, float duration = 1f, SplineController.OnLocusEnd onLocusEndCb = null, bool useUnityTime = false, bool setPosImme = true)
    {
        if (null == moveTargetGo)
        {
            return;
        }
        SplineController sc = GetSplineController();
        beginGo = CopyPose(beginGo, "CameraBeginGo");
        sc.setPosImme = setPosImme;
        sc.TempFollowSpline(beginGo, viewTargetGo, moveTargetGo, interruptCur, string.Empty, lookAtViewTarget, duration, followMove, onLocusEndCb, useUnityTime);
    }

    public void MoveWithLocusCamera(string key, bool startImme, int forward)
    {
        GetSplineController().FollowSpline(key, startImme, forward);
    }

    /// <summary>
    /// Records the pose to come back to (unless one is recorded and this is no new close-up),
    /// then glides to scale * closeUpDistance from targetGo, looking at it, in front of it when
    /// faceToface; onCloseUpEnd gets endKey when there.
    /// </summary>
    public void CloseUp(GameObject targetGo, OnCloseUpEnd onCloseUpEnd = null, string endKey = "", float duration = 1f, float scale = 0.8f, bool newCloseUp = false, bool faceToface = false)
    {
        if (null == targetGo)
        {
            return;
        }
        if (!tempRecorded || newCloseUp)
        {
            RecordTempCameraGo();
        }

        Vector3 targetPos = targetGo.transform.position;
        Vector3 dir = faceToface ? targetGo.transform.forward : (transform.position - targetPos);
        if (dir.sqrMagnitude < 0.0001f)
        {
            dir = -transform.forward;
        }
        dir.Normalize();

        if (null == closeUpGo)
        {
            closeUpGo = new GameObject("CloseUpGo");
        }
        closeUpGo.transform.position = targetPos + dir * closeUpDistance * scale;
        closeUpGo.transform.rotation = Quaternion.LookRotation(targetPos - closeUpGo.transform.position);

        StartCloseMove(closeUpGo, targetGo, duration, onCloseUpEnd, endKey, false);
    }

    /// <summary>
    /// Glides back to the pose recorded before the close-up; without one the callback comes at
    /// once.
    /// </summary>
    public void CloseUpBack(float duration, OnCloseUpEnd onCloseUpEnd = null, string endKey = "", bool useUnityTime = false)
    {
        if (!tempRecorded || null == tempCameraGo)
        {
            if (null != onCloseUpEnd)
            {
                onCloseUpEnd(endKey);
            }
            return;
        }
        tempRecorded = false;
        StartCloseMove(tempCameraGo, null, duration, onCloseUpEnd, endKey, useUnityTime);
    }

    private void StartCloseMove(GameObject dest, GameObject lookAtGo, float duration, OnCloseUpEnd cb, string endKey, bool useUnityTime)
    {
        SplineController sc = GetSplineController();
        sc.DetachOnLocusEnd(OnCloseMoveEnd);
        pendingCloseUpCb = cb;
        pendingEndKey = endKey;
        LookAtOtherAndMoveGO(dest, lookAtGo, null != lookAtGo, true, false, duration, OnCloseMoveEnd, useUnityTime, true);
    }

    private void OnCloseMoveEnd(SplineController sc)
    {
        sc.DetachOnLocusEnd(OnCloseMoveEnd);
        OnCloseUpEnd cb = pendingCloseUpCb;
        pendingCloseUpCb = null;
        if (null != cb)
        {
            cb(pendingEndKey);
        }
    }

    private SplineController GetSplineController()
    {
        if (null == splineController)
        {
            if (null == GetComponent(typeof(SplineInterpolator)))
            {
                gameObject.AddComponent(typeof(SplineInterpolator));
            }
            splineController = GetComponent(typeof(SplineController)) as SplineController;
            if (null == splineController)
            {
                splineController = gameObject.AddComponent(typeof(SplineController)) as SplineController;
            }
        }
        return splineController;
    }

    private GameObject GetHelper(int index)
    {
        if (index < 0 || index >= moveCenterGos.Length)
        {
            index = 0;
        }
        if (null == moveCenterGos[index])
        {
            moveCenterGos[index] = new GameObject("MoveCenterGo" + index);
        }
        return moveCenterGos[index];
    }

    private void PlaceAtCenterPose(GameObject helper, Vector3 centerPos)
    {
        Quaternion rot = Quaternion.Euler(centerCameraxR, centerCamerayR + centerCamerayR_2, 0f);
        float dist = centerCameraH / Mathf.Max(Mathf.Sin(centerCameraxR * Mathf.Deg2Rad), 0.1f);
        helper.transform.rotation = rot;
        helper.transform.position = centerPos - rot * Vector3.forward * dist;
    }

    private GameObject CopyPose(GameObject go, string name)
    {
        if (null == go)
        {
            go = new GameObject(name);
        }
        go.transform.position = transform.position;
        go.transform.rotation = transform.rotation;
        return go;
    }

    private void DestroyHelper(GameObject go)
    {
        if (null != go)
        {
            Object.Destroy(go);
        }
    }
}

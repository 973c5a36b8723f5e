using UnityEngine;
using Welvavex;

/// <summary>
/// The logic's hook on the camera root: drives the input manager each frame, switches the
/// root's camera components on and off by name, and moves the camera root to a given pose.
/// </summary>
public class LogicMonoHandler : MonoBehaviour
{
    private static LogicMonoHandler instance = null;

    /// <summary>
    /// Seconds a smooth MoveCamera takes.
    /// </summary>
    public float moveTime = 0.3f;

    private Transform moveTarget = null;
    private Vector3 moveFromPos;
    private Quaternion moveFromRot;
    private float moveElapsed = 0f;

    public static LogicMonoHandler GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void Update()
    {
        InputMgr.GetInstance().Update();

        if (null != moveTarget)
        {
            moveElapsed += Time.deltaTime;
            float t = moveTime <= 0f ? 1f : Mathf.Clamp01(moveElapsed / moveTime);
            transform.position = Vector3.Lerp(moveFromPos, moveTarget.position, t);
            transform.rotation = Quaternion.Slerp(moveFromRot, moveTarget.rotation, t);
            if (t >= 1f)
            {
                moveTarget = null;
            }
        }
    }

    public void EnableComponent(string compName, bool flag)
    {
        Behaviour comp = GetComponent(compName) as Behaviour;
        if (null != comp)
        {
            comp.enabled = flag;
        }
    }

    public void MoveCamera(Transform target, bool smooth = true)
    {
        if (null == target)
        {
            return;
        }
        if (!smooth)
        {
            moveTarget = null;
            transform.position = target.position;
            transform.rotation = target.rotation;
            return;
        }
        moveTarget = target;
        moveFromPos = transform.position;
        moveFromRot = transform.rotation;
        moveElapsed = 0f;
    }
}

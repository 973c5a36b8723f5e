/*
 * Scales a guiding arrow by its parent's horizontal distance from the main camera, with both
 * points measured at the camera's height. UpdateScale recomputes only when the squared distance
 * has changed since the last frame.
 */
using Welvavex.Base.Util;
using UnityEngine;

/// <summary>
/// Guiding arrow 箭头指示外形大小
/// </summary>
public class PointerSize : MonoBehaviour
{
    public float constBase = 0;
    private float fCur = 0;
    public float scaleFactor = 1.3f;
    public float constScale = 0.002f;
    private Vector3 recScaleVec = Vector3.zero;
    private Transform mainCameraTran;
    private Transform mCacheTran;
    private float recPosDis2 = 0.0f; //将y值归一的摄像机和箭头的坐标，计算后的距离值

    void Start()
    {
        mCacheTran = transform;
        mainCameraTran = Camera.mainCamera.transform;
        recScaleVec = mCacheTran.localScale;
        CalculateScale();
    }

    void Update()
    {
        UpdateScale();
    }

    // 解决2次显示问题
    void Enable()
    {
        CalculateScale();
    }

    private void UpdateScale()
    {
        Vector3 posParent = mCacheTran.parent.position;
        posParent.y = mainCameraTran.position.y;
        float dis2 = (mainCameraTran.position - posParent).sqrMagnitude;
        if(dis2 == recPosDis2)
        {
            return;
        }
        recPosDis2 = dis2;
        CalculateScale();
    }

    /// <summary>
    /// scale is distance * constScale * scaleFactor + constBase. At distance 500 with the defaults,
    /// 500 * 0.002 * 1.3 + 0 = 1.3, so x and y become 1.3 times the scale recorded at Start, and z
    /// stays 1.
    /// </summary>
    private void CalculateScale()
    {
        Vector3 posParent = mCacheTran.parent.position;
        posParent.y = mainCameraTran.position.y;
        float dis = (mainCameraTran.position - posParent).magnitude;
        dis *= constScale;
        // 箭头缩放系数
        float scale = dis * scaleFactor + constBase;
        mCacheTran.localScale = new Vector3(recScaleVec.x * scale,
                            recScaleVec.y * scale, 1);
    }
}

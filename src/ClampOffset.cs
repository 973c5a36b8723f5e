/*
 * Keeps an offset on the positive side of four planes, each through the top object and two
 * neighbouring corners. initClampOffset must run before Update, which clamps the offset against
 * every plane in turn and zeroes it when all four report contact.
 */
using UnityEngine;

public class ClampOffset
{
    public GameObject top;

    public GameObject leftTop;
    public GameObject leftBottom;

    public GameObject rightTop;
    public GameObject rightBottom;

    public float minY = 20f;

    /// <summary>
    /// When set, a clamped offset keeps its direction and is cut to the plane; otherwise it is
    /// projected onto the plane.
    /// </summary>
    public bool ignoreY;

    private Vector3 n1, n2, n3, n4;
    private Vector3 topPos;
    private Vector3 ltt, lbt, rtt, rbt;
    private float d1, d2, d3, d4;
    public void initClampOffset()
    {
        initNormal();
    }

    private void initNormal()
    {
        topPos = top.transform.position;
        ltt = topPos - leftTop.transform.position;
        lbt = topPos - leftBottom.transform.position;
        rtt = topPos - rightTop.transform.position;
        rbt = topPos - rightBottom.transform.position;

        // Each normal's side depends on the winding of the two corners relative to the top.
        n1 = Vector3.Cross(lbt, -ltt).normalized;
        n2 = Vector3.Cross(ltt, -rtt).normalized;
        n3 = Vector3.Cross(rtt, -rbt).normalized;
        n4 = Vector3.Cross(rbt, -lbt).normalized;

        d1 = Vector3.Dot(topPos, n1);
        d2 = Vector3.Dot(topPos, n2);
        d3 = Vector3.Dot(topPos, n3);
        d4 = Vector3.Dot(topPos, n4);
    }

    public void Update(ref Vector3 offset, Vector3 tranPos)
    {
        bool g1 = CalmPos(ref offset, tranPos, n1, d1);
        bool g2 = CalmPos(ref offset, tranPos, n3, d3);
        bool g3 = CalmPos(ref offset, tranPos, n2, d2);
        bool g4 = CalmPos(ref offset, tranPos, n4, d4);
        if (g1 && g2 && g3 && g4) {
            offset = Vector3.zero;
        }
    }

    /// <summary>
    /// Example: normal (0,0,1), dx 5, srcPos zero and offset (0,0,2) give outOffset (0,0,-3), so
    /// offset becomes (0,0,5); true means clamped or exactly on the plane.
    /// </summary>
    private bool CalmPos(ref Vector3 offset, Vector3 srcPos, Vector3 normal, float dx)
    {
        // A zero offset counts as not clamped.
        if (Vector3.zero == offset) {
            return false;
        }

        Vector3 pos = srcPos + offset;
        Vector3 p = pos + (dx - Vector3.Dot(pos, normal)) * normal;
        Vector3 outOffset = pos - p;
        if (outOffset == Vector3.zero) {
            return true;
        }
        if (Vector3.Dot(normal, outOffset) < 0f) {
            if (this.ignoreY) {
                offset = offset.normalized;
                float offsetLen = IntersectionPoint(srcPos, ref offset, normal, dx);
                offset = offset * offsetLen;
            }
            else {
                pos = p;
                offset = pos - srcPos;
            }
            return true;
        }
        return false;
    }

    private float IntersectionPoint(Vector3 srcPos, ref Vector3 forward, Vector3 normal, float dx)
    {
        //法线方向的长度
        float nowD = Vector3.Dot(srcPos, normal);
        // Equals compares exactly, so only a source lying precisely on the plane falls through.
        if (!Equals(nowD, dx)) {
            //这是转换为点与面在射线上的交点
            return (dx - nowD) / Vector3.Dot(forward, normal);
        }

        //平行
        normal.y = 0;
        // cos(pi/2 - acos(x)) equals sqrt(1 - x*x) for the dot product x.
        float oneDs = Mathf.Cos(Mathf.PI / 2 - Mathf.Acos(Vector3.Dot(forward, -normal)));
        forward = forward + normal;
        return oneDs;
    }
}

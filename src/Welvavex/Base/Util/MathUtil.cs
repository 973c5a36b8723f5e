using UnityEngine;

namespace Welvavex.Base.Util
{
    /// <summary>
    /// Maths helpers of the battle and the map screens. Directions and quadrants are taken on the
    /// ground plane (x, z); the ground is the plane y = 0.
    /// </summary>
    public class MathUtil
    {
        public static readonly Vector3 Vector3zero = Vector3.zero;

        /// <summary>
        /// A quarter turn about the up axis.
        /// </summary>
        public static readonly Quaternion RightAngleQua = Quaternion.AngleAxis(90.0f, Vector3.up);

        /// <summary>
        /// OneDivIndex[i] is 1 / i, so an average is a multiply; entry 0 is 0, so an empty sum stays zero.
        /// </summary>
        public static readonly float[] OneDivIndex = BuildOneDivIndex(256);

        private const float FLOAT_EPSILON = 0.000001f;

        private static float[] BuildOneDivIndex(int count)
        {
            float[] table = new float[count];
            for (int i = 1; i < count; ++i)
            {
                table[i] = 1.0f / i;
            }
            return table;
        }

        public static bool FloatEqual(float a, float b)
        {
            return Mathf.Abs(a - b) < FLOAT_EPSILON;
        }

        /// <summary>
        /// Arc cosine in radians; a value pushed past -1..1 by rounding is taken as -1 or 1.
        /// </summary>
        public static float ACos(float value)
        {
            return Mathf.Acos(Mathf.Clamp(value, -1.0f, 1.0f));
        }

        public static float GetUnityTime()
        {
            return UnityEngine.Time.time;
        }

        /// <summary>
        /// Rounds value up to the given number of significant digits, stores it back and returns it
        /// (12345 with 2 digits gives 13000).
        /// </summary>
        public static int RoundUp(ref int value, int digits)
        {
            int unit = 1;
            for (int rest = System.Math.Abs(value); rest >= 10; rest /= 10)
            {
                unit *= 10;
            }
            for (int i = 1; i < digits && unit > 1; ++i)
            {
                unit /= 10;
            }
            if (value > 0 && value % unit != 0)
            {
                value = (value / unit + 1) * unit;
            }
            return value;
        }

        /// <summary>
        /// Rotates v by angle degrees about axis.
        /// </summary>
        public static void RotateAroundLocal(ref Vector3 v, Vector3 axis, float angle)
        {
            v = Quaternion.AngleAxis(angle, axis) * v;
        }

        /// <summary>
        /// Snaps the yaw (y) of the euler angles to the nearest quarter turn.
        /// </summary>
        public static void GetNearRotate(ref Vector3 angle)
        {
            angle.y = Mathf.Repeat(Mathf.Round(angle.y / 90.0f) * 90.0f, 360.0f);
        }

        /// <summary>
        /// The quarter of the ground a direction points into: 1 toward +z, 2 toward -x, 3 toward -z,
        /// 4 toward +x (counterclockwise seen from above), each 90 degrees wide.
        /// </summary>
        public static void GetNearRotate(Vector3 dir, out int index)
        {
            float deg = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
            int quarter = (int)Mathf.Round((deg - 90.0f) / 90.0f);
            index = ((quarter % 4) + 4) % 4 + 1;
        }

        /// <summary>
        /// Where the ground segments a-b and c-d cross: the quadrant of the crossing point, 1 (+x +z),
        /// 2 (-x +z), 3 (-x -z) or 4 (+x -z); -1 when they do not cross.
        /// </summary>
        public static int Intersect2(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
        {
            float rx = b.x - a.x, rz = b.z - a.z;
            float sx = d.x - c.x, sz = d.z - c.z;
            float denom = rx * sz - rz * sx;
            if (FloatEqual(denom, 0.0f))
            {
                return -1;
            }
            float qx = c.x - a.x, qz = c.z - a.z;
            float t = (qx * sz - qz * sx) / denom;
            float u = (qx * rz - qz * rx) / denom;
            if (t < 0.0f || t > 1.0f || u < 0.0f || u > 1.0f)
            {
                return -1;
            }
            float px = a.x + t * rx;
            float pz = a.z + t * rz;
            if (px >= 0.0f)
            {
                return pz >= 0.0f ? 1 : 4;
            }
            return pz >= 0.0f ? 2 : 3;
        }

        /// <summary>
        /// A screen position (origin bottom left) as a position relative to the screen centre.
        /// </summary>
        public static Vector3 LeftBottomToCenter(Vector3 screenPos, float width, float height)
        {
            return new Vector3(screenPos.x - width * 0.5f, screenPos.y - height * 0.5f, screenPos.z);
        }

        public static bool PointInRect(Vector3 point, Rect rect)
        {
            return rect.Contains(new Vector2(point.x, point.y));
        }

        /// <summary>
        /// The ground point (y = 0) under a screen position, seen through the main camera. False, and
        /// the zero vector, when the ray does not reach the ground.
        /// </summary>
        public static bool ScreenPos2GroundPos(Vector3 screenPos, out Vector3 groundPos)
        {
            groundPos = Vector3.zero;
            Camera cam = Camera.main;
            if (cam == null)
            {
                return false;
            }
            Ray ray = cam.ScreenPointToRay(screenPos);
            Plane ground = new Plane(Vector3.up, Vector3.zero);
            float enter;
            if (!ground.Raycast(ray, out enter))
            {
                return false;
            }
            groundPos = ray.GetPoint(enter);
            return true;
        }

        public static bool ScreenPos2GroundPos(Vector2 screenPos, out Vector3 groundPos)
        {
            return ScreenPos2GroundPos(new Vector3(screenPos.x, screenPos.y, 0.0f), out groundPos);
        }

        /// <summary>
        /// The object whose collider the camera ray through a screen position hits first, or null.
        /// </summary>
        public static GameObject selectObjBy3dWord(Vector2 screenPos, Camera cam)
        {
            if (cam == null)
            {
                return null;
            }
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0.0f)), out hit))
            {
                return hit.collider.gameObject;
            }
            return null;
        }
    }
}

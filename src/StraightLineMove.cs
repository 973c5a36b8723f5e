using UnityEngine;

/// <summary>
/// A straight flight at even speed.
/// </summary>
public class StraightLineMove : CalculateMove
{
    protected override Vector3 GetPos(float progress)
    {
        return Vector3.Lerp(srcPos, desPos, progress);
    }
}

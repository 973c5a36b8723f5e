using UnityEngine;

/// <summary>
/// An arched flight: the straight line lifted by a parabola that peaks halfway at a height of
/// heightRate times the flight distance.
/// </summary>
public class ParabolaMove : CalculateMove
{
    public float heightRate = 0.25f;

    protected override Vector3 GetPos(float progress)
    {
        Vector3 pos = Vector3.Lerp(srcPos, desPos, progress);
        float height = Vector3.Distance(srcPos, desPos) * heightRate;
        pos.y += 4.0f * height * progress * (1.0f - progress);
        return pos;
    }
}

using UnityEngine;

/// <summary>
/// Set on a battle frame's layer: how long (seconds) its animations wait before they start, and
/// the colours of the goal text when attacking or defending.
/// </summary>
public class TimeDelay : MonoBehaviour
{
    public float timeDelay = 0f;
    public Color offenseColor = Color.red;
    public Color defenseColor = Color.green;
}

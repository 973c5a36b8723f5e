using UnityEngine;

/// <summary>
/// Remembers the object last made under this one, so the next one can replace it.
/// </summary>
public class GoRecord : MonoBehaviour
{
    public GameObject goRecord;
}

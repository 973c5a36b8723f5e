/*
 * Adds Y to the object's local y position each time AdjustY is called.
 */
using UnityEngine;

public class AdjustYMonoHandler : MonoBehaviour {

    public int Y;

    public void AdjustY()
    {
        // Repeated calls add up; x and z stay the same.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + Y, gameObject.transform.localPosition.z);
    }
}

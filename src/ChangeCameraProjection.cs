/*
 * Each click switches Camera.main between orthographic and perspective and writes the new mode
 * into the first child UILabel.
 */
using UnityEngine;

public class ChangeCameraProjection : MonoBehaviour
{
    void OnClick()
    {
        if (Camera.main.orthographic)
        {
            Camera.main.orthographic = false;
            this.GetComponentInChildren<UILabel>().text = "Perspective";
        }
        else
        {
            Camera.main.orthographic = true;
            this.GetComponentInChildren<UILabel>().text = "Orthographic";
        }
    }
}

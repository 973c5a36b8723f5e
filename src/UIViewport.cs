using UnityEngine;
 
/// <summary>
/// Viewport-based camera helper is useful for resolution-independent backgrounds. The camera using this script will be made to always cover the specified area.
/// </summary>
 
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

    private Camera mCam;
 
    void Start ()
    {
        // Falls back to the main camera when no source camera is assigned.
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }
 
    void LateUpdate ()
    {
		if (topLeft != null && bottomRight != null)
		{
	        Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
	        Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
	 
	        Rect rect = new Rect();
	 
	        rect.x = tl.x / Screen.width;
	        // Screen y grows upward, so the bottom-right point gives the lower edge; e.g. tl.y 600
	        // and br.y 200 on an 800-pixel-high screen give y 0.25 and height 0.5.
	        rect.y = br.y / Screen.height;
	        rect.width = (br.x - tl.x) / Screen.width;
	        rect.height = (tl.y - br.y) / Screen.height;
	 
	        // Size follows the covered height fraction: fullSize 1 with height 0.5 gives 0.5.
	        float size = fullSize * rect.height;
	 
	        if (rect != mCam.rect) mCam.rect = rect;
	        if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
    }
}

/*
 * Once at start, negates the object's local x or y scale when a square of half-size radius around
 * its position would need shifting to fit inside the camera's visible world rectangle.
 */
using UnityEngine;

public class AutoFlipOnScreenBorder : MonoBehaviour
{
	public float radius = 0.2f;

	private Vector3 orignScale = Vector3.one;

	void Awake () 
	{
		orignScale = transform.localScale;
	}

	void Start () 
	{
		Calc();
	}
	
	void Update () 
	{
	}

	private void Calc()
	{
		Rect viewBox = NGUIToolsEx.GetViewWorldRange(UICamera.mainCamera, Vector2.zero);

		Vector2 minV = new Vector2(viewBox.xMin, viewBox.yMin);

		Vector2 maxV = new Vector2(viewBox.xMax, viewBox.yMax);

		Vector2 mySelfMinV = new Vector2(transform.position.x-radius,transform.position.y-radius);

		Vector2 mySelfMaxV = new Vector2(transform.position.x+radius,transform.position.y+radius);

		Vector2 rngVal = NGUIMath.ConstrainRect(mySelfMinV, mySelfMaxV,minV,maxV);

		// Starts from the scale saved in Awake, so an offset of (-0.1, 0) on a scale of (1, 1, 1)
		// gives (-1, 1, 1).
		Vector3 scale = orignScale;

		Flip(rngVal.x < 0, ref scale.x);

		Flip(rngVal.y > 0, ref scale.y);

		transform.localScale = scale;
	}

	private void Flip(bool yesFlip, ref float val)
	{
		if (!yesFlip)
		{
			return;
		}
		val = -1 * val;
	}
}

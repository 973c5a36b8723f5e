/*
 * Helpers that turn a camera's visible area into a world-space rectangle and sort a parent's
 * direct children by whether their world positions fall inside such a rectangle.
 */
using System.Collections.Generic;
using Welvavex.Base.Util;
using UnityEngine;

public static class NGUIToolsEx
{
	//返回超出和未超出视野的子部件
	public static void GetChildInRange(GameObject parent, Rect range, ref List<Transform> inRange, ref List<Transform> outRange)
	{
		// Only direct children are tested, and results are appended to the caller's lists without
		// clearing them first.
		for (int i = 0, imax = parent.transform.GetChildCount(); i < imax; ++i)
		{
			Transform t = parent.transform.GetChild(i);
			if (!MathUtil.PointInRect(t.position, range))
			{
				outRange.Add(t);
				continue;
			}
			
			inRange.Add(t);
		}
	}
	
	public static Rect GetViewWorldRange(Camera cam, Vector2 offsetOfRange)
	{
		var range = new Rect();
		// The camera rect is in viewport fractions, so scaling by screen size gives the pixel
		// corners of the camera's area.
		var minScreen = new Vector3(cam.rect.xMin * Screen.width, cam.rect.yMin * Screen.height, 0);
		var maxScreen = new Vector3(cam.rect.xMax * Screen.width, cam.rect.yMax * Screen.height, 0);
		
		var minWorld = cam.ScreenToWorldPoint(minScreen);
		var maxWorld = cam.ScreenToWorldPoint(maxScreen);
		
		// The offset widens each side, so a zero offset returns exactly the visible area.
		minWorld.x -= offsetOfRange.x;
		minWorld.y -= offsetOfRange.y;
		maxWorld.x += offsetOfRange.x;
		maxWorld.y += offsetOfRange.y;
		
		range.xMin = minWorld.x;
		range.yMin = minWorld.y;
		range.xMax = maxWorld.x;
		range.yMax = maxWorld.y;
		
		return range;
	}
}

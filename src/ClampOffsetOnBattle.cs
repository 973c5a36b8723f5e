/*
 * Holds one shared battle movement box, given by two opposite corners, and precomputes each side's
 * plane offset against an inward-facing normal. SetPos shifts a transform by an offset. ClampPos
 * moves a point along a direction onto one of these planes, then keeps its height within the box.
 */
using UnityEngine;
public class ClampOffsetOnBattle
{
	private ClampOffsetOnBattle(){}
	static ClampOffsetOnBattle instance = null;
	float dLeft;
	float dRight;
	float dForward;
	float dBack;
	Vector3 nLeft = Vector3.right;
	Vector3 nRight = Vector3.left;
	Vector3 nForward = Vector3.back;
	Vector3 nBack = Vector3.forward;
	Vector3 leftForwardBottom = Vector3.zero;
	Vector3 rightBackTop = Vector3.zero;

	public void InitMoveRange(Vector3 _leftForwardBottom,Vector3 _rightBackTop)
	{
		leftForwardBottom = _leftForwardBottom;
		rightBackTop = _rightBackTop;

		// Each value is the corner's distance along that side's inward normal, so corners (-5,0,3)
		// and (5,2,9) give dLeft -5, dForward -3, dBack 9 and dRight -5.
		dLeft = Vector3.Dot(_leftForwardBottom,nLeft);
		dBack = Vector3.Dot(_rightBackTop,nBack);
		dForward = Vector3.Dot(_leftForwardBottom,nForward);
		dRight = Vector3.Dot(_rightBackTop,nRight);
	}
	
	public void SetPos(Transform srcTran, Vector3 offset)
	{
		srcTran.position += offset;
	}

	Vector3 realPos = Vector3.zero;
	void ClampPos(Vector3 normal,Vector3 forward,ref Vector3 srcPos,float dx)
	{
		if (Vector3.zero == realPos)
		{
			realPos = srcPos;
		}
		float dt = Vector3.Dot(forward,normal);
		if (dt<0)
		{
			forward.x = -forward.x;
		}
		// Solves normal·(srcPos + forward·t) = dx for t, which places srcPos on the plane.
		float distance = (dx - Vector3.Dot(srcPos,normal)) / Vector3.Dot(forward,normal);
		srcPos = srcPos + forward*distance;
		Debug.LogError("len:" + distance);
		if (srcPos.y < leftForwardBottom.y)
		{
			srcPos.y = leftForwardBottom.y;
		}
		if (srcPos.y > rightBackTop.y)
		{
			srcPos.y = rightBackTop.y;
		}
	}

	static public ClampOffsetOnBattle GetInstance()
	{
		if (instance == null)
		{
			instance = new ClampOffsetOnBattle();
		}
		return instance;
	}
}

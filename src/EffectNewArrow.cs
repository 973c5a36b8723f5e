/*
 * Places and turns an arrow object between two ground points. SetBlockInfo moves it to the
 * midpoint of beginPos and endPos. It sets its yaw from the angle between the half-segment
 * direction and the src-to-des direction, then applies a 90-degree roll about z. It does nothing
 * until Start has cached the game object.
 */
using UnityEngine;

/// <summary>
/// Effect arrow.
/// 
/// description :
//    Yellow Effect
/// 
/// </summary>
public class EffectNewArrow : MonoBehaviour
{   
	private GameObject thisGo;
	private Quaternion thisRotation;

	public float width = 1.0f;
	public float thick = 0.2f;

	// scale
	private Vector3	thisScale = Vector3.zero;


	private void Start()
	{  
		thisGo = this.gameObject;
		thisRotation = thisGo.transform.localRotation;
		thisScale = this.transform.localScale;
	}

	public void SetBlockInfo(Vector3 beginPos,
	                                Vector3 endPos,
	                                Vector3 srcPos,
	                                Vector3 desPos,
	                                float xScale,
	                                float yScale,
	                                float zScale)
	{
		if (null != thisGo) 
		{
			Vector3 groundPos = (beginPos + endPos) * 0.5f;
            thisGo.transform.position = groundPos;
			
			if (yScale <= 0.5f){
				yScale = 0.5f;
			}
			
			Vector3 cul = (endPos - groundPos).normalized;
			Vector3 nor = (desPos - srcPos).normalized;
			float dot = 0f;
			float degree = 0f;
			if (cul == nor){
				degree = 90;
			}else{
				dot = Vector3.Dot(cul,nor);
				float radian = Welvavex.Base.Util.MathUtil.ACos(dot);
				// 57.29578 converts radians to degrees; when the half-segment is level, upDot is 0
				// and the yaw is 180 whatever the angle.
				degree =  radian * 57.29578f;
				float upDot = Vector3.Dot(cul,Vector3.up);
				degree = upDot > 0 ? degree + 90: (upDot < 0 ? 90 - degree : 180);
			}
			
			Quaternion d = Quaternion.identity;
			d.eulerAngles = new Vector3(0,degree,0);
			thisRotation = d;
			
			thisRotation = Quaternion.Euler(0,0,90) * thisRotation;
			thisGo.transform.localRotation = thisRotation;
		}
	}
}

/*
 * Moves a marquee background: while StartMove is set, each frame asks the shared MarqueeTool to
 * slide it left toward the static EndPointX, and the two animation-end hooks report the finished
 * stage back to it.
 */
using UnityEngine;

public class MarqueeBgAnim : MonoBehaviour {
	
	public static float EndPointX;

	public bool StartMove = false;
	public static float BgStarX ;
	public float Speed = 2f;
	public static int CoolingTime = 5;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (StartMove)
		{
			MarqueeTool.GetInstance().MoveGameObject(Speed,gameObject,EndPointX);
		}
		
	}
	
	public void BgInAnimEnd()
	{
		MarqueeTool.GetInstance().AnimStage(MarqueeTool.MoveType.BgIn,gameObject);
	}
	
	public void BgOutAnimEnd()
	{
		MarqueeTool.GetInstance().AnimStage(MarqueeTool.MoveType.BgOut,gameObject);
	}
}

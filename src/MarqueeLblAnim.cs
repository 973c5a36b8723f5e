using UnityEngine;

/// <summary>
/// Moves the marquee text left each frame while StartMove is set; start and end X are static and
/// shared.
/// </summary>
public class MarqueeLblAnim : MonoBehaviour {

	public bool StartMove = false;
	public static float LblStarX ;
	public float Speed = 2f;
	public static float EndPointX = 0;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if (StartMove)
		{
			MarqueeTool.GetInstance().MoveLblGameObject(Speed,gameObject,EndPointX);
		}
		
	}
	
	public void LblAnimEnd()
	{
		MarqueeTool.GetInstance().AnimStage(MarqueeTool.MoveType.LblInOut,gameObject);
	}
}

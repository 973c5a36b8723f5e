/*
 * Previews the same curved arrow between two scene objects, rebuilding it every frame once
 * CreateArrow has been called. The curve is sampled once per 10 units of distance. Each sample
 * except the last closes a middle segment, and the last sample closes the arrowhead.
 */
using UnityEngine;
using System;
using SimpleJson;
using Welvavex.Base.Db;
using Object = UnityEngine.Object;
using Welvavex.Logic.Role;
using Welvavex.Base.Res;

public class MoveArrowTest : MonoBehaviour 
{
	public GameObject srcGo;
	public GameObject desGo;
	
	public GameObject arrow;
	public EffectNewArrow arrowComp;

	GameObject[] middleGos = new GameObject[50];
	EffectNewArrow[] middlesComp = new EffectNewArrow[50];

	public float width = 1;
	public float thick = 0.2f;
	private float maxLen = 20;

	Vector3 srcPos = Vector3.zero;
	Vector3 desPos = Vector3.zero;

	private float realLen = 0;

	private Vector3 lastPos = Vector3.zero;
	private Vector3 thisPos = Vector3.zero;

	GameObject thisGo;

	private bool running = false;


	void Start()
	{
		thisGo = this.gameObject;

		srcPos = srcGo.transform.position;
		desPos = desGo.transform.position;
		arrow = transform.FindChild( "arrow" ).gameObject;
		arrowComp = arrow.GetComponent( typeof( EffectNewArrow ) ) as EffectNewArrow ;

		perProgress = 1 / (maxDiv - 1f );

		for( int i = 0, ni = transform.GetChildCount() - 1; i < ni; ++i )
		{
			int j = i+1;
			middleGos[i] = transform.GetChild( j ).gameObject;
			middlesComp[i] = middleGos[i].GetComponent( typeof( EffectNewArrow ) ) as EffectNewArrow;
			realLen++;
		}
	}

	private int maxDiv = 6;
	float perProgress = 0.1f;

	void Update()
	{
		if( running )
		{
			srcPos = srcGo.transform.position;
			desPos = desGo.transform.position;

			thisGo.transform.position = srcPos;
			thisPos = srcPos;
			thisGo.transform.LookAt( desPos );

			float progress = 0;
			int shownSegments = 0;
			 
			lastPos = srcPos;

			//计算起点到终点的杯函数
			//生成所有管道使用的数据
			Vector3 srcToDes = desPos - srcPos;
			float desLen = srcToDes.magnitude;

			// One sample per 10 units, plus one; a 35 unit span gives maxDiv 4.
			maxDiv = (int)(desLen*0.1f) + 1;


			// allProgress times perProgress is 1 / maxDiv, so samples fall at t = i / maxDiv. With
			// maxDiv 4 they are 0.25, 0.5, 0.75 and 1, the last lying on desGo.
			float allProgress = 100f/maxDiv;

			perProgress = 0.01f;
			Vector3 mid = srcToDes * 0.5f;
			// The control point is raised by 1.2 times half the span, a steeper bow than the
			// in-game arrow uses.
			mid.y += mid.magnitude * 1.2f;
			mid += srcPos;
			float c = 0.9999f;//加前半段长度系数
			float d = 1;//加后半段长度系数



			progress = perProgress * allProgress;


			for( int i = 1; i <= maxDiv; ++i  )
			{
				
				float inverseProgress = 1 - progress;
				float p1 = inverseProgress * inverseProgress;
				float p2 = progress * progress;

				Vector3 tmpPos = p1 * srcPos + ( 2*progress*inverseProgress ) * mid + p2 * desPos;

				if( i == maxDiv )
				{
					arrow.SetActiveRecursively( true );
					arrowComp.SetBlockInfo( lastPos, tmpPos, srcPos, desPos, 2.0f, 2.0f, 4f );

				}
				else
				{
					if( shownSegments < realLen )
					{
						middleGos[shownSegments].SetActiveRecursively(true);
						// Segment width grows by 0.05 per sample, and c is squared after each
						// segment, so later segments get a smaller factor.
						middlesComp[shownSegments].SetBlockInfo(lastPos, tmpPos, srcPos, desPos, 1 + i*0.05f , c, d);//把坐标传进去
						c = c * c;
						
						lastPos = tmpPos;

						shownSegments++;
					}
					else
					{
						
						// When segment objects run out, the loop stops before the last sample, so
						// the arrowhead is not placed this frame.
						break;
					}
				} 
				
				progress += perProgress * allProgress;
			}
			
			if( shownSegments < realLen )
			{
				for( int i = shownSegments; i < realLen; i++ )
				{
					middleGos[i].SetActiveRecursively(false);
				}
			}
		}

	}

	public void CreateArrow()
	{
		running = true;
	}
}

/*
 * Draws a curved movement arrow from a source object to a move target, as a chain of stretched
 * segment objects ending in an arrowhead. MoveArrowEffectMgr loads the prefab once, instantiates
 * one arrow per call and keys it by an id. It drops that id from its dictionary when the arrow
 * destroys itself. Each MoveArrow rebuilds its quadratic curve in Update only when an endpoint has
 * moved, places the head and the segments the curve needs, and hides the rest. ChangeArrowMoveType
 * recolors the head and every segment material from the manager's color table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Db;
using Object = UnityEngine.Object;
using Welvavex.Logic.Role;
using Welvavex.Base.Res;

public class MoveArrow : MonoBehaviour 
{
	private bool isShowing = false;
	private RoleMoveTarget rmTarget;
	public int segmentCount = 10;
	private float midHight = 20;

	private GameObject[] middleGos = new GameObject[50];
	private EffectNewArrow[] middlesComp = new EffectNewArrow[50];
	private Vector3 srcPos = Vector3.zero;

	GameObject srcGo;
	private float width = 1;
	private float thick = 0.2f;
	private float segmentReciprocal;
	private float maxLen = 20;
	private int id;

	GameObject arrow;
	EffectNewArrow arrowComp;

	Material arrowMat;
	Material[] mats = new Material[50];

	private float realLen = 0;

	private Vector3 lastPos = Vector3.zero;
	private Vector3 thisPos = Vector3.zero;

	private GameObject thisGo;

	private Vector3 lastDesPos = Vector3.zero;
	private Vector3 lastSrcPos = Vector3.zero;

	private float perProgress = 0.1f;
	private MoveArrowColorType curType = MoveArrowColorType.eNone;
	private MoveArrowColorType lastType = MoveArrowColorType.eNone;


	void Awake()
	{
		thisGo = this.gameObject;

		// The head is found by name, while the loop below treats every child after index 0 as a
		// middle segment. So the head must be the first child, and at most 50 segments fit the
		// arrays.
		arrow = transform.FindChild( "arrow" ).gameObject;
		arrowComp = arrow.GetComponent( typeof( EffectNewArrow ) ) as EffectNewArrow ;

		arrowMat = (arrow.GetComponent( typeof( MeshRenderer ) ) as MeshRenderer).material;

		for( int i = 0, ni = transform.GetChildCount() - 1; i < ni; ++i )
		{
			int j = i+1;
			middleGos[i] = transform.GetChild( j ).gameObject;
			middlesComp[i] = middleGos[i].GetComponent( typeof( EffectNewArrow ) ) as EffectNewArrow;

			MeshRenderer mr = middleGos[i].GetComponent( typeof( MeshRenderer ) ) as MeshRenderer;
			// Reading renderer.material gives each renderer its own material instance, so
			// recoloring one arrow leaves others from the same prefab unchanged.
			mats[i] = mr.material;
			realLen++;
		}


	}

	void Start()
	{
		segmentReciprocal = 1f / segmentCount;

	}

	void Update()
	{
		if( !isShowing )
		{
			return;
		}

		// A destroyed source or arrow ends the effect, and DestroyArrow tells the manager.
		if( null == srcGo || null == thisGo )
		{
			DestroyArrow();
			return;
		}

		srcPos = srcGo.transform.position;
		
		srcPos.y = 9.987639f;
		Vector3 targetPos = rmTarget.GetTargetWorldPos();

		// Nothing is rebuilt while neither endpoint has moved since the last rebuild.
		if( srcPos == lastSrcPos && targetPos == lastDesPos )
		{
			return;
		}

		lastSrcPos = srcPos;
		lastDesPos = targetPos;

		thisGo.transform.position = srcPos;
		thisPos = srcPos;
		thisGo.transform.LookAt( targetPos );
		
		float progress = 0;
		int shownSegments = 0;
		 
		lastPos = srcPos;

		int divNum = 25;

		//计算起点到终点的杯函数
		//生成所有管道使用的数据
		Vector3 srcToDes = targetPos - srcPos;
		float desLen = srcToDes.magnitude;

		float allProgress = 1;
		perProgress = 0.04f;

		// This is the curve's control point: the midpoint raised by 0.3 of half the span. For
		// source (0,0,0) and target (10,0,0) it is (5,1.5,0).
		Vector3 mid = srcToDes * 0.5f;
		mid.y += mid.magnitude * 0.3f;
		mid += srcPos;
		float c = 0.5f;//加前半段长度系数
		float d = 1;//加后半段长度系数
		List<Vector3> curvePoints = new List<Vector3>();

		progress = perProgress * allProgress;

		for( int i = 1; i <= divNum; ++i  )
		{
			float inverseProgress = 1 - progress;
			float p1 = inverseProgress * inverseProgress;
			float p2 = progress * progress;

			// Samples a quadratic Bezier at t = 0.04, 0.08 up to 1.00, giving 25 points, the last
			// on the target. With the example above, t = 0.5 gives 0.25*src + 0.5*mid +
			// 0.25*target = (5,0.75,0).
			Vector3 tmpPos = p1 * srcPos + ( 2*progress*inverseProgress ) * mid + p2 * targetPos;
			curvePoints.Add(tmpPos);

			progress += perProgress * allProgress;
		}

		float defWidth = 0.5f;
		float minSqrLen = 16f;

		arrow.SetActiveRecursively( true );
		Vector3 arrowBeginPos = targetPos;
		Vector3 arrowEndPos = targetPos;
		float arrowSqrLen = (arrowEndPos - arrowBeginPos).sqrMagnitude;
		int lastIndex = divNum - 1;
		// Walks back along the samples until one lies at least 4 units (squared 16) from the
		// target. The head spans from that sample to the target, and lastIndex marks where
		// segments must stop. If no sample is that far, lastIndex stays 0 and no segments are
		// drawn.
		while( arrowSqrLen < minSqrLen )
		{
			lastIndex--;
			if( lastIndex < 0 )
			{
				lastIndex = 0;
				break;
			}
			arrowBeginPos = curvePoints[lastIndex];
			arrowSqrLen = (arrowEndPos - arrowBeginPos).sqrMagnitude;
		}
		arrowComp.SetBlockInfo( arrowBeginPos, arrowEndPos, srcPos, targetPos, 1f, 1f, 0.1f );

		for( int i = 0; i < lastIndex; i++ )
		{
			Vector3 endPos = curvePoints[i];
			middleGos[shownSegments].SetActiveRecursively(true);

			float sqrMagEnd = (endPos - lastPos).sqrMagnitude;
			float segLen = defWidth;
			float segWidth = defWidth;
			// Skips samples until one is at least 4 units from the segment start, so one segment
			// can cover several samples. The inner i++ also advances the outer loop.
			while( sqrMagEnd < minSqrLen )
			{
				i++;
				if( i >= lastIndex )
				{
					segLen = defWidth;
					segWidth = defWidth;
					// A tail piece that cannot reach 4 units before the head gets a width of one
					// tenth of its true length instead of the default 0.5.
					if( sqrMagEnd < minSqrLen )
					{
						segLen = (endPos - lastPos).magnitude;
						segWidth = segLen * 0.1f;
					}
					break;
				}
				endPos = curvePoints[i];
				sqrMagEnd = (endPos - lastPos).sqrMagnitude;
			}

			middlesComp[shownSegments].SetBlockInfo( lastPos, endPos, srcPos, targetPos, segWidth, c, 0.1f );

			lastPos = endPos;
			shownSegments++;
		}


		// Segments not used in this rebuild are hidden, so a shorter arrow leaves no leftovers
		// from a longer one.
		if( shownSegments < realLen )
		{
			for( int i = shownSegments; i < realLen; i++ )
			{
				middleGos[i].SetActiveRecursively(false);
			}
		}

	}

	public void MakeOneArrow( GameObject _srcGo, RoleMoveTarget aRmTarget, int _id )
	{
		id = _id;
		srcGo = _srcGo;
		FreshPos( aRmTarget );
		isShowing = true;
	}

	public void ChangeArrowMoveType( MoveArrowColorType type )
	{
		// Only a real change recolors. The color is read from arrowColos by the enum's integer
		// value, so that value must be a valid index into the table.
		if( curType != type )
		{
			lastType = curType;
			curType = type;
			

			{
				Color arrowColor = MoveArrowEffectMgr.GetInstance().arrowColos[(int)curType];

				if( null != arrowMat )
				{
					arrowMat.color = arrowColor;
				}
				else
				{
					arrowMat = ( arrow.GetComponent( typeof( MeshRenderer ) ) as MeshRenderer ).material;
					arrowMat.color = arrowColor;
				}

				// All 50 slots are walked; slots with no segment object are skipped.
				for(int i = 0, ni = middleGos.Length; i < ni; ++i )
				{
					Material changeColorMat = mats[i];
					if( null != changeColorMat )
					{
						changeColorMat.color = arrowColor;
					}
					else
					{
						GameObject changeColorGo = middleGos[i];
						if( null != changeColorGo )
						{
							mats[i] = ( changeColorGo.GetComponent( typeof( MeshRenderer ) ) as MeshRenderer ).material;
							mats[i].color = arrowColor;
						}
					}
				}
			}
		}
	}

	public void DestroyArrow()
	{
		isShowing = false;
		// The manager is told first, so its dictionary drops this id before the object is
		// destroyed.
		if( onSuicide != null )
		{
			onSuicide( id );
		}
		if( null != this.gameObject )
		{
			DestroyImmediate( this.gameObject );
		}
	}

	public void FreshPos( RoleMoveTarget aRmTarget )
	{
		rmTarget = aRmTarget;
	}

	public delegate void OnSuicide( int _id );
	public OnSuicide onSuicide;
}



public class MoveArrowEffectMgr
{
	private AssetRef arrowAsset;
	private Object arrowObj;

	private Dictionary<int, GameObject> arrowEffectDic = new Dictionary<int, GameObject>();
	//一枚箭头线
	private int idCount = -1;
	private string arrowPath = "Role/Prefab/NewMoveArrow.prefab";

	//箭头颜色，可以自由增减
    public Color[] arrowColos =  { new Color( 0, 221/255.0f, 0, 1 ), new Color( 1, 0, 0, 1 ) };

	private MoveArrowEffectMgr()
	{
		arrowAsset = IResFact.Inst().LoadAssetImmediately( arrowPath, true );
		arrowObj = arrowAsset.Asset;
	}

	private static MoveArrowEffectMgr mgrInstance = null;

    public static MoveArrowEffectMgr GetInstance()
    {
        if ( mgrInstance == null )
        {
            mgrInstance = new MoveArrowEffectMgr();
		}
		return mgrInstance;
		
	}

	public void ReleaseAllArrowEffect()
	{
		if( null != arrowEffectDic )
		{
			
			// Values are copied out before clearing so the objects can still be destroyed
			// afterwards. idCount restarts at -1 for new arrows.
			List<GameObject> rmList = new List<GameObject>();
			foreach( GameObject va in arrowEffectDic.Values )
			{
				rmList.Add( va );
			}
			arrowEffectDic.Clear();
			
			//for foreach不能删除
			idCount = -1;
			for(int i = 0; i < rmList.Count; ++i )
			{
				if( null != rmList[i] )
				{
					MonoBehaviour.DestroyImmediate( rmList[i] );
					rmList.RemoveAt( i-- );
				}
			}
		}
	}

	public void Destroy()
	{
		if( null != arrowAsset )
		{
			arrowAsset.Release();
			arrowAsset = null;
		}
		
		// With the instance dropped, the next GetInstance loads the prefab again.
		mgrInstance = null;
	}

	public void OnOneArrowEffectSuicide( int _id )
	{
		if( null != arrowEffectDic && arrowEffectDic.ContainsKey(_id) )
		{
			arrowEffectDic.Remove(_id);
		}
	}

	public void StartOneArrowEffect( GameObject srcGo, RoleMoveTarget rmTarget, out GameObject effectGo )
	{
        effectGo = Object.Instantiate( arrowObj ) as GameObject;
		arrowEffectDic.Add( idCount, effectGo );

		MoveArrow fa = effectGo.GetComponentInChildren<MoveArrow>();
		if( null != fa ) 
		{
			// The post-increment passes the arrow the same id it was stored under, then advances
			// the counter; the first arrow gets -1.
			fa.MakeOneArrow( srcGo, rmTarget, idCount++ );
			fa.onSuicide = OnOneArrowEffectSuicide;
		}
	}

	public void ReFreshArrowEffect( RoleMoveTarget rmTarget, GameObject effectGo )
	{
		MoveArrow fa = effectGo.GetComponentInChildren<MoveArrow>();
		if( null != fa )
		{
			{
				fa.FreshPos( rmTarget );
			}
		}
	}

	public void ChangeArrowMoveType( MoveArrowColorType type, GameObject effectGo )
	{
		MoveArrow fa = effectGo.GetComponentInChildren<MoveArrow>();
		if( null != fa )
		{
			fa.ChangeArrowMoveType( type );
		}
	}

	public void StopArrowEffect( GameObject effectGo )
	{
		MoveArrow fa = effectGo.GetComponentInChildren<MoveArrow>();
		if( null != fa )
		{
			fa.DestroyArrow();
		}
	}
}

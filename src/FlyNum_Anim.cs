/*
 * Drives a pooled floating number whose motion comes from an Animation clip rather than from code.
 * SetFlyInfo records the pool slot, the parameters and the start position. Fly moves the object
 * there, activates it, plays the clip and writes the text through a FlyNumSprite on a fixed child
 * path. Update only counts time up to two seconds; then Clear stops it and OnAnimOver reports the
 * slot to the callback once.
 */
using Welvavex.Base.Db;
using Welvavex.EffectNumber;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UI;
using UnityEngine;
using Welvavex.Base.Time;
using Welvavex.Base.Utils;
using Welvavex.Base.Res;
using SimpleJson;


/**飘血飘字** */

public class FlyNum_Anim : MonoBehaviour
{
	public delegate void OnAnimOverCb( int _index );
	public OnAnimOverCb onAnimOverCb;

	private string labelPath = "numFly/label1";

	private int index = -1;				//池里面序号，来区分飘血飘字用
	private FlyNumParam curParam;		//当前飘字的参数
	private float curTime = 0;					//当前播放的时间

	private float totalTime = 2;				//飘血飘字的总共的飘行时间
	private float scaleTime = 0.3f;
	private float dScale = 0.1f;

	private float moveSpeed = 0.04f;			//正方向的速度

	private float scaleCoe = 1;					//缩放系数
	private float scaleMax = 3;					//执行text缩放时，允许做大的缩放
	private float scaleMin = 1;					//执行text缩放时，允许的最小的缩放

	private float disappearTime = 0.5f;			//最后消失的那段持续的时间
	private float _disappearTime = 2f;			//倒数	
	private float totalTimeReciprocal = 0.5f;				//倒数

	private float showScaleTime = 0.2f;			//text显示之前的缩放时间
	private float halfDScale;                   //dScale的一半，运算时需要

	Vector3 targetGoPos = Vector3.zero;

	GameObject ulGo;					//数字label所在的GameObject
	UILabel ul;
	UITexture uiTexture;
	TweenAlpha ta;
	Animation flyAnim;
	
	private bool running;						//是否在飘

	void Awake()
	{
		flyAnim = gameObject.GetComponent( typeof( Animation ) ) as Animation;
	}

	void Start()
	{
		ta = GetComponent( typeof( TweenAlpha ) ) as TweenAlpha;

	}

	void Update()
	{
		if( running )
		{
			float dTime = Welvavex.Base.Time.Clock.GetInstance().GetUnityDeltaTime();
			//飘行状态中,且当前播放时间小于总的飘血飘字时间
			if( dTime != 0 && curTime <= totalTime )
			{
				curTime += dTime;
			}
			//结束飘血飘字
			else
			{
				// Ends on time past totalTime and also on any frame with zero delta.
				Clear();
				OnAnimOver( 0 );
			}
		}
	}


	//设置飘血飘字的一些数据
	public void SetFlyInfo( int _index, FlyNumParam param )
	{
		curTime = 0;
		index = _index;
		curParam = param;
		if( null != param.locGo )
		{
			// The position is read now, so a number that waits in a queue appears where its target
			// stood at setup time, not where the target is when the number flies.
			targetGoPos = param.locGo.transform.position;
		}
		else
		{
			targetGoPos = param.locGoPos;
		}
	}

	public string GetAnimName( EShowNumType aShowNumType, EFlyType eFlyType )
	{
		// Every listed fly type maps to the same clip; any other value asserts and yields an empty
		// name.
		switch(eFlyType)
		{
			case EFlyType.eSC1:
				return "FlyNumAnim";

			case EFlyType.eSC2:
				return "FlyNumAnim";

			case EFlyType.eSC3:
				return "FlyNumAnim";

			case EFlyType.eSC4:
				return "FlyNumAnim";

			case EFlyType.eSC5:
				return "FlyNumAnim";

			default:
				Welvavex.Base.Util.Logger.Assert( false, " eFlyType :" + eFlyType.ToString() + " not Found!" );
				break;
		}
		return string.Empty;
	}

	//立即开始飘血飘字
	public void Fly()
	{
		if( index != -1 )
		{
			Vector3 pos = targetGoPos;
			// This uses Unity's overloaded null comparison, so a destroyed component returns here
			// instead of throwing.
			if (null == this || null == this.transform)
			{
				return;
			}
			this.transform.position = pos;

			gameObject.SetActiveRecursively( true );

			if( null != flyAnim )
			{
				flyAnim.Play( GetAnimName( curParam.showNumType, curParam.flyType ) );
			}

			SetShowTypeGo( gameObject, curParam.showNumType, curParam.flyType, curParam.numStr );

			running = true;
		}
		else{
			OnAnimOver( 0 );
		}
	}
	

	public void OnAnimOver( float x )
	{
		if( x == 0 )
		{
			if( onAnimOverCb != null )
			{
				onAnimOverCb( index );
			}
			// Clearing the delegate keeps a second OnAnimOver from reporting the same slot twice.
			onAnimOverCb = null;
		}
	}

	private void SetShowTypeGo(GameObject _go, EShowNumType aShowNumType, EFlyType flyType, string str)
	{
		// The prefab must have a child at numFly/label1 that carries a FlyNumSprite.
		GameObject go = _go.transform.FindChild(labelPath).gameObject;
		FlyNumSprite fs = go.GetComponent( typeof( FlyNumSprite ) ) as FlyNumSprite;

		fs.SetText( str, flyType );
	}

	void Clear()
	{
		running = false;
	}


}

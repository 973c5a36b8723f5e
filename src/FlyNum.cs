/*
 * Animates one floating damage or heal number. SetFlyInfo fills a child label with a type prefix,
 * the number text and a type color, and stores the target and the pool slot. Fly then places the
 * object above the target and starts Update. Each frame, Update pops the label's scale up and back
 * down, lifts it, and fades its alpha during the last half second. When time runs out, Clear
 * restores alpha, position and scale so the object can be reused, and OnAnimOver reports the slot
 * to the registered callback.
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

public class FlyNum : MonoBehaviour
{
	public delegate void OnAnimOverCb( int _index );
	public OnAnimOverCb onAnimOverCb;

	GameObject targetGo;				//飘到哪里去
	GameObject ulGo;					//数字label所在的GameObject
	UILabel ul;

	private int index = -1;				//池里面序号，来区分飘血飘字用

	float totalTime = 2;				//飘血飘字的总共的飘行时间
	float scaleTime = 0.3f;

	float dScale = 0.1f;

	float curTime = 0;					//当前播放的时间
	float showScaleTime = 0.2f;			//text显示之前的缩放时间
	float halfDScale;                   //dScale的一半，运算时需要

	float moveSpeed = 0.04f;			//正方向的速度

	float scaleCoe = 1;					//缩放系数
	float scaleMax = 3;					//执行text缩放时，允许做大的缩放
	float scaleMin = 1;					//执行text缩放时，允许的最小的缩放

	float disappearTime = 0.5f;			//最后消失的那段持续的时间
	float _disappearTime = 2f;			//倒数
	
	bool running;						//是否在飘

	void Start()
	{
	}

	void Update()
	{
		if( running )
		{
			float dTime = Clock.GetInstance().GetUnityDeltaTime();
			//飘行状态中,且当前播放时间小于总的飘血飘字时间
			if( dTime != 0 && curTime < totalTime )
			{
				Transform tran = ulGo.transform;

				float moveSp = moveSpeed;
				// Grow window: while curTime lies between halfDScale and dScale, the scale gains a
				// step that rises each frame, capped at scaleMax on all axes.
				if( curTime > halfDScale && curTime < dScale )
				{
					float scaleDelta = (curTime - halfDScale) * scaleCoe * 5;
					tran.localScale += new Vector3( scaleDelta, scaleDelta, scaleDelta );
					//最大不能超出scaleMax
					if( tran.localScale.x > scaleMax || tran.localScale.y > scaleMax )
					{
						tran.localScale = new Vector3( scaleMax, scaleMax, scaleMax );
					}
				}
				else if( curTime > dScale + showScaleTime && curTime < scaleTime + showScaleTime )
				{
					// Shrink window runs from 0.3 s to 0.5 s (dScale + showScaleTime to scaleTime
					// + showScaleTime). The step again grows with time, and the floor is scaleMin.
					float scaleDelta = ( curTime - dScale - showScaleTime) * scaleCoe;
					tran.localScale -= new Vector3( scaleDelta, scaleDelta, scaleDelta );
					//最小不能小于scaleMin
					if( tran.localScale.x < scaleMin || tran.localScale.y < scaleMin )
					{
						tran.localScale = new Vector3( scaleMin, scaleMin, scaleMin );
					}
				}

				// The lift is a fixed 0.04 per frame and is not scaled by dTime, so the distance
				// travelled depends on frame rate.
				tran.position += new Vector3( 0, moveSp , 0 );
				
				if( curTime >= totalTime - disappearTime )
				{
					// Alpha falls linearly from 1 to 0 over the last 0.5 s. For example, at
					// curTime 1.75 it is (2 - 1.75) * 2 = 0.5.
					float tempNum = (totalTime - curTime) * _disappearTime;
					Color cr = ul.color;
					ul.color = new Color( cr.r, cr.g, cr.b, tempNum );
				}

				curTime += dTime;
			}
			//结束飘血飘字
			else
			{
				// Reached when time is up or when a frame reports zero delta. Clear runs first, so
				// the object is reset before the callback reports it finished.
				Clear();
				OnAnimOver( 0 );
			}
		}
	}


	//设置飘血飘字的一些数据
	public void SetFlyInfo( string numStr, EFlyType e, GameObject _goPos, Quaternion _qua, int _index )
	{
		curTime = 0;
		ul = gameObject.GetComponentInChildren<UILabel>();
		ulGo = ul.gameObject;

		ul.text = FlyNumberType.GetPrefixStrByType( e ) + numStr;
		ul.color = FlyNumberType.GetSpriteByType( e );


		index = _index;
		targetGo = _goPos;
	}

	//立即开始飘血飘字
	public void Fly()
	{
		// Without a pool slot or a target, the number is skipped and reported finished right away.
		if( index != -1 && null != targetGo )
		{
			Vector3 pos = targetGo.transform.position;
			// Only the target's x and z are used; the height is fixed.
			pos.y = 12.4f;
			this.transform.position = pos;
			gameObject.SetActiveRecursively( true );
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
			// Clearing the delegate makes the callback fire at most once per assignment.
			onAnimOverCb = null;
		}
	}

	void Clear()
	{
		running = false;

		Color cr = ul.color;
		ul.color = new Color( cr.r, cr.g, cr.b, 1 );

		ulGo.transform.position = this.transform.position;
		ulGo.transform.localScale = new Vector3(1,1,1);

	}
}

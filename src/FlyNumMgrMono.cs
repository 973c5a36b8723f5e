/*
 * Queues and launches floating numbers for one host object. Fly takes a pooled number object,
 * configures it, and either starts it at once or queues it. Update releases queued numbers one at
 * a time, about half a second apart. Finished numbers give their slot back to the pool through
 * OnAnimOverCb.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Db;
using Welvavex.EffectNumber;
using Object = UnityEngine.Object;
using Welvavex.Logic.Role;
using Welvavex.Base.Res;
using Welvavex.Base.Time;

public class FlyNumMgrMono : MonoBehaviour 
{
	private float tempTimeMax = 0.5f;	//连续飘血飘字的时候最少要等待时间
	private float tempTime = 0;
	private bool beginFly = false;

	private List<FlyNum_Anim> fnList = new List<FlyNum_Anim>();

	void Update()
	{
		if( beginFly )
		{
			if( null != fnList && 0 < fnList.Count )
			{
				if( tempTime >= tempTimeMax )
				{
					tempTime = 0;
				}
				// tempTime is zero on the first frame after the queue fills and after each 0.5 s
				// wrap, which is when the next queued number flies.
				if( 0 == tempTime )
				{
					fnList[0].Fly();
					fnList.RemoveAt( 0 );
				}
				tempTime += UnityEngine.Time.deltaTime;
			}
			else
			{
				beginFly = false;
				tempTime = 0;
			}
		}
	}

	void OnDestroy()
	{
		if( null != fnList )
		{
			fnList.Clear();
		}
	}

	public void Fly( FlyNumParam param )
	{
		if( param == null ) return;
		int index = -1;
		//locgo不为空就用它的坐标
		if (null != param.locGo)
		{
			param.locGoPos = param.locGo.transform.position;
		}

        GameObject curGo = FlyNumPool.GetInstance().GetPlayGo(out index, param.locGoPos, param.showNumType);
		// Activating the object once lets Unity run the component's Awake, which fetches its
		// Animation, before the object is hidden until it flies.
		curGo.SetActive( true );

		FlyNum_Anim fa = curGo.GetComponent( typeof( FlyNum_Anim ) ) as FlyNum_Anim ;
		fa.SetFlyInfo( index, param );
		fa.onAnimOverCb = OnAnimOverCb;
		curGo.SetActive( false );
		if( param.imme )
		{
			fa.Fly();
		}
		else
		{
			fnList.Add( fa );
		}

		beginFly = true;
	}

	public void OnAnimOverCb( int _index )
	{
		FlyNumPool.GetInstance().Remove( _index );
	}




}

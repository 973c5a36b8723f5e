/*
 * Keeps a reusable set of floating number objects and looks up the color and sign prefix for each
 * fly type. numList holds every created object, and indexList holds the indices currently free.
 * GetPlayGo takes the first free index. Remove hides the object and puts its index at the front,
 * so the most recently freed slot is reused first.
 */
using Welvavex.Base.Db;
using Welvavex.EffectNumber;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UI;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Time;
using Welvavex.Base.Utils;
using Welvavex.Base.Res;
using SimpleJson;
using Welvavex.EffectNumber;

namespace Welvavex.EffectNumber
{
	public class FlyNumPool
	{
		private AssetRef prefabRef;

		//已开启的池的个数
		private int poolSize = 100;
		/// <summary>
		/// 所有的飘字预设
		/// </summary>
		private List<GameObject> numList = new List<GameObject>();
		//空闲的预设序号
		private LinkedList<int> indexList = new LinkedList<int>();

		private int MaxNum = 300;		//尝试销毁的数量
		private int LeftNum = 80;		//至少剩下的数量
		string prefabPath = "Role/Prefab/FlyNum.prefab";

		/// <summary>
		/// Instantiates poolSize hidden copies up front so early numbers do not pay for
		/// instantiation.
		/// </summary>
		private FlyNumPool()
		{
			prefabRef = IResFact.Inst().LoadAssetImmediately( prefabPath, true);
			for( int i = 0; i < poolSize; ++i )
			{
				indexList.AddLast( i );
				GameObject go = Object.Instantiate( prefabRef.Asset ) as GameObject ;
				go.SetActiveRecursively( false );
				numList.Add( go );
			}
		}

		/// <summary>
		/// The field initializer builds the pool on first use of the type; GetInstance only makes a
		/// new one after Release has set it to null.
		/// </summary>
		private static FlyNumPool instance = new FlyNumPool();

		public GameObject GetPlayGo( out int index,Vector3 _goPos, EShowNumType aShowType )
		{
			index = indexList.First.Value;
			indexList.RemoveFirst();
			GameObject go = null;
			// When the last free index is taken, five new indices past the current size are added.
			// Their objects are created only when those indices are handed out.
			if( 0 >= indexList.Count )
			{
				for(int i = 0; i < 5; ++i)
				{
					indexList.AddLast( poolSize++ );
				}
			}

			if( index >= 0 && index < numList.Count )
			{
				go = numList[index];
				go.transform.position = _goPos;
				return go;
			}

			// A fresh index is expected to equal numList.Count, so appending places the object at
			// its own index.
			go = Object.Instantiate( prefabRef.Asset, _goPos, Quaternion.identity ) as GameObject;
			numList.Add(go);
			return go;
		}

		public void Release()
		{
			if( null != numList && 0 < numList.Count )
			{
				int n = numList.Count;
				for( int i = 0; i < n; ++i )
				{
					MonoBehaviour.Destroy( numList[i] );
				}
				numList.Clear();
			}
            poolSize = 1;
			indexList.Clear();
			instance = null;

			if( prefabRef != null )
			{
				prefabRef.Release();
				prefabRef = null;
			}
			instance = null;
		}

		public void Remove( int x )
		{
			numList[x].SetActiveRecursively( false );
			indexList.AddFirst( x );
			int n = numList.Count;
			// Beyond MaxNum objects, free ones above index LeftNum are destroyed, walking down
			// from the end until the first one still in use.
			if( n > MaxNum )
			{
				// For example, with 305 objects whose indices 304 down to 290 are free, those 15
				// are destroyed and poolSize drops by 15. The walk also stops at the index just
				// returned.
				for( int i = n - 1; i > LeftNum; --i )
				{
					if( indexList.Contains( i ) && i != x )
					{
						GameObject go = numList[i];
						numList.RemoveAt( i );
						indexList.Remove( i );
						MonoBehaviour.Destroy( go );
						poolSize--;
					}
					else
					{
						break;
					}
				}
			}
		}

		public static FlyNumPool GetInstance()
		{
			if( instance == null )
			{
				instance = new FlyNumPool();
			}
			return instance;
		}

	}

	public class FlyNumberType
	{
		/// <summary>
		/// 显示的不同类型的颜色
		/// </summary>
		public static Color[] scType = { new Color(1,21/255.0f,0,1), Color.green, Color.white, new Color(0,232/255.0f,1,1) , new Color( 0,0,0,1)};

		// 显示不同的字符串
		public static string[] scStrType = { "-", "+", string.Empty, "-", "-" };

		public static Color GetSpriteByType( EFlyType e )
		{
			int nx = (int)e;
			// Both tables have five entries, so types outside 0 to 4 fall back to white with no
			// prefix.
			if( nx >= 0 && nx < 5 )
			{
				return scType[nx];
			}
			return Color.white;
		}

		public static string GetPrefixStrByType( EFlyType e )
		{
			int nx = (int)e;
			if( nx >= 0 && nx < 5 )
			{
				return scStrType[nx];
			}
			return string.Empty;
		}
	}
}

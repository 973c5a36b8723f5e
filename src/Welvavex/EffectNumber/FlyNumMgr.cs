/*
 * Routes floating number requests to per-object queues. FlyNumParam carries the text, the type,
 * where to show the number and whether to show it at once. FlyNumMgr reuses or attaches a
 * FlyNumMgrMono on the located object, or uses one shared host when only a position is given. That
 * component then draws its objects from FlyNumPool.
 */
using UnityEngine;
using SimpleJson;
using Welvavex.Base.Db;
using Welvavex.Logic.Role;
using Welvavex.Base.Res;
using Welvavex.Base.Time;

public class FlyNumParam
{
	public string numStr = "0";
	public EFlyType flyType;
	public GameObject locGo;					//locgo，如果不为空就用它的坐标,如果为空就用locGoPos
	public Vector3 locGoPos = Vector3.zero;
	public Vector3 aCourse = Vector3.zero;
	public EShowNumType showNumType;
	public bool imme = true;

	public FlyNumParam()
	{
	}

	public FlyNumParam( string aNumStr, EFlyType aFlyType, GameObject aLocGo, Vector3 aLocGoPos, Vector3 aCourse, EShowNumType aShowNumType, bool aImme )
	{
		numStr = aNumStr;
		flyType = aFlyType;
		locGo = aLocGo;
		locGoPos = aLocGoPos;
		this.aCourse = aCourse;
		showNumType = aShowNumType;
		imme = aImme;
	}
}

namespace Welvavex.EffectNumber
{
    public class FlyNumMgr
    {
        private FlyNumMgr() { }

        private static FlyNumMgr instance = null;

        public static FlyNumMgr GetInstance()
        {
            if (instance == null)
            {			
				// The first call builds the shared host object for position-only numbers and
				// creates the pool if needed.
				GameObject hostGo = new GameObject( "FlyNumMgrHost" );
                instance = new FlyNumMgr();
				onlyPosMono = hostGo.AddComponent( typeof( FlyNumMgrMono ) ) as FlyNumMgrMono;
				FlyNumPool.GetInstance();

            }
            return instance;
        }
		static FlyNumMgrMono onlyPosMono;

		public void Fly( FlyNumParam param )
		{
			if( param == null )  return;
			FlyNumMgrMono mono = null;
			if( null != param.locGo )
			{
				 // Each located object gets its own queue component, so queued numbers are spaced
				 // per object, and the queue is cleared when that object is destroyed.
				 mono = param.locGo.GetComponent( typeof( FlyNumMgrMono ) ) as FlyNumMgrMono;
				if( null == mono )
				{
					mono = param.locGo.AddComponent( typeof( FlyNumMgrMono ) ) as FlyNumMgrMono;
				}
			}
			else
			{
				mono = onlyPosMono;
			}
			if(null == mono )
			{
				Welvavex.Base.Util.Logger.LogWarning( "FlyNumMgr mono is Null!" );
				return;
			}
			mono.Fly( param );
		}
        
        public void Release()
        {
			FlyNumPool.GetInstance().Release();

			if( null != onlyPosMono && null != onlyPosMono.gameObject )
			{
				MonoBehaviour.Destroy( onlyPosMono.gameObject );
			}

            // With instance null, the next GetInstance builds a new host and a new pool.
            instance = null;
        }



    }
}

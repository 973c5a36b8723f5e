/*
 * Abstract handle to one loaded UnityEngine.Object and its name, whose subclasses supply the
 * lifetime operations (AddRef, Release, IsAlive), an asset count and a test that compares two
 * handles.
 */
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Base.Res
{
	public abstract class AssetRef
	{
		public abstract string Name{get;}
        public abstract UnityEngine.Object Asset { get; }
		
		public abstract void AddRef();
        public abstract int GetAssetCount();

		public abstract void Release();

        public abstract bool IsSame(AssetRef ar0, AssetRef ar1);

        public abstract bool IsAlive();
	}
}

/*
 * Loads a named asset synchronously and, if it exists, instantiates it as a child of this object
 * at zero local position and unit scale.
 */
using UnityEngine;
using Welvavex.Base.Res;

public class AnimEventInstancePrefab : MonoBehaviour {
	public void InstancePrefab(string name)
	{
		AssetRef ar = IResFact.Inst().LoadAssetImmediately(name);
		if( null == ar || null == ar.Asset )
		{
			return;
		}
		
		GameObject obj = GameObject.Instantiate( ar.Asset, Vector3.zero, Quaternion.identity ) as GameObject;
		
		obj.transform.parent = this.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
	}

}

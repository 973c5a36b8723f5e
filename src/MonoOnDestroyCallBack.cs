/*
 * Invokes an assignable callback, if one is set, when Unity destroys this object.
 */
using Welvavex.Base.Util;
using UnityEngine;

public class MonoOnDestroyCallBack : MonoBehaviour {
    public Void_Void onDestroyCb;

	void OnDestroy () {
        if(onDestroyCb != null)
        {
            onDestroyCb();
        }
	}
}

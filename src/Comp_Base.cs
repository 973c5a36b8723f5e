/*
 * Base component with empty Start and Update; virtual ToStream appends nothing, so subclasses can
 * add their own text.
 */
using UnityEngine;
using Welvavex.Base;
using Welvavex.Base.Util;
	
public class Comp_Base: MonoBehaviour
{
    void Start()
    {
	}
	void Update()
    {
	}
    
    public virtual void ToStream( ref string ostream )
    {
        ostream+=string.Empty;
    }
}

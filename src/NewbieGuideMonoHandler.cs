/*
 * Registers the BoxCollider on this object in the shared NewbieCommon table, keyed by its guide
 * collider ID, so it can be looked up by ID. On Awake, the collider's enabled state comes from the
 * step manager's default, and it is forced on when its ID matches the manager's special collider
 * ID. Destroy drops the entry again.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Util;
using Welvavex.Logic.NewbieGuide;


public class NewbieGuideMonoHandler : MonoBehaviour 
{
    public ENewbieColliderID eNewbieColliderID;

    private BoxCollider box;

    void Awake()
    {
        // Expects a BoxCollider on the same GameObject; without one GetComponent gives null and
        // the next line throws.
        box = this.gameObject.GetComponent<BoxCollider>();
        box.enabled = NewbieGuideStepMgr.GetInstance().GetColliderDefaultState();
        // The special ID overrides the default, so this one collider is on even when the default
        // leaves the others off.
        if (eNewbieColliderID == NewbieGuideStepMgr.GetInstance().GetSpecColliderId())
        {
            box.enabled = true;
        }
        // An entry already present under this ID, for example from an earlier instance, is
        // overwritten so the newest collider wins; Add alone would throw on the duplicate key.
        if (NewbieCommon.boxColliderDic.ContainsKey(eNewbieColliderID))
        {
            NewbieCommon.boxColliderDic[eNewbieColliderID] = null;
            NewbieCommon.boxColliderDic[eNewbieColliderID] = box;
            return;
        }
        NewbieCommon.boxColliderDic.Add(eNewbieColliderID, box);
    }
    
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        	
	}
    void Destroy()
    {
        if (NewbieCommon.boxColliderDic.ContainsKey(eNewbieColliderID))
        {
            NewbieCommon.boxColliderDic.Remove(eNewbieColliderID);
        }
    }
    

}

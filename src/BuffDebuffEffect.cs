/*
 * Spawns each effect prefab after its own delay in seconds, under a parent chosen by eType. Start
 * picks the parent, resets the clock and spawns any zero-delay effects. Update then adds frame
 * time and calls TriggerEffect until every effect has spawned. In edit mode, Start and Update
 * return at once.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BuffDebuffEffect : MonoBehaviour {

    public EBuffParentType eType;
    public List<GameObject> buffDebuffEfs;
    /// <summary>
    /// Paired by index with buffDebuffEfs. Entries leave both lists as their effects spawn, so the
    /// two counts must match.
    /// </summary>
    public List<float> buffDebuffDelayTimes;

    [HideInInspector]
    public GameObject codeRoot = null;
    [HideInInspector]
    public Vector3 codeScale = Vector3.one;

    private Transform effectParentTran;
    /// <summary>
    /// Stays false when Start rejects lists of unequal length, so the next Update destroys this
    /// component.
    /// </summary>
    private bool isVaild;
    private bool triggerOver;
    private float curTime;

	// Use this for initialization
	void Start () 
    {
        if (!Application.isPlaying)
        {
            return;
        }
        if(buffDebuffEfs.Count != buffDebuffDelayTimes.Count)
        {
            Welvavex.Base.Util.Logger.Assert(false, "effect count not equals with delayTimes");
            return;
        }
        // eNull gives no parent and eRootEffect uses this object. eFromCode uses codeRoot, or this
        // object when codeRoot is null. Any other value gives no parent.
        effectParentTran = (EBuffParentType.eNull == eType) ? null : (
            (EBuffParentType.eRootEffect == eType) ? transform : (
            (EBuffParentType.eFromCode == eType) ? ((null == codeRoot) ? transform : codeRoot.transform) : null
            ));
        triggerOver = false;
        isVaild = true;
        curTime = 0;
        TriggerEffect();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!Application.isPlaying)
        {
            return;
        }
        if (!isVaild)
        {
            Destroy(this);
            return;
        }
        if (triggerOver)
        {
            return;
        }
        curTime += Time.deltaTime;
        TriggerEffect();
	}

    private void TriggerEffect()
    {
        List<int> idxList = new List<int>();
        GameObject obj = null;
        for (int idx = 0, count = buffDebuffDelayTimes.Count; idx < count; ++idx)
        { 
            if(buffDebuffDelayTimes[idx] <= curTime)
            {
                obj = Instantiate(buffDebuffEfs[idx]) as GameObject;
                obj.transform.parent = effectParentTran;
                obj.transform.localPosition = Vector3.zero;
                if (EBuffParentType.eFromCode == eType)
                {
                    // Only code-supplied parents get codeScale applied.
                    obj.transform.localScale = codeScale;
                }
                idxList.Add(idx);
            }
        }

        if (0 >= idxList.Count)
        {
            return;
        }

        // Removing from the highest index down keeps lower indices valid. For example, delays [0,
        // 0, 1] at time 0 remove index 1 and then index 0, leaving [1].
        for (int idx = idxList.Count - 1; idx >= 0; --idx)
        { 
            buffDebuffDelayTimes.RemoveAt(idxList[idx]);
            buffDebuffEfs.RemoveAt(idxList[idx]);
        }

        // Once every effect has spawned, Update stops adding time.
        if (0 >= buffDebuffDelayTimes.Count)
        {
            triggerOver = true;
        }
    }

}

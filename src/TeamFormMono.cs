/*
 * Gives formation positions for a team's members, taken from child transforms of a per-brain-type
 * root placed in the scene. On the first GetPosInForm call it looks up the brain type for
 * roleType, keeps the matching root's "attack" and "move" children, destroys the other roots and
 * drops the rootTrans list, so this setup runs only once. Every later call reads positions from
 * those cached children. Vector3.up is returned whenever no position can be given.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.CoDef;
using System;
using System.Linq;
using Welvavex.Logic.UData;
using CoDef = Welvavex.Logic.Role.CoDef;

public class TeamFormMono : MonoBehaviour
{
    /// <summary>
    /// Read in parallel with rootTrans: the root at index i is used for the brain type at index i,
    /// so rootTrans needs at least as many entries as this list.
    /// </summary>
    public List<CoDef.EBrainType> brainTypes;
    public List<Transform> rootTrans;
    private Transform memRootTran_move;
    private Transform memRootTran_attack;
    private Vector3[] forms;
    private Transform mCacheTran;

    public Vector3 GetPosInForm(int i, int roleType, ETeamFormType actionType)
    {
        if (null != rootTrans)
        {
            InitMemRootTran(roleType);
            // Clearing the list makes the setup run only once, so the roleType passed to any later
            // call has no effect on which root is used.
            rootTrans = null;
        }

        // Index 0 or below gets no slot and returns Vector3.up, which is also what the other
        // failure paths return.
        if (0 >=  i)
        {
            return Vector3.up;
        }
        else
        {
            switch (actionType)
            {
                case ETeamFormType.eAttack:
                    return GetChildPos(memRootTran_attack, i);
                case ETeamFormType.eMove:
                    return GetChildPos(memRootTran_move, i);
                default:
                    return Vector3.up;
            }
        }
    }

    void Start()
    {
        mCacheTran = transform;

    }

    void InitMemRootTran(int roleType)
    {
        // The brain type is read from the role table row for roleType and cast to the scene enum.
        CoDef.EBrainType brainType = (CoDef.EBrainType)Formula_cs.GetRoleInfo(roleType).brain_type;
        curBrainType = brainType;
        Transform trueRootTran = null;
        if (brainTypes.Contains(brainType))
        {
            int i = brainTypes.IndexOf(brainType);
            trueRootTran = rootTrans[i];
        }

        // Every root other than the chosen one is destroyed. When the brain type is not listed,
        // trueRootTran stays null, so all roots are destroyed and the cached children stay unset.
        for (int i = 0, imax = brainTypes.Count; i < imax; ++i)
        {
            if (null != rootTrans[i] && trueRootTran != rootTrans[i])
            {
                GameObject.Destroy(rootTrans[i].gameObject);
            }
        }

        if (null == trueRootTran)
        {
            return;
        }

        memRootTran_attack = trueRootTran.FindChild("attack");
        memRootTran_move = trueRootTran.FindChild("move");

        if (null == memRootTran_attack)
        {
            Welvavex.Base.Util.Logger.LogWarning(" memRootTran_attack is null! ");
        }
        if (null == memRootTran_move)
        {
            Welvavex.Base.Util.Logger.LogWarning(" memRootTran_move is null! ");
        }
    }


    Vector3 GetChildPos(Transform tran, int i)
    {
        // A missing transform or an index past the last child both give Vector3.up. For example,
        // with 5 children, i = 5 falls back.
        if (null == tran || i >= tran.childCount)
        {
            return Vector3.up;
        }

         return tran.GetChild(i).position;
        
    }

    private int childLen_soldier;
    private int childLen_archer;
    public CoDef.EBrainType curBrainType;
}

/*
 * Forwards Unity's per-frame Update, FixedUpdate and OnDrawGizmos messages to delegates that other
 * code subscribes and removes through the Attach/Detach pairs, so objects that are not
 * MonoBehaviours can run on this GameObject's engine loop. The public stat, debug and
 * action-string fields are serialized by Unity and so appear in the Inspector.
 */
using Welvavex.Logic.Role.Brain;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic;

public class RoleMonoHandler : MonoBehaviour
{
    public bool ActionFlag;


    public delegate void UpdateFunc();
    private event UpdateFunc hUpdate;

    public static int MatchDebugID = 45;

    public float phAtk;

    public float phDef;

    public float mgAtk;

    public float mgDef;

    public float hp;

    public int debugMemNumber;

    public int DebugID = 4;
    public string tempStr = string.Empty;
    public string ActionStr = "None";
    public string ActionChainStr = "None";
    public string debugFlagState = string.Empty;

    private void Start()
    {

    }
	private void Update()
	{
        // An event with no subscribers is null, and invoking it would throw, so each engine
        // message checks before calling.
        if (hUpdate != null)
        {
            hUpdate.Invoke();
        }
	}

    public delegate void FixedUpdateFunc();
    private event FixedUpdateFunc fixedUpdate;
    private void FixedUpdate()
    {
        if (fixedUpdate != null)
        {
            fixedUpdate.Invoke();
        }
    }

    public delegate void OnDrawGizmosFunc();
    private event OnDrawGizmosFunc gizmosFunc;
    private void OnDrawGizmos()
    {
        if (gizmosFunc != null)
        {
            gizmosFunc();
        }
    }

    public delegate void OnGUIUpdate();
    private event OnGUIUpdate onGUIUpdate;

    public void AttachOnGUI(OnGUIUpdate aOnGUIUpdate)
    {
        onGUIUpdate += aOnGUIUpdate;
    }

    public void DetachOnGUI(OnGUIUpdate aOnGUIUpdate)
    {
        onGUIUpdate -= aOnGUIUpdate;
    }

    public void AttachFixedUpdate(FixedUpdateFunc fixedUpdateFunc)
    {
        fixedUpdate += fixedUpdateFunc;
    }
    public void DetachFixedUpdate(FixedUpdateFunc fixedUpdateFunc)
    {
        fixedUpdate -= fixedUpdateFunc;
    }

    /// <summary>
    /// Subscription uses +=, so attaching the same delegate twice makes it run twice per frame, and
    /// each Detach removes only one of those copies.
    /// </summary>
    public void AttachUpdate(UpdateFunc updatefunc)
    {
        hUpdate += updatefunc;
    }

    public void DetachUpdate(UpdateFunc updatefunc)
    {
        hUpdate -= updatefunc;
    }

    public void AttachOnDrawGizmos(OnDrawGizmosFunc aGizmosFunc)
    {
        gizmosFunc += aGizmosFunc;
    }

    public void DetachOnDrawGizmos(OnDrawGizmosFunc aGizmosFunc)
    {
        gizmosFunc -= aGizmosFunc;
    }

    ~RoleMonoHandler()
    {
    }
}

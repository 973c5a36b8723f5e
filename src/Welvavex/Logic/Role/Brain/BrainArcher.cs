/*
 * Archer brain built on BrainSoldierBase that adds an on-kill reaction and its own chain layouts.
 * Init runs the base setup, then registers IAmKiller through AttachOnIAmKillerCb. Each time that
 * callback fires, an "Arrow2dwb" weapon prefab is spawned at roleCommonParam.targetPos with a
 * random yaw, and the new object is added to roleCommonObj.deathNameList. The two chain builders
 * replace the inherited step lists.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainArcher : BrainSoldierBase
    {
        public BrainArcher()
        {
        }

        public override void Init(Team aOurTeam)
        {
            base.Init(aOurTeam);

            roleCommonCb.AttachOnIAmKillerCb(IAmKiller);
        }

        private void IAmKiller()
        {
            // A null prefab skips the spawn silently, so nothing is added to deathNameList.
            Object arrow = RolePrefabFactory.GetWeaponPrefab("Arrow2dwb");

            if (null != arrow)
            {
                //创建箭的起始角度
                float angle = Random.Range(1,45);
                // This holds the x difference between the role and the target. When the role is at
                // or to the right of the target, the angle is negated.
                float yPosOffset = roleCommonObj.go.transform.position.x -roleCommonParam.targetPos.x;
                if(yPosOffset >= 0)
                    angle = -angle;
              
                // Quaternion(0, sin a, 0, cos a) is a unit rotation about Y by 2a degrees. For
                // example, a = 30 gives (0, 0.5, 0, 0.866), which is 60°, or -60° after negation.
                GameObject go = Object.Instantiate(arrow,roleCommonParam.targetPos,new Quaternion(0f ,Mathf.Sin(angle * Mathf.Deg2Rad),0f,Mathf.Cos(angle * Mathf.Deg2Rad))) as GameObject;
               
                roleCommonObj.deathNameList.Add(go);
            }
        }

        /// <summary>
        /// Argument 0 starts with an eJumpLabel entry. The search, trace, attack and down-check
        /// group comes next, then eJumpLabel 1, then eUnite. needLoop is true.
        /// </summary>
        protected override void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 0));
            needLoop = true;
        }

        /// <summary>
        /// This is the same group as BuildActionChainAttack, minus the trailing eUnite, and looped.
        /// </summary>
        public virtual void BuildActionChainFightTogether(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }
    }
}

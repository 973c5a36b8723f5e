/*
 * Sniper brain whose kill reaction and attack chain match BrainArcher's. Init registers IAmKiller
 * after base setup; each callback spawns an "Arrow2dwb" prefab at the target with a random yaw and
 * records it in deathNameList.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainSniper : BrainSoldierBase
    {
        public BrainSniper()
        {
        }

        public override void Init(Team aOurTeam)
        {
            base.Init(aOurTeam);

            roleCommonCb.AttachOnIAmKillerCb(IAmKiller);
        }

        private void IAmKiller()
        {
            Object arrow = RolePrefabFactory.GetWeaponPrefab("Arrow2dwb");

            if (null != arrow)
            {
                //创建箭的起始角度
                float yPosOffset = roleCommonObj.go.transform.position.x -roleCommonParam.targetPos.x;
                // The float overload of Random.Range includes both ends, so angle lies in [1, 45].
                // That gives a yaw of 2° to 90° after the quaternion below.
                float angle = Random.Range(1f,45f);

                angle = (yPosOffset >= 0)?-angle:angle; 

                // (0, sin a, 0, cos a) rotates 2a degrees about Y. For example, a = 45 gives (0,
                // 0.707, 0, 0.707), which is 90°.
                GameObject go = Object.Instantiate(arrow,roleCommonParam.targetPos,
                new Quaternion(0f ,Mathf.Sin(angle * Mathf.Deg2Rad),
                0f,Mathf.Cos(angle * Mathf.Deg2Rad))) as GameObject;

                roleCommonObj.deathNameList.Add(go);
            }
        }

        /// <summary>
        /// The step list is identical to BrainArcher's: label 0, then search, trace, attack and
        /// down-check, then label 1, then eUnite, looped.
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
    }
}

/*
 * Warrior brain that keeps all BrainSoldierBase command handling and replaces only the layout of
 * BuildActionChainAttack.
 */
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainWarrior : BrainSoldierBase
    {
        public BrainWarrior()
        {
        }

        /// <summary>
        /// This is the base attack layout without the leading eAroundTraceMove. The search, trace
        /// 1, attack and down-check group comes before eJumpLabel 0 and again before eJumpLabel 1,
        /// and the chain is looped.
        /// </summary>
        protected override void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            needLoop = true;
        }
    }
}

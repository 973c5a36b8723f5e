/*
 * Adds three commands to the team flag brain: an assist search loop, a looping assist attack that
 * moves with the legion, and a move-then-attack barrage chain. These are checked before
 * BrainFlagBase, so any other command name goes on to the base switch.
 */
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using System.Collections.Generic;
namespace Welvavex.Logic.Role.Brain
{
	public class BrainFlagSniper : BrainFlagBase
	{
		public BrainFlagSniper()
		{
		}

		/// <summary>
		/// Same dispatch pattern as the base: a chain starts only for a handled command that
		/// produced a non-null list.
		/// </summary>
		public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
		{
			List<ActionBase> actionList = null;
			bool needLoop = false;
			bool handled = true;
			if (cmd == "Tactic1")
			{
				BuildActionChainAssist(out actionList, out needLoop);
			}
			else if (cmd == "AssistAttack")
			{
				BuildActionChainAssistAttack(out actionList, out needLoop);
			}
			else if (cmd == "Move2Barrage")
			{
				// Move2Barrage reads param.targetPos, so param must not be null for this command.
				roleCommonParam.targetPos = param.targetPos;
				BuildActionChainMove2Barrage(out actionList, out needLoop);
			}
			else
			{
				handled = false;
			}
			if (handled)
			{
				if (actionList != null)
				{
					actionChainMgr.StartActionChain(actionList, needLoop);
				}
			}
			else
			{
				base.ExecCmd_Real(cmd, param);
			}
		}

		/// <summary>
		/// Moves to the barrage position and then attacks from it; the chain runs once.
		/// </summary>
		protected virtual void BuildActionChainMove2Barrage(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove2Barrage, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttackBarrage, 0));
			needLoop = false;
		}

		/// <summary>
		/// Moves with the legion and then attacks and checks the target. needLoop makes
		/// actionChainMgr repeat the whole list.
		/// </summary>
		protected virtual void BuildActionChainAssistAttack(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eLegionMove, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
			needLoop = true;
		}

		/// <summary>
		/// Repeats an assist search step followed by an assist move step for as long as the chain
		/// runs.
		/// </summary>
		protected virtual void BuildActionChainAssist(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagSearchAssist, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAssistMove, 0));
			needLoop = true;
		}

		public override bool SearchAssistTeam()
		{
			return false;
		}
	}
}

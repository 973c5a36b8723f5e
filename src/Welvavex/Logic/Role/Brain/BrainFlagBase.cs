/*
 * Drives the flag that leads a team. ExecCmd_Real turns a command string into an ordered list of
 * actions and hands it to actionChainMgr, which runs the list once or in a loop. The Require…
 * methods choose an enemy team, record it with SetTargetTeam and return that team's center flag.
 * SearchCollisionTeam and SearchIsTeamOnTheWay keep the flag clear of friendly teams in
 * ourTeamList. DispatchCmd and LookForward act directly on every soldier of ourTeam.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Welvavex.Logic.Role.Brain
{
	public abstract class BrainFlagBase : BrainBase
	{
		/// <summary>
		/// Written only by SetHelpTeam and read by GetHelpTeam and GetHelpTeamCenterFlag.
		/// </summary>
		protected Team helpTeam;

		/// <summary>
		/// Written only by SetHelpMeTeam and read by GetHelpMeTeam and GetHelpMeTeamCenterFlag.
		/// </summary>
		protected Team helpMeTeam;

		/// <summary>
		/// Starts at Vector3.up, and GetTargetPosFromRole compares against that value as its "not
		/// yet computed" marker.
		/// </summary>
		private Vector3 lastTargetPosFromRole = Vector3.up;

		/// <summary>
		/// Endpoints of the blue line that OnDrawGizmos draws; both fields start at the origin.
		/// </summary>
		private Vector3 gizmos_1 = Vector3.zero;

		private Vector3 gizmos_2 = Vector3.zero;

		protected BrainFlagBase()
		{
		}

		/// <summary>
		/// Several command names share one chain builder, so "Fight" and "BackToAttack" produce the
		/// same chain. A chain starts only if the case left actionList non-null. Names that no case
		/// matches go to the base brain.
		/// </summary>
		public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
		{
			List<ActionBase> actionList = null;
			bool needLoop = false;
			bool handled = true;
			switch (cmd)
			{
			case "BackToAttack":
			case "Fight":
				BuildActionChainTeamTrace(out actionList, out needLoop);
				break;
			case "BackToDefense":
			case "Defense":
				BuildActionChainDefense(out actionList, out needLoop);
				break;
			case "TeamUnite":
			case "FixedPos":
				BuildActionChainFixedPos(out actionList, out needLoop);
				break;
			case "NewTarget":
				BuildActionChainAttack(out actionList, out needLoop);
				break;
			// Victory only stops the running chain and builds nothing, so no new chain replaces
			// it.
			case "Victory":
				BreakCurActionChain();
				break;
			case "FollowLegionOnlyPos":
				BuildActionChainFollowLegionMoveOnPos(out actionList, out needLoop);
				break;
			case "FollowLegion":
				BuildActionChainFollowLegionMove(out actionList, out needLoop);
				break;
			case "Move":
				// The target position must be copied before the chain is built, because the move
				// actions read roleCommonParam.targetPos; for this case param must not be null.
				roleCommonParam.targetPos = param.targetPos;
				BuildActionChainMove(out actionList, out needLoop);
				break;
			case "FixedPosSelf":
				BuildActionChainFixedPosSelf(out actionList, out needLoop);
				break;
			// FightTogether and OnAttack count as handled but do nothing, so they never reach the
			// base brain.
			case "FightTogether":
				break;
			case "OnAttack":
				break;
			case "DefenseImmediately":
				BuildActionChainDefenseImme(out actionList, out needLoop);
				break;
			case "ReinForce":
				BuildActionChainReinforce(out actionList, out needLoop);
				break;
			case "OnlyIdle":
				FlagOnlyeIdle(cmd);
				break;
			default:
				handled = false;
				break;
			}
			if (handled)
			{
				// Cases that leave the list null (Victory, FightTogether, OnAttack, OnlyIdle) keep
				// whatever actionChainMgr state they set or already had.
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

		public override EFlagType IsFlag()
		{
			return EFlagType.eTeam;
		}

		/// <summary>
		/// Forwards the command with the same parameter to each non-null member of ourTeam, passing
		/// true as the third argument; the flag itself does not run it here.
		/// </summary>
		public virtual void DispatchCmd(string cmd, BrainCmdParameter param = null, bool needActorIsAlive = false)
		{
			foreach (Soldier member in ourTeam.GetMemberList())
			{
				if (member != null)
				{
					member.ExeCmd(cmd, param, true);
				}
			}
		}

		/// <summary>
		/// Builds a single idle step that does not repeat; the chain ends after that step.
		/// </summary>
		protected override void BuildActionChainIdle(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 2));
			needLoop = false;
		}

		/// <summary>
		/// Searches for a target first and then moves with the legion; the chain runs once.
		/// </summary>
		protected virtual void BuildActionChainFollowLegionMove(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eLegionMove, 0));
			needLoop = false;
		}

		/// <summary>
		/// Moves with the legion without searching for a target first.
		/// </summary>
		protected virtual void BuildActionChainFollowLegionMoveOnPos(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eLegionMove, 4));
			needLoop = false;
		}

		/// <summary>
		/// Moves to roleCommonParam.targetPos, then turns the flag around, then faces forward. The
		/// order matters because each step works from where the previous one left the flag.
		/// </summary>
		protected virtual void BuildActionChainMove(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMoveOnlyPos, 1));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMoveTurnAround, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagLookForward, 0));
			needLoop = false;
		}

		protected virtual void BuildActionChainFixedPos(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFixedPos, 2));
			needLoop = false;
		}

		/// <summary>
		/// Uses the flag's own fixed-position action rather than eFixedPos, which "FixedPos" and
		/// "TeamUnite" use.
		/// </summary>
		protected virtual void BuildActionChainFixedPosSelf(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagFixedPosSelf, 2));
			needLoop = false;
		}

		/// <summary>
		/// Waits for the team to gather, then runs a search, attack, check and move cycle. needLoop
		/// is true, so actionChainMgr repeats the list.
		/// </summary>
		protected virtual void BuildActionChainReinforce(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 1));
			needLoop = true;
		}

		/// <summary>
		/// The search, attack and target-down check sit between two jump-label steps. Unlike
		/// BuildActionChainTrace, this chain has no move step and needLoop is false.
		/// </summary>
		protected virtual void BuildActionChainTeamTrace(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
			needLoop = false;
		}

		protected virtual void BuildActionChainTrace(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
			needLoop = true;
		}

		/// <summary>
		/// The target team is cleared first, so the search step starts with no leftover target.
		/// needLoop keeps the defense cycle running.
		/// </summary>
		protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
		{
			SetTargetTeam(null);
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 6));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
			needLoop = true;
		}

		/// <summary>
		/// Begins with the flag's defense action instead of a search. It then attacks, checks and
		/// waits for the team to gather, once.
		/// </summary>
		protected virtual void BuildActionChainDefenseImme(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagDefense, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite, 1));
			needLoop = false;
		}

		/// <summary>
		/// Used for "NewTarget": attacks the already chosen target without searching and ends by
		/// waiting for the team to gather.
		/// </summary>
		protected virtual void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite, 1));
			needLoop = false;
		}

		/// <summary>
		/// The order is members first, then a reset of the flag's chain manager, which leaves the
		/// flag with no running chain.
		/// </summary>
		protected virtual void FlagOnlyeIdle(string cmd)
		{
			DispatchCmd(cmd, null, false);
			actionChainMgr.Reset();
		}

		/// <summary>
		/// Prefers the first live team of soldier kind in targetLegion.Teams. For example, with
		/// teams [dead, non-soldier A, soldier B] it picks B at once; with [non-soldier A,
		/// non-soldier C] it falls back to C, the last live one. If targetLegion is null, the
		/// target stays cleared.
		/// </summary>
		public override void RequireTargetTeam(out ITargetFlag targetFlag)
		{
			SetTargetTeam(null);
			targetFlag = null;
			if (targetLegion != null)
			{
				Team lastLiveTeam = null;
				Team[] teams = targetLegion.Teams;
				foreach (Team team in teams)
				{
					if (team == null || !team.IsAlive())
					{
						continue;
					}
					if (team.GetKind() == (int)ETeamType.eSoldier)
					{
						SetTargetTeam(team);
						targetFlag = targetTeam.GetCenterFlag();
						return;
					}
					lastLiveTeam = team;
				}
				if (lastLiveTeam != null)
				{
					SetTargetTeam(lastLiveTeam);
					targetFlag = targetTeam.GetCenterFlag();
				}
			}
		}

		/// <summary>
		/// Returns the center flag of the nearest live team in targetLegion, considering only teams
		/// closer than 9999. The target team stays null and nothing is added to any engage list.
		/// </summary>
		public override void RequireTargetTeamWithoutAddEngage(out ITargetFlag aTargetFlag)
		{
			aTargetFlag = null;
			if (targetLegion != null)
			{
				float distance = 9999f;
				Vector3 position = roleCommonObj.thisActor.GetPosition();
				SetTargetTeam(null);
				aTargetFlag = null;
				Team[] teams = targetLegion.Teams;
				foreach (Team team in teams)
				{
					if (team != null && team.IsAlive())
					{
						Vector3 position2 = team.GetPosition();
						float curDistance = Vector3.Distance(position, position2);
						if (curDistance < distance)
						{
							distance = curDistance;
							SetTargetTeam(null);
							aTargetFlag = team.GetCenterFlag();
						}
					}
				}
			}
		}

		/// <summary>
		/// Ranks enemy teams whose center flag has an empty engage list. First choice is a
		/// prioritised team within search_scope, then the nearest such free team, then the nearest
		/// live team of any state. The chosen flag gets this actor added to its engage list.
		/// Returns true when a flag was chosen.
		/// </summary>
		public virtual bool RequireTargetTeamByRoleType(out ITargetFlag aTargetFlag)
		{
			float nearestDistance = 9999f;
			float nearestFreeDistance = 9999f;
			Vector3 position = roleCommonObj.thisActor.GetPosition();
			SortedList sortedList = new SortedList();
			Team nearestTeam = null;
			Team nearestFreeTeam = null;
			SetTargetTeam(null);
			aTargetFlag = null;
			Team[] teams = targetLegion.Teams;
			foreach (Team enemyTeam in teams)
			{
				if (enemyTeam != null && enemyTeam.IsAlive())
				{
					float num3 = roleCommonParam.radius;
					float num4 = num3;
					num3 = roleCommonParam.property.max_attack_scope;
					float num5 = num4 + num3;
					num3 = enemyTeam.GetCenterFlag().GetProperty().max_attack_scope;
					float num6 = num5 + num3 + enemyTeam.GetCenterFlag().GetRadius();
					Vector3 position2 = enemyTeam.GetPosition();
					float distance = Vector3.Distance(position, position2);
					if (distance < nearestDistance)
					{
						nearestDistance = distance;
						nearestTeam = enemyTeam;
						// Tracks the nearest live team as the last fallback; aTargetFlag is
						// overwritten later if a better candidate exists.
						aTargetFlag = enemyTeam.GetCenterFlag();
					}
					// A team counts as free only when its engage list exists and holds no entries.
					if (enemyTeam.GetCenterFlag().GetEngageList() != null && 0 >= enemyTeam.GetCenterFlag().GetEngageList().Count)
					{
						if (distance <= roleCommonParam.property.search_scope && ESoldierCarceer.Normal != roleCommonParam.soldierCarceer)
						{
							ESoldierCarceer eSoldierCarceer = enemyTeam.soldierCarceer;
							if (ESoldierCarceer.Normal == eSoldierCarceer)
							{
								// A Normal enemy gets key -1, which sorts before every
								// non-negative priority key. For equal keys, the first team met in
								// array order keeps the slot.
								if (!sortedList.ContainsKey(-1))
								{
									sortedList.Add(-1, enemyTeam);
								}
							}
							else
							{
								// The key comes from the priority table indexed by our career and
								// then the enemy's career. SortedList orders keys ascending, so
								// the smallest key wins at index 0.
								int key = CAttackPriority.priority[roleCommonParam.soldierCarceer][eSoldierCarceer];
								if (!sortedList.ContainsKey(key))
								{
									sortedList.Add(key, enemyTeam);
								}
							}
						}
						if (distance < nearestFreeDistance)
						{
							nearestFreeDistance = distance;
							nearestFreeTeam = enemyTeam;
						}
					}
				}
			}
			// The three branches form the fallback order: priority list, then nearest free team,
			// then nearest team. Each branch registers this actor in the chosen flag's engage
			// list.
			if (sortedList != null && 0 < sortedList.Count)
			{
				SetTargetTeam((Team)sortedList.GetByIndex(0));
				aTargetFlag = targetTeam.GetCenterFlag();
				aTargetFlag.AddEngageList(roleCommonObj.thisActor);
			}
			else if (nearestFreeTeam != null)
			{
				SetTargetTeam(nearestFreeTeam);
				aTargetFlag = targetTeam.GetCenterFlag();
				aTargetFlag.AddEngageList(roleCommonObj.thisActor);
			}
			else if (nearestTeam != null)
			{
				SetTargetTeam(nearestTeam);
				aTargetFlag = targetTeam.GetCenterFlag();
				aTargetFlag.AddEngageList(roleCommonObj.thisActor);
			}
			if (aTargetFlag != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Picks the nearest live team in targetTeamList and accepts it only when it is within
		/// combined reach. Otherwise it takes the first live team in hateList. If neither applies,
		/// the target stays cleared and targetFlag is null.
		/// </summary>
		public override void RequireDefenseTargetTeam(out ITargetFlag targetFlag)
		{
			float distance = 9999f;
			Vector3 position = roleCommonObj.thisActor.GetPosition();
			Team nearestTeam = null;
			SetTargetTeam(null);
			targetFlag = null;
			foreach (Team enemyTeam in targetTeamList)
			{
				if (enemyTeam.IsAlive())
				{
					Vector3 position2 = enemyTeam.GetPosition();
					float curDistance = Vector3.Distance(position, position2);
					if (curDistance < distance)
					{
						distance = curDistance;
						nearestTeam = enemyTeam;
					}
				}
			}
			if (nearestTeam != null && nearestTeam.IsAlive())
			{
				// Reach is the sum of both radii and both maximum attack scopes. For example, 1 +
				// 5 + 4 + 1 = 11, so a team at distance 10 is taken and one at 12 is not.
				float reach = roleCommonParam.radius + roleCommonParam.property.max_attack_scope + nearestTeam.GetCenterFlag().GetProperty().max_attack_scope + nearestTeam.GetCenterFlag().GetRadius();
				if (distance < reach)
				{
					SetTargetTeam(nearestTeam);
					targetFlag = nearestTeam.GetCenterFlag();
					return;
				}
			}
			// hateList is read in stored order, and SortHate does nothing here, so this class
			// never reorders it.
			if (targetFlag == null && hateList != null && hateList.Count > 0)
			{
				foreach (BrainCmdParameter hate in hateList)
				{
					if (hate != null && hate.TargetParamTeam != null && hate.TargetParamTeam.IsAlive())
					{
						SetTargetTeam(hate.TargetParamTeam);
						targetFlag = targetTeam.GetCenterFlag();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns 0, 1 or 2 and sets our center flag's stop-move state to match. It returns at the
		/// first live friendly team that is in eFlagMove and whose center lies within the sum of
		/// both radii. For example, radii 3 and 2 at distance 4 overlap.
		/// </summary>
		public virtual int SearchCollisionTeam()
		{
			for (int i = 0; i < ourTeamList.Count; i++)
			{
				Team team = ourTeamList[i];
				if (team == ourTeam || !team.IsAlive())
				{
					continue;
				}
				if (team.GetCenterFlag().roleCommonObj.brain.GetActionType() != ERoleAction.eFlagMove)
				{
					continue;
				}
				Vector3 position = team.GetCenterFlag().GetPosition();
				Vector3 position2 = ourTeam.GetCenterFlag().GetPosition();
				float distance = Vector3.Distance(position, position2);
				float ourRadius = ourTeam.GetCenterFlag().GetRadius();
				float otherRadius = team.GetCenterFlag().GetRadius();
				float radiusSum = ourRadius + otherRadius;
				if (radiusSum < distance)
				{
					continue;
				}
				// Of two overlapping moving teams, ours yields only if the other one is still
				// moving (return 2). If the other is already stopped, ours resumes (return 1), so
				// both never wait on each other.
				if (!team.GetCenterFlag().GetBStopMove())
				{
					ourTeam.GetCenterFlag().SetBStopMove(true);
					return 2;
				}
				ourTeam.GetCenterFlag().SetBStopMove(false);
				return 1;
			}
			ourTeam.GetCenterFlag().SetBStopMove(false);
			return 0;
		}

		/// <summary>
		/// Checks live friendly teams in list order and stops at the first match. eIn means
		/// targetPos lies inside that team's radius; eThrough means the actor already touches that
		/// team. In both cases outPos gets a detour point 1.5 times the summed radii away.
		/// </summary>
		public virtual ETargetAndTeam SearchIsTeamOnTheWay(out Vector3 outPos, Vector3 targetPos, Actor thisActor)
		{
			outPos = MathUtil.Vector3zero;
			// This quaternion is roughly a quarter turn about the Y axis, so rotating a direction
			// by it gives a sideways direction in the horizontal plane.
			Quaternion rotation = new Quaternion(0f, 0.707f, 0f, 0.707f);
			foreach (Team team in ourTeamList)
			{
				if (team == null || !team.IsAlive() || team == ourTeam)
				{
					continue;
				}
				Vector3 position = team.GetCenterFlag().GetPosition();
				float radius = team.GetCenterFlag().GetRadius();
				float actorRadius = thisActor.GetRadius();
				float radiusSum = radius + actorRadius;
				if (Vector3.Distance(position, targetPos) <= radius)
				{
					Vector3 normalized = (thisActor.GetPosition() - position).normalized;
					// The detour starts at the actor and points away from the blocking team. For
					// example, radii 2 and 1 give a point 4.5 units back along that line.
					outPos = normalized * radiusSum * 1.5f + thisActor.GetPosition();
					return ETargetAndTeam.eIn;
				}
				Vector3 position2 = thisActor.GetPosition();
				if (radiusSum >= Vector3.Distance(position, position2))
				{
					Vector3 lhs = (targetPos - thisActor.GetPosition()).normalized;
					lhs = rotation * lhs;
					Vector3 rhs = (position - thisActor.GetPosition()).normalized;
					float dot = Vector3.Dot(lhs, rhs);
					// A positive dot product means the sideways vector points toward the blocking
					// team. It is flipped so the detour point lies on the far side of the team's
					// center.
					if (dot > 0f)
					{
						lhs = -lhs;
					}
					outPos = lhs * radiusSum * 1.5f + position;
					return ETargetAndTeam.eThrough;
				}
			}
			return ETargetAndTeam.eNone;
		}

		/// <summary>
		/// Takes the first live team in hateList, then sets both the target team and
		/// roleCommonObj.targetFlag. Returns false when the list is empty or holds no live team.
		/// </summary>
		public virtual bool RequireHateTargetTeam(out Team aTargetTeam)
		{
			aTargetTeam = null;
			if (hateList.Count > 0)
			{
				foreach (BrainCmdParameter hate in hateList)
				{
					if (hate != null && hate.TargetParamTeam != null && hate.TargetParamTeam.IsAlive())
					{
						aTargetTeam = hate.TargetParamTeam;
						SetTargetTeam(hate.TargetParamTeam);
						roleCommonObj.targetFlag = targetTeam.GetCenterFlag();
						return true;
					}
				}
			}
			return false;
		}

		public void ResetCenterFlagBStopMove()
		{
			ourTeam.GetCenterFlag().SetBStopMove(false);
		}

		/// <summary>
		/// Left empty on purpose, so hate entries keep the order in which they were added.
		/// </summary>
		protected override void SortHate(BrainCmdParameter param)
		{
		}

		protected override void BreakCurActionChain()
		{
			actionChainMgr.Reset();
		}

		public void EnableTeamCollisionDetection(bool b)
		{
			ourTeam.GetCenterFlag().EnableCollisionDetection(b);
		}

		public void SetHelpTeam(Team t)
		{
			helpTeam = t;
		}

		public Team GetHelpTeam()
		{
			return helpTeam;
		}

		public void SetHelpMeTeam(Team t)
		{
			helpMeTeam = t;
		}

		/// <summary>
		/// Turns each member's GameObject toward the given point; members without roleCommonObj are
		/// skipped.
		/// </summary>
		public void LookForward(Vector3 v3)
		{
			if (ourTeam == null)
			{
				return;
			}
			List<Soldier> memberList = ourTeam.GetMemberList();
			foreach (Soldier item in memberList)
			{
				if (item != null && item.roleCommonObj != null)
				{
					item.roleCommonObj.go.transform.LookAt(v3);
				}
			}
		}

		public Team GetHelpMeTeam()
		{
			return helpMeTeam;
		}

		/// <summary>
		/// Returns the average position of the live members of ourTeam and stores it in
		/// lastTargetPosFromRole. For example, members at (0,0,0) and (2,0,4) give (1,0,2).
		/// </summary>
		public Vector3 GetTargetPosFromRole()
		{
			if (ourTeam != null && ourTeam.GetMemberList() != null)
			{
				Vector3 position = roleCommonObj.targetFlag.GetPosition();
				Vector3 sum = new Vector3(0f, 0f, 0f);
				float count = 0f;
				using (List<Soldier>.Enumerator enumerator = ourTeam.GetMemberList().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Actor current = enumerator.Current;
						if (current != null && current.IsAlive())
						{
							sum += current.GetPosition();
							count += 1f;
						}
					}
				}
				sum *= 1f / count;
				if (Vector3.up == lastTargetPosFromRole)
				{
					lastTargetPosFromRole = sum;
				}
				else
				{
					lastTargetPosFromRole = sum;
				}
				return lastTargetPosFromRole;
			}
			return Vector3.zero;
		}

		public Flag GetHelpMeTeamCenterFlag()
		{
			if (helpMeTeam != null)
			{
				return helpMeTeam.GetCenterFlag();
			}
			return null;
		}

		public ITargetFlag GetHelpTeamCenterFlag()
		{
			if (helpTeam != null)
			{
				return helpTeam.GetCenterFlag();
			}
			return null;
		}

		/// <summary>
		/// Copies another flag's target team if that flag's target is alive; otherwise leaves our
		/// target unchanged and returns null.
		/// </summary>
		public ITargetFlag GetAssistTargetTeam(ITargetFlag flag)
		{
			ITargetFlag targetFlag = flag.GetTargetFlag();
			if (targetFlag != null && targetFlag.IsAlive())
			{
				SetTargetTeam(flag.GetTargetTeam());
				return targetFlag;
			}
			return null;
		}

		/// <summary>
		/// Draws only in the Unity editor's gizmo pass and has no effect on game logic.
		/// </summary>
		private void OnDrawGizmos()
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(gizmos_1, gizmos_2);
		}

		/// <summary>
		/// Asks a live target to retarget onto our team, which drives the target into its own
		/// ReSetTarget.
		/// </summary>
		public override void PlayWithMe(ITargetFlag _target)
		{
			if (_target != null && _target.IsAlive())
			{
				_target.ReSetTarget(GetOurTeam());
			}
		}

		/// <summary>
		/// Issues "NewTarget", the same name ExecCmd_Real maps to BuildActionChainAttack. The
		/// target must be set first because the attack chain works against it.
		/// </summary>
		public override void ReSetTarget(Team _targetTeam)
		{
			SetTargetTeam(_targetTeam);
			roleCommonObj.targetFlag = _targetTeam.GetCenterFlag();
			ExecCmd("NewTarget", null, true);
		}

		/// <summary>
		/// The default flag does not search for teams to assist; subclasses may override this.
		/// </summary>
		public virtual bool SearchAssistTeam()
		{
			return false;
		}
	}
}

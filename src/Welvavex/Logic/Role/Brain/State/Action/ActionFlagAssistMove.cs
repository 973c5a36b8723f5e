/*
 * Moves a role whose brain is a flag brain toward the centre flag of the team it is helping, and
 * follows that flag if it moves. On the first Update, eReady fetches the flag, turns the role
 * toward it, sets the nav destination, dispatches FollowFlag and sets the update frequency to 5.
 * Each eRunning poll then reads the nav agent and finishes when the remaining distance fits inside
 * the flag radius plus the role radius, when the path is only partial, or when the flag dies.
 * SetTargetPos and the terminal branch use isMoving to keep the eMoveStart and eIdle animation
 * messages paired.
 */
using System;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFlagAssistMove : ActionBase
    {
        /// <summary>
        /// Cast from roleCommonObj.brain in OnEnable(true). The eReady branch dereferences it, so
        /// the action has to be enabled before its first Update.
        /// </summary>
        private BrainFlagBase brain;
        /// <summary>
        /// Chosen in eReady and checked for null and liveness again on every running poll.
        /// </summary>
        private ITargetFlag targetFlag;

        /// <summary>
        /// The last position given to navigation. A new destination is set only when the flag's
        /// position differs from this one, so a flag that has not moved does not reset the path on
        /// every poll.
        /// </summary>
        private UnityEngine.Vector3 lastTargetPos = UnityEngine.Vector3.zero;

        /// <summary>
        /// True between an eMoveStart message and the following eIdle message, so idle is sent only
        /// after a move start.
        /// </summary>
        private bool isMoving = false;

        public ActionFlagAssistMove()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                // A direct cast, so it throws InvalidCastException if the role's brain is not a
                // BrainFlagBase.
                this.brain = (BrainFlagBase)roleCommonObj.brain;
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady;
            }
            else
            {
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
            }

            base.OnEnable(flag);

        }

        public override void Update()
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (state)
            {
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady:
                    {
                        //获得目标
                        targetFlag = brain.GetHelpTeam().GetCenterFlag();
                        // With no living flag there is nothing to assist, so the action goes to
                        // eDone instead of running.
                        if (targetFlag != null && targetFlag.IsAlive())
                        {
                            UnityEngine.Vector3 targetPos = targetFlag.GetPosition();
                            lastTargetPos = targetPos;
                            //转身
                            roleCommonObj.thisActor.SetTurnAround(targetPos - roleCommonObj.go.transform.position);
                            this.SetTargetPos(targetPos);
                            this.brain.DispatchCmd("FollowFlag", null);
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning;
                            SetUpdateFreq(5);
                        }
                        else
                        {
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                        }
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning:
                    {
                        if (targetFlag != null && targetFlag.IsAlive())
                        {
                            //达到目的地判断
                            double dis = targetFlag.GetRadius() + roleCommonParam.radius;
                            // remainingDistance is trusted only when the path is complete. A
                            // partial path ends the action, and any other status, such as
                            // PathInvalid, falls through to the branch that keeps moving.
                            if (roleCommonObj.navAgent.pathStatus == UnityEngine.NavMeshPathStatus.PathComplete && roleCommonObj.navAgent.remainingDistance <= dis)
                            {
                                state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                                SetUpdateFreq(1);
                            }
                            //不完整路径判断,直接退出使用备用状态处理
                            else if (roleCommonObj.navAgent.pathStatus == UnityEngine.NavMeshPathStatus.PathPartial)
                            {
                                state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                            }
                            //继续移动
                            else
                            {
                                SetUpdateFreq(5);
                                // Resume is called on every continuing poll, so the agent moves
                                // again even if something stopped it between polls.
                                roleCommonObj.navAgent.Resume();

                                UnityEngine.Vector3 targetPos = UnityEngine.Vector3.zero;
                                targetPos = targetFlag.GetPosition();
                                // Unity's Vector3 != treats positions within a very small
                                // tolerance as equal, so tiny jitter in the flag position does not
                                // reset the destination.
                                if (lastTargetPos != targetPos)
                                {
                                    lastTargetPos = targetPos;
                                    this.SetTargetPos(targetPos);
                                }
                            }
                        }
                        else
                        {
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                        }
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eFail:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eStop:
                    {
                        // Sends idle only if a move start was sent before. isMoving is cleared
                        // here, so repeated terminal Updates call the completion handler again
                        // without sending idle again.
                        if (isMoving)
                        {
                            this.isMoving = false;
                            this.SendMessage(EPlayAnimType.eIdle);
                        }
                        InvokeActionCompleteHandler();
                        break;
                    }
            }
        }

        /// <summary>
        /// Sets the nav destination with a stopping distance of zero, so the radius check in Update
        /// decides arrival, not the agent. The move-start animation is sent only on the first call
        /// since the last idle.
        /// </summary>
        private void SetTargetPos(UnityEngine.Vector3 targetPos)
        {
            roleCommonObj.SetNavDestination(targetPos);
            roleCommonObj.navAgent.stoppingDistance = 0;
            if (!isMoving)
            {
                isMoving = true;
                this.SendMessage(EPlayAnimType.eMoveStart);
            }
        }
    }
}

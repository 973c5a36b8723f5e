/*
 * Walks a role to roleCommonParam.targetPos. eReady faces the point, sets the nav destination and
 * tells a legion brain "FollowLegionOnlyPos". eRunning re-issues the destination on each tick
 * until the role is within sqrt(0.3), about 0.55 units, on the flat plane. Cleanup stops the
 * agent, completes or detaches, and then starts a fight unless the parameter asks for eOnlyMove.
 * The knock helpers at the end steer around an obstacle by offsetting the destination from the
 * role's position.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using Welvavex.Base.Util;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// only work in trigger
    /// </summary>
    public class ActionFlagMoveOnlyPosParam : ActionParameterBase
    {
        /// <summary>
        /// Chooses what happens on arrival: eNone calls Fight("Fight") after completing, and
        /// eOnlyMove just completes.
        /// </summary>
        public enum EType
        {
            eNone,//走到操作员时遇见战斗并反击
            eOnlyMove //走到地点就更行里层返回true
        }

        /// <summary>
        /// The default of eNone means a fight starts on arrival unless the caller sets eOnlyMove.
        /// </summary>
        public EType posMoveType = EType.eNone;
    }
    /// <summary>
    /// 向特定目标点移动,
    /// </summary>
    public class ActionFlagMoveOnlyPos : ActionBase
    {
        BrainLegionBase brain;

        float catchupRadiusMin;
        float catchupRadiusMax;

        Vector3 targetPos = MathUtil.Vector3zero;
        Vector3 lastTargetPos = MathUtil.Vector3zero;
        Vector3 tempTargetPos = MathUtil.Vector3zero;
        Vector3 tempVector3 = MathUtil.Vector3zero;


        bool isMoving = false;

        ActionFlagMoveOnlyPosParam param;
        ETargetAndTeam tempMoveFlag = ETargetAndTeam.eNone;

        public ActionFlagMoveOnlyPos()
            :
            base()
        { }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                // The cast throws if the brain is not a BrainLegionBase. The null check in eReady
                // covers only a null brain.
                brain = (BrainLegionBase)roleCommonObj.brain;

                state = EActionState.eReady;
            }
            else
            {
                state = EActionState.eDone;
            }

            base.OnEnable(flag);
        }

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionFlagMoveOnlyPosParam)param;
        }

        public override void Update()
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (state)
            {
                case EActionState.eReady:

                    SetUpdateFreq(5);

                    Vector3 endPos = roleCommonParam.targetPos;
                    // Recorded so the knock logic can tell whether its offset target differs from
                    // the current destination.
                    lastTargetPos = endPos;
                    roleCommonObj.thisActor.SetTurnAround(endPos- roleCommonObj.go.transform.position);

                    SetTargetPos(endPos);

                    if (brain != null)
                    { 
                        brain.DispatchCmd("FollowLegionOnlyPos");
                    }
                    state = EActionState.eRunning;
                    break;
                case EActionState.eRunning:
                    // If the actor is missing or dead, the state stays eRunning and nothing is
                    // re-issued on that tick.
                    if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.IsAlive())
                    {
                        // Arrival uses the squared flat distance: 0.3 squared means about 0.548
                        // units. Example: 0.5 units away gives 0.25, which counts as arrived.
                        Vector3 flatTargetPos = roleCommonParam.targetPos;
                        //目标高度重设 ，因为我不需要高度差太大
                        flatTargetPos.y = roleCommonObj.thisActor.GetPosition().y;
                        //如果距离足够近则代表已经达到目的地，可以发送到达信号
                        if ((roleCommonObj.thisActor.GetPosition() - flatTargetPos).sqrMagnitude <= 0.3f)
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            // Re-reads roleCommonParam.targetPos on every tick, so a target moved
                            // by other code is followed without restarting the action.
                            endPos = roleCommonParam.targetPos;
                            SetTargetPos(endPos);
                        }
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    roleCommonObj.navAgent.Stop();

                    if (roleCommonObj.thisActor.callBackToTeamCb != null)
                    {
                    }
                    // Completion or detach happens before Fight is called, so the fight command
                    // follows the completion handler.
                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }

                    if (param.posMoveType != ActionFlagMoveOnlyPosParam.EType.eOnlyMove)
                    {
                        roleCommonObj.thisActor.Fight("Fight");
                    }
                    
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Speed is set first, and the destination is applied only when the agent is enabled.
        /// lastTargetPos is updated either way.
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
                roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            

            if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.enabled)
            {
                roleCommonObj.SetNavDestination(targetPos);
                SetUpdateFreq(5);
            }

            // 预防在临边点上移动抖动现象
            roleCommonObj.navAgent.stoppingDistance = 0;
            lastTargetPos = targetPos;
        }

        void OnKnockMoveEnd()
        {
            // After a knock, the role heads back to the original roleCommonParam.targetPos.
            SetTargetPos(roleCommonParam.targetPos);
        }

        //easy knock 这样就无法按照实际问题走了
        bool OnKnockUpdate(Vector3 knockTargetPos, float knockRadius)
        {
            Vector3 fixedTargetPos = roleCommonParam.targetPos;
            Vector3 selfPosition = roleCommonObj.thisActor.GetPosition();

            // Produces an offset relative to the role, sized by own radius plus knockRadius, which
            // is then made absolute by adding the role's position.
            roleCommonObj.brain.knock.CalPosAfterOffser(ref knockTargetPos, selfPosition, fixedTargetPos, roleCommonObj.thisActor.GetRadius() + knockRadius);

            knockTargetPos += selfPosition;

            // Resets the destination and moves to update frequency 10 only when the offset target
            // differs from the last destination.
            if (lastTargetPos != knockTargetPos)
            {
                SetTargetPos(knockTargetPos);
                SetUpdateFreq(10);
            }

            // Within 0.1 of the offset point the knock type is reset to 0 and false is returned,
            // which ends the knock path.
            if (roleCommonObj.navAgent.remainingDistance <= 0.1f)
            {
                roleCommonObj.brain.knock.knockType = 0;
                return false;
            }
            return true;//继续寻路
        }
    }
}

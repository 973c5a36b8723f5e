/*
 * Drives a legion member against its target flag. eWait and eBuildingWait chase or fight the flag,
 * while the other modes only check it once. The first eReady tick fixes maxRadius as the reach at
 * which the unit stops moving and fights. SetTargetPos picks between moving and fighting, with
 * isMoving making sure FollowLegion and Fight are each dispatched only when the unit switches
 * between the two. Battle begin and end callbacks bracket the wait modes, and the end callback
 * fires on every disable. When finishing, an eAvenge break sends AvengeOver and suppresses
 * completion; every other mode sends OnlyIdle to the legion brain and completes.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionCheckFlagDownParam : ActionParameterBase
    {
        /// <summary>
        /// eNoWait and eAvenge only check the flag; eWait chases and fights; eBuildingWait fights
        /// in place and gives up once the target is out of reach.
        /// </summary>
        public enum EType {eNoWait=0,eWait,eAvenge, eBuildingWait }
        public EType needWait;
    }

    public class ActionCheckTargetLegionDown : ActionBase
    {
        ActionCheckFlagDownParam param;
        BrainBase brain;
        ITargetFlag targetFlag;
        /// <summary>
        /// Sum of both radii, the max attack scope and a 0.1 margin; computed once on the ready
        /// tick.
        /// </summary>
        float maxRadius;
        /// <summary>
        /// true while following the legion towards the flag, false once Fight has been dispatched
        /// or before any move.
        /// </summary>
        bool isMoving;
        Vector3 lastTargetPos = MathUtil.Vector3zero;
        public ActionCheckTargetLegionDown()
        {

        }

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionCheckFlagDownParam)param;
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                brain = roleCommonObj.brain;
                state = EActionState.eReady;
            }
            else
            {
                state = EActionState.eDone;
                // Fires on every disable, even when the begin callback never ran because the
                // target was already gone.
                if (roleCommonObj.thisActor.onLegionBattleSEEndCb != null)
                {
                    roleCommonObj.thisActor.onLegionBattleSEEndCb();
                }
            }

            base.OnEnable(flag);
        }

        public override void Update()
        {
            targetFlag = roleCommonObj.targetFlag;

            switch (state)
            {
                case EActionState.eReady:
                    // In the wait modes a target that can no longer be targeted finishes normally
                    // with eDone rather than eBreak.
                    if (param.needWait == ActionCheckFlagDownParam.EType.eWait||param.needWait==ActionCheckFlagDownParam.EType.eBuildingWait)
                    {
                        if (targetFlag == null || !targetFlag.BeTarget())
                        {
                            state = EActionState.eDone;
                        }
                        else
                        {
                            if (roleCommonObj.thisActor.onLegionBattleSEBeginCb != null)
                            {
                                roleCommonObj.thisActor.onLegionBattleSEBeginCb();
                            }
                            // Example: flag radius 5, own radius 1 and max_attack_scope 2 give
                            // 8.1, so the unit chases while farther than 8.1 from the flag centre.
                            maxRadius = targetFlag.GetRadius() + roleCommonObj.thisActor.GetRadius() + roleCommonParam.property.max_attack_scope +0.1f;
                            state = EActionState.eRunning;
                            if (brain != null)
                            {
                                Vector3 targetPos = targetFlag.GetPosition();
                                // The brain moves this target to the top before the first
                                // positioning call.
                                brain.SetTargetToTop();
                                SetTargetPos(targetPos);
                            }
                        }
                    }
                    else if (targetFlag == null || !targetFlag.BeTarget())
                    {                       
                        // In the non-wait modes a lost target ends with eBreak, which in eAvenge
                        // mode leads to AvengeOver below.
                        state = EActionState.eBreak;
                    }
                    else
                    {
                        // A target that is still valid in a non-wait mode just completes, since
                        // those modes only check.
                        state = EActionState.eDone;
                    }
                    // Every branch of eReady leaves with update frequency 1.
                    SetUpdateFreq(1);
                    break;
                case EActionState.eRunning:
                    if (targetFlag != null)
                    {
                        if (!targetFlag.BeTarget())
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            Vector3 targetPos = targetFlag.GetPosition();
                            // The guard covers only the SetTargetPos call; if the brain is null
                            // the state stays eRunning with no movement.
                            if(roleCommonObj.brain!=null)
                            SetTargetPos(targetPos);
                        }
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                case EActionState.eBreak:
                    // When true, the completion handler is skipped because AvengeOver has taken
                    // over the brain.
                    bool inAvenge = false;
                    if (param.needWait == ActionCheckFlagDownParam.EType.eAvenge)
                    {
                        if (state == EActionState.eBreak)//只有被杀死进入的break
                        {
                            if (brain != null)
                            {
                                brain.ExecCmd("AvengeOver");
                                inAvenge = true;
                            }
                        }
                    }
                    else
                    {
                        // Any mode other than eAvenge requires a BrainLegionBase; any other brain
                        // type throws InvalidCastException here.
                        BrainLegionBase legionbrain = (BrainLegionBase)brain;
                        legionbrain.DispatchCmd("OnlyIdle", null,false);
                    }
                    if (!inAvenge)
                        InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Compares squared distances to avoid a square root; with maxRadius 8.1 the threshold is
        /// 65.61.
        /// </summary>
        void SetTargetPos(Vector3 targetPos)
        {
            Vector3 thisPos = roleCommonObj.thisActor.GetPosition();
            if ((thisPos - targetPos).sqrMagnitude > maxRadius * maxRadius)
            {
                // eBuildingWait does not chase. Once the target is beyond reach the unit goes idle
                // and the action ends.
                if (param.needWait == ActionCheckFlagDownParam.EType.eBuildingWait)
                {
                    BrainLegionBase legionBrain = (BrainLegionBase)brain;
                    legionBrain.DispatchCmd("OnlyIdle", null, false);
                    state = EActionState.eDone;
                }
                else
                    MoveToTarget(targetPos);
                // Checked after the move decision in both modes, so the brain can drop the target
                // and end the action even while a move has just been issued.
                if (roleCommonObj.brain.AbandonHate(targetPos))
                {
                    state = EActionState.eDone;
                }
            }
            else
            {
                GoOnAttack();
            }
        }
        /// <summary>
        /// Dispatches FollowLegion only when the unit first starts moving. The destination's y is
        /// pinned to the battle nav-mesh flag height so the agent is always given a point at that
        /// height.
        /// </summary>
        void MoveToTarget( Vector3 targetPos,float minDis=-1)
        {
            if (!isMoving)
            {
                isMoving = true;
                BrainLegionBase legionBrain = (BrainLegionBase)brain;
                legionBrain.DispatchCmd("FollowLegion", null, false);
            }
            targetPos.y = BattleTeam.BattleTeamCommonDef.CommonBattleNavMesnFlagY;
            if (minDis == -1)
            {
                minDis = maxRadius;
            }
            roleCommonObj.navAgent.stoppingDistance = 0;
            roleCommonObj.SetNavDestination(targetPos);
        }
        /// <summary>
        /// Acts only when the unit switches from moving: it stops the agent, turns to face the
        /// target flag's object and dispatches Fight once.
        /// </summary>
        void GoOnAttack()
        {
            if (isMoving)
            {
                isMoving = false;
                roleCommonObj.navAgent.Stop();
                BrainLegionBase legionBrain = (BrainLegionBase)brain;
                roleCommonObj.thisActor.GetGameObject().transform.LookAt(roleCommonObj.targetFlag.GetGameObject().transform);
                legionBrain.DispatchCmd("Fight", null, false);
            }           
        }
        /// <summary>
        /// Picks a point on the circle of radius maxRadius around the target, sidestepping towards
        /// the side of offset. Example: target at the origin, self at (10,0,0), maxRadius 8 and
        /// offset (0,0,1). The direction to the target is (-1,0,0), and crossing up with it gives
        /// (0,0,1), which is kept because its dot with offset is positive. Then (10,0,8) normalised
        /// and scaled by 8 gives roughly (6.25,0,5.0).
        /// </summary>
        bool OnKnockUpdate(Vector3 offset, float knockRadius)
        {
            if (targetFlag == null || !targetFlag.BeTarget())
            {
                state = EActionState.eDone;
                SetUpdateFreq(1);
                return false;
            }
            Vector3 targetPos = targetFlag.GetPosition();
            Vector3 thisPos = roleCommonObj.thisActor.GetPosition();
            float radius = roleCommonObj.thisActor.GetRadius();
            Vector3 dir = (targetPos - thisPos).normalized;
            dir = Vector3.Cross(Vector3.up, dir.normalized);
            if (Vector3.Dot(dir, offset) < 0)
            {
                dir = -dir;
            }
            dir = (dir * maxRadius + thisPos - targetPos).normalized * maxRadius + targetPos;
            // Polls at frequency 20 while the sidestep runs.
            SetUpdateFreq(20);
            MoveToTarget(dir, 0.1f);
            return true;
        }
        /// <summary>
        /// After a sidestep, rechecks the target and falls back into the normal move-or-fight
        /// decision.
        /// </summary>
        void OnKnockMoveEnd()
        {
            if (targetFlag == null || !targetFlag.BeTarget())
            {
                state = EActionState.eDone;
                SetUpdateFreq(1);
                return;
            }
            Vector3 targetPos = targetFlag.GetPosition();
            SetTargetPos(targetPos);
        }
    }
}

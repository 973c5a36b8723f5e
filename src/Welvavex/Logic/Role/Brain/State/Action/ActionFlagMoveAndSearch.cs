/*
 * Moves a role toward its current target flag through a small state machine. eReady reads
 * roleCommonObj.targetFlag and works out a squared arrival radius, then either finishes at once or
 * sets a nav destination and hands OnKnockUpdate and OnKnockMoveEnd to the brain's knock logic.
 * eRunning re-aims at the flag's current position on each tick until the role is within that
 * radius, and SearchOnMove periodically asks the legion brain for a new target, which restarts the
 * cycle from eReady. The done, fail and stop branch plays idle, stops the agent, and then either
 * detaches Update in replay or fires the completion handler. The knock callbacks share
 * lastTargetPos, knockBuff and isMoving with the movement code, and SetParameter must run before
 * the first Update because eReady reads param.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using Welvavex.Base.Util;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 向特定目标点移动,
    /// </summary>
    public class ActionFlagMoveAndSearch : ActionBase
    {
        /// <summary>
        /// 追赶玩家的范围//小范围
        /// </summary>
        float niceAttackScope = 10;

        BrainBase brain;
        BrainLegionBase legionBase;
        /// <summary>
        /// Sum of the flag's radius, the role's own radius and max_attack_scope. eReady sets it for
        /// eSimple moves; for other move types it keeps its earlier value, which starts at zero.
        /// </summary>
        float catchupRadiusMin;
        /// <summary>
        /// Square of catchupRadiusMin, so arrival checks compare squared distances without a square
        /// root. Example: flag radius 2, own radius 0.5 and scope 3 give 5.5, which squares to
        /// 30.25.
        /// </summary>
        float catchupRadiusMin2;
        float catchupRadiusMax;
        float StraightMoveX;

        /// <summary>
        /// Destination last set through this action. OnKnockUpdate compares against it so that it
        /// resets the nav destination only when the knock target actually changes.
        /// </summary>
        Vector3 lastTargetPos = MathUtil.Vector3zero;
        Vector3 tempTargetPos = MathUtil.Vector3zero;
        Vector3 targetPos = MathUtil.Vector3zero;
        /// <summary>
        /// True once eMoveStart has been sent. It keeps the start animation from repeating while
        /// moving and lets cleanup send a single idle.
        /// </summary>
        bool isMoving = false;

        /// <summary>
        /// Extra offset radius added in OnKnockUpdate. It grows by one on each knock update and
        /// goes back to 0 in OnKnockMoveEnd.
        /// </summary>
        float knockBuff = 0;//击退随机数

        ITargetFlag targetFlag;
        ActionFlagMoveParam param;
        ETargetAndTeam tempMoveFlag = ETargetAndTeam.eNone;

        /// <summary>
        /// Counts SearchOnMove calls. Because the post-increment is compared with timeMax (5), a
        /// search fires on the 7th call: it sees 6 &gt; 5 and then resets the counter to 0.
        /// </summary>
        int timeRec = 0;//用于减缓搜索频率
        int timeMax = 5;

        public ActionFlagMoveAndSearch()
            :
            base()
        { }

        /// <summary>
        /// Enabling puts the state back to eReady so the next Update re-plans from scratch.
        /// Disabling sets eDone so the next Update runs the cleanup branch.
        /// </summary>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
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
            // The cast throws InvalidCastException if a parameter of another type is passed.
            this.param = (ActionFlagMoveParam)param;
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

                    SetUpdateFreq(1);
                    targetFlag = roleCommonObj.targetFlag;

                    tempMoveFlag = ETargetAndTeam.eNone;
                    if (targetFlag != null && targetFlag.IsAlive())
                    {
                        if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                        {
                            // Only eSimple recomputes the radius here. Other move types reuse
                            // whatever catchupRadiusMin already holds.
                            catchupRadiusMin = targetFlag.GetRadius() + roleCommonObj.thisActor.GetRadius() + roleCommonParam.property.max_attack_scope;
                            
                        }
                        catchupRadiusMin2 = catchupRadiusMin * catchupRadiusMin;

                        //如果当前距离已经小于设定距离直接推出
                        if (roleCommonObj == null || roleCommonObj.thisActor == null
                            || TargetIsReachable(roleCommonObj.thisActor.GetPosition(), targetFlag.GetPosition(), catchupRadiusMin2))
                        {
                            state = EActionState.eDone;
                            break;
                        }

                        // The attack position around the flag, worked out from the role's position
                        // and attack scope. For eSimple it is replaced a few lines below by the
                        // flag's own position, so only other move types pass it to
                        // NewCorrectTargetPos.
                        targetPos = targetFlag.GetFlagAttackPosition(roleCommonObj.thisActor.GetPosition(), roleCommonObj.thisActor.GetPosition().y,
                            roleCommonParam.property.max_attack_scope, roleCommonObj.thisActor, 1f);

                        var realTargetPos = targetPos;
                        if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                        {
                            // The cast throws if the brain is not a BrainLegionBase, so eSimple
                            // moves need a legion brain. The legion is told "FollowLegion" before
                            // this role sets its own destination.
                            legionBase = (BrainLegionBase)roleCommonObj.brain;
                            legionBase.DispatchCmd("FollowLegion");
                            lastTargetPos = targetFlag.GetPosition();
                            targetPos = lastTargetPos;

                            SetTargetPos(targetPos);
                        }

                        if (roleCommonObj.brain != null)
                        {
                            // Hooks this action into the brain's knock handling with knockType 1.
                            // From here on the brain calls OnKnockUpdate while a knock is active
                            // and OnKnockMoveEnd when it ends.
                            roleCommonObj.brain.knock.knockType = 1;
                            roleCommonObj.brain.knock.onKnockUpdate = OnKnockUpdate;
                            roleCommonObj.brain.knock.onKnockEnd = OnKnockMoveEnd;

                            roleCommonObj.brain.NewCorrectTargetPos(targetPos);
                        }

                        state = EActionState.eRunning;
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eRunning:
                    if (targetFlag != null && targetFlag.IsAlive())
                    {
                        // The flag's height is replaced by the role's height, so a height
                        // difference cannot stop arrival. The early exit in eReady uses the full
                        // 3D distance instead.
                        Vector3 flatFlagPos = targetFlag.GetPosition();
                        flatFlagPos.y = roleCommonObj.thisActor.GetPosition().y;
                        if ((roleCommonObj.thisActor.GetPosition() - flatFlagPos).sqrMagnitude <= catchupRadiusMin2 )
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            Vector3 tempPos = targetFlag.GetPosition();
                            if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                            {
                                // Turns toward targetPos as eReady stored it, not toward the
                                // flag's position on this tick.
                                roleCommonObj.thisActor.SetTurnAround(targetPos - roleCommonObj.go.transform.position);

                                Vector3 tempPos2 = targetFlag.GetPosition();
                                
                                if (roleCommonObj.brain != null) roleCommonObj.brain.NewCorrectTargetPos(tempPos2);

                                // While a knock is active, the knock callbacks own the
                                // destination. The flag position is reapplied, with update
                                // frequency 10, only once no knock is running.
                                if (!roleCommonObj.brain.knock.isActive)
                                {
                                    SetTargetPos(tempPos2);
                                    SetUpdateFreq(10);
                                }
                                
                            }
                        }
                        // Runs on every tick in which the flag is alive, including the tick that
                        // just set eDone. A successful search can therefore switch the state back
                        // to eReady.
                        SearchOnMove();
                    }
                    else
                    {
                        SetUpdateFreq(1);
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // Plays idle once if a move animation was started, then clears the knock
                    // forward record and stops an enabled nav agent.
                    if (isMoving)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eOnlyIdle);
                    }
                    if (roleCommonObj.brain != null)
                    {
                        roleCommonObj.brain.knock.ClearForwardRecord();
                    }
                    if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.enabled)
                    {
                        roleCommonObj.navAgent.Stop();
                    }
                    // In replay, Update is detached from the mono handler instead of reporting
                    // completion.
                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// len is a squared radius compared with the squared 3D distance. Example: points 3 and 4
        /// apart on two axes give 25, which is within 30.25, so the result is true.
        /// </summary>
        public bool TargetIsReachable(Vector3 mPos, Vector3 targetPos, float len)
        {
            return (mPos - targetPos).sqrMagnitude <= len;
        }

        /// <param name="minDis">minDis == -1 ,默认使用catchupRadiusMin</param>
        private void SetTargetPos(Vector3 targetPos, float minDis = -1)
        {
            // eMoveAndUnite moves at half speed, so a moveSpeed of 6 becomes 3. Every other type
            // uses the full moveSpeed.
            if (null != roleCommonObj.navAgent)
            {
                if (param.moveType == ActionFlagMoveParam.EType.eMoveAndUnite)
                {
                    roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed / 2f;
                }
                else
                {
                    roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
                }
            }

            //这样来统一目标高度?
            targetPos.y = BattleTeam.BattleTeamCommonDef.CommonBattleNavMesnFlagY;
            // The destination's y was replaced by the shared nav flag height just above. The
            // destination is applied only when the agent exists and is enabled.
            if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.enabled)
            {
                roleCommonObj.SetNavDestination(targetPos);
            }

            // 预防在临边点上移动抖动现象
            if (minDis == -1)
            {
                minDis = catchupRadiusMin;
            }
            if (null != roleCommonObj.navAgent)
            {
                // A stopping distance of 0 makes the agent drive all the way to the destination.
                // Arrival is decided by this action's own radius check.
                roleCommonObj.navAgent.stoppingDistance = 0;
            }

            if (!isMoving)
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }

        /// <summary>
        /// Once a knock finishes, the extra offset is reset and the role heads back to the flag's
        /// current position.
        /// </summary>
        void OnKnockMoveEnd()
        {
            knockBuff = 0;
            if (targetFlag != null)
            {
                SetTargetPos(targetFlag.GetPosition());
            }
            
        }

        /// <summary>
        /// Returns true to keep the knock path-finding going and false to end it. A missing or dead
        /// flag also moves this action to eDone.
        /// </summary>
        bool OnKnockUpdate(Vector3 knockTargetPos,float knockRadius)
        {
            if (targetFlag == null || !targetFlag.IsAlive())
            {
                state = EActionState.eDone;
                return false;
            }

            if (null == roleCommonObj.navAgent)
            {
                return false;
            }

            Vector3 fixedTargetPos = targetFlag.GetPosition();
            Vector3 selfPosition = roleCommonObj.thisActor.GetPosition();

            // CalPosAfterOffser fills knockTargetPos with an offset relative to the role, using
            // radius own + knockRadius + knockBuff. Example: 0.5 + 1 + 0 on the first call, then
            // 0.5 + 1 + 1 on the next.
            roleCommonObj.brain.knock.CalPosAfterOffser(ref knockTargetPos, selfPosition, fixedTargetPos, roleCommonObj.thisActor.GetRadius() + knockRadius + knockBuff);
            knockBuff++;

            // Turns the relative offset into a world position.
            knockTargetPos += selfPosition;

            // Sets a new destination only when the knock target moves. It uses a minDis of 0.1 and
            // records the target for the next comparison.
            if (lastTargetPos != knockTargetPos)
            {
                SetTargetPos(knockTargetPos, 0.1f);
                lastTargetPos = knockTargetPos;
                SetUpdateFreq(10);
            }
            
            // Ends the knock path once the agent is within 0.1 of its destination.
            if (roleCommonObj.navAgent.remainingDistance <= 0.1f)
            {
                return false;
            }
            return true;//继续寻路
        }

        /// <summary>
        /// 移动过程中搜寻目标
        /// </summary>
        private void SearchOnMove()
        {
            // The counter is incremented before the move-type check, so it advances for every move
            // type but searches run only for eSimple.
            if (timeRec++ > timeMax && param.moveType == ActionFlagMoveParam.EType.eSimple)
            {
                timeRec = 0;
                if (legionBase == null) legionBase = (BrainLegionBase)brain;
                // If the legion brain finds a new target, the action returns to eReady at update
                // frequency 1 and re-plans toward the new roleCommonObj.targetFlag.
                if (legionBase.SearchTargetOnMove())
                {
                    SetUpdateFreq(1);
                    state = EActionState.eReady;
                }
                else
                {
                    return;
                }
            }
        }
    }
}

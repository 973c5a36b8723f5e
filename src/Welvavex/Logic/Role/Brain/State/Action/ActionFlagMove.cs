/*
 * Moves a role toward its target flag until it is within a catch-up radius, with variants chosen
 * by ActionFlagMoveParam.moveType. eReady reads roleCommonObj.targetFlag, picks an initial target
 * position, dispatches a follow command to a legion or flag brain depending on the type, works out
 * catchupRadiusMin from the flag and role radii and attack scopes, and hooks the brain's knock
 * callbacks. eRunning compares the squared flat distance to the flag against catchupRadiusMin2;
 * for eSimple it also re-aims navigation whenever the flag moves and no knock is active. The
 * terminal branch sends idle if needed, stops the nav agent, and then either detaches in replay or
 * reports completion.
 */
using System;
using Welvavex.Base.Util;

using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using UnityEngine;
using Welvavex.Logic.Util;

using Welvavex.Base.Time;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// Parameter for ActionFlagMove. moveType selects the target position, the follow command, the
    /// catch-up radius and the navigation speed that the move uses.
    /// </summary>
    public class ActionFlagMoveParam : ActionParameterBase
    {
        public enum EType
        {
            eMove = 0,
            /// <summary>
            /// Halves the navigation speed in SetTargetPos.
            /// </summary>
            eMoveAndUnite = 1,
            /// <summary>
            /// Aims at the position the brain returns from GetTargetPosFromRole and dispatches no
            /// follow command.
            /// </summary>
            eFlagOnly = 2,
            /// <summary>
            /// Keeps the role's own x and takes the flag's other coordinates, and dispatches
            /// FollowFlagOnlyPos.
            /// </summary>
            eStraightMove = 3,
            /// <summary>
            /// Uses the legion brain and FollowLegion, and is the only type whose nav destination
            /// is set in eReady and updated while running.
            /// </summary>
            eSimple = 4,
            /// <summary>
            /// The default value. It takes the generic branches: FollowFlag, the attack position as
            /// targetPos, and the full catch-up radius.
            /// </summary>
            eNone = 5,
        }

        public EType moveType = EType.eNone;
    }

    public class ActionFlagMove : ActionBase
    {
        //路径最近目标的距离阈值，用于控制最近跟随目标命令的频率
        private float catchupRadiusMin;
        /// <summary>
        /// The square of catchupRadiusMin, so the running check can compare sqrMagnitude without a
        /// square root. For example, a radius of 3 is stored as 9.
        /// </summary>
        private float catchupRadiusMin2;
        private float catchupRadiusMax;

        //追墙横行宽度
        float StraightMoveX;

        //优先攻击的距离
        private float niceAttackScope = 10;

        /// <summary>
        /// Assigned in eReady for every type except eSimple. GetTargetPosFromRole depends on it
        /// being set.
        /// </summary>
        private BrainFlagBase brain;

        /// <summary>
        /// True between eMoveStart and eIdle, so the idle animation is sent only after a move
        /// start.
        /// </summary>
        private bool isMoving = false;

        /// <summary>
        /// The last destination handed to navigation. The eSimple running branch and OnKnockUpdate
        /// compare against it so that an unchanged destination is not sent again.
        /// </summary>
        private UnityEngine.Vector3 lastTargetPos = MathUtil.Vector3zero;
        private UnityEngine.Vector3 tempTargetPos = MathUtil.Vector3zero;

        //当前目标
        private ITargetFlag targetFlag;
        //漫游的目标点
        private UnityEngine.Vector3 targetPos = MathUtil.Vector3zero;

        //移动优化
        private ActionFlagMoveParam param;

        private ETargetAndTeam tempMoveFlag = ETargetAndTeam.eNone;
        public ActionFlagMove()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady;
            }
            else
            {
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
            }

            base.OnEnable(flag);

        }

        public override void SetParameter(ActionParameterBase param)
        {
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
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady:
                    {
                        SetUpdateFreq(1);
                        targetFlag = roleCommonObj.targetFlag;
						tempMoveFlag = ETargetAndTeam.eNone;
                        if (targetFlag != null && targetFlag.IsAlive()) //有指定目标
                        {

                            Event_LegionMoveStart evt = new Event_LegionMoveStart();
                            // The attack position from GetFlagAttackPosition stays as targetPos
                            // only for eMove, eMoveAndUnite and eNone. eSimple, eFlagOnly and
                            // eStraightMove overwrite it just below.
                            targetPos = targetFlag.GetFlagAttackPosition(roleCommonObj.thisActor.GetPosition(), roleCommonObj.thisActor.GetPosition().y, roleCommonParam.property.max_attack_scope, roleCommonObj.thisActor);

                            UnityEngine.Vector3 tempPos = this.targetPos;
                            if (this.param.moveType == ActionFlagMoveParam.EType.eSimple)//只管朝着队伍移动，不管其他
                            {
                                // A direct cast, so eSimple throws InvalidCastException unless the
                                // role's brain is a BrainLegionBase.
                                BrainLegionBase _brain = (BrainLegionBase)roleCommonObj.brain;
                                _brain.DispatchCmd("FollowLegion", null);
                                lastTargetPos = targetFlag.GetPosition();
                                targetPos = lastTargetPos;
                                // eSimple is the only type that sets the nav destination here; the
                                // other types only dispatch a brain command in eReady.
                                SetTargetPos(targetPos);

                            }
                            else
                            {
                                this.brain = (BrainFlagBase)roleCommonObj.brain;
                                if (this.param.moveType == ActionFlagMoveParam.EType.eFlagOnly)
                                {
                                    targetPos = GetTargetPosFromRole();
                                    lastTargetPos = targetPos;
                                }
                                else if (this.param.moveType == ActionFlagMoveParam.EType.eStraightMove)
                                {
                                    targetPos = targetFlag.GetPosition();
                                    // For example, a role at x 4 and a flag at (10, 0, 20) give
                                    // the target (4, 0, 20), a straight run that does not change
                                    // x.
                                    targetPos.x = roleCommonObj.thisActor.GetPosition().x;
                                    lastTargetPos = targetPos;
                                }
                                else 
                                {
                                    lastTargetPos = targetFlag.GetPosition();
                                }

                                // Turns toward targetPos, which for the generic types is the
                                // attack position rather than the flag centre.
                                roleCommonObj.thisActor.SetTurnAround(targetPos - roleCommonObj.go.transform.position); //转身

                                // eFlagOnly dispatches no command; every other non-eSimple type
                                // dispatches FollowFlagOnlyPos or FollowFlag.
                                if (this.param.moveType != ActionFlagMoveParam.EType.eFlagOnly)
                                {
                                    if (this.param.moveType == ActionFlagMoveParam.EType.eStraightMove)
                                    {
                                        this.brain.DispatchCmd("FollowFlagOnlyPos", null);
                                    }
                                    else
                                    {
                                        this.brain.DispatchCmd("FollowFlag", null);
                                    }
                                }
                            }

                            // For the generic types, an attacker stops at both radii plus both
                            // attack scopes, for example 2 + 3 + 0.5 + 3 = 8.5. A defender of the
                            // same types uses only its own radius plus its attack scope, for
                            // example 0.5 + 3 = 3.5, so it has to get much closer to the flag
                            // centre before it stops.
                            if(roleCommonParam.isOffense)
                            {
                                if (this.param.moveType == ActionFlagMoveParam.EType.eFlagOnly)
                                {
                                    catchupRadiusMin = targetFlag.GetRadius();
                                }
                                else if (this.param.moveType == ActionFlagMoveParam.EType.eSimple)
                                {
                                    catchupRadiusMin = targetFlag.GetRadius() + roleCommonObj.thisActor.GetRadius() + roleCommonParam.property.max_attack_scope;
                                }
                                else
                                {
                                    catchupRadiusMin = targetFlag.GetRadius() + targetFlag.GetProperty().max_attack_scope + roleCommonParam.radius + roleCommonParam.property.max_attack_scope;
                                }
                            }

                            else //被攻击方
                            {
                                if (this.param.moveType == ActionFlagMoveParam.EType.eFlagOnly)
                                {
                                    // eFlagOnly and eSimple get the same radius whether the role
                                    // is attacking or defending.
                                    catchupRadiusMin = targetFlag.GetRadius();
                                }
                                else if (this.param.moveType == ActionFlagMoveParam.EType.eSimple)
                                {
                                    catchupRadiusMin = targetFlag.GetRadius() + roleCommonObj.thisActor.GetRadius() + roleCommonParam.property.max_attack_scope;
                                }
                                else
                                {
                                    catchupRadiusMin = roleCommonParam.radius + roleCommonParam.property.max_attack_scope;
                                }
                            }

                            catchupRadiusMin2 = catchupRadiusMin * catchupRadiusMin;
                            // Registers the knock callbacks with knockType 1 and passes the flag
                            // position as the corrected target. Without a brain, no knock handling
                            // is hooked up and only the distance check ends the move.
                            if (roleCommonObj.brain != null)
                            {
                                roleCommonObj.brain.knock.knockType = 1;
                                roleCommonObj.brain.knock.onKnockUpdate = this.OnKnockUpdate;
                                roleCommonObj.brain.knock.onKnockEnd = this.OnKnockMoveEnd;
                                roleCommonObj.brain.NewCorrectTargetPos(targetFlag.GetPosition());
                            }
                            
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning;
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
                            // Flattened to the role's own height, so a height difference between
                            // the role and the flag does not count toward the distance.
                            UnityEngine.Vector3 tempTargetPos = targetFlag.GetPosition();
                            tempTargetPos.y = roleCommonObj.thisActor.GetPosition().y;

                            //进入攻击范围
                            if ((roleCommonObj.thisActor.GetPosition() - tempTargetPos).sqrMagnitude <= catchupRadiusMin2)
                            {
                                // Being inside the catch-up radius ends the move. For example,
                                // with catchupRadiusMin2 at 9, an offset of (2, 0, 2) gives 8,
                                // which is at most 9, so the action is done.
                                state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                                this.SetUpdateFreq(1);
                            }
                            else
                            {
                                UnityEngine.Vector3 tempPos = targetFlag.GetPosition();
                                if (this.param.moveType == ActionFlagMoveParam.EType.eFlagOnly)
                                {
                                    tempPos = GetTargetPosFromRole();
                                }
                                else if (this.param.moveType == ActionFlagMoveParam.EType.eStraightMove)
                                {
                                    tempPos.x = roleCommonObj.thisActor.GetPosition().x;
                                }

								// Only eSimple changes navigation while running; the other types
								// just keep polling the distance.
								if (this.param.moveType == ActionFlagMoveParam.EType.eSimple)
                                {
                                    // targetPos still holds the flag position captured in eReady,
                                    // so the turn aims there and not at the flag's current
                                    // position.
                                    roleCommonObj.thisActor.SetTurnAround(targetPos - roleCommonObj.go.transform.position);
                                    UnityEngine.Vector3 flagPos = targetFlag.GetPosition();


                                    if (roleCommonObj.brain != null)
                                    {
                                        roleCommonObj.brain.NewCorrectTargetPos(flagPos);
                                    }

                                    // The destination moves only when the flag has moved and no
                                    // knock is active, because during a knock OnKnockUpdate sets
                                    // the destination. Each move also raises the update frequency
                                    // to 10.
                                    if (flagPos != lastTargetPos && !roleCommonObj.brain.knock.isActive)
                                    {
                                        this.SetTargetPos(flagPos);
                                        this.SetUpdateFreq(10);
                                        lastTargetPos = flagPos;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A dead or missing flag ends the move and sets the frequency back to
                            // 1.
                            this.SetUpdateFreq(1);
                            state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
                        }
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eFail:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eStop:
                    {
                        if (isMoving)
                        {
                            this.isMoving = false;
                            this.SendMessage(EPlayAnimType.eIdle);
                        }

                        // Stop is called only on an agent that exists and is enabled.
                        if (null != this.roleCommonObj.navAgent && this.roleCommonObj.navAgent.enabled)
                        {
                            this.roleCommonObj.navAgent.Stop();
                        }
                        // In replay the action removes its own Update instead of calling the
                        // completion handler, so this branch runs only once.
                        if(is_replay)
                        {
                            roleCommonObj.roleMonoHandler.DetachUpdate(this.Update);
                        }
                        else
                        {
                            InvokeActionCompleteHandler();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Sets the agent speed from moveSpeed, halved for eMoveAndUnite (6 becomes 3), forces the
        /// destination height to BattleTeamCommonDef.CommonBattleNavMesnFlagY, sends the
        /// destination, and sends eMoveStart on the first call since the last idle.
        /// </summary>
        void SetTargetPos(UnityEngine.Vector3 targetPos,float minDis = -1)
        {
            if (this.param.moveType == ActionFlagMoveParam.EType.eMoveAndUnite)
            {
                roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed / 2;
            }
            else
            {
                roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            }

            // targetPos is a Vector3 struct passed by value, so overriding y here does not change
            // the caller's copy.
            targetPos.y = BattleTeamCommonDef.CommonBattleNavMesnFlagY;
            if (null != roleCommonObj.navAgent)
            {
                roleCommonObj.SetNavDestination(targetPos);
            }

            if (minDis == -1)
            {
                minDis = this.catchupRadiusMin;
            }
            if (!isMoving)
            {
                this.isMoving = true;
                this.SendMessage(EPlayAnimType.eMoveStart);
            }
        }

        /// <summary>
        /// Returns the brain's position for this role. If eReady cached no brain, it asserts and
        /// returns the zero vector instead.
        /// </summary>
        private UnityEngine.Vector3 GetTargetPosFromRole()
        {
            if (this.brain != null)
            {
                return this.brain.GetTargetPosFromRole();
            }
            else
            {
                Welvavex.Base.Util.Logger.Assert(false == (null == brain), "ActionFlagMove   brain  is null!!!!!");
            }

            return MathUtil.Vector3zero;
        }

        /// <summary>
        /// When a knock ends, navigation is aimed back at the flag's current position.
        /// </summary>
        private void OnKnockMoveEnd()
        {
            if (this.targetFlag != null)
            {
                SetTargetPos(this.targetFlag.GetPosition());
            }
        }
        /// <summary>
        /// Knock tick callback. It returns false when the flag is gone or dead, or when the agent's
        /// remaining distance is at most 0.1, and returns true otherwise.
        /// </summary>
        private bool OnKnockUpdate(UnityEngine.Vector3 knockTargetPos,float knockRadius)
        {
            if (this.targetFlag == null || this.targetFlag.IsAlive() == false)
            {
                return false;
            }
            UnityEngine.Vector3 flagPos= this.targetFlag.GetPosition();
            UnityEngine.Vector3 MyPos = this.roleCommonObj.thisActor.GetPosition();

            // CalPosAfterOffser fills knockTargetPos from the role position, the flag position and
            // the knock radius. The result is then treated as an offset and added to the role's
            // position.
            roleCommonObj.brain.knock.CalPosAfterOffser(ref knockTargetPos, MyPos, flagPos, knockRadius);

            knockTargetPos += roleCommonObj.thisActor.GetPosition();
            // Only a changed target resets the destination, with minDis 0.1 and an update
            // frequency of 10.
            if (lastTargetPos != knockTargetPos)
            {
                SetTargetPos(knockTargetPos,0.1f);
                lastTargetPos = knockTargetPos;
                SetUpdateFreq(10);
            }

            if (roleCommonObj.navAgent.remainingDistance <= 0.1f)
            {
                return false;
            }
            return true;

        }


        private void ClearForwardRecord()
        {
            if (roleCommonObj.brain != null)
            {
                //上一次的朝向反转缓慢
                roleCommonObj.brain.knock.ClearForwardRecord();
            }
        }

        /// <summary>
        /// Spawns the ring prefab 0.2 above the role and adds the role radius to its scale on x and
        /// z, plus 1 on y. For example, a unit scale and a radius of 0.5 become (1.5, 2, 1.5).
        /// </summary>
        private void DebugPrintCircle()
        {
            UnityEngine.Vector3 myPos = roleCommonObj.thisActor.GetPosition();
            float radius = roleCommonObj.thisActor.GetRadius();
            myPos.y += 0.2f;
            UnityEngine.Object obj = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(@"Role/Prefab/Ring 14.prefab",true).Asset;
            UnityEngine.GameObject ring = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(obj, myPos, UnityEngine.Quaternion.identity);
            ring.transform.localScale += new UnityEngine.Vector3(radius, 1, radius);
        }

    }
}

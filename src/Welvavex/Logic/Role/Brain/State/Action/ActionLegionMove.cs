/*
 * Keeps a soldier moving toward its slot in a legion formation. Enabling caches the role's brain
 * as a flag brain. The first Update reads the legion's center flag and the role's relative
 * formation position, turns the actor toward the slot, sends the brain a follow command and starts
 * nav-mesh movement. Each later running Update re-aims at the flag position plus the same offset.
 * When done, failed or stopped, it tells the team "Ready", switches to the idle animation and
 * halts the agent. It then detaches its Update in replay, or otherwise reports completion.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionLegionMove : ActionBase
    {
        public float catchupRadiusMin = 0;
        public float catchupRadiusMax = 0;
        public float catchupRadiusMax2 = 1;

        public ActionLegionMove()
            : base()
        {
           
        }

        public override void SetParameter(ActionParameterBase param)
        {
            // The explicit cast throws if another parameter type is passed in. param.moveType is
            // read in the eReady step, so this must run before the first Update.
            this.param = (ActionFlagMoveParam)param;
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                state = EActionState.eReady;
                // The cast assumes the role's brain is a BrainFlagBase. brain.OurLegion is read in
                // the eReady step, so enabling with true must come before the first Update.
                brain = (BrainFlagBase)roleCommonObj.brain;
            }
            else
            {
                state = EActionState.eDone;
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
                
                case EActionState.eReady:
                    centerFlag = brain.OurLegion.GetCenterFlag();


                    // The relative formation position is read once per start and kept in offset
                    // unchanged, so the slot does not turn with the flag. Example: flag at
                    // (10,0,5) with relaPosInForm (1,0,-2) gives a target of (11,0,3).
                    relaInForm = roleCommonParam.relaPosInForm;

                    if (centerFlag != null )
                    {
                        offset = relaInForm;
                        Vector3 targetPos = centerFlag.GetPosition() + offset;

                        lastTargetPos = targetPos;
                        roleCommonObj.thisActor.SetTurnAround(targetPos - roleCommonObj.go.transform.position);
                        // The eSimple move type sends "FollowFlagOnlyPos" to the brain, and any
                        // other move type sends "FollowFlag".
                        if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                        {
                            brain.DispatchCmd("FollowFlagOnlyPos", null);
                        }
                        else
                        {
                            brain.DispatchCmd("FollowFlag", null);
                        }

                        SetTargetPos(targetPos);
                        state = EActionState.eRunning;
                        SetUpdateFreq(1);
                    }
                    else
                    {
                        // With no center flag there is nothing to follow, so the next Update runs
                        // the finishing branch straight away.
                        state = EActionState.eDone;
                    }

                    break;
                case EActionState.eRunning:
                    // The target is recomputed every running tick, so the soldier tracks a moving
                    // flag at a fixed world offset.
                    if (centerFlag != null )
                    {
                        Vector3 targetPos = centerFlag.GetPosition() + offset;

                        SetTargetPos(targetPos);
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:

                    // The "Ready" callback goes to the team only when the actor and its callback
                    // are both set. It is sent each time this branch runs.
                    if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.callBackToTeamCb != null)
                    {
                        roleCommonObj.thisActor.callBackToTeamCb("Ready", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
                    }

                    // isMoving makes sure the idle animation message is sent once, and only if a
                    // move-start message was sent earlier.
                    if (isMoving)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eIdle);
                    }

                    roleCommonObj.navAgent.speed = 1200f;
                    roleCommonObj.navAgent.Stop();

                    // In replay the action unhooks its Update from the role's update loop instead
                    // of raising the completion handler.
                    if (is_replay)
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    else
                        InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rotates an offset by the flag's yaw alone. Pitch and roll are zeroed and the angle is
        /// adjusted by MathUtil.GetNearRotate before the rotation is applied. The result is also
        /// kept in newOffset.
        /// </summary>
        private Vector3 turnAround(Vector3 offset)
        {
            offsetQua = centerFlag.GetGameObject().transform.rotation;
            Vector3 angle = offsetQua.eulerAngles;
            angle.x = 0;
            angle.z = 0;
            MathUtil.GetNearRotate(ref angle);
            offsetQua.eulerAngles = angle;
            newOffset = offsetQua * offset;
            return newOffset;
        }

        private void SetTargetPos(Vector3 targetPos)
        {
            Vector3 thisActorPos = roleCommonObj.go.transform.position;
            Vector3 taragetPos = targetPos;
            // The height is replaced by the shared nav-mesh flag height, so only the x and z of
            // the formation target matter.
            taragetPos.y = BattleTeam.BattleTeamCommonDef.CommonBattleNavMesnFlagY;
 
            // A stopping distance of zero makes the agent aim for the exact slot point instead of
            // halting short of it.
            roleCommonObj.navAgent.stoppingDistance = 0;
            SetNavAgentSpeed();
            roleCommonObj.SetNavDestination(taragetPos);

            // The move-start animation message is sent only on the change from not moving to
            // moving, not on every re-aim.
            if (!isMoving )
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }

        private void SetNavAgentSpeed()
        {
            if (roleCommonObj != null && null != roleCommonObj.navAgent)
            {
                // Speed comes from the center flag's property, so soldiers move at the flag's
                // pace. This reads centerFlag without a check, and Update only calls SetTargetPos
                // after confirming the flag is non-null.
                roleCommonObj.navAgent.speed = centerFlag.GetProperty().moveSpeed;
            }
        }


        /// <summary>
        /// True from the move-start message until the idle message is sent in the finishing branch.
        /// </summary>
        private bool isMoving = false;//在跑动过
        private float navAgentAngleSpeed;
        private ITargetFlag centerFlag = null;
        private Vector3 offset = MathUtil.Vector3zero;
        private Vector3 relaInForm = MathUtil.Vector3zero;
        private Vector3 newOffset = MathUtil.Vector3zero;
        private Quaternion offsetQua = Quaternion.identity;
        private Vector3 lastTargetPos = MathUtil.Vector3zero;
        private Vector3 lastTurnAround = MathUtil.Vector3zero;
        private BrainFlagBase brain;
        private ActionFlagMoveParam param;
    }
}

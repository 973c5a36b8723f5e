/*
 * Keeps a soldier at its slot relative to its team's center flag and turns the slot with the
 * flag's heading. The first Update reads the center flag and relative position from the actor and
 * moves to the flag plus the unrotated offset. Each running Update rotates the relative position
 * by the flag's yaw and re-aims. The action ends when the flag dies or loses its game object.
 * Movement goes through the nav mesh or by placing the transform directly, depending on
 * soldierMoveType. On finish it sends the team "Ready", plays idle, stops the agent, and reports
 * completion or detaches in replay.
 */
using Welvavex.Logic.BattleTeam;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionTeamMove : ActionBase
    {
        public float catchupRadiusMin = 0;
        public float catchupRadiusMax = 0;

        public ActionTeamMove()
            : base()
        {

        }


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

        public override void Update()
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (state)
            {
                case EActionState.eReady:
                    // Each start selects nav-mesh movement before the first SetTargetPos, whatever
                    // the field held before.
                    soldierMoveType = ESoldierMoveType.eWithNavMesh;
                    centerFlag = roleCommonObj.thisActor.GetCenterFlag();
                    relaInForm = roleCommonObj.thisActor.GetRelativePosition();
                    // The flag's GameObject is required too, because turnAround and direct
                    // placement read its transform.
                    if (null != centerFlag && null != centerFlag.GetGameObject())
                    {
                        // The first target uses the relative position as given. Rotation with the
                        // flag applies from the first running tick on.
                        offset = relaInForm;

                        Vector3 targetPos = GetTargetPos();

                        lastTargetPos = targetPos;

                        SetTargetPos(targetPos);
                        state = EActionState.eRunning;
                        SetUpdateFreq(1);
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eRunning:

                    if (null != centerFlag && centerFlag.IsAlive() &&
                         null != centerFlag.GetGameObject())
                    {
                        // Example: if the adjusted yaw is 90 degrees and the relative position is
                        // (0,0,-2), two units behind, the offset becomes (-2,0,0). The slot stays
                        // behind the flag as it turns.
                        offset = turnAround(relaInForm);
                        Vector3 targetPos = GetTargetPos();

                        lastTargetPos = targetPos;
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
                    SetUpdateFreq(1);

                    // The "Ready" callback reaches the team only when the actor and its callback
                    // are both set.
                    if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.callBackToTeamCb != null)
                    {
                        roleCommonObj.thisActor.callBackToTeamCb("Ready", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
                    }

                    if (isMoving)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eOnlyIdle);
                    }

                    roleCommonObj.navAgent.speed = 1200f;
                    roleCommonObj.navAgent.Stop();

                    if (is_replay)
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    else
                        InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }

        private Vector3 GetTargetPos()
        {
            return centerFlag.GetPosition() + offset;
        }
        
        /// <summary>
        /// Keeps only the flag's yaw: pitch and roll are zeroed and the angle is adjusted by
        /// MathUtil.GetNearRotate before it rotates the offset. The result is also cached in
        /// newOffset.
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

        private void UpdateSoldierMoveState(Vector3 targetPos)
        {
        }

        private void SetTargetPos(Vector3 targetPos)
        {
            UpdateSoldierMoveState(targetPos);
            // A value other than these two move types sets no destination and plays no animation.
            switch (soldierMoveType)
            {
                case ESoldierMoveType.eNoneNavMesh:
                    {
                        SetTargetPos_NoneNavMesh(targetPos);
                        break;
                    }
                case ESoldierMoveType.eWithNavMesh:
                    {
                        SetTargetPos_NavMesh(targetPos);
                        break;
                    }
               
                default:
                    break;
            }
        }

        private void SetTargetPos_NavMesh(Vector3 targetPos)
        {
            Vector3 thisActorPos = roleCommonObj.go.transform.position;
            Vector3 taragetPos = targetPos;
            // The target is lowered to the actor's height only when it lies above it. Example:
            // actor y 0.5 and target y 1.2 give 0.5, while a target at y 0.2 keeps 0.2.
            if (taragetPos.y - thisActorPos.y > float.Epsilon)
            {
                taragetPos.y = thisActorPos.y;
            }

            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed ;
            roleCommonObj.SetNavDestination(taragetPos);
            roleCommonObj.navAgent.stoppingDistance = 0;

            // Move-start is resent whenever that animation is not playing, not only on the first
            // move. The run animation is therefore restored if something else replaced it.
            if (!isMoving || !IsPlaying(EPlayAnimType.eMoveStart))
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }

        private void SetTargetPos_NoneNavMesh(Vector3 targetPos)
        {
            Vector3 taragetPos = targetPos;
            taragetPos.y = roleCommonObj.go.transform.position.y;

            // Zero speed keeps the agent from driving while the transform is set to the target
            // directly. The flag's rotation is then copied onto the soldier.
            roleCommonObj.navAgent.speed = 0;
            roleCommonObj.go.transform.position = taragetPos;
            
            if (!roleCommonObj.go.transform.rotation.Equals(centerFlag.GetGameObject().transform.rotation))
            {
                roleCommonObj.go.transform.rotation = centerFlag.GetGameObject().transform.rotation;
            }

            if(!isMoving || !IsPlaying(EPlayAnimType.eMoveStart))
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }

        private void SetNavAgentSpeed()
        {
            if (roleCommonObj != null && null != roleCommonObj.navAgent)
            {
                roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed ;
            }
        }

        private bool isMoving = false;//在跑动过
        private ITargetFlag centerFlag = null;
        private Vector3 offset = MathUtil.Vector3zero;
        private Quaternion offsetQua = Quaternion.identity;
        private Vector3 relaInForm = MathUtil.Vector3zero;
        private Vector3 newOffset = MathUtil.Vector3zero;
        private float catchupRadiusMax2 = 1;
        private Vector3 lastTargetPos = MathUtil.Vector3zero;
        private ESoldierMoveType soldierMoveType = ESoldierMoveType.eNoneNavMesh;
        private Vector3 lastTurnAround = MathUtil.Vector3zero;//记录朝向
    }
}

/*
 * Keeps a role in a distance band around its target actor and attacks from inside it. The band
 * runs from min_attack_scope to max_attack_scope, both widened by the target's radius.
 * SetTargetPos either backs off or closes in toward a point at the band's mid radius, or it faces
 * the target and starts one attack animation. eRunning re-reads the target's position on each tick
 * until the target dies, and the hit callback attached in eReady deals damage and reports a kill
 * when hp reaches exactly 0.
 */
using System;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionHitAndRun : ActionBase
    {
        ITargetActor targetActor;

        int attackCount = 0;
        /// <summary>
        /// Holds the target's position from eReady, then the position where the last attack was
        /// started.
        /// </summary>
        Vector3 lastTargetOffet = Vector3.zero;

        public ActionHitAndRun()
            :
            base()
        { }


        float catchupRadiusMin;
        float catchupRadiusMax;
        /// <summary>
        /// Preferred standoff distance, 10% of the way from the inner to the outer edge of the
        /// band.
        /// </summary>
        float catchupRadiusMid;

        bool isMoving = false;
        /// <summary>
        /// True while an attack animation has been started inside the band. It blocks repeat attack
        /// messages until the role leaves the band.
        /// </summary>
        bool isAttacking = false;


        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                state = EActionState.eReady;

                // Resetting both radii on each enable keeps eReady from adding the target's radius
                // again and again across restarts.
                catchupRadiusMin = roleCommonParam.property.min_attack_scope;
                catchupRadiusMax = roleCommonParam.property.max_attack_scope;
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
                    attackCount = 0;

                    targetActor = roleCommonObj.targetActor;
                    if (targetActor == null)
                    {
                        state = EActionState.eDone;
                    }
                    else if (targetActor.IsAlive())
                    {
                        
                        isMoving = false;
                        isAttacking = false;

                        roleCommonParam.targetPos = targetActor.GetPosition();
                        lastTargetOffet = roleCommonParam.targetPos;
                        // Widens both edges by the target's radius, so distances are measured from
                        // the target's centre.
                        catchupRadiusMin += targetActor.GetRadius();
                        catchupRadiusMax += targetActor.GetRadius();

                        // Example: min 2 and max 6 plus a target radius of 1 give 3 and 7, so the
                        // mid radius is 3 + 4 × 0.1 = 3.4.
                        catchupRadiusMid = catchupRadiusMin + (catchupRadiusMax - catchupRadiusMin) * 0.1f;

                        // Attaches the hit callback, which applies the damage when the attack
                        // animation hits.
                        roleCommonCb.AttachOnAnimHitCb(OnAnimHitCallback);

                        SetTargetPos(roleCommonParam.targetPos);

                        state = EActionState.eRunning;

                        SetUpdateFreq(5);
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }

                    //end ready
                    break;
                case EActionState.eRunning:
                    if (targetActor == null || (!targetActor.IsAlive()))
                    {
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    else
                    {
                        // Re-tracks the moving target on each running tick, and SetTargetPos picks
                        // retreat, approach or attack.
                        roleCommonParam.targetPos = targetActor.GetPosition();

                        SetTargetPos(roleCommonParam.targetPos);

                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    SendMessage(EPlayAnimType.eIdle);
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


        private void OnAnimHitCallback()
        {
            if (targetActor != null)
            {
                // OnAttack returns the target's hp after the hit. Only an exact 0 triggers the
                // killer callback.
                float hp = targetActor.OnAttack(roleCommonObj.thisActor, roleCommonObj.thisActor.GetRoleType(), roleCommonObj.brain.GetOurTeam(), roleCommonParam.property.attack, Welvavex.Logic.Role.CoDef.EAttackType.eNormal);
                if (hp == 0)
                {
                    InvokeOnIAmKillerCb();
                }
            }
            
        }



        private void SetTargetPos(Vector3 targetPos)
        {
            // Without a nav agent, none of the move or attack logic runs.
            if (null == roleCommonObj.navAgent)
            {
                return;
            }


            Vector3 self = roleCommonObj.thisActor.GetPosition();
            float distance = Vector3.Distance(targetPos, self);

            if (distance < catchupRadiusMin)
            {
                roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;

                isAttacking = false;
                // Retreats to mid radius along the line from target to self. Example: target at
                // origin, self at (1,0,0) and mid 3.4 give (3.4,0,0). A role standing exactly on
                // the target normalises to zero and gets the target's own position.
                targetPos = (self - targetPos).normalized * catchupRadiusMid + targetPos;
                roleCommonObj.SetNavDestination(targetPos);

                if (!isMoving)
                {
                    isMoving = true;
                    SendMessage(EPlayAnimType.eMoveStart);
                }
            }
            else if (distance > catchupRadiusMax)
            {
                // The same formula closes in from far away. Example: self at (10,0,0) gives
                // (3.4,0,0). Speed is not reset on this path.
                targetPos = (self - targetPos).normalized * catchupRadiusMid + targetPos;
                roleCommonObj.SetNavDestination(targetPos);

                isAttacking = false;

                if (!isMoving)
                {
                    isMoving = true;
                    SendMessage(EPlayAnimType.eMoveStart);
                }
            }
            else if (!isAttacking)
            {
                // Inside the band the attack starts once. isAttacking stays true until a retreat
                // or approach clears it.
                isAttacking = true;
                isMoving = false;

                // Faces the target directly, since the nav agent is not steering while attacking.
                roleCommonObj.go.transform.LookAt(targetPos);
                lastTargetOffet = targetPos;
                
                SendMessage(EPlayAnimType.eStartAttack);
            }
        }
    }
}

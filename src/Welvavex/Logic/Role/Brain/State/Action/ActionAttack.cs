/*
 * Attacks the role's current target actor in the way chosen by ActionAttackParam. Update first
 * resets the timer ids and registers this object as ActionBase's anim timer listener. It then
 * either starts attacking at once (eSimple, eBuilding) or widens the attack radii and waits until
 * SetTargetPos finds the target within range. ActionBase creates the attack timers, and their
 * callbacks come back here to apply damage through Attack and to replay the attack animation. When
 * the target dies the state becomes eDone. Finishing waits until the attack animation stops, then
 * clears the timers and reports completion or detaches in replay.
 */
using UnityEngine;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using System;
using Welvavex.Logic.Util;
using Welvavex.Base.Util;
using Welvavex.Base.Time;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// Carries the attack type. eSimple and eBuilding start attacking immediately on the first
    /// tick, while the other types first check the distance. eBuilding also never turns toward the
    /// target.
    /// </summary>
    public class ActionAttackParam : ActionParameterBase
    {
        public enum EType
        {
            eArrow,
            eBuilding,
            eFist,
            eSimple,
            eNone
        }

        /// <summary>
        /// SetParameter must have supplied a parameter before Update, since param is read without a
        /// null check.
        /// </summary>
        public EType attackType = EType.eNone;
    }

    public class ActionAttack : ActionBase, IOnAnimTimerListener
    {
        /// <summary>
        /// The count is raised in the constructor and lowered in the finalizer, so it falls only
        /// when an instance is garbage collected.
        /// </summary>
        private static int instanceCount = 0;
        private ITargetActor targetActor;
        private Vector3 lastTargetOffet = MathUtil.Vector3zero;
        private int attackCount;
        private float catchupRadiusMin;
        private float catchupRadiusMax;
        private float catchupRadiusMid;
        private bool isMoving = false;
        /// <summary>
        /// The approach path in eReady sets this to false, so SetTargetPos starts the attack
        /// exactly once when the target first comes in range.
        /// </summary>
        private bool isAttacking = true;
        private ActionAttackParam param;
        private bool isBusy = false;       //是否正在攻击。
        /// <summary>
        /// A value of -1 means no timer exists yet. StartAttack restarts the existing timers
        /// whenever either id is set.
        /// </summary>
        private int totalId = -1;
        private int hitId = -1;

        public ActionAttack()
        {
            instanceCount ++;
        }

        ~ActionAttack()
        {
            instanceCount--;
        }

        /// <summary>
        /// The cast throws InvalidCastException if given any other parameter type.
        /// </summary>
        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionAttackParam)param;
        }

        public override void OnEnable(bool flag)
        {
            if (flag == true)
            {
                state = EActionState.eReady;
                // Both radii are reloaded from the role property on every enable, so eReady's
                // additions of the target radius do not build up across runs.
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
                    totalId = -1;
                    hitId = -1;
                    attackCount = 0;
                    isBusy = false;
                    targetActor = roleCommonObj.targetActor;
                    // ActionBase.OnEnable clears the listener, so each enabled run registers again
                    // here.
                    if(HasAnimTimerListener() == false)
                    {
                        SetAnimTimerListener(this);
                    }
                    if (targetActor == null)
                    {
                        state = EActionState.eDone;
                    }
                    else if (targetActor.IsAlive() == true)
                    {
                        if (param.attackType == ActionAttackParam.EType.eSimple || param.attackType == ActionAttackParam.EType.eBuilding)
                        {
                            StartAttack();
                        }
                        else
                        {
                            isMoving = false;
                            isAttacking = false;
                            roleCommonParam.targetPos = targetActor.GetPosition();
                            catchupRadiusMin += targetActor.GetRadius();
                            catchupRadiusMax += targetActor.GetRadius();
                            // The midpoint lies halfway between the widened radii. For example,
                            // min 1, max 3 and target radius 0.5 give 1.5, 3.5 and a midpoint of
                            // 2.5.
                            catchupRadiusMid = catchupRadiusMin + (catchupRadiusMax - catchupRadiusMin) * 0.5f;
                            SetTargetPos(roleCommonParam.targetPos);
                        }
                        if (null != targetActor.GetGameObject())
                        {
                            LookAtTargetPos(targetActor.GetGameObject().transform);
                        }
                        state = EActionState.eRunning;
                        SetUpdateFreq(1);
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eRunning:
                    if (targetActor != null && targetActor.IsAlive() == true)
                    {
                        // Every type except eSimple, including eBuilding, re-checks the distance
                        // on each tick.
                        if (param.attackType != ActionAttackParam.EType.eSimple)
                        {
                            roleCommonParam.targetPos = targetActor.GetPosition();
                            SetTargetPos(roleCommonParam.targetPos);
                        }
                        LookAtTargetPos(roleCommonObj.targetActor.GetGameObject().transform);
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // While the attack animation is still playing the method returns early, so the
                    // same finishing case runs again on a later tick.
                    if (IsPlaying(EPlayAnimType.eStartAttack) == true)
                    {
                        SetUpdateFreq(1);
                        return;
                    }
                    SetUpdateFreq(1);
                    
                    SendMessage(EPlayAnimType.eOnlyIdle);
                    isMoving = false;
                    isAttacking = false;
                    if (is_replay == true)
                    {
                        ClearTimer();
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        ClearTimer();
                        InvokeActionCompleteHandler();
                    }
                    break;
            }
        }

        #region Anim Timer Callback
        /// <summary>
        /// Restarts the total cycle timer if one exists and then forces an attack start. It is
        /// reached both through ActionBase.StartTimer at the end of timer creation and from
        /// StartAttack when timers already exist.
        /// </summary>
        public void StartTimer()
        {
            if (animTimer != null)
            {
                if (totalId != -1)
                {
                    TimerFactory.GetInstance().Start(totalId);
                }
                StartHeroAttack(true);
            }
        }

        /// <summary>
        /// Unless forced, it does nothing while the cycle timer is still running. It restarts the
        /// hit timer if that timer is idle and plays the attack animation with animParam, which
        /// carries the speed ratio set by ActionBase.
        /// </summary>
        public void StartHeroAttack(bool forceStart)
        {
            if (forceStart == false && animTimer.IsRunning(totalId))
            {
                return;
            }
            if (false == animTimer.IsRunning(hitId))
            {
                animTimer.Start(hitId);
            }
            SendMessage(EPlayAnimType.eStartAttack, extension_para: -1, animParam: this.animParam, go: null);
        }

        /// <summary>
        /// Called when the hero cycle timer fires. It always begins a new swing.
        /// </summary>
        public void OnHeroTimerCallBack()
        {
            if (animTimer != null)
            {
                StartHeroAttack(true);
            }
        }

        /// <summary>
        /// Called at the hit moment of a hero or building-style attack. It applies damage and runs
        /// the killer callback when the returned value is 0. The call to StartHeroAttack(false)
        /// does nothing while the cycle timer runs, so the next swing waits for
        /// OnHeroTimerCallBack.
        /// </summary>
        public void OnHeroTriggerCallBack()
        {
            
            if (this.targetActor == null || this.roleCommonObj == null)
            {
                return;
            }
            if (roleCommonObj.thisActor.IsAlive() == false)
            {
                return;
            }
            float hp = Attack();
            OnThisActorAttack();
            if (0 == hp)
            {
                InvokeOnIAmKillerCb();
            }

            if (targetActor == null || targetActor.IsAlive() == false)
            {
                state = EActionState.eDone;
                SetUpdateFreq(1);
            }
            else
            {
                StartHeroAttack(false);
            }
        }
        
        /// <summary>
        /// The per-cycle damage path for single-timer attacks. It ignores calls made before a cycle
        /// timer exists or after the brain is gone.
        /// </summary>
        public void OnTimerCallBack()
        {
            

            if (totalId == -1 || roleCommonObj == null || roleCommonObj.brain == null)
            {
                return;
            }
            if (roleCommonObj.thisActor.IsAlive() == false)
            {
                return;
            }
            float hp = Attack();
            OnThisActorAttack();
            if (0 == hp)
            {
                InvokeOnIAmKillerCb();
            }

            if (targetActor == null || targetActor.IsAlive() == false)
            {
                state = EActionState.eDone;
                SetUpdateFreq(1);
            }
            else
            {
                SendMessage(EPlayAnimType.eStartAttack, extension_para: -1, animParam: this.animParam, go: null);
            }
        }

        /// <summary>
        /// Stops both timers but keeps them registered, so they can be restarted.
        /// </summary>
        public void StopTimer()
        {
            if (animTimer != null)
            {
                animTimer.Stop(hitId);
                animTimer.Stop(totalId);
            }
        }

        /// <summary>
        /// Stops and removes both timers. The ids keep their values until eReady resets them to -1.
        /// </summary>
        public void ClearTimer()
        {
            if (animTimer != null)
            {
                animTimer.Stop(hitId);
                animTimer.Stop(totalId);
                animTimer.Remove(hitId);
                animTimer.Remove(totalId);
            }
        }
        #endregion

        /// <summary>
        /// Callers compare the returned float with 0 to decide whether to run the killer callback.
        /// </summary>
        private float Attack()
        {
            return roleCommonObj.thisActor.StartAttack(targetActor);
        }

        /// <summary>
        /// Does not move the role; it only decides whether the target is within reach. For example,
        /// with catchupRadiusMax 3.5 a distance of 3.55 starts the attack, because it is within
        /// 3.6, while a distance of 3.7 does nothing.
        /// </summary>
        private void SetTargetPos(Vector3 targetPos)
        {
            Vector3 selfToTarget = roleCommonObj.thisActor.GetPosition();
            float posDistance = Vector3.Distance(targetPos, selfToTarget);
            if (posDistance > catchupRadiusMax + 0.1f)
            {
            }
            else
            {
                if (isAttacking == false)
                {
                    isAttacking = true;
                    isMoving = false;
                    StartAttack();
                }

                // Keeps the attack animation going whenever it has stopped while the target is in
                // range.
                if (IsPlaying(EPlayAnimType.eStartAttack) == false)
                {
                    SendMessage(EPlayAnimType.eStartAttack);
                }
            }
        }

        /// <summary>
        /// Existing timers are simply restarted. Otherwise heroes get separate cycle and hit
        /// timers, other non-building roles get one cycle timer, and buildings go through the hero
        /// wrapper with eBuilding. ActionBase handles that eBuilding type in its single-timer
        /// branch.
        /// </summary>
        public void StartAttack()
        {
            if (totalId != -1 || hitId != -1)
            {
                StartTimer();
            }
            else if (param.attackType != ActionAttackParam.EType.eBuilding)
            {
                if(roleCommonParam != null && roleCommonParam.property != null && roleCommonParam.property.isHero == true)
                {
                    StartHeroTimerAndAnim(ref totalId, ref hitId, EPlayAnimType.eStartAttack, ETeamType.eHero);
                }
                else
                {
                    StartTimerAndAnim(ref totalId, EPlayAnimType.eStartAttack);
                }
                
            }
            else
            {
                StartHeroTimerAndAnim(ref totalId, ref hitId, EPlayAnimType.eStartAttack, ETeamType.eBuilding);
            }
        }

        /// <summary>
        /// 看向目标
        /// </summary>
        /// <param name="targetTran"></param>
        private void LookAtTargetPos(Transform targetTran)
        {
            if (null == targetTran) return;
            // Buildings keep their orientation.
            if (param.attackType == ActionAttackParam.EType.eBuilding)
            {
                return ;
            }
            Vector3 lookPos = targetTran.position;
            // Copying the role's own height makes LookAt turn only around the vertical axis.
            lookPos.y = roleCommonObj.go.transform.position.y;
            roleCommonObj.go.transform.LookAt(lookPos);
        }

        private void OnThisActorAttack()
        {   
            // The combo event is sent only when this local flag is true, and it is set to false
            // here.
            bool dDebugFlag = false;
            if (dDebugFlag)
            {
                Event_Combo eveCombo = new Event_Combo();
                eveCombo.comboNum = 99;
                Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(eveCombo);
            }
        }
    }
}

/*
 * Heals roleCommonObj.targetActor by the role's attack value, paced by animation timers. eReady
 * registers this action as the anim timer listener, starts the attack timer and animation, and
 * moves to eRunning. eRunning then polls until the target is gone, dead or at full hp, while the
 * timer callbacks apply the heals and replay the attack animation. Cleanup plays idle and then, in
 * replay, clears the timers and detaches; otherwise it fires the completion handler.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 治疗
    /// </summary>
    public class ActionHeal : ActionBase, IOnAnimTimerListener
    {
        ITargetActor targetActor;


        /// <summary>
        /// Both timer ids start at -1. hitId is filled by reference in StartTimerAndAnim, and both
        /// ids are used by the stop, start and clear helpers.
        /// </summary>
        int interId = -1;
        int hitId = -1;

        bool withOutInvoke;


        public ActionHeal()
            :
            base()
        { }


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
            switch (state)
            {
                case EActionState.eReady:

                    // Registers this instance as the listener once, so repeated enables do not
                    // re-register.
                    if (!HasAnimTimerListener())
                    {
                        SetAnimTimerListener(this);
                    }

                    targetActor = roleCommonObj.targetActor;
                    if (targetActor==null)
                    {
                        state = EActionState.eDone;
                    }
                    else if (targetActor != null && targetActor.IsAlive()&& ! targetActor.IsHpFull())
                    {

                        // hitId is passed by reference so the timer started here can be stopped
                        // and removed later.
                        StartTimerAndAnim(ref hitId, EPlayAnimType.eStartAttack);

                        state = EActionState.eRunning;
                        SetUpdateFreq(5);
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }

                    break;
                case EActionState.eRunning:
                    // Each running tick only checks whether to stop. The heals themselves come
                    // from the timer callbacks.
                    if (targetActor == null || (!targetActor.IsAlive()) || targetActor.IsHpFull())
                    {
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    else
                    {
                        
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    SendMessage(EPlayAnimType.eIdle);
                    if (is_replay)
                    {
                        // In replay the timers are stopped and removed before Update is detached.
                        // In normal play the completion handler runs instead.
                        ClearTimer();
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
        /// Applies a heal at timer start and returns true when there was a target, or false with no
        /// heal when there was none.
        /// </summary>
        public bool OnTimerStart()
        {
            if (targetActor != null)
            {
                targetActor.OnHeal(roleCommonParam.property.attack, Welvavex.Logic.Role.CoDef.EAttackType.eNormal);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Applies a heal and then replays the attack animation with -1 and animParam, which starts
        /// the next heal cycle.
        /// </summary>
        public void OnTimerCallBack()
        {
            if (targetActor != null)
            {
                targetActor.OnHeal(roleCommonParam.property.attack, Welvavex.Logic.Role.CoDef.EAttackType.eNormal);
            }
            SendMessage(EPlayAnimType.eStartAttack,-1,animParam);
        }


        //这里由于Hero的动作时固定的，所以就需要手写两个函数了
        public void OnHeroTimerCallBack()
        {
            // For heroes the interId timer is restarted and the animation replayed, and the heal
            // itself comes from OnHeroTriggerCallBack.
            if (animTimer != null)
            {
                animTimer.Start(interId);
            }
            SendMessage(EPlayAnimType.eStartAttack, -1, animParam);
        }

        /// <summary>
        /// Stops both timers before removing them from animTimer.
        /// </summary>
        public void ClearTimer()
        {
            if (animTimer != null)
            {
                animTimer.Stop(hitId);
                animTimer.Stop(interId);
                animTimer.Remove(hitId);
                animTimer.Remove(interId);
            }
        }
        /// <summary>
        /// Starts the hit timer and then the interval timer. StopTimer stops the same pair without
        /// removing them.
        /// </summary>
        public void StartTimer()
        {
            if (animTimer != null)
            {
                animTimer.Start(hitId);
                animTimer.Start(interId);
            }
        }
        public void StopTimer()
        {
            if (animTimer != null)
            {
                animTimer.Stop(hitId);
                animTimer.Stop(interId);
            }
        }
        /// <summary>
        /// The hero trigger heals by the attack value, like the other callbacks.
        /// </summary>
        public void OnHeroTriggerCallBack()
        {
            if (targetActor != null)
            {
                targetActor.OnHeal(roleCommonParam.property.attack, Welvavex.Logic.Role.CoDef.EAttackType.eNormal);
            }
        }
    }
}

/*
 * ActionBase is the base of every role action. It holds the action's state, update rate, replay
 * flag and completion callback, plus the timer and animation plumbing. Subclasses set their state
 * and then call OnEnable, which resets the rate and drops any registered timer listener.
 * StartTimerAndAnim derives an attack cycle from attack speed and creates timers on the shared
 * TimerFactory instance. Those timers call protected forwarders here, which pass each event to the
 * registered IOnAnimTimerListener. InvokeActionCompleteHandler clears the listener's timers before
 * calling the single completion callback.
 */
using System;
using UnityEngine;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Base.Util;
using Welvavex.Base.Time;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public abstract class ActionParameterBase
    {
    }

    public abstract class ActionBase : RoleComponentBase
    {
        /// <summary>
        /// AttachActionCompleteCallBack assigns rather than adds, so only one callback is kept. It
        /// must be attached before any action completes, because it is invoked without a null
        /// check.
        /// </summary>
        public event ActionCompleteDelegate actionCompleteDelegate;
        protected IOnAnimTimerListener onAnimTimerListener;
        protected EActionState state;
        /// <summary>
        /// Every action uses the same TimerFactory instance, so timer ids are handles into that
        /// shared timer.
        /// </summary>
        protected ITimer animTimer = TimerFactory.GetInstance();
        /// <summary>
        /// StartTimerAndAnim fills in the speed ratio and play mode, and ActionAttack passes this
        /// object with its attack messages.
        /// </summary>
        protected PlayAnimParam animParam = new PlayAnimParam();
        private bool isEnabled = false;

        private int updateFreq = 1;
        private float timeUpdateFreq = 1;
        /// <summary>
        /// The time value is updateFreq times 33, so a rate of 5 gives 165.
        /// </summary>
        private float timeUpdateFreqRatio = 33;
        protected ERoleAction actionType = ERoleAction.eNone;
        protected bool is_replay = false;

        public ActionBase()
        {
        }
        // 设置动作类型
        public void SetActionType(ERoleAction a)
        {
            actionType = a;
        }
        // 获取动作类型
        public ERoleAction GetActionType()
        {
            return actionType;
        }

        public void SetReplay(bool b)
        {
            is_replay = b;
        }

        public bool GetReplay()
        {
            return is_replay;
        }

        public virtual void Update()
        {
        }

        public virtual bool IsJumpLable()
        {
            return false;
        }

        public virtual void SetParameter(ActionParameterBase param)
        {
        }

        public EActionState GetState()
        {
            return state;
        }

        public virtual void SetUpdateFreq(int freq)
        {
            updateFreq = freq;
            timeUpdateFreq = updateFreq * timeUpdateFreqRatio;
        }

        public int GetUpdateFreq()
        {
            return updateFreq;
        }

        public float GetTimeUpdateFreq()
        {
            return timeUpdateFreq;
        }

        /// <summary>
        /// Enabling resets the update rate to 1. Any listener's timers are cleared and the listener
        /// dropped, so a subclass must register again on each run.
        /// </summary>
        public virtual void OnEnable(bool flag)
        {
            isEnabled = flag;
            if (flag == true)
            {
                SetUpdateFreq(1);
            }
            if (onAnimTimerListener != null)
            {
                onAnimTimerListener.ClearTimer();
                onAnimTimerListener = null;
            }

            // The knock component is reset only while the role is alive and a brain knock exists.
            if (roleCommonObj != null && roleCommonObj.thisActor != null
                && roleCommonObj.thisActor.IsAlive()
                && roleCommonObj.brain.knock != null)
            {
                roleCommonObj.brain.knock.ReSet();
            }
        }

        public bool IsEnabled()
        {
            return isEnabled;
        }

        public void InvokeActionCompleteHandler()
        {
            if (onAnimTimerListener != null)
            {
                onAnimTimerListener.ClearTimer();
            }
            actionCompleteDelegate();
        }

        public void AttachActionCompleteCallBack(ActionCompleteDelegate cb)
        {
            actionCompleteDelegate = cb;
        }

        /// <summary>
        /// Only msg, extension_para and animParam reach the anim manager. Without a role object or
        /// anim manager nothing is sent.
        /// </summary>
        protected void SendMessage(EPlayAnimType msg, int extension_para = -1, PlayAnimParam animParam = null, GameObject go = null)
        {
            if (roleCommonObj != null && roleCommonObj.animMgr != null)
            {
                roleCommonObj.animMgr.Exec_msg(msg, extension_para, animParam);
            }
        }

        protected bool IsPlaying(EPlayAnimType msg)
        {
            if (roleCommonObj != null && roleCommonObj.animMgr != null)
            {
                return roleCommonObj.animMgr.IsPlaying(msg);
            }
            return false;
        }

        protected void SetAnimTimerListener(IOnAnimTimerListener aOnAnimTimerListener)
        {
            onAnimTimerListener = aOnAnimTimerListener;
        }

        protected bool HasAnimTimerListener()
        {
            return !(null == onAnimTimerListener);
        }

        /// <summary>
        /// The team type is passed through unchanged, so ETeamType.eBuilding also reaches
        /// StartTimerAndAnim this way.
        /// </summary>
        protected void StartHeroTimerAndAnim(ref int totalId, ref int hitId, EPlayAnimType animName, ETeamType type = ETeamType.eHero)
        {
            StartTimerAndAnim(ref totalId, ref hitId, animName, type);
        }

        /// <summary>
        /// The hit id is a discarded local, because the single-timer path never creates a hit
        /// timer.
        /// </summary>
        protected void StartTimerAndAnim(ref int totalId, EPlayAnimType animName)
        {
            int hitId = -1;
            StartTimerAndAnim(ref totalId, ref hitId, animName);
        }

        /// <summary>
        /// Derives the cycle length and creates timers whose callbacks are the forwarders below. It
        /// does nothing without a registered listener, and it creates no timers when the role has
        /// no anim manager.
        /// </summary>
        private void StartTimerAndAnim(ref int totalId, ref int  aHitId, EPlayAnimType animName, ETeamType teamType = ETeamType.eSoldier)
        {
            if (onAnimTimerListener == null)
            {
                Logger.LogMsg("onAnimTimerCallBack is null!!!!");
                return;
            }
            if (onAnimTimerListener == null)
            {
                Logger.LogMsg("onAnimTimerCallBack is null!!!!");
                return;
            }
            float totalTimeSec;
            // An attack speed of zero gives a 9999 second cycle instead of dividing by zero.
            if (Mathf.Abs(roleCommonObj.centerFlag.GetProperty().attackSpeed) <= float.Epsilon)
            {
                totalTimeSec = 9999;
            }
            else
            {
                // For example, an attack speed of 5 gives a cycle of 10 / 5 = 2 seconds.
                totalTimeSec = 10 / roleCommonObj.centerFlag.GetProperty().attackSpeed;
            }
            float animFpsRatio = 1;
            int totalTimeMS = -1;
            float triggeTimeSec;
            int triggeTimeMS;
            if (roleCommonObj.animMgr != null)
            {
                float animTime = roleCommonObj.animMgr.GetAnimTime(animName);
                // Only heroes whose animation length is known, meaning not -1, get the hit timer.
                // Everyone else goes to the single-timer branch.
                if (teamType == ETeamType.eHero && animTime != -1)
                {
                    float deltaTimeSec = totalTimeSec - animTime;
                    bool forceStart = false;
                    triggeTimeSec = animTime;
                    triggeTimeMS = (int)(triggeTimeSec * 1000);
                    if (Logger.Assert(null != animTimer, " actionBase animTimer is Null! "))
                    {
                        // If the animation is at least as long as the cycle, a single repeating
                        // hit timer of cycle length is created and the animation is sped up. For
                        // example, 2.5 s over 2 s gives a ratio of 1.25. Otherwise a cycle timer
                        // and a hit timer at the animation's end are made, so 1.2 s over 2 s gives
                        // a hit at 1200 ms in a 2000 ms cycle.
                        if (deltaTimeSec <= 0)
                        {
                            totalTimeMS = (int)(totalTimeSec * 1000);
                            animFpsRatio = animTime / totalTimeSec;
                            animTimer.Create(totalTimeMS, OnHeroTriggerCallBack, out aHitId, true, false, true);
                        }
                        else
                        {
                            forceStart = true;
                            totalTimeMS = (int)(totalTimeSec * 1000);
                            animTimer.Create(totalTimeMS, OnHeroTimerCallBack, out totalId, true, false, false);
                            animTimer.Create(triggeTimeMS, OnHeroTriggerCallBack, out aHitId, false, false, true);
                        }
                        if (animParam == null)
                        {
                            animParam = new PlayAnimParam();
                        }
                        animParam.animFpsRatio = animFpsRatio;
                        // Hero attack animations play once per cycle, and the timers replay them.
                        animParam.mode = EPlayMode.eOnce;
                    }
                }
                else
                {
                    // When animTime is -1 here, deltaTimeSec is positive, so the ratio stays 1.
                    float deltaTimeSec = totalTimeSec - animTime;
                    if (animParam == null)
                    {
                        animParam = new PlayAnimParam();
                    }
                    animParam.animFpsRatio = 1;
                    if (animTimer != null)
                    {
                        if (deltaTimeSec <= 0)
                        {
                            // When the animation outlasts the cycle, the ratio is the animation
                            // time divided by the cycle time; otherwise it stays 1.
                            animFpsRatio = animTime / totalTimeSec;
                            animParam.animFpsRatio = animFpsRatio;
                        }
                        totalTimeMS = (int)(totalTimeSec * 1000);
                        animTimer.Create(totalTimeMS, OnTimerCallBack, out totalId, true, false, false);

                        // The non-hero animation also receives the cycle length in seconds.
                        animParam.LongRandAttackTime = totalTimeSec;
                    }
                }
                // This starts the timers just created through the listener's StartTimer.
                StartTimer();
            }
        }

        /// <summary>
        /// These forwarders are what the timers call. Once the listener has been cleared, a firing
        /// timer does nothing.
        /// </summary>
        protected void StartTimer()
        {
            if (onAnimTimerListener != null)
            {
                onAnimTimerListener.StartTimer();
            }
        }

        protected void OnTimerCallBack()
        {
            if (onAnimTimerListener != null)
            {
                onAnimTimerListener.OnTimerCallBack();
            }
        }

        protected void OnHeroTriggerCallBack()
        {
            if (onAnimTimerListener != null)
            {
                onAnimTimerListener.OnHeroTriggerCallBack();
            }
        }

        protected void OnHeroTimerCallBack()
        {
            if (onAnimTimerListener != null)
            {
                onAnimTimerListener.OnHeroTimerCallBack();
            }
        }
    }

}

/*
 * Wraps a legacy Unity Animation component behind IAnimator so callers can play clips by name,
 * change playback speed, pause and resume, and receive animation events. Play records the name of
 * the clip it started, and the speed, pause and resume calls act on that clip's state; before any
 * Play they fall back to the component's default clip. Animation event hooks pass events on to
 * registered AnimEventCB delegates, to every EffectPlayer on the same object, or to the parent's
 * AttackPlayer. Every public call that reads mAnimation first checks it and returns quietly, or
 * returns -1 or false, while no Animation component is held.
 */
using UnityEngine;
using Welvavex.Logic.Role.Anim;
using Welvavex.Base.Util;

public class AnimationWrap : MonoBehaviour, IAnimator
{
public  AnimationWrap(Animation animComp)
    {
        mAnimation = animComp;
    }
    #region properties
    Animation animation
    {
        get
        {
            return mAnimation;
        }
    }
    #endregion

    #region unity Common Interface
    // Use this for initialization
    void Awake()
    {
        // Awake replaces any component passed to the constructor or to SetAnimation with the one
        // found on this GameObject.
        mAnimation = GetComponent("Animation") as Animation;
        Logger.Assert(null != mAnimation, " 3D Animator Get failed !! !! ");
    }

    void Start()
    {
        // Adds the parent's world scale to each offset of every EffectPlayer on this object, once
        // at start. For example, offset (0,1,0) under a parent scaled (2,2,2) becomes (2,3,2).
        // This transform must have a parent.
        effPlayers = transform.GetComponents(typeof(EffectPlayer)); 

        if (null != effPlayers)
        {
            EffectPlayer plyer = null;
            for (int i = 0, e = effPlayers.Length; i < e; i++)
            {
                plyer = effPlayers[i] as EffectPlayer;

                for (int k = 0, m = plyer.offsetScale.Count; k < m; k++)
                {
                    plyer.offsetScale[k] += transform.parent.lossyScale;
                }
            }
            
        }
    }

    #endregion

    #region api interface
    public void SetAnimation(Animation animComp)
    {
        mAnimation = animComp;
    }
    public void Stop()
    {
        if (null == mAnimation)
        {
            return;
        }
        mAnimation.Stop();
    }

    /// <summary>
    /// 设置当前播放动画的帧数
    /// </summary>
    /// <param name="fps"></param>
    public void SetCurrentClipFps(float fps)
    {
        if (null == mAnimation)
        {
            return;
        }

        // Looks up the state of the clip Play started last, or of the default clip before any
        // Play; it throws if neither is set.
        var curAnimState = mAnimation[mCurClipName ?? mAnimation.clip.name];
        if (!Logger.Assert(null != curAnimState, "warning! no animation found currently!"))
        {
            return;
        }
        // The value is AnimationState.speed, a rate multiplier and not frames per second: 1 is
        // normal speed, 2 is twice as fast, and 0 freezes the clip.
        curAnimState.speed = fps;
    }

    /// <summary>
    /// 获取当前动画的帧数
    /// </summary>
    /// <returns> -1: error, > 0 normally</returns>
    public float GetCurrentClipFps()
    {
        if (null == mAnimation)
        {
            return -1;
        }
        var curAnimState = mAnimation[mCurClipName ?? mAnimation.clip.name];
        if (!Logger.Assert(null != curAnimState, "warning! no animation found currently!"))
        {
            return -1;
        }
        // Reads the same multiplier that SetCurrentClipFps writes; -1 stands for both a missing
        // component and a missing state.
        return curAnimState.speed;
    }

    /// <summary>
    /// 通过动画名字获取Fps
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public float GetClipFpsByName(string name)
    {
        if (null == mAnimation)
        {
            return -1;
        }
        var curAnimState = mAnimation[name];
        if (!Logger.Assert(null != curAnimState, "warning! no animation found currently!"))
        {
            return -1;
        }
        return curAnimState.speed;
    }


    public float GetClipTimeSecondByName(string animName)
    {
        if (null == mAnimation)
        {
            return -1;
        }
        AnimationState state = mAnimation[animName];

        // Returns the clip's length in seconds at speed 1, not scaled by the state's current
        // speed; there is no null check for an unknown name.
        return state.length;
    }

    public bool IsEnable()
    {
        if (null == mAnimation)
        {
            return false;
        }
        return mAnimation.enabled;
    }

    /// <summary>
    /// 对动画机进行Enable enable
    /// </summary>
    /// <param name="enable"></param>
    public void Enable(bool enable)
    {
        if (null == mAnimation)
        {
            return;
        }
        mAnimation.enabled = enable;
    }

    public void Play(string animName,float clipStartTime, EPlayMode mode, float clipFps)
    {
        if (null == mAnimation)
        {
            return;
        }

        // A clip that is already playing is left untouched: it does not restart, and its wrap
        // mode, start time and speed stay as they are.
        if (mAnimation.IsPlaying(animName))
        {
            return;
        }

        AnimationState state = mAnimation[animName];
        if (!Logger.Assert(null != state, "warning! not found animation [" + animName +"]"))
        {
            return;
        }

        // A speed of 0 would start the clip frozen, so it is replaced with normal speed 1;
        // negative values pass through unchanged.
        if (clipFps == 0)
        {
            clipFps = 1;
        }

        state.wrapMode = GetWrapMode(mode);
        state.time = clipStartTime;
        state.speed = clipFps;

        mAnimation.Play(animName);
        // The name is recorded only after a successful Play, so when this call returns early,
        // Pause, Resume and the speed accessors keep acting on the previous clip.
        mCurClipName = animName;
    }

    public bool IsPlay(string animName)
    {
        if (null == mAnimation)
        {
            return false;
        }
        return mAnimation.IsPlaying(animName);
    }

    /// <summary>
    /// 动画消息更新
    /// </summary>
    public void AddAnimEventCB(AnimEventCB cb)
    {
        // Uses standard delegate combination: a callback added twice runs twice per event, and
        // each removal drops one instance.
        aAnimEventCb +=cb;
    }

    public void RemoveAnimEventCB(AnimEventCB cb)
    {
        aAnimEventCb -= cb;
    }


    #region 动画涉及的address 接口由QAnimationWrap自动形成
    #region 动画播放过程暂停类消息
    public void OnAnimEventCb(string eventKey)
    {
        if (null != aAnimEventCb)
        {
            // Passes the event key to every registered callback in the order they were added; with
            // none registered, the event is dropped.
            aAnimEventCb(eventKey);
        }
    }
    #endregion 动画播放过程暂停类消息
    public void Pause()
    {
        if( null == mAnimation )
        {
            return;
        }
        var state = mAnimation[mCurClipName ?? mAnimation.clip.name];
        if (null == state)
        {
            return;
        }
        // Saves the speed so that Resume can restore it. A second Pause keeps the speed saved by
        // the first.
        if (state.speed == 0)
        {
            return;
        }
        mLastPauseSpeed = state.speed;
        state.speed = 0;
    }

    /// <summary>
    /// 恢复动画
    /// </summary>
    public void Resume()
    {
        if (null == mAnimation)
        {
            return;
        }

        var state = mAnimation[mCurClipName ?? mAnimation.clip.name];
        if (null == state)
        {
            return;
        }
        // Restores the speed saved by the last Pause; with no earlier Pause, this sets the clip to
        // the initial value of 1.
        state.speed = mLastPauseSpeed;
    }
    public void HangeAndPlay(int hangeIndex)
    {
        if (null == animation)
        {
            return;
        }

        if (null == animation.clip)
        {
            return;
        }

        // Components are looked up again here, not read from the effPlayers field cached in Start.
        // Only players that have a clip are triggered, each with the index and the
        // playWithIgnoreEffect flag.
        Component[] effPlayers = transform.GetComponents(typeof(EffectPlayer)); 
        if (null == effPlayers)
        {
            return;
        }

        EffectPlayer effPlayer = null;
        for (int i = 0, n = effPlayers.Length; i < n; i ++)
        {
            effPlayer = effPlayers[i] as EffectPlayer;
            if (null == effPlayer.clip)
            {
                continue;
            }
            effPlayer.Play(hangeIndex, playWithIgnoreEffect);
        }
    }

    /// <summary>
    /// 播放某个音乐
    /// </summary>
    /// <param name="throwIndex"></param>
    public void OnAnimNeedThrowGo(int throwIndex)
    {
        if (null == animation)
        {
            return;
        }

        if (null == animation.clip)
        {
            return;
        }

        Component[] effPlayers = transform.GetComponents(typeof(EffectPlayer)); 
        if (null == effPlayers)
        {
            return;
        }

        EffectPlayer effPlayer = null;
        for (int i = 0, n = effPlayers.Length; i < n; i ++)
        {
            effPlayer = effPlayers[i] as EffectPlayer;
            if (null == effPlayer.clip)
            {
                continue;
            }
            // Same pass as HangeAndPlay, but it starts audio playback on each EffectPlayer
            // instead.
            effPlayer.PlayAudio(throwIndex, playWithIgnoreEffect);
        }
    }
    public void OnAnimPlayEvent( EPlayAnimType eType )
    {
        //暂时用base里面的父类回调来模拟
        if(eType == EPlayAnimType.eSkill && null != transform.parent.gameObject)
        {
            AttackPlayer attack = transform.parent.gameObject.GetComponent(typeof(AttackPlayer)) as AttackPlayer;

            // Only skill events are passed on, and only when the parent's AttackPlayer does not
            // set IgnoreAnimRootAnimEvent; other event types are ignored here.
            if (null != attack && !attack.IgnoreAnimRootAnimEvent)
            {

                attack.ReceiveAnimEvent(eType);
            }
        }
    }
    #endregion

    #endregion api interface

    #region private function
    private WrapMode GetWrapMode(EPlayMode mode)
    {
        // eOnce and eSingle both map to WrapMode.Once, and so does any mode not listed.
        WrapMode retV = WrapMode.Once;
        switch ( mode )
        {
            case EPlayMode.eLoop:
                retV = WrapMode.Loop;
                break;
            case EPlayMode.eOnce:
                retV = WrapMode.Once;
                break;
            case EPlayMode.ePingPong:
                retV = WrapMode.PingPong;
                break;
            case EPlayMode.eSingle:
                retV = WrapMode.Once;
                break;
        }
        return retV;
    }
    #endregion private function
    #region public variant
    /// <summary>
    /// Passed as the second argument to EffectPlayer.Play and PlayAudio by the animation event
    /// hooks.
    /// </summary>
    public bool playWithIgnoreEffect = true;
    #endregion public variant
    #region private variant
    private UnityEngine.Animation mAnimation = null;
    private Component[] effPlayers = null;
    private AnimEventCB aAnimEventCb;
    /// <summary>
    /// Starts at 1, so a Resume before any Pause restores normal speed.
    /// </summary>
    private float mLastPauseSpeed = 1;
    /// <summary>
    /// Null until the first successful Play; until then, lookups use the default clip's name.
    /// </summary>
    private string mCurClipName = null;
    #endregion private variant
}

/*
 * Picks and plays a directional sprite clip for a role based on where the main camera looks
 * relative to Root, so the role shows one of six facings. Clip names follow a
 * "character_action_direction" pattern. ParseAnimName splits a requested name, Get8DirIdx turns
 * the camera and Root orientations into a direction, and MakeAnimName rebuilds the name.
 * MakeAnimName folds the three left facings onto their right mirrors, and FixSpriteShow flips the
 * sprite horizontally to match. Play stores the wrap mode and frame rate it used. Update reads
 * them back to swap to the matching direction clip at the same playback time whenever the camera
 * angle crosses into another sector.
 */
using UnityEngine;
using System;
using Welvavex.Logic.Role.Anim;
using Welvavex.Base.Util;

public class SixWayAnim : MonoBehaviour, IAnimator
{
    /// <summary>
    /// Object whose forward and right axes Get8DirIdx measures against the camera's forward axis.
    /// </summary>
    public GameObject Root = null;

    /// <summary>
    /// Camera whose forward axis sets the viewing angle. Update fetches it again each frame while
    /// it is null, but Play and GetActClip use it without a check, so it must be set before they
    /// run.
    /// </summary>
    Camera targetCamera = null;
    tk2dSpriteAnimator animator = null;
    tk2dSprite sprite = null;
    
    /// <summary>
    /// Wrap mode from the last Play, reapplied to the replacement clip when Update switches
    /// direction.
    /// </summary>
    tk2dSpriteAnimationClip.WrapMode curWrapMode;

    /// <summary>
    /// Direction of the clip Update last switched to. It starts at eNone, which Get8DirIdx returns
    /// only on an exact sector edge, so the first Update that has a current clip normally
    /// re-resolves it.
    /// </summary>
    E8Dir curDir = E8Dir.eNone;
    /// <summary>
    /// Frame rate passed to the last Play or set by SetCurrentClipFps; Update reassigns it to the
    /// animator after every direction switch.
    /// </summary>
    private float mCurClipFPS = 0;
    /// <summary>
    /// Multicast listeners that OnAnimEvent feeds with each animation frame event's payload.
    /// </summary>
    private AnimEventCB mAnimEventCB = null;

    void Awake()
    {
	    // Root is set on the prefab; a SixWayAnim made on the role object itself turns with that object.
	    if (null == Root) Root = gameObject;
	    targetCamera = Camera.mainCamera;
	    // The animator and sprite must sit on this same GameObject; Update, Play and FixSpriteShow
	    // use them without null checks.
	    animator = GetComponent<tk2dSpriteAnimator>();
	    Logger.Assert(null != animator, " tk2dSpriteAnimator Get failed !! !! ");
	    sprite = GetComponent<tk2dSprite>();
	    Logger.Assert(null != sprite, "");
    }
    
    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
	    // Without a camera nothing can be resolved, so it fetches the main camera again and waits
	    // for the next frame before comparing directions.
	    if (null == targetCamera)
	    {
		    targetCamera = Camera.mainCamera;
		    return;
	    }

	    E8Dir targetIdx = Get8DirIdx(targetCamera.transform, Root.transform);

	    // Only a change of sector triggers a clip swap, so a camera moving within one 45 degree
	    // sector does no work here.
	    if (targetIdx != curDir)
	    {
		    tk2dSpriteAnimationClip curClip = animator.CurrentClip;
		    if (null == curClip)
			    return;
		    
		    // Only the character and action parts of the running clip's name are kept; its own
		    // direction suffix is replaced by the camera-derived one.
		    string charName = string.Empty;
		    string actName = string.Empty;
		    SixWayAnim.E8Dir dirIdx = SixWayAnim.E8Dir.eNone;
		    ParseAnimName(curClip.name, out charName, out actName, out dirIdx);

		    string animName = MakeAnimName(charName, actName, targetIdx);

		    // The flip is applied before the clip lookup, so a missing clip still leaves the
		    // sprite flipped for the new direction. In that case curDir stays unchanged, so the
		    // swap is tried again next frame.
		    FixSpriteShow(targetIdx);

		    tk2dSpriteAnimationClip targetClip = animator.GetClipByName(animName);
		    if (null == targetClip)
			    return;

		    // Each directional clip carries its own wrapMode, so the new clip is given the one
		    // stored by Play.
		    targetClip.wrapMode = curWrapMode;
		    SetDecoSpriteSuffixName("_1");

            try
            {
                // Starting the new clip at the old clip's elapsed time keeps the motion in step:
                // 0.4 s into the right-facing walk continues at 0.4 s into the down-right walk.
                animator.PlayFrom(targetClip, animator.ClipTimeSeconds);
            }
            catch (Exception exp)
            {
                Logger.LogMsg(animName + "(*)" + animator.ClipTimeSeconds.ToString() + " (*)  " + exp.StackTrace);
            }
		    // The stored rate is reapplied after PlayFrom so the switched clip keeps the speed
		    // chosen in Play. curDir only advances once a clip was found and started.
		    animator.ClipFps = mCurClipFPS;
		    curDir = targetIdx;
	    }
    }

    public bool IsEnable()
    {
        return this.enabled;
    }

    public void Enable(bool enable)
    {
        this.enabled = enable;
    }

    public void Play(string animName, float clipStartTime, EPlayMode mode, float clipFps)
    {
        // A rate of zero becomes -1 before it reaches the animator; that same value is stored and
        // reused after direction switches.
        if (clipFps == 0)
        {
            clipFps = -1;
        }
        tk2dSpriteAnimationClip.WrapMode animMode = tk2dSpriteAnimationClip.WrapMode.Once;
        // Any EPlayMode value not listed keeps the Once default.
        switch (mode)
        {
            case EPlayMode.eLoop:
                animMode = tk2dSpriteAnimationClip.WrapMode.Loop;
                break;
            case EPlayMode.eOnce:
                animMode = tk2dSpriteAnimationClip.WrapMode.Once;
                break;
            case EPlayMode.ePingPong:
                animMode = tk2dSpriteAnimationClip.WrapMode.PingPong;
                break;
            case EPlayMode.eSingle:
                animMode = tk2dSpriteAnimationClip.WrapMode.Single;
                break;
        }
        Play(animName, clipStartTime, animMode, clipFps);
    }

    void Play(string animName, float clipStartTime, tk2dSpriteAnimationClip.WrapMode mode, float clipFps = 0)
    {
	    // AnimName : Yangbaoshou_Daiji_8
	    string charName = string.Empty;
	    string actName = string.Empty;
	    SixWayAnim.E8Dir dirIdx = SixWayAnim.E8Dir.eNone;
	    // The direction in animName is parsed but not used; the clip actually played is the one
	    // for the current camera direction. For example, "Hero_Walk_2" played while Get8DirIdx
	    // returns eLeft plays "Hero_Walk_3" flipped.
	    ParseAnimName(animName, out charName, out actName, out dirIdx);

	    // Needs targetCamera already set; unlike Update, this path does not wait for a camera.
	    SixWayAnim.E8Dir targetIdx = Get8DirIdx(targetCamera.transform, Root.transform);
	    
	    string realAnimName = MakeAnimName(charName, actName, targetIdx);
	    
	    FixSpriteShow(targetIdx);
	    
	    tk2dSpriteAnimationClip targetClip = animator.GetClipByName(realAnimName);
	    // When the clip is missing, the assertion's false result aborts the call, leaving the
	    // previous clip, wrap mode and fps untouched.
	    if (! Logger.Assert(null != targetClip, "GetClipByName(" + realAnimName + ") failed!"))
	    return;
	    
	    targetClip.wrapMode = mode;
	    
	    // The wrap mode and fps are kept so Update can apply them to the next directional clip it
	    // swaps in.
	    curWrapMode = mode;
	    animator.PlayFrom(targetClip, clipStartTime);

	    animator.ClipFps = clipFps;
        mCurClipFPS = clipFps;
    }

    public bool IsPlay(string animName)
    {
        if (null == animator)
            return false;

        return animator.IsPlaying(animName);
    }

    public void AddAnimEventCB(AnimEventCB cb)
    {
        // Listeners are combined into one delegate. OnAnimEvent is placed in the animator's event
        // slot only while that slot is empty, so repeated calls hook it just once.
        mAnimEventCB += cb;
        if (this.animator.AnimationEventTriggered == null)
        {
            this.animator.AnimationEventTriggered = this.OnAnimEvent;
        }

    }

    void OnAnimEvent(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameId)
    {
        // Each event frame's eventInfo is handed to every registered listener; with none
        // registered the event is dropped.
        tk2dSpriteAnimationFrame curFrame = clip.GetFrame(frameId);
        if (mAnimEventCB != null)
            mAnimEventCB(curFrame.eventInfo);
    } 

    public void RemoveAnimEventCB(AnimEventCB cb)
    {
        // Only the listener is removed; OnAnimEvent stays on the animator and simply finds no
        // listeners once all are gone.
        mAnimEventCB -= cb;
    }

    public void SetDecoSpriteSuffixName(string suffixName)
    {
    }

    public void SetCurrentClipFps(float aCurClipFps)
    {
        // Only the stored value changes. The animator picks it up at the next direction switch in
        // Update, unless a later Play replaces it first.
        mCurClipFPS = aCurClipFps;
    }
    
    public void Stop()
    {
        if (null != animator)
            animator.Stop();
    }

    public void Pause()
    {
        if (null != animator)
            animator.Pause();
    }
	
    public void Resume()
    {
        if (null != animator)
            animator.Resume();
    }
    
    void FixSpriteShow(E8Dir dir)
    {
	    // eLeftDown (6), eLeft (7) and eLeftUp (8) are drawn with their right-facing mirror clips,
	    // so only these three need the horizontal flip. eNone (9) lies outside the range and is
	    // not flipped.
	    if ((dir >= E8Dir.eLeftDown) && (dir <= E8Dir.eLeftUp))
	    sprite.FlipX = true;
	    else
	    sprite.FlipX = false;
    }

    string MakeAnimName(string charName, string actName, SixWayAnim.E8Dir dir)
    {
	    // Folding the left facings means clip names only carry 2, 3 or 4 for the six directions
	    // Get8DirIdx returns, or 9 on an exact sector edge. For example, "Hero", "Run" and eLeftUp
	    // give "Hero_Run_2".
	    if (dir == E8Dir.eLeftUp)
	    {
		    dir = E8Dir.eUpRight;
	    }
	    else if (dir == E8Dir.eLeft)
	    {
		    dir = E8Dir.eRight;
	    }
	    else if (dir == E8Dir.eLeftDown)
	    {
		    dir = E8Dir.eRightDown;
	    }
	    string animName = string.Empty;
	    animName += charName;
	    animName += '_';
	    animName += actName;
	    animName += '_';
	    animName += ((int)dir).ToString();

	    return animName;
    }
    
    // return true if success, false if failed
    public bool ParseAnimName(string name, out string outCharName, out string outActName, out E8Dir outDirIdx)
    {
        // Outputs are reset first, so on failure they hold whatever was filled before the failing
        // step; for example, "Hero_" returns false with outCharName already "Hero".
        outCharName = string.Empty;
        outActName = string.Empty;
        outDirIdx = E8Dir.eNone;
        
        int beginPos = 0;
        // Names split on the first two underscores. "Hero_Run_7" gives "Hero", "Run" and eLeft,
        // and "Hero_Run" leaves the direction at eNone. A name with no underscore fails.
        int foundPos = name.IndexOf('_');
        if (foundPos < 0)
        {
            Logger.LogError("Error! [" + name + "] is not a animation name!");
            return false;
        }
        else
        {
            outCharName = name.Substring(0, foundPos);
            
            beginPos = foundPos + 1;
            foundPos = name.IndexOf('_', beginPos);
            if (foundPos < 0)
            {
                outActName = name.Substring(beginPos);

                if (0 >= outActName.Length)
                {
                    Logger.LogError("Error! [" + name + "] is not a animation name!");
                    return false;
                }
            }
            else
            {
                outActName = name.Substring(beginPos, foundPos-beginPos);
                
                if (0 >= outActName.Length)
                {
                    Logger.LogError("Error! [" + name + "] is not a animation name!");
                    return false;
                }
                
                beginPos = foundPos + 1;
                // Everything after the second underscore is the direction, so "Hero_Run_Fast_3"
                // fails because "Fast_3" is not an integer.
                string dirInfo = name.Substring(beginPos);
                
                if (0 < dirInfo.Length)
                {
                    int nParse = -1;
                    if (int.TryParse(dirInfo, out nParse))
                    {
                        outDirIdx = (E8Dir)nParse;
                    }
                    else
                    {
                        Logger.LogError("Error! [" + name + "] is not a animation name!");
                        return false;
                    }
                }
                else
                {
                    outDirIdx = E8Dir.eNone;
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// Sector edges in degrees, 45 apart and offset by 22.5; they split the signed camera angle
    /// into front, diagonal, side and back sectors on each side.
    /// </summary>
    private const float UpAngle = 22.5f;
    private const float LeftUpAngle = 67.5f;
    private const float LeftAngle = 112.5f;
    private const float LeftDownAngle = 157.5f;

    // 计算OK，用的是三维。camera需要朝向sprite
    // 8方向，0度方向暂时定为靠近相机的面
    public static E8Dir Get8DirIdx(Transform cameraGo, Transform targetGo)
    {
        // Only the horizontal plane counts: y is zeroed before normalizing, so camera pitch and
        // Root tilt do not change the sector.
        Vector3 cfwd = cameraGo.forward;
        cfwd.y = 0;
        cfwd.Normalize();
        Vector3 tright = targetGo.right;
        tright.y = 0;
        tright.Normalize();

        // Vector3.Angle alone returns an unsigned 0 to 180, so the sign of the camera forward
        // along Root's right axis decides which side the angle falls on.
        float dotVal = Vector3.Dot(cfwd, tright);
        float pnRatio = 1;
        if (dotVal > 0)
            pnRatio = -1;

        Vector3 trmfwd = targetGo.forward;
        trmfwd.y = 0;
        trmfwd.Normalize();

        // For example, camera forward (0,0,1) with Root forward (1,0,0) and right (0,0,-1) gives a
        // dot of -1, a ratio of 1 and an angle of 90, which lands in the eRight sector.
        float deg = Vector3.Angle(trmfwd, cfwd);
        deg *= pnRatio;

        E8Dir retDir = E8Dir.eNone;

        // An exact 0 goes to eLeftUp. Values exactly on an edge, such as 22.5 or -67.5, match no
        // branch and return eNone. Only six directions can result; eUp and eDown never do.
        if ((deg < UpAngle) && (deg > -UpAngle))
        {
            retDir = deg > 0 ? E8Dir.eUpRight : E8Dir.eLeftUp; 
        }
        else if ((deg < -UpAngle) && (deg > -LeftUpAngle))
        {
            retDir = E8Dir.eLeftUp;
        }
        else if ((deg < -LeftUpAngle) && (deg > -LeftAngle))
        {
            retDir = E8Dir.eLeft;
        }
        else if ((deg < -LeftAngle) && (deg > -LeftDownAngle))
        {
            retDir = E8Dir.eLeftDown;
        }
        else if ((deg > UpAngle) && (deg < LeftUpAngle))
        {
            retDir = E8Dir.eUpRight;
        }
        else if ((deg > LeftUpAngle) && (deg < LeftAngle))
        {
            retDir = E8Dir.eRight;
        }
        else if ((deg > LeftAngle) && (deg < LeftDownAngle))
        {
            retDir = E8Dir.eRightDown;
        }
        else if ((deg < -LeftDownAngle) || (deg > LeftDownAngle))
        {
            retDir = deg > 0 ? E8Dir.eRightDown : E8Dir.eLeftDown;
        }

        return retDir;
    }

    public int GetCurrentClipFrameCount()
    {
        // -1 signals that there is no animator or no current clip.
        if (null != animator && null != animator.CurrentClip)
            return animator.CurrentClip.frames.Length;
        return -1;
    }

    public int GetClipFrameCountByName(string animName)
    {
        int clipFrameCount = -1;
        // The count is that of the clip for the current camera direction, not of the direction
        // written in animName.
        tk2dSpriteAnimationClip clip = GetActClip(animName);

        if (clip != null)
        {
            clipFrameCount = clip.frames.Length;
        }
        return clipFrameCount;
    }

    public float GetCurrentClipFPS()
    {
        if (null != animator && null != animator.CurrentClip)
            return animator.CurrentClip.fps;

        return -1;
    }

    public float GetClipFpsByName(string animName)
    {
        if (null != animator)
        {
            tk2dSpriteAnimationClip clip = GetActClip(animName);
            if (clip != null)
                return clip.fps;
        }
        return -1;
    }

    public tk2dSpriteAnimationClip GetActClip(string animName)
    {
        if (null != animator)
        {
            string charName = string.Empty;
            string actName = string.Empty;
            SixWayAnim.E8Dir dirIdx = SixWayAnim.E8Dir.eNone;
            // Same resolution as Play: the name's direction is discarded in favour of the camera
            // one, and targetCamera must already be set.
            ParseAnimName(animName, out charName, out actName, out dirIdx);

            SixWayAnim.E8Dir targetIdx = Get8DirIdx(targetCamera.transform, Root.transform);

            string realAnimName = MakeAnimName(charName, actName, targetIdx);

            return animator.GetClipByName(realAnimName);
        }

        return null;
    }

    public float GetClipTimeSecondByName(string animName)
    {
        float clipTimeSeconds = -1;
        tk2dSpriteAnimationClip clip = GetActClip(animName);
        if (clip != null)
        {
            // Length in seconds is frame count over fps, so 12 frames at 24 fps gives 0.5. An fps
            // of 0 gives infinity under float division, or NaN with no frames.
            clipTimeSeconds = clip.frames.Length / clip.fps;
        }
        return clipTimeSeconds;
    }

    public float GetCurrentClipTimeSecond()
    {
        if (null != animator)
            return animator.ClipTimeSeconds;

        return -1;
    }

    /// <summary>
    /// Values run clockwise from eUp. MakeAnimName writes the number into clip names and
    /// ParseAnimName reads it back, so renumbering breaks existing clip names.
    /// </summary>
    public enum E8Dir
    {
        eUp = 1,
        eUpRight = 2,
        eRight = 3,
        eRightDown = 4,
        eDown = 5,
        eLeftDown = 6,
        eLeft = 7,
        eLeftUp = 8,
        eNone = 9,
    }
}

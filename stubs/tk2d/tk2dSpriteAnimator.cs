// Replacement for 2D Toolkit's sprite animation (tk2dSpriteAnimator, tk2dSpriteAnimation, tk2dSpriteAnimationClip,
// tk2dSpriteAnimationFrame, tk2dBaseSprite, tk2dSprite, tk2dSpriteCollectionData), written from this game's calls:
// a clip plays its frames in the player loop and raises AnimationEventTriggered and AnimationCompleted. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public string spriteCollectionName = "";
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
    public bool triggerEvent;
    public string eventInfo = "";
    public int eventInt;
    public float eventFloat;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

    public string name = "Default";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public int loopStart;
    public WrapMode wrapMode = WrapMode.Loop;

    public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        foreach (tk2dSpriteAnimationClip clip in clips)
            if (clip != null && clip.name == name) return clip;
        return null;
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] bool mFlipX;
    [SerializeField] bool mFlipY;
    [SerializeField] int mSpriteId;
    [SerializeField] Color mColor = Color.white;

    public tk2dSpriteCollectionData Collection;
    public bool FlipX { get { return mFlipX; } set { mFlipX = value; } }
    public bool FlipY { get { return mFlipY; } set { mFlipY = value; } }
    public int spriteId { get { return mSpriteId; } set { mSpriteId = value; } }
    public Color color { get { return mColor; } set { mColor = value; } }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    enum State { Inactive, Playing, Paused }

    /// <summary>Frames a clip gets when the object stands for art that is not shipped.</summary>
    const int PlaceholderFrames = 10;

    public tk2dSpriteAnimation Library;
    public int DefaultClipId;
    public bool playAutomatically;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    tk2dSpriteAnimationClip currentClip;
    State state = State.Inactive;
    float clipTime;
    float clipFps = -1f;
    int previousFrame = -1;

    public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
    public bool Playing { get { return state == State.Playing; } }
    public bool Paused { get { return state == State.Paused; } }
    public int CurrentFrame { get { return Math.Max(previousFrame, 0); } }

    /// <summary>The clip's own fps unless another was set; setting a value of 0 or less goes back to the clip's.</summary>
    public float ClipFps
    {
        get { return clipFps; }
        set { if (currentClip != null) clipFps = value > 0f ? value : currentClip.fps; }
    }

    public float ClipTimeSeconds
    {
        get
        {
            if (clipFps > 0f) return clipTime / clipFps;
            return currentClip != null && currentClip.fps > 0f ? clipTime / currentClip.fps : clipTime;
        }
    }

    /// <summary>The library's clip; on a placeholder a missing clip is made (frames without events).</summary>
    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        tk2dSpriteAnimationClip clip = Library != null ? Library.GetClipByName(name) : null;
        if (clip != null || !gameObject.IsLenient) return clip;
        if (Library == null) Library = gameObject.AddComponent<tk2dSpriteAnimation>();
        // 2D Toolkit's lookup returns null for a missing clip, while here a lenient object gets a
        // new clip of ten empty frames appended to its library.
        clip = new tk2dSpriteAnimationClip { name = name, frames = new tk2dSpriteAnimationFrame[PlaceholderFrames] };
        for (int i = 0; i < PlaceholderFrames; i++) clip.frames[i] = new tk2dSpriteAnimationFrame();
        tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[Library.clips.Length + 1];
        Library.clips.CopyTo(clips, 0);
        clips[clips.Length - 1] = clip;
        Library.clips = clips;
        return clip;
    }

    public bool IsPlaying(string name) { return Playing && currentClip != null && currentClip.name == name; }
    public bool IsPlaying(tk2dSpriteAnimationClip clip) { return Playing && currentClip != null && currentClip == clip; }

    public void Play(string name) { Play(GetClipByName(name)); }
    public void Play(tk2dSpriteAnimationClip clip) { PlayFrom(clip, 0f); }
    public void PlayFrom(string name, float clipStartTime) { PlayFrom(GetClipByName(name), clipStartTime); }

    /// <summary>Plays the clip from a time in seconds; the events of the first frame are raised at once.</summary>
    public void PlayFrom(tk2dSpriteAnimationClip clip, float clipStartTime)
    {
        if (clip == null) return;
        currentClip = clip;
        clipFps = clip.fps;
        clipTime = clipStartTime * clipFps;
        previousFrame = -1;
        if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single || clip.frames == null || clip.frames.Length == 0)
        {
            state = State.Inactive;
            if (clip.frames != null && clip.frames.Length > 0) SetFrame(0);
            if (AnimationCompleted != null) AnimationCompleted(this, clip);
            return;
        }
        state = State.Playing;
        UpdateAnimation(0f);
    }

    public void Stop() { state = State.Inactive; }
    public void Pause() { if (state == State.Playing) state = State.Paused; }
    public void Resume() { if (state == State.Paused) state = State.Playing; }

    void Update() { UpdateAnimation(Time.deltaTime); }

    void UpdateAnimation(float deltaTime)
    {
        if (state != State.Playing || currentClip == null) return;
        clipTime += deltaTime * clipFps;
        tk2dSpriteAnimationClip clip = currentClip;
        int count = clip.frames.Length;
        int frame = (int)clipTime;
        switch (clip.wrapMode)
        {
            case tk2dSpriteAnimationClip.WrapMode.Loop:
            case tk2dSpriteAnimationClip.WrapMode.RandomLoop:
                SetFrame(frame % count);
                break;
            case tk2dSpriteAnimationClip.WrapMode.LoopSection:
                SetFrame(frame < clip.loopStart ? frame : clip.loopStart + (frame - clip.loopStart) % Math.Max(1, count - clip.loopStart));
                break;
            case tk2dSpriteAnimationClip.WrapMode.PingPong:
                int period = Math.Max(1, count * 2 - 2);
                int f = frame % period;
                SetFrame(f < count ? f : period - f);
                break;
            case tk2dSpriteAnimationClip.WrapMode.RandomFrame:
                if (frame != previousFrame) SetFrame(UnityEngine.Random.Range(0, count));
                break;
            default:
                if (frame >= count)
                {
                    SetFrame(count - 1);
                    state = State.Inactive;
                    if (AnimationCompleted != null) AnimationCompleted(this, clip);
                }
                else SetFrame(frame);
                break;
        }
    }

    /// <summary>Moves to a frame, raising the events of the frames passed on the way.</summary>
    void SetFrame(int frame)
    {
        if (frame == previousFrame) return;
        tk2dSpriteAnimationClip clip = currentClip;
        int from = previousFrame;
        // Only the frame index and the events change here, while 2D Toolkit's animator also sets
        // its sprite to each frame's collection and spriteId.
        previousFrame = frame;
        if (AnimationEventTriggered == null) return;
        int count = clip.frames.Length;
        int i = from;
        for (int guard = 0; guard < count && i != frame; guard++)
        {
            i = frame > from ? i + 1 : (i + 1) % count;
            if (clip.frames[i] != null && clip.frames[i].triggerEvent) AnimationEventTriggered(this, clip, i);
            if (currentClip != clip) return;
        }
    }
}

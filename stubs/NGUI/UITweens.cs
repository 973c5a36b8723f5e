// Replacement for the NGUI 2.x tweens and effects (UITweener, TweenPosition, TweenAlpha, TweenColor, SpringPosition,
// AnimatedAlpha, TypewriterEffect), written from this game's calls: they run in the player loop and report their
// end to onFinished and by SendMessage to their eventReceiver, as NGUI does.
using UnityEngine;

/// <summary>
/// Drives a component's value from a factor that advances with time each frame. The factor is eased
/// by the chosen method and then written by the subclass's OnUpdate. Begin resets and enables a
/// tween on an object. A tween in Once style reports its end through onFinished and SendMessage,
/// with current set while they run.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public delegate void OnFinished(UITweener tween);
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;

    public float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

    void Start() { Update(); }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;
        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            current = this;
            if (onFinished != null) onFinished(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            current = null;
            if (duration == 0f || (mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
                enabled = false;
        }
        else Sample(mFactor, false);
    }

    /// <summary>Applies the tween at a factor from 0 to 1, after the easing method.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
        else if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
        }
        else if (method == Method.BounceIn) val = BounceLogic(val);
        else if (method == Method.BounceOut) val = 1f - BounceLogic(1f - val);
        OnUpdate(val, isFinished);
    }

    static float BounceLogic(float val)
    {
        if (val < 0.363636f) return 7.5685f * val * val;
        if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
        if (val < 0.909090f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
    }

    public void Toggle()
    {
        if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
        else mAmountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Starts a tween of this kind on the object, made there if it has none.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    /// <summary>The alpha of the object's widget, or of its renderer's material.</summary>
    public float alpha
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            Renderer r = GetComponent<Renderer>();
            return r != null && r.sharedMaterial != null ? r.material.color.a : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { w.alpha = value; return; }
            Renderer r = GetComponent<Renderer>();
            if (r == null || r.sharedMaterial == null) return;
            Color c = r.material.color;
            c.a = value;
            r.material.color = c;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    /// <summary>
    /// Reads and writes only a widget's colour or its renderer material's colour; NGUI's TweenColor
    /// also drives a Light on the object.
    /// </summary>
    public Color color
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.color;
            Renderer r = GetComponent<Renderer>();
            return r != null && r.sharedMaterial != null ? r.material.color : Color.black;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) { w.color = value; return; }
            Renderer r = GetComponent<Renderer>();
            if (r != null && r.sharedMaterial != null) r.material.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace;
    public bool ignoreTimeScale;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    float mThreshold;

    /// <summary>Moves the object toward the target each frame; at the target it stops and reports it.</summary>
    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Vector3 pos = worldSpace ? transform.position : transform.localPosition;
        if (mThreshold == 0f) mThreshold = (target - pos).magnitude * 0.001f;
        pos = Vector3.Lerp(pos, target, NGUIMath.SpringLerp(strength, delta));
        bool done = mThreshold >= (target - pos).magnitude;
        if (done) pos = target;
        if (worldSpace) transform.position = pos;
        else transform.localPosition = pos;
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.mThreshold = 0f;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Sets the alpha of the object's widget from its own alpha every frame (an animation drives the value).</summary>
public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;

    void LateUpdate()
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = alpha;
    }
}

/// <summary>Types the label's text out a character at a time; the game gives the text with SetSrcText and
/// shows it whole with quickShow.</summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;

    UILabel mLabel;
    string mText;
    int mOffset;
    float mNextChar;

    UILabel Label { get { if (mLabel == null) mLabel = GetComponent<UILabel>(); return mLabel; } }

    public void SetSrcText(string text)
    {
        mText = text ?? "";
        mOffset = 0;
        mNextChar = 0f;
        Label.text = "";
    }

    public void quickShow()
    {
        if (mText == null) mText = Label.text;
        mOffset = mText.Length;
        Label.text = mText;
    }

    void Update()
    {
        // Unlike NGUI's TypewriterEffect, the stub neither wraps the text to the label's width nor
        // turns off the label's colour encoding before typing it out.
        if (mText == null) mText = Label.text;
        if (mOffset < mText.Length)
        {
            if (mNextChar > Time.unscaledTime) return;
            charsPerSecond = Mathf.Max(1, charsPerSecond);
            float delay = 1f / charsPerSecond;
            char c = mText[mOffset];
            if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;
            mNextChar = Time.unscaledTime + delay;
            Label.text = mText.Substring(0, ++mOffset);
        }
        else Destroy(this);
    }
}

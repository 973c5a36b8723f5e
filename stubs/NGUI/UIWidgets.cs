// Replacement for the NGUI 2.x widgets (UIWidget, UISprite, UISlicedSprite, UILabel, UITexture, UIPanel),
// written from this game's calls: they hold what they show (text, sprite, colour, depth); nothing is drawn.
using UnityEngine;

/// <summary>
/// Holds each widget's colour, pivot, depth, text, sprite name and texture, and each panel's
/// clipping, as plain values, with a widget's size taken from its local scale.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] Color mColor = Color.white;
    [SerializeField] Pivot mPivot = Pivot.Center;
    [SerializeField] int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public virtual Material material { get; set; }
    public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { } }

    /// <summary>In NGUI 2 a widget's size is its local scale: pixel-perfect keeps it whole.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), 1f);
    }

    /// <summary>
    /// Empty in this stub, so nothing is flagged for a rebuild, whereas NGUI's widget marks itself
    /// changed so that its panel refills the draw buffers.
    /// </summary>
    public virtual void MarkAsChanged() { }

    /// <summary>Where the widget's own unit rectangle lies against its pivot, for bounds.</summary>
    internal Vector2 PivotOffset
    {
        get
        {
            float x = mPivot == Pivot.TopLeft || mPivot == Pivot.Left || mPivot == Pivot.BottomLeft ? 0.5f
                : (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight ? -0.5f : 0f);
            float y = mPivot == Pivot.TopLeft || mPivot == Pivot.Top || mPivot == Pivot.TopRight ? -0.5f
                : (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight ? 0.5f : 0f);
            return new Vector2(x, y);
        }
    }
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled }

    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
    public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite
{
    public override UISprite.Type type { get { return UISprite.Type.Sliced; } }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    [SerializeField] string mText = "";
    [SerializeField] int mLineWidth;
    [SerializeField] int mMaxLineCount;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Vector2 mEffectDistance = Vector2.one;
    [SerializeField] bool mEncoding = true;

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int lineWidth { get { return mLineWidth; } set { mLineWidth = value; } }
    public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }
    public bool multiLine { get { return mMaxLineCount != 1; } set { mMaxLineCount = value ? 0 : 1; } }
    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
    public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
    public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }
}

public class UITexture : UIWidget
{
    [SerializeField] Material mMat;
    [SerializeField] Shader mShader;
    [SerializeField] Texture mTexture;

    public override Material material { get { return mMat; } set { mMat = value; } }
    public Shader shader
    {
        get { return mMat != null ? mMat.shader : mShader; }
        set { mShader = value; if (mMat != null) mMat.shader = value; }
    }
    public override Texture mainTexture
    {
        get { return mTexture != null ? mTexture : base.mainTexture; }
        set { mTexture = value; }
    }

    /// <summary>The widget takes the texture's pixel size.</summary>
    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null && tex.width > 0 && tex.height > 0)
            transform.localScale = new Vector3(tex.width, tex.height, 1f);
        else
            base.MakePixelPerfect();
    }
}

public class UIPanel : MonoBehaviour
{
    public enum Clipping { None, HardClip, AlphaClip, SoftClip }

    [SerializeField] Clipping mClipping = Clipping.None;
    [SerializeField] Vector4 mClipRange = Vector4.zero;
    [SerializeField] Vector2 mClipSoftness = new Vector2(40f, 40f);

    public Clipping clipping { get { return mClipping; } set { mClipping = value; } }
    /// <summary>x, y: the centre of the clipped area; z, w: its width and height.</summary>
    public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
    public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }
}

// Replacement for FXMaker's NcAutoDestruct, written from this game's calls (its SetReleaseInfo and ncEffectCB are
// the game's own additions): after m_fLifeTime seconds it calls back, hands the asset reference back for release
// and destroys its object.
using UnityEngine;

public class NcAutoDestruct : MonoBehaviour
{
    public delegate void NcEffectCallback(NcAutoDestruct nc);
    public delegate void ReleaseCallback(object assetRef);

    /// <summary>Seconds before the object is destroyed; 0 or less keeps it.</summary>
    public float m_fLifeTime = 2f;
    /// <summary>How long the effect performs, read by the skills to time what follows it.</summary>
    public float m_PerformLifeTime = 2f;
    public float m_fSmoothDestroyTime;
    public bool m_bDisableEmit = true;
    public bool m_bSmoothHide = true;

    /// <summary>Called when the effect's life is over, before the object goes.</summary>
    public NcEffectCallback ncEffectCB;

    object mAssetRef;
    ReleaseCallback mRelease;
    float mStartTime = -1f;
    bool mDone;

    /// <summary>The asset the effect was made from, handed to the callback when the effect is destroyed.</summary>
    public void SetReleaseInfo(object assetRef, ReleaseCallback release)
    {
        mAssetRef = assetRef;
        mRelease = release;
    }

    void Start() { mStartTime = Time.time; }

    void Update()
    {
        if (mDone || m_fLifeTime <= 0f || mStartTime < 0f) return;
        if (Time.time < mStartTime + m_fLifeTime + m_fSmoothDestroyTime) return;
        mDone = true;
        if (ncEffectCB != null) ncEffectCB(this);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        ReleaseCallback release = mRelease;
        mRelease = null;
        if (release != null) release(mAssetRef);
    }
}

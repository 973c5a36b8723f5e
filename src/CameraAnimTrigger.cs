/*
 * PlayCameraAnim records the start time, sets running, and lets the subclass start its clip.
 * Update then calls Destruct once lifeTime seconds have passed, which clears running and invokes
 * onDestruct exactly once per play.
 */
using UnityEngine;


/// <summary>
/// 相机动画触发器
/// </summary>
public abstract class CameraAnimTrigger : MonoBehaviour
{
    /// <summary>
    /// In seconds. Subclasses may overwrite it in BeginCameraAnim, before CameraAnimMgr reads it
    /// for its timer.
    /// </summary>
    public float lifeTime = 1.0f;
    public delegate void OnDestruct();
    public OnDestruct onDestruct = null;
    private float startTime;
    private bool running;

    public abstract void BeginCameraAnim(GameObject camRoot, string animName);
    
    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if (running && startTime + lifeTime <= GetUnityTime())
        {
            Destruct();
        }
    }

    protected float GetUnityTime()
    {
        // Never returns exactly zero, so a start time taken on the first frame is still nonzero.
        if (Time.time == 0)
        {
            return 0.00001f;
        }
        return Time.time;
    }
    public virtual void PlayCameraAnim(GameObject camRoot, string animName)
    {
        PrepareForPlay();
        BeginCameraAnim(camRoot, animName);
    }

    public virtual void PrepareForPlay()
    {
        this.startTime = GetUnityTime();
        this.running = true;
    }

    public virtual void Destruct()
    {
        this.running = false;
        if (this.onDestruct != null)
        {
            onDestruct();
        }
    }
}

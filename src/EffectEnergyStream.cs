/*
 * Plays a beam effect from a start point to a target object. A LineRenderer spans from lastSrcPos
 * to the target, while a StraightLineMove carries maskGroup toward it and UpdateSubStream offsets
 * a mask child around it. SetTargetGo configures the mover, StartMove activates the object, and
 * Update runs until duration elapses or the target disappears. OnReached then raises the
 * callbacks, and Suicide clears per-flight state and deactivates the object for reuse.
 */
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.Util;

/// <summary>
/// Effect energy stream.
/// 
/// description :
/// blue menium effect
/// </summary>
public class EffectEnergyStream : EffectBase
{
	const int	MaxCallNext = 15;

    /// <summary>
    /// when got to the others
    /// </summary>
    public delegate void OnStreamReached(Vector3 pos);
    public OnStreamReached onStreamReachedCb;
    public EffectEnergySteamMgr.OnSteamSuicide onSteamReachedWithoutAttr;

	public float aroundSpeed = 3f;
	public float aroundRadius = 2f;	
	public float moveRadius = 5f;
	public float moveSpeed = 3f;
	public float duration = 0.3f;	
	public float steamDuration = 0.3f;
    public float acceleration = 0.05f;
	public Transform subStreamTrans;

    public GameObject maskGroup;
    public LineRenderer elctricBall;

    private StraightLineMove straight;
	private float curRadius = 0;
	private float degreeSpeed = 0;
	private float lenSpeed = 0;
	private int type = 0;   // 1 arount  -1 flow 
	private int curIndex = 0;


    Vector3 rPos = new Vector3(0, 1, 0);
    Vector3 srcOffset = Vector3.zero;
    private GameObject targetGo;
    private float newProgress = 0;
    private Vector3 lastSrcPos = Vector3.zero;

	AssetRef	streamRef;
	GameObject	streamGo;

	string	mask_14_path = "Role/Prefab/mask_missile_14.prefab";
	private bool running = false;
    private static int callNextMax = 15;
    private bool callNext = true;

	private float tempTime = 0f;

    private bool  streamRunning = false;

    private Vector2 clickScreenPos = Vector2.zero;
    private Vector3 newPos = Vector3.zero;

    private Vector3 srcPos = Vector3.zero;
    
    /// <summary>
    /// Loads the mask prefab once per component, parents an instance under maskGroup, and
    /// deactivates the object so it waits for StartMove. SetTargetGo relies on straight and
    /// streamRef being created here.
    /// </summary>
    private void Start()
    {
		straight = new StraightLineMove();

		if (streamRef == null){
			streamRef = IResFact.Inst().LoadAssetImmediately(mask_14_path, true);
			streamGo  = Instantiate(streamRef.Asset,Vector3.zero,Quaternion.identity) as GameObject;
			streamGo.transform.parent = maskGroup.transform;
			streamGo.transform.localPosition = Vector3.zero;
		}

		subStreamTrans = streamGo.transform;
        this.gameObject.SetActiveRecursively(false);
		
    }
    private void Update()
    {     
        if (running)
        {
			if (tempTime < duration){
				tempTime += Time.deltaTime;
				// A target destroyed mid-flight ends the effect.
				if (null == targetGo || null == targetGo.transform) {
					OnReached();
					return;
				}
				// cal target point 
				Vector3 dstPos = targetGo.transform.position;

				elctricBall.enabled = true;
				elctricBall.SetPosition(0, lastSrcPos);
	        	elctricBall.SetPosition(1, dstPos);

				// A random texture offset each frame makes the beam flicker; it is set on
				// sharedMaterial, so every renderer using that material sees it.
				Vector2 offset = elctricBall.sharedMaterial.mainTextureOffset;
				offset.x = Random.value;
				elctricBall.sharedMaterial.mainTextureOffset = offset;


				if (streamRunning)
				{
					straight.SetDesPos(targetGo.transform.position);
					// The time passed to Step grows with progress: with acceleration 0.05 at
					// progress 0.5, 0.025 is added each frame, so the head speeds up near the end.
					straight.Step(Welvavex.Base.Time.Clock.GetInstance().GetUnityDeltaTime() + acceleration * newProgress, ref newProgress, ref newPos );
					maskGroup.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, newPos - lastSrcPos);
					maskGroup.transform.position = newPos;
					UpdateSubStream(newProgress);
				}
				Vector3 pos = Vector3.zero;
				// The beam's start follows the ground point under clickScreenPos, which is
				// recomputed every frame.
				MathUtil.ScreenPos2GroundPos(clickScreenPos, out pos);
				if (lastSrcPos != pos){
					lastSrcPos = pos;
				}
			}else{
				OnReached();
			}
        }            
    }  

    private void Destroy()
    {
        if (null != this.streamGo)
        {
			GameObject.DestroyImmediate(streamGo);
			streamGo = null;
        }

		streamRef.Release();
		streamRef = null;
    }

	private void UpdateSubStream(float _progress) {
        
		// Type 1 orbits. curRadius rises from 0 to aroundRadius at progress 0.5 and then falls
		// back. The quaternion (0, 0, sin r, cos r), where r is half the angle, rotates about z.
		// Example: degreeSpeed 3600, duration 0.3 and progress 0.5 give 540 mod 360 = 180 degrees,
		// moving the offset from (0, radius, 0) to (0, -radius, 0).
		if (type == 1)
		{
            if (_progress <= 0.5)
            {
                 curRadius = _progress * 2f * aroundRadius;
            }
            else
            {
                 curRadius = (1f - _progress) * 2f * aroundRadius;
            }
            Vector3 rPos = this.rPos * curRadius;
			float elapse = _progress * duration;
			float angle = (elapse * degreeSpeed) % (360);
			float r = (angle * Mathf.Deg2Rad)/2f;
			
			Quaternion q = new Quaternion(0, 0, Mathf.Sin(r), Mathf.Cos(r));
			rPos = q * rPos;
			
			subStreamTrans.position = maskGroup.transform.position + rPos;
		}
		else if (type == -1)
		{
            if (_progress <= 0.5)
            {
                curRadius = _progress * 2f * aroundRadius;
            }
            else
            {
                curRadius = (1f - _progress) * 2f * aroundRadius;
            }

			// Type -1 jitters: each axis is an integer from 1 to 10 times curIndex, so the offset
			// is zero while curIndex is 0.
			float x = Random.Range(1,11);
			x *= curIndex;
			float z = Random.Range(1,11);
			z *= curIndex;
			Vector3 nPos = new Vector3(x, z, 0);
			subStreamTrans.position = maskGroup.transform.position + nPos;
		}
		else if (type == 0)
		{
		}
	}

	/// <summary>
	/// curIndex toggles between 0 and 1 after each finished flight. Destroying streamGo here makes
	/// SetTargetGo instantiate a fresh mask next time.
	/// </summary>
	private void Suicide(){
		curIndex = (curIndex + 1) % 2;
		degreeSpeed = 0f;
		targetGo = null;
		curRadius = 0;
		newProgress = 0;
		elctricBall.enabled = false;
		srcOffset = Vector3.zero;
		
		GameObject.DestroyImmediate(streamGo);
		streamGo = null;
		this.gameObject.SetActiveRecursively(false);
	}

    private void OnMoveReached(Vector3 inPos)
    {
        // The streamRunning guard makes onStreamReachedCb fire once per flight, whether the mover
        // arrives first or OnReached calls this.
        if (streamRunning)
        {
            streamRunning = false;
            if (null != this.subStreamTrans)
            {
                this.subStreamTrans.gameObject.SetActiveRecursively(false);
            }

            if (onStreamReachedCb != null)
            {
                onStreamReachedCb(inPos);
            }            
        }
    }
	

    // suicide when call reached
    private void OnReached()
    {
        if (running)
        {
            running = false;
            
            OnMoveReached(Vector3.zero);
            
			callNext = true;
			if (callNextMax < 0){
				callNextMax = MaxCallNext;
			}
			Suicide();
        }
		
		// Raised even when nothing was running, for example when SetTargetGo gets a null target.
		if (onSteamReachedWithoutAttr != null){
			onSteamReachedWithoutAttr();
		}
    }


    private void OnStep(float progress)
    {
    }

    #region public

    public void SetTargetGo(Vector3 _srcPos, GameObject _go, Vector2 _clickScreenPos, float _duration = 1f,float _streamDuration = 0.5f)
    {
        if (null == _go)
        {
            this.OnReached();
            return;
        }

        srcPos = _srcPos;

        targetGo = _go;

        clickScreenPos = _clickScreenPos;
		duration  = _duration;
		steamDuration = _streamDuration;
		tempTime  = 0f;
		
		// Turns per second become degrees per second: aroundSpeed 10 gives 3600.
		degreeSpeed = aroundSpeed * 360;
		lenSpeed = moveSpeed * moveRadius;
		
		straight.srcPos = srcPos;
		straight.desPos = targetGo.transform.position;
		straight.duration = steamDuration;
		straight.OnReachedEvent = OnMoveReached;
		straight.OnStepEvent    = OnStep;

		if (null == streamGo){
			streamGo  = Instantiate(streamRef.Asset,Vector3.zero,Quaternion.identity) as GameObject;
			streamGo.transform.parent = maskGroup.transform;
			streamGo.transform.localPosition = Vector3.zero;
			subStreamTrans = streamGo.transform;
		}
    }


    public void StartMove()
    {  

        if (null != targetGo)
        {
			maskGroup.transform.position = srcPos;
            this.gameObject.SetActiveRecursively(true);

            running = true;
            streamRunning = true;

            straight.Start();

            lastSrcPos = srcPos;
        }
    }
    #endregion
}

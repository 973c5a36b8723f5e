/*
 * Flies a sprite from srcGo toward desGo over duration seconds, leaving the path to a
 * StraightLineMove. BeginFlyArrow places and turns the sprite and starts the mover. Each Update
 * retargets the mover to the destination's current position, steps it, and turns and moves the
 * sprite. When the mover reports arrival, the sprite is destroyed and OnEffectEndEvent is raised.
 */
using UnityEngine;
/// <summary>
/// Effect arrow.
/// 
/// description :
//    Yellow Effect
/// 
/// </summary>
public class EffectBuildingArrow : EffectBase
{   
    public delegate void EffectEndCallback();
    public EffectEndCallback OnEffectEndEvent;
    public float speed = 1f;
    public float duration = 1f;
    public GameObject desGo { get; set; }
    public GameObject srcGo { get; set; }
    public GameObject sprite { get; set; }
    
    private StraightLineMove calculator = new StraightLineMove();
    private float newProgress;
    private Vector3 srcPosition;
    private Vector3 desPosition;
    private Vector3 newPos = Vector3.zero;
    private bool isFlying = false;    
    public bool IsFlying { get { return isFlying; } }
    
    public void Destroy() 
    {  
        GameObject.Destroy(sprite);
        OnEffectEndEvent = null;
    }

    private void Start()
	{      
        calculator.OnReachedEvent = OnArrowReached;
        calculator.OnStepEvent = OnStep;
	}

    private void Update()
    {
        if (!isFlying) return;
        
        if (null != desGo)
        {
            // The destination is read again every frame so the arrow follows a moving target.
            desPosition = desGo.transform.position;
            calculator.SetDesPos (desPosition);
        }
		
        calculator.Step( Time.deltaTime, ref newProgress, ref newPos);
        // rotate
        if (isFlying)
        {
			// Step can raise the reached event, which clears isFlying and destroys the sprite; the
			// enclosing check keeps the sprite from being used after that. The sprite's local -Z
			// is turned toward the new step before it moves.
			sprite.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, newPos - sprite.transform.position);
            sprite.transform.position = newPos;
        }
    }

    private void OnArrowReached(Vector3 pos)
    {
        this.enabled = false;
        isFlying = false;

        if (null != sprite)
        {
            GameObject.DestroyImmediate(sprite);   
            sprite = null;
        }

        if (OnEffectEndEvent != null)
        {
            this.OnEffectEndEvent();
        }
    }

    private void OnStep(float progress)
    {
        // Keeps the sprite hidden for the first 10% of the flight.
        if (null != sprite && sprite.active == false && progress > 0.1f)
        {
            sprite.SetActiveRecursively(true);
        }
    }

    public void BeginFlyArrow()
    {
        // Missing endpoints end the effect at once, so OnEffectEndEvent still fires.
        if (null == desGo || null == srcGo)
        {
            this.OnArrowReached(Vector3.zero);
            return;
        }

        this.enabled = true;
        isFlying = true;   
        srcPosition = srcGo.transform.position;
        desPosition = desGo.transform.position;	

        sprite.transform.rotation = Quaternion.FromToRotation(-Vector3.forward, desPosition - srcPosition);
        sprite.transform.position = srcPosition;

        calculator.desPos = desGo.transform.position;
        calculator.srcPos = srcGo.transform.position;
        calculator.duration = duration;
        calculator.Start();   
    }

	/// <summary>
	/// Hides the sprite but keeps it, and raises no end event.
	/// </summary>
	public void StopFlyArrow()
	{
		this.enabled = false;
		isFlying = false;
		if (null != sprite)
		{
			sprite.SetActiveRecursively(false);
		}
	}
}

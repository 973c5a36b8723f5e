/*
 * Flies a sprite from a source object to a target object along a path computed by a CalculateMove,
 * which defaults to a parabola. BeginFlyArrow places the sprite at the source and starts the
 * calculator. Each Update then re-reads the target's position, steps the calculator with the
 * chosen clock, and moves and turns the sprite. The calculator reports progress through OnStep,
 * which shows the sprite, and arrival through OnArrowReached, which destroys the sprite and raises
 * OnEffectEndEvent.
 */
using UnityEngine;

// 箭矢特效
public class EffectArrow : EffectBase
{
    public delegate void EffectEndCallback();
    // 结束回调
    public EffectEndCallback OnEffectEndEvent = null;

    // 节点信息
    // 分属性
    public GameObject desGo { get; set; }
    public GameObject srcGo { get; set; }
    public GameObject sprite { get; set; }

    // 偏移值
    public Vector3 srcOffset { get; set; }
    public Vector3 desOffset { get; set; }
    // 速度
    public float speed = 1.0f;
    public float duration = 1.0f;

    // 计算模块
    private CalculateMove calculator = new ParabolaMove();

    // 中间缓存
    private float newProgress = 0.0f;
    private Vector3 newPos = Vector3.zero;
    private Vector3 srcPosition = Vector3.zero;
    private Vector3 desPosition = Vector3.zero;

    // 飞行标识
    private bool isFlying = false;
    public bool useUnityTime = false;

    public void Destroy()
    {
        UnityEngine.Object.Destroy(this.sprite);
        OnEffectEndEvent = null;
    }

    void Start()
    {
    }

    public void SetMoveType(ECalculateType mType)
    {
        switch (mType)
        {
            case ECalculateType.eParabola:
                calculator = new ParabolaMove();
                break;
            case ECalculateType.eStraightLine:
                calculator = new StraightLineMove();
                break;
            default:
                Welvavex.Base.Util.Logger.LogError("ECalculate Error!!");
                break;
        }
        // 配置计算回调
        calculator.OnReachedEvent = OnArrowReached;
        calculator.OnStepEvent = OnStep;
    }

    void Update()
    {
        if (!isFlying)
        {
            return;
        }

        // 计算位置偏移值
        if (null != desGo)
        {
            // Refreshed every frame so the arrow follows a moving target.
            this.desPosition = desGo.transform.position + desOffset;
            calculator.SetDesPos(this.desPosition);
        }

        // 刷新帧率
        float deltaTime = 0.0f;
        if (!useUnityTime)
        {
            deltaTime = Welvavex.Base.Time.Clock.GetInstance().SysDeltaTimeSec;
        }
        else
        {
            deltaTime = Welvavex.Base.Time.Clock.GetInstance().GetUnityDeltaTime();
        }
        calculator.Step(deltaTime, ref newProgress, ref newPos);
        if (null != sprite)
        {
            // Turns the sprite's back axis toward the step direction before moving it, so its
            // heading follows the curve.
            this.sprite.transform.rotation =
                Quaternion.FromToRotation(-Vector3.forward, newPos - this.sprite.transform.position);
            this.sprite.transform.position = newPos;
        }
    }

    // 飞行结束
    private void OnArrowReached(Vector3 pos)
    {
        // Disabling the component stops Update, and DestroyImmediate removes the sprite in the
        // same frame, before the end callback runs.
        this.enabled = false;
        this.isFlying = false;
        if (null != sprite)
        {
            GameObject.DestroyImmediate(this.sprite);
        }


        if (null != this.OnEffectEndEvent)
        {
            OnEffectEndEvent();
        }
    }

    // 飞行过程
    private void OnStep(float progress)
    {
        // 当飞行超过给定值，激活对象
        if (null != sprite
            && !sprite.active
            && progress > 0.1f)
        {
            // 避免出来时发亮
            sprite.SetActiveRecursively(true);
        }
    }

    public void BeginFlyArrow()
    {
        // If any endpoint is missing, the flight ends at once, so callers still receive
        // OnEffectEndEvent.
        if (null == this.desGo
            || null == this.srcGo
            || null == this.sprite)
        {
            OnArrowReached(Vector3.zero);
            return;
        }

        // 第三步
        this.enabled = true;
        this.isFlying = true;

        // 计算位置信息
        this.srcPosition = srcGo.transform.position + srcOffset;
        this.desPosition = desGo.transform.position + desOffset;
        this.sprite.transform.rotation =
            Quaternion.FromToRotation(-Vector3.forward, this.desPosition - this.srcPosition);
        this.sprite.transform.position = this.srcPosition;
        calculator.desPos = this.desPosition;
        calculator.srcPos = this.srcPosition;
        // speed is recomputed here and serves as an output. If it is under 10 units per second,
        // the flight time is stretched to distance / 10. For example, distance 5 with duration 1
        // gives speed 5 and a 0.5 s flight, while distance 30 keeps the 1 s duration.
        speed = Vector3.Distance(desPosition, srcPosition) / duration;
        if (speed < 10.0f)
        {
            calculator.duration = Vector3.Distance(desPosition,srcPosition) / 10.0f;
        }
        else
        {
            calculator.duration = duration;
        }
        
        calculator.Start();
    }
}

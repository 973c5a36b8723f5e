/*
 * Moves a sprite in a straight line from a source object to a fixed desPosition, stepped with
 * Unity's frame time. Unlike EffectArrow, the destination is not re-read during flight and the
 * calculator callbacks are wired in Start. On arrival the sprite is hidden rather than destroyed,
 * and then OnEffectEndEvent is raised. The sprite is also hidden as soon as reported progress
 * reaches 1.
 */
using UnityEngine;

public class EffectArrowBarrage : EffectBase {
    public delegate void EffectEndCallback();
    // 结束回调
    public EffectEndCallback OnEffectEndEvent = null;

    // 节点信息
    // 分属性
    public GameObject srcGo { get; set; }
    public GameObject sprite { get; set; }
    
    // 速度
    public float speed = 1.0f;
    public float duration = 1.0f;

    /// <summary>
    /// Set by the caller before launch; it is read once, when the flight starts.
    /// </summary>
    public Vector3 desPosition;
    // 计算模块
    private StraightLineMove calculator = new StraightLineMove();

    // 中间缓存
    private float newProgress = 0.0f;
    private Vector3 newPos = Vector3.zero;
    private Vector3 srcPosition = Vector3.zero;

    // 飞行标识
    private bool isFlying = false;

    public void Destroy()
    {
        GameObject.Destroy(this.sprite);
    }

    void Start()
    {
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
        
        // 刷新帧率
        calculator.Step(Time.deltaTime, ref newProgress, ref newPos);
        // sprite is used here without a check, so it must stay assigned for the whole flight.
        sprite.transform.position = newPos;
    }

    // 飞行结束
    private void OnArrowReached(Vector3 pos)
    {
        this.enabled = false;
        this.isFlying = false;
        this.sprite.SetActiveRecursively(false);
        if (null != this.OnEffectEndEvent)
        {
            OnEffectEndEvent();
        }
    }

    // 飞行过程
    private void OnStep(float progress)
    {
        // 当飞行超过给定值，激活对象
        if (!this.sprite.active
            && progress > 0.1f)
        {
            // 避免出来时发亮
            this.sprite.SetActiveRecursively(true);
        }

        // 大于1.0f结束对象
        if (this.sprite.active
            && progress >= 1.0f)
        {
            this.sprite.SetActiveRecursively(false);
        }
    }

    private void BeginFlyArrowBarrage()
    {
        if (null == this.srcGo)
        {
            return;
        }

        // 第三步
        this.enabled = true;
        this.isFlying = true;

        // 计算位置信息
        this.srcPosition = srcGo.transform.position;
        this.sprite.transform.rotation =
            Quaternion.FromToRotation(-Vector3.forward, this.desPosition - this.srcPosition);
        this.sprite.transform.position = this.srcPosition;
        calculator.desPos = this.desPosition;
        calculator.srcPos = this.srcGo.transform.position;
        // Same minimum-speed rule as EffectArrow, but at 15 units per second. For example,
        // distance 6 with duration 1 gives speed 6, so the flight time becomes 0.4 s.
        speed = Vector3.Distance(desPosition, srcPosition) / duration;
        if (speed < 15.0f)
        {
            calculator.duration = Vector3.Distance(desPosition, srcPosition) / 15.0f;
        }
        else
        {
            calculator.duration = duration;
        }
        
        calculator.Start();
    }
}

/*
 * Handles button clicks with a debounce. A click within the interval of this button's last
 * accepted click is dropped. An accepted click plays a sound, calls the attached delegate with
 * EventMsg, then calls the GUIEventMgr.funcs entry at eventID. Awake, OnEnable and Start all reset
 * lastClickTime, so re-enabling a button clears its debounce.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Logic.Audio.Mgr;

/// <summary>
/// 按钮类事件向系统控制脚本传递“点击”事件，并携带事件唯一标识以及操作对象。
/// </summary>
public class BtnMonoHandler : MonoBehaviour
{
    public GUIFrameEventID eventID;
    public Object obj;
    public string EventMsg = string.Empty;//传递的参数

    public float repeatInterval = 0.5f;

    private EventDelegate eventDelegate;
    private float lastClickTime;

    /// <summary>
    /// Only the interval value is shared by all instances; each button keeps its own lastClickTime.
    /// </summary>
    public static float staticRepeatInterval = 0.5f;

    void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        Init();
    }

    void Start()
    {
        Init();
    }


    void Init()
    {
        lastClickTime = 0.0f;
    }

    /// <summary>
    /// Both checks measure from the same lastClickTime, so the effective interval is the larger
    /// value; with 0.5 and 0.3, clicks less than 0.5 s apart are dropped.
    /// </summary>
    private bool CanClickAgain()
    {
        //两次点击有一个时间间隔限制
        bool single_click = Time.time - lastClickTime > repeatInterval;
        //两个按钮都有一个时间间隔限制
        bool global_click = Time.time - lastClickTime > staticRepeatInterval;
        return single_click && global_click;
    }

    private void OnClick()
    {
        if (!CanClickAgain())
        {
            return;
        }
        lastClickTime = Time.time;

        // Click effect 
        SoundMgr.GetInstance().Play("SE_20.ogg", 1.0f);

        //向上层逻辑传递事件
        if (null != eventDelegate)
        {
            eventDelegate(this.EventMsg);
        }

        //向下层框架传递点击事件
        if (null != GUIEventMgr.funcs[(int)eventID])
        {
            GUIEventMgr.funcs[(int)eventID](base.gameObject, obj, EventMsg);
        }
    }

    /// <summary>
    /// 向上层逻辑传递事件方法添加
    /// </summary>
    /// <param name="eventDele"></param>
    public void Attach(EventDelegate eventDele)
    {
        // Replaces any delegate attached before; only one is kept.
        this.eventDelegate = eventDele;
    }
}

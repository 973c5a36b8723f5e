/*
 * Forwards button input to delegates through a PressParaBase object set by SetPara, writing
 * frame_type and check_index onto it first. When isClick is true, only OnClick fires the
 * press-down delegate. When it is false, OnPress fires down on press and up on release. Setting
 * open to false mutes both.
 */
using UnityEngine;
using Welvavex.Logic.UI.MonoHandler;

/// <summary>
/// 按钮类事件向系统控制脚本传递“点击事件”，并携带参数
/// </summary>
public class BtnPressMonoHandler : MonoBehaviour
{
    private EventDelegatePressDown eventDelegatePressDown;
    private EventDelegatePressUp eventDelegatePressUp;
    private PressParaBase para;
    public EFrameType frame_type;
    public bool isClick;//是否只是点击事件，如果是点击事件则没有与OnPress冲突
    public int check_index;
    public bool open = true;

    void OnClick()
    {
        if (!open)
        {
            return;
        }
        if (!isClick)
        {
            return;
        }
        // In click mode, para must already be set by SetPara before the first click.
        para.frame_type = this.frame_type;
        para.check_index = check_index;
        //向上层逻辑传递事件
        if (null != eventDelegatePressDown)
        {
            eventDelegatePressDown(para);
        }
    }

    void OnPress(bool isPressed)
    {
        if (!open)
        {
            return;
        }
        if (isClick)
        {
            return;
        }
        if (null == para)
        {
            return;
        }
        // The values are written onto the same object the caller passed in, so the caller sees
        // this button's frame_type and check_index.
        para.frame_type = this.frame_type;
        para.check_index = check_index;

        if (isPressed == true)
        {
            if (null != eventDelegatePressDown)
            {
                eventDelegatePressDown(para);
            }
        }
        else
        {
            if (null != eventDelegatePressUp)
            {
                eventDelegatePressUp(para);
            }
        }
    }

    /// <summary>
    /// Keeps a reference, not a copy; later writes change the caller's object.
    /// </summary>
    public void SetPara(PressParaBase _para)
    {
        this.para = _para;
    }

    /// <summary>
    /// 向上层逻辑传递按下事件方法添加
    /// </summary>
    /// <param name="eventDele"></param>
    public void AttachDelePressDown(EventDelegatePressDown eventDele)
    {
        // Replaces any press-down delegate attached before.
        this.eventDelegatePressDown = eventDele;
    }

    /// <summary>
    /// 向上层逻辑传递提起事件方法添加
    /// </summary>
    /// <param name="eventDele"></param>
    public void AttachDelePressUp(EventDelegatePressUp eventDele)
    {
        // Replaces any press-up delegate attached before.
        this.eventDelegatePressUp = eventDele;
    }
}

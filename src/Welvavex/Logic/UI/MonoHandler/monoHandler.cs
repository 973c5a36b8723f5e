/*
 * Frame type ids, and the delegates used for click messages and for press-down and press-up events
 * that carry a PressParaBase.
 */
namespace Welvavex.Logic.UI.MonoHandler
{
    public enum EFrameType
    {
        eNone = 0,
        eCheckIn = 1,
        eMax = 2,
    };


    //处理触摸事件
    //处理帧内的Click事件
    public delegate void EventDelegate(string msg);


    public delegate void EventDelegatePressDown(PressParaBase para);

    public delegate void EventDelegatePressUp(PressParaBase para);

}

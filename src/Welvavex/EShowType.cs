/*
 * Show states, with eNone at -1 so the zero default means hidden.
 */
namespace Welvavex
{
    public enum EShowType
    {
        eNone = -1,
        eHide = 0,
        eShow = 1,
        eShowAndBoss = 2
    }
}

/*
 * Numbers the four gacha frame states 0 to 3, with eMax (4) as their count.
 */
namespace Welvavex.Logic.UI.Frame
{
    public enum EGachaFrameState : int
    {
        eSelectTypeFrame = 0,
        eDrawCardFrame = 1,
        ePeepFrame = 2,
        eMultiDrawFrame = 3,
        eMax = 4,
    };
}

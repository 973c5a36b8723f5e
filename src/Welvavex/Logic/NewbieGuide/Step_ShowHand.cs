namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Side values of the guide hand, as the hand_side fields of the hand steps take them.
    /// </summary>
    public class Step_ShowHand
    {
        public static class HandSide
        {
            public const int eLeft = 1;
            public const int eRight = 2;
        }
    }
}

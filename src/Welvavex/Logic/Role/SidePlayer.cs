using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.Role
{
    /// <summary>
    /// The player's own side, as the role code compares it.
    /// </summary>
    public static class SidePlayer
    {
        public const EPlayerSide ePlayer = EPlayerSide.ePlayerA;
    }
}

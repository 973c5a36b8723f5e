namespace Welvavex.Logic.CoDef
{
	/// <summary>
	/// 玩家枚举
	/// </summary>
    public enum EPlayerSide
    {
        ePlayerA = 0,   // 玩家A，始终有，且可认为是本方
        ePlayerB,       // 玩家B，观战无此，挑战时是敌方，其余未知
        /// <summary>
        /// Equals 2 and can size an array indexed by side. It must stay last.
        /// </summary>
        ePlayerCount,   // 玩家个数
        // Other names the code gives the two sides; the own side is always ePlayerA.
        ePlayerSelf = ePlayerA,
        ePlayerSideSelf = ePlayerA,
        eMe = ePlayerA,
        ePlayer = ePlayerA,
        PlayerA = ePlayerA,
        eLeft = ePlayerA,
        eSide_Right = ePlayerB,
    }
}

/*
 * Goal kinds, where eError is the zero value a default EGoal takes.
 */
namespace Welvavex
{
	public enum EGoal
    {
        eError,
        eAttack,
        eDefense,
        eKillBoss, // 剩余战车数量
        eDott, // 双道具
    }
}

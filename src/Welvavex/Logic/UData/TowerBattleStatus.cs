/*
 * Reads a glory tower's hp, attack and defence as floats scaled by 0.01, returning 0 when no tower
 * is set. For example, a stored hp of 250 reads as 2.5.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class TowerBattleStatus
    {
        public gloryTower gTower;
        public TowerBattleStatus()
        {

        }
        public float GetHp()
        {
            if (gTower == null)
            {
                return 0f;
            }
            return (float)gTower.hp * 0.01f;
        }
        public float GetAttack()
        {
            if (gTower == null)
            {
                return 0f;
            }
            return (float)gTower.attack * 0.01f;
        }
        public float GetDef()
        {
            if (gTower == null)
            {
                return 0f;
            }
            return (float)gTower.defence * 0.01f;
        }
                
    }
}

/*
 * Builds a group-battle status in one of two shapes. One is a formation update with formation
 * index, hero hp, army hp and army count. The other is a tower status with hp, attack and defence.
 * Each constructor fills only its own object and leaves the other null.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class GroupBattleStatus
    {
        public GroupBattleStatus(int formIdx, float heroHp, float armyHp, float armyNum)
        {
            formStatus = new gloryFormUpdate();
            formStatus.from_id = formIdx;
            // Each int cast truncates toward zero, so a hero hp of 99.9 is stored as 99.
            formStatus.hero_hp = (int)heroHp;
            formStatus.am_hp = (int)armyHp;
            formStatus.am_num = (int)armyNum;
        }
        public GroupBattleStatus(float hp, float attack, float def)
        {
            towerStatus = new gloryTower();
            towerStatus.hp = (int)hp;
            towerStatus.attack = (int)attack;
            towerStatus.defence = (int)def;
        }
        /// <summary>
        /// Returns the same object as the formStatus getter, which may have been replaced through
        /// its setter.
        /// </summary>
        public gloryFormUpdate GetRealFormStatus()
        {
            return mformStatus;
        }
        public gloryTower GetRealGloryTower()
        {
            return mtowerStatus;
        }
        public gloryFormUpdate formStatus
        {
            get { return mformStatus; }
            set { mformStatus = value; }
        }

        public gloryTower towerStatus
        {
            get { return mtowerStatus; }
            set { mtowerStatus = value; }
        }
        private gloryFormUpdate mformStatus;
        private gloryTower mtowerStatus;
    }
}

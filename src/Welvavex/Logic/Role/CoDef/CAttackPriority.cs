/*
 * The static constructor builds static lookup tables once, before their first use. priority maps
 * an attacker's soldier career to a table that ranks every target career. In that table 0 is
 * attacked first, higher numbers come later, and -1 means no order. The outer keys pair with the
 * inner tables as follows: eSpear uses Warrior_AttackPri, eMagic uses Master_AttackPri,
 * eBowAndArrow uses Archor_AttackPri, eSwordAndShield uses Shield_AttackPri and eNone uses
 * None_AttackPri. Each inner table holds all five careers shown.
 */
using System.Collections.Generic;
using LipCollections = System.Collections;

namespace Welvavex.Logic.Role.CoDef
{
    //武将针对兵种的优先级
    //优先级改为0优先级最高
    //-1  无顺序
    static public class CAttackPriority
    {
        /// <summary>
        /// For example, priority[eSpear][eSwordAndShield] is 0 and priority[eSpear][eBowAndArrow]
        /// is 3, so a spear attacker ranks sword-and-shield first and bow-and-arrow last.
        /// </summary>
        static public Dictionary<ESoldierCarceer, Dictionary<ESoldierCarceer, int>> priority;
        static public Dictionary<ESoldierCarceer, int> Warrior_AttackPri;
        static public Dictionary<ESoldierCarceer, int> Master_AttackPri;
        static public Dictionary<ESoldierCarceer, int> Archor_AttackPri;
        static public Dictionary<ESoldierCarceer, int> Shield_AttackPri;
        /// <summary>
        /// Every entry in this table is -1, so an attacker with career eNone has no preference
        /// among targets.
        /// </summary>
        static public Dictionary<ESoldierCarceer, int> None_AttackPri;
        static CAttackPriority()
        {
            // Dictionary.Add throws on a duplicate key, so each career can appear only once per
            // table.
            priority = new Dictionary<ESoldierCarceer, Dictionary<ESoldierCarceer, int>>();//0优先级最高
            //-1  无顺序
            Warrior_AttackPri = new Dictionary<ESoldierCarceer, int>();
            Master_AttackPri = new Dictionary<ESoldierCarceer, int>();
            Archor_AttackPri = new Dictionary<ESoldierCarceer, int>();
            Shield_AttackPri = new Dictionary<ESoldierCarceer, int>();
            None_AttackPri = new Dictionary<ESoldierCarceer, int>();

            // In every table the eNone target gets -1, so a target without a career is never
            // ranked.
            Warrior_AttackPri.Add(ESoldierCarceer.eNone, -1);
            Warrior_AttackPri.Add(ESoldierCarceer.eSwordAndShield, 0);
            Warrior_AttackPri.Add(ESoldierCarceer.eSpear, 1);
            Warrior_AttackPri.Add(ESoldierCarceer.eMagic, 2);
            Warrior_AttackPri.Add(ESoldierCarceer.eBowAndArrow, 3);

            Master_AttackPri.Add(ESoldierCarceer.eNone, -1);
            Master_AttackPri.Add(ESoldierCarceer.eBowAndArrow, 0);
            Master_AttackPri.Add(ESoldierCarceer.eMagic, 1);
            Master_AttackPri.Add(ESoldierCarceer.eSpear, 2);
            Master_AttackPri.Add(ESoldierCarceer.eSwordAndShield, 3);

            Archor_AttackPri.Add(ESoldierCarceer.eNone, -1);
            Archor_AttackPri.Add(ESoldierCarceer.eSpear, 0);
            Archor_AttackPri.Add(ESoldierCarceer.eBowAndArrow, 1);
            Archor_AttackPri.Add(ESoldierCarceer.eSwordAndShield, 2);
            Archor_AttackPri.Add(ESoldierCarceer.eMagic, 3);

            Shield_AttackPri.Add(ESoldierCarceer.eNone, -1);
            Shield_AttackPri.Add(ESoldierCarceer.eMagic, 0);
            Shield_AttackPri.Add(ESoldierCarceer.eSwordAndShield, 1);
            Shield_AttackPri.Add(ESoldierCarceer.eBowAndArrow, 2);
            Shield_AttackPri.Add(ESoldierCarceer.eSpear, 3);

            None_AttackPri.Add(ESoldierCarceer.eNone, -1);
            None_AttackPri.Add(ESoldierCarceer.eSpear, -1);
            None_AttackPri.Add(ESoldierCarceer.eBowAndArrow, -1);
            None_AttackPri.Add(ESoldierCarceer.eSwordAndShield, -1);
            None_AttackPri.Add(ESoldierCarceer.eMagic, -1);

            priority.Add(ESoldierCarceer.eSpear, Warrior_AttackPri);
            priority.Add(ESoldierCarceer.eMagic, Master_AttackPri);
            priority.Add(ESoldierCarceer.eBowAndArrow, Archor_AttackPri);
            priority.Add(ESoldierCarceer.eSwordAndShield, Shield_AttackPri);
            priority.Add(ESoldierCarceer.eNone, None_AttackPri);
        }
    }
}

/*
 * Static tuning numbers for how many slots each flag has, how many slots one soldier of each kind
 * takes, and how many soldiers of each kind make up a team.
 */
using UnityEngine;

namespace Welvavex.Logic.Role.CoDef
{
    public static class SoldierSlot
    {
        static public int soldierSlotNumsEachFlag = 10;

        /// <summary>
        /// For every kind, slots times the per-team count below equals 10, the same as
        /// soldierSlotNumsEachFlag: knight 2 × 5 = 10 and warrior 1 × 10 = 10.
        /// </summary>
        static public int warrior_soldier_slot = 1;
        static public int knight_soldier_slot = 2;
        static public int giant_soldier_slot = 2;
        static public int doctor_soldier_slot = 1;
        static public int shield_soldier_slot = 2;
        static public int archer_soldier_slot = 1;
        static public int sniper_soldier_slot = 1;

        static public int warriors_each_team = 10;
        static public int knights_each_team = 5;
        static public int giants_each_team = 5;
        static public int doctors_each_team = 10;
        static public int shields_each_team = 5;
        static public int archers_each_team = 10;
        static public int snipers_each_team = 10;

        static public int ch_s7 = 1;

        static public float team_dis = 10.0f;
    }
}

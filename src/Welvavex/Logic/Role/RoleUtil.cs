/*
 * Static helpers for roles. They clamp positions into a rectangle on x and z and accumulate damage
 * totals using 32768 as a stored zero. They map role type names to flag types and suits, recompute
 * speed, attack and defense from base values with current skill enhancements, and sort lists by
 * health. leftTop and rightBottom are shared bounds that RoleMoveTarget reads.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.Audio;
using Welvavex.Base.Time;
using Welvavex.Logic.Formation;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Skill;
using UnityEngine;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using Welvavex.Base.Db;

namespace Welvavex.Logic.Role
{
    public class RoleUtil
    {

        /// <summary>
        /// Both bounds start at zero. While they stay zero, ClampRolePos pins every position to x =
        /// 0 and z = 0.
        /// </summary>
        public static Vector3 leftTop = Vector3.zero;
        public static Vector3 rightBottom = Vector3.zero;



        /// <summary>
        /// Finds a component by type name. On a miss it logs the object's name and returns null.
        /// </summary>
        private static Component GetComponent(GameObject go, string compName)
        {
            Component comp = go.GetComponent(compName);
            if (null == comp)
            {
                Logger.LogError(go.name + " GetComponent( " + compName + " ) failed!");
                return null;
            }
            return comp;
        }

        /// <summary>
        /// A stored 32768 is treated as 0 before adding, and a sum of exactly 0 is stored as 32768.
        /// Example: 32768 + 5 stores 5, and then 5 + (-5) stores 32768.
        /// </summary>
        public static void AddDamage(ref int num, int newDamage)
        {

            if (num == 32768)
            {
                num = 0;
            }
            num += newDamage;
            if (num == 0)
            {
                num = 32768;
            }
        }

        static Dictionary<string, int> md;

        #region ToStream
        /// <summary>
        /// Appends the list as "{{x=1,y=2,z=3},{...}}", with commas only between items. An empty
        /// list gives "{}". float.ToString follows the current culture's decimal separator.
        /// </summary>
        static void ToStream(List<Vector3> vec3List, ref string ostream)
        {
            ostream += "{";
            int cnt = vec3List.Count;
            for (int i = 0; i < cnt; ++i)
            {
                Vector3 item = vec3List[i];
                ostream += ("{x=" + item.x.ToString() + ",y=" + item.y.ToString() + ",z=" + item.z.ToString() + "}");
                if (i + 1 < cnt)
                {
                    ostream += ",";

                }
            }
            ostream += "}";
        }
        #endregion

        #region ClampRolePos
        /// <summary>
        /// Clamps x between aleftTop.x and arightBottom.x, and z between arightBottom.z (low) and
        /// aleftTop.z (high). y is left untouched. Example: leftTop (-10,0,5), rightBottom
        /// (10,0,-5) and target (12,3,-8) give (10,3,-5).
        /// </summary>
        public static Vector3 ClampRolePos(Vector3 targetPos, Vector3 aleftTop, Vector3 arightBottom)
        {
      

            if (targetPos.x > arightBottom.x)
            {
                targetPos.x = arightBottom.x;
            }
            else if (targetPos.x < aleftTop.x)
            {
                targetPos.x = aleftTop.x;
            }
            if (targetPos.z > aleftTop.z)
            {
                targetPos.z = aleftTop.z;
            }
            else if (targetPos.z < arightBottom.z)
            {
                targetPos.z = arightBottom.z;
            }
            return targetPos;
        }
        #endregion

        #region GetFlagType
        /// <summary>
        /// The seven listed types map to themselves. Any other type logs a warning and falls back
        /// to "eCH_S2", so "eCH_D3" gives "eCH_S2".
        /// </summary>
        public static string GetFlagType(string strRoleType)
        {
            string strFlagType = string.Empty;
            switch (strRoleType)
            {
                case "eCH_C2":
                    {
                        strFlagType = "eCH_C2";
                    }
                    break;
                case "eCH_D2":
                    {
                        strFlagType = "eCH_D2";
                    }
                    break;
                case "eCH_S2":
                    {
                        strFlagType = "eCH_S2";
                    }
                    break;
                case "eCH_S4":
                    {
                        strFlagType = "eCH_S4";
                    }
                    break;
                case "eCH_H2":
                    {
                        strFlagType = "eCH_H2";
                    }
                    break;
                case "eCH_C3":
                    {
                        strFlagType = "eCH_C3";
                    }
                    break;
                case "eCH_C7":
                    {
                        strFlagType = "eCH_C7";
                    }
                    break;
                default:
                    {
                        Logger.LogWarning("error! unknown strRoleType in GetFlagType(" + strRoleType + ")!");
                        strFlagType = "eCH_S2";
                    }
                    break;


            }
            return strFlagType;
        }
        #endregion

        #region GetRoleColorByInt
        public static ESuit GetRoleColorByInt(int id)
        {
            // Example: id 7 gives 7 % 5 = 2. A negative id keeps its sign, so -3 gives -3, which
            // may not be a named ESuit value.
            return (ESuit)(id % 5);
        }
        #endregion

        #region GetRoleColorByType

        /// <summary>
        /// Reads the letter right after the first underscore in the enum name, so a name such as
        /// eCH_H2 gives 'H' and then eHeart. A name with no underscore, or with another letter
        /// after it, gives eNone. A name ending in an underscore would index past the end.
        /// </summary>
        public static ESuit GetRoleColorByType(ERoleType aType)
        {
            int index = aType.ToString().IndexOf('_');
            ESuit SuitType = ESuit.eNone;
            if (index != -1)
            {
                char[] charList = aType.ToString().ToCharArray();
                char c = charList[index + 1];

                switch (c)
                {
                    case 'S':
                        SuitType = ESuit.eSpade;
                        break;
                    case 'H':
                        SuitType = ESuit.eHeart;
                        break;
                    case 'C':
                        SuitType = ESuit.eClub;
                        break;
                    case 'D':
                        SuitType = ESuit.eDiamond;
                        break;
                    default:
                        break;
                }
            }
            return SuitType;
        }
        #endregion

        #region CalculateSpeed CalculateDef
        /// <summary>
        /// moveSpeed is scale × defaultMoveSpeed × the clock's balance time scale, times (1 + the
        /// skill speed enhance) when have_skill is set. Example: default 4, scale 1, enhance 0.25
        /// and time scale 1 give 5.
        /// </summary>
        public static void CalculateSpeed(RoleCommonParameter rcp, bool have_skill = false, float scale = 1.0f)
        {
            if (have_skill)
            {
                rcp.property.moveSpeed = scale * rcp.property.defaultMoveSpeed * (1 + SkillFactory.GetInstance().GetCurrentUseSkillSpeedEnhance()) * GameClock.GetInstance().GetSysBalanceTimeScale();
            }
            else
            {
                rcp.property.moveSpeed = scale * rcp.property.defaultMoveSpeed * GameClock.GetInstance().GetSysBalanceTimeScale();
            }
        }

        /// <summary>
        /// Always starts from defense_base, so repeated calls don't compound the enhancement.
        /// </summary>
        public static void CalculateDef(RoleCommonParameter rcp, bool have_skill = false)
        {
            if (have_skill)
            {
                rcp.property.defense = rcp.property.defense_base * (1 + SkillFactory.GetInstance().GetCurrentUseSkillDefEnhance());
            }
            else
            {
                rcp.property.defense = rcp.property.defense_base;
            }
        }

        /// <summary>
        /// The result is written into attack, from attack_base.
        /// </summary>
        public static void CalculateAtk(RoleCommonParameter rcp, bool have_skill = false)
        {
            if (have_skill)
            {
                rcp.property.attack = rcp.property.attack_base * (1 + SkillFactory.GetInstance().GetCurrentUseSkillAtkEnhance());
            }
            else
            {
                rcp.property.attack = rcp.property.attack_base;
            }
        }

        /// <summary>
        /// Sets attack and defense from their bases, then the move speed as CalculateSpeed does.
        /// </summary>
        public static void CalculateAtkDefSpd(RoleCommonParameter rcp, bool have_skill = false)
        {
            if (have_skill)
            {
                rcp.property.attack = rcp.property.attack_base * (1 + SkillFactory.GetInstance().GetCurrentUseSkillAtkEnhance());
                rcp.property.defense = rcp.property.defense_base * (1 + SkillFactory.GetInstance().GetCurrentUseSkillDefEnhance());
            }
            else
            {
                rcp.property.attack = rcp.property.attack_base;
                rcp.property.defense = rcp.property.defense_base;
            }
            // Uses the default scale of 1.
            CalculateSpeed(rcp, have_skill);
        }
        #endregion

        #region SortActorList
        //HP高->HP低（排序目标为士兵小队）
        public static void SortActorList(ref List<Soldier> srcList, EAttrProType propertyType)
        {
            // For any type other than eHealth the comparer stays null after the assert, and
            // List.Sort falls back to the default comparer.
            System.Collections.Generic.IComparer<Soldier> comparer = null;
            switch (propertyType)
            {
                case EAttrProType.eHealth:
                    comparer = new HpComparer<Soldier>();
                    break;
                default:
                    Logger.Assert(false, "SortActorList only has the propertyType of HP!");
                    break;
            }
            srcList.Sort(comparer);
        }

        //HP高->HP低（排序目标为IActor）
        public static void SortActorList(ref List<ITargetActor> srcList, EAttrProType propertyType)
        {
            System.Collections.Generic.IComparer<ITargetActor> comparer = null;
            switch (propertyType)
            {
                case EAttrProType.eHealth:
                    comparer = new HpComparer<ITargetActor>();
                    break;
                default:
                    Logger.Assert(false, "SortActorList only has the propertyType of HP!");
                    break;
            }
            srcList.Sort(comparer);
        }
        #endregion

        public static void PrintFloatArray(float[,] array)
        {
        }

        /// <summary>
        /// Compares two items by casting them to IActor and reading mHealth from their Property.
        /// </summary>
        public class HpComparer<T> : System.Collections.Generic.IComparer<T>
        {

            /// <summary>
            /// Null items or properties sort first. Equal health returns 0.
            /// Despite the header, the order is ascending by health. An item that is not an IActor
            /// throws on the cast.
            /// </summary>
            public int Compare(T o1, T o2)//按健康排序
            {
                Property a, b;
                if (null == o1 || null == (a = (o1 as IActor).GetProperty()))
                {
                    return -1;
                }
                if (null == o2 || null == (b = (o2 as IActor).GetProperty()))
                {
                    return 1;
                }

                // Example: health 30 against 50 returns -1, so the 30-health item sorts before the
                // 50-health one.
                float aX = a.mHealth;
                float aY = b.mHealth;
                if (aX < aY)
                {
                    return -1;
                }
                if (aX == aY)
                {
                    return 0;
                }
                return 1;
            }
        }

    }
}

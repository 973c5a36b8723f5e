/*
 * Static combat formulas that turn Property values of op and dp, plus skill table data, into
 * damage, buff, debuff and heal amounts. Percent fields are scaled to fractions by PercentScale.
 * Most skill formulas share skillParam, which is effect_num% × harm_num%. Damage and buff results
 * are floored at 0, and debuff results are capped at 0. The Army variants forward to the Hero
 * ones, and the Print helpers log fields for debugging.
 */
using System.Linq;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Mathf = UnityEngine.Mathf;

namespace Welvavex.Logic.Role
{
    public class PropertyUtil
    {
        /// <summary>
        /// Converts a percentage into a fraction: 150 × 0.01 = 1.5.
        /// </summary>
        public const float PercentScale = 0.01f;

        #region 计算伤害

        #region 普攻伤害

        /// <summary>
        /// Computes the physical and magic parts separately as attack × ratio% minus defense /
        /// soldierCount, and floors each at 0 before adding them. A weak physical part therefore
        /// can't cancel a strong magic one. Example: mPhAtk 200, ratio 100, mPhDef 100 and
        /// soldierCount 4 give 200 - 25 = 175 physical damage.
        /// </summary>
        public static float GetRealDamage(Property op, Property dp, bool same, float soldierCount)
        {
            float realDamage = 0.0f;
            // A soldierCount of 0 makes rate infinite, so any positive defense drives its part to
            // 0.
            float rate = 1.0f / soldierCount;
            realDamage = Mathf.Max(op.mPhAtk * op.common_atk_phy_ratio * PercentScale - dp.mPhDef * rate, 0) + Mathf.Max(op.mMgAtk * op.common_atk_mg_ratio * PercentScale - dp.mMgDef * rate, 0);
            return realDamage;

        }
        #endregion

        #region 技能攻击

        /// <summary>
        /// The defender's full defense is subtracted before skillParam, add_to and ratio% are
        /// applied. Example: atk 300 at ratio 100 gives 300, and minus def 100 leaves 200. With
        /// effect 100 and harm 50, skillParam is 0.5, giving 100. Adding add_to 20 gives 120, and
        /// ratio 50 gives 60.
        /// </summary>
        public static float GetCurSkillDamage_Hero(Property op, Property dp, skill_active_info_data_Extend data, float ratio,
                EAttackBaseType attackBaseType = EAttackBaseType.ePhy)
        {
            float curDamage = 0.0f;
            float skillParam = data.effect_num * PercentScale * data.harm_num * PercentScale;
            switch (attackBaseType)
            {
                case EAttackBaseType.ePhy:
                    curDamage = Mathf.Max(((op.mPhAtk * op.skill_atk_phy_ratio * PercentScale - dp.mPhDef) * skillParam +
                        data.add_to) * ratio * PercentScale, 0.0f);
                    break;
                case EAttackBaseType.eMag:
                    curDamage = Mathf.Max(((op.mMgAtk * op.skill_atk_mg_ratio * PercentScale - dp.mMgDef) * skillParam +
                        data.add_to) * ratio * PercentScale, 0.0f);
                    break;
                // Any other base type raises an assert and returns 0.
                default:
                    Logger.Assert(false, "PropertyUtil GetCurSkillDamage Not found case for EAttackBaseType :" + attackBaseType.ToString());
                    break;

            }
            return curDamage;
        }

        /// <summary>
        /// Unlike the hero version, this never reads dp's defenses. Example: atk 300 at ratio 100,
        /// skillParam 0.5, add_to 20 and ratio 100 give 300 × 0.5 + 20 = 170.
        /// </summary>
        public static float GetCurSkillDamage_Solder(Property op, Property dp, skill_active_info_data_Extend data, float ratio,
            EAttackBaseType attackBaseType = EAttackBaseType.ePhy)
        {
            float curDamage = 0.0f;
            float skillParam = data.effect_num * PercentScale * data.harm_num * PercentScale;
            switch (attackBaseType)
            {
                case EAttackBaseType.ePhy:
                    curDamage = Mathf.Max((op.mPhAtk * op.skill_atk_phy_ratio * PercentScale * skillParam + data.add_to) * ratio * PercentScale, 0.0f);
                    break;
                case EAttackBaseType.eMag:
                    curDamage = Mathf.Max((op.mMgAtk * op.skill_atk_mg_ratio * PercentScale * skillParam + data.add_to) * ratio * PercentScale, 0.0f);
                    break;
                default:
                    Logger.Assert(false, "PropertyUtil GetCurSkillDamage Not found case for EAttackBaseType :" + attackBaseType.ToString());
                    break;

            }
            return curDamage;
        }
        #endregion

        #region 主动技buff数值计算

        /// <summary>
        /// The buff is a share of dp's own current stat; op and attackBaseType are not used. ratio
        /// is multiplied as given, without PercentScale. Example: dp.mPhAtk 400, ph_atk_enhance 20,
        /// skillParam 1 and ratio 1 give 80. Stat types other than the four cases return 0.
        /// </summary>
        public static float CalBuff_Hero(Property op, Property dp, skill_active_info_data_Extend data, float ratio, EAttrProType eProType, EAttackBaseType attackBaseType = EAttackBaseType.ePhy)
        {
            float resultBuffValue = 0.0f;
            float skillParam = data.effect_num * PercentScale * data.harm_num * PercentScale;
            switch (eProType)
            {
                case EAttrProType.ePh_Atk:
                    resultBuffValue = Mathf.Max(dp.mPhAtk * data.ph_atk_enhance * PercentScale * skillParam * ratio, 0.0f);
                    break;
                case EAttrProType.eMg_Atk:
                    resultBuffValue = Mathf.Max(dp.mMgAtk * data.mg_atk_enhance * PercentScale * skillParam * ratio, 0.0f);
                    break;
                case EAttrProType.ePh_Def:
                    resultBuffValue = Mathf.Max(dp.mPhDef * data.ph_def_enhance * PercentScale * skillParam * ratio, 0.0f);
                    break;
                case EAttrProType.eMg_Def:
                    resultBuffValue = Mathf.Max(dp.mMgDef * data.mg_def_enhance * PercentScale * skillParam * ratio, 0.0f);
                    break;
                default:
                    break;
            }
            return resultBuffValue;
        }

        public static float CalBuff_Army(Property op, Property dp, skill_active_info_data_Extend data, float ratio, EAttrProType eProType, EAttackBaseType attackBaseType = EAttackBaseType.ePhy)
        {
            return CalBuff_Hero(op, dp, data, ratio, eProType, attackBaseType);
        }
        #endregion

        #region 技能DeBuff数值计算

        /// <summary>
        /// Uses the attack-versus-defense factor instead of a stat value, so the result is a
        /// fraction and not an amount of the stat. Because of the cap at 0, only a negative enhance
        /// gives a nonzero result. Example: factor 0.6, ph_def_enhance -50, skillParam 1 and ratio
        /// 1 give -0.3, while +50 gives 0.
        /// </summary>
        public static float CalDeBuff_Hero(Property op, Property dp, skill_active_info_data_Extend data, float ratio, EAttrProType eProType, EAttackBaseType attackBaseType = EAttackBaseType.ePhy)
        {
            float resultBuffValue = 0.0f;
            float skillParam = data.effect_num * PercentScale * data.harm_num * PercentScale;
            float factor = CalDebuffFactor(op, dp);

            switch (eProType)
            {
                case EAttrProType.ePh_Atk:
                    {
                        resultBuffValue = Mathf.Min(factor * data.ph_atk_enhance * PercentScale * skillParam * ratio, 0.0f);
                    }
                    break;
                case EAttrProType.eMg_Atk:
                    {
                        resultBuffValue = Mathf.Min(factor * data.mg_atk_enhance * PercentScale * skillParam * ratio, 0.0f);
                    }
                    break;
                case EAttrProType.ePh_Def:
                    {
                        resultBuffValue = Mathf.Min(factor * data.ph_def_enhance * PercentScale * skillParam * ratio, 0.0f);
                    }
                    break;
                case EAttrProType.eMg_Def:
                    {
                        resultBuffValue = Mathf.Min(factor * data.mg_def_enhance * PercentScale * skillParam * ratio, 0.0f);
                    }
                    break;
                default:
                    break;
            }
            return resultBuffValue;
        }

        public static float CalDeBuff_Army(Property op, Property dp, skill_active_info_data_Extend data, float ratio, EAttrProType eProType, EAttackBaseType attackBaseType = EAttackBaseType.ePhy)
        {
            return CalDeBuff_Hero(op, dp, data, ratio, eProType, attackBaseType);
        }

        /// <summary>
        /// Attack divided by attack plus defense, capped at 1, using the physical or magic pair
        /// picked by op's skill damage base type. Any other type keeps 1. Example: atk 300 against
        /// def 100 gives 0.75.
        /// </summary>
        public static float CalDebuffFactor(Property op, Property dp)
        {
            float factor = 1.0f;
            if (op.SkillDamage_Base.baseType == EAttackBaseType.ePhy)
            {

                factor = Mathf.Min(1, op.mPhAtk / (op.mPhAtk + dp.mPhDef));
            }
            else if (op.SkillDamage_Base.baseType == EAttackBaseType.eMag)
            {
                factor = Mathf.Min(1, op.mMgAtk / (op.mMgAtk + dp.mMgDef));
            }

            return factor;
        }
        #endregion

        #region 主动技回复数值计算  生命回复和怒气回复

        /// <summary>
        /// Heal scales op's magic attack by skillParam, adds add_to and applies ratio%, with no
        /// defense and no clamp. Example: mMgAtk 200, skillParam 0.5, add_to 10 and ratio 100 give
        /// 110. dp is not used.
        /// </summary>
        public static float CalHpRecover(Property op, Property dp, skill_active_info_data_Extend data, float ratio)
        {
            float skillParam = data.effect_num * PercentScale * data.harm_num * PercentScale;
            return (op.mMgAtk * skillParam + data.add_to) * ratio * PercentScale;
        }

        #endregion

        #region 打印属性
        /// <summary>
        /// A null property raises an assert and returns before anything is logged.
        /// </summary>
        public static void PrintProperty(Property pro)
        {
            if (pro == null)
            {
                Logger.Assert(false, "  print des : pro is Null!");
                return;
            }

            Logger.LogWarning("pro.mMgAtk:" + pro.mMgAtk);
            Logger.LogWarning("pro.mPhAtk:" + pro.mPhAtk);
            Logger.LogWarning("pro.mMgDef:" + pro.mMgDef);
            Logger.LogWarning("pro.mPhDef:" + pro.mPhDef);
            Logger.LogWarning("pro.mHealth:" + pro.mHealth);
            Logger.LogWarning("pro.moveSpeed:" + pro.moveSpeed);
            Logger.LogWarning("pro.skill_atk_mg_ratio:" + pro.skill_atk_mg_ratio);
            Logger.LogWarning("pro.skill_atk_phy_ratio:" + pro.skill_atk_phy_ratio);


        }
        /// <summary>
        /// Logs the origin values at message level. A null property is reported as an error
        /// instead.
        /// </summary>
        public static void PrintBaesProperty(Property pro)
        {
            if (pro == null)
            {
                Logger.LogError(" Property is Null! ");
                return;
            }
            Logger.LogMsg("pro.originHp:" + pro.originHp);
            Logger.LogMsg("pro.originPhy_atk:" + pro.originPhy_atk);
            Logger.LogMsg("pro.originPhy_def:" + pro.originPhy_def);
            Logger.LogMsg("pro.originMg_atk:" + pro.originMg_atk);
            Logger.LogMsg("pro.originMg_de:" + pro.originMg_def);

        }
        public static void PrintSkillData(skill_active_info_data_Extend sData)
        {
            if (sData == null)
            {
                Logger.Assert(false, " print des:sData is Null! ");
                return;
            }
            Logger.LogWarning("sData.hero_ratio:" + sData.hero_ratio);
            Logger.LogWarning("sData.army_ratio:" + sData.army_ratio);
            Logger.LogWarning("sData.effect_num:" + sData.effect_num);
            Logger.LogWarning("sData.harm_num:" + sData.harm_num);
            Logger.LogWarning("sData.add_to:" + sData.add_to);
            Logger.LogWarning("sData.duration:" + sData.Duration);
        }
        #endregion
        #endregion
    }
}

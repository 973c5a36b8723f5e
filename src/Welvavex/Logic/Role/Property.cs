/*
 * Holds one role's combat numbers, such as health, physical and magic attack and defense, speeds,
 * ranges and hit stats. It also keeps the default and origin values these are rebuilt from. The
 * copy constructor starts a role from another's values and takes the current values as its new
 * defaults, and AddPro stacks a second Property on top. FreshBasePro adds percentage bonuses based
 * on the origin values while keeping the current health ratio. The defense setters keep their
 * immunity fractions in step, CutHp and PlusHp keep health between zero and maxHp, and listeners
 * can subscribe to speed, damage, attack-rate and defense change events.
 */
using Welvavex.Logic.Role.Brain;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Base.Db;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role
{
    public class Property
    {
        public const int BASE_BUFFER_COUNT = 5;
        /// <summary>
        /// These indices name the slots of the bonus array read by FreshBasePro: 0 health, 1
        /// physical attack, 2 physical defense, 3 magic attack, 4 magic defense.
        /// </summary>
        public const int HP = 0;
        public const int PH_ATK = 1;
        public const int PH_DEF = 2;
        public const int MG_ATK = 3;
        public const int MG_DEF = 4;

        public int level = 1;
        public ERoleType roleType;
        public string update_avatar;

        public float strength;

        public float agility;

        public float intelligence;

        public float stamina; 

        private float ph_atk;
        public float ph_atk_default;
        private float ph_def;
        public float ph_def_default;
        private float mg_atk;
        public float mg_atk_default;
        private float mg_def;
        public float mg_def_default;

        public float phImmunize;
        public float mgImmunize;

        public float common_atk_phy_ratio = 1f;
        public float common_atk_mg_ratio = 1f;
        public float skill_atk_phy_ratio = 1f;
        public float skill_atk_mg_ratio = 1f;

        public ActorAttack CommonDamage_Base;
        public ActorAttack SkillDamage_Base;

        public float moveSpeed = 3.5f;
        public float defaultMoveSpeed = 3.5f;
        public float defaultMoveSpeed_default = 3.5f;

        float mCurRealDamage;

        public float curRealDamage
        {
            get { return mCurRealDamage; }
            set
            {
                mCurRealDamage = value;
            }
        }

        public bool enableSkill = true;

        public float attackSpeedFactor = 1f;

        public float attackerScale = 1f;

        public float max_attack_scope;

        public float min_attack_scope;

        public float search_scope;

        public float movRadInGrp;

        public float attackSpeed;
        public float attackSpeed_default;

        public float attack;
        public float attack_base;

        public float HpRecover;

        public float Health_up;

        public float damage_radius;

        float health;
        public float maxHp;

        public int grpId;

        public float defense;

        public float defense_base;

       public bool enableDrag = true;

        public float space;

        public GameObject throwObj;

        public GameObject targetGo;

        public int hit_rate;

        public int magic;

        public int dodge;

        public int crit;

        public float scaleCoe = 1f;

        public int MaxEngage = 1;

        public float mHealth
        {
            get
            {
                return health;
            }
            set
            {
                health = value;
            }
        }
        public float mPhAtk
        {
            get
            {
                return ph_atk;
            }
            set
            {
                ph_atk = value;
            }
        }
        public float mPhDef
        {
            get
            {
                return ph_def;
            }
            set
            {
                ph_def = value;
                // Defense becomes a reduction fraction that approaches 1 but never reaches it. A
                // defense of 1000 gives 0.5, and 3000 gives 0.75. The fraction is only kept
                // current when the value is set through this property and not through the ph_def
                // field.
                phImmunize = value / (value + 1000f); 
            }
        }
        public float mMgAtk
        {
            get
            {
                return mg_atk;
            }
            set
            {
                mg_atk = value;
            }
        }
        public float mMgDef
        {
            get
            {
                return mg_def;
            }
            set
            {
                mg_def = value;
                // Uses the same curve as physical defense: magic defense 1000 gives mgImmunize
                // 0.5.
                mgImmunize = value / (value + 1000f);
            }
        }

        public float originHp;
        public float originPhy_atk;
        public float originPhy_def;
        public float originMg_atk;
        public float originMg_def;

        public bool isHero;

        public float abandonTargetDis;

        public Property()
        {
        }

        public Property(Property flagPro)
        {
            // Stats are assigned through the properties so that the immunity fractions are
            // computed. Each *_default field and attack_base/defense_base take the source's
            // current value, not its stored default.
            isHero = flagPro.isHero;
            level = flagPro.level;
            mHealth = flagPro.mHealth;
            maxHp = flagPro.maxHp;

            mPhAtk = flagPro.mPhAtk;
            ph_atk_default = flagPro.mPhAtk;
            mPhDef = flagPro.mPhDef;
            ph_def_default = flagPro.mPhDef;
            mMgAtk = flagPro.mMgAtk;
            mg_atk_default = flagPro.mMgAtk;
            mMgDef = flagPro.mMgDef;
            mg_def_default = flagPro.mMgDef;

            CommonDamage_Base = flagPro.CommonDamage_Base;
            SkillDamage_Base = flagPro.SkillDamage_Base;
            common_atk_phy_ratio = flagPro.common_atk_phy_ratio;
            common_atk_mg_ratio = flagPro.common_atk_mg_ratio;
            skill_atk_phy_ratio = flagPro.skill_atk_phy_ratio;
            skill_atk_mg_ratio = flagPro.skill_atk_mg_ratio;

            attack = flagPro.attack;
            attack_base = flagPro.attack;
            defense = flagPro.defense;
            defense_base = flagPro.defense;
            damage_radius = flagPro.damage_radius;

            attackSpeed = flagPro.attackSpeed;
            attackSpeed_default = flagPro.attackSpeed_default;
            min_attack_scope = flagPro.min_attack_scope;
            max_attack_scope = flagPro.max_attack_scope;

            // Movement speed starts from the source's defaultMoveSpeed, so any temporary speed
            // change on the source is not copied.
            moveSpeed = flagPro.defaultMoveSpeed;
            defaultMoveSpeed = flagPro.defaultMoveSpeed;
            defaultMoveSpeed_default = flagPro.defaultMoveSpeed;

            space = flagPro.space;
            search_scope = flagPro.search_scope;
            hit_rate = flagPro.hit_rate;
            magic = flagPro.magic;
            dodge = flagPro.dodge;
            crit = flagPro.crit;
        }

        /// <summary>
        /// Adds every stat of pro onto this one. Attack, defense and move-speed bases are then
        /// reset to the new totals, so a later reset to default keeps the added amounts.
        /// </summary>
        public void AddPro(Property pro)
        {
            mHealth += pro.mHealth;
            maxHp += pro.maxHp;
            mPhAtk += pro.mPhAtk;
            ph_atk_default += pro.mPhAtk;
            mPhDef += pro.mPhDef;
            ph_def_default += pro.mPhDef;
            mMgAtk += pro.mMgAtk;
            mg_atk_default += pro.mMgAtk;
            mMgDef += pro.mMgDef;
            mg_def_default += pro.mMgDef;
            attack += pro.attack;
            defense += pro.defense;
            attack_base = attack;
            damage_radius += pro.damage_radius;
            defense_base = defense;
            attackSpeed += pro.attackSpeed;
            attackSpeed_default += pro.attackSpeed_default;
            min_attack_scope += pro.min_attack_scope;
            max_attack_scope += pro.max_attack_scope;
            moveSpeed += pro.moveSpeed;
            // The default move speeds follow the summed current speed, including any temporary
            // change already applied to moveSpeed.
            defaultMoveSpeed = moveSpeed;
            defaultMoveSpeed_default = defaultMoveSpeed;
            space += pro.space;
            search_scope += pro.search_scope;
            hit_rate += pro.hit_rate;
            magic += pro.magic;
            dodge += pro.dodge;
            crit += pro.crit;
        }

        #region base pro
        public static float factorMoveSpeed = 0.95f;
        public static float factorAttackSpeed = 1f;
        public static float factorHealth = 1f;
        public static float factorAttack = 1f;

        public static float factorPhAtk = 1f;
        public static float factorPhDef = 1f;
        public static float factorMgAtk = 1f;
        public static float factorMgDef = 1f;

        public static float factorDefense = 1f;
        public static float factorAttackScope = 1.5f;
        public static float factorDamageRadius = 1f;
        public static float factorSpace = 0.1f;

        public static float hpEnhanceValue;

        public static float attackEnhanceValue;

        public static float defenseEnhanceValue;

        /// <summary>
        /// proPro must hold at least five entries in the slot order of the index constants. Each
        /// entry is a percentage of the matching origin value added to the current stat. For
        /// example, originPhy_atk 200 with proPro[1] = 10 adds 20 physical attack.
        /// </summary>
        public void FreshBasePro(float[] proPro)
        {
            Logger.LogWarning(" BeforeFresh Hp:" + maxHp + "  phy_atk:" + ph_atk + "  phy_def:" + ph_def + "  mg_atk:" + mg_atk + "  mg_def:" + mg_def);

            Logger.LogWarning("Fresh Base Property! proLength:"+proPro.Length);
            for (int i = 0,imax = proPro.Length; i < imax; i++)
            {
                Logger.LogWarning("[["+i + "proPro is :" +proPro[i]);
            }

            mPhAtk += originPhy_atk * proPro[1] * 0.01f;
            mPhDef += originPhy_def * proPro[2] * 0.01f;
            mMgAtk += originMg_atk * proPro[3] * 0.01f;
            mMgDef += originMg_def * proPro[4] * 0.01f;

            // The four attack and defense bonuses above are already applied when this check stops
            // on a zero maxHp. Only the health part is skipped.
            if (0 == maxHp)
            {
                Logger.Assert(false, " Data Error!  maxHp ==0! ");
                return;
            }

            // The current health ratio is kept across the change. Health 50 of maxHp 100, with
            // originHp 100 and proPro[0] 20, gives maxHp 120 and health 60.
            float temp = mHealth / maxHp;

            maxHp += originHp * proPro[0] * 0.01f;

            mHealth = maxHp * temp;

            Logger.LogWarning(" AfterFresh Hp:"+maxHp  + "  phy_atk:" + ph_atk + "  phy_def:" + ph_def + "  mg_atk:" + mg_atk + "  mg_def:" + mg_def);
        }

        #endregion

        /// <summary>
        /// Health is floored at zero. It is not clamped against maxHp, so x is expected to be a
        /// positive damage amount.
        /// </summary>
        public void CutHp(float x)
        {
            mHealth -= x;
            if (mHealth < 0)
            {
                mHealth = 0;
            }
        }

        /// <summary>
        /// Healing is capped at maxHp.
        /// </summary>
        public void PlusHp(float x)
        {
            mHealth += x;
            if (mHealth > maxHp)
            {
                mHealth = maxHp;
            }
        }

        public delegate void OnMoveSpeedChange();
        public event OnMoveSpeedChange moveSpeedChangeCb;

        /// <summary>
        /// Subscription uses +=, so several listeners can be attached. Of the change events, only
        /// this speed event is raised in this class, by ChangeMoveSpeed.
        /// </summary>
        public void AttachOnMoveSpeedChange(OnMoveSpeedChange cb)
        {
            moveSpeedChangeCb += cb;
        }
        public delegate void OnDamageChange();
        public event OnDamageChange damageChangeCb;

        public void AttachOnDamageChange(OnDamageChange cb)
        {
            damageChangeCb += cb;
        }

        public delegate void OnAtkRateChange();
        public event OnAtkRateChange atkRateChangeCb;

        public void AttachOnAtkRateChange(OnAtkRateChange cb)
        {
            atkRateChangeCb += cb;
        }

        public delegate void OnDefenseChange();
        public event OnDefenseChange defenseChangeCb;

        public void AttachDefenseChange(OnDefenseChange cb)
        {
            defenseChangeCb += cb;
        }

        /// <summary>
        /// The argument is a change added to the current speed, not a new speed. The defaults are
        /// untouched, so the change can be undone by passing its negative.
        /// </summary>
        public void ChangeMoveSpeed(float _speed)
        {
            moveSpeed += _speed;
            if (null != moveSpeedChangeCb)
            {
                moveSpeedChangeCb.Invoke();
            }
        }

        public float GetBuildingHpRecover()
        {
            // Recovery is HpRecover percent of current health plus the player's level times
            // Health_up. With health 100, level 10, Health_up 5 and HpRecover 2, it gives (100 +
            // 50) * 0.02 = 3.
            return ( mHealth + Welvavex.Logic.UData.LocalUserData.GetInstance().userListData.level * Health_up) * HpRecover * 0.01f;
        }

        public float maxHpReciprocal
        {
            get
            {
                // Gives 0 instead of dividing by a zero maxHp.
                if (0 == maxHp)
                {
                    return 0;
                }
                return 1 / maxHp;
            }
        }
    }

    /// <summary>
    /// Pairs a damage amount with the base type it is dealt as. curDamage starts at 0 and is not
    /// set by the constructor.
    /// </summary>
    public class ActorAttack
    {
        public float damage;
        public CoDef.EAttackBaseType baseType;
        public float curDamage;

        public ActorAttack(CoDef.EAttackBaseType aBaseType, float aDamage)
        {
            baseType = aBaseType;
            damage = aDamage;
        }
    }

    /// <summary>
    /// One buff entry: an id, the attribute type it changes, the amount and how it is added.
    /// </summary>
    public class BuffData
    {
        public int id;
        public float value;
        public EAttrProType type;
        public EBuffAddType addType;

        public BuffData()
        {

        }

        public BuffData(int aId, EAttrProType aType, float aValue,EBuffAddType aEType)
        {
            id = aId;
            type = aType;
            value = aValue;
            addType = aEType;
        }
    }
}

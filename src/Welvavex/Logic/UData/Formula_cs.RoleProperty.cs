using System;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Logic.UData
{
    public partial class Formula_cs
    {
        /// <summary>
        /// role_info.role_type + 1: the table keeps soldiers as 0 and heroes as 1.
        /// </summary>
        public enum ERoleType
        {
            eRoleType_Hero = 2,
        }

        #region 表格查询
        public static role_info.role_info_data GetRoleInfo(int id)
        {
            role_info.role_info_data data = role_info.GetDataById(id);
            Logger.Assert(null != data, "error! search table[role_info] failed, id=" + id);
            return data;
        }

        public static card_info.card_info_data GetCardInfoByID(int id)
        {
            card_info.card_info_data data = card_info.GetDataById(id);
            Logger.Assert(null != data, "error! search table[card_info] failed, id=" + id);
            return data;
        }

        public static card_info.card_info_data GetCardInfo(int id)
        {
            return GetCardInfoByID(id);
        }

        public static role_level_info.role_level_info_data GetRoleLevelInfo(int level)
        {
            return role_level_info.GetDataById(level);
        }

        public static stage_info.stage_info_data GetPveStageInfoDataByID(int stage_id)
        {
            stage_info.stage_info_data data = stage_info.GetDataById(stage_id);
            Logger.Assert(null != data, "error! search table[stage_info] failed, stage_id=" + stage_id);
            return data;
        }

        /// <summary>
        /// -1 when the stage is not in the table.
        /// </summary>
        public static int GetStageMapID(int stage_id)
        {
            stage_info.stage_info_data data = GetPveStageInfoDataByID(stage_id);
            return (null == data) ? -1 : data.map_id;
        }

        public static building_info.building_info_data GetBuildingInfo(int kind)
        {
            building_info.building_info_data data = building_info.GetDataById(kind);
            Logger.Assert(null != data, "error! search table[building_info] failed, kind=" + kind);
            return data;
        }

        public static building_level_info.building_level_info_data GetBuildingLevelInfo(int kind, int level)
        {
            List<building_level_info.building_level_info_data> list = building_level_info.GetDataByQuery(new string[] { "kind", "level" },
                new string[] { "=", "=" }, new string[] { Convert.ToString(kind), Convert.ToString(level) });
            if (!Logger.Assert(list.Count > 0, "error! search table[building_level_info] failed, kind=" + kind + " level=" + level))
            {
                return null;
            }
            return list[0];
        }

        public static building_list.building_list_data GetBuildingListById(int id)
        {
            return building_list.GetDataById(id);
        }

        /// <summary>
        /// The building's row with its health grown by level: health + (level - 1) * health_up.
        /// </summary>
        public static building_info.building_info_data GetBuildingPropertyResult(int kind, int level)
        {
            building_info.building_info_data info = GetBuildingInfo(kind);
            if (null == info)
            {
                return null;
            }
            building_info.building_info_data ret = new building_info.building_info_data();
            foreach (System.Reflection.FieldInfo field in typeof(building_info.building_info_data).GetFields())
            {
                field.SetValue(ret, field.GetValue(info));
            }
            ret.health = info.health + (level - 1) * info.health_up;
            return ret;
        }

        public static skill_active_info.skill_active_info_data GetActiveSkillByID(int id)
        {
            skill_active_info.skill_active_info_data data = skill_active_info.GetDataById(id);
            Logger.Assert(null != data, "error! search table[skill_active_info] failed, id=" + id);
            return data;
        }

        /// <summary>
        /// A negative skill id stands for the same skill not yet active, so the sign is dropped.
        /// </summary>
        public static skill_active_info.skill_active_info_data GetActiveSkillByID_WithOutNeg(int id)
        {
            return GetActiveSkillByID(Math.Abs(id));
        }

        public static skill_active_info_data_Extend GetActiveSkillByIDAndStar(int id, int star)
        {
            skill_active_info.skill_active_info_data skillData = GetActiveSkillByID(id);
            if (null == skillData)
            {
                return null;
            }
            skill_active_info_data_Extend sExdata = new skill_active_info_data_Extend();
            sExdata.skillData = skillData;
            sExdata.skill_point = GetActiveSkillCurSkillPoint(skillData, star);
            sExdata.effect_num = GetActiveSKillCurSKillEffectNum(skillData, star);
            sExdata.Duration = GetActiveSKillCurSKillDuration(skillData, star);
            return sExdata;
        }

        /// <summary>
        /// The per-star columns are named skill_point1..5, effect_num1..5 and duration1..5; a star
        /// without its column gives 0.
        /// </summary>
        private static int GetActiveSkillStarValue(skill_active_info.skill_active_info_data skillData, string colName, int star)
        {
            object value = GetSpeColValue(skillData, colName + star);
            return (null == value) ? 0 : Convert.ToInt32(value);
        }

        public static int GetActiveSkillCurSkillPoint(skill_active_info.skill_active_info_data skillData, int star)
        {
            return GetActiveSkillStarValue(skillData, ACTIVE_SKILL_POINT, star);
        }

        public static int GetActiveSKillCurSKillEffectNum(skill_active_info.skill_active_info_data skillData, int star)
        {
            return GetActiveSkillStarValue(skillData, ACTIVE_SKILL_EFFECT_NUM, star);
        }

        public static int GetActiveSKillCurSKillDuration(skill_active_info.skill_active_info_data skillData, int star)
        {
            return GetActiveSkillStarValue(skillData, ACTIVE_SKILL_DURATION, star);
        }

        public static skill_passive_info.skill_passive_info_data GetPassiveSkillByID(int id)
        {
            skill_passive_info.skill_passive_info_data data = skill_passive_info.GetDataById(id);
            Logger.Assert(null != data, "error! search table[skill_passive_info] failed, id=" + id);
            return data;
        }

        /// <summary>
        /// Percent boosts in the order Property.FreshBasePro reads them: HP, PH_ATK, PH_DEF, MG_ATK, MG_DEF.
        /// </summary>
        public static float[] GetBasePropertyProByPassiveSkill(skill_passive_info.skill_passive_info_data data)
        {
            float[] ret = new float[Property.BASE_BUFFER_COUNT];
            if (null == data)
            {
                return ret;
            }
            ret[Property.HP] = data.hp_enhance;
            ret[Property.PH_ATK] = data.ph_atk_enhance;
            ret[Property.PH_DEF] = data.ph_def_enhance;
            ret[Property.MG_ATK] = data.mg_atk_enhance;
            ret[Property.MG_DEF] = data.mg_def_enhance;
            return ret;
        }

        public static equipment_lv_info.equipment_lv_info_data GetEquipLvInfo(int lv, int equipment_id)
        {
            List<equipment_lv_info.equipment_lv_info_data> list = equipment_lv_info.GetDataByQuery(new string[] { "equipment_id", "lv" },
                new string[] { "=", "=" }, new string[] { Convert.ToString(equipment_id), Convert.ToString(lv) });
            if (!Logger.Assert(list.Count > 0, "error! search table[equipment_lv_info] failed, equipment_id=" + equipment_id + " lv=" + lv))
            {
                return null;
            }
            return list[0];
        }

        /// <summary>
        /// A column of the treasure's equipment_info row by name; 0 when the row or column is missing.
        /// </summary>
        public static float GetTreaEquipValue(int id, string colName)
        {
            object value = GetSpeColValue(GetEquipInfoById(id), colName);
            return (null == value) ? 0f : Convert.ToSingle(value);
        }

        public static arena_config_info.arena_config_info_data GetArenaConfig(int id)
        {
            return arena_config_info.GetDataById(id);
        }
        #endregion

        #region RoleData
        public static RoleData GetRoleData(card_list.card_list_data data)
        {
            RoleData rd = new RoleData();
            rd.cardListData = data;
            rd.roleHeroInfo = GetRoleInfo(data.hero_id);
            rd.roleArmyInfo = GetRoleInfo(data.army_id);
            rd.cardInfoData = GetCardInfoByID(data.card_id);
            // All grade limits live in the single row with id 1.
            rd.cardGradeInfo = card_grade_info.GetDataById(1);
            rd.roleHeroLvData = GetRoleLevelInfo(data.level);
            return rd;
        }

        public static RoleData GetRoleDataByAllCardsInfo(int card_id, int star, int hero_id, int army_id, int quality, int soul_num, int has_card, int level)
        {
            return GetRoleData(new card_list.card_list_data()
            {
                card_id = card_id,
                star = star,
                hero_id = hero_id,
                army_id = army_id,
                quality = quality,
                soul_num = soul_num,
                has_card = has_card,
                level = level
            });
        }

        /// <summary>
        /// A card the server sent, as a RoleData.
        /// </summary>
        public static RoleData GetRoleDataByCardInfo(playerCard pc)
        {
            return GetRoleData(new card_list.card_list_data()
            {
                id = pc.id,
                used_by = pc.used_by,
                card_id = pc.card_id,
                level = pc.level,
                quality = pc.quality,
                grade = pc.grade,
                grade_exp = pc.grade_exp,
                star = pc.star,
                hero_id = pc.hero_id,
                army_id = pc.army_id,
                member_num = pc.member_num,
                ph_atk = pc.ph_atk,
                mg_atk = pc.mg_atk,
                ph_def = pc.ph_def,
                mg_def = pc.mg_def,
                hp = pc.hp,
                am_ph_atk = pc.am_ph_atk,
                am_mg_atk = pc.am_mg_atk,
                am_ph_def = pc.am_ph_def,
                am_mg_def = pc.am_mg_def,
                am_hp = pc.am_hp,
                force = pc.force,
                soul_num = pc.soul_num,
                has_card = pc.has_card
            });
        }

        /// <summary>
        /// The whole card of an all_cards_info id, or null when the id is not in the table.
        /// </summary>
        public static RoleData GetRoleDataByCardId(int id)
        {
            all_cards_info.all_cards_info_data data = GetAllCardsInfoById(id);
            if (null == data)
            {
                return null;
            }
            return GetRoleDataByAllCardsInfo(data.card_id, data.star, data.hero_id, data.army_id, data.quality, 0, 1, data.level);
        }

        public static PvpRoleData GetPvpRoleDataByPvpCardList(pvp_card_list.pvp_card_list_data data)
        {
            PvpRoleData rd = new PvpRoleData();
            rd.cardListData = data;
            rd.roleHeroInfo = GetRoleInfo(data.hero_id);
            rd.roleArmyInfo = GetRoleInfo(data.army_id);
            rd.cardInfoData = GetCardInfoByID(data.card_id);
            rd.cardGradeInfo = card_grade_info.GetDataById(1);
            return rd;
        }

        /// <summary>
        /// Null when the form names a card the pvp card list does not hold.
        /// </summary>
        public static PvpFormListData GetFormListDataByPvpFormList(pvp_form_list.pvp_form_list_data data)
        {
            Dictionary<int, PvpRoleData> roles = LocalUserData.GetInstance().pvpRoleDatasDic;
            if (!roles.ContainsKey(data.card_id))
            {
                Logger.LogWarning("pvp form card not found, card_id=" + data.card_id);
                return null;
            }
            PvpFormListData ret = new PvpFormListData();
            ret.formListData = data;
            ret.cardListData = roles[data.card_id].cardListData;
            return ret;
        }

        public static PvpBuildingData GetBuildingDataByPvpBuildingList(pvp_building_list.pvp_building_list_data data)
        {
            PvpBuildingData ret = new PvpBuildingData();
            ret.buildingListData = data;
            ret.buildingInfoData = GetBuildingInfo(data.kind);
            ret.buildingLvData = GetBuildingLevelInfo(data.kind, data.level);
            return ret;
        }

        /// <summary>
        /// Higher quality first, then higher suit, then higher number (an ace counts as 14).
        /// </summary>
        public static int SortRoleDatas(RoleData a, RoleData b)
        {
            if (a.cardListData.quality != b.cardListData.quality)
            {
                return b.cardListData.quality.CompareTo(a.cardListData.quality);
            }
            if (a.cardInfoData.suits != b.cardInfoData.suits)
            {
                return b.cardInfoData.suits.CompareTo(a.cardInfoData.suits);
            }
            int numberA = (1 == a.cardInfoData.number) ? 14 : a.cardInfoData.number;
            int numberB = (1 == b.cardInfoData.number) ? 14 : b.cardInfoData.number;
            return numberB.CompareTo(numberA);
        }

        /// <summary>
        /// The cards the player owns (has_card 1), strongest first unless asc.
        /// </summary>
        public static void GetAllCardListInfo(ref List<RoleData> list, bool asc = false)
        {
            list.Clear();
            int page = 0;
            foreach (RoleData rd in LocalUserData.GetInstance().roleDatas)
            {
                // A role's page is its place in the player's role list, as the hero frame reads it.
                rd.page = page++;
                if (1 == rd.cardListData.has_card)
                {
                    list.Add(rd);
                }
            }
            list.Sort(SortRoleDatas);
            if (asc)
            {
                list.Reverse();
            }
        }

        /// <summary>
        /// The cards the player holds souls of.
        /// </summary>
        public static void GetAllCardSoulListInfo(ref List<RoleData> list)
        {
            list.Clear();
            int page = 0;
            foreach (RoleData rd in LocalUserData.GetInstance().roleDatas)
            {
                // A role's page is its place in the player's role list, as the hero frame reads it.
                rd.page = page++;
                if (0 < rd.cardListData.soul_num)
                {
                    list.Add(rd);
                }
            }
            list.Sort(SortRoleDatas);
        }

        public static void GatAllSoldierCardListInfo(ref List<SoldierCardData> list)
        {
            list.Clear();
            list.AddRange(LocalUserData.GetInstance().armyCardDatasDic.Values);
        }

        /// <summary>
        /// The items of one kind in the bag (package 0); posFilter -1 keeps every position.
        /// </summary>
        public static void GatAllEquipListInfo(out List<IPackageItem> list, EPlayerPackageType type, int posFilter = -1, bool isFromNewFormation = false, int formId = 0)
        {
            list = new List<IPackageItem>();
            Dictionary<int, IPlayerPackage> packages = LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage;
            if (!packages.ContainsKey(0))
            {
                return;
            }
            foreach (IPackageItem item in packages[0].GetPlayerPackageDic(type).Values)
            {
                EquipData eData = item.GetData() as EquipData;
                if (-1 != posFilter && (null == eData || eData.equip_Info.pos != posFilter))
                {
                    continue;
                }
                list.Add(item);
            }
        }

        /// <summary>
        /// The count of soldier cards of an army role; soldier is null when the player has none.
        /// </summary>
        public static int GetSoldierCardNum(int army_id, out SoldierCardData soldier)
        {
            soldier = null;
            Dictionary<int, SoldierCardData> cards = LocalUserData.GetInstance().armyCardDatasDic;
            if (!cards.ContainsKey(army_id))
            {
                return 0;
            }
            soldier = cards[army_id];
            return soldier.num;
        }

        /// <summary>
        /// The all_cards_info id of the soldier card of an army role.
        /// </summary>
        public static int GetSoldierId(int army_id)
        {
            return GetSoldierAllCardId(army_id);
        }

        /// <summary>
        /// The name of what a card is used by (card_list.used_by, 0 for unused), from the language
        /// aliases card_used_by_N.
        /// </summary>
        public static string GetCardUsedByText(int used_by)
        {
            return MLangMgr.Inst().GetTextByAlias("card_used_by_" + used_by);
        }
        #endregion

        #region 属性与战斗力
        /// <summary>
        /// card_grade_info.base_up{quality}{grade}: the percent of the base value at this rank.
        /// </summary>
        public static int GetGradeFieldValue(int quality, int grade)
        {
            object value = GetSpeColValue(card_grade_info.GetDataById(1), "base_up" + quality + grade);
            return (null == value) ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// card_info.property_up{quality}: the card's own percent bonus at this quality.
        /// </summary>
        public static int GetPropertyUp(card_info.card_info_data cardInfo, int quality)
        {
            object value = GetSpeColValue(cardInfo, "property_up" + quality);
            return (null == value) ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// role_info.up_star{star}: the growth factor per level at this star; star 0 grows as star 1.
        /// </summary>
        public static int GetStarPropertyUp(role_info.role_info_data rd, int star)
        {
            object value = GetSpeColValue(rd, "up_star" + Math.Max(1, star));
            return (null == value) ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// A role's base values at a rank, in the order HP, PH_ATK, PH_DEF, MG_ATK, MG_DEF
        /// (Property's indices); null when the role or card is not in the tables.
        /// </summary>
        public static int[] GetRolePropertyResult(int roleId, int level, int cardInfoId, int quality, int grade, int star)
        {
            role_info.role_info_data rd = GetRoleInfo(roleId);
            card_info.card_info_data cardInfo = GetCardInfoByID(cardInfoId);
            if (null == rd || null == cardInfo)
            {
                return null;
            }
            card_list.card_list_data cd = new card_list.card_list_data()
            {
                level = level,
                quality = quality,
                grade = grade,
                star = star
            };
            card_list.card_list_data diff = null;
            ReFreshCardList(cd, rd, cardInfo, ETeamType.eHero, ref diff);
            int[] ret = new int[Property.BASE_BUFFER_COUNT];
            ret[Property.HP] = cd.hp;
            ret[Property.PH_ATK] = cd.ph_atk;
            ret[Property.PH_DEF] = cd.ph_def;
            ret[Property.MG_ATK] = cd.mg_atk;
            ret[Property.MG_DEF] = cd.mg_def;
            return ret;
        }

        /// <summary>
        /// The same values indexed by EBattlePropertyKind, for a role on the battlefield. Our own
        /// roles are named by their card_list id and add the tower form's percent bonuses; others
        /// by their card_info id.
        /// </summary>
        public static int[] GetRolePropertyResult(int card_id, int roleType, int level, int quality, int grade, int star, bool isSelf)
        {
            int cardInfoId = card_id;
            if (isSelf && LocalUserData.GetInstance().roleDatasDic.ContainsKey(card_id))
            {
                cardInfoId = LocalUserData.GetInstance().roleDatasDic[card_id].cardListData.card_id;
            }
            else if (isSelf)
            {
                // A card that is not the player's own (a reinforcement, a perform battle's role) is the card of a legion in battle.
                foreach (RoleData rd in BattleData.GetInstance().playerRoleDic.Values)
                    if (null != rd && rd.cardListData.id == card_id) { cardInfoId = rd.cardListData.card_id; break; }
            }
            int[] baseResult = GetRolePropertyResult(roleType, level, cardInfoId, quality, grade, star);
            if (null == baseResult)
            {
                return null;
            }
            int phyAtk = 0, phyDef = 0, magicAtk = 0, magicDef = 0;
            if (isSelf)
            {
                GetTowerFormAddition(out phyAtk, out phyDef, out magicAtk, out magicDef);
            }
            int[] ret = new int[(int)EBattlePropertyKind.eNum];
            ret[(int)EBattlePropertyKind.eMaxHp] = baseResult[Property.HP];
            ret[(int)EBattlePropertyKind.ePhyAtk] = (int)(baseResult[Property.PH_ATK] * (1f + phyAtk * 0.01f));
            ret[(int)EBattlePropertyKind.ePhyDef] = (int)(baseResult[Property.PH_DEF] * (1f + phyDef * 0.01f));
            ret[(int)EBattlePropertyKind.eMagAtk] = (int)(baseResult[Property.MG_ATK] * (1f + magicAtk * 0.01f));
            ret[(int)EBattlePropertyKind.eMagDef] = (int)(baseResult[Property.MG_DEF] * (1f + magicDef * 0.01f));
            return ret;
        }

        /// <summary>
        /// A card's current values for its hero (eHero) or its soldiers, indexed by PropertyID.
        /// </summary>
        public static int[] GetRolePropertyResult(RoleData rd, ETeamType teamType)
        {
            card_list.card_list_data cd = rd.cardListData;
            int[] ret = new int[Property.BASE_BUFFER_COUNT];
            bool hero = (ETeamType.eHero == teamType);
            ret[Property.HP] = hero ? cd.hp : cd.am_hp;
            ret[Property.PH_ATK] = hero ? cd.ph_atk : cd.am_ph_atk;
            ret[Property.PH_DEF] = hero ? cd.ph_def : cd.am_ph_def;
            ret[Property.MG_ATK] = hero ? cd.mg_atk : cd.am_mg_atk;
            ret[Property.MG_DEF] = hero ? cd.mg_def : cd.am_mg_def;
            return ret;
        }

        /// <summary>
        /// The values the server gave one of our cards: row 0 the card alone, row 1 with its
        /// equipment, indexed by EBattlePropertyKind. Null when the card is not ours.
        /// </summary>
        public static int[,] GetRolePropertyResultByServer(int card_id, int legionId, int roleType)
        {
            Dictionary<int, RoleData> roles = LocalUserData.GetInstance().roleDatasDic;
            if (!roles.ContainsKey(card_id))
            {
                return null;
            }
            RoleData rd = roles[card_id];
            ETeamType teamType = (rd.cardListData.hero_id == roleType) ? ETeamType.eHero : ETeamType.eSoldier;
            RoleData withEquip = GetNewRoleDataWithEquip(rd);
            return CombainIntegerArray(ToBattleProperty(GetRolePropertyResult(rd, teamType)),
                ToBattleProperty(GetRolePropertyResult(null == withEquip ? rd : withEquip, teamType)));
        }

        private static int[] ToBattleProperty(int[] pro)
        {
            int[] ret = new int[(int)EBattlePropertyKind.eNum];
            ret[(int)EBattlePropertyKind.eMaxHp] = pro[Property.HP];
            ret[(int)EBattlePropertyKind.ePhyAtk] = pro[Property.PH_ATK];
            ret[(int)EBattlePropertyKind.ePhyDef] = pro[Property.PH_DEF];
            ret[(int)EBattlePropertyKind.eMagAtk] = pro[Property.MG_ATK];
            ret[(int)EBattlePropertyKind.eMagDef] = pro[Property.MG_DEF];
            return ret;
        }

        /// <summary>
        /// One soldier's common attack: the soldier attack values weighted by the army role's
        /// common attack ratios (percent).
        /// </summary>
        public static int GetRoleCommonAttack(role_info.role_info_data army, card_info.card_info_data cardInfo, card_list.card_list_data cd)
        {
            if (null == army || null == cd)
            {
                return 0;
            }
            return (int)(cd.am_ph_atk * army.common_atk_ph_ratio * 0.01f + cd.am_mg_atk * army.common_atk_mg_ratio * 0.01f);
        }

        private static float CombatPower(float hp, float ph_atk, float ph_def, float mg_atk, float mg_def)
        {
            return ph_atk + mg_atk + ph_def * FACTOR_PhDef + mg_def * FACTOR_MgDef + hp * FACTOR_HP;
        }

        public static float GetCombatPower_Hero(card_list.card_list_data cd, role_info.role_info_data hero)
        {
            if (null == cd || null == hero)
            {
                return 0f;
            }
            return CombatPower(cd.hp, cd.ph_atk, cd.ph_def, cd.mg_atk, cd.mg_def);
        }

        /// <summary>
        /// The whole legion: one soldier's power times the soldier count.
        /// </summary>
        public static float GetCombatPower_Soldier(card_list.card_list_data cd, role_info.role_info_data army)
        {
            if (null == cd || null == army)
            {
                return 0f;
            }
            return CombatPower(cd.am_hp, cd.am_ph_atk, cd.am_ph_def, cd.am_mg_atk, cd.am_mg_def) * cd.member_num;
        }

        /// <summary>
        /// A card's power, hero and legion, from the given values (which may include equipment).
        /// </summary>
        public static int GetCombatPower(card_list.card_list_data cd, RoleData rd)
        {
            return (int)(GetCombatPower_Hero(cd, rd.roleHeroInfo) + GetCombatPower_Soldier(cd, rd.roleArmyInfo));
        }

        public static int GetCombatPower(RoleData rd, ETeamType teamType)
        {
            if (ETeamType.eHero == teamType)
            {
                return GetCombatPower(rd.cardListData, rd);
            }
            return (int)GetCombatPower_Soldier(rd.cardListData, rd.roleArmyInfo);
        }

        /// <summary>
        /// A fighter's power from its current battle values.
        /// </summary>
        public static int GetCombatPower(Property property)
        {
            return (int)CombatPower(property.maxHp, property.mPhAtk, property.mPhDef, property.mMgAtk, property.mMgDef);
        }

        public static int GetPlayerCombatPower_Building()
        {
            Dictionary<int, BuildingData> buildings = LocalUserData.GetInstance().buildingDatasDic;
            if (!buildings.ContainsKey(LocalUserData.PLAYER_BUILDING_ID))
            {
                return 0;
            }
            building_list.building_list_data b = buildings[LocalUserData.PLAYER_BUILDING_ID].buildingListData;
            return (int)(b.attack + b.defense * FACTOR_PhDef + b.health * FACTOR_HP);
        }
        #endregion

        #region 卡牌养成
        /// <summary>
        /// eSucceed when the card can go up one level now.
        /// </summary>
        public static ELogicErrorCode CardEnableLevelUp(RoleData rd)
        {
            bool isUnlock = false;
            IsFeatureUnlock(EHomeFeature.eHeroLevelUp, out isUnlock);
            if (!isUnlock)
            {
                return ELogicErrorCode.eFeatureNotEnabled;
            }
            int level = rd.cardListData.level;
            if (level >= role_level_info.GetDataCount())
            {
                return ELogicErrorCode.eCardLevelMax;
            }
            // A card never passes its player's level.
            if (level >= LocalUserData.GetInstance().userListData.level)
            {
                return ELogicErrorCode.eCardLevelEqualsUserLevel;
            }
            role_level_info.role_level_info_data lvInfo = GetRoleLevelInfo(level);
            if (null == lvInfo)
            {
                return ELogicErrorCode.eDataError;
            }
            if (lvInfo.lvup_gold > LocalUserData.GetInstance().userListData.gold)
            {
                return ELogicErrorCode.eNotEnoughGold;
            }
            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// The values that change as a card grows, hero and soldiers, from its current rank.
        /// diff gets new minus old.
        /// </summary>
        private static void RefreshCardProperty(RoleData rd, ref card_list.card_list_data diff)
        {
            card_list.card_list_data armyDiff = null;
            ReFreshCardList(rd.cardListData, rd.roleHeroInfo, rd.cardInfoData, ETeamType.eHero, ref diff);
            ReFreshCardList(rd.cardListData, rd.roleArmyInfo, rd.cardInfoData, ETeamType.eSoldier, ref armyDiff);
            if (null != diff && null != armyDiff)
            {
                diff.am_hp = armyDiff.am_hp;
                diff.am_ph_atk = armyDiff.am_ph_atk;
                diff.am_ph_def = armyDiff.am_ph_def;
                diff.am_mg_atk = armyDiff.am_mg_atk;
                diff.am_mg_def = armyDiff.am_mg_def;
            }
        }

        /// <summary>
        /// A copy of the card record as it is now.
        /// </summary>
        public static card_list.card_list_data CopyCardList(RoleData rd)
        {
            card_list.card_list_data copy = null;
            GetRoleDataCardListValue(rd, ref copy);
            card_list.card_list_data cd = rd.cardListData;
            copy.id = cd.id;
            copy.used_by = cd.used_by;
            copy.card_id = cd.card_id;
            copy.level = cd.level;
            copy.quality = cd.quality;
            copy.grade = cd.grade;
            copy.grade_exp = cd.grade_exp;
            copy.star = cd.star;
            copy.hero_id = cd.hero_id;
            copy.army_id = cd.army_id;
            copy.force = cd.force;
            copy.soul_num = cd.soul_num;
            copy.has_card = cd.has_card;
            return copy;
        }

        /// <summary>
        /// Puts the rank, star, souls and values of a copy back on the card: a refused request gives
        /// back what was taken before it was sent.
        /// </summary>
        public static void RestoreCardList(RoleData rd, card_list.card_list_data copy)
        {
            card_list.card_list_data cd = rd.cardListData;
            cd.quality = copy.quality; cd.grade = copy.grade; cd.star = copy.star; cd.soul_num = copy.soul_num;
            cd.hp = copy.hp; cd.ph_atk = copy.ph_atk; cd.ph_def = copy.ph_def; cd.mg_atk = copy.mg_atk; cd.mg_def = copy.mg_def;
            cd.am_hp = copy.am_hp; cd.am_ph_atk = copy.am_ph_atk; cd.am_ph_def = copy.am_ph_def; cd.am_mg_atk = copy.am_mg_atk; cd.am_mg_def = copy.am_mg_def;
        }

        /// <summary>
        /// Raises the card by count levels, paying each level's lvup_gold; stops at the first level
        /// it cannot take and returns why. diff gets the change of the values.
        /// </summary>
        public static ELogicErrorCode ProcessLevelUp_Card(ref RoleData rd, out card_list.card_list_data diff, int count)
        {
            diff = null;
            for (int i = 0; i < count; i++)
            {
                ELogicErrorCode ret = CardEnableLevelUp(rd);
                if (ELogicErrorCode.eSucceed != ret)
                {
                    return ret;
                }
                LocalUserData.GetInstance().userListData.gold -= GetRoleLevelInfo(rd.cardListData.level).lvup_gold;
                rd.cardListData.level++;
                rd.roleHeroLvData = GetRoleLevelInfo(rd.cardListData.level);
                RefreshCardProperty(rd, ref diff);
            }
            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// Adds one star, paying its souls and gold (CanCardGrowStar is checked first by the caller);
        /// pre gets the card as it was.
        /// </summary>
        public static void ProcessStar(RoleData rd, ref card_list.card_list_data pre)
        {
            pre = CopyCardList(rd);
            int newStar = rd.cardListData.star + 1;
            rd.cardListData.soul_num -= GetSoulNeededForGrowStar(rd, newStar);
            LocalUserData.GetInstance().userListData.gold -= GetGoldNeededForGrowStar(rd, newStar);
            rd.cardListData.star = newStar;
            card_list.card_list_data diff = null;
            RefreshCardProperty(rd, ref diff);
        }

        /// <summary>
        /// Pays an evolve the caller has already applied to quality and grade, and recomputes the
        /// values; old gets the card before the recomputation.
        /// </summary>
        public static void ProcessEvolveCard(RoleData rd, int soulNeed, int moneyNeed, ref card_list.card_list_data old)
        {
            old = CopyCardList(rd);
            rd.cardListData.soul_num -= soulNeed;
            LocalUserData.GetInstance().userListData.gold -= moneyNeed;
            card_list.card_list_data diff = null;
            RefreshCardProperty(rd, ref diff);
        }
        #endregion
    }
}

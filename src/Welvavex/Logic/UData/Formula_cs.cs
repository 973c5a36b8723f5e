/*
 * Static helpers for a card game client. They recompute card stats from table data, price and gate
 * gacha draws, and apply gacha results to the locally cached player state. They also convert
 * between formation record types and pick colors by quality. Most methods read rows through the Db
 * table classes (GetDataById or GetDataByQuery), and many read or write the LocalUserData
 * singleton, whose userListData balances, roleDatasDic, armyCardDatasDic and formDatasDic are the
 * shared state. The affordability checks compare the same balances that ReFreshLocalData_Gacha
 * later deducts, against prices resolved from gacha_info rows. Failed lookups are reported through
 * Logger.Assert, whose boolean result several methods use to choose a fallback return value.
 */
namespace Welvavex.Logic.UData
{
using System;
using Welvavex.Base.Event;
using Welvavex.Base.Db;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.Role;
using Welvavex.Base.NetWork;
using Welvavex.Base.MLan;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.Util;
using Db = Welvavex.Base.Db;
using Logger = Welvavex.Base.Util.Logger;

    public partial class Formula_cs
    {
        /// <summary>
        /// 重新计算卡牌属性
        /// </summary>
        public static void ReFreshCardList(Db.card_list.card_list_data cd, 
                                            Db.role_info.role_info_data rd, 
                                            Db.card_info.card_info_data cardInfo, 
                                            Role.CoDef.ETeamType teamType, 
                                            ref Db.card_list.card_list_data diffCardList )
        {
            // Recomputes five stats of the card record cd in place and reports the change in
            // diffCardList. Returns without touching either record when cd, rd or cardInfo is
            // null.
            if ( cd == null || rd == null || cardInfo == null ) 
            {
                return;
            }
            int lv = cd.level;
            int qu = cd.quality;
            int gra = cd.grade;
            int star = cd.star;

            // The grade, quality and star factors come from helpers of this partial class. They
            // are computed once and reused in all five parameter arrays below.
            int gradeField = GetGradeFieldValue( qu, gra );
            int propertyUp = GetPropertyUp( cardInfo, qu );
            int starField = GetStarPropertyUp( rd, star );

            // Each stat gets a seven-slot array for Formula.CalcRoleBaseProperty: its base value
            // from rd, the grade factor, the level, its per-star growth (the stat's *_up value
            // times starField), a 1, the quality factor and a final 1. Only slots 0 and 3 differ
            // between the five stats.
            int[] params_hp = new int[]
            {
                rd.hp,
                gradeField,
                lv,
                rd.health_up * starField,
                1,
                propertyUp,
                1
            };

            int[] params_ph_atk = new int[]
            {
                rd.ph_atk,
                gradeField,
                lv,
                rd.ph_atk_up * starField,
                1,
                propertyUp,
                1
            };

            int[] params_ph_def = new int[]
            {
                rd.ph_def,
                gradeField,
                lv,
                rd.ph_def_up * starField,
                1,
                propertyUp,
                1
            };

            int[] params_mg_atk = new int[]
            {
                rd.mg_atk,
                gradeField,
                lv,
                rd.mg_atk_up * starField,
                1,
                propertyUp,
                1
            };

            int[] params_mg_def = new int[]
            {
                rd.mg_def,
                gradeField,
                lv,
                rd.mg_def_up * starField,
                1,
                propertyUp,
                1
            };

            // Through ref, a null diffCardList is replaced by a fresh record that the caller
            // receives. A non-null one is reused, and only the five fields of the branch taken
            // below are overwritten, so its other fields keep whatever they held.
            if ( diffCardList == null )
            {
                diffCardList = new Welvavex.Base.Db.card_list.card_list_data();
            }
            // Hero teams write the plain stat fields; every other team type writes the am_ fields,
            // using the same parameter arrays.
            if ( Role.CoDef.ETeamType.eHero == teamType )
            {
                // The old values are parked in diffCardList before cd is overwritten, because the
                // difference needs both. For example, an hp of 1200 recomputed to 1350 leaves
                // diffCardList.hp at 150, and a drop gives a negative value.
                diffCardList.hp = cd.hp;
                diffCardList.ph_atk = cd.ph_atk;
                diffCardList.ph_def = cd.ph_def;
                diffCardList.mg_atk = cd.mg_atk;
                diffCardList.mg_def = cd.mg_def;

                cd.hp = Formula.CalcRoleBaseProperty( params_hp );
                cd.ph_atk = Formula.CalcRoleBaseProperty( params_ph_atk );
                cd.ph_def = Formula.CalcRoleBaseProperty( params_ph_def );
                cd.mg_atk = Formula.CalcRoleBaseProperty( params_mg_atk );
                cd.mg_def = Formula.CalcRoleBaseProperty( params_mg_def );

                diffCardList.hp = cd.hp - diffCardList.hp;
                diffCardList.ph_atk = cd.ph_atk - diffCardList.ph_atk;
                diffCardList.ph_def = cd.ph_def - diffCardList.ph_def;
                diffCardList.mg_atk = cd.mg_atk - diffCardList.mg_atk;
                diffCardList.mg_def = cd.mg_def - diffCardList.mg_def;
            
                // Called with false, so the hp difference and the new hp go through Logger.Assert
                // each time a hero card is recomputed.
                Logger.Assert( false, "diffCardList.hp : " + diffCardList.hp.ToString() + " cd.hp " + cd.hp.ToString() );
            }
            else
            {
                // Same save, recompute and subtract sequence as the hero branch, applied to the
                // am_ fields; e.g. am_ph_atk 300 recomputed to 280 yields -20.
                diffCardList.am_hp = cd.am_hp;
                diffCardList.am_ph_atk = cd.am_ph_atk;
                diffCardList.am_ph_def = cd.am_ph_def;
                diffCardList.am_mg_atk = cd.am_mg_atk;
                diffCardList.am_mg_def = cd.am_mg_def;

                cd.am_hp = Formula.CalcRoleBaseProperty( params_hp );
                cd.am_ph_atk = Formula.CalcRoleBaseProperty( params_ph_atk );
                cd.am_ph_def = Formula.CalcRoleBaseProperty( params_ph_def );
                cd.am_mg_atk = Formula.CalcRoleBaseProperty( params_mg_atk );
                cd.am_mg_def = Formula.CalcRoleBaseProperty( params_mg_def );

                diffCardList.am_hp = cd.am_hp - diffCardList.am_hp;
                diffCardList.am_ph_atk = cd.am_ph_atk - diffCardList.am_ph_atk;
                diffCardList.am_ph_def = cd.am_ph_def - diffCardList.am_ph_def;
                diffCardList.am_mg_atk = cd.am_mg_atk - diffCardList.am_mg_atk;
                diffCardList.am_mg_def = cd.am_mg_def - diffCardList.am_mg_def;
            }
        }

        public static int GetTowerLevelCount()
        {
            // Row count of the building_level_info table, not a maximum level read from a column.
            return building_level_info.GetDataCount();
        }

        public static int GetTowerLevelupLimit(int kind, int level)
        {
            List<building_level_info.building_level_info_data> listRes = null;
            // Finds building_level_info rows matching both kind and level exactly; the values are
            // passed to the query as strings.
            listRes = building_level_info.GetDataByQuery(new string[] { "kind", "level" },
                                                  new string []{"=", "="},
                                                  new string[] { Convert.ToString(kind), Convert.ToString(level) }); 
            // Logger.Assert returns false when its condition fails, so a missing row logs the kind
            // and level and yields -1. With several matches, the first row's lvup_limitation is
            // used.
            if (!Logger.Assert(listRes.Count > 0, "error! search table[building_level_info] failed, kind=" + kind + " level=" + level))
            {
                return -1;
            }
            return listRes[0].lvup_limitation;
        }

        #region too give CardColor info back
        public static Color GetRoleNameColor(int quality)
        {
            // Quality 1 to 4 map to the white, green, blue and purple text colors. Any other
            // quality, including 0 or 5, falls through to Color.red.
            if (quality == 1)
            {
                return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.text_white);
            }
            else if (quality == 2)
            {
                return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.text_green);
            }
            else if (quality == 3)
            {
                return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.text_blue);
            }
            else if (quality == 4)
            {
                return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.text_purple);
            }
            return Color.red;
        }

        public static Color GetRoleBackgroundColor(int quality)
        {
            // Same quality-to-color mapping as GetRoleNameColor but with the pic_ variants;
            // unmatched qualities again give Color.red.
            if (quality == 1)
            {
                return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.pic_white);
            }
            else if (quality == 2)
            {
                return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.pic_green);
            }
            else if (quality == 3)
            {
                return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.pic_blue);
            }
            else if (quality == 4)
            {
                return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.pic_purple);
            }
            return Color.red;
        }

        public static Color GetCardStatusColor(int quality)
        {
            // A new Color is all zero, so any quality other than 0 or 2 returns fully transparent
            // black.
            Color color = new Color();
            if(quality == 0)
            {
                // Quality 0 gives opaque white.
                color.r = 1.0f;
                color.b = 1.0f;
                color.g = 1.0f;
                color.a = 1.0f;
                return color;
            }
            else if (quality == 2)
            {
                // Quality 2 gives an opaque color with red 0.855, green 0.263 and blue 1.0.
                color.r = 0.855f;
                color.b = 1.0f;
                color.g = 0.263f;
                color.a = 1.0f;
                return color;
            }

            return color;
        }
        #endregion
        #region too gain data


        public static int GetGachaTimes(EGachaType gachaType)
        {
            // Counts how many draws the player can afford of the given type; types without a case
            // return 0.
            int times = 0;
            switch (gachaType)
            {
                case EGachaType.eFreeGacha:
                    // A remaining free-draw count takes priority; gold is only considered once
                    // gacha_cnt is 0 or below.
                    if (LocalUserData.GetInstance().userListData.gacha_cnt > 0)
                    {
                        times = LocalUserData.GetInstance().userListData.gacha_cnt;
                    }
                    else
                    {
                        // Gold draws are priced by the gacha_info row whose id equals the enum
                        // value. Integer division truncates, e.g. 1050 gold at price 100 gives 10
                        // draws. A price of 0 or less leaves the count at 0 instead of dividing.
                        Db.gacha_info.gacha_info_data data = Db.gacha_info.GetDataById((int)gachaType);
                        if (data.gacha_price > 0)
                        {
                            times = LocalUserData.GetInstance().userListData.gold / data.gacha_price;
                        }
                    }
                    break;
                case EGachaType.eGemGacha:
                    // Diamond balance divided by the gem row's price, truncated; e.g. 95 diamonds
                    // at 30 each gives 3.
                    Db.gacha_info.gacha_info_data dataGem = Db.gacha_info.GetDataById((int)gachaType);
                    if (dataGem.gacha_price > 0)
                    {
                        times = LocalUserData.GetInstance().userListData.diamond / dataGem.gacha_price;
                    }
                    break;
                case EGachaType.eCreditGacha:
                    // Credit balance divided by the credit row's price; e.g. 250 credit at 100
                    // gives 2.
                    Db.gacha_info.gacha_info_data dataCredit = Db.gacha_info.GetDataById((int)gachaType);
                    if (dataCredit.gacha_price > 0)
                    {
                        times = LocalUserData.GetInstance().userListData.gacha_credit / dataCredit.gacha_price;
                    }
                    break;
            }

            return times;
        }

        public static float GetGachaCreditProgress()
        {
            // Reads gacha_info row 4, the same row GetGachaPrice uses for credit draws, and
            // returns credit over price as a fraction.
            Db.gacha_info.gacha_info_data dataCredit = Db.gacha_info.GetDataById(4);
            if (dataCredit.gacha_price > 0)
            {
                // Float division keeps the fraction: 30 credit against a price of 120 gives 0.25,
                // while 150 against 120 gives 1.25, which is clamped to 1.0 below. A non-positive
                // price returns 0.
                float progress = (float)LocalUserData.GetInstance().userListData.gacha_credit / (float)dataCredit.gacha_price;
                if (progress >= 1.0f)
                {
                    return 1.0f;
                }
                else
                {
                    return progress;
                }
            }
            return 0;
        }
        public static float GetGoldPrice()
        {
            // Price of gacha_info row 1, the row GetGachaPrice uses for a normal gold draw,
            // returned as a float; 0 when the row is absent.
            Db.gacha_info.gacha_info_data dataGacha = Db.gacha_info.GetDataById(1);
            if (dataGacha != null)
            {
                return dataGacha.gacha_price;
            }
            return 0;
        }

        public static int GetGachaCredit()
        {
            // Raw credit balance, unlike GetGachaCreditProgress, which divides it by row 4's
            // price.
            return LocalUserData.GetInstance().userListData.gacha_credit;
        }

        public static EMoneyType GetGachaMoneyType(EGachaType gachaType)
        {
            // Only gold and gem gacha have a currency here. Credit and any other type map to
            // eNone, which CanPeepCard treats as invalid.
            EMoneyType moneyType = EMoneyType.eNone;
            switch (gachaType)
            {
                case EGachaType.eFreeGacha:
                    moneyType = EMoneyType.eGold;
                    break;
                case EGachaType.eGemGacha:
                    moneyType = EMoneyType.eDiamond;
                    break;
            }
            return moneyType;
        }

        public static int GetGachaPrice(EGachaType gachaType, EGachaPriceType priceType, int drawCount = 0)
        {
            // Resolves a gacha_info row id from the gacha type and price type, then returns that
            // row's gacha_price.
            int price = 0;
            int dbGachaId = 0;
            switch (gachaType)
            {
                case EGachaType.eFreeGacha:
                    switch (priceType)
                    {
                        case EGachaPriceType.eNormDraw:
                            // Gold gacha ids are 1 for a normal draw, 10 for a peep and 10 plus
                            // drawCount for a multi-draw, so drawCount 5 reads row 15.
                            dbGachaId = 1;
                            break;
                        case EGachaPriceType.ePeepPrice:
                            dbGachaId = 10;
                            break;
                        case EGachaPriceType.eMultiDrawPrice:
                            dbGachaId = 10 + drawCount;
                            break;
                    }
                    break;
                case EGachaType.eGemGacha:
                    switch (priceType)
                    {
                        case EGachaPriceType.eNormDraw:
                            // Gem gacha uses the same layout based on 2 and 20; a multi-draw of 5
                            // reads row 25.
                            dbGachaId = 2;
                            break;
                        case EGachaPriceType.ePeepPrice:
                            dbGachaId = 20;
                            break;
                        case EGachaPriceType.eMultiDrawPrice:
                            dbGachaId = 20 + drawCount;
                            break;
                    }
                    break;
                case EGachaType.eCreditGacha:
                    // Credit draws always read row 4, whatever the price type.
                    dbGachaId = 4;
                    break;
            }
            // Id 0 means no case matched (an unknown gacha type or price type), so the error is
            // reported and 0 returned without a table read.
            if (dbGachaId == 0)
            {
                Logger.Assert(false, "error! GetGachaPrice EGachaType=" + gachaType + " EGachaPriceType=" + priceType);
                return 0;
            }
            Db.gacha_info.gacha_info_data gacha = Db.gacha_info.GetDataById(dbGachaId);
            // A missing row is reported and leaves the price at 0.
            if (gacha == null)
            {
                Logger.Assert(false, "error! gacha_info id[" + dbGachaId + "] invalid!");
            }
            else
            {
                price = gacha.gacha_price;
            }
            return price;
        }
        #endregion

        #region too Can-Action

        public static ErrorCode CanPeepCard(EGachaType gachaType)
        {
            // Checks the peep price against the balance of the currency the gacha type uses.
            ErrorCode result = ErrorCode.OK;
            int price = GetGachaPrice(gachaType, EGachaPriceType.ePeepPrice);
            EMoneyType moneyType = GetGachaMoneyType(gachaType);

            switch (moneyType)
            {
                case EMoneyType.eGold:
                        // A balance equal to the price passes; e.g. a peep costing 50 gold passes
                        // with exactly 50 gold.
                        result = price <= LocalUserData.GetInstance().userListData.gold ? ErrorCode.OK : ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD;
                    break;
                case EMoneyType.eDiamond:
                        result = price <= LocalUserData.GetInstance().userListData.diamond ? ErrorCode.OK : ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_DIAMOND;
                    break;
                // Gacha types with no currency (eNone from GetGachaMoneyType), such as credit
                // gacha, fail here and log the type.
                default:
                    result = ErrorCode.FAILED;
                    Logger.LogError("invlaid param in CanPeepCard(EGachaType=" + gachaType + ")");
                    break;
            }

            // Any failure is also broadcast as a "nethint" event carrying the error code, so
            // callers get both the return value and the event.
            if (result != ErrorCode.OK)
            {
                EventSystem.Instance().DispatchEvent("nethint", result);
            }

            return result;
        }

        public static bool CanPlayerUpgrade(int curLv, int curExp)
        {
            
            // The requirement comes from the row of the next level, curLv + 1. With no such row,
            // as past the last level, upgrading is refused.
            Db.user_level_info.user_level_info_data user_gexp = Db.user_level_info.GetDataById(curLv + 1);
            int total_exp = 0;
            if (user_gexp != null)
	        {
                total_exp = user_gexp.exp;
	        }
            else
            {
                return false;
            }

            // For example, curLv 9 with row 10 requiring 500 exp returns true for 500 or more and
            // false for 499.
            if(curExp >= total_exp)
                return true;
            else
                return false;
        }

        public static ErrorCode CanGacha(EGachaType gachaType, EGachaPriceType priceType, int drawCount = 0)
        {
            // Returns the first blocking condition; unlike CanPeepCard, no event is dispatched
            // here.
            ErrorCode result = ErrorCode.OK;
            // 检查礼包
            ErrorCode errorCode = LocalUserData.GetInstance().mPlayerPackageData.GetIsAvailablePack();
            // A non-OK package state from mPlayerPackageData short-circuits before any currency
            // check.
            if (errorCode != ErrorCode.OK)
            {
                return errorCode;
            }

            EMoneyType costType = GetGachaMoneyType(gachaType);
            switch (gachaType)
            {
                
                case EGachaType.eFreeGacha:
                    // Peep and multi-draw on the gold gacha always cost gold, with drawCount
                    // selecting the multi-draw row.
                    if (priceType == EGachaPriceType.eMultiDrawPrice || priceType == EGachaPriceType.ePeepPrice)
                    {
                        if (LocalUserData.GetInstance().userListData.gold < GetGachaPrice(gachaType, priceType, drawCount))
                        {
                            result = ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD;
                        }
                    }
                    else if(priceType == EGachaPriceType.eNormDraw)
                    {
                        // A normal gold draw fails only when no free draws remain and gold is also
                        // below the price. Any remaining gacha_cnt lets it through regardless of
                        // gold.
                        if(LocalUserData.GetInstance().userListData.gacha_cnt <= 0 && 
                            LocalUserData.GetInstance().userListData.gold < GetGachaPrice(gachaType, priceType, drawCount))
                        {
                            result = ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD;
                        }
                    }
                    break;
                case EGachaType.eGemGacha:
                    // Gem draws of every price type are checked against diamonds.
                    if (LocalUserData.GetInstance().userListData.diamond < GetGachaPrice(gachaType, priceType, drawCount))
                    {
                        result = ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_DIAMOND;
                    }
                    break;
                case EGachaType.eCreditGacha:
                    // Credit draws compare credit with row 4's price.
                    if (LocalUserData.GetInstance().userListData.gacha_credit < GetGachaPrice(gachaType, priceType, drawCount))
                    {
                        result = ErrorCode.GACHA_CREDIT_NOT_ENOUGH_CREDIT;
                    }
                    break;
                default:
                    // Unknown gacha types are reported and fail.
                    Logger.Assert(false, "error! Unknown EGachaType:" + gachaType.ToString());
                    result = ErrorCode.FAILED;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Re-fresh local data when call from native place.
        /// </summary>
        /// <param name="gachaType"> refer to EGachaType </param>
        public static void ReFreshLocalData_Gacha(EGachaType gachaType, EProcessType proType)
        {
            // Only calls with eFromNative change local balances; any other EProcessType leaves
            // data untouched.
            if (proType == EProcessType.eFromNative)
            {
                // The row is fetched by the enum value and is only read for the gem and credit
                // deductions.
                Db.gacha_info.gacha_info_data data = Db.gacha_info.GetDataById((int)gachaType);

                switch (gachaType)
                {
                    case EGachaType.eFreeGacha:
                        // A gold-gacha draw consumes one free draw and deducts no gold here.
                        LocalUserData.GetInstance().userListData.gacha_cnt--;
                        break;
                    case EGachaType.eGemGacha:
                        // Deducts one row's price; e.g. 100 diamonds minus a price of 30 leaves
                        // 70.
                        LocalUserData.GetInstance().userListData.diamond -= data.gacha_price;
                        break;
                    case EGachaType.eCreditGacha:
                        LocalUserData.GetInstance().userListData.gacha_credit -= data.gacha_price;
                        break;
                    // Battle-end draws change no balance.
                    case EGachaType.eBattleEndGacha:
                        break;
                    default:
                        Logger.Assert(false, "error! Unknown EGachaType:" + gachaType.ToString());
                        break;
                }
            }
        }
        #endregion

        #region too setup local data

        public static void ProcessGachaResult(int selectIdx, STCgacha gacha, out bool cardToSoul, out bool roleTo3D, out int soulNum)
        {
            // The out parameters get their defaults first so every return path leaves them set.
            cardToSoul = false;
            roleTo3D = false;
            soulNum = 0;

            // selectIdx is 1-based: with 3 items, selectIdx 3 reads Items[2], while 4 returns with
            // the outputs at their defaults.
            if (gacha.Items.Count < selectIdx)
            {
                return;
            }
            itemInfo item = gacha.Items[selectIdx - 1];
            // The item type only selects the handler. ProcessCard then works from gacha.Army and
            // gacha.Card, not from the selected item, and is the only branch that can set the out
            // values.
            switch ((EItemType)item.type)
            {
                case EItemType.eCard:
                    ProcessCard(gacha, out cardToSoul, out roleTo3D, out soulNum);
                    break;
                case EItemType.eRune:
                    ProcessRune(gacha);
                    break;
                case EItemType.eEquip:
                    ProcessEquip();
                    break;
            }
        }

        public static bool IsGachaSoldierCard(STCgacha gacha)
        {
            // A non-null Army marks a soldier-card result, the same test ProcessCard uses to take
            // its army path.
            if (null != gacha.Army)
            {
                return true;
            }
            return false;
        }

        public static void ProcessCard(STCgacha gacha, out bool cardToSoul, out bool roleTo3D, out int soulNum)
        {
            cardToSoul = false;
            roleTo3D = false;
            soulNum = 0;

            // Army results take precedence: when Army is set, Card is not examined and the outputs
            // stay false and 0.
            if(gacha.Army != null)
            {
                // A new army id gets a fresh entry. An existing one has its num replaced by the
                // received value rather than increased, so Army.num is taken as the new total.
                if(!LocalUserData.GetInstance().armyCardDatasDic.ContainsKey(gacha.Army.id))
                {
                    SoldierCardData soldierCardData = new SoldierCardData();
                    soldierCardData.id = gacha.Army.id;
                    soldierCardData.num = gacha.Army.num;
                    LocalUserData.GetInstance().armyCardDatasDic.Add(soldierCardData.id, soldierCardData);
                }
                else
                {
                    SoldierCardData soldierCardData = LocalUserData.GetInstance().armyCardDatasDic[gacha.Army.id];
                    soldierCardData.num = gacha.Army.num;
                }
                return;
            }

            if (gacha.Card != null)
            {
                // Any non-zero IsCard2Soul marks the card as converted, and soulNum reports
                // SoulNumber.
                if (0 != gacha.IsCard2Soul)
                {
                    cardToSoul = true;
                    soulNum = gacha.SoulNumber;
                }

                // roleTo3D is set only for a held card (has_card 1) with no soul conversion and a
                // zero soul number.
                if (1 == gacha.Card.has_card && 0 == gacha.IsCard2Soul && 0 == gacha.SoulNumber)
                {
                    roleTo3D = true;
                }

                // Searches cached roles for one whose cardListData.id equals Card.id. The first
                // match gets the received fields copied onto its existing cardListData, and the
                // loop stops.
                bool roleFind = false;
                foreach (RoleData roleData in LocalUserData.GetInstance().roleDatasDic.Values)
                {
                    if (roleData.cardListData.id == gacha.Card.id)
                    {
                        roleData.cardListData.card_id = gacha.Card.card_id;
                        roleData.cardListData.quality = gacha.Card.quality;
                        roleData.cardListData.grade = gacha.Card.grade;
                        roleData.cardListData.hero_id = gacha.Card.hero_id;
                        roleData.cardListData.army_id = gacha.Card.army_id;
                        roleData.cardListData.used_by = gacha.Card.used_by;
                        roleData.cardListData.level = gacha.Card.level;
                        roleData.cardListData.grade_exp = gacha.Card.grade_exp;
                        roleData.cardListData.member_num = gacha.Card.member_num;
                        roleData.cardListData.ph_atk = gacha.Card.ph_atk;
                        roleData.cardListData.mg_atk = gacha.Card.mg_atk;
                        roleData.cardListData.ph_def = gacha.Card.ph_def;
                        roleData.cardListData.mg_def = gacha.Card.mg_def;
                        roleData.cardListData.hp = gacha.Card.hp;
                        roleData.cardListData.am_ph_atk = gacha.Card.am_ph_atk;
                        roleData.cardListData.am_mg_atk = gacha.Card.am_mg_atk;
                        roleData.cardListData.am_ph_def = gacha.Card.am_ph_def;
                        roleData.cardListData.am_mg_def = gacha.Card.am_mg_def;
                        roleData.cardListData.am_hp = gacha.Card.am_hp;
                        roleData.cardListData.force = gacha.Card.force;
                        roleData.cardListData.soul_num = gacha.Card.soul_num;
                        roleData.cardListData.has_card = gacha.Card.has_card;
                        roleFind = true;
                        break;
                    }
                }
                // A card id not yet cached becomes a new RoleData added through AddRoleData.
                if (!roleFind)
                {
                    RoleData role = GetRoleDataByCardInfo(gacha.Card);
                    LocalUserData.GetInstance().AddRoleData(role);
                }
            }
        }

        public static void ProcessRune(STCgacha gacha)
        {
        }

        public static void ProcessEquip()
        {
        }
        #endregion

        /// <summary>
        /// 获得目前级别最大能量值
        /// </summary>
        /// <param name="curLv"> 当前级数 </param>
        /// <returns> 级数对应的最大能量值 </returns>
        public static int getCurrentEnergyMax( int curLv )
        {
            // Reads the row for curLv itself; a missing level yields 0.
            Db.user_level_info.user_level_info_data data = Db.user_level_info.GetDataById( curLv );
            int res = 0;
            if ( data != null )
            {
                res = data.energy;
            }

            return res;
        }

        public static int GetCurStaMina(int curLv)
        {
            // Same lookup returning the stamina column; 0 when the level has no row.
            Db.user_level_info.user_level_info_data data = Db.user_level_info.GetDataById(curLv);
            int res = 0;
            if (data != null)
            {
                res = data.stamina;
            }

            return res;
        }

        /// <summary>
        /// 获得当前级数升级到下级所需的经验
        /// </summary>
        public static int getCurrentExpMax( int curLv )
        {
            // Returns the exp column of the row for curLv, or 0 for a missing level.
            // CanPlayerUpgrade instead reads the row for curLv + 1.
            Db.user_level_info.user_level_info_data data = Db.user_level_info.GetDataById( curLv );
            int res = 0;
            if ( data != null )
            {
                res = data.exp;
            }

            return res;
        }

        /// <summary>
        /// 根据阵型id得到列表
        /// </summary>
        public static List<RoleData> GetRoleIdInForm(int form_id)
        {
            // formDatasDic maps a form id to a dictionary of slot entries, and roleDatasDic maps a
            // card record id to its role; both are LocalUserData's live collections.
            Dictionary<int, Dictionary<int, FormListData>> formListDatasDic = LocalUserData.GetInstance().formDatasDic;
            Dictionary<int, RoleData> roleListDatasDic = LocalUserData.GetInstance().roleDatasDic;
            // An unknown form id is reported and returns null rather than an empty list.
            if (!formListDatasDic.ContainsKey(form_id))
            {
                Welvavex.Base.Util.Logger.Assert(false, "wrong form_id to get FormData");
                return null;
            }
            Dictionary<int, FormListData> formDataDictionary = formListDatasDic[form_id];

            List<RoleData> roleData_list = new List<RoleData>();
            // Entries are visited in the inner dictionary's enumeration order. Slots that are null
            // or hold no card are skipped.
            foreach (FormListData formListData in formDataDictionary.Values)
            {
                if (formListData != null
                        && formListData.cardListData != null)
                {
                    // Each card id in the form must exist in roleDatasDic. After the assert logs a
                    // miss, the dictionary indexer throws KeyNotFoundException.
                    Logger.Assert(roleListDatasDic.ContainsKey(formListData.cardListData.id),
                                    "formDatasDic.cardListData.id  not be found in roleListDatasDic!");
                    roleData_list.Add(roleListDatasDic[formListData.cardListData.id]);
                }
            }
            return roleData_list;
        }

        public static string ConvertCardNumber( int number )
        {
            // Maps playing-card ranks: 1 to A, 11 to J, 12 to Q, 13 to K and -1 to an empty
            // string. Anything else is printed as digits, e.g. 7 becomes "7" and 0 becomes "0".
            if ( number == 1 )
            {
                return "A";
            }
            else if ( number == 11 )
            {
                return "J";
            }
            else if ( number == 12 )
            {
                return "Q";
            }
            else if ( number == 13 )
            {
                return "K";
            }
            else if ( number == -1 )
            {
                return string.Empty;
            }

            return number.ToString();
        }

        public static string GetSolderHurtType(int type)
        {
            // Types 1 and 2 map to two localized texts from MLangMgr; any other type returns an
            // empty string.
            if(type == 1)
            {
                return MLangMgr.Inst().GetText(EText.eT3000);
            }
            else if(type == 2)
            {
                return MLangMgr.Inst().GetText(EText.eT3001);
            }
            return string.Empty;
        }

        /// <summary>
        /// 通过地图关卡id做key值在act_form_info表中查找
        /// </summary>
        public static List<Db.act_form_info.act_form_info_data> GetActFormInfoByActId(int level_id)
        {
            // Returns every act_form_info row whose level_id equals the given id, as the table
            // query produces them.
            return Db.act_form_info.GetDataByQuery(new string[] { "level_id" }, new string[] { "="}, new string[] { level_id.ToString() });
        }

        /// <summary>
        /// 根据地图id 做key值，在pve_form_info表中查找。
        /// </summary>
        public static List<Db.pve_form_info.pve_form_info_data> GetPveFormInfo(int level_id)
        {
            // Returns every pve_form_info row with the given level_id.
            return Db.pve_form_info.GetDataByQuery(new string[] { "level_id" }, new string[] { "=" }, new string[] { level_id.ToString() });
        }

        /// <summary>
        /// 根据 formInfo 的信息得到 pve_form_list_data
        /// </summary>
        /// <param name="fi">需要用到的阵型信息</param>
        public static Db.pve_form_list.pve_form_list_data GetPveFormListByFormInfo(formInfo fi)
        {
            // Builds a new record from the fields of fi, with level_id fixed at 0 and skill_order
            // at -1.
            Db.pve_form_list.pve_form_list_data pveFormListData = new Db.pve_form_list.pve_form_list_data();
            pveFormListData.level_id = 0;
            pveFormListData.team_type = fi.team_type;
            pveFormListData.team_shape = fi.team_shape;
            pveFormListData.member_num = fi.member_num;
            pveFormListData.pos_x = fi.pos_x;
            pveFormListData.pos_y = fi.pos_y;
            pveFormListData.pos_z = fi.pos_z;
            pveFormListData.team_type = fi.team_type;
            pveFormListData.card_id = fi.card_id;
            pveFormListData.suits = fi.suits;
            pveFormListData.num = fi.num;
            pveFormListData.level = fi.level;
            pveFormListData.quality = fi.quality;
            pveFormListData.grade = fi.grade;
            pveFormListData.hero_id = fi.hero_id;
            pveFormListData.army_id = fi.army_id;
            pveFormListData.hero_pos_x = fi.hero_pos_x;
            pveFormListData.hero_pos_y = fi.hero_pos_y;
            pveFormListData.hero_pos_z = fi.hero_pos_z;
            pveFormListData.status = fi.status;
            pveFormListData.skill_order = -1;
            pveFormListData.star = fi.star;
            pveFormListData.show_type = fi.show_type;

            return pveFormListData;
        }

        /// <summary>
        /// 根据 pve_form_info_data  信息得到 pve_form_list_data
        /// </summary>
        public static Db.pve_form_list.pve_form_list_data GetPveFormListByPveFormInfo(Db.pve_form_info.pve_form_info_data fi)
        {
            // Field-by-field copy of the pve_form_info row into a new pve_form_list record,
            // keeping its level_id, wave and skill_order.
            Db.pve_form_list.pve_form_list_data pveFormListData = new Db.pve_form_list.pve_form_list_data();
            pveFormListData.level_id = fi.level_id;
            pveFormListData.team_type = fi.team_type;
            pveFormListData.team_shape = fi.team_shape;
            pveFormListData.member_num = fi.member_num;
            pveFormListData.pos_x = fi.pos_x;
            pveFormListData.pos_y = fi.pos_y;
            pveFormListData.pos_z = fi.pos_z;
            pveFormListData.team_type = fi.team_type;
            pveFormListData.card_id = fi.card_id;
            pveFormListData.suits = fi.suits;
            pveFormListData.num = fi.num;
            pveFormListData.level = fi.level;
            pveFormListData.quality = fi.quality;
            pveFormListData.grade = fi.grade;
            pveFormListData.hero_id = fi.hero_id;
            pveFormListData.army_id = fi.army_id;
            pveFormListData.hero_pos_x = fi.hero_pos_x;
            pveFormListData.hero_pos_y = fi.hero_pos_y;
            pveFormListData.hero_pos_z = fi.hero_pos_z;
            pveFormListData.wave = fi.wave;
            pveFormListData.status = fi.status;
            pveFormListData.skill_order = fi.skill_order;
            pveFormListData.star = fi.star;

            return pveFormListData;
        }
        /// <summary>
        /// 由pvp_card_list获得RoleData
        /// </summary>

        public static RoleData GetRoleDataByPvpCardList(PvpRoleData formData)
        {
            // Copies the pvp card's id, growth fields and stored stats into a temporary card_list
            // record and lets GetRoleData build the role from it.
            Db.pvp_card_list.pvp_card_list_data pvpData = formData.cardListData;
            RoleData tempRoleData = GetRoleData(new Db.card_list.card_list_data()
            {
                id = pvpData.id,
                card_id = pvpData.card_id,
                level = pvpData.level,
                quality = pvpData.quality,
                grade = pvpData.grade,
                hero_id = pvpData.hero_id,
                army_id = pvpData.army_id,
                member_num = pvpData.member_num,
                ph_atk = pvpData.ph_atk,
                mg_atk = pvpData.mg_atk,
                ph_def = pvpData.ph_def,
                mg_def = pvpData.mg_def,
                hp = pvpData.hp,
                am_ph_atk = pvpData.am_ph_atk,
                am_mg_atk = pvpData.am_mg_atk,
                am_ph_def = pvpData.am_ph_def,
                am_mg_def = pvpData.am_mg_def,
                am_hp = pvpData.am_hp,
                force = pvpData.force,
                star = pvpData.star
            });
            return tempRoleData;
        }

        public static RoleData GetRoleDataByPveFormList(Db.pve_form_list.pve_form_list_data aFormInfo)
        {
            // team_type 3 produces no role and returns null.
            if (aFormInfo.team_type == 3)
            {
                return null;
            }
            // Only identity and growth fields are filled. The stat fields such as hp and ph_atk,
            // and the id, stay at their defaults in the record passed to GetRoleData.
            RoleData tempRoleData = GetRoleData(new Db.card_list.card_list_data()
             {
                 card_id = aFormInfo.card_id,
                 level = aFormInfo.level,
                 quality = aFormInfo.quality,
                 grade = aFormInfo.grade,
                 hero_id = aFormInfo.hero_id,
                 army_id = aFormInfo.army_id,
                 member_num = aFormInfo.member_num,
                 star = aFormInfo.star
             });
            return tempRoleData;
        }

        /// <summary>
        /// 根据formList转化为Form
        /// </summary>
        public static playerForm GetPlayerFormByFormList(Db.form_list.form_list_data data)
        {
            // The (int) casts narrow the stored positions. If they hold fractional values, these
            // truncate toward zero, e.g. 2.7 becomes 2 and -1.5 becomes -1.
            return new playerForm()
            {
                form_id = data.form_id,
                team_type = data.team_type,
                card_id = data.card_id,
                team_shape = data.team_shape,
                pos_x = (int)data.pos_x,
                pos_y = (int)data.pos_y,
                pos_z = (int)data.pos_z,
                hero_pos_x = (int)data.hero_pos_x,
                hero_pos_y = (int)data.hero_pos_y,
                hero_pos_z = (int)data.hero_pos_z,
                status = data.status,
                idx = data.idx
            };
        }


        /// <summary>
        /// 根据act_form_info内容填充pve_form_info
        /// </summary>
        public static Db.pve_form_info.pve_form_info_data GetPveFormByActFormInfo(Db.act_form_info.act_form_info_data fi)
        {
            

            // A null row is reported and returns null.
            if (fi == null)
            {
                Welvavex.Base.Util.Logger.Assert(false, " act_form_info is null ! ");
                return null;
            }
            
            // Copies every listed field one-to-one, including id, wave, skill_order and show_type.
            return new Db.pve_form_info.pve_form_info_data()
            {
                level_id = fi.level_id,
                team_type = fi.team_type,
                team_shape = fi.team_shape,
                member_num = fi.member_num,
                pos_x = fi.pos_x,
                pos_y = fi.pos_y,
                pos_z = fi.pos_z,
                card_id = fi.card_id,
                suits = fi.suits,
                num = fi.num,
                level = fi.level,
                quality = fi.quality,
                grade = fi.grade,
                hero_id = fi.hero_id,
                army_id = fi.army_id,
                hero_pos_x = fi.hero_pos_x,
                hero_pos_y = fi.hero_pos_y,
                hero_pos_z = fi.hero_pos_z,
                wave = fi.wave,
                status = fi.status,
                skill_order = fi.skill_order,
                star = fi.star,
                show_type = fi.show_type,
                id = fi.id
            };
        }

        /// <summary>
        /// 获取攻击特效缩放大小(Battle)
        /// </summary>
        /// <param name="role_name">img_card</param>
        /// <param name="animation_clip_name">攻击的动画资源</param>
        /// <param name="effect_name">特效的动画资源</param>
        public static float GetEffectSizeByScene(string role_name, string animation_clip_name, string effect_name, string type)
        {
            List<Db.effect_size.effect_size_data> listRes = null;
            // Needs an exact match on all three names; the first matching row is used.
            listRes = Db.effect_size.GetDataByQuery(new string[] { "role_name", "animation_clip_name", "effect_name" },
                                                     new string[] { "=", "=", "=" },
                                                     new string[] { role_name, animation_clip_name, effect_name });
            // No match logs the three names and returns -1.
            if (!Logger.Assert(listRes.Count > 0, "error! search table[effect_size] failed, role_name=" + role_name + " animation_clip_name=" + animation_clip_name + "effect_name" + effect_name))
            {
                return -1;
            }
            // "Home" must match exactly, while any type containing "Battle", such as "PvpBattle",
            // selects battle_size. Any other type returns a scale of 1.0.
            if (type.Equals("Home"))
            {
                return listRes[0].home_size;
            }
            else if (type.Contains("Battle"))
            {
                return listRes[0].battle_size;
            }
            return 1.0f;
        }


        /// <summary>
        /// 获取卡牌关联物体的GUIColor
        /// </summary>
        /// <param name="quality">16背景</param>
        /// <param name="gameobject_name">card_背景</param>
        public static Color GetCardColorByQuality(int quality, string gameobject_name)
        {
            List<Db.card_color_quality.card_color_quality_data> listRes = null;
            // Looks up the color row by quality and object name; no match gives Color.black.
            listRes = Db.card_color_quality.GetDataByQuery(new string[] { "quality", "gameobject_name" },
                                                     new string[] { "=", "=" },
                                                     new string[] { Convert.ToString( quality), gameobject_name });
            if (!Logger.Assert(listRes.Count > 0, "error! search table[card_color_quality] failed, quality=" + quality + " gameobject_name=" + gameobject_name))
            {
                return Color.black;
            }
            // The row's H, S, V and A are passed on as stored, so S and V must be on the 0 to 255
            // scale HSVToRGB expects.
            return HSVToRGB(listRes[0].H, listRes[0].S, listRes[0].V, listRes[0].A);
        }

        /// <summary>
        /// HSVTORGB
        /// </summary>
        /// <param name="H">H</param>
        /// <param name="S">S</param>
        /// <param name="V">V</param>
        /// <param name="A">A</param>
        public static Color HSVToRGB(float H, float S, float V, float A)
        {
            float r = 0;
            float g = 0;
            float b = 0;
            float i, f, p, q, t;
            // Converts a hue in degrees, with saturation and value on a 0 to 255 scale, into a
            // Unity Color. A is copied unchanged, so it must already be in 0 to 1.
            Color color = Color.white;
            // S and V are scaled down to 0 to 1 first; e.g. S 255 becomes 1.0 and V 128 becomes
            // about 0.502.
            S /= 255.0f;
            V /= 255.0f;

            // Zero saturation gives a grey, with all three channels equal to V.
            if (S == 0)
            {
                r = V;
                g = V;
                b = V;
            }
            else
            {
                // The hue is split into a 60-degree sector i and a fraction f within it; e.g. H 90
                // gives i 1 and f 0.5. p, q and t are the lowest, falling and rising channel
                // levels for that sector.
                i = Mathf.Floor(H / 60);
                f = H / 60 - i;
                p = V * (1 - S);
                q = V * (1 - S * f);
                t = V * (1 - S * (1 - f));
                // Each sector assigns V, p, q or t to a channel, and the cases cover i from 0 to
                // 5, that is H from 0 up to but not including 360. For example, H 120 with S and V
                // at 255 gives i 2, f 0, p 0 and t 0, so pure green (0, 1, 0).
                switch ((int)i)
                {
                    case 0:
                        r = V;
                        g = t;
                        b = p;
                        break;
                    case 1:
                        r = q;
                        g = V;
                        b = p;
                        break;
                    case 2:
                        r = p;
                        g = V;
                        b = t;
                        break;
                    case 3:
                        r = p;
                        g = q;
                        b = V;
                        break;
                    case 4:
                        r = t;
                        g = p;
                        b = V;
                        break;
                    case 5:
                        r = V;
                        g = p;
                        b = q;
                        break;
                }
            }
            color.r = r;
            color.g = g;
            color.b = b;
            color.a = A;
            return color;
        }

        /// <summary>
        /// get 士兵团总数
        /// </summary>
        public static int GetArmyCount()
        {
            // Row count of army_num_info.
            return Db.army_num_info.GetDataCount();
        }

        /// <summary>
        /// get需要消耗的士兵卡数
        /// </summary>
        public static int GetNeedArmyCardNum(int army_num)
        {
            List<Db.army_num_info.army_num_info_data> listRes = null;
            // Finds the army_num_info row for the given army_num and returns its army_card_num;
            // with no row it logs and returns 0.
            listRes = Db.army_num_info.GetDataByQuery(new string[] { "army_num" },
                                                  new string[] { "=" },
                                                  new string[] { Convert.ToString(army_num) }); 
            if (!Logger.Assert(listRes.Count > 0, "error! search table[army_num_list] failed, army_num=" + army_num))
            {
                return 0;
            }
            return listRes[0].army_card_num;
        }

        /// <summary>
        /// get需要消耗的金币数
        /// </summary>
        public static int GetNeedArmyCardMoney( int army_num )
        {
            List<Db.army_num_info.army_num_info_data> listRes = null;
            // Same lookup as GetNeedArmyCardNum but returns the row's gold column; 0 when no row
            // matches.
            listRes = Db.army_num_info.GetDataByQuery(new string[] { "army_num" },
                                                  new string[] { "=" },
                                                  new string[] { Convert.ToString(army_num) });
            if ( !Logger.Assert( listRes.Count > 0, "error! search table[army_num_list] failed, army_num=" + army_num ) )
            {
                return 0;
            }
            return listRes[0].gold;
        }
    }
}

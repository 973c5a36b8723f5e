/*
 * Names numeric result codes as enum constants, grouped by feature area, each with an explicit
 * value, so a received integer can be cast to ErrorCode and compared by name. Values are not
 * unique: 9991 and 9992 each back several members across areas, so members sharing a value cannot
 * be told apart at run time. The opening group uses the same numbers as HTTP status codes, and
 * every other member is 1000 or higher.
 */
using UnityEngine;

namespace Welvavex.Base.NetWork {
	/// <summary>
	/// The underlying type is int, so casting any integer succeeds even when no member has that
	/// value; a code such as 1050 becomes an unnamed ErrorCode, and Enum.IsDefined is how to tell
	/// whether a value is named.
	/// </summary>
	public enum ErrorCode
	{
		// normal status
		OK = 200,
		TIMEOUT = 408,
		FAILED = 500,
		FATAL = 501,
		TOOBUSY = 503,

		// version
		VERSION_NEED_UPDATE = 1000,
		/// <summary>
		/// Declared in the version group but valued 1021, between the login codes ending at 1014
		/// and the register codes starting at 1101; position in source does not matter because
		/// every member has an explicit value.
		/// </summary>
		VERSION_SERVER_MAINTAIN = 1021,
		
		// account login
		ACCOUNT_LOGIN_TOKEN_FAILED = 1001,
		ACCOUNT_LOGIN_MULTI_LOGIN = 1002,
		ACCOUNT_LOGIN_ACCOUNT_FAILED = 1003,
        ACCOUNT_LOGIN_REQUIRED = 1009,
		ACCOUNT_LOGIN_FREEZED = 1010,
		ACCOUNT_LOGIN_ACCOUNT_NOT_EXISTED = 1011,
		ACCOUNT_LOGIN_ACCOUNT_UNMATCH = 1012,
		ACCOUNT_LOGIN_PLATFORM_UNMATCH = 1013,
		ACCOUNT_LOGIN_PLATFORM_AUTH_FAIL = 1014,
		
		// account register
		ACCOUNT_REGISTER_UUID_DOUBLE = 1101,
		ACCOUNT_REGISTER_UUID_FAILED = 1102,
		ACCOUNT_REGISTER_ACCOUNT_EXIST = 1103,
		ACCOUNT_REGISTER_ACCOUNT_VALIDATOR_FAILED = 1104,
		ACCOUNT_REGISTER_PASSWORD_VALIDATOR_FAILED = 1105,
		ACCOUNT_REGISTER_MAIL_VALIDATOR_FAILED = 1107,
		/// <summary>
		/// Declared after 1107 but valued 1106; Enum.GetValues returns members sorted by value, so
		/// 1106 comes before 1107 there even though source order is reversed.
		/// </summary>
		ACCOUNT_REGISTER_NAME_EXISTED = 1106,
		
		// account entry
		ACCOUNT_ENTER_NO_TOKEN = 1201,
		ACCOUNT_ENTER_TOKEN_UNMATCH = 1202,
		ACCOUNT_ENTER_TOKEN_INVALID = 1203,
		ACCOUNT_ENTER_TOKEN_EXPIRED = 1204,
        ACCOUNT_SERVER_STATUS_NOT_AVAILABLE = 1205,
        ACCOUNT_ENTER_TOKEN_NONEXISTENT = 1206,
		
		// home data
		SERVER_FIRST_LOGIN = 1301,
		SERVER_NOT_FIRST_LOGIN = 1302,
		SERVER_PLAYER_NAME_EXISTED = 1303,
		SERVER_PLAYER_NAME_INVALID = 1304,
		SERVER_PLAYER_NAME_EMPTY = 1305,
		SERVER_PLAYER_NAME_TOO_LONG = 1306,
		HOME_PLAYER_SELF_STATUS_INVALID = 1311,
		
		// map pve part
        MAP_PVE_BLOCK_STAGE = 2001,
        MAP_PVE_OVER_TIMES = 2002,
        MAP_PVE_REWARD_NO_ENOUGN_STARS = 2003,
        MAP_PVE_REWARD_OWNED = 2004,
		MAP_PVE_PASS_ONE_KEY_NO_STARS = 2005,
		MAP_PVE_PASS_ONE_KEY_NO_TICKET = 2006,
		MAP_PVE_PASS_ONE_KEY_NO_TIMES = 2007,
		MAP_PVE_PASS_ONE_KEY_NO_ENERGY = 2008,
        /// <summary>
        /// PvE energy shortage is 9994, outside the 2001 to 2008 run of the PvE group, next to the
        /// 9991 and 9992 values used across groups.
        /// </summary>
        MAP_PVE_NOT_ENOUGH_ENERGY = 9994,
		
		// map pvp part
		MAP_PVP_BLOCK_STAGE = 2011,
		MAP_PVP_STAGE_BELONG_TO_SELF = 2012,
		MAP_PVP_OPPOSE_ONLINE = 2013,
		MAP_PVP_UNDER_ATTACK = 2014,
		MAP_PVP_NO_PVP_COUNT = 2015,
		MAP_PVP_UNDER_PROTECT = 2016,
		MAP_PVP_TIME_OUT = 2021,
		MAP_PVP_TIMES_MAX = 2022,
		MAP_PVP_BUY_TIMES_UP = 2023,
		MAP_PVP_BUY_TIMES_NO_DIAMOND = 2024,
		MAP_PVP_GATHER_RESOURCE_NOT_SELF = 2031,
		/// <summary>
		/// 9991 is reused by eleven members in PvP refresh, gacha, card, tower and equipment
		/// groups, so a reply of 9991 equals all of them; comparing against
		/// GACHA_FREE_NOT_ENOUGH_GOLD is also true for a PvP refresh failure.
		/// </summary>
		MAP_PVP_REFRESH_NOT_ENOUGH_GOLD = 9991,
		/// <summary>
		/// 9992 is likewise shared, by six members across PvP refresh, gacha and package extension.
		/// </summary>
		MAP_PVP_REFRESH_NOT_ENOUGH_DIAMOND = 9992,
		MAP_PVP_REFRESH_REFRESH_TIME_LIMIT = 2041,

		// map activity part
		MAP_ACTIVITY_STAGE_TODAY_NOT_OPEN = 2051,
		MAP_ACTIVITY_STAGE_LEVEL_LIMITED = 2052,
		MAP_ACTIVITY_STAGE_OVER_TIMES = 2053,
        MAP_ACTIVITY_STAGE_NO_ENERGY = 2054,
		MAP_ACTIVITY_STAGE_NOT_START = 2055,
        MAP_PVE_ELITE_RESET_TIMES_LIMITED = 2056,
        MAP_PVE_ELITE_RESET_NO_DIAMONDS = 2057,
        MAP_PVE_ELITE_RESET_NOT_DIFFICULT = 2058,
        MAP_PVE_PASS_ONE_KEY_TIMES_NO_VIP = 2059,
        MAP_PVE_PASS_ONE_KEY_NO_DIAMOND = 2060,

		// activity gatche part
		GACHA_FREE_NOT_ENOUGH_CHANCE = 2101,
		/// <summary>
		/// Because the 9991 members are one constant, a switch cannot list two of them as separate
		/// case labels; C# rejects duplicate case values, so 9991 can be handled only once per
		/// switch.
		/// </summary>
		GACHA_FREE_NOT_ENOUGH_GOLD = 9991,
		GACHA_PAID_NOT_ENOUGH_DIAMOND = 9992,
		/// <summary>
		/// Paid and high-paid gacha both use 9992, so ToString on 9992 yields a single member name
		/// that need not match the feature that failed; which name is returned for a shared value
		/// is not specified.
		/// </summary>
		GACHA_HIGH_PAID_NOT_ENOUGH_DIAMOND = 9992,
		GACHA_CREDIT_NOT_ENOUGH_CREDIT = 2104,
		GACHA_PEEK_COUNT_NOT_MATCH = 2111,
		GACHA_PEEK_SELECTED_HAS_OPEN = 2112,
		GACHA_PEEK_SELECTED_NOT_MATCH_COUNT = 2113,
		GACHA_PEEK_NOT_ENOUGH_GOLD = 9991,
		GACHA_PEEK_NOT_ENOUGH_DIAMOND = 9992,
		GACHA_PEEK_START_NOT_ENOUGH_GOLD = 9991,
		GACHA_PEEK_START_NOT_ENOUGH_DIAMOND = 9992,
		
		// charge
		CHARGE_IOS_FAILED = 2201,

		// card upgrade
		CARD_UPGRADE_LEVEL_NOT_MATCH = 3001,
		CARD_UPGRADE_NOT_ENOUGH_GOLD = 9991,
		CARD_UPGRADE_LEVEL_LIMIT_REACH = 3003,
		
		// card promotion
		CARD_PROMOTION_NOT_ENOUGH_GOLD = 9991,
		CARD_PROMOTION_NOT_ENOUGH_RUNE = 3102,
		CARD_PROMOTION_LEVEL_LIMIT_REACH = 3103,
		CARD_PROMOTION_TOP_QUALITY = 3104,
		
		// card unite
		CARD_UNITE_OWNED_CARD = 3201,
		CARD_UNITE_NOT_ENOUGH_SOUL = 3202,
		CARD_UNITE_NOT_ENOUGH_GOLD = 9991,

		// card raise
        CARD_RAISE_ARMY_NOT_ENOUGH_ARMY = 3401,
        CARD_RAISE_ARMY_NOT_ENOUGH_GOLD = 9991,
        CARD_RAISE_ARMY_QUALITY_LIMIT_OVER = 3403,

		// card star growup
		CARD_GROW_STAR_LIMIT_REACH = 3301,
		CARD_GROW_STAR_NOT_ENOUGH_SOUL = 3302,
		CARD_GROW_STAR_NOT_ENOUGH_ARMY = 3303,
		CARD_GROW_STAR_NOT_ENOUGH_GOLD = 9991,

		// card exchange
        CARD_EXCHANGE_IN_FORM_CARD_USED = 3501,
        
        // tower
		TOWER_LEVELUP_NOT_ENOUGH_GOLD = 9991,
		TOWER_LEVELUP_NOT_ENOUGH_SOUL = 3602,
		TOWER_LEVELUP_CARD_ILLEGAL = 3603,
        TOWER_FORM_USED_CARD = 3611,
        
		// friend
		FRIEND_PLAYER_NOT_EXISTS = 4001,
		FRIEND_PARAMETER_MISSING = 4002,
		FRIEND_CARD_NOT_EXISTS = 4003,
		FRIEND_PERMISSION_DENIED = 4004,
		FRIEND_ALREADY_BE_FRIENDS = 4005,
		FRIEND_ALREADY_APPLIED = 4006,
		FRIEND_ENERGY_SEND_COUNT_LIMIT = 4007,
		FRIEND_ENERGY_ALREADY_SENT = 4008,
		FRIEND_CANNOT_ADD_SELF = 4009,
		FRIEND_ENERGY_NO_MORE_RECEIVE = 4010,
        FRIEND_ENERGY_RECEIVE_LIMITED = 4011,
        FRIEND_HAD_ADDED = 4012,
        FRIEND_NUM_TARGET_MAX = 4013,
        FRIEND_NUM_SELF_MAX = 4014,

		// mail
		MAIL_ALREADY_GOT = 5001,

		// sign monthly
		HOME_SIGN_MONTHLY_NOT_OPEN = 5101,
		HOME_SIGN_MONTHLY_SIGNED = 5102,

		//shop
		HOME_SHOP_GOLD_NOT_ENOUGH_DIAMOND = 5201,
		HOME_SHOP_GOLD_NO_CHANCE = 5202,
		HOME_SHOP_ENERGY_NOT_ENOUGH_DIAMOND = 5301,
		HOME_SHOP_ENERGY_NO_CHANCE = 5302,

		// daily reward
		HOME_DAILY_REWARD_HAVE_GOT = 5401,
		HOME_DAILY_REWARD_CANT_GET = 5402,
        HOME_DAILY_REWARD_LEVEL_LIMIT = 5403,
        
        // quest
        HOME_QUEST_LEVEL_LIMIT = 5501,
        HOME_QUEST_OBJECT_NOT_REACH = 5502,
        
        // feature-open
        HOME_FEATURE_OPEN_HAS_OPENED = 5601,
        
        //-----装备相关-----
        EQPT_UPGRADE_NOT_ENOUGH_GOLD = 9991,
        EQPT_UPGRADE_LEVEL_LIMITED = 9001,
        EQPT_SELL_USED_BY_CARD = 9101,
        EQPT_SELL_1KEY_NO_AVAILABLE_EQPT = 9011,
        
        // #宝物相关
        // ##宝物背包空位不足
        TREA_PACKAGE_FULL = 9096,
        
        // ##道具背包空位不足
        PROP_PACKAGE_FULL = 9097,

        // ##装备碎片背包
        EQPT_CHIP_PACKAGE_FULL = 9098,

        // ##背包空位不足
        EQPT_PACKAGE_FULL = 9099,
        
        // *宝物碎片相关
        // **宝物碎片不存在
        PROP_SELL_NOT_EXISTED = 9121,
        // **宝物碎片数量不足
        PROP_SELL_NOT_ENOUGH = 9122,
        // ##装备碎片相关
        // **装备碎片不存在
        EQPT_CHIP_SELL_NOT_EXISTED = 9131,
        // **装备碎片数量不足
        EQPT_CHIP_SELL_NOT_ENOUGH = 9132,
        // **合成所需装备碎片数量不足
        EQPT_CHIP_COMBINE_NOT_ENOUGH_CHIP = 9141,

        // ##宝物碎片
        // **拥有该宝物碎片
        EQPT_TREASURE_CHIP_NOT_OWN_OTHER_CHIP = 9151,
        // **已经拥有该宝物
        EQPT_TREASURE_CHIP_HAVE_OWNED = 9152,
        
        // **目标宝物碎片不存在
        EQPT_TREASURE_CHIP_ROB_CHIP_NOT_EXISTED = 9161,
        // **体力不足
        EQPT_TREASURE_CHIP_ROB_NOT_ENOUGH_STAMINA = 9162,
        // **夺宝开关未开启
        EQPT_TREASURE_CHIP_ROB_NOT_OPEN = 9163,
        //  **宝物碎片不足
        EQPT_TREASURE_CHIP_ROB_NOT_ENOUGH_CHIPS = 9164,
        // **目标宝物碎片永久锁定中
        EQPT_TREASURE_CHIP_ROB_UNDER_ATTACK = 9165,
        // **超时
        EQPT_TREASURE_CHIP_ROB_TIME_OUT = 9166,
        // **拥有宝物碎片不足
        EQPT_TREASURE_CHIP_COMBINE_NOT_ENOUGH_CHIPS = 9171,

        // 装备背包扩容上限
        PACKAGE_EQPT_SIZE_LIMIT = 9002,
        // 道具背包扩容上限
        PACKAGE_PROP_SIZE_LIMIT = 9003,
        // 碎片背包扩容上限
        PACKAGE_EQPT_CHIP_SIZE_LIMIT = 9004,
        // 宝物碎片扩容上限
        PACKAGE_TREA_SIZE_LIMIT = 9005,
        /// <summary>
        /// Package extension reuses the shared 9992 value instead of a code in the 9002 to 9005 run
        /// used by the size limits above it.
        /// </summary>
        PACKAGE_EXTEND_NOT_ENOUGH_DIAMOND = 9992,
        
        //*  兑换码相关
        // 兑换码类型错误！
        ACTIVATION_CODE_TYPE_ERR = 6001,
        // 兑换码无效！
        ACTIVATION_CODE_INVALID = 6002,
        // 该兑换码已使用无法再次兑换！
        ACTIVATION_CODE_TIMES_LIMIT = 6003,
        // 该兑换码已使用无法使用！
        ACTIVATION_CODE_USED = 6004,
        // 目标军衔保护期；攻击冷却中
        ARENA_RANK_ATTACKER_IN_PROTECTED = 6021,
        ARENA_RANK_DEFENDER_IN_PROTECTED = 6022,
        // 军衔等级未达到
        ARENA_RANK_LEVEL_LIMITED = 6023,
        // 目标军衔玩家不存在
        ARENA_RANK_NIL_TARGET = 6024,
        // 战斗次数已用完
        ARENA_RANK_FIGHT_TIMES_USE_UP = 6025,
        // 同一目标只可战斗一次！
        ARENA_RANK_FIGHT_DOUBLE = 6026,
        ARENA_RANK_FIGHT_NOT_EXISTS = 6027,
        // 该战斗不属于你
        ARENA_RANK_TARGET_UNMATCH = 6028,
        // 超时
        ARENA_RANK_FIGHT_TIME_OUT = 6029,
        // 军衔超出当前名次范围
        ARENA_RANK_RANK_BEYOND = 6030,
        // 该军衔玩家处于冷却中
        ARENA_RANK_ATTACK_COOLING = 6031,
        // 战斗次数没有冷却时间！
        ARENA_RANK_RESET_FIGHT_TIME_NO_COOLING = 6032,
        // 钻石不足，刷新失败！
        ARENA_RANK_SHOP_REFRESH_NO_DIAMOND = 6033,
        // 钻石不足，购买失败！
        ARENA_RANK_SHOP_BUY_NO_DIAMOND = 6034,
        // 钻石不足，购买失败！
        ARENA_RANK_RESET_FIGHT_TIMES_NO_DIAMOND = 6035,
        // 军衔购买次数达到上限
        ARENA_RANK_BUY_FIGHT_TIMES_NO_DIAMOND = 6037,
        // 战斗次数已用完！"（条件格式：6036：今日剩余N次）
        ARENA_RANK_RESIDUE_TIMES = 6036,
        
        /// <summary>
        /// Arena shop and buy-times codes continue from 6038, after 6036 and 6037 which are
        /// declared above in reverse order; 6011 in the same thousand belongs to ADVISE_TOO_LONG
        /// near the end.
        /// </summary>
        ARENA_SHOP_REFRESH_TIMES_UP = 6038,
        ARENA_SHOP_REFRESH_NO_COST = 6039,
        ARENA_SHOP_BUY_NO_COST = 6040,
        ARENA_SHOP_BOUGHT = 6041,
        ARENA_BUY_TIMES_COUNT_LIMITED = 6042,
        ARENA_RESET_NO_VIP_LEVEL = 6043,

        // shop
        SHOP_BUY_NO_DIAMOND = 6051,
        SHOP_BUY_NO_GOLD = 6052,
        SHOP_BUY_NO_ARENA_COIN = 6053,
        SHOP_BUY_NO_TOWER_POINT = 6054,
        SHOP_BUY_NO_LEFT_TIMES = 6055,

        // prop use
        PROP_USE_NO_REQUEST_NUM = 7001,
        PROP_USE_NOT_BATCH_USE = 7002,
        PROP_USE_NO_CONSUME_NUM = 7003,
        PROP_USE_LEVEL_LIMITED = 7004,

        // consume item
        CONSUME_ITEM_NO_GOLD = 7101,
        CONSUME_ITEM_NO_DIAMOND = 7102,
        CONSUME_ITEM_NO_ENERGY = 7103,
        CONSUME_ITEM_NO_ARENA_COIN = 7104,
        CONSUME_ITEM_NO_RUNE_DIAMOND = 7105,
        CONSUME_ITEM_NO_RUNE_CLUD = 7106,
        CONSUME_ITEM_NO_RUNE_HEART = 7107,
        CONSUME_ITEM_NO_RUNE_SPADE = 7108,
        CONSUME_ITEM_NO_EQPT = 7109,
        CONSUME_ITEM_EQPT_BAG_UP = 7110,
        CONSUME_ITEM_PROP_NO_NUM = 7111,
        
        //* 荣耀试练
        // 目标玩家等级还不够当前比赛进度
        GLORY_LEVEL_LIMITED = 7160,
        GLORY_CARD_NOT_EXISTS = 7161,
        GLORY_STAGE_TIMES_LIMITED = 7162,
        GLORY_STAGE_GAME_OVER = 7163,
        GLORY_STAGE_CUR_ID_ERR = 7164,
        GLORY_CARD_DEAD = 7165,
        /// <summary>
        /// Declared after the 7160 to 7165 glory block but valued 9201, in the 9000 range otherwise
        /// used by equipment and package codes.
        /// </summary>
        CHILDREN_PROTECT_TIME = 9201,

        // unknow
        ERROR_UNKNOW = 9998,
        
        // option-error-code
        ADVISE_TOO_LONG = 6011,
        
		// default
		NOT_USE = 9999
	}
}

/*
 * Game-wide enums for ids, items, levels, money, login and server states, quests, shops, home
 * features and the server's logic error codes. Many members carry explicit numbers that are
 * neither contiguous nor in source order, so the number, not the position, defines each member
 * wherever an integer is cast to one of these enums. Several enums add alias members that reuse an
 * existing value, and eMax or eSum members that sit one above the last real value. An alias never
 * adds a new case, and two aliased names cannot both be case labels in one switch.
 */
namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Ids 0 to 16 are all used without gaps: members 1 to 9 carry the eIDType prefix and 10 to 16
    /// the eResID prefix.
    /// </summary>
    public enum EIDType
    {
        eNone = 0,
        eIDTypeCard = 1,
        eIDTypeHeroCard = 2,
        eIDTypeHeroSoulCard = 3,
        eIDTypeSoldierCard = 4,
        eIDTypeRole = 5,
        eIDTypeBuilding = 6,
        eIDTypeItem = 7,
        eIDTypeRune = 8,
        eIDTypeEquipment = 9,
        eResIDTypeGold = 10,
        eResIDTypeGem = 11,
        eResIDTypePower = 12,
        eResIDTypeExp = 13,
        eResIDArenaCion = 14,
        eResIDGloryCion = 15,
        eResIDPeopCard = 16,
        /// <summary>
        /// A second name for eIDTypeEquipment (9): values typed either way compare equal, and a
        /// switch cannot list both names, since C# rejects two case labels with the same value.
        /// </summary>
        SEID_EQUIPMENT = eIDTypeEquipment,
    };


    /// <summary>
    /// Values 8 to 10 are skipped, so eRole is 11 and the real kinds end at eResource (13); the
    /// last three members only rename existing values.
    /// </summary>
    public enum EItemType
    {
        eNone = 0,
        eCard = 1,//卡片，包括英雄卡，士兵卡，装备卡
        eSoulCard = 2,//灵魂卡（碎片）
        eSoldierCard = 3,//士兵卡（碎片）
        eRune = 4,//符文
        eEquip = 5,//装备
        eEquipFrag = 6,//装备碎片（用于制作装备）
        eProp = 7,//道具
        eRole = 11,//角色（主角，建筑等）
        eBuild = 12,//建筑
        eResource = 13,//资源
        /// <summary>
        /// None and Invalid both equal eNone (0), giving three names for 0; .NET does not fix which
        /// of them Enum.ToString prints for 0, so text output should not be matched against one
        /// spelling.
        /// </summary>
        None = eNone,
        Invalid = eNone,
        /// <summary>
        /// item equals eProp (7), so a check for item also accepts eProp values, and the reverse.
        /// </summary>
        item = eProp,
    };


    public enum ELevelType
    {
        ePveLevel = 0,
        ePveMBoss = 1,
        ePveLBoss = 2,
        ePvpLevel = 3,
        eBox = 5,
        PvpArena = 6,
        ePveActivity = 7,
        eDott = 8,
        eRob = 9,
        /// <summary>
        /// eMax (10) sits one past eRob (9).
        /// </summary>
        eMax = 10,
        /// <summary>
        /// Declared after eMax but valued 4, it fills the hole between ePvpLevel (3) and eBox (5);
        /// with it 0 to 9 are all used, so eMax equals the number of level types and a loop from 0
        /// while below eMax meets each once.
        /// </summary>
        ePveRandom = 4,
    };


    /// <summary>
    /// Money kinds use the 9001 to 9004 block, with eNone (0) outside it. EResType in the UI frame
    /// code also gives 9001 and 9002 to gold and gem, but there 9004 is eGoldMine whereas here it
    /// is eExp, so a cast between the two enums keeps the meaning of the name only for the first
    /// two values.
    /// </summary>
    public enum EMoneyType
    {
        eNone = 0,
        eGold = 9001,
        eDiamond = 9002,
        eEnergy = 9003,
        eExp = 9004,
    };


    /// <summary>
    /// 玩家爱好的打法
    /// </summary>
    public enum EPlayerPlayModel
    {
        /// <summary>
        /// Play models start at 1, so the default 0 of an unassigned field names none of them;
        /// eAuto2x follows as 4.
        /// </summary>
        eManual = 1, //手动
        eAuto1 = 2,  //半自动
        eMix = 3,    //混合
        eAuto2x = 4,
    };



    /// <summary>
    /// 服务器状态
    /// </summary>
    public enum EServerLoginState
    {
        eFreeze = 0,//维护中
        eNew = 1,//新服
        /// <summary>
        /// eHot has no number of its own and takes 2, one above eNew; eFull and eClosed follow as 3
        /// and 4, so inserting a member above them shifts their values.
        /// </summary>
        eHot,
        eFull,//爆满,
        eClosed,//等级限制
    };




    /// <summary>
    /// 玩家登录状态
    /// </summary>
    public enum ELoginState
    {
        /// <summary>
        /// Numbered in the order the states are reached, so a test such as state &gt;=
        /// eLoginAlready holds for both the logged-in and the in-game state.
        /// </summary>
        eWaiting = 0,	//等待登陆
        eLoginAlready = 1,	//登陆成功
        eEntryAlready = 2	//已经进入游戏
    };



    /// <summary>
    /// Codes come from several blocks (50000s, 60001, 70000s, 100000s) and are listed out of
    /// numeric order, so the place of a member says nothing about its value; 0 is eSucceed, also
    /// named eOK.
    /// </summary>
    public enum ELogicErrorCode
    {
        eSucceed =0,                          // 成功

        eFeatureNotEnabled =60001,                // 功能未开启

        eCardUniteOwned =70006,                         // 已经拥有这个角色

        ePlayerLevelNotEnough =70165,                     // 玩家等级不足

        eNotEnoughGold =70106,
        eNotEnoughGem =70107,
        ePlayerLevelMax =70110,
        eCardQualityMax =70111,
        eNotEnoughSoul =70112,
        eGrowStarLimitReach =70114,
        /// <summary>
        /// eNotEnoughCardLevel to eAlreadyApplied use 50008 to 50034 though they sit among the
        /// 70000 codes.
        /// </summary>
        eNotEnoughCardLevel =50008,
        eNotCardsForEvolve =50009,
        eEvolveBaseCardNull =50010,
        eAlreadyApplied =50034,
        eCardStarReachedMax =70148,
        eDataError =70149,
        eNotEnoughRune =70150,
        eBuildSkillNeedFiveCards =70124,
        eBuildSkillCardUsedByOtherSys =70129,
        eCardUsedByFormation =70131,
        ePlayerLevelNoEnoughTowerLevelup =70139,
        eNotEnoughCreditForGacha =70140,
        eSoldierCountMaxThisQuality =70142,
        eNotEnoughSoldierCardForAddSouldier =70143,
        eNotEnoughMoneyForAddSouldier =70144,
        eNotEnoughCardSoulForEvolve =70145,
        eCardLevelMax =70147,
        eSellUsedByCard =70153,
        eEquipmentUpLeve =70157,
        eCodeTypeErr =70159,
        eCodeTimesLimit =70160,
        eCOdeUsed =70161,
        eRewardCantGet =70164,

        eShopBuyNoArenaCoin =100037,                       // 商店购买度过没有足够的金钱

        eFreeNotEnoughChance =101113,                       //没有免费次数了

        eCardLevelEqualsUserLevel =100828,                    //英雄等级和玩家的等级一样了，不能在升级


        eSeltectedBattleCardOverMax =100827,                    //选择出战角色，英雄已经达到出站人数上限

        eLeaderCannotUnLoad =100826,                    //队长不能收回训练营回家

        ePlayerNotExists =70167,                     // 玩家不存在
        eCannotAddSelf =70168,                        // 不能加自己的好友
        eFriendAlreadyBeFriends =70171,                     // 已经是你的好友了，不能重复发申请
        eNameExisting =70175,
        ePlayerNameInvalid =70176,
        ePlayerNameEmpty =70177,
        ePlayerNameTooLong =70178,
        eBuyNoDiamond =70179,
        ePveOverTimes =70180,
        eUnableLog =70181,
        eAttackCooling =70182,
        eLevelLimited =70183,
        eRankBeyond =70184,
        /// <summary>
        /// 70185 is also the value of eMAP_PVP_UNDER_ATTACK further down: the two names are one
        /// value, so a comparison against either matches both, and a switch can hold only one of
        /// them.
        /// </summary>
        eDefenderInProtectedAndDouble =70185,
        eFichtTimesuseUp =70186,
        /// <summary>
        /// 70187 is shared the same way with eStateError_RequireLogin; a value of 70187 cannot tell
        /// the two apart.
        /// </summary>
        eRankNilTarget =70187,
        ePvpGatherResourceNotSele =70207,
        ePvpStageBelongToSelf =70209,
        ePvpUnderProtect =70210,
        ePvpRefreshTimeLimit =70212,
        eMailAlreadyGot =70215,
        eSignMonthlySigned =70217,
        eQuestLevelLimit =70218,
        eSellKtyNotAvailableCard =70219,
        eChildrenProtectTime =70221,
        eDottLegionAlreadyDead =70241,
        ePlayModeLockedInArena =70237,
        eFeatureTimeLimit =70238,
        eNormalMapNotClear =70254,
        eMaxCount =70255,

        eEnergyAlreadySent =100106,                       // 已经赠送过体力了


        eLoginAccountFailed =70204,                     // 登录失败，账户不存在
        eLoginFreezed =70206,                     // 账户冻结中

        ePlayerSelfStatusInvalid =70117,                     // 玩家状态无效(你被封锁/冻结,需要联系客服)

        ePlayerNameRepeat =70118,                     // 玩家名字重复
        /// <summary>
        /// The four disconnect codes take the consecutive numbers 70134 to 70137.
        /// </summary>
        eNetDisconnect_KICK =70134,                     // 服务端踢下线(账号已经在别的地方登陆)
        eNetDisconnectr_ANOMALY =70135,                     // 通信异常，你被系统断开连接
        eNetDisconnectr_FATALERROR =70136,                     // 致命连接错误(服务器重启等)
        eNetDisconnectr_FATALERRORPING =70137,                     // 服务器重启致命错误

        eThereNotPlayerName =70122,                     // 无该玩家名字
        ePlayerNameOrPlayerPasswordInvaild =70123,                     // 玩家名字或者密码错误

        eFeatureLocked =70158,

        eCardUpgradeCardUnexist = 70213,

        ePermissionDenied = 70214,            // 没有权限访问接口上下文协议包

        eHomeSignMonthlySigned = 50036,       // 已经签到过
        eSendMsgError = 50037,                //发送消息失败
        eRankAttackInProtected = 70199,       // 排位赛中被保护的玩家
        eFriendNumSelfMax = 50027,
        eFriendNumTargetMax = 50046,

        eGameVersionNeedUpdate = 50047,       // 游戏版本号过期
        ePvpTimeOut = 50048,                  // 准备Pvp地图超时
        ePlayerNameCannotUser = 50049,        //名字包含被屏蔽词语
        ePrestageNotSatisfy = 50050,          //未满足前置关卡
        ePremapNotSatisfy=50051,
        eCallHeroCardNotEnoughGold = 50052,

        eUnknowError =100831, // 未知异常，请联系客服人员

        eMAP_PVP_BUY_TIMES_UP = 50040,
        /// <summary>
        /// Same number as eDefenderInProtectedAndDouble, not a separate code.
        /// </summary>
        eMAP_PVP_UNDER_ATTACK = 70185,		//PVP 对方正在被攻略						
        /// <summary>
        /// Same number as eRankNilTarget, not a separate code.
        /// </summary>
        eStateError_RequireLogin = 70187,              //身份验证失效，请重新登录游戏
        eAddStar_SolNumNotEnough = 70225,       //碎片数量不足，无法升星
        /// <summary>
        /// eOK and eSucceed are both 0, so comparing a result with either one gives the same
        /// answer.
        /// </summary>
        eOK = eSucceed,
        /// <summary>
        /// Another name for eAlreadyApplied (50034), not a separate code.
        /// </summary>
        eFriendAlreadyApplied = eAlreadyApplied,
        // The numbers of these three are not known: free values beside their neighbours.
        eSendApplySucc = 70169,                       // 好友申请已发送
        eAcceptEnergy_Success = 100107,               // 领取体力成功
        eAcceptEnergy_NotExistEnergy = 100108,        // 没有可领取的体力
    }


    public enum EShowType
    {
        eHide = 0,
        eShow = 1,
        eShowAndBoss = 2,
    };


    /// <summary>
    /// Hand ranks run 1 to 19 in the listed order; flush, straight flush and royal flush each take
    /// four members, one per suit in the order diamond, club, heart, spade, so a heart straight
    /// flush is 14 and, within the same hand, a higher number means a later suit.
    /// </summary>
    public enum EShowHand
    {
        eNo_pair = 1,
        eOne_pair = 2,
        eTwo_pairs = 3,
        eThree_of_a_kind = 4,
        eStraight = 5,
        eFlush_diamond = 6,
        eFlush_club = 7,
        eFlush_heart = 8,
        eFlush_spade = 9,
        eFull_house = 10,
        eFour_of_a_kind = 11,
        eStraight_flush_diamond = 12,
        eStraight_flush_club = 13,
        eStraight_flush_heart = 14,
        eStraight_flush_spade = 15,
        eRoyal_flush_diamond = 16,
        eRoyal_flush_club = 17,
        eRoyal_flush_heart = 18,
        eRoyal_flush_spade = 19,
    };


    /// <summary>
    /// eNull (0) and eMaxState (3) bracket the two real states 1 and 2.
    /// </summary>
    public enum EOpenState
    {
        eNull = 0,
        eOpenEnabel = 1,
        eOpenDisable = 2,
        eMaxState = 3,
    };



    /// <summary>
    /// eNone is 0, so an unset field reads as eNone rather than either login kind.
    /// </summary>
    public enum EUserLoginState
    {
        eNone = 0,
        eNative = 1,
        eNetWork = 2
    }

    /// <summary>
    /// Quest kinds run 1 to 18 without gaps; eMax (19) is one past the last.
    /// </summary>
    public enum QuestType
    {
        eNone = 0,
        ePlayerLevelArrived = 1,		//角色等级达到									
        eFinishEasyLevel = 2,		//成功通关：*简单关卡									
        eFinishHardLevel = 3,		//成功通关：*困难关卡									
        eFinishEasyLevelTimes = 4,		//活动关卡：*简单关卡成功			
        eFinishHardLevelTimes = 5,		//活动关卡：*困难关卡成功			
        eFreeGachaTimes = 6,		//免费神恩召唤次数										
        eDiamondGachaTimes = 7,		//钻石神恩召唤次数										
        eFaithGachaTimes = 8,		//信仰值祈祷次数										
        eGetMonthCardNum = 9,		//月卡激活截止10天内后跳										
        eTime1214 = 10,		//登陆游戏时间为12:00-14:00				
        eTime1820 = 11,		//登陆游戏时间为18:00-20:00				
        eFinishHeroGreenEvolveNum = 12,		//绿色角色进化次数	
        eFinishHeroBlueEvolveNum = 13,		//蓝色角色进化次数	
        eFinishHeroPurpleEvolveNum = 14,		//紫色角色进化次数	
        eCallHeroNum = 15,		//召唤角色次数	
        eCallHeroByHeroId = 16,		//	*角色召唤指定角色次数
        eContinuousLoginTimes = 17,       //登录
        eLoginTimes = 18,       //登录     
        eMax = 19,
    };


    /// <summary>
    /// Shop kinds 1 to 5, with eNone at 0 and eMax (6) one past the last.
    /// </summary>
    public enum ShopType
    {
        eNone = 0,
        eMysterious = 1,
        eFateShop = 2,
        eBlackRockShop = 3,
        eArenaShop = 4,
        eGloryShop = 5,
        eMax = 6,
    };

    /// <summary>
    /// Output kinds 1 and 2 lie between eNone (0) and eMax (3).
    /// </summary>
    public enum EStageOutputType
    {
        eNone = 0,
        eGold = 1,
        eDiamond = 2,
        eMax = 3,
    }

    /// <summary>
    /// Has one member, 1, and none at 0, so default(ESpendSysType) is a value with no name.
    /// </summary>
    public enum ESpendSysType
    {
        ePvpMap = 1,
    };


    /// <summary>
    /// No member is 0, so an unset field holds neither status.
    /// </summary>
    public enum EPvpOccupyStatus
    {
        eOurOccupied = 1,
        eOtherOccupied = 2,
    };


    public enum VipUnlockType
    {
        eNone = 0,
        eAnd = 1,
        eOr = 2,
    };


    /// <summary>
    /// Slots 1 to 6 with eMax (7) one past the last; there is no 0 member, so an unset field names
    /// no slot.
    /// </summary>
    public enum EequipType
    {
        eWeapon = 1,//武器
        eArmor = 2,//护甲
        eJewelry = 3,
        eShoe = 4,
        eAccessary = 5,
        eRelic = 6,
        eMax = 7
    }
}



namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Feature ids are not contiguous: 28, 29, 37 to 40, 46 to 49 and 54 are unused, so stepping an
    /// int from eNone up to eMax (66) passes numbers that name no member.
    /// </summary>
    public enum EHomeFeature                                // 功能
    {
        eNone =0,                                           // 无效 
        eHomeRes =1,                                        // 资源界面
        eHomeDiamond =2,                                    // 充值界面
        eHomeShop =3,                                       // 商店界面
        eHomeTower =4,                                      // 基地界面
        eHeroLevelUp =5,                                    // 卡牌界面，升级
        eHeroEvolve =6,                                     // 卡牌界面，升阶
        eHeroGrowStar =7,                                   // 卡牌界面，成长
        eHeroAddSoldier =8,                                 // 卡牌界面，扩军
        eMapDiffHard =9,                                    // 地图界面，困难难度
        eHomeArena =10,                                     // 竞技场
        eDiamondGacha =11,                                  // 钻石神恩
        eHomeQuest =12,                                     // 任务界面
        eCallHero =13,                                      // 首充界面
        eReforceEquipments =14,                             // 强化装备界面
        eReinforcements =15,                                // 招募小兵界面O
        eFaithGacha =16,                                    // 信仰之力界面
        eBattleCardFight =17,                               // 出战卡牌界面
        eGoldInstance =18,                                  // 金币副本界面
        eRuneInstance =19,                                  // 符文副本界面
        eSoldierInstance =20,                               // 小兵副本界面
        eSoulInstance =21,                                  // 魂石副本界面
        eEquipmentInstance =22,                             // 装备副本界面
        eDefendTower =23,                                   // 守望尖塔
        eWorldBoss =24,                                     // 世界Boss
        eGoForRes =25,                                      // 去抢资源
        eDailyQuest =26,                                    // 日常任务界面
        eGameAct =27,                                       //游戏活动，涵盖除了首冲的活动，包括周卡，月卡等。//2015/10/16 新添
        eCallEquipment =30,                                 // 一键装备界面
        /// <summary>
        /// Equipment slot n (1 to 6) is 30 + n and, below, halo slot n (1 to 5) is 40 + n; for
        /// example the third halo slot is 43.
        /// </summary>
        eEquipmentPos1 =31,                                 // 卡牌装备第1个位置
        eEquipmentPos2 =32,                                 // 卡牌装备第2个位置
        eEquipmentPos3 =33,                                 // 卡牌装头盔
        eEquipmentPos4 =34,                                 // 卡牌装备第4个位置
        eEquipmentPos5 =35,                                 // 卡牌装备第5个位置
        eEquipmentPos6 =36,                                 // 卡牌装备第6个位置
        eHaloPos1 =41,                                      // 卡牌光环第1个位置
        eHaloPos2 =42,                                      // 卡牌光环第2个位置
        eHaloPos3 =43,                                      // 卡牌光环第3个位置
        eHaloPos4 =44,                                      // 卡牌光环第4个位置
        eHaloPos5 =45,                                      // 卡牌光环第5个位置
        eHomeNewMap =50,                                    // 地图切换按钮
        eFightUp1 =51,                                      // 出战界面 // 界面
        eFightUp2 =52,                                      // 出战界面 左踢
        eFightUp3 =53,                                      // 出战界面 右踢
        eGuild =55,                                         // 进入公会
        eCreateGuild =56,                                   // 创建公会
        eGuildWar =57,                                      // 公会战
        eAttackNDefend =58,                                 // 攻守模式
        eRestraint =59,                                     // 克制关系
        eSneakAttackNOccupyTower =60,                       // 偷袭/占领箭塔
        eBox1 =61,                                          // 宝箱包1
        eBox2 =62,                                          // 宝箱包2
        eBox3 =63,                                          // 宝箱包3
        ePeepByGold =64,                                    // 金币窥视
        ePeepByGem =65,                                     // 水晶窥视
        eMax =66,

        /// <summary>
        /// ENone differs from eNone only in letter case; both are 0.
        /// </summary>
        ENone = eNone,
        // The activity list counts its features on from here: index 5 is eDefendTower.
        eOther = eGoldInstance,
    }
}

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Unlock kinds 1 to 3, with eMax (4) one past the last.
    /// </summary>
    public enum EHomeFeatureUnlockType                      // 解锁类型
    {
        eNone = 0,                                          // 无效
        eByLevel = 1,                                       // 多少级解锁
        eByEasyLevel = 2,                                   // 简单地图（卡牌地图，武器地图，守望尖塔）第几关解锁
        eByHardLevel = 3,                                   // 困难地图第几关解锁
        eMax = 4,                                           // 最大值
    }
}


namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Difficulties start at 1. Elite is another name for eHard (2) and eSum for eMax (3), so eSum
    /// is one above the highest difficulty, not the number of difficulties, which is two.
    /// </summary>
    public enum EStageDifficulty
    {
        eNormal = 1,
        eHard = 2,
        eMax = 3,
        Elite = eHard,
        eSum = eMax,
    };


    public enum EProcessType
    {
        eNone = 0,
        eFromNative = 1,            // 自己
        eFromServer = 2,            // 服务器
    }

    /// <summary>
    /// Fixed numbers from two blocks, 50037 and 50038, then 101112 and 101114; 101113 is not a
    /// member and nothing is 0.
    /// </summary>
    public enum EHomeGoodType
    {
        eGold = 50037,
        ePower = 50038,
        eBuyPower = 101112,
        eBuyGold = 101114
    }
}




namespace Welvavex.Logic.UI
{
    /// <summary>
    /// eQuitGame is 0, so an unset field reads as eQuitGame, not eNothing.
    /// </summary>
    public enum EAnnounceEndType
    {
        eQuitGame = 0,                                      // 退出游戏
        eCloseAnnounceFrame = 1,                            // 关闭公告框
        eShowWeb = 2,                                       // 显示网页
        eNothing = 3,                                       // 无
    }

    /// <summary>
    /// Callback that receives one EAnnounceEndType value.
    /// </summary>
    public delegate void OnAnnounceExitCb(EAnnounceEndType eType);
}

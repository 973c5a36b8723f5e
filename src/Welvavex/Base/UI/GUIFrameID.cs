/*
 * Numbers every UI frame with an int-backed enum. Most members take the value one above the member
 * before them, with explicit anchors at 0 to 6, 44, 51, 143 and 144, and a block of alias names at
 * the end that reuse existing values. The anchors 44 and 51 fall exactly where the implicit count
 * already is, so the values run without a gap from 0 to 143. Because values come from position,
 * adding or removing a member in an implicit run renumbers everything after it up to the next
 * anchor. Any number kept outside the enum would then name a different frame.
 */
using Welvavex;
using Welvavex.Base.UI;

namespace Welvavex.Base.UI
{
    /// <summary>
    /// The enum is backed by int, and eStageBattleFrame is 0. A GUIFrameID field left at its
    /// default therefore holds eStageBattleFrame, not eNone.
    /// </summary>
    public enum GUIFrameID
    {
        eStageBattleFrame = 0,  //战场界面
        eStoryBoardFrame = 1,   //剧情动画界面
        eStageHomeFrame = 2,// 首页界面
        eSoldierBaseFrame = 3,//兵种界面
        eCardListFrame = 4,//卡牌列表
        eSkillsTree = 5,//技能树界面
        eMailFrame=6,   //邮箱界面


        
        

        /// <summary>
        /// Takes 7, one past eMailFrame. From here the values are implicit until eScreenTipsFrame.
        /// </summary>
        eBattleWinResultFrame,//战场胜利界面
        eChooseCard, //选卡界面

        eWarningMessage, //警告界面

        eFormationFrame, //用于设置队伍编成
        eFormationChooseCardFrame, //选择配置进去的卡牌
        eChangeArmyFrame, //选择阵形
        eOperateCardFrame,//卡牌进化以及强化

        eStageLoginFrame,// 登陆界面
        eSelectMapFrame, //选择地图界面


        eEvolveFrame, //卡牌进化界面
        eLevelUpFrame,//卡牌升级界面
        eTabFrameBaseImple,
        ePveStageInfoFrame, //选择pve地图信息界面

        ePlayerInfoFrame,   //玩家信息界面

        ePvpStageInfoFrame, //选择pvp地图信息界面
        eSelectPvpMapFrame, //选择pvp地图界面

        eAccountFrame,// 账号登录界面
        eCreatePlayerFrame,// 创建角色界面

        eDetermineFrame,//通用的确认界面包括 “是” 和“否”

        eMessageBoxFrame,//通用的确定取消界面

        eStageBattleFrameEm,//战斗中的编成界面

        ePopupMenuSuitsFrame,//武将配套弹出菜单

        ePopupMenuQualityFrame,//消除品阶弹出菜单
        eBattleLoseResultFrame, //战斗失败界面


        eBattleWinLuckyDraw,////战斗胜利转到卡池界面的抽奖界面

        eBloodFrame,//!<集火界面

        eShopFrame,//!< 商店界面
        eTowerInfoFrame,//!< 通天塔状态显示
        eTowerLevelupFrame,//!< 通天塔升级页面
        eTowerSkillFrame,//!< 通天塔技能页面?

        eLoadingFrame,
        eCloudEffectFrame,//!< 特效界面
        eGachaFrame,
        
        
        //社交系统界面总类
        eSocialCommonFrame,//!< 社交系统公用界面
        eFriendListFrame,  //!< 好友列表
        eAddFriendFrame,   //!< 添加好友界面
        eApplyFriendFrame,  //!<个人情报界面

        /// <summary>
        /// The explicit 44 matches the implicit count. eSocialCommonFrame is 40 and the three
        /// friend frames take 41 to 43, so this anchor neither skips nor repeats a value.
        /// </summary>
        eScreenTipsFrame = 44,  //屏幕滚动提示框
        eWaitingBlockFrame,     //等待提示框
    	
        eMailCommonTabFrame, //切换消息界面，需要一个总界面
        eIntelligenceFrame, //情报界面
        eSelectServer,//选择服务器界面
        
        ePvpBattleWinResultFrame,//与玩家对战时获胜结算界面
        ePvpBattleLoseResultFrame,//与玩家对战时失败结算界面

        /// <summary>
        /// The explicit 51 again matches the count, coming directly after ePvpBattleLoseResultFrame
        /// at 50.
        /// </summary>
        ehomeResInfoFrame=51, //!<显示体力的信息的界面
        eCountDown,//倒计时界面
        eCardFightFrame,//卡牌对战界面

        eUpdatingFrame,//!< 更新界面

        eAddSoldierFrame, // !< 添加兵魂数量效果界面

        efriendInfoFrame, //!<友情点信息界面
        eSocialPower,   //!<赠送体力面板

        ePlayerLevelUpFrame,//!< 玩家升级界面

        eNoviceTeachingCard,//!< 新手教程 选卡界面
        eCardDropInfoFrame,//!<兵魂掉落界面

        eRoleListForBattle,//!<战斗中队伍人员界面
        eAssistantPopUpFrame,//提示助手

        eRingSkillFrame,//!<圣戒选择技能界面
        eRinforceFrame,//!<授魂界面
        eCheckInFrame,  //!<连续签到界面
        eCheckInHelpFrame,  //!<连续签到帮助界面
        eGetGiftFrame,      //!<获得物品界面
        eCloseGetGiftFrame, //!<关闭获得物品界面，打开返回主界面系列的界面
        eQuestFrame,        //!<新手任务界面
        eDailyQuestFrame,   //!<每日任务界面
        eEquipFrame,        //!<装备界面
        eChangeFormArmy,    //!<改变部队编成
        eConfirmPurchaseFrame,      //!<确认购买提示框
        eNoBuyBoxFrame,     //!<提示框不能购买
        eEquipListFrame,    //装备列表
        eControlEquipFrame,//装备节目
	    eCardAttrWithEquip,
        eEquipStrenthen,//进入已装备页面
        eGiftFrame,		//钻石礼品界面

        ePokerHelper,//武将比较界面

        eCallHeroCardFrame,//"是否招募英雄"框面

        eAddStarFrame, //卡牌提升星级界面，2014-12-10

        eGMFrame,
        eExchangeGiftFrame,

        /// <summary>
        /// This is a separate member with its own value, 85. The plural names for one to three
        /// gifts further down are aliases, but this one is not, so it does not equal
        /// eGetFourGiftFrame at 92.
        /// </summary>
        eGetFourGiftsFrame,

        ePopUpWinFrame,//玩家信息修改完毕后提示界面

        ePopUpTextWinFrame,//服务器版本过低文字框提示

        eServerFixAnnounFrame,//游戏维护界面
        
        eGetOneGiftFrame,//领取1个礼包
        eGetTwoGiftFrame,//领取2个礼包
        eGetThreeGiftFrame,//领取3个礼包
        eGetFourGiftFrame,//领取4个礼包

        eAssistantPopUpRightFrame,// 助手界面右边界面

        eArenaFrame,            //!<角斗场基础界面
        eRankListHelp,          //!<角斗场 容易描述界面
        eRankList,              //!<角斗场界面
		eArenaDetailed,         //!<角斗场详情界面
        eChallengeRecord,       //!<角斗场记录界面
        eArenaShop,             //!<角斗场商店界面

        eGameAnnounceFrame,//公告界面

        eEquipPop,               //!< 装备弹出框
        eHighHistory, //!<角斗场最高记录
        eGUIFrameBootLoading,

        eNewFeatureUnlockFrame,//!<新功能解锁界面

        eMapBoxFrame,          //!<宝箱的界面

        eSweepSettlenebtFrame,//!<扫荡结算界面

        eActivityBattleFrame,//!<战斗的界面

        eAct_WorldBossFrame,//!<世界boss

        eAct_DottFrame,//!< 巅峰之路

        eAct_RobTreasureFrame,//!< 宝藏争霸


        eAct_CrystalRefillFrame,//!< 结晶优惠

        eGameActivityFrame,//!<游戏活动界面

        /// <summary>
        /// Takes 113, so eTeachMoveFrame below is 114 and eDottEnemyDetailFrame is 115.
        /// </summary>
        eTimeLimitBattleFrame,//!<限时战的战斗界面

        ////////////以下为前瞻的功能界面///////
        eTeachMoveFrame,//!<教学界面
        ////////////以下为活动的界面///////

        eDottEnemyDetailFrame,//!<巅峰之路

        eDottFrame,//!<活动 巅峰之路

        ePropFrame,//!<道具系统道具背包界面
        ePropInfoConl,//!<道具系统道具使用界面

        ePayFrame,
        //////////////以下为VIP的界面///////
        eVIPFrame,

        eFragConl,//碎片使用界面

        eDottChangeForm,

        eDottBoxFrame,

        eDottSupplyFrame,

        eActivReward,

        eActivTackFrame,

        eDottRankFrame,//巅峰之路排行榜


        eUIEffectFrame,//武将入场特效
        eTreaSyntheticFrame,//宝石碎片合成

        eRobArenaFrame,//强夺界面

        eBattleWinDott,
        eBattleLoseDott,

        /// <summary>
        /// Counting on from eTeachMoveFrame at 114, this member lands on 133.
        /// </summary>
        eShowRestraintFrame,
        eRobFragInfo,//强夺碎片信息界面

        eRobWinAndLoseFrame,//强夺战斗胜利和失败界面

        eTreaStrengthenFrame,

        eActStageInfo,


        eExchangeCodeFrame,//兑换码弹框界面

        eStartServerRewardsFrame,//开服活动任务奖励界面
        ePopUpSimpleWinFrame,//充值成功界面
        ePopUpSkillFrame,//主将技能开放提示界面

        /// <summary>
        /// Takes 142, the last implicit value. One more member anywhere in the run after 51 would
        /// push this to 143, the value eNone holds, and the two would then compare equal.
        /// </summary>
        eTargetDetailDetailed,//目标属性

        /// <summary>
        /// Marks an invalid frame with 143, directly after the implicit run, so it is not the
        /// enum's default of 0. ePopupMenuWeaponFrame then takes 144 explicitly.
        /// </summary>
        eNone = 143,    // 无效

        ePopupMenuWeaponFrame = 144,//武器弹出菜单

        /// <summary>
        /// Other names the callers use for the frames above. Each takes the value of the frame it
        /// names, so it must stay explicit.
        /// </summary>
        AssistantPopUpFrame = eAssistantPopUpFrame,
        /// <summary>
        /// Each alias shares the value of its target. A switch therefore cannot list an alias and
        /// its target as separate cases, and ToString on such a value may return either name.
        /// </summary>
        eAssistantPopFrame = eAssistantPopUpFrame,
        eAssistantPopUp = eAssistantPopUpFrame,
        AssistantPopUpRightFrame = eAssistantPopUpRightFrame,
        eAssistantPopRightFrame = eAssistantPopUpRightFrame,
        eAssistantPopUpRight = eAssistantPopUpRightFrame,
        ACTITREWDCONL_FRAME = eActivReward,
        eActivityRewardFrame = eActivReward,
        eLabourActivityFrame = eActivReward,
        ACTSTAGEINFO_FRAME = eActStageInfo,
        EXCHANGECODE_FRAME = eExchangeCodeFrame,
        GAME_ANNOUN = eGameAnnounceFrame,
        HomeFrame = eStageHomeFrame,
        eHomeFrame = eStageHomeFrame,
        SELECT_MAP = eSelectMapFrame,
        eSelectChapter = eSelectMapFrame,
        SIGNRESULT_FRAME = eCheckInFrame,
        STARTSERVERREWARDS_FRAME = eStartServerRewardsFrame,
        eActivityFrame = eGameActivityFrame,
        eCardAttrWithEquipFrame = eCardAttrWithEquip,
        eCardListWithNewbieFrame = eRoleListForBattle,
        eChangeFrom = eChangeFormArmy,
        eChangeOwnedFormFrame = eChangeFormArmy,
        /// <summary>
        /// eChangeFrom, eChangeOwnedFormFrame, eFormFrame and eFormListFrame all equal
        /// eChangeFormArmy, which is 72.
        /// </summary>
        eFormFrame = eChangeFormArmy,
        eFormListFrame = eChangeFormArmy,
        eDottFormFrame = eDottChangeForm,
        eDottRankDetailInfoFrame = eTargetDetailDetailed,
        eDottRankingFrame = eDottRankFrame,
        eEmbattleFrame = eStageBattleFrameEm,
        eEquipStrengthen = eEquipStrenthen,
        eExchangeGift = eExchangeGiftFrame,
        eFragInfoFrame = eFragConl,
        eFriendFrame = eSocialCommonFrame,
        eGM = eGMFrame,
        eGachaDrawFrame = eGachaFrame,
        eGetOneGiftsFrame = eGetOneGiftFrame,
        ePopUpGetOneGiftFrame = eGetOneGiftFrame,
        eGetTwoGiftsFrame = eGetTwoGiftFrame,
        ePopUpGetTwoGiftFrame = eGetTwoGiftFrame,
        eGetThreeGiftsFrame = eGetThreeGiftFrame,
        ePopUpGetThreeGiftFrame = eGetThreeGiftFrame,
        ePopUpGetFourGiftFrame = eGetFourGiftFrame,
        eHaloListFrame = eRingSkillFrame,
        eLoadingUIFrame = eLoadingFrame,
        eLogin = eAccountFrame,
        eMailInFrame = eMailCommonTabFrame,
        /// <summary>
        /// eMainFrame equals eStageBattleFrame, 0. eOperateCard and eRoleListFrame both equal
        /// eCardListFrame, 4.
        /// </summary>
        eMainFrame = eStageBattleFrame,
        eNoviceTeachingCardFrame = eNoviceTeachingCard,
        eOperateCard = eCardListFrame,
        eOperateSoldierFrame = eRinforceFrame,
        ePay = ePayFrame,
        ePlayerLvUpFrame = ePlayerLevelUpFrame,
        ePopSkillFrame = ePopUpSkillFrame,
        ePropInfoFrame = ePropInfoConl,
        ePvpInfoFrame = ePvpStageInfoFrame,
        eRewardChoicesFrame = eBattleWinLuckyDraw,
        eRoleListFrame = eCardListFrame,
        eServerFixFrame = eServerFixAnnounFrame,
        eStageInfo = ePveStageInfoFrame,
        eStoreFrame = eShopFrame,
        /// <summary>
        /// The number in each of these two names matches its value: eTeachMoveFrame is 114 and
        /// eShowRestraintFrame is 133.
        /// </summary>
        eTeachMove114 = eTeachMoveFrame,
        eTeachMove133 = eShowRestraintFrame,
        eTimeLimitBattleBaseFrame = eTimeLimitBattleFrame,
        eTowerInfoTabFrame = eTowerInfoFrame,
        eTowerSkillTabFrame = eTowerSkillFrame,
        eVip = eVIPFrame,
        eWeaponLevelup = eControlEquipFrame,
        frameCallHeroCard = eCallHeroCardFrame,
        framePopupCardDropInfo = eCardDropInfoFrame,
        framePopupRoleDetail = eTabFrameBaseImple,
        framePopupSelectQuality = ePopupMenuQualityFrame,
        framePopupSelectSuit = ePopupMenuSuitsFrame,

    }

}

using Welvavex;
using Welvavex.Base.UI;

namespace Welvavex.Base.UI
{
    /// <summary>
    /// Members without a value count on by one from the last explicit number. Inserting a member
    /// shifts every implicit value after it, up to the next pinned number, and can make a pin below
    /// collide.
    /// </summary>
    public enum GUIFrameEventID
    {
		eNone = 0,
        /// <summary>
        /// Same value, 0, as eNone. C# treats the two as equal, so a switch can list only one of
        /// them as a case and ToString may return either name.
        /// </summary>
        eBattleSelected = 0, //战斗界面选中其中一方

        eBattleFight = 1,		//战斗界面战斗
        eBattleSpeedUp = 2,		//战斗界面加速
        eBattleRePlay = 3,		//战斗界面重播
        eBattleView = 4,		//战斗界面视野
        eBattleCam = 5,			//战斗界面摄像机
        eBattleSpy = 6,			//战斗界面侦察
        eBattleHero1 = 7,		//战斗界面英雄武将技能1
        eBattleSkill1 = 8,		//战斗界面技能1
        eBattleSkill2 = 9,		//战斗界面技能2
        eBattleClear = 10,		//战斗界面清理技能Icon
        eBattleEm = 11,			//战斗界面布阵
        eBattleTactic1 = 12,        //战斗界面战术1
        eBattleTactic2 = 13,        //战斗界面战术2
        eBattleTactic3 = 14,        //战斗界面战术3
        eNextEntence = 15,      //剧情动画继续播放
        eAutoLoadASide = 16,    //战斗界面加载A方信息
        eClearASide = 17,       //战斗界面清除A方信息
        eHome2Battle = 18,      //主界面进入战斗

        eHome2Market = 19,    //首页到商店

        eTempMap = 20,      //2015-2-11 临时呼出地图界面
        eTempChangeCheckPoint = 21,   //2015-3-18 地图在于点的一个信息提示界面
        eTempCloseMap = 22,     //2015-3-18关闭地图界面

        eFormBack = 23,     //部队界面撤退回到首页
        eFormClear = 24,    //部队界面清空阵形
        eFormSave = 25,     //保存阵形
        eFormChangeView = 26,   //部队界面切换视线
        eFormSelectSoldier = 27,    //选择兵种
        eFormEditSoldierBtn = 28,   //编辑队伍按钮
        eHome2Form = 29,            //首页到部队界面
        
        eFrameActived = 30,         //界面激活事件
        eFrameDeactived = 31,       //界面取消激活事件
        eHomeNextDialogueWord = 32, //剧情动画继续播放

        eOperateCard_Tab = 33,          //卡牌操作界面切换
        eCardList_Tab = 34,             //卡牌列表界面切换

        eBattle2SelectedMap = 35, //战斗界面选地图
        eBattleAllTeamCmd = 36,	//战斗界面全军出击

        eCardList_FilterBtn = 37,		//卡牌列表筛选按钮
        eBattleWinOk = 38,              //战斗胜利继续

        eBattleLoseOnceMore = 39,       //战斗失败再来一次
        eBattleLoseToCardLevelUp = 40,  //战斗失败继续录矿石

        eLuckyDraw = 41,            //卡池界面的抽奖

        eBattleToHome = 42,         //返回主界面

        //剧情模式
        eAddReinForce = 44,        //召唤援军

        eBattleAIBtn = 45,    //使用自动战斗

        eStartContiDrawBtn = 46, //开始连抽
        eBackContiDrawBtn = 47,  //放弃连抽
        eChangeContiCardBtn = 48, //更换连抽卡
        ePeepBtn = 49, //偷看战斗

        eGachaFrame_Open = 75,//抽卡界面
        eGachaSelect = 76,    // 选中时
        eGachaBackToSelect = 77, // 重新回到抽卡经验晶体 选择界面
        eGachaTry = 78, //试试手气

        eLevelUpConfirm = 85, //卡牌升级界面确定按钮

        eFrame_Arrow = 86, // 转移界面按钮
        eFrame_Back = 87,
        eFrame_Close = 88,

        eLevelUpFrame_Open = 89,//卡牌升级界面

        eHome2PlayerInfo = 90, // 首页进入到玩家信息界面
        ePlayerInfo_OK = 91,   // 玩家修改头像界面 返回到主界面
        ePlayerInfo_ChangeAccount = 92, // 玩家切换账号
        ePlayerInfo_ChangeHeadIcon = 93,// 玩家更换头像
        eClosePlayerLvUpFrame = 94, //关闭玩家升级界面

        eHome2Troops = 96,//从FrameHome 到编辑部队
        eTroops2Home = 97,//从编辑部队 到FrameHome

        eHome2Tactics = 99, // FrameHome 到 战术界面

        eHome2GemList = 100, //进入到宝石界面
        eHome2SoldierList = 101, // 进入到兵种界面

        eSoldierList2SoldierBase = 103,  //兵种界面到兵种详细界面
        eSoldierBase2SoldierList = 104,  //兵种详细界面到兵种界面
        eSoldierBaseClose = 128,//兵种界面到兵种详细界面
        
        eCardListCardSelect = 112,    //卡牌列表界面卡片点击事件
        eCardList2Home = 102,   // 卡牌列表界面到Home界面
        eCardListBack = 105,    //点击返回键
        eCardList_OK = 106, //点击升级模块的确认按钮

        eEvolutionFrame_Open = 121, //卡牌进化界面打开
        eEvolutionConfirm = 122,    //卡牌进化确认
        eEvolveSelectItem = 123,    //卡牌进化选则合适的材料
        eGrowStarConfirm = 124, //突破界面 确认按钮

	    eLoginUserLogout = 118,//切换账号
        eLoginSelectServerClose = 119,// 关闭选择服务器界面
	    eLoginSelectServer = 120,//进入选择服务器界面
        /// <summary>
        /// Shares 121 with eEvolutionFrame_Open; the two compare equal.
        /// </summary>
        eEntryGame = 121,//账号登录界面 进入游戏
        /// <summary>
        /// Shares 128 with eSoldierBaseClose; the two compare equal.
        /// </summary>
        eLoginfirst = 128,//关闭账号登录界面 进入Logo界面
        eLogin2Home = 129,//关闭账号登录界面 进入Home界面
        eLoginQuickGame = 130, // 快速开始游戏
        eLoginRegister = 131,//进入账号登录界面
        eLoginSwitching = 132,//切换角色
        eAccountEntryGame = 133,//账号登录界面 进入游戏
        eRegisterAccount = 134,//账号登录界面 进入注册界面
        eCreatePlayerEntry = 135,
        eCreatePlayerGuy = 136,
        eCreatePlayerlady = 137,

        eCreatePlayerNextName = 144,//创建角色界面进入下一界面
        
        

        eHome2SkillsTree = 145,         //基地界面到技能树
        eSkillsTree2Home = 146,         //技能树到基地界面
        eClickSkillsTreeTab = 147,      //切换技能树的tab
        eClickGird = 148,               //技能树点击格子
        eChooseCard2SkillTree = 149,    //选择用作强化的卡牌确认
        eChooseCard2Home = 150,         //取消选择用作强化的卡牌
		eSelectChooseCardPopUp = 151,   //选中一张强化卡
        eChooseCard = 152,              //选卡牌吸收须弥晶石

        /// <summary>
        /// Button events the frames name that had no value. Pinned in the free 153 to 255 range, below
        /// eHome2Mail, so nothing after them moves.
        /// </summary>
        eActTabClick = 153,
        eAttrChangeLegion = 154,
        eBack2PrevClosePos = 155,
        eBackToHome = 156,
        eBattleWinAgain = 157,
        eCancel = 158,
        eCimeliaSelectIndex = 159,
        eCloseActitRewdConl = 160,
        eCloseStrengItem = 161,
        eCommonTabSelected = 162,
        eDottDetailBackMenu = 163,
        eEquipList2Prev = 164,
        eFragCardSelected = 165,
        eHome2OpenLevelUpFrame = 166,
        eHome2SelectMap = 167,
        eOnClickBack = 168,
        eSelectTypeClickedInArmyManager = 169,
        eSuit1 = 170,
        eStrengthOnce = 171,
        eMessageBoxCancel = 172,

        /// <summary>
        /// Other names the frames use for the buttons above and below. Each takes the value of the
        /// event it names.
        /// </summary>
        EPlayerInfo = eHome2PlayerInfo,
        eAddReinforcePlayer = eAddReinForce,
        eBottom4Frame = eFrameBottom,
        eBuyGold = eHomeBuyGold,
        eBuyPower = eHomeBuyPower,
        eCancelReinforce = eReinforceCancel,
        eConfirmReinforceItem = eReinforceOk,
        eCardListTabBtn = eCardList_Tab,
        eFilitrateQualityBtn = eCardList_FilterBtn,
        eOk = eCardList_OK,
        eBackCommon = eCardListBack,
        eClickQuestGoTo = eQuestGoTo,
        eCloseCSBPopUp = eClosePopUpTextWin,
        eCloseVipFrame = eClosePayFrame,
        eDailyQuestClose = eCloseDailyQuest,
        eBackTopFrame = eCloseQuest,
        eDottStartFight = eDottFight,
        eFormbackMenu = eCloseDottChangeForm,
        eFriendlistSelect = eFriendSelect,
        eGotoNewFeatureBtnClicked = eCloseNewFeatureUnlockFrame,
        eNewFeatureGoHome = eNewFeatureUnlockFrame2Home,
        eHome2Package = eHome2Bag,
        eHomeSignInBtn = eHome2DailyGift,
        eHome2SoldierBase2SoldierList = eSoldierBase2SoldierList,
        eHome2SoldierList2SoldierBase = eSoldierList2SoldierBase,
        eLoseResultEvolve = eLoseHeroEvolve,
        eLoseResultHeroExpAdd = eLoseHeroAddSoldier,
        eLoseResultHeroReform = eLoseHeroReforce,
        eLoseResultHeroRise = eLoseHeroGrowStar,
        eLoseResultHeroUpdate = eLoseHeroUpdate,
        eMaillGetGift = eMaillgetGift,
        eMask = eClosePopUpSimpleWin,
        eMsgBoxOK = eMessageBoxOk,
        eDetermineFrameYes = eMessageBoxYes,
        eDetermineFrameNo = eMessageBoxNo,
        eOpenGachaDrawFrame = eGachaFrame_Open,
        eOpenPartyCenter = eOpenPlatformCenter,
        eOperateCardFrameArrow = eFrame_Arrow,
        eOperateCardFrameBack = eFrame_Back,
        eOperateCardFrameClose = eFrame_Close,
        eOperatecardEvolve = eEvolutionConfirm,
        eOperatecardLevelUp = eLevelUpConfirm,
        eOperatecardOperateClickTabMenu = eOperateCard_Tab,
        eBack = eFrame_Back,
        eClose = eFrame_Close,
        ePackageExpand = eExpandEquipPackage,
        ePlayerExchangeGift = eExchangeGift,
        ePlayerGM = eGM,
        ePlayerIfOK = ePlayerInfo_OK,
        eSoundOpen = eOpenOrCloseMusic,
        eStrengthClickList = eOneTreaAdd,
        eSynthesize = eFragSynthetic,
        eLuckyDrawClick = eLuckyDraw,
        eConfirmPurchaseFrameOK = eHomeBuyYes,
        eConfirmPurchaseFrameCancel = eHomeBuyNo,
        eFrameEventSkip = eSkipTeachingGetCard,

        /// <summary>
        /// Starts a block at 256. eMail2Home through eMaillgetGift take 257 to 259.
        /// </summary>
        eHome2Mail = 256,    //首页到消息界面
        eMail2Home,	//消息界面到首页
        eMaillistSelect,	//选中条目领取的消息
        eMaillgetGift,	//选中条目领取的礼物

        eRefreshPvpStage=285,  //刷新对战列表
        eSelectMapDifficult=286,  //切换地图难度

        /// <summary>
        /// Implicit run from 287 here to eMessageBoxOk at 295.
        /// </summary>
        eSelectMapLevel,
        eSelectMapArrows,
        eSelectMapPrevious,
        eSelectMapPlay,
        eSelectMap2home,
        eSelectMapInfoPanelClose,
        eMessageBoxYes,
        eMessageBoxNo,
        eMessageBoxOk,

        eCurrent2Shop=304,
        eShop2Home=305,
        eShopBack=306,
        eShopCategory=307,
        eTower2Home=308,
        eTowerLevelup=309,
        eChangeTowerGUI=310,
        eTowerSkill2SkillTree=311,


        //好友系统界面事件定义
        eHome2Social = 312, //从Home界面到好友界面
        /// <summary>
        /// Takes 313. The run stops at the pinned 320 below.
        /// </summary>
        eFriendSelect, //在社交界面上选中其中一个好友
        eGivePowerToFriend = 320, //赠送好友体力
		/// <summary>
		/// Shares 320 with eGivePowerToFriend. The members after it continue from 321 up to
		/// eCallCard at 329.
		/// </summary>
		eFindFriendByID = 320, //根据ID查找朋友
        eFindFriendByNickName, // 根据昵称查找好友
        eFindFriendList,       // 根据昵称查找好友时，弹出的像下拉框一样的菜单
        eApplyForFriendShip, //界面上点击为对方添加好友的按钮
        eAgreeAddFriend, //在情报界面中，同意添加好友的警报图标
        eDontAgreeAddFriend, //在情报界面中，拒绝添加好友的警报图标
        eClickIntelligenceItem, //在情报界面中，点击其中某一栏
        eClickIntelligenceRevenge, //在情报界面中，点击复仇
		eGoOnGame,	//继续游戏

        //使用道具改名 用默认名字
        eCallCard,
        /// <summary>
        /// Pinned to 336, leaving 330 to 335 free. The run continues to eShowDropCardInfo at 345.
        /// </summary>
        eGoToAddSoldier=336,  //进入到添加兵魂数量界面
        eAddSoldier,  //添加士兵界面的加号
        eCloseAddSoldier,  //添加士兵界面的关闭按钮
        eAddSoulNum,
        eSubSoulNum,
        eShowAddSubBtn,
        eSkipTeachingGetCard,
        eGoToGetCard,

        eCloseDropInfo,
        eShowDropCardInfo,

        /// <summary>
        /// Pinned to 352. The run reaches eHomeOneKeyGetGold at 362.
        /// </summary>
        eCardSoulSelect=352,
        eShowSoldierCardDropInfo,
        eSelectedSoldierCard,
        eSelectedReinforceItem,
        eReinforceOk,
        eReinforceCancel,

        eCloseCheckInHelp,
        eClickCheckInHelp,
        eCloseCheckIn,
        eCheckIn,

        eHomeOneKeyGetGold,
        eHomeResGather,

        /// <summary>
        /// Pinned to 368. The run reaches eHome2Ring at 378.
        /// </summary>
        eCloseGetGift=368,  //关闭领取物品界面
        eHome2DailyGift,    //进入领取每日礼物界面
        eHome2DailyQuest,   //进入每日任务界面
        eHome2Quest,        //进入新手任务界面
        eCloseQuest,    //关闭新手任务
        eHomeBuyPvpTime,
        eCloseDailyQuest,  //关闭每日任务界面
        eClickDailyQuest,    //点击每日任务界面

        eHome2Bag, //首页进去背包系统

        eFrameBottom,

        eHome2Ring,//圣戒界面2014-8-26

        eHomeBuyGold = 384, //购买主界面购买金币请求
        eHomeBuyPower,      //购买主界面购买体力请求
        eHomeBuyYes,    //主界面是否购买确认
        eHomeBuyNo,     //点击否之后无更多操作
        eHomeBuyNoTimes,    //由于次数超限购买失败点击按钮之后无更多操作

        /// <summary>
        /// eHomeBuyNoTimes is already 388, so a member inserted above this line makes it collide
        /// with 389.
        /// </summary>
        eExpandEquipPackage = 389,  //扩展装备包
        eEquipCardSelected,     //选中卡牌
        eCloseEquipControl,     //关闭控制节目
        eEquipSell,     //出售
        eEquipPowerUp,  //升级
        /// <summary>
        /// Jumps from eEquipPowerUp at 393 to 400. The members below take 401 to 409.
        /// </summary>
        eEquipTakeOn = 400,   //装备

        eFormFrameChangeTeam, //部队界面请求下一队伍信息
        eFormFrameShowPokerHelper, //部队界面显示卡牌比较界面
        eFormFrameFastChangeTeam,  //部队界面请求快速上阵
        eFormFrameShowCardAttr,    //部队界面显示武将属性界面
        eOnClickAttrFrameEquip,    //武将属性界面已装备的物品
        eCloseGiftFrame,            //关闭钻石剩余个数提示界面
        eEquipStrengthenOnce, //装备强化
        eEquipStrengthenTop, //装备强化到达级别上限
        eEquipControlFrameClickStrengthen,//装备控制界面进入强化界面
        /// <summary>
        /// Pinned to 512. The run reaches eClickQuestDone at 521, then resumes at the pinned 528.
        /// </summary>
        eOnClickNoneAttrFrameEquip = 512,//武将属性界面未装备的物品
        eOnQuickEquip,//武将属性界面 一键装备
        eChangeFormBottom,//部队界面底部按钮
        eChangeFormBack,//改变部队界面 返回按钮
        eChangeEquip,//改变装备
        eEquipTakeOff,//卸下装备
        eCallHeroCardYes,//决定是否要招募英雄
        eCallHeroCardNo,//决定是否要招募英雄


        eClickQuestUndone,//新手任务未完成任务
        eClickQuestDone,//新手任务已完成选项

        eClickDailyQuestUndone=528,//每日任务未完成任务
        eClickDailyQuestDone=529,//每日任务已完成选项

        /// <summary>
        /// Takes 530. The run reaches eFormRankClose at 551.
        /// </summary>
        eOpenOrCloseMusic,

        eGM,//gm
        eExchangeGift,
        eSendExchangeCode,
        eSendGM,
        eDropInfoStageLock,

        eClosePopUpTextWin,
        eOnClickAnnounListItem,
        eOnClickSystemFixAnnounOk,//游戏维护界面”我知道了“按钮
        eOnClickSystemFixAnnounJumpTo,//游戏维护界面“跳转反馈界面”按钮

        eCloseAssistant,
        eClickZeroSoulCard,
		eFormBackLast,

        eFormBackGM,        //系统设置界面GM按钮
        eFormBackCustomer,  //系统设置界面客服按钮

        eFormAnchorChallenge,//排行榜界面 主播排行版
        eFormAnchorClose,//排行榜界面 主播排行版关闭
        eFormAnchorInstructions,//排行榜界面 主播排行版说明
        eFormHelpClose,//排行榜界面 主播排行版说明
        eFormRank,//排行榜界面
        eFormRefAnchor,//排行版 主播排行版刷新
        eFormRankClose,//排行榜关闭

        eQuickSell = 632,//快速出售返回键

        eArenaDetailedClose = 633,//角斗场详情界面返回

        eArenaShopClose = 640,  //角斗场商店界面返回
        eChangCardForTowerSkill,//装备卡片到通天塔技能上
        eClickTowerSkillHelp,   
        eRankShowPop,           //排行榜关闭popup
        /// <summary>
        /// eRankShowPop is 643, so this pin matches where the count already lands. Inserting above
        /// it makes two members share 644.
        /// </summary>
        eBugArenaShop =  644,   //角斗场商店界面兑换操作
        eShowArenaShop,         //角逐场显示商店界面
        eArenaRecord,           //角逐场记录界面
        eRefArenaShop,          //角逐场商店界面刷新
        eArenaRecordClose,      //角斗场记录界面关闭

        eOpenPlatformCenter,//打开平台

        eEquipPopSell = 656,//!<装备弹出界面的出售
        eEquipPopBuy,  //!<装备弹出界面的购买
        eEquipPopClose,//!<装备弹出界面的关闭


        eCloseMapBox = 659,//!<关闭宝箱界面
        eOpenBox,          //!<打开宝箱界面
        ePayShop,          //!<进入充值界面
        eResetCooling,     //!<重置宝箱的界面
        eArenaHighestClose,//!<关闭最高和记录记录界面
        eClickMapBox,      //!<关闭地图宝箱界面

        eQuickFight,
        /// <summary>
        /// Takes 665. eQuickFightClose below jumps to 768.
        /// </summary>
        eQuickFightClose = 768,


        eJoinActivity=769, //!<活动界面上的参加活动按钮

        eActivityListItemClick,   //!<点击活动的列表
        eHome2Activity, 
        eOnActivityStageItemClick,    //!<点击列表中的stage
        eOnActivityStageBattleStartClick,//!<点击按钮进行Battle

        eOnClickDottItem,             //点击活动页面中的副将头像
        eCloseDottEnemyDetail,
        ePackProp,//道具系统中的道具背包界面点击道具
        eBatchUseSell,    //!<批量使用出售
        /// <summary>
        /// Pinned to 784 after eBatchUseSell at 777.
        /// </summary>
        eBatchUseMinAndMax = 784,   //!<批量使用设置最大最小
        eBatchUsePlusAndMinus,//!<批量使用加函数和减数
        ePackFrag,//道具系统中的道具背包界面点击碎片
        ePropConl,//道具系统使用界面
        ePropConlUse,//道具系统中的使用道具
        eFragSynthetic,//碎片合成
        eNewBieGuideBtnEvent,

        eQuestGoTo,
        eDailyQuestGoTo,
        eCloseNewFeatureUnlockFrame,//!<关闭新功能解锁界面
        /// <summary>
        /// Pinned to 800 after eCloseNewFeatureUnlockFrame at 793.
        /// </summary>
        eNewFeatureUnlockFrame2Home = 800,//!<新功能解锁界面进入home界面
        eIKown,
        eNewbieTeachRight,
        eNewbieTeachLeft,
        eDeleteFriend,//!<点击删除好友

        ePayOrVIP,//进入充值或者vip，依据当前选项
        eClosePayFrame,//关闭充值界面
        /// <summary>
        /// The run from 800 also lands on 807 here, and on the pins 810 and 812 below. A member
        /// added between 800 and here makes implicit values collide with those pins.
        /// </summary>
        eVIPLeft = 807,//vip一页
        eVIPRight = 808,//vipn页
        eOnDottFightClick,
        eCloseDottChangeForm = 810,
        eDottFight,

        eOpenDottRank=812,
        eBuyHardTime,
        eOpenGloryShop,
        eChooseOnGoods,
        eLoseHeroUpdate,
        eLoseHeroEvolve,
        eLoseHeroGrowStar,
        eLoseHeroAddSoldier,
        eLoseHeroReforce,
        eCloseShowRestraintUI,
        eClickDottEnemyItem,

        eRobClickList,
        eRobsynthetic,
        eRobFragTarget,
        /// <summary>
        /// Pinned to 832 after eRobFragTarget at 825.
        /// </summary>
        eDottReset = 832,
        eRobTreaInfo,
        eRobCloseInfo,
        eBuyProduct,
        eActStageInfoPlay,
        eOneTreaAdd,

        eGetStartServerQuestGift,//领取开服任务的礼包
        eClosePopUpSimpleWin,//关闭充值成功界面

        /// <summary>
        /// Works out to 840, one past eClosePopUpSimpleWin at 839. It is not a member count, since
        /// the values are sparse and some repeat.
        /// </summary>
        eMaxEvent, // Max
    }
}

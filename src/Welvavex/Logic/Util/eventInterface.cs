/*
 * Event ids and related enums for the event system in Welvavex.Base.Event, plus EventCB, the
 * handler type that receives an EventDataBase. EEventID keeps battle, network, newbie-guide and UI
 * events in one block of ids from 500 to 599, bounded by eBegin and eEnd, and adds alias names
 * that equal existing ids. The smaller enums give the steps of a cloud fade, the two battle-end
 * stages and the before/after notices for a frame becoming active or inactive.
 */
using Welvavex.Base.Event;


namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Numbered 1 to 4 in the order fade in, cover, fade out, hide; eNone (0) is none of them.
    /// </summary>
    public enum ECloudFadeType
    {
        eNone = 0,
        eCloudFadeIn = 1,
        eCloudCover = 2,
        eCloudFadeOut = 3,
        eCloudHide = 4,
    }


    /// <summary>
    /// The ids 500 to 599 are all used, one name per number, apart from the alias members at the
    /// end, which reuse an id; comparing an alias with its target gives true, and Enum.ToString on
    /// such a value may print either name.
    /// </summary>
    public enum EEventID
    {
        eNone = 0,

        eRoleBeHeal = 500,                                  // 角色受到治疗
        eRoleBeHit = 501,                                   // 角色受到伤害
        eCombo = 502,                                       // 连击
        eLegionMoveStart = 503,                             // 军团开始行走
        eLegionAttackStart = 504,                           // 军团开始攻击
        eLegionAttacked = 505,                              // 军团受到攻击
        eBasecampBroken = 506,                              // 大本营被毁
        eBasecampAttacked = 507,                            // 大本营受到攻击
        eHeroSkill = 508,                                   // 英雄释放技能
        eJudgeHeroSkillEnable = 509,                        // 判断英雄技能是否可用

        eLevelupNEvolve = 510,                              // 升级和升阶
        eWaitingBlock = 511,                                // 请求服务器过程中显示的遮挡界面
        eBattleStart = 512,                                 // 战斗开始
        eSurpriseAttack = 513,                              // 出现敌人，队伍在闯过一段距离后会休息5秒
        eTeamBeHit = 514,                                   // 队伍被击中
        eSkillDamage = 515,                                 // 英雄技能伤害
        eBuildinDown = 516,                                 // 建筑物死亡
        eBattleEndClear = 517,                              // 战斗结束事件
        eReinForce = 518,                                   // 战斗增援事件
        eSkillDamageFlyNum = 519,                           // 英雄技能伤害飘字
        eNewEnemyAppear = 520,                              // 新地方出现
        eEvent_TeamRealFight = 521,                         // 士兵真正开始战斗，出现顿帧
        eEffectEvent = 522,                                 // 特效事件

        eGuiNotice = 523,                                      // 通知事件
        eUpdataVer = 524,                                      // 版本更新事件
        eConnectToServer = 525,                                // 连接服务器事件
        eHeartBeatTimeOut = 526,                               // 心跳声波超时事件
        ePollFailed = 527,                                     // 发布失败
        eSocketConnected = 528,                                // Socket成功连接
        eSocketConnectFailed = 529,                            // Socket失败连接
        eSocketSendMsg = 530,                                  // Socket发送消息
        eNoResponse = 531,                                     // 客户端没有收到服务器的回应消息
        eEvent_PingSucceed = 532,                              // Ping成功
        eSocketResponseMsg = 533,                              // Socket响应消息
        eSocketWriteWrong = 534,                              // Socket写错误
        eSocketDisConnect = 535,                              // Socket连接断开
        eManualReConnect = 536,                               // 手动重新连接
        ePingEnd = 537,                                       // ping结束
        eSetPlayerReLogin = 538,                              // 设置玩家重新连接
        eCheckVersionFailed = 539,                            // 检查
        eGameReentry = 540,                                   // 返回游戏
        eRePrepareOk = 541,                                   // 返回游戏准备完成
        eStartHandShake = 542,                                  //开始握手
        eClick3DBuilding = 543,                                 // 点击3D建筑物
        ePvpStageDataChanged = 544,                            // pvp地图数据改变了
        eEquipDataChanged = 545,                                  // 卡牌装备数据改变
        ArenaDataChanged = 546,                                 //竞技场报名的冷却时间改变
        SweepSettlenebtDataChanged = 547,                       //NPC扫荡结算事件
        eEntryGame = 548,                                // 进入游戏


        eDoNewbieByPlayerLevel =549,
        eNewbieStartGachaSelectCard =550,
        eNewbieStartGachaSelectCardAnimEnd =551,
        eNewbieGachaSelectCardEnd =552,
        eNewbieSoulListLoaded =553,
        eNewbieDialogueEnd =554,
        eNewbieMove2Target =555,
        eNewbiePlayerMeetEnemy =556,
        eNewbieGoOn =557,
        eHeroArrivedTarget =558,
        eShowStoryBoard =559,

        eSkillBegin =560,
        eSkillEnd =561,
        eNewbieBattle_Perform =562,

        ePlayerLevelUp =563,
        eDetemineActive =564,
        eBattleWinOkButtonEnable=565,

        eLevelClear =566,
        eEnergyUpdate =567,
        eAppearanceEnemy =568,
        eAppearanceFriend =569,
        eStageBattlePerformEnd =570,
        eIKown =571,
        eChangeGameMap =572,
        eCanSelectedLegion =573,
        ePvpOutcomePeriod =574,
        eDataChange_Meta =575,
        eGuideEnd =576,

        eParallelGuideEnd =577,

        eSetHeroRelaInGroup = 578,
        eSettingHomeSceneCamera = 579,
        eCutScenesCloudFade = 580,
        eUpdateGameNotice = 581,
        eUpdateTowerFormNotice = 582,
        eActiveFrameWhenSomeFrameActiving = 583,

        ePveBossDead  = 584,
        eDeleteFriend = 585,
        eShowMarquee = 586,
        eNewFeatureGoHome =587,
        eUpdateCard=588,
        eCloseNewFeatureUI=589,
        eLoadNextWaveEnemy = 590,
        ePlatformData = 591,
        eCardFightEnd = 592,
        eEventShowCounter = 593,
        eCloseRestraintFrame = 594,
        eDefendTower = 595,
        eEnemyHerosAllDead = 596,
        eNewHeroShowEnd = 597,
        eGameEscape = 598,
        eNormalAttacked = 599,
        eMax = 600,

        /// <summary>
        /// Bounds of the id range, both outside it: a valid id is above eBegin and below eEnd.
        /// </summary>
        eBegin = 499,
        /// <summary>
        /// eEnd equals eMax (600), so the last real id, eNormalAttacked (599), is eEnd - 1; a new
        /// id placed after it has to move eMax up with it to stay inside the bounds.
        /// </summary>
        eEnd = eMax,

        /// <summary>
        /// Other names the senders and listeners use for the ids above.
        /// </summary>
        Net_Connected = eSocketConnected,
        /// <summary>
        /// eLegionBeHit is 514 like eTeamBeHit, and eBuildingDown is 516 like eBuildinDown, so a
        /// sender and a listener using different names still refer to the same id.
        /// </summary>
        eLegionBeHit = eTeamBeHit,
        eBuildingDown = eBuildinDown,
        eChangeMarquee = eShowMarquee,
        /// <summary>
        /// eChangeMarquee and MarqueeMessage both equal eShowMarquee (586): three names for one id.
        /// </summary>
        MarqueeMessage = eShowMarquee,
        eFightEnd = eCardFightEnd,
        eOnGroupCanSelected = eCanSelectedLegion,
    }


    /// <summary>
    /// eEndBegin (0) precedes eEndOver (1); an unset field reads as eEndBegin.
    /// </summary>
    public enum EEvent_BattleEndState
    {
        eEndBegin = 0,                                        //开始撒花
        eEndOver = 1,                                         //结束

    }


    /// <summary>
    /// Before/after pairs for activation (0, 1) and deactivation (2, 3), then eFrameNeedClickGuide
    /// (4); eMax (5) counts all five.
    /// </summary>
    public enum EGuiNoticeType
    {
        eBeforeFrameActive = 0,
        eAfterFrameActive = 1,
        eBeforeFrameDeactive = 2,
        eAfterFrameDeactive = 3,
        eFrameNeedClickGuide=4,
        eMax = 5,
    };



    /// <summary>
    /// Handler signature for these events: it gets the event's data as the base type EventDataBase,
    /// so a handler that needs a specific payload must cast it.
    /// </summary>
    public delegate void EventCB(EventDataBase data);
}

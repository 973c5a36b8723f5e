/*
 * Builds and destroys the UI frames for each stage of the game: common, boot, battle, home, map
 * selection and login. Every call goes through the instance returned by
 * GUIFrameMgrFactory.GetInstance(). Each BuildFrame call names the frame class as a type argument,
 * passes a GUIFrameID cast to int as its key, and uses EGAT_AUTO_SCALE. Four of the six Build_
 * methods finish by forwarding one frame. The matching Destroy_ methods remove frames by the same
 * ids, and the battle, home, map and login teardowns end with Bottom4FrameStack(true). Several ids
 * are built by more than one stage, and ShutDown runs every Destroy_ method in a fixed order.
 */
using Welvavex.Base.UI;

namespace Welvavex.Logic.UI
{
    /// <summary>
    /// 构建各界面
    /// </summary>
    class GUIFrameFact
    {
        /// <summary>
        /// 构建通用界面
        /// </summary>
        public static void Build_CommonUI()
        {
            //创建等待界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.WaitingBlockFrame>((int)GUIFrameID.eWaitingBlockFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }
        /// <summary>
        /// 尽量不要销毁通用界面
        /// </summary>
        public static void Destroy_CommonUI()
        {
            //销毁等待界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWaitingBlockFrame);
        }


        /// <summary>
        /// 构建StageBoot界面
        /// </summary>
        public static void Build_StageBootUI()
        {
            //1 创建炎扰层
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.UpdatingFrame>((int)GUIFrameID.eUpdatingFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //2 创建开机界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.LoadingBootFrame>((int)GUIFrameID.eGUIFrameBootLoading, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // ForwardFrame runs only after both BuildFrame calls, so the id passed here already
            // has a frame. UpdatingFrame is built but this method never forwards it.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGUIFrameBootLoading);
        }
        /// <summary>
        /// 销毁StageBoot界面
        /// </summary>
        public static void Destroy_StageBootUI()
        {
            // Removes the two frames that Build_StageBootUI creates. Unlike the battle, home, map
            // and login teardowns, this one does not call Bottom4FrameStack afterwards.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eUpdatingFrame);
            // Build_LoginUI and Destroy_LoginUI also use eGUIFrameBootLoading with the same
            // LoadingBootFrame class. Calling this after Build_LoginUI therefore removes the login
            // stage's loading frame as well.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGUIFrameBootLoading);

        }


        /// <summary>
        /// 构建战斗界面
        /// </summary>
        public static void Build_BattleUI()
        {
            //1 创建战斗界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StageBattleFrame>((int)GUIFrameID.eStageBattleFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // A second battle frame class under its own id, built right after StageBattleFrame.
            // Both exist at the same time, and Destroy_BattleUI removes both ids one after the
            // other.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StageBattleFrameEm>((int)GUIFrameID.eStageBattleFrameEm, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//魔法英雄剧情战斗界面
            //2 创建剧情界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StoryBoardFrame>((int)GUIFrameID.eStoryBoardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //3 创建战胜界面           
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleWinResultFrame>((int)GUIFrameID.eBattleWinResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //4 创建战败界面           
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleLoseResultFrame>((int)GUIFrameID.eBattleLoseResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //5 竞技场络夺获胜界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpRobWinAndLoseFrame>((int)GUIFrameID.eRobWinAndLoseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //7 竞技场胜利失败通用界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleWinLuckDrawFrame>((int)GUIFrameID.eBattleWinLuckyDraw, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //8 通用Tab界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TabFrameBaseImpl>((int)GUIFrameID.eTabFrameBaseImple, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //9 卡牌弹出界面           
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SoldierBaseFrame>((int)GUIFrameID.eSoldierBaseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //10 卡牌列表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RoleListForBattle>((int)GUIFrameID.eRoleListForBattle, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //11 卡牌升级
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.LevelUpFrame>((int)GUIFrameID.eLevelUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //12 卡牌进化
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EvolveFrame>((int)GUIFrameID.eEvolveFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //13 血量卡片界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BloodFrame>((int)GUIFrameID.eBloodFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //14 竞技场战斗胜利界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpBattleWinResultFrame>((int)GUIFrameID.ePvpBattleWinResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //15 竞技场战斗失败界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpBattleLoseResultFrame>((int)GUIFrameID.ePvpBattleLoseResultFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //16 扔骰子界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CountDownFrame>((int)GUIFrameID.eCountDown, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //17 扣卡牌界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CardFightFrame>((int)GUIFrameID.eCardFightFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //18 战斗等级提示框
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PlayerLevelUpFrame>((int)GUIFrameID.ePlayerLevelUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //20 新手引导荷米斯弹出框
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AssistantPopUpFrame>((int)GUIFrameID.eAssistantPopUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //21 竞技场络夺卡牌界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AssistantPopUpRightFrame>((int)GUIFrameID.eAssistantPopUpRightFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //22 胜利对白
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleWinDott>((int)GUIFrameID.eBattleWinDott, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //23 失败对白
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleLoseDott>((int)GUIFrameID.eBattleLoseDott, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //24 克制
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ShowRestraintFrame>((int)GUIFrameID.eShowRestraintFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //25 教学漫画界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TeachMoveFrame>((int)GUIFrameID.eTeachMoveFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

        }
        /// <summary>
        /// 销毁战斗界面
        /// </summary>
        public static void Destroy_BattleUI()
        {
            // Tears down the battle set using the same ids that Build_BattleUI registered. The
            // order follows the build order except that the last two ids, eTeachMoveFrame and
            // eShowRestraintFrame, are swapped.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStageBattleFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStageBattleFrameEm);//魔法英雄剧情战斗界面
            // eStoryBoardFrame, eTabFrameBaseImple, eSoldierBaseFrame, eLevelUpFrame and
            // eEvolveFrame are also built by Build_HomeUI under the same ids and classes. This
            // teardown therefore removes those frames even when the home stage created them.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStoryBoardFrame);
            // The PvE win and lose result frames use their own ids, separate from
            // ePvpBattleWinResultFrame and ePvpBattleLoseResultFrame further down. Each of the
            // four needs its own DestroyFrame call.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleWinResultFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleLoseResultFrame);
            // eRobWinAndLoseFrame holds PvpRobWinAndLoseFrame, so the id name and the class name
            // differ. Trace it by both names.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRobWinAndLoseFrame);
            // eBattleWinLuckyDraw holds BattleWinLuckDrawFrame. Keep the id spelling exact when
            // matching it to the build call.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleWinLuckyDraw);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTabFrameBaseImple);
            // eSoldierBaseFrame is shared with the home set in the same way as the frames above.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSoldierBaseFrame);
            // Build_HomeUI also builds eRoleListForBattle with the same RoleListForBattle class,
            // so both the battle and home teardowns destroy it.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRoleListForBattle);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLevelUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eEvolveFrame);
            // eBloodFrame exists only in the battle set, so this is the only teardown that removes
            // it.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBloodFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePvpBattleWinResultFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePvpBattleLoseResultFrame);
            // eCountDown holds CountDownFrame and is built only by Build_BattleUI.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCountDown);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCardFightFrame);
            // ePlayerLevelUpFrame, eAssistantPopUpFrame and eAssistantPopUpRightFrame are shared
            // with the home set under the same ids and classes, and Destroy_HomeUI removes them
            // too.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePlayerLevelUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAssistantPopUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAssistantPopUpRightFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleWinDott);
            // eBattleWinDott and eBattleLoseDott are separate ids, each with its own call,
            // mirroring steps 22 and 23 of the build.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eBattleLoseDott);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTeachMoveFrame);
            // This is the last DestroyFrame call, so the stack call below runs only after every
            // battle id has been passed to DestroyFrame.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShowRestraintFrame);
            //置顶栈底部帧
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }

        /// <summary>
        /// 构建主城界面
        /// </summary>
        public static void Build_HomeUI()
        {
            // These four frames are built ahead of the numbered steps. Destroy_HomeUI removes the
            // same four ids first, in the same order.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ExchangeCodeFrame>((int)GUIFrameID.eExchangeCodeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//新手兑换码界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StartServerRewardsFrame>((int)GUIFrameID.eStartServerRewardsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//开服礼包街面
            // VIPFrame and PayFrame each have their own id. None of these four is forwarded; the
            // only frame this method forwards is eStageHomeFrame, at its very end.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.VIPFrame>((int)GUIFrameID.eVIPFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//VIP界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PayFrame>((int)GUIFrameID.ePayFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//充值界面
            
            //1 镂空蒙板，需要第一个构建
            //构建好保留（EF_TAB_FRAME_BASE）界面，销毁部分Frame
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StoryBoardFrame>((int)GUIFrameID.eStoryBoardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //2 通用Tab界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TabFrameBaseImpl>((int)GUIFrameID.eTabFrameBaseImple, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //3 卡牌弹出界面            
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SoldierBaseFrame>((int)GUIFrameID.eSoldierBaseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //4 卡牌列表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RoleListFrame>((int)GUIFrameID.eCardListFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);          
            //5 卡牌升级
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.LevelUpFrame>((int)GUIFrameID.eLevelUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //6 卡牌进化
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EvolveFrame>((int)GUIFrameID.eEvolveFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //7 勇者等级系统界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.HomeFrame>((int)GUIFrameID.eStageHomeFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //8 邮件通用Tab界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.MailCommonTabFrame>((int)GUIFrameID.eMailCommonTabFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //9 邮件列表界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.MailFrame>((int)GUIFrameID.eMailFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //10 情报界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.IntelligenceFrame>((int)GUIFrameID.eIntelligenceFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //11 技能树界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SkillsTreeFrame>((int)GUIFrameID.eSkillsTree, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //12 警告提示框
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.WarningMessageFrame>((int)GUIFrameID.eWarningMessage, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //13 玩家信息界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PlayerInfoFrame>((int)GUIFrameID.ePlayerInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //15 装备套装界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopupMenu_Suits>((int)GUIFrameID.ePopupMenuSuitsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //16 装备提示界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopupMenu_Quality>((int)GUIFrameID.ePopupMenuQualityFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //17 商店界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ShopFrame>((int)GUIFrameID.eShopFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //18 爬塔大厅
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TowerInfoTabFrame>((int)GUIFrameID.eTowerInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //19 爬塔英雄培养
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TowerLevelupTabFrame>((int)GUIFrameID.eTowerLevelupFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //20 爬塔技能培养
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TowerSkillTabFrame>((int)GUIFrameID.eTowerSkillFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //21召唤英雄界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GachaFrame>((int)GUIFrameID.eGachaFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //23 社交界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SocialCommonTabFrame>((int)GUIFrameID.eSocialCommonFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //24 好友列表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.FriendListFrame>((int)GUIFrameID.eFriendListFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //25 查找好友
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AddFriendFrame>((int)GUIFrameID.eAddFriendFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //26 好友申请处理
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ApplyFriendFrame>((int)GUIFrameID.eApplyFriendFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //27 碎片兑换界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<homeResInfoFrame>((int)GUIFrameID.ehomeResInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //28 交换君主界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SocialPowerFrame>((int)GUIFrameID.eSocialPower, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // AddSoldier_New is registered under eAddSoldierFrame, whose name differs from the
            // class name. Destroy_HomeUI removes it by that id.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AddSoldier_New>((int)GUIFrameID.eAddSoldierFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //18 竞技场界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ArenaFrame>((int)GUIFrameID.eArenaFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //装备界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TreaSyntheticFrame>((int)GUIFrameID.eTreaSyntheticFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //20 争夺英雄界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RobArena>((int)GUIFrameID.eRobArenaFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //21 争夺英雄详情界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RobFragInfo>((int)GUIFrameID.eRobFragInfo, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // ActitRewdConl is built under eActivReward and destroyed under the same id in
            // Destroy_HomeUI.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActitRewdConl>((int)GUIFrameID.eActivReward, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动详情面板
            //24 勇者等级 新人扫荡界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SweepSettlenebtFrame>((int)GUIFrameID.eSweepSettlenebtFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //25 历史最高胜利
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.HighHistory>((int)GUIFrameID.eHighHistory, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //26 玩家队伍详情界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TeamDetailedPop>((int)GUIFrameID.eArenaDetailed, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //27 排行规则界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RankingListHelp>((int)GUIFrameID.eRankListHelp, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //28 排行位置界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RankFrame>((int)GUIFrameID.eRankList, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //30 竞技商店界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ArenaShop>((int)GUIFrameID.eArenaShop, GUIAssetType.EResoType.EGAT_AUTO_SCALE);                       
            //31 竞技挑战记录界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ChallengeRecord>((int)GUIFrameID.eChallengeRecord, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //32 装备穿戴界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EquipPop>((int)GUIFrameID.eEquipPop, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //33 使用道具界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.UsePropFrame>((int)GUIFrameID.ePropFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//使用道具界面
            // PropInfoConl and FragConl sit next to UsePropFrame. Destroy_HomeUI removes these
            // three ids back to back, through ePropFrame, ePropInfoConl and eFragConl.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PropInfoConl>((int)GUIFrameID.ePropInfoConl, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//道具详情界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.FragConl>((int)GUIFrameID.eFragConl, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//碎片详情界面
            
            
            // Build_SelectMap also builds eSelectMapFrame, eCloudEffectFrame, ePveStageInfoFrame
            // and ePvpStageInfoFrame with the same classes. The home stage therefore registers the
            // map-selection frames under the ids that the map stage uses.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SelectMapFrame>((int)GUIFrameID.eSelectMapFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // eSelectPvpMapFrame is built only here, not by Build_SelectMap, so only
            // Destroy_HomeUI removes it.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SelectPvpMapFrame>((int)GUIFrameID.eSelectPvpMapFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // This method only builds CloudEffectFrame. Build_SelectMap is the one that also calls
            // Active on it.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CloudEffectFrame>((int)GUIFrameID.eCloudEffectFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PveStageInfoFrame>((int)GUIFrameID.ePveStageInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // PvE and PvP stage info use separate ids, so each is built and destroyed by its own
            // call.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpStageInfoFrame>((int)GUIFrameID.ePvpStageInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // eMapBoxFrame is built here beside the stage-info frames, but Destroy_HomeUI removes
            // it near its end.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.MapBoxInfoFrame>((int)GUIFrameID.eMapBoxFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // The id is spelled efriendInfoFrame with a lowercase f, and the DestroyFrame call in
            // Destroy_HomeUI uses that same spelling.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.FriendInfoFrame>((int)GUIFrameID.efriendInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //新手教学界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.NoviceTeachingCardFrame>((int)GUIFrameID.eNoviceTeachingCard, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CardDropInfoFrame>((int)GUIFrameID.eCardDropInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Build_BattleUI builds eAssistantPopUpFrame with the same class, so this id exists in
            // both stage sets.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AssistantPopUpFrame>((int)GUIFrameID.eAssistantPopUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // ReinforceFrame is stored under eRinforceFrame, spelled as in GUIFrameID, and
            // Destroy_HomeUI uses that spelling.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ReinforceFrame>((int)GUIFrameID.eRinforceFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //24 克制表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RingSkillFrame>((int)GUIFrameID.eRingSkillFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //签到日程界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CheckInFrame>((int)GUIFrameID.eCheckInFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //签到介绍
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CheckInHelpFrame>((int)GUIFrameID.eCheckInHelpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //获得礼品界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetGiftFrame>((int)GUIFrameID.eGetGiftFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);            
            //主线任务界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.QuestFrame>((int)GUIFrameID.eQuestFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //每日任务界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DailyQuestFrame>((int)GUIFrameID.eDailyQuestFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);           
            //换阵容
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ChangeFormFrame>((int)GUIFrameID.eChangeFormArmy, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            
            // ConfirmPurchaseFrame and the NoBuyBoxFrame below are separate ids, destroyed one
            // after the other in Destroy_HomeUI.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ConfirmPurchaseFrame>((int)GUIFrameID.eConfirmPurchaseFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//没可购买的盒子时，兑换页面弹出框
            //没盒子购买盒子
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.NoBuyBoxFrame>((int)GUIFrameID.eNoBuyBoxFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //英雄装备切换
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EquipListFrame>((int)GUIFrameID.eEquipListFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The id names here differ from the class names: ControlEqiupFrame uses
            // eControlEquipFrame, TabCardEquipAttr uses eCardAttrWithEquip, and EquipStrengthen
            // uses eEquipStrenthen. Destroy_HomeUI follows the id spelling.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ControlEqiupFrame>((int)GUIFrameID.eControlEquipFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // eCardAttrWithEquip holds TabCardEquipAttr and is removed in Destroy_HomeUI right
            // after eEquipListFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TabCardEquipAttr>((int)GUIFrameID.eCardAttrWithEquip, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EquipStrengthen>((int)GUIFrameID.eEquipStrenthen, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TreaStrengthenFrame>((int)GUIFrameID.eTreaStrengthenFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // eGiftFrame is a different id from eGetGiftFrame, built earlier, and from the
            // numbered gift frames below.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GiftFrame>((int)GUIFrameID.eGiftFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //新手卡牌弹出
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PokerHelper>((int)GUIFrameID.ePokerHelper, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //16 卡牌列表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RoleListForBattle>((int)GUIFrameID.eRoleListForBattle, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            //10 召唤卡牌界面1
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CallHeroCardFrame>((int)GUIFrameID.eCallHeroCardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AddStarFrame>((int)GUIFrameID.eAddStarFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<ExchangeGiftFrame>((int)GUIFrameID.eExchangeGiftFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GMFrame>((int)GUIFrameID.eGMFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // eGetFourGiftsFrame (GetFourGiftsFrame) and eGetFourGiftFrame (GetFourGiftFrame,
            // further down) are two ids that differ by one letter. Both are built here and each is
            // destroyed by its own call.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetFourGiftsFrame>((int)GUIFrameID.eGetFourGiftsFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopUpWinFrame>((int)GUIFrameID.ePopUpWinFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopUpTextWinFrame>((int)GUIFrameID.ePopUpTextWinFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The four PopUp frames each have their own id, and Destroy_HomeUI removes them in the
            // same order.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopUpSimpleWinFrame>((int)GUIFrameID.ePopUpSimpleWinFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopUpSkillFrame>((int)GUIFrameID.ePopUpSkillFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The one-, two-, three- and four-gift frames are built as a group and removed as a
            // group in Destroy_HomeUI.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetOneGiftFrame>((int)GUIFrameID.eGetOneGiftFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetTwoGiftFrame>((int)GUIFrameID.eGetTwoGiftFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetThreeGiftFrame>((int)GUIFrameID.eGetThreeGiftFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetFourGiftFrame>((int)GUIFrameID.eGetFourGiftFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //18 战斗等级提示框
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PlayerLevelUpFrame>((int)GUIFrameID.ePlayerLevelUpFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //21 络夺卡牌界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AssistantPopUpRightFrame>((int)GUIFrameID.eAssistantPopUpRightFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //游戏公告
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GameAnnounFrame>((int)GUIFrameID.eGameAnnounceFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //110 新功能开启界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.NewFeatureUnlockFrame>((int)GUIFrameID.eNewFeatureUnlockFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            
            //活动
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GameActivityFrame>((int)GUIFrameID.eGameActivityFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动面板
            // Destroy_HomeUI removes eActivTackFrame near its top and the other activity ids in
            // the activity block near its end.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActivityBattleFrame>((int)GUIFrameID.eActivityBattleFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动地图
            // ActivityTakingFrame is stored under eActivTackFrame, whose spelling differs from the
            // class name.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActivityTakingFrame>((int)GUIFrameID.eActivTackFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动领取详情面板
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TimeLimitBattleBaseFrame>((int)GUIFrameID.eTimeLimitBattleFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//限时活动战斗界面

            // eAct_DottFrame has its own DestroyFrame call after the activity block in
            // Destroy_HomeUI, matching its place here.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActDottContentFrame>((int)GUIFrameID.eAct_DottFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动对白

            //冒险模式===================
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottFrame>((int)GUIFrameID.eDottFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//地图界面
            // Each Dott panel id here has one matching DestroyFrame call in the adventure block of
            // Destroy_HomeUI, in the same order.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottEnemyDetail>((int)GUIFrameID.eDottEnemyDetailFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//敌人详情面板
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottChangeFormFrame>((int)GUIFrameID.eDottChangeForm, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//冒险换阵容
            // DottBoxDetail uses eDottBoxFrame, and DottSupplyDetail below uses eDottSupplyFrame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottBoxDetail>((int)GUIFrameID.eDottBoxFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//宝箱详情面板
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottSupplyDetail>((int)GUIFrameID.eDottSupplyFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//补给详情
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottRankFrame>((int)GUIFrameID.eDottRankFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//排行

            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActStageInfoFrame>((int)GUIFrameID.eActStageInfo, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动关卡详情面板

            // TargetPlayerDetailedPop, under eTargetDetailDetailed, is the last frame built.
            // Destroy_HomeUI likewise removes it last, before the stack call.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TargetPlayerDetailedPop>((int)GUIFrameID.eTargetDetailDetailed, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // eStageHomeFrame is built at step 7 but forwarded only here, once every home frame is
            // registered. Moving this call earlier would forward it while later BuildFrame calls
            // are still pending.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageHomeFrame);
            
        }
        /// <summary>
        /// 销毁主城界面
        /// </summary>
        public static void Destroy_HomeUI()
        {
            // Removes home frames by id. The order roughly follows Build_HomeUI but is not its
            // reverse.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eExchangeCodeFrame);//新手兑换码界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStartServerRewardsFrame);//开服礼包界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eVIPFrame);//VIP界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePayFrame);//充值界面
            // eActivTackFrame is removed here, well before the other activity ids.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eActivTackFrame);//活动领取详情面板
            // eStoryBoardFrame and eTabFrameBaseImple are battle ids as well, so this removes them
            // even when Build_BattleUI created them.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStoryBoardFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTabFrameBaseImple);
            // eStageHomeFrame, the frame that Build_HomeUI forwards, is removed early, before most
            // of the panels built after it.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStageHomeFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSoldierBaseFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eLevelUpFrame);
            // eCardListFrame holds RoleListFrame. The battle list id eRoleListForBattle is
            // destroyed separately further down.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCardListFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eEvolveFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eArenaFrame);
            // The ranking and arena panels are split across this block and the one after the blank
            // line. Check both blocks when adding or removing an arena frame.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRankListHelp);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSweepSettlenebtFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eEquipPop);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eHighHistory);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePropFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePropInfoConl);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eFragConl);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eActivReward);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRobFragInfo);
            // eTreaStrengthenFrame is destroyed here, away from the other equipment ids further
            // down.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTreaStrengthenFrame);

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSkillsTree);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eArenaDetailed);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRankList);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eArenaShop);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eChallengeRecord);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopupMenuWeaponFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eWarningMessage);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMailCommonTabFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMailFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eIntelligenceFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePlayerInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopupMenuSuitsFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopupMenuQualityFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShopFrame);
            // eSocialPower is removed ahead of the other social ids (eSocialCommonFrame,
            // eFriendListFrame and the rest), which come a few lines later.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSocialPower);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTowerInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTowerLevelupFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTowerSkillFrame);
            // eGachaFrame holds GachaFrame and appears only in the home set.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGachaFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSocialCommonFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eFriendListFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAddFriendFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eApplyFriendFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ehomeResInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAddSoldierFrame);
            // Destroy_SelectMap removes these same map-selection ids. Running both teardowns, as
            // ShutDown does, passes each of them to DestroyFrame twice.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSelectMapFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSelectPvpMapFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCloudEffectFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShopFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePveStageInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePvpStageInfoFrame);
            
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.efriendInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eNoviceTeachingCard);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCardDropInfoFrame);
            // eAssistantPopUpFrame is shared with the battle set, so Destroy_BattleUI also removes
            // it.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAssistantPopUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRinforceFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRingSkillFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCheckInFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCheckInHelpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetGiftFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eQuestFrame);
            // eQuestFrame and eDailyQuestFrame are separate ids, each with its own call.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDailyQuestFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eChangeFormArmy);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eConfirmPurchaseFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eNoBuyBoxFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eControlEquipFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eEquipListFrame);
            // The equipment ids here use the id spelling, not the class names, for example
            // eEquipStrenthen for EquipStrengthen.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCardAttrWithEquip);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eEquipStrenthen);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGiftFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePokerHelper);
            // eRoleListForBattle is shared with the battle set, so Destroy_BattleUI also passes
            // this id.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eRoleListForBattle);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCallHeroCardFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAddStarFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eExchangeGiftFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGMFrame);
            // eGetFourGiftsFrame here and eGetFourGiftFrame below are different ids, and both
            // calls are needed.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetFourGiftsFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopUpWinFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopUpTextWinFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopUpSimpleWinFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePopUpSkillFrame);
            
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetOneGiftFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetTwoGiftFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetThreeGiftFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGetFourGiftFrame);
            // ePlayerLevelUpFrame and eAssistantPopUpRightFrame are shared with the battle set in
            // the same way.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePlayerLevelUpFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAssistantPopUpRightFrame);
            // eGameAnnounceFrame holds GameAnnounFrame and is built only by Build_HomeUI.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGameAnnounceFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eNewFeatureUnlockFrame);
            // eMapBoxFrame is removed here, after the other map-related ids that were destroyed
            // earlier.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eMapBoxFrame);

            //活动
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGameActivityFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eActivityBattleFrame);
            // eTimeLimitBattleFrame holds TimeLimitBattleBaseFrame and appears only in the home
            // set.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTimeLimitBattleFrame);

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAct_DottFrame);
            
            //冒险模式===================
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottFrame);//地图界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottEnemyDetailFrame);//敌人详情面板
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottChangeForm);//冒险换阵容
            // The box and supply panels are removed in the same order they are built in the
            // adventure block.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottBoxFrame);//宝箱详情面板
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottSupplyFrame);//补给详情
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eDottRankFrame);//排行

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eActStageInfo);//活动关卡详情面板

            // This is the last frame removed, so the Bottom4FrameStack call below runs after every
            // home id has been passed to DestroyFrame.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eTargetDetailDetailed);

            //置顶栈底部帧
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }



        /// <summary>
        /// 选择关卡界面构建
        /// </summary>
        public static void Build_SelectMap()
        {
            //1 商店界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ShopFrame>((int)GUIFrameID.eShopFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //2 选择地图界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SelectMapFrame>((int)GUIFrameID.eSelectMapFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //3 简易关卡详细信息界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PveStageInfoFrame>((int)GUIFrameID.ePveStageInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //4 简易关卡详细信息界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpStageInfoFrame>((int)GUIFrameID.ePvpStageInfoFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            //5 战斗场景里的浮云
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CloudEffectFrame>((int)GUIFrameID.eCloudEffectFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Active receives the id of the CloudEffectFrame just built, so it must stay after the
            // BuildFrame call above. It is the only frame this method activates directly.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCloudEffectFrame);

            // eSelectMapFrame is forwarded last, once all five frames exist.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSelectMapFrame);
        }
        /// <summary>
        /// 选择关卡界面销毁
        /// </summary>
        public static void Destroy_SelectMap()
        {
            // Destroys the five ids that Build_SelectMap builds, in a different order.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSelectMapFrame);
            // Build_HomeUI also builds these stage-info ids, so this removes them whichever method
            // created them.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePveStageInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.ePvpStageInfoFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCloudEffectFrame);
            // eShopFrame is built first by Build_SelectMap but removed last here. It is also a
            // home id, so this call removes the home stage's shop frame as well.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eShopFrame);
            //置顶栈底部帧
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }

        /// <summary>
        /// 构建登录界面
        /// </summary>
        public static void Build_LoginUI()
        {
            //1 创建登录界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StageLoginFrame>((int)GUIFrameID.eStageLoginFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //2 选择账号界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AccountFrame>((int)GUIFrameID.eAccountFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //3 服务器列表界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectServer>((int)GUIFrameID.eSelectServer, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //4 创建loading界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.LoadingBootFrame>((int)GUIFrameID.eGUIFrameBootLoading, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // CreatePlayerFrame is built before the loading frame is forwarded, so every C# login
            // frame exists when ForwardFrame runs.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CreatePlayerFrame>((int)GUIFrameID.eCreatePlayerFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Forwarding happens before BuildLuaFrame, so the loading frame is forwarded while
            // only the C# login frames are registered.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGUIFrameBootLoading);
            // The stage's Lua frames, ids 210-219 as LuaMain.lua registers them; the first one opens.
            GUIFrameMgrFactory.GetInstance().BuildLuaFrame(ELuaFrameType.eLuaStageLogin);
            // The id is the ELuaFrameType value multiplied by ten; for example, an enum value of 4
            // would give id 40. Changing the enum value therefore changes which id Active opens.
            // The Lua frame is opened with Active, not ForwardFrame.
            GUIFrameMgrFactory.GetInstance().Active((int)ELuaFrameType.eLuaStageLogin * 10);

        }
        /// <summary>
        /// 销毁登录界面
        /// </summary>
        public static void Destroy_LoginUI()
        {
            // Removes the C# login frames first, then the Lua frames, and then calls the stack
            // method.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eStageLoginFrame);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eAccountFrame);
            // eSelectServer holds SelectServer and is built only by Build_LoginUI.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eSelectServer);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eCreatePlayerFrame);
            // eGUIFrameBootLoading is shared with Build_StageBootUI, so this also removes a
            // loading frame that the boot stage built.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eGUIFrameBootLoading);
            // DestroyLuaFrame takes the same ELuaFrameType passed to BuildLuaFrame, not the
            // times-ten id used with Active.
            GUIFrameMgrFactory.GetInstance().DestroyLuaFrame(ELuaFrameType.eLuaStageLogin);
            //置顶栈底部帧
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }

        /// <summary>
        /// 进行终止界面的构建
        /// </summary>
        public static void ShutDown()
        {
            // Runs all six teardowns without checking which stages were built. Ids shared between
            // stages, such as the loading frame, the battle and home shared frames and the
            // map-selection frames, reach DestroyFrame more than once.
            Destroy_CommonUI();
            // Destroy_StageBootUI removes eGUIFrameBootLoading here, before Destroy_LoginUI passes
            // the same id again at the end.
            Destroy_StageBootUI();
            // The battle teardown runs before the home teardown, so it removes the shared battle
            // and home frames first, and Destroy_HomeUI then repeats those ids.
            Destroy_BattleUI();
            // Destroy_HomeUI also passes the map-selection ids that Destroy_SelectMap repeats on
            // the next line.
            Destroy_HomeUI();
            // The battle, home, map and login teardowns each call Bottom4FrameStack(true) once, so
            // a full shutdown calls it four times.
            Destroy_SelectMap();
            // Login goes last, after Destroy_CommonUI has already removed the common waiting frame
            // at the start.
            Destroy_LoginUI();
        }
    }
}

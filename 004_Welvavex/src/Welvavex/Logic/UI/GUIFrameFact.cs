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
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.WaitingBlockFrame>((int)GUIFrameDefine.EFrameID.EF_WAITING_BLOCK, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
        }
        /// <summary>
        /// 尽量不要销毁通用界面
        /// </summary>
        public static void Destroy_CommonUI()
        {
            //销毁等待界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_WAITING_BLOCK);
        }


        /// <summary>
        /// 构建StageBoot界面
        /// </summary>
        public static void Build_StageBootUI()
        {
            //1 创建炎扰层
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.UpdatingFrame>((int)GUIFrameDefine.EFrameID.EF_UPDATING_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //2 创建开机界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.LoadingBootFrame>((int)GUIFrameDefine.EFrameID.EF_LOADING_BOOT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Open the loading screen only after both boot frames are built, so the frame being
            // brought forward already exists. The updating frame is built but not forwarded.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameDefine.EFrameID.EF_LOADING_BOOT_FRAME);
        }
        /// <summary>
        /// 销毁StageBoot界面
        /// </summary>
        public static void Destroy_StageBootUI()
        {
            // The login stage also builds EF_LOADING_BOOT_FRAME. Destroying the boot group after
            // login has built its frames also removes the login stage's loading screen.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_UPDATING_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_LOADING_BOOT_FRAME);

        }


        /// <summary>
        /// 构建战斗界面
        /// </summary>
        public static void Build_BattleUI()
        {
            //1 创建战斗界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StageBattleFrame>((int)GUIFrameDefine.EFrameID.EF_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The battle frame and its EM variant are both built for every battle. Only one is
            // likely in use at a time, but both must exist before either can be forwarded.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StageBattleFrameEm>((int)GUIFrameDefine.EFrameID.EF_BATTLE_EM, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//魔法英雄剧情战斗界面
            //2 创建剧情界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StoryBoardFrame>((int)GUIFrameDefine.EFrameID.EF_STORY_BOARD, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //3 创建战胜界面           
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleWinResultFrame>((int)GUIFrameDefine.EFrameID.EF_BATTLE_WIN_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //4 创建战败界面           
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleLoseResultFrame>((int)GUIFrameDefine.EFrameID.EF_BATTLE_LOSE_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //5 竞技场络夺获胜界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpRobWinAndLoseFrame>((int)GUIFrameDefine.EFrameID.EF_PVP_ROB_WIN_OR_LOSE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //7 竞技场胜利失败通用界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleWinLuckDrawFrame>((int)GUIFrameDefine.EFrameID.EF_BATTLE_WIN_OR_EQUAL_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //8 通用Tab界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TabFrameBaseImpl>((int)GUIFrameDefine.EFrameID.EF_TAB_FRAME_BASE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //9 卡牌弹出界面           
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SoldierBaseFrame>((int)GUIFrameDefine.EFrameID.EF_SOLDIER, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //10 卡牌列表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RoleListForBattle>((int)GUIFrameDefine.EFrameID.EF_ROLELIST_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //11 卡牌升级
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.LevelUpFrame>((int)GUIFrameDefine.EFrameID.EF_LEVELUP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //12 卡牌进化
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EvolveFrame>((int)GUIFrameDefine.EFrameID.EF_EVOLVE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //13 血量卡片界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BloodFrame>((int)GUIFrameDefine.EFrameID.EF_BLOOD_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //14 竞技场战斗胜利界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpBattleWinResultFrame>((int)GUIFrameDefine.EFrameID.EF_PVP_BATTLE_WIN_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //15 竞技场战斗失败界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpBattleLoseResultFrame>((int)GUIFrameDefine.EFrameID.EF_PVP_BATTLE_LOSE_RESULT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //16 扔骰子界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CountDownFrame>((int)GUIFrameDefine.EFrameID.EF_COUNT_DOWN_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //17 扣卡牌界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CardFightFrame>((int)GUIFrameDefine.EFrameID.EF_CARD_FIGHT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //18 战斗等级提示框
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PlayerLevelUpFrame>((int)GUIFrameDefine.EFrameID.EF_PLAYER_LEVELUP_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //20 新手引导荷米斯弹出框
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AssistantPopUpFrame>((int)GUIFrameDefine.EFrameID.EF_ASSISTANT_POP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //21 竞技场络夺卡牌界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AssistantPopUpRightFrame>((int)GUIFrameDefine.EFrameID.EF_ASSISTANT_POP_RIGHT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //22 胜利对白
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleWinDott>((int)GUIFrameDefine.EFrameID.EF_WIN_DOTT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //23 失败对白
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.BattleLoseDott>((int)GUIFrameDefine.EFrameID.EF_LOSE_DOTT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //24 克制
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ShowRestraintFrame>((int)GUIFrameDefine.EFrameID.EF_SHOW_RESTRAINT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //25 教学漫画界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TeachMoveFrame>((int)GUIFrameDefine.EFrameID.EF_TEACH_MOVE_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

        }
        /// <summary>
        /// 销毁战斗界面
        /// </summary>
        public static void Destroy_BattleUI()
        {
            // Battle and home build several of the same IDs: story board, tab base, soldier,
            // level-up, evolve, battle role list, player level-up, and both assistant pop-ups.
            // Destroying the battle group removes these frames whichever stage built them.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_BATTLE);
            // The EM battle frame is destroyed together with the battle frame it was built beside.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_BATTLE_EM);//魔法英雄剧情战斗界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_STORY_BOARD);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_BATTLE_WIN_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_BATTLE_LOSE_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PVP_ROB_WIN_OR_LOSE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_BATTLE_WIN_OR_EQUAL_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TAB_FRAME_BASE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SOLDIER);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ROLELIST_BATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_LEVELUP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EVOLVE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_BLOOD_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PVP_BATTLE_WIN_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PVP_BATTLE_LOSE_RESULT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_COUNT_DOWN_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CARD_FIGHT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PLAYER_LEVELUP_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ASSISTANT_POP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ASSISTANT_POP_RIGHT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_WIN_DOTT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_LOSE_DOTT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TEACH_MOVE_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SHOW_RESTRAINT);
            //置顶栈底部帧
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }

        /// <summary>
        /// 构建主城界面
        /// </summary>
        public static void Build_HomeUI()
        {
            // These four frames are built ahead of the story board, even though the story board's
            // comment says the mask must be built first. Keep this order unless you know why the
            // mask needs to come first.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ExchangeCodeFrame>((int)GUIFrameDefine.EFrameID.EF_EXCHANGE_CODE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//新手兑换码界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StartServerRewardsFrame>((int)GUIFrameDefine.EFrameID.EF_STARTSERVER_REWARDS_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//开服礼包街面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.VIPFrame>((int)GUIFrameDefine.EFrameID.EF_VIP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//VIP界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PayFrame>((int)GUIFrameDefine.EFrameID.EF_PAY, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//充值界面
            
            //1 镂空蒙板，需要第一个构建
            //构建好保留（EF_TAB_FRAME_BASE）界面，销毁部分Frame
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StoryBoardFrame>((int)GUIFrameDefine.EFrameID.EF_STORY_BOARD, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //2 通用Tab界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TabFrameBaseImpl>((int)GUIFrameDefine.EFrameID.EF_TAB_FRAME_BASE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //3 卡牌弹出界面            
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SoldierBaseFrame>((int)GUIFrameDefine.EFrameID.EF_SOLDIER, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //4 卡牌列表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RoleListFrame>((int)GUIFrameDefine.EFrameID.EF_ROLELIST, GUIAssetType.EResoType.EGAT_AUTO_SCALE);          
            //5 卡牌升级
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.LevelUpFrame>((int)GUIFrameDefine.EFrameID.EF_LEVELUP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //6 卡牌进化
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EvolveFrame>((int)GUIFrameDefine.EFrameID.EF_EVOLVE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //7 勇者等级系统界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.HomeFrame>((int)GUIFrameDefine.EFrameID.EF_HOME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //8 邮件通用Tab界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.MailCommonTabFrame>((int)GUIFrameDefine.EFrameID.EF_MAIL_COMMON_TAB, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //9 邮件列表界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.MailFrame>((int)GUIFrameDefine.EFrameID.EF_MAIL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //10 情报界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.IntelligenceFrame>((int)GUIFrameDefine.EFrameID.EF_INTELLIGENCE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //11 技能树界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SkillsTreeFrame>((int)GUIFrameDefine.EFrameID.EF_SKILLS_TREE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //12 警告提示框
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.WarningMessageFrame>((int)GUIFrameDefine.EFrameID.EF_WARNING_MESSAGE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //13 玩家信息界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PlayerInfoFrame>((int)GUIFrameDefine.EFrameID.EF_PLAYERINFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //15 装备套装界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopupMenu_Suits>((int)GUIFrameDefine.EFrameID.EF_POPUP_MENU_SUITS, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //16 装备提示界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopupMenu_Quality>((int)GUIFrameDefine.EFrameID.EF_POPUP_MENU_QUALITY, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //17 商店界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ShopFrame>((int)GUIFrameDefine.EFrameID.EF_SHOP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //18 爬塔大厅
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TowerInfoTabFrame>((int)GUIFrameDefine.EFrameID.EF_TOWERINFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //19 爬塔英雄培养
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TowerLevelupTabFrame>((int)GUIFrameDefine.EFrameID.EF_TOWERLEVELUP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //20 爬塔技能培养
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TowerSkillTabFrame>((int)GUIFrameDefine.EFrameID.EF_TOWERSKILL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //21召唤英雄界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GachaFrame>((int)GUIFrameDefine.EFrameID.EF_GACHA_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //23 社交界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SocialCommonTabFrame>((int)GUIFrameDefine.EFrameID.EF_CONTACT_COMMON_TAB, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //24 好友列表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.FriendListFrame>((int)GUIFrameDefine.EFrameID.EF_FRIEND_LIST_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //25 查找好友
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AddFriendFrame>((int)GUIFrameDefine.EFrameID.EF_ADD_FREIND_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //26 好友申请处理
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ApplyFriendFrame>((int)GUIFrameDefine.EFrameID.EF_APPLY_FRIEND_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //27 碎片兑换界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<homeResInfoFrame>((int)GUIFrameDefine.EFrameID.EF_RES_INFO_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //28 交换君主界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SocialPowerFrame>((int)GUIFrameDefine.EFrameID.EF_SOCIAL_CHANGEPOWER_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The add-soldier frame is destroyed with the home group under EF_ADDSOLDIER.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AddSoldier_New>((int)GUIFrameDefine.EFrameID.EF_ADDSOLDIER, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //18 竞技场界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ArenaFrame>((int)GUIFrameDefine.EFrameID.EF_ARENA, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //装备界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TreaSyntheticFrame>((int)GUIFrameDefine.EFrameID.EF_TREASYNTHETIC, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //20 争夺英雄界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RobArena>((int)GUIFrameDefine.EFrameID.EF_ROBFRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //21 争夺英雄详情界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RobFragInfo>((int)GUIFrameDefine.EFrameID.EF_ROBFRRAGINFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // The activity detail panel is built under EF_ACTIVITY_INFO and destroyed with the
            // home group.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActitRewdConl>((int)GUIFrameDefine.EFrameID.EF_ACTIVITY_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动详情面板
            //24 勇者等级 新人扫荡界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SweepSettlenebtFrame>((int)GUIFrameDefine.EFrameID.EF_SWEEP_SETTLENEBT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //25 历史最高胜利
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.HighHistory>((int)GUIFrameDefine.EFrameID.EF_HIGH_HISTORY, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //26 玩家队伍详情界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TeamDetailedPop>((int)GUIFrameDefine.EFrameID.EF_HIGH_TEAM, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //27 排行规则界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RankingListHelp>((int)GUIFrameDefine.EFrameID.EF_RANKING_HELP_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //28 排行位置界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RankFrame>((int)GUIFrameDefine.EFrameID.EF_RANKING_CONT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //30 竞技商店界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ArenaShop>((int)GUIFrameDefine.EFrameID.EF_ARENASHOP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);                       
            //31 竞技挑战记录界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ChallengeRecord>((int)GUIFrameDefine.EFrameID.EF_CHALLENGERECORD, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //32 装备穿戴界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EquipPop>((int)GUIFrameDefine.EFrameID.EF_EQUIP_POP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //33 使用道具界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.UsePropFrame>((int)GUIFrameDefine.EFrameID.EF_USE_PROP_NEW, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//使用道具界面
            // The prop detail and fragment detail pop-ups are built next to the use-prop frame
            // they open from.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PropInfoConl>((int)GUIFrameDefine.EFrameID.EF_PROP_INFO_CONL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//道具详情界面
            // Destroyed under EF_FRAG_CONL with the other prop frames.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.FragConl>((int)GUIFrameDefine.EFrameID.EF_FRAG_CONL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//碎片详情界面
            
            
            // Home also builds the map selection, PvP map and cloud frames. Build_SelectMap builds
            // the same IDs again, so those IDs exist either way.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SelectMapFrame>((int)GUIFrameDefine.EFrameID.EF_SELECT_MAP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SelectPvpMapFrame>((int)GUIFrameDefine.EFrameID.EF_SELECT_PVP_MAP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CloudEffectFrame>((int)GUIFrameDefine.EFrameID.EF_CLOUD_EFFECT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // The PvE and PvP stage info pop-ups are built with the map frames so that selecting a
            // node can open them.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PveStageInfoFrame>((int)GUIFrameDefine.EFrameID.EF_STAGE_NODE_DETAILED_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpStageInfoFrame>((int)GUIFrameDefine.EFrameID.EF_PVP_NODE_DETAILED_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The map box info frame is destroyed near the end of Destroy_HomeUI rather than
            // beside the map frames.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.MapBoxInfoFrame>((int)GUIFrameDefine.EFrameID.EF_BOX_INFO_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            // The friend info pop-up sits with the other social frames in the tear-down list.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.FriendInfoFrame>((int)GUIFrameDefine.EFrameID.EF_FRIEND_INFO_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //新手教学界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.NoviceTeachingCardFrame>((int)GUIFrameDefine.EFrameID.EF_NOVICE_TEACHING_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The card drop info pop-up belongs to the home group only.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CardDropInfoFrame>((int)GUIFrameDefine.EFrameID.EF_CARD_DROP_INFO_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // EF_ASSISTANT_POP is built in both the battle and home groups under the same ID.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AssistantPopUpFrame>((int)GUIFrameDefine.EFrameID.EF_ASSISTANT_POP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The reinforce frame is destroyed with the home group.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ReinforceFrame>((int)GUIFrameDefine.EFrameID.EF_REINFORCE_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //24 克制表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RingSkillFrame>((int)GUIFrameDefine.EFrameID.EF_RING_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //签到日程界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CheckInFrame>((int)GUIFrameDefine.EFrameID.EF_CHECKIN_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //签到介绍
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CheckInHelpFrame>((int)GUIFrameDefine.EFrameID.EF_CHECKIN_HELP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //获得礼品界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetGiftFrame>((int)GUIFrameDefine.EFrameID.EF_GETGIFT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);            
            //主线任务界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.QuestFrame>((int)GUIFrameDefine.EFrameID.EF_QUEST, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //每日任务界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DailyQuestFrame>((int)GUIFrameDefine.EFrameID.EF_DAILYQUEST, GUIAssetType.EResoType.EGAT_AUTO_SCALE);           
            //换阵容
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ChangeFormFrame>((int)GUIFrameDefine.EFrameID.EF_CHANGEFORM_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            
            // The purchase confirmation pop-up is built before NoBuyBoxFrame, beside the
            // box-buying flow it serves.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ConfirmPurchaseFrame>((int)GUIFrameDefine.EFrameID.EF_COMFIRMPURCHASEBOX, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//没可购买的盒子时，兑换页面弹出框
            //没盒子购买盒子
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.NoBuyBoxFrame>((int)GUIFrameDefine.EFrameID.EF_NOBUY_BOX, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //英雄装备切换
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EquipListFrame>((int)GUIFrameDefine.EFrameID.EF_EQUIP_LIST, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The equipment wear, attribute and strengthen frames are built together. Their IDs
            // are all destroyed in the home tear-down.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ControlEqiupFrame>((int)GUIFrameDefine.EFrameID.EF_EQUIPWEAR_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The attribute tab is built under EF_EQUIP_ATTR.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TabCardEquipAttr>((int)GUIFrameDefine.EFrameID.EF_EQUIP_ATTR, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Equipment strengthen is built under EF_EQUIP_STRENGTHEN.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.EquipStrengthen>((int)GUIFrameDefine.EFrameID.EF_EQUIP_STRENGTHEN, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Treasure strengthen is built under EF_TREA_STRENGTHEN.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TreaStrengthenFrame>((int)GUIFrameDefine.EFrameID.EF_TREA_STRENGTHEN, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The gift frame is built under EF_GIFT_FRAME.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GiftFrame>((int)GUIFrameDefine.EFrameID.EF_GIFT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //新手卡牌弹出
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PokerHelper>((int)GUIFrameDefine.EFrameID.EF_POKER_HELPER, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //16 卡牌列表
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.RoleListForBattle>((int)GUIFrameDefine.EFrameID.EF_ROLELIST_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            //10 召唤卡牌界面1
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CallHeroCardFrame>((int)GUIFrameDefine.EFrameID.EF_CALL_BOARD_CARD, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The add-star board is built next to the call-hero card frame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AddStarFrame>((int)GUIFrameDefine.EFrameID.EF_ADD_STAR_BOARD, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The exchange gift frame is built under EF_EXCHANGE_FRAME.
            GUIFrameMgrFactory.GetInstance().BuildFrame<ExchangeGiftFrame>((int)GUIFrameDefine.EFrameID.EF_EXCHANGE_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The GM frame is built with the home group like any other home frame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GMFrame>((int)GUIFrameDefine.EFrameID.EF_GM_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // EF_GET_FOUR_GIFTS and EF_GET_FOUR_TIME_GIFT are separate IDs with separate frame
            // types.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetFourGiftsFrame>((int)GUIFrameDefine.EFrameID.EF_GET_FOUR_GIFTS, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The three pop-up window variants each have their own ID.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopUpWinFrame>((int)GUIFrameDefine.EFrameID.EF_POPUP_WIN_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopUpTextWinFrame>((int)GUIFrameDefine.EFrameID.EF_POPUP_TEXT_WIN_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopUpSimpleWinFrame>((int)GUIFrameDefine.EFrameID.EF_POPUP_SIMPLE_WIN, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The skill pop-up is built under EF_POPUP_SKILL_FRAME.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PopUpSkillFrame>((int)GUIFrameDefine.EFrameID.EF_POPUP_SKILL_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // The one, two, three and four gift frames are built in sequence and destroyed in the
            // same sequence.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetOneGiftFrame>((int)GUIFrameDefine.EFrameID.EF_GET_ONE_GIFT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetTwoGiftFrame>((int)GUIFrameDefine.EFrameID.EF_GET_TWO_GIFT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetThreeGiftFrame>((int)GUIFrameDefine.EFrameID.EF_GET_THREE_GIFT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GetFourGiftFrame>((int)GUIFrameDefine.EFrameID.EF_GET_FOUR_TIME_GIFT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //18 战斗等级提示框
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PlayerLevelUpFrame>((int)GUIFrameDefine.EFrameID.EF_PLAYER_LEVELUP_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //21 络夺卡牌界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AssistantPopUpRightFrame>((int)GUIFrameDefine.EFrameID.EF_ASSISTANT_POP_RIGHT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //游戏公告
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GameAnnounFrame>((int)GUIFrameDefine.EFrameID.EF_GAME_ANNOUN_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //110 新功能开启界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.NewFeatureUnlockFrame>((int)GUIFrameDefine.EFrameID.EF_NEW_FEATURE_UNLOCK_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            
            //活动
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.GameActivityFrame>((int)GUIFrameDefine.EFrameID.EF_GAMEACTIVITY, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动面板
            // The activity map, claim detail and time-limited battle frames are built after the
            // activity panel they open from.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActivityBattleFrame>((int)GUIFrameDefine.EFrameID.EF_ACTIVITYBATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动地图
            // EF_ACTIVITY_TAKE_INFO is destroyed near the top of Destroy_HomeUI, not with the
            // other activity frames.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActivityTakingFrame>((int)GUIFrameDefine.EFrameID.EF_ACTIVITY_TAKE_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动领取详情面板
            // The time-limited battle frame is built with the home group, not the battle group.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TimeLimitBattleBaseFrame>((int)GUIFrameDefine.EFrameID.EF_TIMELIMIT_BATTLE, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//限时活动战斗界面

            // The activity dialogue frame is destroyed under EF_ACT_DOTT.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActDottContentFrame>((int)GUIFrameDefine.EFrameID.EF_ACT_DOTT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动对白

            //冒险模式===================
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottFrame>((int)GUIFrameDefine.EFrameID.EF_DOTT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//地图界面
            // The adventure-mode detail panels are built after the adventure map frame.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottEnemyDetail>((int)GUIFrameDefine.EFrameID.EF_DOTT_ENEMY_DETAIL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//敌人详情面板
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottChangeFormFrame>((int)GUIFrameDefine.EFrameID.EF_DOTT_CHANGEFORM, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//冒险换阵容
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottBoxDetail>((int)GUIFrameDefine.EFrameID.EF_DOTT_BOX_DETAIL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//宝箱详情面板
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottSupplyDetail>((int)GUIFrameDefine.EFrameID.EF_DOTT_SUPPLY_DETAIL, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//补给详情
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.DottRankFrame>((int)GUIFrameDefine.EFrameID.EF_DOTT_RANK, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//排行

            // The activity stage detail panel is destroyed under EF_ACT_STAGE_INFO.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ActStageInfoFrame>((int)GUIFrameDefine.EFrameID.EF_ACT_STAGE_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);//活动关卡详情面板

            // The target player pop-up is the last frame built before home is brought forward.
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.TargetPlayerDetailedPop>((int)GUIFrameDefine.EFrameID.EF_TARGRT_PLAYER, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Bring the home frame forward only after every home frame is built. Any menu or
            // pop-up the home screen opens then already exists.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameDefine.EFrameID.EF_HOME);
            
        }
        /// <summary>
        /// 销毁主城界面
        /// </summary>
        public static void Destroy_HomeUI()
        {
            // Each home frame built in Build_HomeUI should be destroyed in this list. A frame left
            // out stays alive after the home stage is destroyed.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EXCHANGE_CODE);//新手兑换码界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_STARTSERVER_REWARDS_FRAME);//开服礼包界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_VIP);//VIP界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PAY);//充值界面
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ACTIVITY_TAKE_INFO);//活动领取详情面板
            // The story board mask and the tab base were built first in the home stage. They are
            // removed here with the other home frames, before the bottom of the frame stack is
            // brought back to the top.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_STORY_BOARD);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TAB_FRAME_BASE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_HOME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SOLDIER);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_LEVELUP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ROLELIST);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EVOLVE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ARENA);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_RANKING_HELP_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SWEEP_SETTLENEBT_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EQUIP_POP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_HIGH_HISTORY);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_USE_PROP_NEW);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PROP_INFO_CONL);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_FRAG_CONL);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ACTIVITY_INFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ROBFRRAGINFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TREA_STRENGTHEN);

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SKILLS_TREE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_HIGH_TEAM);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_RANKING_CONT_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ARENASHOP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CHALLENGERECORD);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_POPUP_MENU_WEAPON);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_WARNING_MESSAGE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_MAIL_COMMON_TAB);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_MAIL);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_INTELLIGENCE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PLAYERINFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_POPUP_MENU_SUITS);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_POPUP_MENU_QUALITY);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SHOP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SOCIAL_CHANGEPOWER_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TOWERINFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TOWERLEVELUP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TOWERSKILL);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GACHA_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CONTACT_COMMON_TAB);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_FRIEND_LIST_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ADD_FREIND_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_APPLY_FRIEND_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_RES_INFO_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ADDSOLDIER);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SELECT_MAP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SELECT_PVP_MAP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CLOUD_EFFECT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SHOP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_STAGE_NODE_DETAILED_INFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PVP_NODE_DETAILED_INFO);
            
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_FRIEND_INFO_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_NOVICE_TEACHING_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CARD_DROP_INFO_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ASSISTANT_POP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_REINFORCE_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_RING_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CHECKIN_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CHECKIN_HELP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GETGIFT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_QUEST);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_DAILYQUEST);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CHANGEFORM_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_COMFIRMPURCHASEBOX);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_NOBUY_BOX);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EQUIPWEAR_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EQUIP_LIST);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EQUIP_ATTR);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EQUIP_STRENGTHEN);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GIFT_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_POKER_HELPER);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ROLELIST_BATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CALL_BOARD_CARD);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ADD_STAR_BOARD);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_EXCHANGE_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GM_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GET_FOUR_GIFTS);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_POPUP_WIN_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_POPUP_TEXT_WIN_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_POPUP_SIMPLE_WIN);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_POPUP_SKILL_FRAME);
            
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GET_ONE_GIFT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GET_TWO_GIFT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GET_THREE_GIFT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GET_FOUR_TIME_GIFT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PLAYER_LEVELUP_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ASSISTANT_POP_RIGHT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GAME_ANNOUN_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_NEW_FEATURE_UNLOCK_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_BOX_INFO_FRAME);

            //活动
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_GAMEACTIVITY);
            // The activity map and time-limited battle frames are destroyed together after the
            // activity panel.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ACTIVITYBATTLE);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TIMELIMIT_BATTLE);

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ACT_DOTT);
            
            //冒险模式===================
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_DOTT_FRAME);//地图界面
            // The adventure-mode panels are destroyed in the same order they were built.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_DOTT_ENEMY_DETAIL);//敌人详情面板
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_DOTT_CHANGEFORM);//冒险换阵容
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_DOTT_BOX_DETAIL);//宝箱详情面板
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_DOTT_SUPPLY_DETAIL);//补给详情
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_DOTT_RANK);//排行

            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ACT_STAGE_INFO);//活动关卡详情面板

            // The target player pop-up is destroyed last, just before the bottom of the stack is
            // brought back to the top.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_TARGRT_PLAYER);

            //置顶栈底部帧
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }



        /// <summary>
        /// 选择关卡界面构建
        /// </summary>
        public static void Build_SelectMap()
        {
            //1 商店界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.ShopFrame>((int)GUIFrameDefine.EFrameID.EF_SHOP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //2 选择地图界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.SelectMapFrame>((int)GUIFrameDefine.EFrameID.EF_SELECT_MAP, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //3 简易关卡详细信息界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PveStageInfoFrame>((int)GUIFrameDefine.EFrameID.EF_STAGE_NODE_DETAILED_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //4 简易关卡详细信息界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.PvpStageInfoFrame>((int)GUIFrameDefine.EFrameID.EF_PVP_NODE_DETAILED_INFO, GUIAssetType.EResoType.EGAT_AUTO_SCALE);

            //5 战斗场景里的浮云
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CloudEffectFrame>((int)GUIFrameDefine.EFrameID.EF_CLOUD_EFFECT, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // Activate the cloud frame before the map frame comes forward, so the clouds are
            // running when map selection opens.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameDefine.EFrameID.EF_CLOUD_EFFECT);

            // Bring map selection forward last, after the shop, stage info and cloud frames it
            // uses have been built.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameDefine.EFrameID.EF_SELECT_MAP);
        }
        /// <summary>
        /// 选择关卡界面销毁
        /// </summary>
        public static void Destroy_SelectMap()
        {
            // Tear-down mirrors Build_SelectMap. EF_SHOP is also built by the home group, so this
            // removes the home shop too.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SELECT_MAP);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_STAGE_NODE_DETAILED_INFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_PVP_NODE_DETAILED_INFO);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CLOUD_EFFECT);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SHOP);
            //置顶栈底部帧
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }

        /// <summary>
        /// 构建登录界面
        /// </summary>
        public static void Build_LoginUI()
        {
            //1 创建登录界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.StageLoginFrame>((int)GUIFrameDefine.EFrameID.EF_STAGE_LOGIN, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //2 选择账号界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.AccountFrame>((int)GUIFrameDefine.EFrameID.EF_ACCOUNT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //3 服务器列表界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<SelectServer>((int)GUIFrameDefine.EFrameID.EF_SERVERLIST_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            //4 创建loading界面
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.LoadingBootFrame>((int)GUIFrameDefine.EFrameID.EF_LOADING_BOOT_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            GUIFrameMgrFactory.GetInstance().BuildFrame<Frame.CreatePlayerFrame>((int)GUIFrameDefine.EFrameID.EF_CREATE_PLAYER_FRAME, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            // This stage brings the loading frame forward, not the login frame. The login,
            // account, server list and create-player frames are built here but stay behind it
            // until something else brings them forward.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameDefine.EFrameID.EF_LOADING_BOOT_FRAME);
            // The stage's Lua frames, ids 210-219 as LuaMain.lua registers them; the first one opens.
            GUIFrameMgrFactory.GetInstance().BuildLuaFrame(ELuaFrameType.eLuaStageLogin);
            GUIFrameMgrFactory.GetInstance().Active((int)ELuaFrameType.eLuaStageLogin * 10);

        }
        /// <summary>
        /// 销毁登录界面
        /// </summary>
        public static void Destroy_LoginUI()
        {
            // Tear-down follows the build list in Build_LoginUI. Any frame added there needs a
            // matching line here, or it outlives the login stage.
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_STAGE_LOGIN);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_ACCOUNT_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_SERVERLIST_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_CREATE_PLAYER_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameDefine.EFrameID.EF_LOADING_BOOT_FRAME);
            GUIFrameMgrFactory.GetInstance().DestroyLuaFrame(ELuaFrameType.eLuaStageLogin);
            //置顶栈底部帧
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
        }

        /// <summary>
        /// 进行终止界面的构建
        /// </summary>
        public static void ShutDown()
        {
            // Each group below is destroyed whether or not that stage was ever built. Several IDs
            // belong to more than one group (for example EF_STORY_BOARD, EF_SHOP,
            // EF_LOADING_BOOT_FRAME), so the same ID is destroyed more than once. This sequence
            // relies on DestroyFrame accepting an ID that is already gone.
            Destroy_CommonUI();
            Destroy_StageBootUI();
            Destroy_BattleUI();
            Destroy_HomeUI();
            Destroy_SelectMap();
            Destroy_LoginUI();
        }
    }
}

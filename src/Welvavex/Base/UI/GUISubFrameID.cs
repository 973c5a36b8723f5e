/*
 * Numbers the sub-panels of the battle frame and the story-board frame. The battle panels take 0
 * to 6 and the three story-board parts take 7 to 9.
 */
namespace Welvavex.Base.UI
{
    public enum GUISubFrameID
    {
        eStageBattleCombatInfo = 0,             //!<战斗界面上战斗基本信息面板GO
        eStageBattleEmbattleInfo,               //!<战斗界面上编成模块SubFrame
        eStageBattleCommonInfo,                 //!<战斗界面上面板资源SubFrame
        eStageBattleSpyInfo,                    //!<战斗界面上侦察数据SubFrame
        eStageBattleGroupSelectSoldierBtn,      //!<战斗界面上选择武将Frame Sprite
        eStageBattleTime,                       //!<战斗界面上的时间面板
        eStageBattleGroupBlood,                 //!<战斗界面上A方和B方的血条上级面板

        StoryBoard_leftManSp,                   //!< 播放剧情动画时，左边的图
        StoryBoard_rightManSp,                  //!< 播放剧情动画时，右边的图
        StoryBoard_showTalk,                    //!< 播放剧情动画时，中间的对话框


        /// <summary>
        /// The explicit 10 is exactly one past StoryBoard_showTalk at 9, so a new implicit member
        /// added before it would share 10 with eNone.
        /// </summary>
        eNone = 10,    // 无效
    }
}

/*
 * UI enums for tabs, lists, battle sides and reports, resources, message boxes and reminders, plus
 * contracts for tab content and role-list refresh. Many members carry fixed numbers from the 70000
 * and 100000 blocks, so their values, not their order, must stay put.
 */
namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Tab indexes start at 1; eMax (5) is one past the last.
    /// </summary>
    public enum EPackType
    {
        epropsTabIndex = 1,
        eEquipmentTabIndex = 2,
        eFragmetnTabIndex = 3,
        etreasureTabIndex = 4,
        eMax = 5
    }


    /// <summary>
    /// eDefenseSide (70034) is listed before eAttackSide (70033), so source order and value order
    /// differ.
    /// </summary>
    public enum ESide
    {
        eNone = 0,
        eDefenseSide = 70034,
        eAttackSide = 70033,
    }

    public enum EIntelligenceTitle
    {
        eNone = 0,
        eAttackSucceed = 100305,
        eAttackFailure = 100306,
        eDefenseSucceed = 100307,
        eDefenseFailure = 100308,
    }


public enum EIntelligenceSubTitle
{
    eNone = 0,
    eGoldMineAttacked = 100311,
    eGemMineAttacked = 100312,
    eAttackGoldMine = 100309,
    eAttackGemMine = 100310,
}

/// <summary>
/// 9003 is skipped, so eGoldMine is 9004 and eGemMine 9005.
/// </summary>
public enum EResType
{
    eNone = 0,
    eGold = 9001,
    eGem = 9002,
    eGoldMine = 9004,
    eGemMine = 9005,
}


    public enum EResStatus
    {
        eNone = 0,
        eRob = 70035,
        eRobed = 70036,
    }

    /// <summary>
    /// eNone is -1, so the default 0 of an unset field is eAttribute, not eNone; eMax (5) is the
    /// count of the five real tabs.
    /// </summary>
    public enum EOperateTabState
    {
        eNone = -1,
        eAttribute = 0,
        eChangeArmy = 1,
        eLevelUp = 2,
        eEvolve = 3,
        eMountedGem = 4,
        eMax = 5,
    }


    public enum EBattleEmFrameState
    {
        eNone = 0,
        eSpy = 1,
        eEm = 2,
        eSelect = 3,
    }

    public enum EMsgBoxType : int
    {
        eOkBtn = 0,                                         // 显示确定按钮，点击之后关闭窗口
        eOkAndCancelBtn = 1,                                // 显示确定按钮，点击确定之后关闭窗口，取消按钮，点击之后关闭窗口
        eTips = 2,                                          // 公告氛围框，该界面用于显示来自服务器的公告
    }


/// <summary>
/// EBattleAI_BtnLabelTextID below repeats these three names with the same values, so casting a
/// value through int to the other enum keeps its name.
/// </summary>
public enum EBattleAIBtnInfo
{
    eOffense = 70020,
    eDefense = 70021,
    eRaid = 70022,
}


//battleAI_BtnLabelTextID
public enum EBattleAI_BtnLabelTextID
{
    eOffense = 70020,
    eDefense = 70021,
    eRaid = 70022,
}


    /// <summary>
    /// The first three take 0, 1 and 2 by default and eGoodTypeVIP is set to 4, so 3 names no
    /// member.
    /// </summary>
    public enum EGoodType
    {
        eGoodTypeGem,       // 充值
        eGoodTypeGold,      // 购买金币
        eGoodTypePower,     // 购买体力
        eGoodTypeVIP = 4,   // VIP
    }



public enum EDottState : int
{
    eNone = 0,
    eBattle = 1,
    eBox = 2,
    eGrocer = 3,
    eLose = 4,
    eClear = 5
}



    public enum ERemindType
    {
        eNone = 0,
        eHome = 1,
        eHomeArmy = 2,
        eCardList = 3,
        eRoleList = 4,
        eRoleAttr = 5,
        eRoleLevelUp = 6,
        eRoleEvolve = 7,
        eAddSoldier = 8,
        eRoleGrowStar = 9,
        eRoleLevelUp_Tab = 10,
        eRoleEvolve_Tab = 11,
        eRoleAddSoldier_Tab = 12,
        eRoleGrowStar_Tab = 13,
        eHomeQuest = 14,
        eHomeDailyQuest = 15,
        eSign = 16,
        eMail = 17,

        eHomeForm = 18,
        eForm = 19,
        eEquipPos = 20,
        eQuickPos = 21,
        eSoul2Hero = 22,
        eFormBeforeBattle = 23,
    };



    public enum EEquipListState
    {
        eNone = 0,
        eNormal = 1,
        eSelect = 2,
        eOnlyForShow = 3                                
    }


    /// <summary>
    /// Contract for the content of one tab: it is handed its TabWidgets and its owning GUIFrame and
    /// can be asked to ReFresh.
    /// </summary>
    public interface TabContentFrameBase
    {
        void SetWidget(TabWidgets widget);
        void ReFresh();
        void SetTabBaseFrame(Welvavex.Base.UI.GUIFrame baseFrame);
    }


    public interface RoleListFrameFreshListener
    {
        void OnFreshCardListItem(GridContentUserData userData, UnityEngine.GameObject itemGo);
        /// <summary>
        /// The list is passed by ref, so an implementer may swap in another list object and the
        /// caller then holds that one.
        /// </summary>
        void OnSortCardListEnd(ref System.Collections.Generic.List<Welvavex.Logic.UData.RoleData> rdList);
    }
}

using Welvavex.Base.Db;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// all_cards_info.card_type, and the item type an equipment reward is drawn with.
    /// </summary>
    public enum ECardType
    {
        Role_Card = 1,
        Role_Soul_Card = 2,
        Number_Card = 3,
        Equip = 5,
    }

    /// <summary>
    /// all_cards_info.card_type as the activity frames name it.
    /// </summary>
    public enum CardType
    {
        Hero = 1,
        Soul = 2,
        Soldier = 3,
    }

    /// <summary>
    /// all_cards_info.card_type, as switch labels.
    /// </summary>
    public static class CardBasicAttr
    {
        public const int ECOT_Hero = 1;
        public const int ECOT_Chip = 2;
        public const int ECOT_Soldier = 3;
    }

    /// <summary>
    /// card_list.used_by: what a card is put to.
    /// </summary>
    public enum ECardOwner
    {
        eNull = 0,
        eTeam = 1,
        eTower = 2,
    }

    public enum ECardUsedBy
    {
        nobody = 0,
        role = 1,
    }

    public enum EUsedWhichSys
    {
        EUW_None = 0,
        EUW_Ring = 2,
    }

    public enum UnitBattleStatus
    {
        CardNotUsed = 0,
    }

    /// <summary>
    /// The kinds of card under-colour CardUnderColorMono draws.
    /// </summary>
    public enum ECardUnderType
    {
        EQUIP = 1,
    }

    /// <summary>
    /// card_list.has_card: 1 once the whole card is owned, not only its souls.
    /// </summary>
    public enum ECardConstData
    {
        eHas_Card = 1,
    }

    /// <summary>
    /// Indices of a card's values (Formula_cs.GetRolePropertyResult), in Property's order.
    /// </summary>
    public enum PropertyID
    {
        eHealth = 0,
        ePhysicalAttack = 1,
        ePhysicalDef = 2,
    }

    public enum ECurrencyType
    {
        eGold = 1,
        eGem,
        eArena_money,
        eHonour_money,
    }

    /// <summary>
    /// itemInfo.type for the icon makers, as EItemType numbers them.
    /// </summary>
    public enum EItemTypeForIcon
    {
        eEquipCard = 5,
        eMaterial = 7,
    }

    public enum EQuestObjType
    {
        TYPE_EQUIP = 5,
    }

    /// <summary>
    /// Text ids of the soldiers' hurt types.
    /// </summary>
    public static class EText
    {
        public const int eT3000 = 3000;
        public const int eT3001 = 3001;
    }

    /// <summary>
    /// Timer delays, in milliseconds.
    /// </summary>
    public enum ETime
    {
        eInstant = 0,
        eWait = 500,
    }

    /// <summary>
    /// feature_unlock_info.unlock_type.
    /// </summary>
    public enum FeatureType
    {
        eByLevel = 1,
        eByStage = 2,
    }

    public enum EUnlockfeatureType
    {
        level = 1,
        pve = 2,
        vip = 3,
    }

    /// <summary>
    /// pushNotify messageType: a text id, or the text itself.
    /// </summary>
    public enum EPushMeesageType
    {
        eAnyText = 1,
        eClassName = 2,
    }

    public class GeneralModel
    {
        /// <summary>
        /// card_info.suits.
        /// </summary>
        public enum SuitTypes
        {
            SHELD = 1,
            ARROW,
            MAGIC,
            SWORD,
        }
    }

    public enum EMailReadState
    {
        eNotRead = 0,
    }

    public enum EYesOrNo
    {
        eNo = 0,
    }

    public enum ETowerInfoSeletedTab
    {
        eTowerInfoTab_Skill = 1,
    }

    /// <summary>
    /// The tab RoleListFrame.EnableShowAlone shows alone.
    /// </summary>
    public static class ERoleListShowAlone
    {
        public const int eShowAlone = 1;
    }

    public enum EDailyMissionID
    {
        eLogin = 1,
    }

    /// <summary>
    /// pvp_stage_list.status.
    /// </summary>
    public enum EPvpStageStatusMentioned
    {
        eOccupy = 1,
    }

    /// <summary>
    /// equipment_info.pos of the treasure slots.
    /// </summary>
    public enum TreasureType
    {
        Treasure_ZS = 5,
    }

    /// <summary>
    /// activity_info.act_type.
    /// </summary>
    public enum ActivityType
    {
        AT_TVT = 1,
    }

    public enum DottStatusStatesEnum
    {
        eShowDottStatus = 1,
    }

    /// <summary>
    /// The answers of the pvp stage refresh check.
    /// </summary>
    public static class PvpRefreshResult
    {
        public const ELogicErrorCode eOk = ELogicErrorCode.eSucceed;
    }

    /// <summary>
    /// UICommonUtil.army_or_form: where the add-soldier frame was opened from.
    /// </summary>
    public static class AddSoldierOrEquForm
    {
        public const int Form = 2;
    }

    /// <summary>
    /// The last pve stage entered.
    /// </summary>
    public class LastPveLevel
    {
        public pve_stage_list.pve_stage_list_data pveStageListData;

        public static implicit operator LastPveLevel(StageListData data)
        {
            return (null == data) ? null : new LastPveLevel() { pveStageListData = data.pveStageListData };
        }
    }
}

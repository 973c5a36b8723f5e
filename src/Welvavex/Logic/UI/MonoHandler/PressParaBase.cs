/*
 * Parameter objects passed when an item is pressed or dragged in the UI. PressParaBase holds the
 * common fields: type, count, lookup index, frame type and tooltip title. PressParaCard adds an id
 * and the pressed GameObject. Each card-based subclass adds a typed table row in _data, and its
 * constructor sets item_type to its own kind, so a receiver can switch on item_type and then cast.
 * The resource classes carry only their type. PressSkill sets no type, so item_type keeps
 * EIDType's default value unless the caller assigns one.
 */
using UnityEngine;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;


namespace Welvavex.Logic.UI.MonoHandler
{
    /// <summary>
    /// 说明：Item按下时候传入的参数基类
    /// </summary>
    public class PressParaBase
    {
        //道具类型
        public EIDType item_type;
        //道具数量
        public int item_num;
        //检索道具时候的index
        public int check_index;
        //按下或拖拽到的frame类型
        public EFrameType frame_type;

        //tooltip的title，如果没有，就用item_type
        public string sTitle = string.Empty;

    };


    /// <summary>
    /// 说明：按下的卡牌传入的参数
    /// </summary>
    public class PressParaCard : PressParaBase
    {
        //卡牌ID
        public int item_id;
        //卡牌的实例对象
        public GameObject root = null;
    };


    /// <summary>
    /// 说明：按下的英雄卡牌传入的参数
    /// </summary>
    public class PressParaHeroCard : PressParaCard
    {
        //卡牌的数据结构，这个最优
        public Base.Db.all_cards_info.all_cards_info_data _data = null;

        /// <summary>
        /// Derived constructor bodies run after the base ones, so item_type is set last and nothing
        /// in the base chain overwrites it.
        /// </summary>
        public PressParaHeroCard(): base()
        {
            base.item_type = EIDType.eIDTypeHeroCard;
        }
    };


    /// <summary>
    /// 说明：按下的英雄魂卡传入的参数
    /// </summary>
    public class PressParaHeroSoulCard : PressParaCard
    {
        //卡牌的数据结构，这个最优
        public Base.Db.all_cards_info.all_cards_info_data _data = null;

        /// <summary>
        /// Uses the same all_cards_info row type as the hero card, so only item_type tells the two
        /// apart.
        /// </summary>
        public PressParaHeroSoulCard()
            : base()
        {
            base.item_type = EIDType.eIDTypeHeroSoulCard;
        }
    };


    /// <summary>
    /// 说明：按下的装备传入的参数（在背包或者其他的列表中）
    /// </summary>
    public class PressParaEquip : PressParaCard
    {
        //卡牌的数据结构 
        public Base.Db.equipment_info.equipment_info_data _data = null;
        //转换后的物品（任何物品）
        public itemInfo item = null;

        /// <summary>
        /// Carries both the equipment table row and a converted itemInfo, which the sender fills
        /// separately.
        /// </summary>
        public PressParaEquip()
        : base()
        {
            base.item_type = EIDType.eIDTypeEquipment;
        }
    };


    /// <summary>
    /// 说明：按下的道具传入的参数（在背包或者其他的列表中）
    /// </summary>
    public class PressItem : PressParaCard
    {
        //卡牌的数据结构 
        public Base.Db.item_info.item_info_data _data = null;
        //转换后的物品（任何物品）
        public itemInfo item = null;

        /// <summary>
        /// Same shape as PressParaEquip, but with an item_info row and tagged eIDTypeItem.
        /// </summary>
        public PressItem()
            : base()
        {
            base.item_type = EIDType.eIDTypeItem;
        }
    };


    /// <summary>
    /// 说明：按下的技能打包数据
    /// </summary>
    public class PressSkill : PressParaBase
    {
        /// <summary>
        /// extend, skill and rd start null and are filled by the sender; this class does not set
        /// item_type.
        /// </summary>
        public Base.Db.skill_active_info_data_Extend extend = null;
        public Base.Db.skill_active_info.skill_active_info_data skill = null;
        public Logic.UData.RoleData rd = null;
    };

    /// <summary>
    /// 说明：按下的符文传入的参数
    /// </summary>
    public class PressParaRune : PressParaCard
    {
        //卡牌的数据结构，这个最优
        public Base.Db.rune_info.rune_info_data _data = null;

        /// <summary>
        /// Tagged eIDTypeRune; _data holds the rune_info row.
        /// </summary>
        public PressParaRune()
            : base()
        {
            base.item_type = EIDType.eIDTypeRune;
        }
    };

    /// <summary>
    /// 说明：按下的兵种卡牌传入的参数
    /// </summary>
    public class PressParaSoldierCard : PressParaCard
    {
        //卡牌的数据结构，这个最优
        public Base.Db.all_cards_info.all_cards_info_data _data = null;
        /// <summary>
        /// Defaults to false; the sender sets it for enemy cards.
        /// </summary>
        public bool isEnemy = false;

        /// <summary>
        /// Also uses the all_cards_info row type, told apart from hero cards by eIDTypeSoldierCard.
        /// </summary>
        public PressParaSoldierCard()
            : base()
        {
            base.item_type = EIDType.eIDTypeSoldierCard;
        }
    };


    /// <summary>
    /// 说明：金币资源大类
    /// </summary>
    public class PressParaGold : PressParaBase
    {
        /// <summary>
        /// Only item_type is set; item_num and the other base fields are left for the caller to
        /// fill.
        /// </summary>
        public PressParaGold()
            : base()
        {
            item_type = EIDType.eResIDTypeGold;
        }
    };


    /// <summary>
    /// 说明：钻石资源大类
    /// </summary>
    public class PressParaGem : PressParaBase
    {
        public PressParaGem()
            : base()
        {
            // Tagged eResIDTypeGem, with the other base fields left to the caller.
            item_type = EIDType.eResIDTypeGem;
        }
    };


    /// <summary>
    /// 说明：体力资源大类
    /// </summary>
    public class PressParaEnergy : PressParaBase
    {
        public PressParaEnergy()
            : base()
        {
            // The energy class is tagged eResIDTypePower.
            item_type = EIDType.eResIDTypePower;
        }
    };


    /// <summary>
    /// 说明：经验资源大类
    /// </summary>
    public class PressParaExp : PressParaBase
    {
        public PressParaExp()
            : base()
        {
            // Tagged eResIDTypeExp, with no further data of its own.
            item_type = EIDType.eResIDTypeExp;
        }
    };
}

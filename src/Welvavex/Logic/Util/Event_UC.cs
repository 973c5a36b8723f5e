/*
 * Event payload classes for the event system. Each one passes its EEventID to the EventDataBase
 * constructor, and most expose EVENT_ID so listeners can match it. The fields are public and are
 * filled by the sender after construction. Event_SurpriseAttack is also a per-legion manager for a
 * "surprise" label. A static dictionary maps each target flag to one instance, and ShowLabel
 * registers that instance and loads a side-specific prefab asynchronously. OnLoadFinish then
 * instantiates the label under the flag's fly-number anchor and starts a repeating timer, and
 * StopTime removes the label after a fixed number of ticks.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Here EVENT_ID is typed EEventID rather than int, unlike the other classes in this file, so
    /// comparisons need a cast.
    /// </summary>
    public class Event_SendUCData : EventDataBase
    {

        //UC初始话请求协议成功
        public const EEventID EVENT_ID = EEventID.ePlatformData;

        /// <summary>
        /// The constructor copies oId, gId and mo into orderId, goodsId and money.
        /// </summary>
        public Event_SendUCData(string oId, int gId ,float mo)
            : base((int)EEventID.ePlatformData)
        {
            orderId = oId;
            goodsId = gId;
            money = mo;
        }

        public string orderId
        {
            get;
            set;
        }
        public int goodsId
        {
            get;
            set;
        }
        public float money
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 说明：显示字幕触发的事件
    /// </summary>
    public class Event_ShowMarquee : EventDataBase
    {
        //字幕
        public const int EVENT_ID = (int)EEventID.eChangeMarquee;

        /// <summary>
        /// Set by the sender after construction; this class never assigns it.
        /// </summary>
        public UnityEngine.GameObject Root;

        public Event_ShowMarquee()
            : base(Event_ShowMarquee.EVENT_ID)
        {
        }
    }


    /// <summary>
    /// 说明：角色被加血触发的事件
    /// </summary>
    public class Event_RoleBeHeal : Welvavex.Base.Event.EventDataBase
    {
        //角色被加血事件
        public const int EVENT_ID = (int)EEventID.eRoleBeHeal;

        public UnityEngine.GameObject roleGo = null;
        /// <summary>
        /// Heal events default to the eSC2 fly colour unless the sender changes it.
        /// </summary>
        public EFlyType bloodColor = EFlyType.eSC2;
        public string fly_num_text = string.Empty;


        public Event_RoleBeHeal(): base((int)EEventID.eRoleBeHeal)
        {
        }
    }


    /// <summary>
    /// 说明：军团被打触发的事件
    /// </summary>
    public class Event_LegionBeHit : Welvavex.Base.Event.EventDataBase
    {
        //军团被打事件
        public const int EVENT_ID = (int)EEventID.eLegionBeHit;

        //军团名称显示位置
        public UnityEngine.GameObject flagGo = null;
        public bool fly_num = false;//是否显示飘红数字
        public  EFlyType bloodColor;
        /// <summary>
        /// Readonly and fixed at eLegion, so every legion-hit event reports the same number type.
        /// </summary>
        public readonly EShowNumType showNumType = EShowNumType.eLegion;

        public string fly_num_text = string.Empty;

        public Event_LegionBeHit()
            : base((int)EEventID.eLegionBeHit)
        {
        }
    }


    public class Event_CardFightEnd:Welvavex.Base.Event.EventDataBase{
        //战斗结束事件
        public const int EVENT_ID = (int)EEventID.eFightEnd;

        /// <summary>
        /// winSide and proPro are left at their defaults until the sender fills them.
        /// </summary>
        public Welvavex.Logic.CoDef.EPlayerSide winSide;

        public Welvavex.Base.Db.skill_passive_info.skill_passive_info_data proPro;


        public Event_CardFightEnd()
            : base((int)EEventID.eFightEnd)
        {
        }

    }

    /// <summary>
    /// 说明：角色被打触发的事件
    /// </summary>
    public class Event_RoleBeHit : Welvavex.Base.Event.EventDataBase
    {
        //角色被打事件
        public const int EVENT_ID = (int)EEventID.eRoleBeHit;

        public UnityEngine.GameObject roleGo = null;//角色模型
        public UnityEngine.GameObject flagGo = null;//名称显示位置
        public EFlyType bloodColor;
        public bool fly_num = false;//是否显示飘红数字
        /// <summary>
        /// -1 means no hit-interval timer is attached yet.
        /// </summary>
        public int beHitTimerId = -1;//受击间隔timerID,默认为-1
        public int interTime = 500;//受击间隔时间

        public string fly_num_text = string.Empty;


        public Event_RoleBeHit()
            : base((int)EEventID.eRoleBeHit)
        {
        }
    }

    /// <summary>
    /// 技能杀敌
    /// </summary>
    public class Event_SkillDamage : Welvavex.Base.Event.EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eSkillDamage;
        public UnityEngine.GameObject flagGo = null;
        //技能名称显示位置
        public EFlyType bloodColor;

        public string fly_num_text = string.Empty;


        public Event_SkillDamage()
            : base((int)EEventID.eSkillDamage)
        {
        }
    }

    /// <summary>
    /// 说明：《建筑》被攻城器攻下来的事件，建筑队列
    /// </summary>
    public class Event_BuildingDown : Welvavex.Base.Event.EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eBuildingDown;
 
        /// <summary>
        /// A world-space position, not a screen or local one.
        /// </summary>
        public UnityEngine.Vector3 buildingPos;//建筑坐标（世界）

        public int timeOfOverEffect;//结束特效的时间

        /// <summary>
        /// A no-argument callback supplied by the sender together with timeOfOverEffect; this class
        /// never invokes it.
        /// </summary>
        public Base.Util.Void_Void TimerCb;

        public Event_BuildingDown()
            : base((int)EEventID.eBuildingDown)
        {
        }
    }

    /// <summary>
    /// 说明：连击触发的事件
    /// </summary>
    public class Event_Combo : Welvavex.Base.Event.EventDataBase
    {
        //Combo事件
        public const int EVENT_ID = (int)EEventID.eCombo;

        //连击数
        public int comboNum = 0;

        public Event_Combo()
            : base((int)EEventID.eCombo)
        {
        }
    }


    /// <summary>
    /// 说明：军团开始进攻触发的事件
    /// </summary>
    public class Event_LegionAttackStart : Welvavex.Base.Event.EventDataBase
    {
        //军团开始进攻事件
        public const int EVENT_ID = (int)EEventID.eLegionAttackStart;

        /// <summary>
        /// The A and B fields pair up: iconGoA goes with posA and iconGoB with posB; both positions
        /// default to zero.
        /// </summary>
        public UnityEngine.GameObject iconGoA = null;
        public UnityEngine.GameObject iconGoB = null;

        public UnityEngine.Vector3 posA = UnityEngine.Vector3.zero;
        public UnityEngine.Vector3 posB = UnityEngine.Vector3.zero;

        public Event_LegionAttackStart()
            : base((int)EEventID.eLegionAttackStart)
        {
        }
    }




    /// <summary>
    /// 说明：军团开始移动触发的事件
    /// </summary>
    public class Event_LegionMoveStart : Welvavex.Base.Event.EventDataBase
    {
        //军团开始移动事件
        public const int EVENT_ID = (int)EEventID.eLegionMoveStart;

        public UnityEngine.GameObject iconGoA = null;
        public UnityEngine.GameObject iconGoB = null;

        /// <summary>
        /// Empty by default; the sender fills it in.
        /// </summary>
        public string sound_effect_name = string.Empty;

        public Event_LegionMoveStart()
            : base((int)EEventID.eLegionMoveStart)
        {
        }
    }



    /// <summary>
    /// 说明：军团被攻击触发的事件
    /// </summary>
    public class Event_LegionAttacked : Welvavex.Base.Event.EventDataBase
    {
        //军团被攻击事件
        public const int EVENT_ID = (int)EEventID.eLegionAttacked;

        public UnityEngine.GameObject iconGo = null;
        public UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;

        public Event_LegionAttacked()
            : base((int)EEventID.eLegionAttacked)
        {
        }
    }


    /// <summary>
    /// 说明：游戏公告改变时触发的事件
    /// </summary>
    public class Event_UpdateGameNotice : Welvavex.Base.Event.EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eUpdateGameNotice;

        public Event_UpdateGameNotice()
            : base((int)EEventID.eUpdateGameNotice)
        {
        }
    }


    /// <summary>
    /// 技能火红瓦解恢复行动力所触发的事件
    /// </summary>
    public class CanSelectedLegion : Welvavex.Base.Event.EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eCanSelectedLegion;

        public int card_id;

        public Logic.Role.CoDef.ESuit suit;

        public int leNum;//可选择的军团数量(小于9才可输出)

        /// <summary>
        /// Defaults to true; the sender clears it when no selection is allowed.
        /// </summary>
        public bool canSelected = true;

        public CanSelectedLegion()
            : base((int)EEventID.eCanSelectedLegion)
        {
        }
    }

    /// <summary>
    /// 说明：驻地被攻下触发的事件
    /// </summary>
    public class Event_BasecampBroken : Welvavex.Base.Event.EventDataBase
    {
        //驻地被攻下事件
        public const int EVENT_ID = (int)EEventID.eBasecampBroken;

        //主城模型
        public UnityEngine.GameObject basecampGo =null ;

        //触发UI回调的延时
        public float showResultDelay = 0;

        /// <summary>
        /// If the sender does not set it, the side defaults to eSide_Right.
        /// </summary>
        public Welvavex.Logic.CoDef.EPlayerSide playerSide = CoDef.EPlayerSide.eSide_Right;

        public Event_BasecampBroken()
            : base((int)EEventID.eBasecampBroken)
        {
        }
    }


    /// <summary>
    /// 说明：角色被打触发的事件
    /// </summary>
    public class Event_NormalAttacked : Welvavex.Base.Event.EventDataBase
    {
        //角色被打事件
        public const int EVENT_ID = (int)EEventID.eNormalAttacked;

        /// <summary>
        /// AttackActor and Damage wrap private fields that start as null and 0.
        /// </summary>
        public Event_NormalAttacked()
            : base((int)EEventID.eNormalAttacked)
        {
        }

        /// <summary>
        /// 攻击者
        /// </summary>
        private Welvavex.Logic.Role.IActor mAttackActor = null;

        public Welvavex.Logic.Role.IActor AttackActor
        {
            get { return mAttackActor; }
            set { mAttackActor = value; }
        }

        /// <summary>
        /// 伤害值
        /// </summary>
        private float mDamage = 0;

        public float Damage
        {
            get { return mDamage; }
            set { mDamage = value; }
        }
    }

    /// <summary>
    /// 说明：驻地被攻击触发的事件
    /// </summary>
    public class Event_BasecampAttacked : Welvavex.Base.Event.EventDataBase
    {
        //驻地被攻击事件
        public const int EVENT_ID = (int)EEventID.eBasecampAttacked;

        public Event_BasecampAttacked()
            : base((int)EEventID.eBasecampAttacked)
        {
        }
    }


    /// <summary>
    /// 说明：军团受到【潜入】攻击，触发事件
    /// </summary>
    public class Event_SurpriseAttack : Welvavex.Base.Event.EventDataBase
    {
        //潜入显示事件
        public const int EVENT_ID = (int)EEventID.eSurpriseAttack;

        /// <summary>
        /// Must be set before ShowLabel; with a null flag ShowLabel returns without doing anything.
        /// </summary>
        public Welvavex.Logic.Role.ITargetFlag legionFlag = null;

        public Welvavex.Logic.CoDef.EPlayerSide playerSide;


        /// <summary>
        /// The private constructor leaves GetInstance as the only way to create an instance.
        /// </summary>
        private Event_SurpriseAttack()
            : base((int)EEventID.eSurpriseAttack)
        {
        }

        /// <summary>
        /// ShowLabel adds an entry and nothing in this class removes it, so later GetInstance calls
        /// for that flag return the same object.
        /// </summary>
        private static System.Collections.Generic.Dictionary<Welvavex.Logic.Role.ITargetFlag, Event_SurpriseAttack>
            legionGoDic = new System.Collections.Generic.Dictionary<Welvavex.Logic.Role.ITargetFlag, Event_SurpriseAttack>();

        /// <summary>
        /// 是否显示潜入标签
        /// </summary>
        private bool isShow = false;

        /// <summary>
        /// 头顶潜入
        /// </summary>
        private UnityEngine.GameObject labelGo = null;

        /// <summary>
        /// 时间计数
        /// </summary>
        private int timeCount = 0;

        private string labelPrefabPath = "Role/Prefab/SurpriseLabel002.prefab";
        private string labelPrefabPath_Enemy = "Role/Prefab/SurpriseLabel.prefab";

        private int timeId = -1;

        /// <summary>
        /// With one tick every 1000 timer units, ticks 1 to 5 keep the label and tick 6 exceeds 5
        /// and stops it.
        /// </summary>
        private int timeCountMax = 5;

        /// <summary>
        /// A new instance is not stored until ShowLabel runs, so two calls before that return
        /// different objects; a null key makes Dictionary.ContainsKey throw.
        /// </summary>
        public static Event_SurpriseAttack GetInstance(Welvavex.Logic.Role.ITargetFlag aLegionFlag)
        {
            if( legionGoDic.ContainsKey(aLegionFlag)){
                return legionGoDic[aLegionFlag];
            }
            return new Event_SurpriseAttack();
        }

        public void ShowLabel()
        {
            // While a label is up, further calls are ignored; StopTime clears isShow again.
            if (isShow || null == legionFlag) return;
            if (!legionGoDic.ContainsKey(legionFlag))
            {
                legionGoDic.Add(legionFlag, this);
            }
            isShow = true;
            // Side ePlayerA uses SurpriseLabel002, and every other side uses SurpriseLabel.
            string prefabPath = playerSide == CoDef.EPlayerSide.ePlayerA ? labelPrefabPath : labelPrefabPath_Enemy;
            // The callback is passed as the name "OnLoadFinish", matching the private method
            // below, so the two must stay the same.
            Base.Res.IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinish", true);
        }

        private void OnLoadFinish(string name, Welvavex.Base.Res.AssetRef asset)
        {
            // If the flag's object is gone by the time loading finishes, no label or timer is made
            // and isShow stays true, so this instance shows no more labels.
            if (null!=legionFlag && null != legionFlag.GetGameObject())
            {
                // The label is spawned at the flag's world position and then moved under the
                // fly-number anchor at local zero, so it ends up on the anchor.
                labelGo = UnityEngine.GameObject.Instantiate(asset.Asset, legionFlag.GetGameObject().transform.position, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                UnityEngine.Transform flyNumLoc = legionFlag.GetFlyNumLoc().transform;
                labelGo.transform.parent = flyNumLoc;
                labelGo.transform.localPosition = UnityEngine.Vector3.zero;
                timeCount = 0;
                StartTime();
            }
        }

        private void StartTime()
        {
            // The timer is created first and then started by its id as a separate step.
            Welvavex.Base.Time.TimerFactory.GetInstance().Create(1000, OnTimeCb, out timeId, true, false, false);
            Welvavex.Base.Time.TimerFactory.GetInstance().Start(timeId);
        }

        private void OnTimeCb()
        {
            timeCount++;
            if (timeCount > timeCountMax)
            {
                StopTime();
            }
        }

        /// <summary>
        /// Clearing isShow lets ShowLabel run again, and the timer is stopped and removed by its
        /// id.
        /// </summary>
        private void StopTime()
        {
            isShow = false;
            UnityEngine.GameObject.Destroy(labelGo);
            timeCount = 0;
            Welvavex.Base.Time.TimerFactory.GetInstance().Stop(timeId);
            Welvavex.Base.Time.TimerFactory.GetInstance().Remove(timeId);
        }
    }
}

/*
 * Lets the player feed up to six unworn treasures of the same pos into one treasure (mEData) to
 * raise its level. OnActive subscribes the click handlers, and RefAll builds the candidate list,
 * the attribute rows and the experience bar. SeleTrea, OneTreaAdd and UnloadTrea fill or empty the
 * six slots, and every change goes through ShowStrengItem. ShowStrengItem adjusts curExp and the
 * previewed level gain lvShow, then redraws bars, bonuses and slot art. StrengthenOnce sends the
 * chosen ids to the server; on success PlayEff becomes the animation callback and runs in steps
 * that refresh the view, drop the consumed treasures from the player's data and reset the
 * selection.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Base;
using static Welvavex.Base.Db.equipment_lv_info;
using Welvavex.Base.Event;
using Welvavex.Base.Util;
using MLan = Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
public class TreaStrengthenFrame : GUIFrameDefaultImpl
{

    #region 字段
    private const int max = 6;
    //预制体路径
    private string prefabPath = "UI/Prefab/Layer_Background/RobTreasure/TreasureUpdate.prefab";
    /// <summary>
    /// One list entry per candidate treasure is instantiated from this prefab by RefList.
    /// </summary>
    private string treaItme = "UI/Prefab/Layer_Background/RobTreasure/RobTreasureItem.prefab";

    private string texPath = "UI/Textures/EquipmentIcon/";

    /// <summary>
    /// Prefix of the attribute rows; a 1-based row number is appended, giving TreasureInfo/Pro1 up
    /// to Pro6.
    /// </summary>
    private string proLab = "TreasureInfo/Pro";
    /// <summary>
    /// Appended to an attribute key to read its per-level bonus, e.g. ph_atk_enhance_up.
    /// </summary>
    private string fieldSuffix = "_up";

    /// <summary>
    /// Its isPlay integer is set to 1 on activation and after the last effect step, and to 0 when
    /// an upgrade succeeds.
    /// </summary>
    private Animator anim;
    /// <summary>
    /// Its pQuickCallEventNo callback is pointed at PlayEff after a successful upgrade.
    /// </summary>
    private QuickCallAnim callAnim;
    private EquipData eData;
    //属性名字
    private List<string> fieldValues = new List<string>();

    /// <summary>
    /// Per-level bonus keyed by the 1-based row number of a nonzero attribute (see GetTreaBounds);
    /// only bonuses that are not 0 are stored.
    /// </summary>
    private Dictionary<int, float> fieldBonus = new Dictionary<int, float>();
    //服务器属性名字对应值
    private Dictionary<string, int> fieldNames = new Dictionary<string, int>();
    /// <summary>
    /// Text id of each attribute's label, looked up by attribute key in ClickRef.
    /// </summary>
    private Dictionary<string, int> fieldLangId = new Dictionary<string, int>();

    //由小到大的编号
    private List<int> indexNum = new List<int>(){ 0, 0, 0, 0, 0, 0 };
    //记录已经被添加的编号，索引值为幻晶战的索引
    private Dictionary<int, int> equipDataId = new Dictionary<int, int>();
    /// <summary>
    /// Indices into equipListData that currently sit in a slot; ShowIsAdd adds and removes them,
    /// and OneTreaAdd skips them.
    /// </summary>
    private List<int> recordStr = new List<int>();

    //所有要强化的装备ID集合
    private List<int> strengId = new List<int>();
    /// <summary>
    /// Candidate treasures: unworn and of the same pos as mEData, rebuilt by GetTreaList. List item
    /// i and the values in equipDataId refer to these indices.
    /// </summary>
    private List<EquipData> equipListData = new List<EquipData>();
    /// <summary>
    /// List item objects in the same order as equipListData, so equipDataId values also index this
    /// list.
    /// </summary>
    private List<GameObject> treaList = new List<GameObject>();

    //当前经验
    private float curExp;

    //强化至最大等级时显示的等级
    private int lvShow;

    /// <summary>
    /// Effect spawned by PlayEff step 1; it is loaded synchronously in the constructor.
    /// </summary>
    private AssetRef syntheticRef;
    private string syntheticEff = "Effect/FX_robtreasureframe001_effect";

    private AssetRef createRef;
    private string createEff = "Effect/FX_robtreasureframe002_effect";

    #endregion
    #region 构造函数

    /// <summary>
    /// Loads both effect assets synchronously, then fills the three attribute tables with the same
    /// keys. fieldNames starts with 1 to 6, but GetTreaAttribute overwrites those with attribute
    /// values.
    /// </summary>
    public TreaStrengthenFrame(int id)
        : base(id)
    { 
        if(null == syntheticRef)
        {
            syntheticRef = IResFact.Inst().LoadAssetImmediately(syntheticEff);
        }

        if (null == createRef)
        {
            createRef = IResFact.Inst().LoadAssetImmediately(createEff);
        }
        // The order of this list sets the order of the attribute rows and their 1-based numbering.
        fieldValues.Add("ph_atk_enhance");
        fieldValues.Add("mg_atk_enhance");
        fieldValues.Add("ph_def_enhance");
        fieldValues.Add("mg_def_enhance");
        fieldValues.Add("hp_enhance");
        fieldValues.Add("skill_enhance");
        //初始化属性显示顺序
        fieldNames.Add("ph_atk_enhance", 1);
        fieldNames.Add("mg_atk_enhance", 2);
        fieldNames.Add("ph_def_enhance", 3);
        fieldNames.Add("mg_def_enhance", 4);
        fieldNames.Add("hp_enhance", 5);
        fieldNames.Add("skill_enhance", 6);

        //初始化属性语言显示
        fieldLangId.Add("ph_atk_enhance", 70505);
        fieldLangId.Add("mg_atk_enhance", 70506);
        fieldLangId.Add("ph_def_enhance", 70507);
        fieldLangId.Add("mg_def_enhance", 70508);
        fieldLangId.Add("hp_enhance", 70509);
        fieldLangId.Add("skill_enhance", 70510);
    }
    #endregion

    #region 属性

    /// <summary>
    /// Treasure being strengthened; it must be set before OnActive, which reads its exp
    /// immediately.
    /// </summary>
    public EquipData mEData
    {
        set
        {
            eData = value;
        }

        get
        {
            return eData;
        }
    }
   
    #endregion

    #region 方法

    /// <summary>
    /// Order matters: GetTreaList fills fieldNames, fieldBonus and equipListData, which RefList and
    /// ClickRef then read.
    /// </summary>
    public void RefAll()
    {
        //装备战列表全部显示
        GetTreaList();
        RefList();
        RefInfo();
        CurExpBar();
        ClickRef();
    }
    //物品基本信息
    public void RefInfo()
    {
        //战神的优先显示战神形态，其它的道具和共鸣石显示共鸣石形态
        if(mEData.equip_Info.pos == (int)TreasureType.Treasure_ZS)
        {
            // Only one banner is switched on here; the other keeps whatever state it already has.
            GetRoot().transform.FindChild("Banner/BannerBtn1").gameObject.SetActive(true);
        }
        else
        {
            GetRoot().transform.FindChild("Banner/BannerBtn2").gameObject.SetActive(true);
        }
        //宝物战信息
        ShowLv();
        GetRoot().transform.FindChild("cimelia_frag/main/Portrait").GetComponent<UITextureWrap>().textureFileName = texPath + eData.equip_Info.skill_icon;
        GetRoot().transform.FindChild("cimelia_frag/main/around").GetComponent<EquipUnderHandler>().SetState(eData.equip_Info.quality);
        GetRoot().transform.FindChild("cimelia_frag/main/under").GetComponent<EquipUnderHandler>().SetState(eData.equip_Info.quality);

        GetRoot().transform.FindChild("TreasureInfo/text_Treasure").GetComponent<UILabel>().text = MLan.MLangMgr.Inst().GetText(eData.equip_Info.name);
        GetRoot().transform.FindChild("TreasureInfo/explain").GetComponent<UILabel>().text = MLan.MLangMgr.Inst().GetText(eData.equip_Info.description);
        //重置为禁用状态
        for (int i = 1; i <= 6; i++)
        {
           // All six slots start with their collider off; SeleTrea and ShowIsAdd turn a slot's
           // collider on once it holds a treasure.
           GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + i).GetComponent<BoxCollider>().enabled = false;
        }
  
    }
    //获取幻晶的属性
    public void GetTreaAttribute(int id)
    {
        // Replaces each fieldNames value with this treasure's attribute truncated to int, e.g.
        // 12.7 becomes 12; a 0 keeps that attribute out of the rows in ClickRef.
        for (int i = 0; i < fieldValues.Count; i++)
        {
            fieldNames[fieldValues[i]] = (int)Formula_cs.GetTreaEquipValue(id, fieldValues[i]);      
        }
    }
    /// <summary>
    /// Numbers the nonzero attributes 1, 2, ... in fieldValues order, matching ClickRef's rows, and
    /// stores the _up bonus under that number when it is not 0. Example: with only mg_atk and hp
    /// nonzero they become rows 1 and 2; if hp_enhance_up is 0, fieldBonus holds only key 1.
    /// GetTreaAttribute must run first.
    /// </summary>
    public void GetTreaBounds(int id)
    {
        int valueNum = 0;
        if(0 < fieldBonus.Count)
        {
            fieldBonus.Clear();
        }
        for (int i = 0; i < fieldValues.Count; i++)
        {
            if (fieldNames[fieldValues[i]] != 0)
            {
               
                valueNum++;
                //不为0，判断该属性下一级是否有加成，没有加成不记录
                float results = Formula_cs.GetTreaEquipValue(id, fieldValues[i] + this.fieldSuffix);
                if (0 != results)
                {
                    fieldBonus.Add(valueNum, results);
                }
            }
        }
    }
    //获取宝物的下一级等级
    public int GetNextLvMaxExp()
    {
        // Returns a level number, not an experience value: the current level plus one.
        return mEData.equipNet.level + 1;
    }
    /// <summary>
    /// lv below 1 asserts and returns null; callers read fields of the result directly, so they
    /// must pass 1 or more.
    /// </summary>
    public equipment_lv_info_data GetExpMaxByQuality(int lv,int id)
    {
        if (1 > lv)
        {
            Logger.Assert(false,"error! invalid param lv=" + lv); 
            return null;
        }
        return Formula_cs.GetEquipLvInfo(lv, id);
    }
    //获取消耗幻晶战所获得的经验=当前等级的累计经验+所吃幻晶战的经验
    public float GetEatTreaExp(int eid)
    {
        // eid is an index into equipListData; an index out of range asserts and counts as 0 exp.
        if (eid >= equipListData.Count)
        {
            Logger.Assert(false, "error! out list" + eid);
            return 0;
        }
        // A treasure at level 1 or lower gives only its base give_exp. Higher levels add the
        // exp_cost_add of their own level row, e.g. 200 + 50 = 250 for a level-3 treasure whose
        // row holds 200 and whose base is 50.
        if (1 >= equipListData[eid].equipNet.level)
        {
            return equipListData[eid].equip_Info.give_exp;
        }
        else
        {
            return GetExpMaxByQuality(equipListData[eid].equipNet.level,equipListData[eid].equip_Info.id).exp_cost_add
                + equipListData[eid].equip_Info.give_exp;
        }
    }

    public void ShowLv()
    {
        GetRoot().transform.FindChild("stamina/LevelNum").GetComponent<UILabel>().text = mEData.equipNet.level.ToString();

    }
    //显示经验条数据：目前经验/下一等级经验
    public void CurExpBar()
    {
        // Fraction of the next level row's exp_cost_add already held, e.g. exp 30 against 120
        // fills 0.25; the preview bar is cleared.
        GetRoot().transform.FindChild("stamina/Progress Bar").GetComponent<UISlider>().sliderValue
                = mEData.equipNet.exp / (float)GetExpMaxByQuality(GetNextLvMaxExp(),eData.equip_Info.id).exp_cost_add ;
        GetRoot().transform.FindChild("stamina/ProgressBarUp").GetComponent<UISlider>().sliderValue = 0;
    }
    /// <summary>
    /// Preview bar for the exp after feeding. Below the next level row's exp_cost it shows exp
    /// divided by that row's exp_cost_add; otherwise it shows full.
    /// </summary>
    public void UpAfterExpBar(float exp)
    {
        //未达到升级经验时按比例显示，否则显示满
        if (exp < GetExpMaxByQuality(GetNextLvMaxExp(), eData.equip_Info.id).exp_cost)
        {
            GetRoot().transform.FindChild("stamina/ProgressBarUp").GetComponent<UISlider>().sliderValue
                = exp / (float)GetExpMaxByQuality(GetNextLvMaxExp(), eData.equip_Info.id).exp_cost_add;
        }
        else
        {
            GetRoot().transform.FindChild("stamina/ProgressBarUp").GetComponent<UISlider>().sliderValue
               = 1;
        }

    }

    /// <summary>
    /// Shows one row per nonzero attribute, numbered as in GetTreaBounds, with base value plus
    /// level times per-level bonus. For example, base 10, bonus 1.5 and level 4 give +16%. Rows for
    /// zero attributes are left untouched.
    /// </summary>
    public void ClickRef()
    {
        int valueNum = 0;
        for (int i = 0; i < fieldNames.Count; i++)
        { 
            if(fieldNames[fieldValues[i]] != 0)
            {
                valueNum++;
                float results = 0;
                float addValue = 0;
                GetRoot().transform.FindChild(proLab + valueNum).gameObject.SetActive(true);
                GetRoot().transform.FindChild(proLab + valueNum + "/label").GetComponent<UILabel>().text = MLan.MLangMgr.Inst().GetText(fieldLangId[fieldValues[i]]);
                if (fieldBonus.ContainsKey(valueNum))
                {
                    addValue = (mEData.equipNet.level * fieldBonus[valueNum]);
                }
                results = fieldNames[fieldValues[i]] + addValue;
                GetRoot().transform.FindChild(proLab + valueNum + "/pro").GetComponent<UILabel>().text = "+" + results + "%";
            }
        }
        
    }
    #endregion

    #region 专用方法
    /// <summary>
    /// Destroys the old list items and builds one per equipListData entry. Each item gets its index
    /// as EventMsg, so click handlers receive the list index as command.
    /// </summary>
    public void RefList()
    {
        for (int i = 0; i < treaList.Count; i++)
        {
            GameObject.Destroy(treaList[i]);
        }
        treaList.Clear();
        AssetRef resLoad = IResFact.Inst().LoadAssetImmediately(treaItme);
        resLoad.AddRef();
        for (int i = 0; i < equipListData.Count; i++)
        {
            GameObject item = GameObject.Instantiate(resLoad.Asset,
                Vector3.zero, Quaternion.identity) as GameObject;
           UtilForFrame.AddParent(item, GetRoot().transform.FindChild("Grid/Root").transform);
           treaList.Add(item);
           item.transform.GetComponent<BtnMonoHandler>().EventMsg = i.ToString();
           item.transform.FindChild("around").GetComponent<EquipUnderHandler>().SetState(equipListData[i].equip_Info.quality);
           item.transform.FindChild("under").GetComponent<EquipUnderHandler>().SetState(equipListData[i].equip_Info.quality);
           item.transform.GetComponent<UIDragObject>().target = item.transform.parent;
           item.transform.FindChild("Portrait").GetComponent<UITextureWrap>().textureFileName = texPath + equipListData[i].equip_Info.skill_icon;
           item.transform.FindChild("sele").gameObject.SetActive(false);
        }
        // Asks the grid to lay out the newly added children.
        GetRoot().transform.FindChild("Grid/Root").transform.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// Recomputes attributes and bonuses, then keeps only treasures with cid 0 and the same pos as
    /// mEData. Slot mappings into the old list no longer match afterwards, so PlayEff clears the
    /// slots before calling this.
    /// </summary>
    public void GetTreaList()
    {  
        //装备战集合:拥有的幻晶战
        GetTreaAttribute(eData.equip_Info.id);
        GetTreaBounds(eData.equip_Info.id);
        equipListData.Clear();
        for (int i = 0; i < LocalUserData.GetInstance()._equipTreaList.Count; i++)
        {
            //将没装备且同部位的幻晶战收集起来
            if (LocalUserData.GetInstance()._equipTreaList[i].equipNet.cid == 0 && 
                eData.equip_Info.pos == LocalUserData.GetInstance()._equipTreaList[i].equip_Info.pos)
            {
                equipListData.Add(LocalUserData.GetInstance()._equipTreaList[i]);
            }
        }
    }
    //删除幻晶背包中的幻晶
    public void RemStrengthenList()
    {
        // Removes every consumed id from both the package data and _equipTreaList; it has to run
        // after the server confirms and before ShutDown clears strengId.
        for (int i = 0; i < strengId.Count; i++)
        {
            for (int j = 0; j < LocalUserData.GetInstance()._equipTreaList.Count; j++)
            {
                if (strengId[i] == LocalUserData.GetInstance()._equipTreaList[j].equipNet.id)
                {
                    LocalUserData.GetInstance().mPlayerPackageData.
                        RemoveEquipItem(LocalUserData.GetInstance()._equipTreaList[j].equipNet);
                    LocalUserData.GetInstance()._equipTreaList.Remove(
                        LocalUserData.GetInstance()._equipTreaList[j]);
                }
            }
        }
    }
    #endregion
    #region 事件方法
    //返回控制界面
    public void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().BackFrame();
    }
    //快速添加装备
    public void SeleTrea(GameObject btnGo, UnityEngine.Object obj, string command)
    {
        // command is the list index set as EventMsg in RefList. The first empty slot (value 0) is
        // marked i + 1; when all six are filled, nothing happens.
        int id = int.Parse(command);
        bool hadAdd = false;
        int i = 0;
        for (; i < indexNum.Count; i++)
        {
            if (0 >= indexNum[i])
            {
                hadAdd = true;
                indexNum[i] = i + 1;
                break;
            }
        }
        if(hadAdd)
        {
            // The server receives equipment ids, while the slot keeps the list index in
            // equipDataId.
            strengId.Add(equipListData[id].equipNet.id);
            //记录表情战的索引值i 对应 幻晶背包的索引值id,表情战需要拿的属性在背包的幻晶信息中获取
            if (equipDataId.ContainsKey(i))
            {
                equipDataId[i] = id;
            }
            else
            {
                equipDataId.Add(i, id);
            }
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (i + 1)).GetComponent<BoxCollider>().enabled = true;
            ShowStrengItem(i);
        }
        
    }
    //卸载强化用的装备战
    public void UnloadTrea(GameObject btnGo, UnityEngine.Object obj, string command)
    {
        // command is the slot index, 0 to 5.
        int index = 0;
        if(!int.TryParse( command, out index))
        {
            Logger.Assert(false,"error TryParse =" + index );
            return ;
        }
        if (index >= indexNum.Count)
        {
            Logger.Assert(false, "error out list =" + index);
            return;
        }
        // Emptying the slot first makes ShowStrengItem subtract this treasure's exp and restore
        // the slot art.
        indexNum[index] = 0;
        strengId.Remove(equipListData[equipDataId[index]].equipNet.id);
        ShowStrengItem(index);
        // The mapping is removed last because ShowStrengItem and ShowIsAdd still read
        // equipDataId[index].
        equipDataId.Remove(index);
    }
    //判断是否显示+5
    public void IsShowUpLv(bool isShow)
    {
        GameObject text = GetRoot().transform.FindChild("TreasureInfo/up").gameObject;
        // lvShow is 0 until the first ShutDown; it is raised to 1 here so the label never reads +
        // 0.
        if (0 >= lvShow)
        {
            lvShow = 1;
        }
        if (isShow)
        {
            text.SetActive(true);
            text.GetComponent<UILabel>().text = "+ " + lvShow.ToString();
        }
        else
        {
            text.SetActive(false);
        }

    }

    public void ShowStrengItem(int index)
    {
        //获取下一级的最大经验
        int NextLvMaxValue = 0;
        // Level used by the downward search below: level + 1 + lvShow.
        NextLvMaxValue = GetNextLvMaxExp() + lvShow;
        if (indexNum.Count <= index  || 0 > index)
        {
            Logger.Assert(false,"error! invalid index=" + index);
            return;
        }
        if (!equipDataId.ContainsKey(index))
        {
            Logger.Assert(false, "error! invalid equipDataId=" + index);
            return;
        }
        int id = equipDataId[index];
        if (equipListData.Count <= id)
        {
            Logger.Assert(false, "error! invalid equipDataId=" + index);
            return;
        }
        // A filled slot adds the treasure's exp and an emptied slot subtracts it, so curExp stays
        // the stored exp plus everything in the slots.
        curExp += indexNum[index]>0 ? GetEatTreaExp(id) : - GetEatTreaExp(id);
        //如果超出当前改装备等级的最大经验，则记录经验打到哪个等级    
        if (curExp > GetExpMaxByQuality(GetNextLvMaxExp(),eData.equip_Info.id).exp_cost)
        {
            //多次点击先处理以前的等级
            if (curExp >= GetExpMaxByQuality(GetNextLvMaxExp() + lvShow,eData.equip_Info.id).exp_cost_add)
            {
                // Raises lvShow until curExp is below the exp_cost_add of level + 1 + lvShow.
                // Example: level 2, lvShow 1, curExp 500, row 4 holds 400 and row 5 holds 600, so
                // lvShow becomes 2 and the label shows + 2.
                while(curExp >= GetExpMaxByQuality(GetNextLvMaxExp() + lvShow,eData.equip_Info.id).exp_cost_add)
                {
                    lvShow++;
                   
                }

            }
            else if (curExp < GetExpMaxByQuality(NextLvMaxValue - 1, eData.equip_Info.id).exp_cost_add && lvShow > 1)
            {
                // After treasures are removed, lowers lvShow while curExp is under the
                // exp_cost_add of level + lvShow; this runs only when lvShow is above 1.
                while (curExp < GetExpMaxByQuality(NextLvMaxValue - 1, eData.equip_Info.id).exp_cost_add)
                {
                    lvShow--;
                    NextLvMaxValue = GetNextLvMaxExp() + lvShow;
                }
            }
            IsShowUpLv(true);
            ShowBonuses(lvShow);          
        }
        else
        {
            // Bonus previews are hidden only when a slot was just emptied.
            if (indexNum[index] <= 0 )
            {
                HideBonuses();
            }
            IsShowUpLv(false);
        }
        UpAfterExpBar(curExp);
        ShowIsAdd(index);
    }

    /// <summary>
    /// Hides the per-level preview under each row that has a bonus; rows without an up child are
    /// skipped.
    /// </summary>
    public void HideBonuses()
    {
        foreach(int key in fieldBonus.Keys)
        {
            if(null != GetRoot().transform.FindChild(proLab+ key + "/up"))
            {
                GetRoot().transform.FindChild(proLab + key + "/up").gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// The parameter shadows the field. Each bonus row shows bonus times levels gained, e.g. 1.5 ×
    /// 2 gives +3; a value below 1 shows nothing.
    /// </summary>
    public void ShowBonuses(int lvShow)
    {
        if( 1 <= lvShow)
        {
            foreach (int key in fieldBonus.Keys)
            {
                if (null != GetRoot().transform.FindChild(proLab + key + "/up"))
                {
                    GetRoot().transform.FindChild(proLab + key + "/up").gameObject.SetActive(true);
                    GetRoot().transform.FindChild(proLab + key + "/up").GetComponent<UILabel>().text = "+" + fieldBonus[key] * lvShow;
                }
            }
        }
    }
    //判断已经添加到控制台中的特征物 以及 战列表
    public void ShowIsAdd(int index,bool isRem = true)
    {
        //有添加，否则没有添加
        if (indexNum[index] > 0)
        {
            // For a placed treasure, the list item gets eventID eBattleFight and the ChooseItem
            // mark. Its list index goes into recordStr, and the slot shows its icon and quality
            // with the collider on.
            if (0 < equipDataId.Count && null != treaList[equipDataId[index]])
            {
                treaList[equipDataId[index]].GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eBattleFight;
                treaList[equipDataId[index]].transform.FindChild("ChooseItem").gameObject.SetActive(true);
            }
            
            recordStr.Add(equipDataId[index]);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/Portrait").gameObject.SetActive(false);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/Texture").gameObject.SetActive(true);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/Texture").GetComponent<UITextureWrap>().textureFileName = texPath + equipListData[equipDataId[index]].equip_Info.skill_icon;
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/around").GetComponent<EquipUnderHandler>().SetState(equipListData[equipDataId[index]].equip_Info.quality);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/under").GetComponent<EquipUnderHandler>().SetState(equipListData[equipDataId[index]].equip_Info.quality);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1)).GetComponent<BoxCollider>().enabled = true;    
        }
        else//否则表示没有，重新还原
        {
            // With isRem false, only the slot art is reset and the list item, recordStr and
            // equipDataId are left alone; PlayEff uses this when the list items are about to be
            // rebuilt.
            if (isRem)
            {
                if(0 < equipDataId.Count && null != treaList[equipDataId[index]])
                {
                    treaList[equipDataId[index]].GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eRobClickList;
                    treaList[equipDataId[index]].transform.FindChild("ChooseItem").gameObject.SetActive(false);
                }
                recordStr.Remove(equipDataId[index]);
            }
            
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/Portrait").gameObject.SetActive(true);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/Texture").gameObject.SetActive(false);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/around").GetComponent<EquipUnderHandler>().SetState(1);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1) + "/under").GetComponent<EquipUnderHandler> ().SetState(1);
            GetRoot().transform.FindChild("cimelia_frag/cimelia_frag" + (index + 1)).GetComponent<BoxCollider>().enabled = false;
        }

    }
    //每加一个就强化一个,从战列表最后一个开始添加
    public void OneTreaAdd(GameObject btnGo, UnityEngine.Object obj, string command)
    {
        //判断这个位置是否已有装备，不可再穿，并且该装备没有添加过
        bool findOne = false;
        // position counts back from the end of equipListData; the current candidate is
        // equipListData.Count - position.
        int position = 1;
        for (int i = 0; i < indexNum.Count; i++)
        {
            //装备位置差
            if (0 >= indexNum[i])
            {
                //获取幻晶背包中加到当前位置的第一个装备，同时判断是否添加过
                if (i < equipListData.Count)
                {
                    // If the candidate already sits in a slot, the next one back is tried for the
                    // same slot via i -= 1. Example: with 5 candidates, index 4 already placed and
                    // slot 1 empty, slot 1 gets index 3 and slot 2 gets index 2.
                    for (int x = 0; x < recordStr.Count; x++)
                    {
                        if (equipListData.Count - position == recordStr[x])
                        {
                            position++;
                            findOne = true;
                            break; ;
                        }
                    }
                    //从幻晶背包中查找的这个幻晶已经添加过了，继续查找下一个
                    if (findOne)
                    {
                        findOne = false;
                        i -= 1;
                    }
                    else //找到了幻晶背包中可以添加的幻晶
                    {
                        indexNum[i] = i + 1;
                        strengId.Add(equipListData[equipListData.Count - position].equipNet.id);
                        if (equipDataId.ContainsKey(i))
                        {
                            equipDataId[i] = equipListData.Count - position;
                        }
                        else
                        {
                            equipDataId.Add(i, equipListData.Count - position);
                        }
                        // ShowStrengItem adds the placed index to recordStr through ShowIsAdd.
                        ShowStrengItem(i);
                        position++;
                    }
                }
                else//幻晶背包已经被添加完 直接返回结束循环
                {
                    // Filling stops once the slot index reaches the number of candidates.
                    break;
                }
            }
        }
    }
    //共同强化
    public void StrengthenOnce(GameObject btnGo, UnityEngine.Object obj, string command)
    {
        // An empty selection shows a tip and sends nothing.
        if (0 >= strengId.Count)
        {
            //强化列表中不能为空
            MessageBox.Show(MLan.MLangMgr.Inst().GetText(101234), EMsgBoxType.eTips, null);
            return;
        }
      
        CTSupgradeTreasure data = new CTSupgradeTreasure();
        Debug.LogError("id count" + strengId.Count);
        data.Id = mEData.equipNet.id;
        data.TreasureList = strengId;
        SocketClient.ShareInstance().SendMsg(data, delegate(JsonObject jd)
        {
            STCupgradeTreasure rInfo = new STCupgradeTreasure();
            rInfo.Parse(jd);
            if (rInfo.code == ErrorCode.OK)
            {
                
                ControlEqiupFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(SystemFrameDefine.eFrameID.eControlEquipFrame) as ControlEqiupFrame;
                // The upgraded treasure is stored in the equipment control frame, in this frame
                // and in the package data.
                frame.mEData.equipNet = rInfo.Treasure;
                mEData.equipNet = rInfo.Treasure;
                LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(rInfo.Treasure);

                // The background collider's center moves to z -50 until the last effect step puts
                // it back at 0.
                GetRoot().transform.FindChild("background/around").GetComponent<BoxCollider>().center = new Vector3(0, 0, -50);
                // From here the animation drives PlayEff, and isPlay 0 starts it.
                callAnim.pQuickCallEventNo = PlayEff;
                anim.SetInteger("isPlay", 0);
            }
            else
            {
                // A failure code is passed to the nethint event, and the selection stays as it is.
                EventSystem.Instance().DispatchEvent("nethint", rInfo.code);
            }

        }
        );
    }
    //重置强化状态
    public void ShutDown()
    {
        // Rebuilds the list items unselected, shows the level, and resets lvShow to 1 and curExp
        // to the stored exp. indexNum is cleared by PlayEff step 2 and OnDeactive, not here.
        RefList();
        ShowLv();

        lvShow = 1;
        curExp = mEData.equipNet.exp;
        recordStr.Clear();
        strengId.Clear();
        equipDataId.Clear();

    }
    //播放特效
    public void PlayEff(int indexEff)
    {
        // Receives an effect step number: 1 spawns the synthetic effect, 2 refreshes the view for
        // the new level, and any other value resets the selection and ends the animation.
        GameObject cimelia_frag_t = GetRoot().transform.FindChild("cimelia_frag").gameObject;
        if (indexEff == 1)
        {
            GameObject item = GameObject.Instantiate(syntheticRef.Asset) as GameObject;
            UtilForFrame.AddParent(item,GetRoot().transform.FindChild("cimelia_frag/main").transform);
        }
        else if(indexEff == 2)
        {
            
            // Order matters: slots are emptied with isRem false, then consumed treasures are
            // removed while strengId still holds them, then the candidate list is rebuilt, so the
            // final step's RefList shows the list without them.
            HideBonuses();
            IsShowUpLv(false);
            CurExpBar();
            ClickRef();
            for(int i = 0; i < indexNum.Count; i++)
            {
                indexNum[i] = 0;
                ShowIsAdd(i, false);
            }
            //显示删除后的列表情况
            RemStrengthenList();
            GetTreaList();
        }
        else
        {
            ShutDown();
            GetRoot().transform.FindChild("background/around").GetComponent<BoxCollider>().center = new Vector3(0,0,0);
            anim.SetInteger("isPlay", 1);
        }
    }
    #endregion
    #region 控制
    //重写抽象类实现事件
    public override void OnActive()
    {
        base.OnActive();

        // Selection exp starts at the treasure's stored exp.
        curExp = eData.equipNet.exp;
        anim = GetRoot().transform.FindChild("cimelia_frag").GetComponent<Animator>();
        anim.SetInteger("isPlay", 1);
        callAnim = GetRoot().transform.FindChild("cimelia_frag").GetComponent<QuickCallAnim>();

        GUIEventMgr.funcs[GUIFrameEventID.eFormBackLast] += FormBack;
        GUIEventMgr.funcs[GUIFrameEventID.eCimeliaSelectIndex] += SeleTrea;
        GUIEventMgr.funcs[GUIFrameEventID.eStrengthClickList] += OneTreaAdd;
        GUIEventMgr.funcs[GUIFrameEventID.eStrengthOnce] += StrengthenOnce;
        GUIEventMgr.funcs[GUIFrameEventID.eCloseStrengItem] += UnloadTrea;
        RefAll();
    }
    //重写抽象类实现事件
    public override void OnDeactive()
    {
        base.OnDeactive();
        ShutDown();

        GUIEventMgr.funcs[GUIFrameEventID.eFormBackLast] -= FormBack;
        GUIEventMgr.funcs[GUIFrameEventID.eCimeliaSelectIndex] -= SeleTrea;
        GUIEventMgr.funcs[GUIFrameEventID.eStrengthClickList] -= OneTreaAdd;
        GUIEventMgr.funcs[GUIFrameEventID.eStrengthOnce] -= StrengthenOnce;
        GUIEventMgr.funcs[GUIFrameEventID.eCloseStrengItem] -= UnloadTrea;
        // Slots are emptied directly, without ShowIsAdd, because the list items are destroyed
        // next.
        for (int i = 0; i < indexNum.Count; i++ )
        {
            indexNum[i] = 0;
        }
        //战列表清空
        for (int i = 0; i < treaList.Count; i++)
        {
            GameObject.Destroy(treaList[i]);
        }
        treaList.Clear();
        equipListData.Clear();
        
    }
    //覆盖抽象类, 异步加载界面
    public override void OnLoadAsset()
    {
        base.OnLoadAsset();
        // The callback is found by the name OnLoadFinished, so that private method must keep its
        // name.
        IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
    }
    private void OnLoadFinished(string name, AssetRef asset)
    {
        GameObject item = GameObject.Instantiate(asset.Asset,
      Vector3.zero, Quaternion.identity) as GameObject;
        //加载成功，初始化数据
        this.SetRoot(item);      
    }
    #endregion

}
}

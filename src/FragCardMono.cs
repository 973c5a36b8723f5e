/*
 * Fills a fragment card from its FragData. It sets the icon, slot sprite, name, quality
 * backgrounds, description, collected and needed counts with a progress bar, up to four stat
 * lines, and the drop-source panel. Data must be assigned through mData before FreshCard runs.
 * Awake builds the field list and the field-to-alias map that FreshPro relies on. FreshPro asks
 * GetProStrAndValue for nonzero stats, which are read by reflection from the equipment record in
 * fieldNames order. DropEnable caches the stage drop list per card id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welvavex.Base.Util;
using Welvavex.Base.MLan;

using Welvavex.Logic.Role;
using Welvavex.Logic.UData;

using UnityEngine;

using static Welvavex.Base.Db.stage_info;
using Welvavex.Logic.Role.CoDef;
using System.Reflection;
using Welvavex.Logic.UI.Frame;


public class FragCardMono : MonoBehaviour
{
    /// <summary>
    /// This caps the number of stat lines. proLabel and proPro need at least as many entries as the
    /// stats shown, up to this count.
    /// </summary>
    private const int MaxProCount = 4;
    private const int MaxWayCount = 4;
    /// <summary>
    /// This prefix is prepended to skill_icon to form the texture path.
    /// </summary>
    private const string EquipIconPrefix = "UI/Textures/EquipmentIcon/";
    private Welvavex.Logic.UData.FragData data;
    /// <summary>
    /// The cached drop stages belong to the card id held in dropListCardId.
    /// </summary>
    private List<Welvavex.Base.Db.stage_info.stage_info_data> cardDropList;

    #region  ui
    public UILabel equipName;
    public UITextureWrap equipIcon;
    public UISprite signSp;
    public UILabel[] proLabel;
    public UILabel[] proPro;
    public UILabel equipDesc;
    public GameObject underUISprite;
    public GameObject squareUISprite;
    public UILabel fragNum;
    public UILabel showNum;
    public GameObject btn;
    #endregion
    /// <summary>
    /// The map is keyed by field name, and its values are passed to GetTextByAlias for the stat
    /// caption. A field missing here is skipped in GetProStrAndValue.
    /// </summary>
    Dictionary<string, string> fieldToLang; //role.hero_field --  lang aliasName
    /// <summary>
    /// This order decides which stats appear first and which are dropped once four are collected.
    /// </summary>
    List<string> fieldNames;
    #region constructor
    public FragCardMono()
        : base()
    {

    }
    #endregion
    #region public

    public FragData mData
    {
        get { return data; }
        set { data = value; }
    }
    string go_Btn = "go_Btn";
    string way_text = "way1_text";
    string way_text1 = "way_text";

    string[] ways = new string[] {
        "Show/way1",
        "Show/way2",
        "Show/way3",
        "Show/way4"
    };

    /// <summary>
    /// Together with the null cardDropList, -1 marks that no list has been fetched yet.
    /// </summary>
    int dropListCardId = -1;
    #endregion
    #region private

    void Awake()
    {
        // These lists must exist before FreshPro runs. Dictionary.Add throws on a repeated key, so
        // each field appears once.
        fieldNames = new List<string>();
        fieldNames.Add("ph_atk"); fieldNames.Add("mg_atk"); fieldNames.Add("ph_def"); fieldNames.Add("mg_def"); fieldNames.Add("hp");
        fieldNames.Add("ph_atk_enhance"); fieldNames.Add("mg_atk_enhance"); fieldNames.Add("ph_def_enhance");
        fieldNames.Add("mg_def_enhance"); fieldNames.Add("hp_enhance"); fieldNames.Add("skill_enhance");
        fieldToLang = new Dictionary<string, string>();
        fieldToLang.Add("ph_atk", "ph_atk");
        fieldToLang.Add("mg_atk", "mg_atk");
        fieldToLang.Add("ph_def", "ph_def");
        fieldToLang.Add("mg_def", "mg_def");
        fieldToLang.Add("hp", "hp");
        fieldToLang.Add("ph_atk_enhance", "ph_atk_enhance");
        fieldToLang.Add("mg_atk_enhance", "mg_atk_enhance");
        fieldToLang.Add("ph_def_enhance", "ph_def_enhance");
        fieldToLang.Add("mg_def_enhance", "mg_def_enhance");
        fieldToLang.Add("hp_enhance", "hp_enhance");
        fieldToLang.Add("skill_enhance", "skill_enhance");
    }

    public void FreshCard()
    {
   
        // With no data the card is left exactly as it was.
        if (null == data)
        {
            return;
        }

        if (null != equipIcon)
        {
             // For type 8 the texture goes to a child under "Card/" named by frag_Info.skill_icon,
             // and equipIcon is left untouched. Other types use equipIcon directly.
             if( data.frag_Info.type == 8 )
             {
                 gameObject.transform.FindChild("Card/" + data.frag_Info.skill_icon).gameObject.SetActive(true);
                 gameObject.transform.FindChild("Card/" + data.frag_Info.skill_icon).GetComponent<UITextureWrap>().textureFileName = EquipIconPrefix + data.fragEquipInfo.skill_icon;
             }else{
                 equipIcon.textureFileName = EquipIconPrefix + data.fragEquipInfo.skill_icon;
            }
        }

        if (null != signSp)
        {
            // pos is 1-based, so pos 1 picks signSpNames[0].
            string name = Formula_cs.signSpNames[(data.frag_Info.pos - 1)];
            signSp.spriteName = name;
        }

        if (null != equipName)
        {
            equipName.text = MLangMgr.Inst().GetText(mData.frag_Info.name);
        }
        if (null != underUISprite)
        {
            underUISprite.GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality) mData.frag_Info.quality);
        }
        if (null != squareUISprite)
        {
            squareUISprite.GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality) mData.frag_Info.quality);
        }
        if (null != equipDesc)
        {
            // The description text id is filled with two arguments: the needed fragment count and
            // the localized name.
            equipDesc.text = MLangMgr.Inst().GetTextById(mData.frag_Info.description, new string[] { mData.frag_Info.synthetic.ToString(), MLangMgr.Inst().GetText(mData.frag_Info.name) });
        }
     
        if (null != equipName.GetComponent<CardUnderColorMono>())
        {
            equipName.GetComponent<CardUnderColorMono>().SetUnderColor(mData.frag_Info.quality, 2);
        }

      
        // When enough fragments are held, the combine button is shown. Example: num 12 and
        // synthetic 10 give "12/10" and a slider value of Min(1, 1.2) = 1.
        if (mData.fragNet.num >= mData.frag_Info.synthetic)
        {

            if (null != btn)
            {
                btn.SetActive(true);
            }
                                            
            if (null != fragNum)
            {
                fragNum.text = mData.fragNet.num + "/" + mData.frag_Info.synthetic; ;
                if (null != gameObject.transform.FindChild("progress_bar"))
                {
                    UISlider slider = gameObject.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
                    slider.sliderValue = Mathf.Min(1, (float)mData.fragNet.num / (float)mData.frag_Info.synthetic);
                }
            }
        }
        else if (null != fragNum)
        {
            if (null != btn)
            {
                btn.SetActive(false);
            }
            fragNum.gameObject.SetActive(true);
            fragNum.text = (mData.fragNet.num + "/" + mData.frag_Info.synthetic);
            if (null != gameObject.transform.FindChild("progress_bar"))
            {
                UISlider slider = gameObject.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
                slider.sliderValue = Mathf.Min(1, (float)mData.fragNet.num / (float)mData.frag_Info.synthetic);
            }
        }
        if (null != showNum)
        {
            showNum.gameObject.SetActive(true);
            UILabel num = showNum.GetComponent<UILabel>();
            string str = mData.fragNet.num + "/" + mData.frag_Info.synthetic;
            // showNum and fragNum both receive the same count text.
            fragNum.text = str;
            num.text = str;
        }

        // The stat lines and the drop panel are filled only when both label arrays have entries.
        if (0 < proLabel.Length && 0 < proPro.Length)
        {
            FreshPro();
            // With drop stages, DropInfoUtil fills the "getway" child. Otherwise the "getway/Show"
            // subtree is deactivated.
            if (DropEnable(data.fragNet.id))
            {
                DropInfoUtil.GetInstance().InitDropInfo(gameObject.transform.FindChild("getway").gameObject, data.fragNet.id);
            }
            else
            {

                gameObject.transform.FindChild("getway/Show").gameObject.SetActiveRecursively(false);
            }
        }

    }
    /// <summary>
    /// The drop list is fetched once per card id and cached on this component. A different card id
    /// served by the same component fetches its own list.
    /// </summary>
    private bool DropEnable(int cardId)
    {
        if (null == cardDropList || dropListCardId != cardId)
        {
            dropListCardId = cardId;
            cardDropList = (Formula_cs.GetStageDropItemInfo(cardId));
        }

        // A null or empty list both count as having no drop source.
        if (null == cardDropList || 0 >= cardDropList.Count)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// When hidden is true, each label's object and its children are deactivated. A null array or
    /// null entries are skipped.
    /// </summary>
    private void HiddenLabels(bool hidden, UILabel[] labels)
    {
        if (null == labels)
        {
            return;
        }
        foreach (var labelT in labels)
        {
            if (null == labelT)
            {
                continue;
            }
            labelT.gameObject.SetActiveRecursively(!hidden);
        }
    }
    public void FreshPro()
    {
        // Hiding every slot first clears stat lines left over from a previous card that had more
        // stats.
        HiddenLabels(true, proLabel);
        HiddenLabels(true, proPro);
        List<string> proStrs = new List<string>();
        List<float> proValue = new List<float>();
        GetProStrAndValue(ref proStrs, ref proValue, mData);
        string str = string.Empty;
        // Example: three stats fill slots 0 to 2 and slot 3 stays hidden. Labels are paired by
        // index, so proStrs[i] and proValue[i] describe the same stat.
        for (int i = 0, iLen = proStrs.Count; i < iLen; i++)
        {
            if (i >= MaxProCount)
            {
                break;
            }
            str = MLangMgr.Inst().GetTextByAlias(proStrs[i]);
            proLabel[i].text = str;
            proLabel[i].gameObject.SetActiveRecursively(true);
            proPro[i].text = proValue[i].ToString();
            proPro[i].gameObject.SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Appends to the lists passed in rather than replacing them. Each name in fieldNames must be a
    /// public field of fragEquipInfo. Otherwise GetField returns null and the t.FieldType access
    /// throws. A field that is neither int nor float also throws on the float unboxing cast.
    /// </summary>
    public void GetProStrAndValue(ref List<string> proStrs, ref List<float> proValue, FragData aData)
    {
        // A null aData leaves both lists unchanged.
        if (null == aData)
        {
            return;
        }
        int realIndex = 0;
        for (int i = 0, iLen = fieldNames.Count; i < iLen; i++)
        {
            string tfield = fieldNames[i];
            System.Reflection.FieldInfo t = aData.fragEquipInfo.GetType().GetField(tfield);
            float tValue = 0;
            if (t.FieldType.Equals(typeof(int)))
            {
                // Int fields are unboxed as int and widened, because a boxed int cannot be unboxed
                // directly as float.
                tValue = (int)t.GetValue(aData.fragEquipInfo);
            }
            else
            {
                tValue = (float)t.GetValue(aData.fragEquipInfo);
            }

            // Zero-valued stats are left out, so only stats the item actually grants take a line.
            if (0 == tValue)
            {
                continue;
            }
            if (!fieldToLang.ContainsKey(tfield))
            {
                continue;
            }
            // Aliases already present are skipped, so two fields sharing an alias show once, with
            // the first field's value.
            if (proStrs.Contains(fieldToLang[tfield]))
            {
                continue;
            }
            proStrs.Add(fieldToLang[tfield]);
            proValue.Add(tValue);
            realIndex++;
            // realIndex counts only the stats added. Example: if ph_atk is 50, hp is 300 and
            // mg_def_enhance is 0.1 with all others zero, the result is those three in that order.
            if (realIndex >= MaxProCount)
            {
                break;
            }
        }
    }
    #endregion
}

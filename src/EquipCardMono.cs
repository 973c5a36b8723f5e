/*
 * Fills an equipment card's UI from an EquipData and, optionally, from next-level data. Setting
 * mData also looks up the owning role by the equip's cid to get a nickname id, or -1 when there is
 * none. FreshCard writes each assigned widget, skipping unassigned ones, and then calls FreshPro.
 * FreshPro hides every property row and then shows up to four nonzero stat fields, read by
 * reflection through GetProStrAndValue. It adds next-level values when HasNextLvData holds. Awake
 * must build the field tables before FreshCard or FreshPro runs.
 */
using Welvavex.Logic.UData;

using UnityEngine;

using System.Collections.Generic;

using System.Reflection;

using Welvavex.Base.MLan;
using Welvavex.Base.Util;

using Welvavex.Logic.Role;
using CoDef = Welvavex.Logic.Role.CoDef;

/// <summary>
/// 
/// Must With a Go ChangePropertyMonoLocation!!!
/// 
/// </summary>
public class EquipCardMono : MonoBehaviour {
	
	/// <summary>
	/// The data.
	/// </summary>
	private EquipData data;
	/// <summary>
	/// Optional data for the following level; while it is null, the next-level rows stay hidden.
	/// </summary>
	private EquipData nextLvData;
	
	/// <summary>
	/// The equip icon.
	/// </summary>
	public UITextureWrap equipIcon;

	/// <summary>
	/// The strengthen cost.
	/// </summary>
	public UILabel levelNum;
	public UILabel nextLvNum;
	public UILabel strengthCost;

	/// <summary>
	/// The signed up tos.
	/// </summary>
	public UISprite signSp;
	public UILabel equipName;
	/// <summary>
	/// Per-row markers; each row that gets a property shows its marker while the row index is
	/// within the array.
	/// </summary>
	public GameObject[] sign_Tos;
	
	/// <summary>
	/// The pro label.
	/// </summary>
	public UILabel[] proLabel;
	/// <summary>
	/// proLabel and proPro are indexed together and need an entry for each row shown, up to
	/// MaxProCount.
	/// </summary>
	public UILabel[] proPro;
	
	/// <summary>
	/// The pro label.
	/// </summary>
	public UILabel[] nextLvProLabel;
	/// <summary>
	/// Next-level rows pair the same way and need entries for each row whenever next-level data is
	/// shown.
	/// </summary>
	public UILabel[] nextLvProPro;
	
	/// <summary>
	/// The strengthening consumption.
	/// </summary>
	public UILabel strengConsump;

	/// <summary>
	/// The gold.
	/// </summary>
	public UILabel gold;

	/// <summary>
	/// The name of the user.
	/// </summary>
	public GameObject userName;

	/// <summary>
	/// The desc.
	/// </summary>
	public UILabel equipDesc;
	
	public BgUISpriteHelper equipUnder;
	public BgUISpriteHelper equipUnderBk;

	/// <summary>
	/// the texture file original path.
	/// </summary>
	const string EquipIconPrefix = "UI/Textures/EquipmentIcon/";

	/// <summary>
	/// Maps a stat field name to the alias passed to GetTextByAlias. A name in fieldNames without
	/// an entry here is asserted and skipped.
	/// </summary>
	private Dictionary< string, string> fieldToLang;
	private List< string > fieldNames;
	/// <summary>
	/// Nickname text id of the role that owns the equip, or -1 when cid has no entry in
	/// roleDatasDic; -1 hides userName.
	/// </summary>
	private int cardName = -1;
    /// <summary>
    /// The max pro count.
    /// </summary>
    const int MaxProCount = 4;

		// Use this for initialization
		void Awake () {
		// This order sets the row order on the card: the first four nonzero fields, taken in this
		// order, are shown.
		fieldNames = new List<string> ();
		fieldNames.Add ("ph_atk");
		fieldNames.Add ("mg_atk");
		fieldNames.Add ("ph_def");
		fieldNames.Add ("mg_def");
		fieldNames.Add ("hp");
		fieldNames.Add ("ph_atk_enhance");
		fieldNames.Add ("mg_atk_enhance");
		fieldNames.Add ("ph_def_enhance");
		fieldNames.Add ("mg_def_enhance");
		fieldNames.Add ("hp_enhance");
		fieldNames.Add ("skill_enhance");

		fieldToLang = new Dictionary<string, string> ();
		fieldToLang.Add ("ph_atk", 				"ph_atk");
		fieldToLang.Add ("mg_atk", 				"mg_atk");
		fieldToLang.Add ("ph_def", 				"ph_def");
		fieldToLang.Add ("mg_def",				"mg_def");
		fieldToLang.Add ("hp", 					"hp");
		fieldToLang.Add ("ph_atk_enhance", 		"ph_atk_enhance");
		fieldToLang.Add ("mg_atk_enhance",		"mg_atk_enhance");
		fieldToLang.Add ("ph_def_enhance", 		"ph_def_enhance");
		fieldToLang.Add ("mg_def_enhance", 		"mg_def_enhance");
		fieldToLang.Add ("hp_enhance", 			"hp_enhance");
		fieldToLang.Add ("skill_enhance", 		"skill_enhance");
	}
	
	public EquipData mData 
	{ 
		get{return this.data;}
		set
		{
			this.data = value;
			// Needs a non-null value, because the setter reads equipNet.cid at once.
			cardName = LocalUserData.GetInstance().roleDatasDic.ContainsKey(data.equipNet.cid) ? LocalUserData.GetInstance().roleDatasDic[data.equipNet.cid].roleHeroInfo.nickname : -1;
		}
	}

	public EquipData mNextLvData 
	{ 
		get{return this.nextLvData;}
		set
		{
			this.nextLvData = value;
		}
	}

	/// <summary>
	/// Frechs the card.
	/// </summary>
	public void FreshCard( )
	{
		if( null == data )
		{
			return;
		}
		
		if(null != this.equipIcon)
		{
			this.equipIcon.textureFileName = EquipIconPrefix + data.equip_Info.skill_icon;
		}

		if(null != this.levelNum)
		{
			this.levelNum.text = data.equip_List.level.ToString ();
		}

		if(null != this.nextLvNum)
		{
			this.nextLvNum.text = (data.equip_List.level + 1).ToString ();
		}

		if( null != this.signSp )
		{
			// pos is 1-based, so pos 1 selects signSpNames[0].
			string iconSpName = Formula_cs.signSpNames[ data.equip_Info.pos - 1];
			this.signSp.spriteName = iconSpName;
		}

		if(null != this.strengthCost)
		{
			this.strengthCost.text = Formula_cs.GetEquipStrengthenCost( data ).ToString();
		}

		if( null != this.equipName )
		{
			this.equipName.text = MLangMgr.Inst().GetText( mData.equip_Info.name ) ;
			if(null != this.equipName.GetComponent<CardUnderColorMono>())
			{
				this.equipName.GetComponent<CardUnderColorMono>().SetUnderColor(mData.equip_Info.quality, (int)ECardUnderType.EQUIP);
			}
		}

		if( null != this.strengConsump )
		{
			//根据下个等级的经验升级
			this.strengConsump.text = Formula_cs.GetEquipLvInfo( data.equip_List.level + 1, data.equip_Info.id ).exp_cost.ToString() ;
		}

		if( null != this.gold )
		{
			// Gold shows exp_cost_add for the current level, while strengConsump reads exp_cost
			// for level + 1.
			this.gold.text = Formula_cs.GetEquipLvInfo( data.equip_List.level, data.equip_Info.id ).exp_cost_add.ToString();
		}
		

		if( null != this.equipDesc )
		{
			this.equipDesc.text = MLangMgr.Inst().GetText( mData.equip_Info.description );
		}

		if(null != equipUnder)
		{
			equipUnder.SetQuality((CoDef.EQuality)mData.equip_Info.quality);
		}
		
		if(null != equipUnderBk)
		{
			equipUnderBk.SetQuality((CoDef.EQuality)mData.equip_Info.quality);
		}
		
		if( null != this.userName ){
			if( cardName == -1 ){
				this.userName.gameObject.SetActiveRecursively( false );
			}else{
				this.userName.gameObject.SetActiveRecursively( true );
				UILabel lbl = this.userName.GetComponentInChildren( typeof( UILabel ) ) as UILabel;
				if( null != lbl ){
					// Text 70151 is formatted with the owner's nickname as its single argument.
					lbl.text = MLangMgr.Inst().GetTextById( 70151 , new string[]{MLangMgr.Inst().GetText( cardName )});
				}
			}
		}

		FreshPro();

	}
    /// <summary>
	/// Fresh property.
	/// </summary>
	public void FreshPro(){
		// Every row is hidden first, so rows left from an earlier card with more stats do not stay
		// visible.
		this.HiddenLabels( true , this.proLabel );
		this.HiddenLabels( true , this.proPro );

		this.HiddenLabels( true , this.nextLvProLabel );
		this.HiddenLabels( true , this.nextLvProPro );

		this.HiddenGos( true , this.sign_Tos );

		List< string > proStrs = new List<string>();
		List< float > proValue = new List<float>();
		List< string > nextLvProStrs = new List<string>();
		List< float > nextLvProValue = new List<float>();

		GetProStrAndValue ( ref proStrs , ref proValue , this.mData );
		GetProStrAndValue ( ref nextLvProStrs , ref nextLvProValue , this.mNextLvData );

		bool hasNextLvData = HasNextLvData ();

		string langDesc = string.Empty;
		for(int i = 0, c = proStrs.Count ; i < c ; i++){
			if(i >= MaxProCount)
				break;
			langDesc = MLangMgr.Inst().GetTextByAlias( proStrs[i] );

			this.proLabel[i].text = langDesc;
			this.proLabel[ i ].gameObject.SetActiveRecursively(true);
			
			this.proPro[i].text = proValue[i].ToString();
			this.proPro[ i ].gameObject.SetActiveRecursively(true);
			
			// sign_Tos may be shorter than the number of rows; the extra rows simply get no
			// marker.
			if(null != this.sign_Tos && 0 < this.sign_Tos.Length && i < sign_Tos.Length ){
				this.sign_Tos[ i ].SetActiveRecursively(true);
			}
			
			// has next lv properity
			if( hasNextLvData ){
				this.nextLvProLabel[ i ].gameObject.SetActiveRecursively(true);
				this.nextLvProPro[ i ].gameObject.SetActiveRecursively(true);
				
				this.nextLvProLabel[ i ].text =  langDesc;
				this.nextLvProPro[ i ].text = nextLvProValue[i].ToString();
			}
		}
	}

	public bool HasNextLvData(){
		// True only when both next-level label arrays are assigned and non-empty and mNextLvData
		// is set.
		return !( null == nextLvProLabel || null == nextLvProPro || 0 >= nextLvProLabel.Length || 0 >= nextLvProPro.Length || null == mNextLvData );
	}

	/// <summary>
	/// Appends each nonzero stat of aData.equip_List, in fieldNames order, as its alias and value,
	/// stopping after MaxProCount. A null aData leaves the lists untouched. For example, ph_atk 120
	/// and hp 300 with the rest zero give [ph_atk, hp] and [120, 300].
	/// </summary>
	public void  GetProStrAndValue( ref List< string > proStrs , ref List< float > proValue , EquipData aData ){
		
		if(null == aData ){
			return;
		}
		int count = 0;
		for( int i = 0 , c = this.fieldNames.Count ; i < c ; i ++ ){
			string pFieldName = fieldNames[i];
		
			// The type of equip_List must declare every listed field as an int or a float. A
			// missing field leaves info null, and any other type fails the float unboxing cast.
			FieldInfo info = aData.equip_List.GetType().GetField( pFieldName );
			float value = 0;
			if( info.FieldType.Equals(typeof(int)))
			{
				value = (int)info.GetValue(aData.equip_List);
			}
			else
			{
				value = (float)info.GetValue(aData.equip_List);
			}
			
			// Only zero is skipped, so negative values are shown as well.
			if(0 == value){
				continue;
			}
	

			
			if( proStrs.Contains( pFieldName ) ){
				continue;
			}
			
			if( !this.fieldToLang.ContainsKey( pFieldName ) ){
				Logger.Assert( false , "field Name not found in field To Lang Dic : fieldNmae :" + pFieldName);
				continue;
			}

			proStrs.Add ( this.fieldToLang[ pFieldName ] );
			proValue.Add( value );

			count++;

			if( count >= MaxProCount ){
				break;
			}
		}
	}

	/// <summary>
	/// Passing true deactivates each label's GameObject recursively and false activates it; a null
	/// array and null entries are skipped.
	/// </summary>
	void HiddenLabels( bool hidden , UILabel[] labels ){
		if(null == labels){
			return;
		}

		foreach( UILabel label in labels ){
			if( null == label ){
				continue;
			}
						
			label.gameObject.SetActiveRecursively( !hidden );
		}
	}
	
	void HiddenGos( bool hidden , GameObject[] labels ){
		if(null == labels){
			return;
		}
		
		foreach( GameObject label in labels ){
			if( null == label ){
				continue;
			}
			
			label.SetActiveRecursively( !hidden );
		}
	}

}

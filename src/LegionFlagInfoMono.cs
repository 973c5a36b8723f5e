/*
 * Drives a legion flag's visuals: a head sprite and base state from role data, and a spawned
 * effect object per buff type whose sign picks the buff or the debuff look. Awake maps each
 * EBufferType to an inspector-assigned buff template and debuff template, then clears everything.
 * OnEnable and FreshBuffInfo pass each value from buffDicData to DisplayBuffEffect, which calls
 * ShowEffect for both templates. Clones are named after their templates and recorded in
 * showingRec, which is how hiding and HiddenAll find them again. Awake must run first because the
 * lists are built there.
 */
using System ;
using System.Collections ;
using System.Collections.Generic ;
using UnityEngine ;
using static Welvavex.Logic.UData.Formula;
using Welvavex.Base.Util ;

public class LegionFlagInfoMono : MonoBehaviour
{
	public BufferAnim[] buffSignGos;
	public BuffDictionayData buffDicData;
	
	public GameObject phAtkBuff;
	public GameObject PhDefBuff;
	public GameObject MgAtkBuff;
	public GameObject MgDefBuff;
	public GameObject phAtkDeBuff;
	public GameObject PhDefDeBuff;
	public GameObject MgAtkDeBuff;
	public GameObject MgDefDeBuff;
	
	private Transform mCacheTran;
	/// <summary>
	/// Keyed by EBufferType with the buff template as value; DisplayBuffEffect treats a type
	/// missing here as an error, even if a debuff entry exists.
	/// </summary>
	private SortedList effectGoList;
	private SortedList debuffEffectGoList;
	//效果
	private List<string> showingRec = new List<string>();	
	//成员致谢Buff图标相对于军团旗帜缩放的倍数
	public float heroScaleToBuffEffecftScale = 1.6f;

	
	public void Awake()
	{
		//设置正向BUFF效果列表
		effectGoList = new SortedList();
		
		debuffEffectGoList = new SortedList();
		
		effectGoList.Add(EBufferType.ePhAtk,phAtkBuff);
		effectGoList.Add(EBufferType.ePhDef,PhDefBuff);
		effectGoList.Add(EBufferType.eMgAtk,MgAtkBuff);
		effectGoList.Add(EBufferType.eMgDef,MgDefBuff);
		
	
		debuffEffectGoList.Add(EBufferType.ePhAtk,phAtkDeBuff);
		debuffEffectGoList.Add(EBufferType.ePhDef,PhDefDeBuff);
		debuffEffectGoList.Add(EBufferType.eMgAtk,MgAtkDeBuff);
		debuffEffectGoList.Add(EBufferType.eMgDef,MgDefDeBuff);
		
		mCacheTran = transform;
		
		HiddenAll();
	}
	
	public void HiddenAll()
	{
		if(null 	!= showingRec
			&& 	0 	< showingRec.Count
			&& 	null!= mCacheTran)
		{
			for(int i=0,imax=showingRec.Count;i<imax;i++)
			{
				// Each recorded name is resolved to the child that ShowEffect renamed to its
				// template's name; names with no matching child are skipped.
				if(null != showingRec[i] && null != mCacheTran.FindChild (showingRec[i] ) )
				 Destroy(mCacheTran.FindChild(showingRec[i]).gameObject);
			}
			showingRec.Clear();
		}
		
		
		if(null == buffSignGos || 0 >= buffSignGos.Length)
			return;
		
		// The sign icons are hidden too; showingRec has been emptied, so ShowEffect spawns
		// those effects again when they are next shown.
		foreach(BufferAnim buff in buffSignGos)
		{
			buff.Show(false);	
		}
	}
	
	/// <summary>
	/// Sets the head sprite to icon_name with "_L" appended, so icon_name "Hero3" gives "Hero3_L",
	/// then passes soldiers_career to the EquipUnderHandler on this object.
	/// </summary>
	public void FreshFlagInfo(Welvavex.Base.Db.role_info.role_info_data data)
	{
		//更新图标
		Transform iconTran = mCacheTran.FindChild("Cube/HeadIcon");
		if(null != iconTran)
		{
			UISprite uIcon = iconTran.GetComponent( typeof( UISprite ) ) as UISprite ;
			if(null != uIcon && null != data )
			{
				string iconPath = data.icon_name + "_L";
				Welvavex.Base.Util.Logger.Assert(null != uIcon,"Flag Icon UITexture is NULL !! !");
				uIcon.spriteName = iconPath ;
			}
		}
		//更改底座prefab
		EquipUnderHandler underHandler = mCacheTran.GetComponent( typeof(EquipUnderHandler ) ) as EquipUnderHandler ;
		Logger.Assert(null != underHandler , this.GetType().ToString() + " underHandler is null!!!");
		if(null != underHandler )
		{
			underHandler.SetState(data.soldiers_career );
		}
        
	}
	
	void OnEnable()
	{
		FreshBuffInfo();
	}
	
	/// <summary>
	/// An empty or missing data source returns before touching anything, so effects already shown
	/// stay until HiddenAll.
	/// </summary>
	public void FreshBuffInfo()
	{
		if(null == buffDicData)	
		{
			return ;
		}
		
		Dictionary<EBufferType , float > buffDic = buffDicData.GetBuffDicData();
		
		if(null == buffDic || 0 >= buffDic.Count )	return ;
		int count1 = 0;
		int count2 = 0;
		foreach(KeyValuePair<EBufferType , float >  _itMem in buffDic)
		{
			DisplayBuffEffect(_itMem.Key , _itMem.Value);
		}
		
	}
	
	
	public void DisplayBuffEffect(EBufferType eType,float buffValue )
	{
		if(!effectGoList.Contains(eType))
		{
			Logger.Assert(false , " DisplayBuffEffect EBufferType:" + eType.ToString() + " NOT FOUND! " ) ;
			return;
		}
		
		GameObject effectGo = null;
		GameObject debufEffectGo = null;
		//注：如果不含这个键值对的话，
		if(effectGoList.ContainsKey(eType))
			effectGo = effectGoList[eType] as GameObject;
		
		if(debuffEffectGoList.ContainsKey(eType))
			debufEffectGo = debuffEffectGoList[eType] as GameObject;
		
		if(null == effectGo)
		{
			Logger.LogWarning("no buff Effect for buff type:"+eType.ToString() +" check the GameObject already config in the Inspector! ");
		}
		
		if(null == debufEffectGo)
		{
			Logger.LogWarning("no debuff Effect for buff type:"+eType.ToString() +" check the GameObject already config in the Inspector! ");
		}
		
		//判断如果buff大于0，显示BuffEffect。小于0，显示DebuffEffect。等于0，两个都不显示。
		ShowEffect(0.0f<buffValue, effectGo);
		
		// Showing one template and hiding the other in the same call means a value going from -3
		// to 4 swaps the debuff clone for the buff clone.
		ShowEffect(0.0f>buffValue, debufEffectGo);
			
	}
	
	/// <summary>
	/// Records template names, so at most one clone per template is alive; showing again is a
	/// no-op, and hiding drops the record before looking for the child.
	/// </summary>
	private void ShowEffect(bool show, GameObject bEffect)
	{
		if(null == bEffect )
		{
			return;
		}
		
		if(show)
		{
			if( showingRec.Contains(bEffect.name))
			{
				return;//已经存在的不显示
			}
			
			GameObject efGo = Instantiate(bEffect) as GameObject;
			efGo.name = bEffect.name;
			efGo.transform.parent = mCacheTran ;
			efGo.transform.localPosition = Vector3.zero;	
			//###Add 改变buff图标的缩放值
			efGo.transform.localScale = new Vector3(heroScaleToBuffEffecftScale,heroScaleToBuffEffecftScale,heroScaleToBuffEffecftScale);
			showingRec.Add(efGo.name);
		}
		else
		{
			//判断当前正在显示的内容
			if(showingRec.Contains(bEffect.name))
			{
				//更新正在显示的内容
				showingRec.Remove(bEffect.name);
				
				Transform tranRm = mCacheTran.FindChild(bEffect.name);
				if(null == tranRm)
				{
					return ;
				}
				Destroy(tranRm.gameObject);
			}
			else
			{
				//队列中没有当前的效果显示，直接返回
				return ;	
			}
			
		}
		
	}
	
	void OnDestroy()
	{
		effectGoList = null;
		debuffEffectGoList = null;
		showingRec = null;
	}
	
	/// <summary>
	/// Returns the world position of the indexed sign icon's parent; with no icons, or an index at
	/// or past the array's end, it asserts and yields Vector3.zero.
	/// </summary>
	public Vector3 GetSignPosByItemIndex(int index)
	{
		if(null == buffSignGos || 0 >= buffSignGos.Length || index >= buffSignGos.Length )
		{
			Logger.Assert(false," GetSignPosByItemIdnex wrong!!  idnex :" + index.ToString() );
			return Vector3.zero;
		}
		return buffSignGos[index].transform.parent.position ;
	}
}

/*
 * Shows a property item card. After Data is assigned, RefProp writes the localized name, held
 * count and icon texture path into whichever of the three widgets are linked.
 */
using Welvavex.Base.MLan;
using Welvavex.Base.Util;

using Welvavex.Logic.UData;

using UnityEngine;

public class ItemCardMono : MonoBehaviour {
	private Welvavex.Logic.UData.PropData data;
	public UILabel name;
	public UILabel num;
	public GameObject IsUse;
	public UITextureWrap equipIcon;
	#region construct
	public ItemCardMono():base()
	{
		
	}
	#endregion
	#region public
	public void RefProp()
	{
		// data must be set before RefProp, since it is read for every linked widget. Unlinked
		// widgets are skipped.
		if(null != name)
		{
			name.text = MLangMgr.Inst().GetText(data.GetItemInfo.name);
		}
		if(null != num)
		{
			num.text = data.cellMapNet.num.ToString();
		}

		if(null != equipIcon)
		{
			equipIcon.textureFileName = "UI/Textures/ItemIcon/" + data.GetItemInfo.icon;
		}
	}
	public PropData Data
	{
		get{return data;}
		set{data = value;}
	}

	#endregion

}

/*
 * Fills a flying text item: the name comes from the first param's id, and the second param's
 * string is prefixed with + or - and shown green or red by its type.
 */
using UnityEngine;
using Welvavex.Base.Util;

using Welvavex.Base.MLan;
public class FlyStrItem_TypeForColor : FlyStrItem {
	
	public override void SetLabelText( FlyStrParam[] fParams ){
		name.text = MLangMgr.Inst().GetText(fParams[0].id);
		string pre = fParams[1].sType == EFlyStrType.eAppend ? "+" : "-";
		value.text =  pre + fParams[1].str;

		value.color = (fParams[1].sType == EFlyStrType.eAppend) ? Color.green : Color.red;
	}
}

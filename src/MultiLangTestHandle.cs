/*
 * Clicking sets the global language to simplified Chinese or English, depending on eML; any other
 * value leaves it unchanged. It then reloads one login-screen label's text and passes it to the
 * helper found in Start, which must run before any click.
 */
using UnityEngine;


public class MultiLangTestHandle : MonoBehaviour
{
	public EMultiLang eML;
	UILabel label = null;
	MutiLangHelper langHelper;
	private void OnClick()
	{
		if (eML == EMultiLang.eCN)
		{
			Welvavex.SysDef.LANGUAGE = LangDef.LANG_CN;
		}
		else if (eML == EMultiLang.eEN)
		{
			Welvavex.SysDef.LANGUAGE = LangDef.LANG_EN;
		}

		// The label's GameObject name is used as the alias, so the lookup only succeeds after
		// MLangMgr.LoadData has run.
		label = GameObject.Find("LoginUI(Clone)/Camera/Anchor/Panel/Label_MultiLang").GetComponent<UILabel>();
		if (label != null)
		{
			label.text = label.gameObject.name;
			label.text = Welvavex.Base.MLan.MLangMgr.Inst().GetTextByAlias(label.gameObject.name);
			langHelper.SetText(label.text);
		}


	}


	void Start()
	{
		langHelper = GameObject.Find("LoginUI(Clone)/Camera/Anchor/Panel/Label_unknow").GetComponent<MutiLangHelper>();
	}
	

}

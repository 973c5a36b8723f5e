/*
 * Holds the widgets of one tower stage frame. A caller sets the public string and float fields.
 * ReFresh then copies them into the labels and the health slider and switches between the intact
 * and broken tower art. SetTextState shows only the battle, lose, clear, box or grocer marker that
 * matches the state, and AllClear toggles a configurable group of objects.
 */
using UnityEngine;

using Welvavex.Base.MLan;
using Welvavex.Base.Util;

using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.UI.Frame;

public class DottFrameMono : MonoBehaviour {
	public UILabel towerHpLa;
	public string towerHpStr = string.Empty;
	public UILabel dottCoinLa;
	public string dottCoinStr = string.Empty;
	public UILabel dottNameLa;
	public string dottNameStr = string.Empty;
	public UILabel combatLa;
	public string combatStr = string.Empty;
	public UISlider bloodSlider;
	/// <summary>
	/// The slider value starts just above zero rather than at zero.
	/// </summary>
	public float bloodSliderValue  = 0.001f;
	public UILabel reSetTimes;
	public string reSetStr;
	public GameObject[] clearHiddenGos;
	public GameObject normalTower;
	public GameObject brokenTower;
	public GameObject fightBtn;
	public GameObject BattleNormal;
	public GameObject BattleLose;
	public GameObject BattleWin;
	public GameObject Box;
	public GameObject Grocer;
	#region public
	public void ReFresh(bool normal)
	{
		UICommonUtil.SetLabelText(towerHpLa, towerHpStr);
		UICommonUtil.SetLabelText(dottCoinLa, dottCoinStr);
		UICommonUtil.SetLabelText(dottNameLa, dottNameStr);
		UICommonUtil.SetLabelText(combatLa, combatStr);
		UICommonUtil.SetLabelText(reSetTimes, reSetStr );
		UICommonUtil.SetSliderValue(bloodSlider, bloodSliderValue);
		// ReFresh always ends by setting the tower, so callers pass the tower state along with the
		// text refresh.
		SetTower(normal);
	}

	
	public void SetTextState(EDottState state)
	{
		// Each marker is active only when the state equals its own value, so an EDottState outside
		// these five hides all of them.
		BattleNormal.SetActive(state == EDottState.eBattle);
		BattleLose.SetActive(state == EDottState.eLose);
		BattleWin.SetActive(state == EDottState.eClear);
		Box.SetActive( state == EDottState.eBox);
		Grocer.SetActive( state == EDottState.eGrocer);
	}
	
	public void SetTower(bool normal)
	{
		// When normal is true the intact tower shows and the broken one hides, and false does the
		// reverse. Either object may be left unset.
		if(null != normalTower)
		{
			normalTower.SetActive(normal);
		}
		if(null != brokenTower)
		{
			brokenTower.SetActive(!normal);
		}
	}

	public void AllClear(bool clear)
	{
		// When clear is true every listed object is hidden, and false shows them again. Null
		// entries are skipped.
		for(int i = 0, iLen = clearHiddenGos.Length; i < iLen; ++i)
		{
			if(null != clearHiddenGos[i])
			{
				clearHiddenGos[i].SetActive(!clear);
			}
		}
	}
	#endregion
}
